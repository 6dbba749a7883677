using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Response
{
    [DataContract]
    public class PDFResponse : BaseResponse
    {
        /// <summary>
        /// The file name of the generated PDF; the app opens it under the server's temp folder.
        /// </summary>
        [DataMember]
        public string Result { get; set; } = string.Empty;
    }
}
