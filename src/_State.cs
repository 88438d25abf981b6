/*
 * Pairs a state name with its integer sid. sid reads 0 and sname reads null until they are set.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;



namespace Api
{
    public class _State
    {
        [DataMember(Order = 0)]
        public string sname { get; set; }
        [DataMember(Order = 1)]
        public int sid { get; set; }
    }
}
