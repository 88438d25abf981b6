/*
 * The type is marked DataContract, so a data-contract serializer writes only sername and
 * serimgurl, in that order. Both stay null until set.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using System.Net.NetworkInformation;

namespace Api
{
    [DataContract]
    public class _service
    {

        [DataMember(Order = 0)]
        public string sername
        {
            get;
            set;
        }

        [DataMember(Order = 1)]
        public string serimgurl
        {
            get;
            set;
        }



    }
}
