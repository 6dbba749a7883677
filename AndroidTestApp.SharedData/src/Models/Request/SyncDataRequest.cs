/*
 * Sync request carrying cart items, failed image entries and favourite IDs. Both lists are null
 * until assigned, while FavouriteIDs is one string that defaults to empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AndroidTestApp.SharedData.Models.Request
{
    [DataContract]
    public class SyncDataRequest : CommanRequest
    {
        [DataMember]
        public List<CartItem> cartItems { get; set; }

        [DataMember]
        public List<string> failedImages { get; set; }

        [DataMember]
        public string FavouriteIDs { get; set; } = string.Empty;

        [DataMember]
        public bool IsMobileDevice { get; set; }       
    }
}
