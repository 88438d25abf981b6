/*
 * A team member's distributor id, user name and joining date, all as strings.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _MyTeamMember
    {
        [DataMember(Order = 0)]
        public string DistributorId { get; set; }

        [DataMember(Order = 1)]
        public string UserName { get; set; }

        [DataMember(Order = 2)]
        public string Joining_Date { get; set; }
    }
}
