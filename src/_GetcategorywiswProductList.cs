/*
 * Product listing row whose seven members, including pPrice, pmrp, disc and BV, are all strings;
 * unlike _ProductList, disc is text here, so discount arithmetic needs parsing first.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _GetcategorywiswProductList
    {

        [DataMember(Order = 0)]
        public string ProductName { get; set; }

        [DataMember(Order = 1)]
        public string ProductID { get; set; }
        
        [DataMember(Order = 2)]
        public string pPrice { get; set; }

        [DataMember(Order = 3)]
        public string pmrp { get; set; }

        [DataMember(Order = 4)]
        public string disc { get; set; }

        [DataMember(Order = 5)]
        public string pImgUrl { get; set; }

        [DataMember(Order = 6)]
        public string BV { get; set; }

    }
}
