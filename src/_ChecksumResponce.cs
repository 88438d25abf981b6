/*
 * Wraps a response as a Head metadata object and a Body result object.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _ChecksumResponce
    {
        [DataMember(Order = 0)]
        public Head Head { get; set; }

        [DataMember(Order = 1)]
        public Body Body { get; set; }
    }
}
