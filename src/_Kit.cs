/*
 * Pairs a kit code string with the integer kid.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _Kit
    {
        [DataMember(Order = 0)]
        public string kitCode { get; set; }

        [DataMember(Order = 1)]
        public int kid { get; set; }
    }
}
