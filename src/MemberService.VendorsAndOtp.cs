/*
 * Serves vendor listings, member wallet statements, registration OTPs, password checks and shop
 * settlement reports. Most methods run SQL through objDut, building the text by concatenation.
 * Values are either numeric-converted or quoted with SqlLiteral, and the resulting rows are mapped
 * into DTO lists, with null returned when nothing matches. Vendor lists split active branches at
 * subcatper 15 and can be sorted by haversine distance through GetDistance. The OTP methods share
 * the class's con connection and sdr reader to call Sp_generatotp, then send the code by an HTTP
 * SMS gateway or by SMTP mail; outcomes come back as message strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

namespace Api
{
    public partial class MemberService : IMemberService
    {
        /// <summary>
        /// Lists active branches with subcatper of at least 15, in brid order; getPM covers the
        /// rest, below 15. Every column is copied as text, and a DB null becomes an empty string
        /// through DBNull.ToString.
        /// </summary>
        public List<_SuperPrimeVendor> getSPM()
        {

            var dt = objDut.GetDataTable("select * from branch_master where subcatper>=15 and bactive=1 order by brid");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _SuperPrimeVendor
                           {
                               Brid = dr["brid"].ToString(),
                               BranchID = dr["BranchID"].ToString(),
                               BranchCode = dr["BranchCode"].ToString(),
                               BranchName = dr["BranchName"].ToString(),
                               BranchPercentage = dr["SubCatPer"].ToString(),
                               BranchEmail = dr["Email"].ToString(),
                               BranchMobile = dr["Mobile"].ToString(),
                               BranchImage = dr["shoplogo"].ToString(),
                               BranchAddress = dr["BranchAddress"].ToString(),
                               latitude = dr["latitude"].ToString(),
                               longitude = dr["longitude"].ToString(),
                           });
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Same rows as getSPM, plus each branch's distance from the given point, sorted nearest
        /// first. The branch coordinates are the first pair passed to GetDistance. A branch with an
        /// empty latitude is measured from 0,0. Any unparsable value throws ArgumentException out
        /// of this method, so one bad row fails the whole list.
        /// </summary>
        public List<_SuperPrimeVendor> getSPMLocationWise(string latitude, string longitude)
        {
            var dt = objDut.GetDataTable("select * from branch_master where subcatper>=15 and bactive=1 order by brid");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _SuperPrimeVendor
                           {
                               Brid = dr["brid"].ToString(),
                               BranchID = dr["BranchID"].ToString(),
                               BranchCode = dr["BranchCode"].ToString(),
                               BranchName = dr["BranchName"].ToString(),
                               BranchPercentage = dr["SubCatPer"].ToString(),
                               BranchEmail = dr["Email"].ToString(),
                               BranchMobile = dr["Mobile"].ToString(),
                               BranchImage = dr["shoplogo"].ToString(),
                               BranchAddress = dr["BranchAddress"].ToString(),
                               latitude = dr["latitude"].ToString(),
                               longitude = dr["longitude"].ToString(),
                               distance = GetDistance(dr["latitude"].ToString(), dr["longitude"].ToString(), latitude, longitude)
                           }).OrderBy(x => x.distance);
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Returns the great-circle distance in kilometres, rounded to two decimals. From (0,0) to
        /// (0,1): dLonRad is 0.017453, a is 7.615e-5, c is 0.017453, and the distance is 6371 ×
        /// 0.017453 = 111.19.
        /// </summary>
        public double GetDistance(string lat1Str, string lon1Str, string lat2Str, string lon2Str)
        {

            // Only an empty first latitude triggers the default, and it then replaces both first
            // coordinates with zero. An empty longitude beside a non-empty latitude still fails
            // parsing below.
            if (lat1Str == "")
            {
                lat1Str = "0.000";
                lon1Str = "0.000";
            }
            // Parse the input latitude and longitude values as strings
            double lat1, lon1, lat2, lon2;
            // double.TryParse reads the text in the current culture's number format. Any of the
            // four values failing to parse aborts with an exception rather than a default
            // distance.
            if (!double.TryParse(lat1Str, out lat1) || !double.TryParse(lon1Str, out lon1) ||
                !double.TryParse(lat2Str, out lat2) || !double.TryParse(lon2Str, out lon2))
            {
                throw new ArgumentException("Invalid latitude or longitude value.");
            }

            // Convert latitude and longitude from degrees to radians
            double dLatRad = ToRadians(lat2 - lat1);
            double dLonRad = ToRadians(lon2 - lon1);
            double lat1Rad = ToRadians(lat1);
            double lat2Rad = ToRadians(lat2);

            // Haversine formula
            double a = Haversine(dLatRad) + Math.Cos(lat1Rad) * Math.Cos(lat2Rad) * Haversine(dLonRad);
            // Atan2 of sqrt(a) and sqrt(1 - a) gives the central angle; a ranges from 0 for
            // identical points to 1 for antipodal ones.
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));

            // Earth's radius in kilometers
            double radius = 6371;

            // Calculate distance
            double distance = radius * c;

            return Math.Round(distance, 2); // Round to 2 decimal places
        }

        private double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        private double Haversine(double angle)
        {
            return Math.Pow(Math.Sin(angle / 2), 2);
        }
        /// <summary>
        /// Counterpart of getSPM for active branches whose subcatper is below 15, ordered by brid.
        /// </summary>
        public List<_primevendor> getPM()
        {

            var dt = objDut.GetDataTable("select * from branch_master where subcatper < 15 and bactive=1 order by brid");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _primevendor
                           {
                               Brid = dr["brid"].ToString(),
                               BranchID = dr["BranchID"].ToString(),
                               BranchCode = dr["BranchCode"].ToString(),
                               BranchName = dr["BranchName"].ToString(),
                               BranchPercentage = dr["SubCatPer"].ToString(),
                               BranchEmail = dr["Email"].ToString(),
                               BranchMobile = dr["Mobile"].ToString(),
                               BranchImage = dr["shoplogo"].ToString(),
                               BranchAddress = dr["BranchAddress"].ToString(),
                               latitude = dr["latitude"].ToString(),
                               longitude = dr["longitude"].ToString()
                           });
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Same as getSPMLocationWise but over the below-15 branches, with the same zero default
        /// for an empty latitude and the same exception on unparsable coordinates.
        /// </summary>
        public List<_primevendor> getPMLocationWise(string latitude, string longitude)
        {
            

            var dt = objDut.GetDataTable("select * from branch_master where subcatper < 15 and bactive=1 order by brid");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _primevendor
                           {
                               Brid = dr["brid"].ToString(),
                               BranchID = dr["BranchID"].ToString(),
                               BranchCode = dr["BranchCode"].ToString(),
                               BranchName = dr["BranchName"].ToString(),
                               BranchPercentage = dr["SubCatPer"].ToString(),
                               BranchEmail = dr["Email"].ToString(),
                               BranchMobile = dr["Mobile"].ToString(),
                               BranchImage = dr["shoplogo"].ToString(),
                               BranchAddress = dr["BranchAddress"].ToString(),
                               latitude = dr["latitude"].ToString(),
                               longitude = dr["longitude"].ToString(),
                               distance = GetDistance(dr["latitude"].ToString(), dr["longitude"].ToString(), latitude, longitude)
                           }).OrderBy(x => x.distance);
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Lists settled (trstatus 1) entries for this member with etype 0, newest first by acid. A
        /// null trdate falls back to a fixed date string before parsing, so ToDateTime always gets
        /// a value. Amounts are shown with two decimals.
        /// </summary>
        public List<_EWStatement> getEWStatement(string mRegno)
        {

            // mRegno goes through ToInt64 before being concatenated, so only a number reaches the
            // SQL text, and non-numeric input throws.
            var dt = objDut.GetDataTable("select payid,isnull(trdate,'01/01/2017')as trdate,credit,debit,remark from Member_account where trstatus=1 and etype=0 and regno = " + System.Convert.ToInt64(mRegno.ToString()) + " order by acid desc");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _EWStatement
                           {
                               payid = dr["payid"].ToString(),
                               TrDate = System.Convert.ToDateTime(dr["trdate"].ToString()).ToString("dd/MM/yyyy"),
                               credit = string.Format("{0:f}", System.Convert.ToDouble(dr["credit"].ToString())),
                               debit = string.Format("{0:f}", System.Convert.ToDouble(dr["debit"].ToString())),
                               remark = dr["remark"].ToString()
                           });
                return ret.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists members whose introregno is this member, newest first by regno, with login id,
        /// full name and joining date as dd/MM/yyyy.
        /// </summary>
        public List<_MyTeamMember> MyTeamMember(string mRegno)
        {

            var dt = objDut.GetDataTable("select (fname + ' ' + lname) as name,loginid,regdate from Member_master where introregno = " + System.Convert.ToInt64(mRegno.ToString()) + " order by regno desc");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _MyTeamMember
                           {
                               DistributorId = dr["loginid"].ToString(),
                               UserName = dr["name"].ToString(),
                               Joining_Date = System.Convert.ToDateTime(dr["regdate"].ToString()).ToString("dd/MM/yyyy")

                           });
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Same shape as getEWStatement, but selects etype 1 entries.
        /// </summary>
        public List<_SPWStatement> getSPWStatement(string mRegno)
        {

            var dt = objDut.GetDataTable("select payid,isnull(trdate,'01/01/2017')as trdate,credit,debit,remark from Member_account where trstatus=1 and etype=1 and regno = " + System.Convert.ToInt64(mRegno.ToString()) + " order by acid desc");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _SPWStatement
                           {
                               payid = dr["payid"].ToString(),
                               TrDate = System.Convert.ToDateTime(dr["trdate"].ToString()).ToString("dd/MM/yyyy"),
                               credit = string.Format("{0:f}", System.Convert.ToDouble(dr["credit"].ToString())),
                               debit = string.Format("{0:f}", System.Convert.ToDouble(dr["debit"].ToString())),
                               remark = dr["remark"].ToString()
                           });
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Selects etype 2 entries and leaves out rows whose remark is the TDS deduction text. It
        /// is the only statement here that keeps the time of day, in 12-hour format.
        /// </summary>
        public List<_PWStatement> getPWStatement(string mRegno)
        {

            var dt = objDut.GetDataTable("select payid,isnull(trdate,'01/01/2017')as trdate,credit,debit,remark from Member_account where trstatus=1 and remark not in('TDS Deduct On Instant Cashback') and etype=2 and regno = " + System.Convert.ToInt64(mRegno.ToString()) + " order by acid desc");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _PWStatement
                           {
                               payid = dr["payid"].ToString(),
                               TrDate = System.Convert.ToDateTime(dr["trdate"].ToString()).ToString("dd/MM/yyyy hh:mm:ss tt"),
                               credit = string.Format("{0:f}", System.Convert.ToDouble(dr["credit"].ToString())),
                               debit = string.Format("{0:f}", System.Convert.ToDouble(dr["debit"].ToString())),
                               remark = dr["remark"].ToString()
                           });
                return ret.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Refuses when maintenance is on or the number already exists in member_master. Otherwise
        /// it asks Sp_generatotp for a code through the output parameter and texts it. Any
        /// non-positive code or failed send yields " Some error", with a leading space, which
        /// callers must match exactly.
        /// </summary>
        public string RegOTP(long Mobile)
        {
            string strMessage = "";
            if (Convert.ToInt16(objDut.GetScalar("select limits from settings where caption='UnderMaintenance'")) == 0)
            {
                int i = Convert.ToInt32(objDut.GetScalar("select count(*) from member_master where mobile='" + Mobile.ToString() + "'"));
                if (i > 0)
                {
                    strMessage = "This number is already registered with us ,kindly choose another one";
                    return strMessage;
                }
                // Uses the class's shared con and sdr fields, so the connection is opened here and
                // closed again after the output value is read.
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "Sp_generatotp";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = con;
                con.Open();
                cmd.Parameters.AddWithValue("@contactdetails", Mobile);
                SqlParameter output = new SqlParameter("@intResult", SqlDbType.Int, 4);
                output.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(output);
                // The output parameter is filled only once the reader is closed, which is why
                // Close comes before output.Value is read.
                sdr = cmd.ExecuteReader();
                sdr.Close();
                int result = Convert.ToInt32(output.Value);
                con.Close();
                if (result > 0)
                {
                    // SecurityProtocol is a process-wide static, so this also sets TLS 1.2 for
                    // every later request in the process.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    try
                    {
                        // The gateway base address comes from the OtpSmsUrl app setting. The query
                        // carries the account fields, the mobile number and a percent-encoded
                        // message with the OTP inserted.
                        var httprequest = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["OtpSmsUrl"] + "?user=YOUR_SMS_USER&key=YOUR_SMS_KEY&mobile=" + Mobile.ToString() + "&message=Hi,%20OTP%20for%20registration%20" + result.ToString() + "%20Team,%20BrateBex&senderid=SENDID&accusage=1&entityid=YOUR_ENTITY_ID&tempid=YOUR_TEMPLATE_ID");
                        httprequest.Method = "GET";
                        // A 10-second limit, in milliseconds; a timeout raises WebException and
                        // ends in the error message.
                        httprequest.Timeout = 10000;
                        using (var httpresponse = httprequest.GetResponse())
                        {
                            using (var responseReader = new StreamReader(httpresponse.GetResponseStream()))
                            {
                                string strResponse = responseReader.ReadToEnd();
                                Console.WriteLine(strResponse);
                            }
                        }
                        // Reached only when the gateway answers without throwing. The response
                        // body is written to the console but not inspected, so any reply counts as
                        // sent.
                        strMessage = "OTP SENT";
                    }
                    catch (WebException webEx)
                    {
                        // Handle the WebException
                        Console.WriteLine("WebException occurred: " + webEx.Message);
                        strMessage = " Some error";

                        // Optionally, check the status code of the response
                        if (webEx.Status == WebExceptionStatus.ProtocolError)
                        {
                            // On a protocol error, Response holds the HTTP reply, whose status
                            // code is logged.
                            HttpWebResponse response = (HttpWebResponse)webEx.Response;
                            Console.WriteLine($"HTTP Status Code: {(int)response.StatusCode} - {response.StatusCode}");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Handle other exceptions
                        Console.WriteLine("Exception occurred: " + ex.Message);
                        strMessage = " Some error";
                    }
                }
                else
                {
                    strMessage = " Some error";
                }
            }
            else
            {
                strMessage = "System under maintenance";
            }
            return strMessage;
        }
        /// <summary>
        /// Email version of RegOTP. It quotes the address with SqlLiteral for the duplicate check,
        /// passes it to the same Sp_generatotp procedure, and sends the code through SendMail
        /// instead of SMS.
        /// </summary>
        public string RegEOTP(string email)
        {
            string strMessage = "";
            if (Convert.ToInt16(objDut.GetScalar("select limits from settings where caption='UnderMaintenance'")) == 0)
            {
                int i = Convert.ToInt32(objDut.GetScalar("select count(*) from member_master where emailid='" + SqlLiteral(email) + "'"));
                if (i > 0)
                {
                    strMessage = "This email is already registered with us ,kindly choose another one";
                    return strMessage;
                }
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "Sp_generatotp";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = con;
                con.Open();
                cmd.Parameters.AddWithValue("@contactdetails", email);
                SqlParameter output = new SqlParameter("@intResult", SqlDbType.Int, 4);
                output.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(output);
                sdr = cmd.ExecuteReader();
                sdr.Close();
                int result = Convert.ToInt32(output.Value);
                con.Close();
                if (result > 0)
                {
                    // The outcome of SendMail alone decides between "OTP SENT" and the error
                    // message. The generated code stays in place either way.
                    if (SendMail(result, email))
                        strMessage = "OTP SENT";
                    else
                        strMessage = " Some error";
                }
                else
                {
                    strMessage = " Some error";
                }
            }
            else
            {
                strMessage = "System under maintenance";
            }
            return strMessage;
        }



        /// <summary>
        /// Builds an HTML mail whose body embeds the OTP in large type and sends it through the
        /// SMTP host named in the SmtpHost app setting. It logs in with the fixed sender account
        /// rather than default credentials and copies a support address. Any exception during
        /// sending returns false, so the cause is not reported to the caller.
        /// </summary>
        private bool SendMail(long otpresult, string email)
        {
            string MyEmailAddress = "noreply@bratebex.example";
            string Mypwd = "YOUR_SMTP_PASSWORD";
            string SmtpServer = System.Configuration.ConfigurationManager.AppSettings["SmtpHost"];
            string bodyContent = "<table style='width:650px; border:1px solid gray; border-spacing:0px; font-family:Segoe UI;' cellpadding='0' cellspacing='0'>";
            bodyContent += "<tr style='font-weight:bold;background:#F0F0E9; height:38px;'><td style='color:black; font-weight:bold; padding-left:10px; width:133px;'>Welcome !</td><td style='font-weight:bold;padding-left:107px;width:306px;'><a href='http://BrateBex Pvt Ltd ' style='text-decoration:none;color:black;'>BrateBex Pvt Ltd </a></td><td style='font-weight:bold; width:195px;'><a href='http://BrateBex Pvt Ltd ' style='text-decoration:none;color:black;'>http://BrateBex.example</a></td></tr><br/>";
            bodyContent += "<tr style=''>";
            bodyContent += "<td colspan='3' style='border-top:35px solid transparent;border-bottom:15px solid transparent; text-align:center; color:#008000; font-size:15pt;'> OTP </td></tr><br/>";
            bodyContent = bodyContent + "<tr><td colspan='3' style='border-top:35px solid transparent;border-bottom:15px solid transparent; text-align:center; color:#008000;'><span style='color:#3A0097;font-size:25pt;'>" + otpresult.ToString() + "</span></td></tr><br/>";
            bodyContent += "<tr><td colspan='3' style='padding-left:10px'><p style='margin-bottom:25px'>Thanks for selecting <span style='color:#3A00AB'>BrateBex Pvt Ltd </span>.</p></td></tr><br/>";
            bodyContent += "<tr><td colspan='3' style='padding-left:10px;'><b>Support</b></td></tr>";
            bodyContent += "<tr><td colspan='3' style='padding-left:10px;border-bottom:25px solid transparent'>For any support with respect to your relationship with us you can always contact us directly using the following Information.</td></tr><br/>";
            bodyContent += "<tr><td colspan='3' style='padding-left:10px;border-bottom:25px solid transparent'>Email Address:  <a href='#' style='color:#663366'>support@bratebex.example </a> </td></tr><br/>";
            bodyContent += "<tr><td colspan='3' style='padding-left:10px;'>Warmly Regards <br/>";
            bodyContent += "BrateBex Pvt Ltd <br/>\t<a href='http://BrateBex Pvt Ltd '>www.BrateBex.example </a></td>\t</tr><br/>";
            bodyContent += "</table>";
            bodyContent += " <p style='margin-left:125px; margin-top:0'>Copyright 2023  <a href='http://BrateBex Pvt Ltd ' style='text-decoration:none'><span style='color:3A90FF;font-size: 9pt'>BrateBex Pvt Ltd </span></a>  All rights reserved</p> ";
            MailMessage mail = new MailMessage();
            mail.Subject = "Verification Mail";
            mail.Body = bodyContent;
            mail.From = new MailAddress(MyEmailAddress);
            mail.To.Add(email);
            mail.CC.Add("support@bratebex.example");
            mail.IsBodyHtml = true;
            // Explicit credentials together with UseDefaultCredentials set to false make the
            // client authenticate as the sender account.
            NetworkCredential cred = new NetworkCredential(MyEmailAddress, Mypwd);
            SmtpClient sc = new SmtpClient(SmtpServer);
            sc.UseDefaultCredentials = false;
            sc.Credentials = cred;
            try
            {
                sc.Send(mail);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns "Varified" only when a member_login row matches both regno and epassword;
        /// otherwise it returns "Wrong OTP". Both values are quoted with SqlLiteral and compared in
        /// SQL.
        /// </summary>
        public string varifytpass(string regno, string tpass)
        {
            string strMessage = "";
            var checkMlm = Convert.ToInt64(objDut.GetScalar("select count(*) from member_login where regno='" + SqlLiteral(regno) + "' and epassword='" + SqlLiteral(tpass) + "'"));
            if (checkMlm > 0)
            {
                strMessage = "Varified";
                return strMessage;
               
            }
            else
            {
                strMessage = "Wrong OTP";
            }
            return strMessage;
        }
        /// <summary>
        /// Same check as varifytpass, but against the apppass column.
        /// </summary>
        public string varifytapppass(string regno, string apppass)
        {
            string strMessage = "";
            var checkMlm = Convert.ToInt64(objDut.GetScalar("select count(*) from member_login where regno='" + SqlLiteral(regno) + "' and apppass='" + SqlLiteral(apppass) + "'"));
            if (checkMlm > 0)
            {
                strMessage = "Varified";
                return strMessage;              
            }
            else
            {
                strMessage = "Wrong OTP";
            }
            return strMessage;
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; a null
        /// becomes the empty string.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        /// <summary>
        /// Resets otp to 0 for every member. This happens only when at least two days have passed
        /// since the latest temptable tdate and today's network date is the first of the month. A
        /// null tdate falls back to a fixed old date, which makes the gap large.
        /// </summary>
        public void checkdate()
        {
            DateTime today1 = System.Convert.ToDateTime(objDut.GetScalar("select top 1 isnull(tdate,'01/01/1999') as tdate from  temptable order by id desc"));
            DateTime currentDate = GetDateTime();
            string TDate = currentDate.ToString("dd/MM/yyyy");
            // If GetDateTime returned DateTime.MinValue, the difference is negative and no reset
            // happens.
            var TotalDays = (currentDate - today1).TotalDays;
            if (TotalDays >= 2)
            {
                // TDate is dd/MM/yyyy, so its first two characters are the day of the month, and
                // "01" means the first.
                string currentday = TDate.Substring(0, 2);
                if (currentday == "01")
                {
                    objDut.ExecuteSql("Update member_master set otp=0");
                }
            }
        }

        /// <summary>
        /// Takes the current time from the HTTP Date header of the TimeUrl endpoint rather than the
        /// local clock. With caching disabled, each call makes a fresh request. A status other than
        /// OK returns DateTime.MinValue.
        /// </summary>
        public static DateTime GetDateTime()
        {
            DateTime network_time = DateTime.MinValue;
            HttpWebRequest http_web_request = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["TimeUrl"]);
            http_web_request.Method = "GET";
            http_web_request.Accept = "text/html, application/xhtml+xml, */*";
            http_web_request.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
            http_web_request.ContentType = "application/x-www-form-urlencoded";
            http_web_request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            HttpWebResponse http_web_response = (HttpWebResponse)http_web_request.GetResponse();

            if (http_web_response.StatusCode == HttpStatusCode.OK)
            {
                string todaysDates = http_web_response.Headers["date"];
                // The header follows the RFC 1123 pattern. AssumeUniversal without
                // AdjustToUniversal makes ParseExact convert the GMT value to the server's local
                // time.
                network_time = DateTime.ParseExact(todaysDates, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal);
            }
            http_web_response.Close();

            return network_time;
        }
        /// <summary>
        /// Returns one item holding the amount with the percentage fee added, the fee, the rate,
        /// and the kitprice of kit 2. The rate comes from the UPICharge setting when paymenttype is
        /// "0" and from Non-UPICharge for anything else.
        /// </summary>
        public List<UpiOrNonUPI> paymentcharge(string amount, string paymenttype)
        {
            List<UpiOrNonUPI> result = new List<UpiOrNonUPI>();
            var chargeval = 0;
            double value = Convert.ToDouble(objDut.GetScalar("select kitprice from kit_master where  kid = 2"));
            if (paymenttype == "0")
            {
                chargeval = Convert.ToInt32(objDut.GetScalar("Select limits from settings where caption='UPICharge' and active=1"));
            }
            else
            {
                chargeval = Convert.ToInt32(objDut.GetScalar("Select limits from settings where caption='Non-UPICharge' and active=1"));
            }

            // The rate is a whole-number percent, so an amount of 500 at rate 2 gives a fee of 10
            // and a new amount of 510.
            double chargeval1 = (Convert.ToDouble(amount) * chargeval) / 100;
            double newamt = Convert.ToDouble(amount) + chargeval1;
            result.Add(
                new UpiOrNonUPI(
                    newamt.ToString(),
                    chargeval1.ToString(),
                    chargeval.ToString(),
                    value.ToString()));
            return result;
        }
        /// <summary>
        /// Sums four kinds of settled etype 2 credits for one member. Each sum is wrapped in isnull
        /// so that a kind with no rows counts as 0, and the four are added into the total. The
        /// remark and transtype texts must match the stored values character for character, spaces
        /// included.
        /// </summary>
        public List<_Dashboard> getDashboard(long regno)
        {
            List<_Dashboard> result = new List<_Dashboard>();
            double selfcb = Convert.ToDouble(objDut.GetScalar(@" select isnull(sum(credit),0) from member_account where transtype='Credit' and etype=2 and trstatus=1 and Remark='Instant  Cashback from Self Purchase' and regno=" + regno + @""));
            double downlinepb = Convert.ToDouble(objDut.GetScalar(@" select isnull(sum(credit),0) from member_account where transtype='Credit' and etype=2 and trstatus=1 and Remark='Instant Cashback From Downline Purchase' and regno=" + regno + @""));
            double refercomm = Convert.ToDouble(objDut.GetScalar(@" select isnull(sum(credit),0) from member_account where transtype='ReferalComm' and etype=2 and trstatus=1 and Remark='Instant Cashback From Referal Purchase' and regno=" + regno));
            double brandcb = Convert.ToDouble(objDut.GetScalar(@" select isnull(sum(credit),0) from member_account where transtype='Instant Cashback From Brand ' and etype=2 and trstatus=1  and regno=" + regno));
            double total = selfcb + downlinepb + refercomm + brandcb;
            result.Add(new _Dashboard(selfcb, downlinepb, refercomm, brandcb, total));
            return result;
        }
        /// <summary>
        /// Returns the active Shop_SubCategory rows as id and name pairs. The same table serves as
        /// both category and subcategory in the branch queries.
        /// </summary>
        public List<_BranchCategory> GetMainCategory()
        {

            var dt = objDut.GetDataTable("select * from Shop_SubCategory where SUBcatactive=1 order by subcatid");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _BranchCategory
                           {
                               catname = dr["subcatname"].ToString(),
                               catid = Convert.ToInt32(dr["subcatid"].ToString())
                           });
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Produces one settlement line per group of branch, payment date, order amount and
        /// subcatper. For an order of 1000 at subcatper 10, the charge is 100, GST is 18, tcharge
        /// is 118 and the settlement amount is 882.
        /// </summary>
        public List<_Sattlement> GeSattlement(string brid)
        {
            var dt = objDut.GetDataTable("select isnull(sum(po.totalamount),0) as Totalamt,isnull(sum(salepoint),0) as TotalSp,isnull(sum(shopshairingamt),0) as TotalSamt,isnull(sum(shoptax), 0) as TotalTamt,isnull(sum(shopshairingamt + shoptax), 0) as Totalcharge ,isnull(sum(po.totalamount - (shopshairingamt + shoptax)), 0) as netamt ,paymentdate,po.brid ,((po.totalamount * bm.subcatper) /100) as subcatper1,bm.subcatper ,(((po.totalamount * bm.subcatper) /100)*18/100) AS GST ,(((po.totalamount * bm.subcatper) /100)*18/100)+((po.totalamount * bm.subcatper) /100) AS tcharge from shoping_Order Po,branch_master bm  where po.brid =bm.brid and po.brid='" + SqlLiteral(brid) + "' group by bm.subcatper,po.paymentdate,po.totalamount,po.brid order by po.paymentdate");
            if (dt.Rows.Count > 0)
            {

                var ret = (from dr in dt.AsEnumerable()
                           select new _Sattlement
                           {
                               BilDate = dr["paymentdate"].ToString(),
                               Totalamount = string.Format("{0:f}", System.Convert.ToDouble(dr["Totalamt"].ToString())),
                               ProfitShairingCharge = string.Format("{0:f}", System.Convert.ToDouble(dr["subcatper1"].ToString())),
                               GST = string.Format("{0:f}", System.Convert.ToDouble(dr["GST"].ToString())),
                               Total_Charge = string.Format("{0:f}", System.Convert.ToDouble(dr["tcharge"].ToString())),
                               Sattlement_Amount = string.Format("{0:f}", (System.Convert.ToDouble(dr["Totalamt"].ToString()) - System.Convert.ToDouble(dr["tcharge"].ToString()))),
                               Date_Of_Sattlement = string.Format("{0:dd/MM/yyyy}", objDut.GetScalar("select trappdate from shop_payment_details where ptrid =(select Top 1 isnull(paid,0) from branch_withdraw where regno='" + SqlLiteral(brid) + "' and trdate='" + dr["paymentdate"] + "' order by acid)"))
                           });
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Lists approved, active products, newest pid first. The left join yields one row per
        /// image, and a fixed default image path is used when a product has none.
        /// </summary>
        public List<_VenderProductlist> GetProductlists()
        {
            var dt = objDut.GetDataTable("select pm.pName,pm.pPrice,isnull(pmi.imagepath,'http://bratebex.example/no_img.png')as imagepath from pm_Product_master pm left join pm_product_image pmi on pm.pid=pmi.pid   where pm.pstatus=1 and pm.pactive=1 order by pm.pid desc");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _VenderProductlist
                           {
                               pname = dr["pName"].ToString(),
                               pPrice = string.Format("{0:f}", Convert.ToDouble(dr["pPrice"].ToString())),
                               pImgUrl = dr["imagepath"].ToString()
                           });
                return ret.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Only builds the shop-creation link by appending regno, per and catid as query values; it
        /// does not touch the database.
        /// </summary>
        public string GenerateReferal(string regno, string per,string catid)
        {
            string link = "https://bratebex.example/CreateShop.aspx?regno=" + regno + "&per="+per+"&catid="+catid;
            return link;
        }
        /// <summary>
        /// Because of top 1, it returns at most one product: the newest approved, active one
        /// entered under this pEntryById.
        /// </summary>
        public List<_ProductlistsByBrid> _ProductlistsByBrid(string pEntryById)
        {
            var dt = objDut.GetDataTable("select top 1 pm.pid, pm.pName,pm.pPrice,isnull(pmi.imagepath,'http://bratebex.example/no_img.png')as imagepath,pm.pEntryById from pm_Product_master pm left join pm_product_image pmi on pm.pid=pmi.pid  where pm.pstatus=1 and  pm.Pactive=1  and   pm.pEntryById='" + SqlLiteral(pEntryById) + "' order by pm.pid desc");
            if (dt.Rows.Count > 0)
            {
                var ret = (from dr in dt.AsEnumerable()
                           select new _ProductlistsByBrid
                           {
                               brid = dr["pEntryById"].ToString(),
                               pname = dr["pName"].ToString(),
                               pPrice = string.Format("{0:f}", Convert.ToDouble(dr["pPrice"].ToString())),
                               pImgUrl = dr["imagepath"].ToString(),
                               pid = Convert.ToInt32(dr["pid"])
                           });
                return ret.ToList();
            }
            else
                return null;
        }
    }
}
