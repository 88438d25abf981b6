/*
 * Holds two children side by side as l- and r-prefixed pairs: lchild/rchild, lloginid/rloginid,
 * lcount/rcount and lchildname/rchildname, plus one tcount. All nine values are strings, so counts
 * arrive as text and must be parsed before any arithmetic.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Api
{
    public class _Downline
    {
        [DataMember(Order = 0)]
        public string lchild { get; set; }

        [DataMember(Order = 1)]
        public string rchild { get; set; }

        [DataMember(Order = 2)]
        public string lloginid { get; set; }
        [DataMember(Order = 3)]
        public string rloginid { get; set; }

        [DataMember(Order = 4)]
        public string lcount { get; set; }

        [DataMember(Order = 5)]
        public string rcount { get; set; }

        [DataMember(Order = 6)]
        public string tcount { get; set; }

        [DataMember(Order = 7)]
        public string lchildname { get; set; }

        [DataMember(Order = 8)]
        public string rchildname { get; set; }
    }
}
