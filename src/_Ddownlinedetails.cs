/*
 * One downline row of login id, name, mobile, status, child count and joining date, all strings,
 * so childcount must be parsed before arithmetic.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _Ddownlinedetails
    {
        [DataMember(Order = 0)]
        public string loginid { get; set; }

        [DataMember(Order = 1)]
        public string name { get; set; }

        [DataMember(Order = 2)]
        public string mobile { get; set; }

        [DataMember(Order = 3)]
        public string Status { get; set; }

        [DataMember(Order = 4)]
        public string childcount { get; set; }

        [DataMember(Order = 5)]
        public string JoiningDate { get; set; }
    }
}
