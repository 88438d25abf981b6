/*
 * Uses public fields instead of properties to link an image id and URL to a product id.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _ProductImages
    {
        [DataMember(Order = 0)]
        public string imageid;

        [DataMember(Order = 1)]
        public string url;

        [DataMember(Order = 2)]
        public string pid;
    }
}
