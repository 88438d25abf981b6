/*
 * Gathers a member's identity, contact, address, bank and PanCard details plus a MemberImage
 * reference into thirteen string properties, ordered 0 through 12.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace Api
{
    public class _WelcomeLetter
    {

        /// <summary>
        /// Name and LoginID take the lowest Order values, so they come first wherever Order is
        /// applied.
        /// </summary>
        [DataMember(Order = 0)]
        public string Name { get; set; }


        [DataMember(Order = 1)]
        public string LoginID { get; set; }

        [DataMember(Order = 2)]
        public string Mobile { get; set; }
        [DataMember(Order = 3)]
        public string Emailid { get; set; }

        [DataMember(Order = 4)]
        public string State { get; set; }

        [DataMember(Order = 5)]
        public string City { get; set; }
        [DataMember(Order = 6)]
        public string Pincode { get; set; }

        [DataMember(Order = 7)]
        public string Address { get; set; }

        /// <summary>
        /// Accountno, ifsccode and BankName are stored and passed on exactly as assigned; no format
        /// is checked here.
        /// </summary>
        [DataMember(Order = 8)]
        public string Accountno { get; set; }

        [DataMember(Order = 9)]
        public string ifsccode { get; set; }

        [DataMember(Order = 10)]
        public string BankName { get; set; }

        [DataMember(Order = 11)]
        public string PanCard { get; set; }

        [DataMember(Order = 12)]
        public string MemberImage { get; set; }
    }
}
