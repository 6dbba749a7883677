/*
 * Adds no members; only fields inherited from CommanRequest are sent.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class FirstTimeDownloadStaticsRequest : CommanRequest
    {
    }
}
