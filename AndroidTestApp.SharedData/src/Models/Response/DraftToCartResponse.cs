/*
 * Adds no members; only what BaseResponse declares is carried.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class DraftToCartResponse : BaseResponse
    {
    }
}
