/*
 * Latitude, longitude and a readable address, all as strings, so coordinates need parsing before
 * any distance math.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _googleaddess
    {
        [DataMember(Order = 0)]
        public string latitude { get; set; }

        [DataMember(Order = 1)]
        public string longitude { get; set; }

        [DataMember(Order = 2)]
        public string geoaddress { get; set; }
    }
}
