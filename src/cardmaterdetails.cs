/*
 * Gift card order record joining product id, amount, quantity, Name, Phoneno and email contact
 * fields, a reference id, status, order id and icon URL.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class cardmaterdetails
    {
        [DataMember(Order = 0)]
        public string giftproductid { get; set; }

        [DataMember(Order = 1)]
        public string amount { get; set; }

        /// <summary>
        /// quantity and amount are strings, so an order total needs both converted first; "2" and
        /// "500" give 1000 only after parsing.
        /// </summary>
        [DataMember(Order = 2)]
        public string quantity { get; set; }

        [DataMember(Order = 3)]
        public string Name { get; set; }

        [DataMember(Order = 4)]
        public string Phoneno { get; set; }

        [DataMember(Order = 5)]
        public string email { get; set; }

        [DataMember(Order = 6)]
        public string refreneceId { get; set; }

        [DataMember(Order = 7)]
        public string status { get; set; }

        [DataMember(Order = 8)]
        public string orderid { get; set; }

        [DataMember(Order = 9)]
        public string iconimageurl { get; set; }
    }
}
