/*
 * Describes one branch: ids, code, name, percentage, contact details, image, address and
 * coordinates. Every member is text except distance.
 */
using System;
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    public class _SuperPrimeVendor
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
        /// <summary>
        /// latitude and longitude are strings, so any distance calculation must parse them first;
        /// nothing in this class does so.
        /// </summary>
        [DataMember(Order = 9)]
        public string latitude { get; set; }
        [DataMember(Order = 10)]
        public string longitude { get; set; }

        /// <summary>
        /// distance starts at 0 through the property initializer and stays 0 until a caller
        /// computes and assigns it.
        /// </summary>
        [DataMember(Order = 11)]
        public Double distance { get; set; }=0;
    }
}
