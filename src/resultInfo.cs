/*
 * Status and message strings describing an outcome, used as Body's resultInfo member.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class resultInfo
    {
        [DataMember(Order = 0)]
        public string resultStatus { get; set; }
        [DataMember(Order = 1)]
        public string resultMsg { get; set; }
    }
}
