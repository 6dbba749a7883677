/*
 * Completion report made of seven independent boolean flags. Each flag is false on a new instance
 * and is set separately by the caller, beside the inherited session fields.
 */
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class SyncAppDataAdminComplete : CommanRequest
    {
        [DataMember]
        public bool IsProductResetComplete { get; set; }


        [DataMember]
        public bool IsAppDataResetComplete { get; set; }


        [DataMember]
        public bool IsStockOrderDataResetComplete { get; set; }

        [DataMember]
        public bool SendProductDataComplete { get; set; }


        [DataMember]
        public bool SendFileDataComplete { get; set; }

        [DataMember]
        public bool CloseAppAutoComplete { get; set; }


        [DataMember]
        public bool DeletedOfflineOrderComplete { get; set; }
    }
}
