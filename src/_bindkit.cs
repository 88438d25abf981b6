/*
 * Pairs a kitcode with its kid, both strings, in DataMember order 0 and 1.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Api
{
    public class _bindkit
    {
        [DataMember(Order = 0)]
        public string kitcode { get; set; }
        [DataMember(Order = 1)]
        public string kid { get; set; }
    }
}
