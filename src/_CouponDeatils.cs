/*
 * One coupon record whose name, number, price, credit date and status are all strings, so dates
 * and amounts need parsing before arithmetic.
 */
using System.Runtime.Serialization;

namespace Api
{
    public class _CouponDeatils
    {
        [DataMember(Order = 0)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string CouponNumber { get; set; }

        [DataMember(Order = 2)]
        public string CouponPrice { get; set; }

        [DataMember(Order = 3)]
        public string CreditDate { get; set; }

        [DataMember(Order = 4)]
        public string Status { get; set; }
    }
}
