/*
 * Carries four strings for a member: loginID, Name, mobile and address. The first three match
 * _userprofile in name and order.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    public class _TransfermemberDetail
    {
        [DataMember(Order = 0)]
        public string loginID { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string mobile { get; set; }

        [DataMember(Order = 3)]
        public string address { get; set; }

    }
}
