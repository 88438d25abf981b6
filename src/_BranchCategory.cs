/*
 * Holds a category name and integer id, plus a billing date and total amount that only code in the
 * same assembly can assign.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _BranchCategory
    {
        [DataMember(Order = 0)]
        public string catname { get; set; }

        [DataMember(Order = 1)]
        public int catid { get; set; }

        public string BilDate { get; internal set; }
        public int Totalamount { get; internal set; }
    }
}
