using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models
{
    /// <summary>
    /// Reply of FileUpload.ashx. It is read as it comes, not through BaseResponse: error is empty
    /// on success, and Filename is the name the server stored the file under.
    /// </summary>
    [DataContract]
    public class UploadFile
    {
        [DataMember]
        public string Filename { get; set; } = string.Empty;

        [DataMember]
        public string error { get; set; } = string.Empty;
    }
}
