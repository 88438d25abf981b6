/*
 * Holds one shipping address split into eleven string parts, from said and regno through pincode.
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
    public class _ShipAddress
    {
        /// <summary>
        /// These members are public fields, not properties like the other carriers. Each starts
        /// null and is written directly, with no accessor in between.
        /// </summary>
        [DataMember(Order = 0)]
        public string said;

        [DataMember(Order = 1)]
        public string regno;

        [DataMember(Order = 2)]
        public string name;

        [DataMember(Order = 3)]
        public string mobile;

        [DataMember(Order = 4)]
        public string address;

        [DataMember(Order = 5)]
        public string landmark;

        [DataMember(Order = 6)]
        public string street;

        [DataMember(Order = 7)]
        public string house;

        [DataMember(Order = 8)]
        public string city;

        [DataMember(Order = 9)]
        public string state;

        [DataMember(Order = 10)]
        public string pincode;

    }
}
