/*
 * Holds one news item as two strings, newsdate and news, in DataMember order 0 and 1.
 */
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Net.Http;
using Newtonsoft.Json;

namespace Api
{
    public class _newsdetails
    {
        [DataMember(Order = 0)]
        public string newsdate { get; set; }
        [DataMember(Order = 1)]
        public string news { get; set; }

    }
}
