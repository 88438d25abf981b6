/*
 * One statement line with payid, TrDate, credit, debit and remark strings, identical in shape to
 * _EWStatement and _PWStatement.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _SPWStatement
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
