/*
 * Holds one available epin as four strings: epinnumber, kitprice, loginid and regdate. Price and
 * date travel as text, not as numbers or dates.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Api
{
    public class _AvailableEpin
    {
        

        [DataMember(Order = 0)]
        public string epinnumber { get; set; }

        [DataMember(Order = 1)]
        public string kitprice { get; set; }

        [DataMember(Order = 2)]
        public string loginid { get; set; }


        [DataMember(Order = 3)]
        public string regdate { get; set; }
    }
}
