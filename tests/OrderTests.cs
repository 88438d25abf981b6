/*
 * Places product orders through the service and checks wallet deductions, stored order lines,
 * status per payment mode, cancellation, concurrent numbering and the online payment round trip.
 * Order posts InsertProductdetails with a one-line cart and returns the reply text, which is an
 * mpoid on success and a message otherwise. Status then finds that mpoid in the member's order
 * list. Each test registers its own member and product, so row counts stay local to that test.
 */
using System;
using System.Linq;
using Api;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class OrderTests
    {
        private static string Lines(long pid, int qty, decimal price)
        {
            // The cart is a JSON array with a single line. The caller escapes it because braces,
            // quotes and colons would otherwise break the query string.
            return "[{\"pId\":" + pid + ",\"pPrice\":" + price + ",\"qty\":" + qty + "}]";
        }

        public static string Order(Member m, string paymode, long pid, int qty, decimal price, string total = null)
        {
            // Without an explicit total, the sub-total and total both become price times quantity:
            // 300 × 2 gives 600.
            total = total ?? (price * qty).ToString();
            return (string)Service.Result(Service.Call("POST", "InsertProductdetails?mRegno=" + m.Regno + "&paymode=" + paymode + "&taxamt=0&shipingcharge=0&subTotalamount=" + total +
                "&Totalamount=" + total + "&insertorder=" + Uri.EscapeDataString(Lines(pid, qty, price)) + "&Shipaddress=0"));
        }

        private static string Status(Member m, string mpoid)
        {
            // Single throws unless the mpoid appears exactly once in the list.
            return (string)Service.Result(Service.Get("_Orderlist?mRegno=" + m.Regno)).Single(o => (string)o["mPoid"] == mpoid)["Status"];
        }

        [Fact]
        public void MemberOrdersByWalletOnlineAndOtherModes()
        {
            Member m = Outside.Register();
            long pid = Db.Product("Kettle", 300, 25);
            Assert.Equal("Insufficient Balance in your Ewallet", Order(m, "Ewallet", pid, 2, 300));
            Db.Credit(m.Regno, 100, 0);
            // 100 is still short of the 600 needed, so a partial balance is not enough.
            Assert.Equal("Insufficient Balance in your Ewallet", Order(m, "Ewallet", pid, 2, 300));
            Db.Credit(m.Regno, 900, 0);

            string wallet = Order(m, "Ewallet", pid, 2, 300);
            // 100 plus 900 credited, minus the 600 order, leaves 400.
            Assert.Equal(400m, (decimal)Service.Result(Service.Get("Getbalance?mRegno=" + m.Regno + "&etype=0")));
            JToken line = Service.Result(Service.Get("_OrderlistDetails?mPoid=" + wallet)).Single();
            Assert.Equal("2", (string)line["Qty"]);
            Assert.Equal("600.00", (string)line["totalamount"]);
            // 50 is the quantity 2 times the 25 given with the product.
            Assert.Equal(50m, Convert.ToDecimal(Db.Scalar("select totalbv from product_order where mpoid=" + wallet)));

            string online = Order(m, "Online", pid, 1, 300);
            Assert.Equal("Confirm", Status(m, online));
            string cash = Order(m, "COD", pid, 1, 300);
            Assert.Equal("Not Confirm", Status(m, cash));
            Assert.Equal("600.00", (string)Service.Result(Service.Get("_Orderlist?mRegno=" + m.Regno)).Single(o => (string)o["mPoid"] == wallet)["totalamount"]);

            // A COD order that is still Not Confirm can be cancelled, while the confirmed online
            // order below is refused.
            Assert.Equal("Order Cancelled", (string)Service.Result(Service.Call("PUT", "CancelOrder?mpoid=" + cash + "&reason=Changed%20mind")));
            Assert.Equal("Cancel", Status(m, cash));
            Assert.Equal("Order can not be cancelled", (string)Service.Result(Service.Call("PUT", "CancelOrder?mpoid=" + online + "&reason=Late")));

            string cheap = Order(m, "COD", pid, 2, 1);
            // The submitted price of 1 is ignored, and dp shows the product's 300.
            Assert.Equal("300.00", (string)Service.Result(Service.Get("_OrderlistDetails?mPoid=" + cheap)).Single()["dp"]);
            // Mono's host takes one call at a time; IIS takes them together, as here.
            string[] together = Enumerable.Range(0, 6).AsParallel().WithDegreeOfParallelism(6)
                .Select(i => new MemberService().InsertProductdetails(m.Regno.ToString(), "COD", "0", "0", "0", "300", "300", Lines(pid, 1, 300))).ToArray();
            // Six simultaneous inserts must still get six distinct order numbers.
            Assert.Equal(6L, Db.Id("select count(distinct orderno) from product_order where mpoid in (" + string.Join(",", together) + ")"));

            string mistyped = Order(m, "COD", pid, 1, 300, "3o0");
            // A total that is not a number yields a message, never a digits-only mpoid.
            Assert.False(string.IsNullOrEmpty(mistyped) || mistyped.All(char.IsDigit));
            // The ten rows are wallet, online, cash, cheap and the six parallel orders. The two
            // refused Ewallet attempts and the mistyped one add none.
            Assert.Equal(10L, Db.Id("select count(*) from product_order where regno=" + m.Regno));
        }

        [Fact]
        public void OnlinePaymentGetsATokenAndConfirmsTheOrder()
        {
            Member m = Outside.Register();
            long pid = Db.Product("Lamp", 450, 30);
            string mpoid = Order(m, "UPI", pid, 1, 450);
            string token = (string)Service.Result(Service.Call("POST", "createchecksum?loginid=" + m.LoginId + "&regno=" + m.Regno + "&mpoid=" + mpoid +
                "&orderId=ORD" + mpoid + "&txnAmount=450.00&callbackUrl=" + Uri.EscapeDataString("http://localhost/callback")));
            // The checksum token is lowercase hex of at least 16 characters.
            Assert.Matches("^[0-9a-f]{16,}$", token);

            Assert.Equal("Payment Updated", (string)Service.Result(Service.Call("PUT", "Updatepayment?paymentid=P1&bankref=B1&mode=UPI&status=TXN_FAILURE&orderid=ORD" + mpoid + "&mpoid=" + mpoid)));
            // Updatepayment answers the same text on failure and on success, so only the status
            // shows the outcome. TXN_FAILURE leaves the order Not Confirm.
            Assert.Equal("Not Confirm", Status(m, mpoid));
            Assert.Equal("Payment Updated", (string)Service.Result(Service.Call("PUT", "Updatepayment?paymentid=P2&bankref=B2&mode=UPI&status=TXN_SUCCESS&orderid=ORD" + mpoid + "&mpoid=" + mpoid)));
            Assert.Equal("Confirm", Status(m, mpoid));
            // An unknown orderid with mpoid 0 answers Some Error instead of Payment Updated.
            Assert.Equal("Some Error", (string)Service.Result(Service.Call("PUT", "Updatepayment?paymentid=P3&bankref=B3&mode=UPI&status=TXN_SUCCESS&orderid=X&mpoid=0")));
        }
    }
}
