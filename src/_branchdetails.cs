/*
 * Branch record that extends the _Pinbranchdetails layout with Subcatper and brid; every member is
 * a string, including brid, so it needs parsing before it is compared with integer ids.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _branchdetails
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

        [DataMember(Order = 7)]
        public string Subcatper { get; set; }

        [DataMember(Order = 8)]
        public string brid { get; set; }
    }
}
