/*
 * Carries the full detail record for a single product: code, name, prices, brand, text sections,
 * stock, an image URL and a list of sizes. Prices and stock are kept as strings, so callers format
 * and parse them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace Api
{
    public class _Pdetails
    {
          
        [DataMember(Order = 0)]
        public string pCode { get; set; }

        
        [DataMember(Order = 1)]
        public string pName { get; set; }

        
        [DataMember(Order = 2)]
        public string pMrp { get; set; }

        
        [DataMember(Order = 3)]
        public string pPrice { get; set; }

        [DataMember(Order = 4)]
        public string brandName { get; set; }
        
        [DataMember(Order = 5)]
        public string pPv { get; set; }

        [DataMember(Order = 6)]
        public string aboutproduct { get; set; }
        [DataMember(Order = 7)]
        public string specification { get; set; }
        [DataMember(Order = 8)]
        public string desc { get; set; }
        [DataMember(Order = 9)]
        public string pStock { get; set; }

        [DataMember(Order = 10)]
        public string pImgUrl { get; set; }

        /// <summary>
        /// size is the only collection member. It stays null, not empty, until a caller assigns a
        /// list, so readers should check for null before iterating.
        /// </summary>
        [DataMember(Order = 11)]
        public List<string> size { get; set; }
    }
}
