/*
 * Holds a status string and a kyc string together.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _subscriptionbtn
    {
        [DataMember(Order = 0)]
        public string status { get; set; }

        [DataMember(Order = 1)]
        public string kyc { get; set; }
    }
}
