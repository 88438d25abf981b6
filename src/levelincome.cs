/*
 * One level's LevelNumber, Tlcount and Income, all strings, so totals across levels need parsing.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class levelincome
    {
        [DataMember(Order = 0)]
        public string LevelNumber { get; set; }

        [DataMember(Order = 1)]
        public string Tlcount { get; set; }

        [DataMember(Order = 2)]
        public string Income { get; set; }
    }
}
