/*
 * Represents one account statement line with payid, TrDate, credit, debit, remark and trCode, all
 * strings. Credit and debit are separate text fields, not one signed number.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Api
{
    public class _accstatement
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
        [DataMember(Order = 4)]
        public string trCode { get; set; }
    }
}
