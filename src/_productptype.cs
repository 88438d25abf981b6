/*
 * Product summary with pid, pName, pPrice, pImgUrl and Mrp strings, matching _BrandWise with the
 * extra Mrp member.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _productptype
    {

        [DataMember(Order = 0)]
        public string pid { get; set; }

        [DataMember(Order = 1)]
        public string pName { get; set; }

        [DataMember(Order = 2)]
        public string pPrice { get; set; }

        [DataMember(Order = 3)]
        public string pImgUrl { get; set; }

        [DataMember(Order = 4)]
        public string Mrp { get; set; }

    }
}
