/*
 * Declares two data carriers for order results, with string properties only. _Orderlist holds one
 * row per order, and _OrderlistDetails holds one row per line within an order. Neither type has
 * behavior: callers fill the properties and pass the objects on, and every value, amounts and
 * dates included, travels as text.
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
    public class _Orderlist
    {
        [DataMember(Order = 0)]
        public string mPoid { get; set; }

        [DataMember(Order = 1)]
        public string orderno { get; set; }
        [DataMember(Order = 2)]
        public string orderdate { get; set; }
        [DataMember(Order = 3)]
        public string totalamount { get; set; }
        [DataMember(Order = 4)]
        public string Status { get; set; }
    }

    public class _OrderlistDetails
    {
        [DataMember(Order = 0)]
        public string pName { get; set; }
        [DataMember(Order = 1)]
        public string Qty { get; set; }
        [DataMember(Order = 2)]
        public string dp { get; set; }
        [DataMember(Order = 3)]
        public string totalamount { get; set; }
        [DataMember(Order = 3)]
        public string image { get; set; }
        [DataMember(Order = 4)]
        public string shipadd { get; set; }
    }
}
