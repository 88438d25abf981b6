/*
 * Turns earning totals given as doubles into display strings, while the parameterless constructor
 * leaves every field null for setters to fill.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _Dashboard
    {
        public _Dashboard()
        {
        }
        /// <summary>
        /// Each value goes through the f format under the current culture, so 12.5 becomes 12.50
        /// where two decimals are the default; totalearn is formatted as passed in and is not
        /// summed from the others.
        /// </summary>
        public _Dashboard(double _selfpurcomm, double _dwnpurcomm, double _venRefComm, double _vengiftcashback, double _totalearn)
        {
            this.selfpurcomm = string.Format("{0:f}", _selfpurcomm);
            this.dwnpurcomm = string.Format("{0:f}", _dwnpurcomm);
            this.venRefComm = string.Format("{0:f}", _venRefComm);
            this.vengiftcashback = string.Format("{0:f}", _vengiftcashback);
            this.totalearn = string.Format("{0:f}", _totalearn);
        }

        [DataMember(Order = 0)]
        public string selfpurcomm { get; set; }

        [DataMember(Order = 1)]
        public string dwnpurcomm { get; set; }

        [DataMember(Order = 2)]
        public string venRefComm { get; set; }

        [DataMember(Order = 3)]
        public string vengiftcashback { get; set; }

        [DataMember(Order = 4)]
        public string totalearn { get; set; }
    }
}
