/*
 * Holds one product row in a subcategory listing: id, name, price and Mrp, brand, image, Quantity,
 * off and CatId, all as strings.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    public class _subCategoryWise
    {
        [DataMember(Order = 0)]
        public string pid { get; set; }

        [DataMember(Order = 1)]
        public string pName { get; set; }

        [DataMember(Order = 2)]
        public string pPrice { get; set; }

        [DataMember(Order = 3)]
        public string pMrp { get; set; }

        [DataMember(Order = 4)]
        public string brand { get; set; }
        [DataMember(Order = 4)]
        public string pImgUrl { get; set; }
        /// <summary>
        /// Any arithmetic on Quantity or off needs parsing first, because this class stores both
        /// unchanged as text.
        /// </summary>
        [DataMember(Order = 5)]
        public string Quantity { get; set; }
        [DataMember(Order = 6)]
        public string off { get; set; }
        [DataMember(Order = 0)]
        public string CatId { get; set; }

    }
}
