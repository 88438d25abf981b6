/*
 * Checks the kit listings, then takes one member through buying E-pins with the transaction
 * password, listing them and transferring one to another member. The purchase is tried first with
 * no funds and again after a direct wallet credit, so the balance arithmetic can be checked.
 * Transfers are tried to the buyer, to an unknown id and to the friend, in that order.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class EpinTests
    {
        [Fact]
        public void MemberBuysListsAndTransfersEpins()
        {
            Assert.Contains(Service.Result(Service.Get("_bindkit")), k => (string)k["kid"] == "2");
            Assert.Contains(Service.Result(Service.Get("_Kit")), k => (int)k["kid"] == 1);
            Assert.Equal("1000.00", (string)Service.Result(Service.Get("_KitAmount?KitID=2")).Single()["kitPrice"]);

            Member buyer = Outside.Register();
            Member friend = Outside.Register();
            Assert.Equal("Invalid Transaction Password", (string)Service.Result(Service.Call("POST", "purchaseepin?mRegno=" + buyer.Regno + "&epas=wrong&Kid=1&Qnty=2&etype=0")));
            // With an empty balance the purchase answers "0".
            Assert.Equal("0", (string)Service.Result(Service.Call("POST", "purchaseepin?mRegno=" + buyer.Regno + "&epas=" + buyer.TPass + "&Kid=1&Qnty=2&etype=0")));
            Db.Credit(buyer.Regno, 1200, 0);
            // Kit 1 at 500 with quantity 2 costs 1000, so after the 1200 credit the reply is no
            // longer "0" and 1200 - 1000 = 200 remains.
            Assert.NotEqual("0", (string)Service.Result(Service.Call("POST", "purchaseepin?mRegno=" + buyer.Regno + "&epas=" + buyer.TPass + "&Kid=1&Qnty=2&etype=0")));
            Assert.Equal(200m, (decimal)Service.Result(Service.Get("Getbalance?mRegno=" + buyer.Regno + "&etype=0")));

            JToken pins = Service.Result(Service.Get("_AvailableEpin?mRegno=" + buyer.Regno + "&etype=1"));
            Assert.Equal(2, pins.Count());
            Assert.All(pins, p => Assert.Equal("500.00", (string)p["kitprice"]));
            string pin = (string)pins[0]["epinnumber"];

            string transfer = "TransEpinNumber?fromReg=" + buyer.Regno + "&epinNumber=" + pin + "&Tologinid=";
            // A transfer to the buyer's own login id is refused.
            Assert.Equal("Invalid Epin Number Transfered !!", (string)Service.Result(Service.Call("POST", transfer + buyer.LoginId)));
            Assert.Equal("Epin Cant't Transfer!", (string)Service.Result(Service.Call("POST", transfer + "NOBODY")));
            Assert.Equal("Epin has been transfered successfully!!", (string)Service.Result(Service.Call("POST", transfer + friend.LoginId)));
            // A second transfer of the same pin fails because the buyer no longer holds it.
            Assert.Equal("Invalid Epin Number Transfered !!", (string)Service.Result(Service.Call("POST", transfer + friend.LoginId)));
            Assert.Single(Service.Result(Service.Get("_AvailableEpin?mRegno=" + buyer.Regno + "&etype=1")));
            Assert.Equal(pin, (string)Service.Result(Service.Get("_AvailableEpin?mRegno=" + friend.Regno + "&etype=1")).Single()["epinnumber"]);
            JToken moved = Service.Result(Service.Get("_EpinTransferList?mRegno=" + buyer.Regno)).Single();
            // NameTo comes back padded, so it is trimmed before comparing it with the name
            // Register uses.
            Assert.Equal("Asha", ((string)moved["NameTo"]).Trim());
            Assert.EndsWith(pin, (string)moved["EpinNumber"]);
        }
    }
}
