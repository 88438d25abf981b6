/*
 * Carries a logged-in member's details: mRegno, Name, lastlogin, loginId, usertype, pImgUrl, Said,
 * Gender and Register, all strings in order 0 to 8. mRegno is text here, while
 * DataUtility.GetRegistrationNo returns the registration number as a long.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Api
{
    public class _login
    {
        [DataMember(Order = 0)]
        public string mRegno { get; set; }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string lastlogin { get; set; }

        [DataMember(Order = 3)]
        public string loginId { get; set; }

        [DataMember(Order = 4)]
        public string usertype { get; set; }

        [DataMember(Order = 5)]
        public string pImgUrl { get; set; }

        [DataMember(Order = 6)]
        public string Said { get; set; }

        [DataMember(Order = 7)]
        public string Gender { get; set; }
        [DataMember(Order = 8)]
        public string Register { get; set; }

    }
}
