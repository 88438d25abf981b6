/*
 * One settlement row whose seven members are all strings, so nothing here computes or checks how
 * Totalamount, ProfitShairingCharge, GST, Total_Charge and Sattlement_Amount relate, and each must
 * be parsed before use.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _Sattlement
    {
        [DataMember(Order = 0)]
        public string BilDate { get; set; }

        [DataMember(Order = 1)]
        public string Totalamount { get; set; }

        [DataMember(Order = 2)]
        public string ProfitShairingCharge { get; set; }

        [DataMember(Order = 3)]
        public string GST { get; set; }
        
        [DataMember(Order = 4)]
        public string Total_Charge { get; set; }

        [DataMember(Order = 5)]
        public string Sattlement_Amount { get; set; }

        [DataMember(Order = 6)]
        public string Date_Of_Sattlement { get; set; }
    }
}
