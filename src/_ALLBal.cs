/*
 * Groups three wallet balances, EWallet, SPWallet and PWallet, as strings rather than numbers in
 * one object.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _ALLBal
    {
        [DataMember(Order = 0)]
        public string EWallet { get; set; }

        [DataMember(Order = 1)]
        public string SPWallet { get; set; }

        [DataMember(Order = 2)]
        public string PWallet { get; set; }
    }
}
