/*
 * Carries WebNews items in a public Result field, null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class WebNewsResponse : BaseResponse
    {
        [DataMember]
        public List<WebNews> Result;
    }
}
