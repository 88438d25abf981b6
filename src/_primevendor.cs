/*
 * Vendor branch record of identifiers, contact details, image, address and coordinates as strings,
 * plus a numeric distance.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _primevendor
    {
        [DataMember(Order = 0)]
        public string Brid { get; set; }

        [DataMember(Order = 1)]
        public string BranchID { get; set; }

        [DataMember(Order = 2)]
        public string BranchCode { get; set; }

        [DataMember(Order = 3)]
        public string BranchName { get; set; }

        [DataMember(Order = 4)]
        public string BranchPercentage { get; set; }

        [DataMember(Order = 5)]
        public string BranchEmail { get; set; }

        [DataMember(Order = 6)]
        public string BranchMobile { get; set; }

        [DataMember(Order = 7)]
        public string BranchImage { get; set; }

        [DataMember(Order = 8)]
        public string BranchAddress { get; set; }

        [DataMember(Order = 9)]
        public string latitude { get; set; }

        [DataMember(Order = 10)]
        public string longitude { get; set; }

        /// <summary>
        /// distance starts at 0 and is the only double here; nothing in this class fills it from
        /// latitude and longitude, which are strings.
        /// </summary>
        [DataMember(Order = 11)]
        public double distance { get; set; } = 0;
    }
}
