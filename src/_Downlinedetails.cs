/*
 * Describes one downline member by loginid, name, spidside, pidside and Joining_Date. All five are
 * strings in DataMember order 0 to 4, so the date is text, not a DateTime.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Api
{
    public class _Downlinedetails
    {
        [DataMember(Order = 0)]
        public string loginid { get; set; }

        [DataMember(Order = 1)]
        public string name { get; set; }

        [DataMember(Order = 2)]
        public string spidside { get; set; }

        [DataMember(Order = 3)]
        public string pidside { get; set; }

        [DataMember(Order = 4)]
        public string Joining_Date { get; set; }

        
    }
}
