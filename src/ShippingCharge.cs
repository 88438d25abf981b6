/*
 * Declares ShippingCharge as a class with no members, state or behavior.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace Api
{
    public class ShippingCharge
    {
      
    }
}
