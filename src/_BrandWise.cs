/*
 * Product summary of id, name, price and image URL, all strings, so prices keep whatever text form
 * they were given.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _BrandWise
    {
        [DataMember(Order = 0)]
        public string pid { get; set; }
        
        [DataMember(Order = 1)]
        public string pName { get; set; }

        [DataMember(Order = 2)]
        public string pPrice { get; set; }

        [DataMember(Order = 3)]
        public string pImgUrl { get; set; }
    }
}
