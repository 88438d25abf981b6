/*
 * Holds a brand name and its category id, both as strings.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _Brand
    {
        [DataMember(Order = 0)]
        public string IpbName { get; set; }

        [DataMember(Order = 1)]
        public string ImCatid { get; set; }
    }
}
