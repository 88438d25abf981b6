/*
 * Lists one offered service as an integer Sid with a name and a description. Sid is an int here,
 * while _ServiceReqeust holds Sid as a string, so matching the two needs a conversion.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace Api
{
    public class _Services
    {
        [DataMember(Order = 0)]
        public int Sid {get;set;}
        [DataMember(Order = 1)]
        public string Sname { get; set; }
        [DataMember(Order = 2)]
        public string Description { get; set; }
        
    }
}
