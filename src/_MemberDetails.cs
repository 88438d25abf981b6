/*
 * Summary of a member's tree statistics as eighteen strings: six left/right pairs covering
 * children, upgraded, unpaid, direct, direct paid and BV figures, followed by six combined
 * figures.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _MemberDetails
    {
        [DataMember(Order = 0)]
        public string LeftChild { get; set; }

        [DataMember(Order = 1)]
        public string RightChild { get; set; }

        /// <summary>
        /// Every figure is a string, so adding a left and a right value needs numeric parsing
        /// first; joined as text, "3" and "4" give "34", not 7.
        /// </summary>
        [DataMember(Order = 2)]
        public string TotalUpgradedLeft { get; set; }

        [DataMember(Order = 3)]
        public string TotalUpgradedRight { get; set; }

        [DataMember(Order = 4)]
        public string LeftTotalUnpaid { get; set; }

        [DataMember(Order = 5)]
        public string RightTotalUnpaid { get; set; }

        [DataMember(Order = 6)]
        public string TotalLeftDirect { get; set; }

        [DataMember(Order = 7)]
        public string TotalRightDirect { get; set; }

        [DataMember(Order = 8)]
        public string TotalLeftDirectPaid { get; set; }

        [DataMember(Order = 9)]
        public string TotalRightDirectPaid { get; set; }

        [DataMember(Order = 10)]
        public string TotalLeftBV { get; set; }

        [DataMember(Order = 11)]
        public string TotalRightBV { get; set; }

        /// <summary>
        /// From here on the members are combined figures, and nothing in this class derives them
        /// from the pairs above, so they hold exactly what was assigned.
        /// </summary>
        [DataMember(Order = 12)]
        public string GroupBusiness { get; set; }

        [DataMember(Order = 13)]
        public string TotalLeftRightChild { get; set; }

        [DataMember(Order = 14)]
        public string TotalLrftRightUpgradedID { get; set; }

        [DataMember(Order = 15)]
        public string LeftRightTotalUnpaidID { get; set; }

        [DataMember(Order = 16)]
        public string TotalDirect { get; set; }

        [DataMember(Order = 17)]
        public string TotalDirectPaid { get; set; }
    }
}
