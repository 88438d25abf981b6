/*
 * Seeds one member's wallet and payout rows, then checks balances, statements, dashboard totals
 * and an e-pin request read back as a receipt. The etype value places each account row in a
 * wallet: 0 for EWallet, 1 for SPWallet and 2 for PWallet.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class WalletTests
    {
        [Fact]
        public void WalletBalancesAndStatementsAreComputed()
        {
            Member m = Outside.Register();
            Db.Credit(m.Regno, 100, 0);
            Db.Scalar("insert into member_account (regno,debit,etype,trstatus,remark) values (" + m.Regno + ",30,0,1,'Spent')");
            Db.Credit(m.Regno, 50, 1);
            Db.Credit(m.Regno, 20, 2, "Instant  Cashback from Self Purchase");
            Db.Scalar("insert into member_payout (payid,regno,totalincome,netincome,binaryincome) values (1," + m.Regno + ",90,81,90)");

            // Only etype 0 rows count, so 100 credited minus 30 debited gives 70.
            Assert.Equal(70m, (decimal)Service.Result(Service.Get("Getbalance?mRegno=" + m.Regno + "&etype=0")));
            JToken all = Service.Result(Service.Get("GetAllbalance?mRegno=" + m.Regno)).Single();
            Assert.Equal(new[] { "70.00", "50.00", "20.00" }, new[] { (string)all["EWallet"], (string)all["SPWallet"], (string)all["PWallet"] });

            // The account statement lists all four rows across the three wallets.
            Assert.Equal(4, Service.Result(Service.Get("_accstatement?mRegno=" + m.Regno)).Count());
            // Both etype 0 rows appear with the debit row first, and the credit row shows a debit
            // of 0.00.
            Assert.Equal(new[] { "30.00", "0.00" }, Service.Result(Service.Get("_EWStatement?mRegno=" + m.Regno)).Select(r => (string)r["debit"]));
            Assert.Equal("50.00", (string)Service.Result(Service.Get("_SPWStatement?mRegno=" + m.Regno)).Single()["credit"]);
            Assert.Equal("20.00", (string)Service.Result(Service.Get("_PWStatement?mRegno=" + m.Regno)).Single()["credit"]);
            Assert.Equal("81.00", (string)Service.Result(Service.Get("_payoutincentive?mRegno=" + m.Regno)).Single()["netincome"]);
            JToken dashboard = Service.Result(Service.Get("_Dashboard?regno=" + m.Regno)).Single();
            // Self-purchase commission is the 20 credited with that remark. totalearn is also 20,
            // so the 81 payout is not part of it.
            Assert.Equal("20.00", (string)dashboard["selfpurcomm"]);
            Assert.Equal("20.00", (string)dashboard["totalearn"]);

            Assert.StartsWith("Epin Requested Successfully And your Request No is ", (string)Service.Result(Service.Call("POST", "EpinRequest?mRegno=" + m.Regno +
                "&Kid=1&Qnty=2&ReqDate=12/01/2026&BankName=SBI&Comment=Slip&Amount=500&PaymentMode=NEFT")));
            JToken receipt = Service.Result(Service.Get("GetPaymentReceipt?mRegno=" + m.Regno)).Single();
            // A quantity of 2 at an amount of 500 gives 1000.
            Assert.Equal("1000.00", (string)receipt["amt"]);
            Assert.Equal("Pending", (string)receipt["status"]);
        }
    }
}
