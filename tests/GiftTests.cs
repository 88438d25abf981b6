/*
 * Covers two gift flows. In the first, a card purchase whose status update credits a cashback into
 * the member's wallet. In the second, voucher endpoints that fetch a token, list products, buy
 * vouchers and read an order back. In the first test the gift and coupon rows are seeded directly
 * and the card is inserted with status 0. Only an update to status 1 pays out, and it pays only
 * once.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class GiftTests
    {
        [Fact]
        public void GiftCardCashbackReachesTheWallet()
        {
            Member m = Outside.Register();
            string gift = "G" + m.Regno;
            Db.Scalar("insert into gift_master (id,brandname,iconimageurl,discount) values ('" + gift + "','Cafe','http://img/cafe.png',10)");
            Db.Scalar("insert into Coupon_Deatils (regno,coupon_number,coupon_price,status) values (" + m.Regno + ",'C" + m.Regno + "',99,1)");
            Assert.Contains(Service.Result(Service.Get("_Coupon_Deatils")), c => (string)c["CouponNumber"] == "C" + m.Regno && (string)c["Status"] == "CouponSuccess");
            Assert.Contains(Service.Result(Service.Get("carddetails")), c => (string)c["id"] == gift);

            string reference = "R" + m.Regno;
            // orderid is left empty here; the update below supplies O1, which the card details
            // report later.
            Assert.Equal("Add successfully!!", (string)Service.Result(Service.Call("POST", "insertcard?UserId=" + m.Regno + "&giftProductId=" + gift +
                "&amount=500&quantity=1&name=Asha&phoneno=" + m.Mobile + "&email=a@example.com&refreneceId=" + reference + "&status=0&orderid=")));
            string update = "_CardDeatilsupdate?orderid=O1&userid=" + m.Regno + "&refreneceId=" + reference + "&status=";
            // Status 0 is refused with a prompt to send 1.
            Assert.Equal("Please Update the status 1", (string)Service.Result(Service.Call("POST", update + "0")));
            // A discount of 10 on an amount of 500 gives a cashback of 50, credited to the etype 2
            // balance.
            Assert.StartsWith("Your cashback has been successfully completed!", (string)Service.Result(Service.Call("POST", update + "1")));
            Assert.Equal(50m, (decimal)Service.Result(Service.Get("Getbalance?mRegno=" + m.Regno + "&etype=2")));
            // Repeating the status-1 update leaves the balance at 50, so the cashback is paid only
            // once for this reference.
            Service.Call("POST", update + "1");
            Assert.Equal(50m, (decimal)Service.Result(Service.Get("Getbalance?mRegno=" + m.Regno + "&etype=2")));
            Assert.Equal("50.00", (string)Service.Result(Service.Get("_Dashboard?regno=" + m.Regno)).Single()["vengiftcashback"]);

            JToken card = Service.Result(Service.Get("cardmateralldetails?userid=" + m.Regno)).Single();
            Assert.Equal("O1", (string)card["orderid"]);
            Assert.Equal("http://img/cafe.png", (string)card["iconimageurl"]);
        }

        [Fact]
        public void GiftVouchersAreBoughtFromTheVoucherApi()
        {
            Assert.False(string.IsNullOrEmpty((string)Service.Result(Service.Get("GetHubbleTokenAsync"))));
            JToken page = Service.Result(Service.Get("GetHubbleProductsAsync?pageNo=1&pageLimit=2"));
            Assert.Equal(2, page["data"].Count());
            string id = (string)page["data"][0]["id"];
            // This reply is read as it stands, without Service.Result.
            JToken product = Service.Get("GetHubbleProductByIdAsync?productId=" + id);
            Assert.Equal(id, (string)product["id"]);

            // The amount of 350 equals one 100 plus one 250 denomination; the returned vouchers
            // are sorted by amount before they are compared.
            JToken order = Service.Call("POST", "GetHubblePurchaseGift", "{\"productId\":\"" + id + "\",\"amount\":350,\"denominationDetails\":[{\"denomination\":100,\"quantity\":1},{\"denomination\":250,\"quantity\":1}],\"customerDetails\":{\"name\":\"Asha\",\"phoneNumber\":\"9000000000\",\"email\":\"a@example.com\"}}");
            Assert.Equal("SUCCESS", (string)order["status"]);
            Assert.Equal(new[] { 100m, 250m }, order["vouchers"].Select(v => (decimal)v["amount"]).OrderBy(a => a));
            Assert.StartsWith("ORDER_", (string)order["referenceId"]);

            JToken again = Service.Get("GetHubbleOrderByIdAsyncc?orderId=" + (string)order["id"]);
            Assert.Equal((string)order["vouchers"][0]["cardNumber"], (string)again["vouchers"][0]["cardNumber"]);
            // An amount of 1 against a 100 denomination, with no customer details, gives an order
            // without an id.
            Assert.Null((string)Service.Call("POST", "GetHubblePurchaseGift", "{\"productId\":\"" + id + "\",\"amount\":1,\"denominationDetails\":[{\"denomination\":100,\"quantity\":1}]}")["id"]);
        }
    }
}
