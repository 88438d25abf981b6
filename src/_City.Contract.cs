/*
 * Declares part of the data-contract type _City. Its only member here is the integer cid, which
 * reads 0 until set.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    [DataContract]
    public partial class _City
    {
        [DataMember(Order = 0)]
        public int cid { get; set; }
        

    }
}
