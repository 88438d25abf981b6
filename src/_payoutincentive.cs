/*
 * Carries one payout record as strings: an id, pv figures, each income and bonus component,
 * totals, deductions and net income. Nothing here computes totalincome or netincome from the parts
 * or the charges. The object only holds values the caller supplies, so keeping them consistent is
 * up to whoever fills it.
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
    public class _payoutincentive
    {


        /// <summary>
        /// payid is a string, so a record that was never filled has null rather than 0 as its id.
        /// </summary>
        [DataMember(Order = 0)]
        public string payid { get; set; }

        [DataMember(Order = 1)]
        public string lpv { get; set; }
        [DataMember(Order = 2)]
        public string rpv { get; set; }
        [DataMember(Order = 3)]
        public string paidpv { get; set; }
        [DataMember(Order = 4)]
        public string BinaryIncome { get; set; }
        [DataMember(Order = 5)]
        public string DirectIncome { get; set; }
        [DataMember(Order = 6)]
        public string PerformanceBonus { get; set; }
        [DataMember(Order = 7)]
        public string FranchiseRefIncome { get; set; }
        [DataMember(Order = 8)]
        public string ActiveBonusPoint { get; set; }
        [DataMember(Order = 9)]
        public string LeadershipBonus { get; set; }
        [DataMember(Order = 0)]
        public string CarFund { get; set; }
        [DataMember(Order = 11)]
        public string HouseFund { get; set; }
        [DataMember(Order = 12)]
        public string OverridingBonus { get; set; }

        [DataMember(Order = 13)]
        public string totalincome { get; set; }

        /// <summary>
        /// tdscharge and handlecharge sit between totalincome and netincome, but no arithmetic in
        /// this class ties the three together.
        /// </summary>
        [DataMember(Order = 14)]
        public string tdscharge { get; set; }



        [DataMember(Order = 15)]
        public string handlecharge { get; set; }



        [DataMember(Order = 16)]
        public string netincome { get; set; }

        [DataMember(Order = 17)]
        public string LevelIncome { get; set; }
        /// <summary>
        /// ppv and gpv have the highest Order values, after netincome, so they come last wherever
        /// Order is applied.
        /// </summary>
        [DataMember(Order = 18)]
        public string ppv { get; set; }
        [DataMember(Order = 19)]
        public string gpv { get; set; }


    }
}
