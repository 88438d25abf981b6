/*
 * Describes one gift card brand; minamount and maxamount are strings, so comparing them as text
 * misorders values, because "100" sorts before "50".
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _giftcard
    {
        [DataMember(Order = 0)]
        public string brandname { get; set; }

        [DataMember(Order = 1)]
        public string iconimageurl { get; set; }

        [DataMember(Order = 2)]
        public string id { get; set; }

        [DataMember(Order = 3)]
        public string status { get; set; }

        [DataMember(Order = 4)]
        public string branddescription { get; set; }

        [DataMember(Order = 5)]
        public string denominationtype { get; set; }

        [DataMember(Order = 6)]
        public string minamount { get; set; }

        [DataMember(Order = 7)]
        public string maxamount { get; set; }

        [DataMember(Order = 8)]
        public string discount { get; set; }
    }
}
