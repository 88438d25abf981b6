/*
 * Pairs a bank name string with an integer BankID.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _Bank
    {
        [DataMember(Order = 0)]
        public string BankName { get; set; }

        [DataMember(Order = 1)]
        public int BankID { get; set; }
    }
}
