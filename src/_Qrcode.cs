/*
 * Carries five string values returned together: name, qrcode, mobile, loginid and subcatper. The
 * class only stores them; nothing here creates or checks any code content.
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
    public class _Qrcode
    {
        [DataMember(Order = 0)]
        public string name { get; set; }

        [DataMember(Order = 1)]
        public string qrcode { get; set; }

        [DataMember(Order = 2)]
        public string mobile { get; set; }
        [DataMember(Order = 3)]
        public string loginid { get; set; }
        [DataMember(Order = 4)]
        public string subcatper { get; set; }


    }
}
