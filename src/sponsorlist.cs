/*
 * One member row with Username, Loginid, Mobile, Regdate and an Otp value; Otp is a string here,
 * whereas otp.getOtp returns a long.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class sponsorlist
    {
        [DataMember(Order = 0)]
        public string Username { get; set; }


        [DataMember(Order = 1)]
        public string Loginid { get; set; }

        [DataMember(Order = 2)]
        public string Mobile { get; set; }

        [DataMember(Order = 3)]
        public string Regdate { get; set; }

        [DataMember(Order = 4)]
        public string Otp { get; set; }
    }
}
