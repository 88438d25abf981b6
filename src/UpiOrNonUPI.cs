/*
 * Carries a payment amount breakdown as strings, filled either through property setters or through
 * the four-argument constructor.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class UpiOrNonUPI
    {
        public UpiOrNonUPI()
        {
        }

        /// <summary>
        /// Arguments map in order to FinalAmt, Charge, UpiPer and MinAMT and are stored unparsed.
        /// </summary>
        public UpiOrNonUPI(string _famt, string _charge, string _upiper,string _minamt)
        {
            this.FinalAmt = _famt;
            this.Charge = _charge;
            this.UpiPer = _upiper;
            this.MinAMT = _minamt;
        }

        [DataMember(Order = 0)]
        public string FinalAmt { get; set; }

        [DataMember(Order = 1)]
        public string Charge { get; set; }

        [DataMember(Order = 2)]
        public string UpiPer { get; set; }

        [DataMember(Order = 3)]
        public string MinAMT { get; set; }
    }
}
