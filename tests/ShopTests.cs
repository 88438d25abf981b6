/*
 * Registers a shop under a member through ShopRegister and follows it through lookups, a customer
 * payment and its settlement split, geo address lookups and the prime and super-prime vendor
 * lists. The Shairper value given at registration decides which vendor list a shop appears in, so
 * a second shop is registered with a lower share. ShopRegister replies with the brid on success
 * and with a message otherwise.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class ShopTests
    {
        private static string Register(string sponsor, string mobile, long category, int share = 20)
        {
            // The same category id is passed as both Category and Subcategory. The mobile number
            // also forms the Shopid, which _Qrcode returns.
            return (string)Service.Result(Service.Call("POST", "ShopRegister?iCode=" + sponsor + "&Category=" + category + "&Subcategory=" + category + "&Shopid=SHOP" + mobile +
                "&Shopname=Corner%20Store&pass=s1&Country=India&State=7&City=8&cpersonName=Ravi&address=Market%20Road&pincode=560001&Panno=ABCDE1234F&mobile=" + mobile +
                "&emailid=shop@example.com&CPercent=5&fcomm=1&description=Groceries&BankName=SBI&Shairper=" + share + "&gstno=GST1"));
        }

        [Fact]
        public void VendorRegistersTakesPaymentsAndSettles()
        {
            Member m = Outside.Register();
            long category = Db.Id("insert into Shop_SubCategory (subcatname) values ('Grocery'); select max(subcatid) from Shop_SubCategory");
            string mobile = Outside.NewMobile();
            string brid = Register(m.LoginId, mobile, category);
            // The expected message starts with a space.
            Assert.Equal(" Invalid sponsor ID", Register("NOBODY", Outside.NewMobile(), category));
            // Reusing the mobile number is refused even under a valid sponsor.
            Assert.Equal("Mobile No Already Exist !!", Register(m.LoginId, mobile, category));

            JToken qr = Service.Result(Service.Get("_Qrcode?brid=" + brid)).Single();
            Assert.Equal("SHOP" + mobile, (string)qr["qrcode"]);
            // subcatper echoes the default share of 20.
            Assert.Equal("20.00", (string)qr["subcatper"]);
            JToken info = Service.Result(Service.Get("_branchdetails?brid=" + brid)).Single();
            Assert.Equal("Grocery", (string)info["Category"]);
            Assert.Contains(Service.Result(Service.Get("_Pincodebranch?Pincode=560001")), b => (string)b["brname"] == "Corner Store");
            Assert.Contains(Service.Result(Service.Get("_BranchCategory")), c => (string)c["catname"] == "Grocery");

            Assert.Equal("Add successfully!!", (string)Service.Result(Service.Call("POST", "ShopPayment?regno=" + m.Regno + "&amount=1000&brid=" + brid + "&Billno=B1")));
            JToken settled = Service.Result(Service.Get("_Sattlement?brid=" + brid)).Single();
            // From the 1000 payment at a share of 20, the charge is 200 and GST is 36 (18% of
            // 200), leaving a settlement of 1000 − 200 − 36 = 764.
            Assert.Equal("200.00", (string)settled["ProfitShairingCharge"]);
            Assert.Equal("36.00", (string)settled["GST"]);
            Assert.Equal("764.00", (string)settled["Sattlement_Amount"]);

            Assert.Equal("Address updated successfully", (string)Service.Result(Service.Call("POST", "_GoogleDeatilsaddresss?brid=" + brid + "&latitude=12.97&longitude=77.59&geoaddress=MG%20Road")));
            Assert.Equal("MG Road", (string)Service.Result(Service.Get("_getgoogleaddess?Brid=" + brid)).Single()["geoaddress"]);
            Assert.Contains(Service.Result(Service.Get("_SuperPrimeVendor")), v => (string)v["Brid"] == brid);
            // A shop with share 20 is listed as super-prime only, while the share 10 shop below
            // appears in the prime lists.
            Assert.DoesNotContain(Service.Result(Service.Get("_primevendor")) ?? new JArray(), v => (string)v["Brid"] == brid);
            string prime = Register(m.LoginId, Outside.NewMobile(), category, 10);
            Assert.Contains(Service.Result(Service.Get("_primevendor")), v => (string)v["Brid"] == prime);
            Assert.Contains(Service.Result(Service.Get("_primevendorLocationWise?latitude=12.97&longitude=77.59")), v => (string)v["Brid"] == prime);
            JToken near = Service.Result(Service.Get("_SuperPrimeVendorLocationWise?latitude=12.97&longitude=77.59")).First(v => (string)v["Brid"] == brid);
            // The search point equals the stored coordinates, so the distance is exactly 0.
            Assert.Equal(0.0, (double)near["distance"]);

            Assert.Equal("Add successfully!!", (string)Service.Result(Service.Call("POST", "studentsale?uid=" + m.LoginId + "&Totalamount=250")));
            // studentsale checks uid as a login id and rejects an unknown one.
            Assert.Equal("Invalid User Id", (string)Service.Result(Service.Call("POST", "studentsale?uid=NOBODY&Totalamount=250")));
        }
    }
}
