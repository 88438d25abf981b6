/*
 * Holds the left and right sides of a tree node as parallel string pairs (lchild/rchild,
 * lloginid/rloginid, lcount/rcount, lchildname/rchildname, the member kit prices and the parent
 * registration numbers), plus a single tcount and Parentkitprice.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _BinaryTree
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

        /// <summary>
        /// tcount is a separate string and is not computed from lcount and rcount, so whoever fills
        /// the object sets it directly.
        /// </summary>
        [DataMember(Order = 6)]
        public string tcount { get; set; }

        [DataMember(Order = 7)]
        public string lchildname { get; set; }

        [DataMember(Order = 8)]
        public string rchildname { get; set; }

        /// <summary>
        /// The kit price pair is ordered Right before Left, unlike the other pairs.
        /// </summary>
        [DataMember(Order = 9)]
        public string RightMemKitPrice { get; set; }

        [DataMember(Order = 10)]
        public string LeftMemKitPrice { get; set; }

        [DataMember(Order = 11)]
        public string ParentRegnoNoLeft { get; set; }

        [DataMember(Order = 12)]
        public string ParentRegnoNoRight { get; set; }

        [DataMember(Order = 13)]
        public string Parentkitprice { get; set; }

    }
}
