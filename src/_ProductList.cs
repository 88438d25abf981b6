/*
 * Product listing row that mixes strings with three doubles, disc, different and discount, so
 * those three can be computed directly while prices such as pPrice and pmrp stay text.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _ProductList
    {

        [DataMember(Order = 0)]
        public string ProductName { get; set; }

        [DataMember(Order = 1)]
        public string ProductID { get; set; }

        [DataMember(Order = 2)]
        public string pPrice { get; set; }

        [DataMember(Order = 3)]
        public string pmrp { get; set; }

        /// <summary>
        /// A double defaults to 0, so an unset disc reads as zero rather than null.
        /// </summary>
        [DataMember(Order = 4)]
        public double disc { get; set; }

        [DataMember(Order = 5)]
        public string pImgUrl { get; set; }

        [DataMember(Order = 6)]
        public string BV { get; set; }

        [DataMember(Order = 7)]
        public string AvailableQuantity { get; set; }

        [DataMember(Order = 8)]
        public string off { get; set; }

        [DataMember(Order = 9)]
        public double different { get; set; }

        [DataMember(Order = 10)]
        public double discount { get; set; }

        /// <summary>
        /// pid is a member separate from ProductID, and nothing here keeps the two equal.
        /// </summary>
        [DataMember(Order = 11)]
        public string pid { get; set; }

        [DataMember(Order = 12)]
        public string CatId { get; set; }

    }
}
