/*
 * Builds a three-member network through the running service and checks that every tree, team,
 * income and member-details operation reports the same two recruits of the sponsor. Rows written
 * straight into member_spillgen, product_order and member_payout then drive the BV and payout
 * figures, so each expected number can be traced to a value set in the test. Later checks depend
 * on the earlier registrations, so the steps must stay in this order.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class NetworkTests
    {
        [Fact]
        public void SponsorSeesTreeTeamAndIncome()
        {
            Member top = Outside.Register();
            Member first = Outside.Register(top.LoginId);
            // Both recruits name the top member as sponsor. The assertions below show that both
            // land in its left leg and that the right side stays empty.
            Member second = Outside.Register(top.LoginId);
            string reg = top.Regno.ToString();

            JToken downline = Service.Result(Service.Get("_Downline?mRegno=" + reg)).Single();
            Assert.Equal(first.Regno.ToString(), (string)downline["lchild"]);
            Assert.Equal("N/A", (string)downline["rloginid"]);
            // lcount is 2 while lchild is only the first recruit, so the count covers the whole
            // left leg rather than the direct child alone.
            Assert.Equal("2", (string)downline["lcount"]);
            JToken tree = Service.Result(Service.Get("_BinaryTree?mRegno=" + reg)).Single();
            Assert.Equal(first.LoginId, (string)tree["lloginid"]);
            Assert.Equal(reg, (string)tree["ParentRegnoNoLeft"]);
            // An empty right position reads as "0" here but as "N/A" in _Downline's rloginid.
            Assert.Equal("0", (string)tree["rchild"]);
            Assert.Equal(reg, (string)Service.Result(Service.Get("_mTree?mRegno=" + reg)).Single()["pRegno"]);
            JToken child = Service.Result(Service.Get("_mTreepapulate?pRegno=" + reg)).Single();
            Assert.StartsWith(first.LoginId + " / ", (string)child["mDetails_c"]);
            Assert.Equal("Active", (string)child["mStatus_c"]);

            JToken paged = Service.Result(Service.Get("_Downlinedetails?childRegno=" + reg + "&PageNumber=1&PageSize=10"));
            // The listing order is not relied on. After sorting, the comparison holds only if the
            // first recruit's login id sorts before the second's.
            Assert.Equal(new[] { first.LoginId, second.LoginId }, paged.Select(d => (string)d["loginid"]).OrderBy(x => x));
            // With one row per page, page 2 holds the second of the two rows, so paging skips rows
            // rather than repeating them.
            Assert.Single(Service.Result(Service.Get("_Downlinedetails?childRegno=" + reg + "&PageNumber=2&PageSize=1")));
            Assert.Equal(2, Service.Result(Service.Get("_Ddownlinedetails?childRegno=" + reg + "&PageNumber=1&PageSize=10")).Count());
            Assert.Equal(2, Service.Result(Service.Get("Getsponsorlist?mRegno=" + reg)).Count());
            Assert.Equal(2, Service.Result(Service.Get("_MyTeamMember?mRegno=" + reg)).Count());
            Assert.Equal("2", (string)Service.Result(Service.Get("GetLevelincome?mRegno=" + reg)).First()["Tlcount"]);
            Assert.Equal(2, Service.Result(Service.Get("GetLevelincomedetails?lvlid=1&mRegno=" + reg)).Count());
            Assert.Equal("2", (string)Service.Result(Service.Get("MemberDetails?mRegno=" + reg)).Single()["TotalDirect"]);
            Assert.Equal("2", (string)Service.Result(Service.Get("MemberDetails?mRegno=" + reg)).Single()["TotalLeftDirect"]);
            // BV of the left leg: the child's order, not that of a member under regno <reg>0 elsewhere
            Member outside = Outside.Register();
            Db.Scalar("update member_spillgen set spillgencode='/3/" + reg + "0/' where regno=" + outside.Regno);
            Db.Scalar("insert into product_order (regno,orderno,totalbv) values (" + first.Regno + ",1,30),(" + outside.Regno + ",2,70)");
            // Of the 30 and 70 orders, only 30 counts. The outside member's spillgencode contains
            // reg followed by 0, yet that member sits in no leg of the top member.
            Assert.Equal("30", (string)Service.Result(Service.Get("MemberDetails?mRegno=" + reg)).Single()["TotalLeftBV"]);

            Db.Scalar("insert into member_payout (payid,regno,netincome,totalincome,binaryincome,directincome,levelincome,ppv,gpv) values (1," + reg + ",45,50,30,20,0,10,60)");
            JToken info = Service.Result(Service.Get("GetInformation?mRegno=" + reg)).Single();
            // The 45 netincome, not the 50 totalincome, is reported as Total_Income.
            Assert.Equal("45.00", (string)info["Total_Income"]);
            Assert.Equal("2", (string)info["Directmem"]);
            Assert.Contains(Service.Result(Service.Get("_getPayno")), p => (string)p["payid"] == "1");
            // One above the highest payid in payout is a period with no payout yet. _PvBvdetails
            // returns a single row for it even though a payid 1 row also exists.
            long open = Db.Id("select max(payid) from payout") + 1;
            Db.Scalar("insert into member_payout (payid,regno,lpv,rpv,ppv,gpv) values (" + open + "," + reg + ",12.5,7,3,22)");
            JToken pv = Service.Result(Service.Get("_PvBvdetails?mRegno=" + reg)).Single();
            Assert.Equal("12.50", (string)pv["lPv"]);
            // gBv is read from the gpv column, so 22 gives "22.00".
            Assert.Equal("22.00", (string)pv["gBv"]);
        }
    }
}
