/*
 * Holds one category's ICatid, ICatName and ICatImgUrl as strings, in DataMember order 0 to 2.
 */
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Api
{
    public class _Category
    {
        [DataMember(Order = 0)]
        public string ICatid { get; set; }
        [DataMember(Order = 1)]
        public string ICatName { get; set; }
        [DataMember(Order = 2)]
        public string ICatImgUrl { get; set; }

    }
}
