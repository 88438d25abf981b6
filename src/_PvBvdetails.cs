/*
 * Four string figures, lPv, rPv, pBv and gBv, returned together in one object.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _PvBvdetails
    {
        [DataMember(Order = 0)]
        public string lPv { get; set; }

        [DataMember(Order = 1)]
        public string rPv { get; set; }

        [DataMember(Order = 2)]
        public string pBv { get; set; }

        [DataMember(Order = 3)]
        public string gBv { get; set; }
    }
}
