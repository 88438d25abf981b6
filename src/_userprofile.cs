/*
 * Carries a member's full profile as seventeen string properties ordered 0 through 16: login and
 * contact details, address, scode, cheque name, bank fields, mempan, aadharcard, a picture URL and
 * a wallet amount.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;


namespace Api
{
    public class _userprofile
    {
        [DataMember(Order = 0)]
        public string loginID { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string mobile { get; set; }

        [DataMember(Order = 3)]
        public string mailid { get; set; }

        [DataMember(Order = 4)]
        public string state { get; set; }

        [DataMember(Order = 5)]
        public string city { get; set; }
        [DataMember(Order = 6)]
        public string pincode { get; set; }
        [DataMember(Order = 7)]
        public string address { get; set; }
        [DataMember(Order = 8)]
        public string scode { get; set; }
        /// <summary>
        /// nameappearoncheque is separate from Name, so the two can differ, and each must be filled
        /// on its own.
        /// </summary>
        [DataMember(Order = 9)]
        public string nameappearoncheque { get; set; }
        [DataMember(Order = 10)]
        public string accountno { get; set; }
        [DataMember(Order = 11)]
        public string ifsccode { get; set; }
        [DataMember(Order = 12)]
        public string corebank { get; set; }
        [DataMember(Order = 13)]
        public string mempan { get; set; }
        [DataMember(Order = 14)]
        public string aadharcard { get; set; }
        [DataMember(Order = 15)]
        public string dpurl { get; set; }
        /// <summary>
        /// Walletamt is text, so a caller must parse it before adding or comparing amounts. A null
        /// means it was never set.
        /// </summary>
        [DataMember(Order = 16)]
        public string Walletamt { get; set; }
    }
}
