/*
 * One statement line with payment id, date, credit, debit and remark as strings; credit and debit
 * are separate fields rather than one signed amount.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _EWStatement
    {
        [DataMember(Order = 0)]
        public string payid { get; set; }

        [DataMember(Order = 1)]
        public string TrDate { get; set; }

        [DataMember(Order = 2)]
        public string credit { get; set; }

        [DataMember(Order = 3)]
        public string debit { get; set; }

        [DataMember(Order = 4)]
        public string remark { get; set; }
    }
}
