/*
 * Pairs a cityname with its ctid. Unlike the other carriers, the id here is an Int32, not a
 * string.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Api
{
    public partial class _City
    {
        [DataMember(Order = 0)]
        public string cityname { get; set; }
        [DataMember(Order = 1)]
        public Int32 ctid { get; set; }

    }
}
