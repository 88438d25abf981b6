/*
 * Checks member-facing endpoints: reference lists, contact and service requests, profile and
 * password changes, and shipping addresses. Each test seeds what it needs through Db or registers
 * a fresh member with Outside.Register. It then reads the results back either through the API or
 * straight from the tables. Text wraps a call made with any HTTP verb and returns its reply as a
 * string, which is how plain status replies such as "Add successfully!!" are compared.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class MemberTests
    {
        /// <summary>
        /// The reply is cast to string, so this helper suits only plain-text replies; an object or
        /// array reply makes the cast throw.
        /// </summary>
        private static string Text(string method, string path)
        {
            return (string)Service.Result(Service.Call(method, path));
        }

        [Fact]
        public void ReferenceDataIsListed()
        {
            // The select of max(sid) gives the new service's id, which the _Services match below
            // relies on.
            long sid = Db.Id("insert into Service_master (servicename,description) values ('Repair','Fix it'); select max(sid) from service_master");
            Db.Scalar("insert into eventnews (news) values ('Opening'); insert into event (eventname,eventstate,eventcity) values ('Fair',7,8); insert into meeting (meetingname,meetingstate,meetingcity) values ('Meet',39,628)");
            Db.Scalar("insert into branch_master (branchcode,branchname,stateid,cityid,mobile) values ('B7','Delhi Branch',7,8,'9000000007'); insert into bank_master (bankname) values ('State Bank'); insert into Courier_Master (cmname) values ('Fast')");

            Assert.Contains(Service.Result(Service.Get("_Services")), s => (int)s["Sid"] == sid && (string)s["Description"] == "Fix it");
            Assert.Contains(Service.Result(Service.Get("_State")), s => (int)s["sid"] == 7);
            // Single() requires state 7 to have exactly one city, with ctid 8 and cid 0.
            JToken city = Service.Result(Service.Get("_City?sid=7")).Single();
            Assert.Equal(8, (int)city["ctid"]);
            Assert.Equal(0, (int)city["cid"]);
            Assert.Contains(Service.Result(Service.Get("_newsdetails")), n => (string)n["news"] == "Opening");
            // The event's city name must be filled in, which shows that eventcity 8 resolves to a
            // city.
            Assert.Contains(Service.Result(Service.Get("_eventdetails")), e => (string)e["Ieventname"] == "Fair" && (string)e["Icityname"] != "");
            Assert.Contains(Service.Result(Service.Get("_meetingDetails")), e => (string)e["meetingname"] == "Meet");
            Assert.Contains(Service.Result(Service.Get("getbranchdetails?sid=7&ctid=8")), b => (string)b["brname"] == "Delhi Branch");
            Assert.Contains(Service.Result(Service.Get("_Bank")), b => (string)b["BankName"] == "State Bank");
            Assert.Contains(Service.Result(Service.Get("_courier")), c => (string)c["cmname"] == "Fast");
            // Reads the limits of the UnderMaintenance setting, which the maintenance test resets
            // to 0 in its finally block.
            Assert.Equal("0", Text("GET", "ShippingCharge?caption=UnderMaintenance"));

            JToken charge = Service.Result(Service.Get("UpiOrNonUPI?amount=200&paymenttype=1")).Single();
            // The charge is checked against the live Non-UPICharge setting, not a fixed figure.
            // For example, with limits 5, an amount of 200 gives Charge "10" and FinalAmt "210".
            int nonUpi = int.Parse(Db.Scalar("select limits from settings where caption='Non-UPICharge'").ToString());
            Assert.Equal((200 + 2 * nonUpi).ToString(), (string)charge["FinalAmt"]);
            Assert.Equal((2 * nonUpi).ToString(), (string)charge["Charge"]);
        }

        [Fact]
        public void MessagesAndServiceRequestsAreStored()
        {
            Member m = Outside.Register();
            Assert.Equal("Add successfully!!", Text("POST", "_ContactDetails?regno=" + m.Regno + "&Name=Asha&Emailid=a@example.com&Mobile=" + m.Mobile + "&Message=Hello"));
            Assert.Equal("Add successfully!!", Text("POST", "ContactUs?Name=Guest&Email=g@example.com&Phone=9111111111&Message=Hi%20there"));
            // The %20 in the query is decoded, so the stored message is "Hi there".
            Assert.Equal("Hi there", Db.Scalar("select message from Distributor_details where name='Guest'"));
            Assert.Equal("Add successfully!!", Text("POST", "sellwithus?Brand=Acme&Website=acme.example&App=none&Contactperson=Ann&Email=ann@example.com&Address=Road%201&Message=Sell"));
            Assert.Equal("Ann", Db.Scalar("select contactperson from sellwithus where brand='Acme'"));

            long sid = Db.Id("insert into Service_master (servicename) values ('Cleaning'); select max(sid) from service_master");
            Assert.Equal("Add successfully!!", Text("POST", "_ServiceRequestins?regno=" + m.Regno + "&Mobile=" + m.Mobile + "&Address=Flat%202&Sid=" + sid));
            JToken request = Service.Result(Service.Get("GetServicesRequest?regno=" + m.Regno)).Single();
            // Sid in this reply holds the service name, not its id, and a new request starts as
            // Pending.
            Assert.Equal("Cleaning", (string)request["Sid"]);
            Assert.Equal("Pending", (string)request["Status"]);
        }

        [Fact]
        public void MemberManagesProfileAndPasswords()
        {
            Member m = Outside.Register();
            // Once a last name is set, Name becomes the first and last names joined by a space.
            Assert.Equal("Profile updated successfully", Text("POST", "updateprofile?mRegno=" + m.Regno + "&fName=Asha&lName=Rao&mobile=" + m.Mobile + "&emailid=asha@example.com&pincode=110001&address=Lane%204"));
            JToken profile = Service.Result(Service.Get("getuserprofile?mRegno=" + m.Regno)).Single();
            Assert.Equal("Asha Rao", (string)profile["Name"]);
            // scode is the sponsor code that Register passes by default.
            Assert.Equal("SA000003", (string)profile["scode"]);
            Assert.Equal("0", (string)profile["Walletamt"]);
            JToken letter = Service.Result(Service.Get("_WelcomeLetter?mRegno=" + m.Regno)).Single();
            Assert.Equal("Lane 4", (string)letter["Address"]);
            Assert.Equal(m.LoginId, (string)letter["LoginID"]);

            Assert.Equal("0", (string)Service.Result(Service.Get("getbtnstatus?regno=" + m.Regno)).Single()["status"]);
            // The subscription is a PUT, after which getbtnstatus moves from "0" to "1".
            Assert.Equal("Subscribed successfully", Text("PUT", "subscription?regno=" + m.Regno));
            Assert.Equal("1", (string)Service.Result(Service.Get("getbtnstatus?regno=" + m.Regno)).Single()["status"]);

            Assert.True((bool)Service.Result(Service.Get("_userid?uid=" + m.LoginId)));
            // Prefixing "X" gives a login id that doesn't exist.
            Assert.False((bool)Service.Result(Service.Get("_userid?uid=X" + m.LoginId)));
            // Looking the member up as a sponsor returns the updated full name.
            Assert.Equal("Asha Rao", (string)Service.Result(Service.Get("_SponsorName?SponsorID=" + m.LoginId)).Single()["SponsorName"]);
            Assert.Equal(m.Mobile, (string)Service.Result(Service.Get("_TransfermemberDetail?loginID=" + m.LoginId)).Single()["mobile"]);

            // A wrong old password is refused before the valid change.
            Assert.Equal("Invalid Old Password", Text("POST", "ChangePass?mRegno=" + m.Regno + "&oldloginpass=nope&newloginpass=x"));
            Assert.Equal("Password Updated", Text("POST", "ChangePass?mRegno=" + m.Regno + "&oldloginpass=" + m.Pass + "&newloginpass=next@3"));
            // Only the login password changed, so the transaction password from registration still
            // verifies; a wrong one gets the reply "Wrong OTP".
            Assert.Equal("Varified", Text("GET", "varifytpass?regno=" + m.Regno + "&tpass=" + m.TPass));
            Assert.Equal("Wrong OTP", Text("GET", "varifytpass?regno=" + m.Regno + "&tpass=x"));
            Assert.Equal("Varified", Text("GET", "varifytapppass?regno=" + m.Regno + "&apppass=" + m.AppPass));
        }

        [Fact]
        public void ShippingAddressesAreAddedListedAndDeleted()
        {
            Member m = Outside.Register();
            Assert.Equal("Add successfully!!", Text("POST", "insertShipAdd?regno=" + m.Regno + "&mobile=" + m.Mobile + "&address=Flat%209&landmark=Park&state=Delhi&city=New%20Delhi&pincode=110001&street=Main&house=9"));
            Assert.Equal("Add successfully!!", Text("POST", "insertShipAdd?regno=" + m.Regno + "&mobile=" + m.Mobile + "&address=Office&landmark=Tower&state=Delhi&city=New%20Delhi&pincode=110002&street=Ring&house=1"));
            // said=0 lists all of the member's addresses; a nonzero said returns just that
            // address.
            JToken all = Service.Result(Service.Get("GetShipAdd?regno=" + m.Regno + "&said=0"));
            Assert.Equal(2, all.Count());
            Assert.StartsWith("Asha", (string)all[0]["name"]);
            // The first listed address is the Flat 9 one, as the lookup below confirms.
            string said = (string)all[0]["said"];
            Assert.Equal("Flat 9", (string)Service.Result(Service.Get("GetShipAdd?regno=" + m.Regno + "&said=" + said)).Single()["address"]);
            // Once an address exists, login reports its id as Said instead of "0".
            Assert.Equal(said, (string)Service.Result(Service.Get("_login?uid=" + m.Mobile + "&Pas=" + m.Pass)).Single()["Said"]);

            Assert.Equal("Delete successfully!!", Text("DELETE", "DltShipAdd?said=" + said));
            // Deleting the same id a second time returns "Some Error!!".
            Assert.Equal("Some Error!!", Text("DELETE", "DltShipAdd?said=" + said));
            // Only the Office address remains after the delete.
            Assert.Equal("Office", (string)Service.Result(Service.Get("GetShipAdd?regno=" + m.Regno + "&said=0")).Single()["address"]);
        }
    }
}
