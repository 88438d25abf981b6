/*
 * Internal, so only code in the same assembly can use this subcategory id and name pair.
 */
using System.Runtime.Serialization;

namespace Api
{
    internal class _ProductType
    {
        [DataMember(Order = 0)]
        public string ISubCatId { get; set; }

        [DataMember(Order = 1)]
        public string IsubCatName { get; set; }
    }
}
