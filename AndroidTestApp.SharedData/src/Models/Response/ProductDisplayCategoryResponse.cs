/*
 * Carries ProductDisplayCategory rows in a public field named result in lowercase, unlike the
 * Result members elsewhere; it is null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
   
        [DataContract]
        public class ProductDisplayCategoryResponse : BaseResponse
        {
            [DataMember]
            public List<ProductDisplayCategory> result;
        }
   
}
