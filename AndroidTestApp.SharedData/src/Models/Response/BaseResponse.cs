using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    /// <summary>
    /// Outcome fields that every server reply carries. The derived replies add their own Result;
    /// a call whose reply has no data is read as this class itself.
    /// </summary>
    [DataContract]
    public class BaseResponse
    {
        [DataMember]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// The server's text for the outcome, shown to the user when IsSuccess is false.
        /// </summary>
        [DataMember]
        public string Message { get; set; } = string.Empty;

        [DataMember]
        public int ResponseCode { get; set; }

        [DataMember]
        public string Status { get; set; } = string.Empty;

        [DataMember]
        public string Task { get; set; } = string.Empty;
    }
}
