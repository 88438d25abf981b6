/*
 * Income line that links a Username and Loginid to a Sponsorid, with Income as a string.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class levelincomedetails
    {
        [DataMember(Order = 0)]
        public string Username { get; set; }


        [DataMember(Order = 1)]
        public string Loginid { get; set; }

        [DataMember(Order = 2)]
        public string Sponsorid { get; set; }

        [DataMember(Order = 3)]
        public string Income { get; set; }
    }
}
