/*
 * One receipt row holding sno, id, reqdate, amt, url and status, all strings, so amt and reqdate
 * need parsing before any numeric or date use.
 */
using System.Runtime.Serialization;
using System.Web;

namespace Api
{
    public class _PaymentReciept
    {
        [DataMember(Order = 0)]
        public string sno { get; set; }
        [DataMember(Order = 0)]
        public string id { get; set; }
         [DataMember(Order = 0)]
        public string reqdate { get; set; }
         [DataMember(Order = 0)]
        public string amt { get; set; }
         [DataMember(Order = 0)]
        public string url { get; set; }
         [DataMember(Order = 0)]
        public string status { get; set; }
    }
}
