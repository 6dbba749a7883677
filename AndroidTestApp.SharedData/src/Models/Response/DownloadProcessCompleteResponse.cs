using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    /// <summary>
    /// The app does not read this reply, so it adds nothing to BaseResponse.
    /// </summary>
    [DataContract]
    public class DownloadProcessCompleteResponse : BaseResponse
    {
    }
}
