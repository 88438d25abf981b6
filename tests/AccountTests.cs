/*
 * Exercises account registration, login and password recovery end to end over HTTP, checking each
 * reply text and, through Db and Outside, the rows written and the SMS or mail captured. Each test
 * gets fresh mobiles from Outside.NewMobile, so runs don't collide with rows left by earlier runs.
 * The order inside each test matters: a code must be requested before it is read back from the
 * captured messages, and the duplicate checks only hold after the first registration succeeds.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in the same xUnit collection run one at a time, so the maintenance flag toggled below
    /// never overlaps another test in these classes.
    /// </summary>
    [Collection("service")]
    public class AccountTests
    {
        /// <summary>
        /// Sends a POST with no body and casts the unwrapped reply to a string; a reply that is not
        /// a string makes the cast throw.
        /// </summary>
        private static string Post(string path)
        {
            return (string)Service.Result(Service.Call("POST", path));
        }

        [Fact]
        public void CustomerRegistersWithTheTextedCodeAndIsWelcomed()
        {
            string mobile = Outside.NewMobile();
            Assert.Equal("OTP SENT", Post("RegOTP?mobile=" + mobile));
            string code = Outside.LastCodeTo(mobile);
            // Appending "1" to the real code makes a wrong code, so the same mobile gets both the
            // success reply and the "Wrong OTP" reply.
            Assert.Equal("Varified", (string)Service.Result(Service.Get("varifyotp?otp=" + code + "&mobile=" + mobile)));
            Assert.Equal("Wrong OTP", (string)Service.Result(Service.Get("varifyotp?otp=" + code + "1&mobile=" + mobile)));
            // A wrong code ("9" appended) is tried before the valid registration below; afterwards
            // the duplicate-mobile reply would hide the code check.
            Assert.Equal("Mobile Invalid Otp!", Post("customerReg?iCode=SA000003&fName=Ravi&mobile=" + mobile + "&pass=p1&OTP=" + code + "9&tpass=t1&apppass=a1"));

            // A successful registration answers with the new login id itself.
            string loginId = Post("customerReg?iCode=SA000003&fName=Ravi&mobile=" + mobile + "&pass=p1&OTP=" + code + "&tpass=t1&apppass=a1");
            Assert.StartsWith("SA", loginId);
            Assert.Contains("Welcome to ShopApp", Outside.LastTextTo(mobile));
            // Repeating the exact valid request shows that the mobile, not the code, now blocks
            // registration.
            Assert.Equal("Mobile number already registered", Post("customerReg?iCode=SA000003&fName=Ravi&mobile=" + mobile + "&pass=p1&OTP=" + code + "&tpass=t1&apppass=a1"));
            Assert.Equal("This number is already registered with us ,kindly choose another one", Post("RegOTP?mobile=" + mobile));
        }

        [Fact]
        public void UserRegAndMemRegPlaceMembers()
        {
            string mobile = Outside.NewMobile();
            // a member registered by someone else meanwhile, with a higher regno
            Db.Scalar("insert into member_master (regno,loginid,mobile) select 900000,'LATE900000','9000000000' where not exists (select 1 from member_master where regno=900000)");
            string reply = Post("UserReg?gender=0&side=L&iCode=SA000003&fatherName=Om&fName=Kiran&address=Here&pincode=110001&State=39&City=628&mobile=" + mobile + "&emailid=k@example.com&pass=up1&register=1&dob=01/02/1990");
            // The expected reply is built from the login id stored for this mobile, so the test
            // doesn't need to predict how that id is generated.
            Assert.Equal("Uid :" + Db.Scalar("select loginid from member_master where mobile='" + mobile + "'") + "/Pass :up1", reply);
            // Gender, state, city, address and pincode are joined with '|' in SQL, so one query
            // checks all the stored columns.
            Assert.Equal("0|39|628|Here|110001", Db.Scalar("select cast(gender as varchar)+'|'+cast(sid as varchar)+'|'+cast(cityid as varchar)+'|'+address+'|'+pincode from member_master where mobile='" + mobile + "'"));
            Assert.Contains("Welcome to ShopApp", Outside.LastTextTo(mobile));
            Assert.Equal("Mobile No Already Exist !!", Post("UserReg?gender=1&side=L&iCode=SA000003&fatherName=Om&fName=Kiran&address=Here&pincode=110001&State=7&City=8&mobile=" + mobile + "&emailid=&pass=up1&register=1&dob=01/02/1990"));

            string other = Outside.NewMobile();
            // memReg answers "loginid,password", so splitting on the comma gives back the chosen
            // login id and the password.
            string[] created = Post("memReg?gender=0&iCode=SA000003&fName=Meera&address=There&pincode=201301&State=7&City=8&mobile=" + other + "&emailid=m@example.com&pass=mp1&mloginid=meera" + other).Split(',');
            Assert.Equal(new[] { "meera" + other, "mp1" }, created);
            Assert.Equal("7|8", Db.Scalar("select cast(sid as varchar)+'|'+cast(cityid as varchar) from member_master where mobile='" + other + "'"));
            // Registering through the shared helper afterwards checks that the mobile stored under
            // its returned login id is the one it sent.
            Member customer = Outside.Register();
            Assert.Equal(customer.Mobile, Db.Scalar("select mobile from member_master where loginid='" + customer.LoginId + "'"));
            // An empty iCode is refused with a prompt for the sponsor id.
            Assert.Equal("Enter sponsor id", Post("memReg?gender=0&iCode=&fName=Meera&address=There&pincode=201301&State=39&City=628&mobile=" + other + "&emailid=&pass=mp1&mloginid=x"));
        }

        [Fact]
        public void RegistrationsWaitWhileUnderMaintenance()
        {
            // With the UnderMaintenance setting turned on, both registration entry points answer
            // with the maintenance message.
            Db.Scalar("update settings set limits=1 where caption='UnderMaintenance'");
            try
            {
                Assert.Equal("System under maintenance", Post("RegOTP?mobile=" + Outside.NewMobile()));
                Assert.Equal("System under maintenance", Post("customerReg?iCode=SA000003&fName=Ravi&mobile=" + Outside.NewMobile() + "&pass=p1&OTP=1&tpass=t1&apppass=a1"));
            }
            finally
            {
                // The reset is in finally, so a failed assertion can't leave the service refusing
                // registrations for the tests that follow.
                Db.Scalar("update settings set limits=0 where caption='UnderMaintenance'");
            }
        }

        [Fact]
        public void EmailCodeIsMailed()
        {
            // A fresh mobile number makes the address unique, so the authcode_master lookup below
            // finds only this address's row.
            string email = "reg" + Outside.NewMobile() + "@example.com";
            Assert.Equal("OTP SENT", Post("RegEOTP?email=" + email));
            string mail = Outside.LastTextTo(email);
            Assert.Contains("Verification Mail", mail);
            // The code is read from the database rather than parsed from the mail, so the check is
            // that the mailed text contains the stored code.
            string code = (string)Db.Scalar("select authcode from authcode_master where contactdetails='" + email + "'");
            Assert.Contains(code, mail);
        }

        [Fact]
        public void MemberLogsInWithMobileAndPassword()
        {
            Member m = Outside.Register();
            // Single() fails unless exactly one record comes back for this mobile and password.
            JToken login = Service.Result(Service.Get("_login?uid=" + m.Mobile + "&Pas=" + m.Pass)).Single();
            Assert.Equal(m.Regno.ToString(), (string)login["mRegno"]);
            Assert.Equal(m.LoginId, (string)login["loginId"]);
            // A newly registered member has no shipping address yet, so Said is "0"; in the
            // shipping test it becomes the address id.
            Assert.Equal("0", (string)login["Said"]);
            // A wrong password yields a JSON null rather than an empty array.
            Assert.Equal(JTokenType.Null, Service.Result(Service.Get("_login?uid=" + m.Mobile + "&Pas=wrong")).Type);
        }

        [Fact]
        public void ForgottenPasswordIsResetWithTextedCode()
        {
            Member m = Outside.Register();
            Assert.Equal("OTP SENT", Post("sendotp?mobile=" + m.Mobile));
            string code = Outside.LastCodeTo(m.Mobile);
            // Code 0 is refused with "Invalid OTP" before the texted code updates the password.
            Assert.Equal("Invalid OTP", Post("forgetpasswordOPT?mobile=" + m.Mobile + "&otp=0&changPass=new@2"));
            Assert.Equal("Password Updated", Post("forgetpasswordOPT?mobile=" + m.Mobile + "&otp=" + code + "&changPass=new@2"));
            // Logging in with the new password shows that the update took effect.
            Assert.NotEqual(JTokenType.Null, Service.Result(Service.Get("_login?uid=" + m.Mobile + "&Pas=new@2")).Type);

            // ptype=2 texts the transaction password, which is checked against the captured SMS on
            // the next line.
            Assert.Equal("Password sent to your registered mobile number", (string)Service.Result(Service.Get("forgetpass?mobile=" + m.Mobile + "&ptype=2")));
            Assert.Contains("transaction password is " + m.TPass, Outside.LastTextTo(m.Mobile));
            // Prefixing "1" turns the mobile into an unregistered number, so both recovery routes
            // report it as not registered.
            Assert.Equal("Mobile number not registered", (string)Service.Result(Service.Get("forgetpass?mobile=1" + m.Mobile + "&ptype=1")));
            Assert.Equal("Mobile number not registered", Post("sendotp?mobile=1" + m.Mobile));
        }
    }
}
