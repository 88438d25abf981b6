/*
 * Data carrier that pairs a resultInfo status object with a transaction token string.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class Body
    {
        [DataMember(Order = 0)]
        public resultInfo resultInfo { get; set; }
        [DataMember(Order = 1)]
        public string txnToken { get; set; }
    }
}
