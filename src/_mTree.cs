/*
 * Holds two strings, pRegno and mDetails, with no further structure or parsing.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _mTree
    {
        [DataMember(Order = 0)]
        public string pRegno { get; set; }

        [DataMember(Order = 1)]
        public string mDetails { get; set; }

    }
}
