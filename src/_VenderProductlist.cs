/*
 * Holds three display values for a product in a list: pname, price text and image URL. These are
 * the same three as _ProductlistsByBrid, without brid or pid.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    public class _VenderProductlist
    {
        [DataMember(Order = 0)]
        public string pname { get; set; }

        [DataMember(Order = 1)]
        public string pPrice { get; set; }

        [DataMember(Order = 2)]
        public string pImgUrl { get; set; }

    }
}
