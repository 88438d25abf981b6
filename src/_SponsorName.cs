/*
 * Wraps one string, SponsorName, so a single value can be returned as an object rather than a bare
 * string.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;



namespace Api
{
    public class _SponsorName
    {
        [DataMember(Order = 0)]
        public string SponsorName { get; set; }
    }
}
