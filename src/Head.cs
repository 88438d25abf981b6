/*
 * Holds response header metadata as four plain strings and is nested as the Head member of
 * _ChecksumResponce.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class Head
    {
        [DataMember(Order = 0)]
        public string responseTimestamp { get; set; }
        [DataMember(Order = 1)]
        public string version { get; set; }
        [DataMember(Order = 2)]
        public string clientId { get; set; }
        [DataMember(Order = 3)]
        public string signature { get; set; }
    }
}
