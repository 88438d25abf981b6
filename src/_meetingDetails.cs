/*
 * Describes one meeting by meetingdate, meetingtime, meetingvenue, meetingname and meetingdesc,
 * plus statename and cityname, all as strings. Location is held by name, not by a ctid as in
 * _City.
 */
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Api
{
    public class _meetingDetails
    {
        [DataMember(Order = 0)]
        public string meetingdate { get; set; }
        [DataMember(Order = 1)]
        public string meetingvenue { get; set; }
        [DataMember(Order = 2)]
        public string meetingname { get; set; }
        [DataMember(Order = 3)]
        public string meetingdesc { get; set; }
        [DataMember(Order = 4)]
        public string meetingtime { get; set; }
        [DataMember(Order = 5)]
        public string statename { get; set; }
        [DataMember(Order = 6)]
        public string cityname { get; set; }

    }
}
