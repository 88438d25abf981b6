/*
 * Holds one product list entry: id, name, price, image, Mrp, a numeric disc and CatId.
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
    public class _product
    {
        [DataMember(Order = 0)]
        public string pid { get; set; }

        [DataMember(Order = 1)]
        public string pName { get; set; }

        [DataMember(Order = 2)]
        public string pPrice { get; set; }
        [DataMember(Order = 3)]
        public string pImgUrl { get; set; }
        [DataMember(Order = 4)]
        public string Mrp { get; set; }
        /// <summary>
        /// disc is the only double here and reads 0 until set. Mrp and pPrice stay strings, so
        /// nothing in this class derives disc from them.
        /// </summary>
        [DataMember(Order = 5)]
        public double disc { get; set; }
        [DataMember(Order = 6)]
        public string CatId { get; set; }
    }
}
