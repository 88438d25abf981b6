/*
 * Member account helpers: they check a login id, recover or reset passwords by SMS, read member
 * profile and subscription flags, and store contact, seller and sale messages. Every query passes
 * caller input as SqlParameters and turns the resulting count or affected-row number into a fixed
 * status string instead of throwing. sendotp stores a code on the member row that
 * forgetpasswordOPT later matches, so a reset only succeeds if sendotp is called first. SendSms is
 * the shared outbound path for all texts, and studentsale uses checheckid as its gate.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;

namespace Api
{
    public partial class MemberService : IMemberService
    {
        #region Members and passwords
        /// <summary>
        /// A login id counts as valid only when at least one active member row carries it, so ids
        /// that belong only to inactive members are reported as unknown.
        /// </summary>
        public bool checheckid(string uid)
        {
            int cnt = Convert.ToInt32(GetParamScalar("select count(*) from member_master where loginid=@uid and active=1", new SqlParameter("@uid", uid)));
            return cnt > 0;
        }

        public string forgetpass(string bid, int ptype)
        {
            // The inner join on regno means a mobile with no login row is reported as
            // unregistered. If several members share the mobile, only the first row returned is
            // used.
            DataTable dt = GetParamTable("select mm.mobile,ml.password,ml.epassword from member_master mm,member_login ml where mm.regno=ml.regno and mm.mobile=@mobile",
                new SqlParameter("@mobile", bid));
            if (dt.Rows.Count == 0)
                return "Mobile number not registered";
            // ptype 1 picks the login password column, and any other value, including 0 or 2,
            // picks the transaction password column.
            string pass = ptype == 1 ? dt.Rows[0]["password"].ToString() : dt.Rows[0]["epassword"].ToString();
            // The returned text does not depend on the SMS outcome, and a failure inside SendSms
            // reaches the caller as an exception instead.
            SendSms(dt.Rows[0]["mobile"].ToString(), "Your " + (ptype == 1 ? "login" : "transaction") + " password is " + pass + " Team ShopApp");
            return "Password sent to your registered mobile number";
        }

        public string sendotp(string mobile)
        {
            int cnt = Convert.ToInt32(GetParamScalar("select count(*) from member_master where mobile=@mobile", new SqlParameter("@mobile", mobile)));
            if (cnt == 0)
                return "Mobile number not registered";
            // The new code overwrites any earlier one on every member row with this mobile, so
            // forgetpasswordOPT accepts only the latest code sent.
            long code = otp.getOtp();
            ExecuteParamSql("update member_master set otp=@otp where mobile=@mobile", new SqlParameter("@otp", code), new SqlParameter("@mobile", mobile));
            SendSms(mobile, "Hi, OTP for password reset " + code + " Team ShopApp");
            return "OTP SENT";
        }

        public string forgetpasswordOPT(string mobile, string otp, string changPass)
        {
            // The otp<>'0' condition stops a stored '0' from matching, so a row that holds no live
            // code can't be used even if the caller sends '0'.
            int cnt = Convert.ToInt32(GetParamScalar("select count(*) from member_master where mobile=@mobile and otp=@otp and otp<>'0'",
                new SqlParameter("@mobile", mobile), new SqlParameter("@otp", otp)));
            if (cnt == 0)
                return "Invalid OTP";
            // This changes every login row whose member has this mobile. a is the number of rows
            // changed, and zero becomes 'Some Error'.
            int a = ExecuteParamSql("update member_login set password=@pass where regno in(select regno from member_master where mobile=@mobile)",
                new SqlParameter("@pass", changPass), new SqlParameter("@mobile", mobile));
            return a > 0 ? "Password Updated" : "Some Error";
        }

        public string varifyotp(string otp, string mobile)
        {
            // This looks codes up in authcode_master by contact details, not in the member_master
            // column that sendotp writes, so codes from sendotp are not checked here.
            int cnt = Convert.ToInt32(GetParamScalar("select count(*) from authcode_master where contactdetails=@mobile and authcode=@otp ",
                new SqlParameter("@mobile", mobile), new SqlParameter("@otp", otp)));
            return cnt > 0 ? "Varified" : "Wrong OTP";
        }

        /// <summary>
        /// This builds a GET request to the configured BulkSmsUrl, with the destination and the
        /// escaped message in the query string. The response is opened and disposed without being
        /// read, and a non-success HTTP status makes GetResponse throw to the caller.
        /// </summary>
        private void SendSms(string mobile, string message)
        {
            HttpWebRequest Restcall = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["BulkSmsUrl"] + "?username=SMS_USERNAME&password=SMS_PASSWORD&type=0&dlr=1&destination=" + mobile + "&source=SHOPAP&message=" + Uri.EscapeDataString(message) + "&tempid=SMS_TEMPLATE_ID&entityid=SMS_ENTITY_ID");
            using (HttpWebResponse Response = (HttpWebResponse)Restcall.GetResponse())
            {
            }
        }

        public List<_WelcomeLetter> getWelcomeLetter(string mRegno)
        {
            // isnull puts 'N/A' or a default image URL in place of missing optional fields. The
            // inner joins drop a member whose state or city id has no match, which leads to the
            // null result. Convert.ToInt64 throws on a non-numeric mRegno.
            DataTable dt = GetParamTable("Select L.loginID,M.fName+' '+isnull(M.lName,'') as Name,M.mobile,isnull(M.emailid,'N/A') as emailid,S.statename,C.cityname,isnull(M.pincode,'N/A') as pincode,M.address,isnull(M.accountno,'N/A')as accountno,isnull(M.ifsccode,'N/A')as ifsccode,isnull(M.corebank,'N/A')as corebank,isnull(M.mempan,'N/A')as mempan,isnull(M.imageurl,'http://shop.example/Member_Profile/no_profile.png') as imageurl from member_master M,member_login L,state S,City C where M.regno=L.regno and M.sid=S.sid and M.ctid=C.ctid and M.regno=@regno",
                new SqlParameter("@regno", Convert.ToInt64(mRegno)));
            // Callers get null, not an empty list, when no member row matches.
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _WelcomeLetter()
                           {
                               Name = dr["Name"].ToString(),
                               LoginID = dr["loginID"].ToString(),
                               Mobile = dr["mobile"].ToString(),
                               Emailid = dr["emailid"].ToString(),
                               State = dr["statename"].ToString(),
                               City = dr["cityname"].ToString(),
                               Pincode = dr["pincode"].ToString(),
                               Address = dr["address"].ToString(),
                               Accountno = dr["accountno"].ToString(),
                               ifsccode = dr["ifsccode"].ToString(),
                               BankName = dr["corebank"].ToString(),
                               PanCard = dr["mempan"].ToString(),
                               MemberImage = dr["imageurl"].ToString()
                           };
                return List.ToList<_WelcomeLetter>();
            }
            else
                return null;
        }

        public string subscription(long regno)
        {
            // The flag is set without any condition, so a repeat call still reports success as
            // long as the regno exists.
            int a = ExecuteParamSql("update member_master set subscription=1 where regno=@regno", new SqlParameter("@regno", regno));
            return a > 0 ? "Subscribed successfully" : "Some Error";
        }

        public List<_subscriptionbtn> getbtnstatus(string regno)
        {
            // Both columns come back as raw strings for the caller to interpret; after
            // subscription() has run, status reads "1".
            DataTable dt = GetParamTable("select subscription,kyc from member_master where regno=@regno", new SqlParameter("@regno", Convert.ToInt64(regno)));
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _subscriptionbtn()
                           {
                               status = dr["subscription"].ToString(),
                               kyc = dr["kyc"].ToString()
                           };
                return List.ToList<_subscriptionbtn>();
            }
            else
                return null;
        }
        #endregion

        #region Messages
        public string ContactUs(string Name, string Email, string Phone, string Message)
        {
            // Regno is stored as 0 and Active as 1 for every message. Dateadd(mi, 330,
            // Getutcdate()) stores UTC plus 330 minutes, so a 10:00 UTC submission is saved as
            // 15:30.
            int res = ExecuteParamSql("insert into Distributor_details (Name,Emailid,Mobile,Message,Regno,Active,MsgDate) values(@Name,@Emailid,@Mobile,@Message,0,1,Dateadd(mi, 330, Getutcdate()))",
                new SqlParameter("@Name", Name), new SqlParameter("@Emailid", Email), new SqlParameter("@Mobile", Phone), new SqlParameter("@Message", Message));
            return res > 0 ? "Add successfully!!" : "Some Error!!";
        }

        public string sellwithus(string Brand, string Website, string App, string Contactperson, string Email, string Address, string Message)
        {
            // The timestamp uses the same UTC plus 330 minutes as ContactUs, and every field is
            // stored exactly as the caller supplied it.
            int res = ExecuteParamSql("insert into sellwithus (brand,website,app,contactperson,email,address,message,msgdate) values(@brand,@website,@app,@contactperson,@email,@address,@message,Dateadd(mi, 330, Getutcdate()))",
                new SqlParameter("@brand", Brand), new SqlParameter("@website", Website), new SqlParameter("@app", App), new SqlParameter("@contactperson", Contactperson),
                new SqlParameter("@email", Email), new SqlParameter("@address", Address), new SqlParameter("@message", Message));
            return res > 0 ? "Add successfully!!" : "Some Error!!";
        }

        public List<_Bank> getBankdetails()
        {
            // The query returns only active banks, sorted by name. bankid is parsed through its
            // string form, so a non-numeric value would throw.
            DataTable dt = objDut.GetDataTable("select bankid,bankname from bank_master where active=1 order by bankname");
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _Bank()
                           {
                               BankName = dr["bankname"].ToString(),
                               BankID = Convert.ToInt32(dr["bankid"].ToString())
                           };
                return List.ToList<_Bank>();
            }
            else
                return null;
        }

        /// <summary>
        /// checheckid runs first, so an unknown or inactive id gets its own message instead of the
        /// generic error. Convert.ToDecimal throws on a non-numeric amount before anything is
        /// written, and the insert takes regno from the same active member row.
        /// </summary>
        public string studentsale(string uid, string Totalamount)
        {
            if (!checheckid(uid))
                return "Invalid User Id";
            int res = ExecuteParamSql("insert into student_sale (regno,totalamount,saledate) select regno,@amount,Dateadd(mi, 330, Getutcdate()) from member_master where loginid=@uid and active=1",
                new SqlParameter("@amount", Convert.ToDecimal(Totalamount)), new SqlParameter("@uid", uid));
            return res > 0 ? "Add successfully!!" : "Some Error!!";
        }
        #endregion
    }
}
