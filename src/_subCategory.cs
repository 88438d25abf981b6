/*
 * Describes one subcategory by id, name and image URL, all strings, in the same three-part shape
 * as _maincategory.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace Api
{
    public class _subCategory
    {
        [DataMember(Order = 0)]
        public string subCatid { get; set; }

        [DataMember(Order = 1)]
        public string subCatName { get; set; }

        [DataMember(Order = 2)]
        public string subCatImgUrl { get; set; }

    }
}
