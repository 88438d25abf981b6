/*
 * Pairs a payment id with its payment date, both as strings.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _getPayno
    {
        [DataMember(Order = 0)]
        public string payid { get; set; }

        [DataMember(Order = 1)]
        public string paydate { get; set; }
    }
}
