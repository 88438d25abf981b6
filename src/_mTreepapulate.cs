/*
 * The same pair as _mTree with a _c suffix on each name, plus an mStatus_c status string.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _mTreepapulate
    {
        [DataMember(Order = 0)]
        public string pRegno_c { get; set; }

        [DataMember(Order = 1)]
        public string mDetails_c { get; set; }

        [DataMember(Order = 2)]
        public string mStatus_c { get; set; }
    }
}
