/*
 * Single-field holder for a kit price kept as a string.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _KitAmount
    {
        [DataMember(Order = 0)]
        public string kitPrice { get; set; }
    }
}
