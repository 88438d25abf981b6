/*
 * Holds one product entry in a list keyed by brid: a name, price text, an image URL and a pid.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    public class _ProductlistsByBrid
    {
        [DataMember(Order = 0)]
        public string brid { get; set; }
        [DataMember(Order = 1)]
        public string pname { get; set; }

        [DataMember(Order = 2)]
        public string pPrice { get; set; }

        [DataMember(Order = 3)]
        public string pImgUrl { get; set; }
        /// <summary>
        /// pid is an int, unlike the string members, so an unset value reads as 0 rather than null.
        /// </summary>
        [DataMember(Order = 4)]
        public int pid { get; set; }
       
    }
}
