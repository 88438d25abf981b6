/*
 * Carries a flat set of account summary figures as one object with 24 string properties: income
 * totals, member counts, BV values, bonuses and funds. There is no logic. Each value is stored
 * exactly as the caller supplies it, so number formatting, rounding and any relation between the
 * totals are decided wherever the object is filled.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    public class _GetInformation
    {

        [DataMember(Order = 0)]
        public string Total_Income { get; set; }

        [DataMember(Order = 1)]
        public string Personal_BV { get; set; }

        /// <summary>
        /// Counts such as Total_Members are strings too, so a caller must parse them before doing
        /// any arithmetic.
        /// </summary>
        [DataMember(Order = 2)]
        public string Total_Members { get; set; }

        [DataMember(Order = 3)]
        public string Group_BV { get; set; }

        [DataMember(Order = 4)]
        public string Directmem { get; set; }

        [DataMember(Order = 5)]
        public string downline { get; set; }
        [DataMember(Order = 6)]
        public string downlinepurchase { get; set; }

        [DataMember(Order = 7)]
        public string PrevMonthBV { get; set; }

        [DataMember(Order = 8)]
        public string Personal_GBV { get; set; }
        [DataMember(Order = 9)]
        public string Total_BV { get; set; }

        [DataMember(Order = 10)]
        public string Total_GBV { get; set; }
        [DataMember(Order = 11)]
        public string Total_Point { get; set; }

        [DataMember(Order = 12)]
        public string BinaryIncome { get; set; }

        [DataMember(Order = 13)]
        public string DirectIncome { get; set; }

        [DataMember(Order = 14)]
        public string OfferIncome { get; set; }

        /// <summary>
        /// TotalIncome is a separate property from Total_Income above. Nothing here links them or
        /// derives one from the other, so each must be set on its own.
        /// </summary>
        [DataMember(Order = 15)]
        public string TotalIncome { get; set; }

        [DataMember(Order = 16)]
        public string AvailBalance { get; set; }

        [DataMember(Order = 17)]
        public string ReadingPoint { get; set; }

        [DataMember(Order = 18)]
        public string carfund { get; set; }

        [DataMember(Order = 19)]
        public string performancebonus { get; set; }

        [DataMember(Order = 20)]
        public string directorbonus { get; set; }
        [DataMember(Order = 21)]
        public string Travelfund { get; set; }
        [DataMember(Order = 22)]
        public string directorgroupprodit { get; set; }
        [DataMember(Order = 23)]
        public string housefund { get; set; }
    }
}
