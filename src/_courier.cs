/*
 * Holds one courier entry as two strings, cmid and cmname, in DataMember order 0 and 1.
 */
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Api
{
    public class _courier
    {
        [DataMember(Order = 0)]
        public string cmid { get; set; }
        [DataMember(Order = 1)]
        public string cmname { get; set; }
    }
}
