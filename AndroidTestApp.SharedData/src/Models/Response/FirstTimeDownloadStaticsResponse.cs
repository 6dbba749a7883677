using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    /// <summary>
    /// Only the outcome is read, so it adds nothing to BaseResponse.
    /// </summary>
    [DataContract]
    public class FirstTimeDownloadStaticsResponse : BaseResponse
    {
    }
}
