/*
 * Describes one service request row: an integer Reqid, then mobile, address, Sid, status and two
 * dates, all held as text.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Net.Mail;
using System.Data.SqlClient;
using Newtonsoft.Json;


namespace Api
{
    public class _ServiceReqeust
    {
        /// <summary>
        /// Reqid reads 0 when not assigned. The two dates are strings, so their format is whatever
        /// the caller writes.
        /// </summary>
        [DataMember(Order = 0)]
        public int Reqid { get;set;}
        [DataMember(Order = 1)]
        public string Mobile { get; set; }
        [DataMember(Order = 2)]
        public string Address { get; set; }
        [DataMember(Order = 3)]
        public string Sid { get; set; }
        [DataMember(Order = 4)]
        public string Status { get; set; }
        [DataMember(Order = 5)]
        public string reqdate{ get; set; }

        [DataMember(Order = 6)]
        public string Approovdate { get; set; }

    }
}
