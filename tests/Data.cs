/*
 * Helpers shared by all tests. Db runs raw SQL against the configured connection to seed rows and
 * read results back. Member holds the credentials a member was registered with. Outside reads the
 * messages captured by a local recorder and registers members over HTTP. Register ties these
 * together: it requests a code, reads it from the last SMS, posts the registration and then looks
 * up the regno in the database.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    // Test rows go in through the SQL Server stand-in; members are registered over HTTP.
    public static class Db
    {
        /// <summary>
        /// Opens a fresh connection for each call and returns the first column of the first row;
        /// when a batch starts with an insert, that value comes from the trailing select.
        /// </summary>
        public static object Scalar(string sql)
        {
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionStrings"].ToString()))
            using (SqlCommand cmd = new SqlCommand(sql, con))
            {
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Converts the scalar to long; a DBNull result makes the conversion throw.
        /// </summary>
        public static long Id(string sql)
        {
            return Convert.ToInt64(Scalar(sql));
        }

        public static long Product(string name, decimal price, decimal bv)
        {
            // The MRP is stored 100 above the price, so a price of 500 is saved with pmrp 600.
            long pid = Id("insert into pm_product_master (pname,pmrp,pprice,pbv) values ('" + name + "'," + (price + 100) + "," + price + "," + bv + "); select max(pid) from pm_product_master");
            Scalar("insert into pm_product_image (pid,imagepath,defaultimage) values (" + pid + ",'http://img/" + pid + ".png',1)");
            return pid;
        }

        public static void Credit(long regno, decimal amount, int etype, string remark = "Added", string transtype = "Credit")
        {
            // Each credit is one member_account row with trstatus 1 and the given etype, remark
            // and transtype.
            Scalar("insert into member_account (regno,credit,etype,trstatus,remark,transtype) values (" + regno + "," + amount + "," + etype + ",1,'" + remark + "','" + transtype + "')");
        }
    }

    public class Member
    {
        public long Regno;
        /// <summary>
        /// Register sends these default passwords, so tests can log in and authorise with them
        /// afterwards.
        /// </summary>
        public string LoginId, Mobile, Pass = "pass@1", TPass = "tpass@1", AppPass = "app@1";
    }

    public static class Outside
    {
        private static readonly HttpClient client = new HttpClient();
        private static readonly Random random = new Random();

        public static JArray Records()
        {
            return JArray.Parse(client.GetStringAsync("http://127.0.0.1:8086/records").Result);
        }

        public static string LastTextTo(string to)
        {
            // Last throws when nothing was captured for that recipient.
            return (string)Records().Last(r => (string)r["to"] == to)["text"];
        }

        // The code in the last SMS to that mobile.
        public static string LastCodeTo(string to)
        {
            // Returns the first space-separated word made only of digits; First throws if the
            // message has none.
            return LastTextTo(to).Split(' ').First(w => w.Length > 0 && w.All(char.IsDigit));
        }

        public static string NewMobile()
        {
            // Random isn't thread-safe, so access is locked; the result is "9" followed by nine
            // digits, giving a ten-digit number.
            lock (random)
                return "9" + random.Next(100000000, 999999999);
        }

        // RegOTP sends the code by SMS; customerReg places the member under the sponsor.
        public static Member Register(string sponsor = "SA000003")
        {
            Member m = new Member { Mobile = NewMobile() };
            Assert.Equal("OTP SENT", (string)Service.Result(Service.Call("POST", "RegOTP?mobile=" + m.Mobile)));
            string code = LastCodeTo(m.Mobile);
            m.LoginId = (string)Service.Result(Service.Call("POST", "customerReg?iCode=" + sponsor + "&fName=Asha&mobile=" + m.Mobile +
                "&pass=" + m.Pass + "&OTP=" + code + "&tpass=" + m.TPass + "&apppass=" + m.AppPass));
            // The reply carries no regno, so it is read from member_master by login id.
            m.Regno = Db.Id("select regno from member_master where loginid='" + m.LoginId + "'");
            return m;
        }
    }
}
