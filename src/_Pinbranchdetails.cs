/*
 * Branch record with code, name, address, mobile number, pincode, category and subcategory as
 * strings; _branchdetails repeats these seven members in the same order and adds Subcatper and
 * brid.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _Pinbranchdetails
    {
        [DataMember(Order = 0)]
        public string brcode { get; set; }

        [DataMember(Order = 1)]
        public string brname { get; set; }

        [DataMember(Order = 2)]
        public string braddress { get; set; }

        [DataMember(Order = 3)]
        public string mobileNo { get; set; }

        [DataMember(Order = 4)]
        public string Pincode { get; set; }

        [DataMember(Order = 5)]
        public string Category { get; set; }

        [DataMember(Order = 6)]
        public string Subcategory { get; set; }
    }
}
