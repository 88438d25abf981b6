/*
 * Serves a member-facing shop and referral app: login, catalogue lists, service requests, contact
 * messages, member registration and profile lookup. Each read method runs one SQL query into a
 * DataTable and projects its rows with LINQ into a list of DTOs, returning null instead of an
 * empty list when nothing matches, so callers must check for null. Queries go either through the
 * three private parameter helpers, which open a fresh connection per call, or through objDut and
 * con, which live elsewhere in the partial class. Both registration paths check the
 * UnderMaintenance setting, validate the input, call sp_InsertNetwork with 33 named parameters,
 * read the new member row back and send a welcome SMS with an HTTP GET. Outcomes and failures come
 * back as plain status strings rather than exceptions or codes.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Net;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using PaytmChecksum;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;
using System;

namespace Api
{
    public partial class MemberService : IMemberService
    {
        SqlCommand cmd;
        SqlCommand cmd1;
        SqlDataReader sdr;
        SqlTransaction Trans;
        long OrderNo;
        int res;

        /// <summary>
        /// Builds a text command on the caller's connection and attaches every parameter in order.
        /// The parameters become owned by this command's collection, and SqlClient rejects a
        /// SqlParameter that already belongs to another command, so callers create a new
        /// SqlParameter for every query, even for the same value.
        /// </summary>
        private static SqlCommand ParamCommand(string query, SqlConnection conn, SqlParameter[] args)
        {
            SqlCommand command = new SqlCommand(query, conn);
            foreach (SqlParameter arg in args)
            {
                // SqlClient treats a parameter whose Value is null as not supplied and fails the
                // query, so null is swapped for an empty string; a null mobile in mLogin, for
                // example, is compared as ''.
                if (arg.Value == null)
                    arg.Value = "";
                command.Parameters.Add(arg);
            }
            return command;
        }

        /// <summary>
        /// Returns every row of a parameterized query as a DataTable; no matching rows gives an
        /// empty table, never null, which is why callers test Rows.Count.
        /// </summary>
        private DataTable GetParamTable(string query, params SqlParameter[] args)
        {
            DataTable table = new DataTable();
            using (SqlConnection conn = new SqlConnection(Connection.GetMyConnectionString()))
            using (SqlCommand command = ParamCommand(query, conn, args))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                // Fill opens the closed connection itself and closes it again afterwards, so no
                // explicit Open is needed here, unlike the two helpers below.
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Returns the first column of the first row. ExecuteScalar gives null when no row comes
        /// back and DBNull.Value for a NULL column, so callers that call ToString() on the result
        /// need a query that always yields a row, such as count(*).
        /// </summary>
        private object GetParamScalar(string query, params SqlParameter[] args)
        {
            using (SqlConnection conn = new SqlConnection(Connection.GetMyConnectionString()))
            using (SqlCommand command = ParamCommand(query, conn, args))
            {
                conn.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs an insert, update or delete and returns the affected row count reported by SQL
        /// Server.
        /// </summary>
        private int ExecuteParamSql(string query, params SqlParameter[] args)
        {
            using (SqlConnection conn = new SqlConnection(Connection.GetMyConnectionString()))
            using (SqlCommand command = ParamCommand(query, conn, args))
            {
                conn.Open();
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looks up one active login by mobile number and password and returns a one-element list
        /// of member details, or null when nothing matches. Members with regno 1 and 2 can never
        /// log in through this path because of the regno &gt; 2 filter.
        /// </summary>
        public List<_login> mLogin(string uid, string pas)
        {
            // Constant 1, so every returned login carries Register = "1".
            int reg = 1;
            
            checkdate();
            // The left join can give several rows when a member has several reshipping addresses;
            // top(1) with the order by keeps exactly one, and a member with no address gets Said
            // '0'. A gender other than 1 or 0 falls through the CASE to NULL, which ToString()
            // turns into "".
            DataTable dt = GetParamTable("Select top(1) isnull(Rs.said,'0')as Said, ml.regno,ml.loginid,ml.lastlogin,(mm.fname + space(1) + isnull(mm.lname,'')) as name,(case when mm.MemberType= 1 then 'MLM user' else 'User' end) as MemberType,isnull(mm.Imageurl,'https://shop.example/images/noimg.jpg') as Imageurl ,(case when mm.gender=1 then '1' when mm.gender=0 then '0' end) as gender From member_Login ml,member_master mm left join Reshipping_Address Rs on mm.regno=Rs.regno  where ml.regno=mm.regno   and ml.regno > 2 and  mm.mobile=@uid and ml.Password=@pas and ml.loginactive=1 order by said ",
                new SqlParameter("@uid", uid), new SqlParameter("@pas", pas));
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _login()
                           {
                               mRegno = dr["regno"].ToString(),
                               Name = dr["Name"].ToString(),
                               lastlogin = dr["lastlogin"].ToString(),
                               loginId = dr["loginid"].ToString(),
                               usertype = dr["MemberType"].ToString(),
                               pImgUrl = dr["Imageurl"].ToString(),
                               Said=dr["Said"].ToString(),
                               Gender = dr["Gender"].ToString(),
                               Register=reg.ToString()
                           };
                return List.ToList<_login>();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists active services. Sid goes through ToString and Convert.ToInt32, so a non-numeric
        /// sid would throw FormatException while the list is being built.
        /// </summary>
        public List<_Services> GetServices()
        {
            DataTable dt = objDut.GetDataTable(@"Select sid , servicename,Description From Service_master  where Active=1");
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _Services()
                           {
                               Sname = dr["servicename"].ToString(),
                               Sid =Convert.ToInt32(dr["sid"].ToString()),
                               Description = dr["Description"].ToString()
                           };
                return List.ToList<_Services>();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists one member's service requests with a readable status: 0 becomes Pending, 1 becomes
        /// Approved and any other value Reject. Because regno is an int, only its digits reach the
        /// SQL text.
        /// </summary>
        public List<_ServiceReqeust> GetServicesRequest(int regno)
        {
            DataTable dt = objDut.GetDataTable(@"Select servicename, Reqid,Mobile,address,(case when status=0 then 'Pending'  when status=1 then 'Approved' else 'Reject' END) as Status, reqdate,Approovdate From Service_Request sr,service_master sm where sm.sid=sr.sid and  regno="+ regno.ToString());
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _ServiceReqeust()
                           {
                               // Sid is filled with the service name from the join, not the
                               // numeric id. Both dates are parsed back from their string form and
                               // reformatted as dd/MM/yyyy, so a NULL date would throw
                               // FormatException. _ServiceRequestins always fills both columns.
                               Reqid = Convert.ToInt32(dr["Reqid"].ToString()),
                               Mobile = dr["Mobile"].ToString(),
                               Address = dr["Address"].ToString(),
                               Status = dr["Status"].ToString(),
                               Sid = dr["servicename"].ToString(),
                               reqdate = Convert.ToDateTime(dr["reqdate"].ToString()).ToString("dd/MM/yyyy"),
                               Approovdate = Convert.ToDateTime(dr["Approovdate"].ToString()).ToString("dd/MM/yyyy")
                           };
                return List.ToList<_ServiceReqeust>();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists active menu categories in id order, substituting a default image path when
        /// mcatimgurl is NULL.
        /// </summary>
        public List<_maincategory> menuCategory()
        {
            DataTable dt = objDut.GetDataTable("select mc.mCatid,mc.mCatName,isnull(mc.mcatimgurl,'http://shop.example/productimage/no_img.png')as imagepath from pm_Product_menuCategory mc where mc.mcatactive=1 order by mc.mCatid");
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _maincategory()
                           {
                               ImCatid = dr["mCatid"].ToString(),
                               ImCatName = dr["mCatName"].ToString(),
                               Imcatimgurl = dr["imagepath"].ToString()
                           };
                return List.ToList<_maincategory>();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists active categories under one menu category. SUBSTRING starting at position 0 with
        /// length 100 yields at most the first 99 characters, because SQL Server counts positions
        /// from 1.
        /// </summary>
        public List<_Category> Category(int mCatid)
        {
            DataTable dt = objDut.GetDataTable("Select PC.CatID, substring(PC.catname,0,100) AS catname,isnull(PC.catimgurl,'http://shop.example/productimage/no_img.png')as imagepath from  pm_Product_Category PC where pc.mCatId=" + mCatid.ToString() + " and pc.catactive=1");
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _Category()
                           {
                               ICatid = dr["CatID"].ToString(),
                               ICatName = dr["catname"].ToString(),
                               ICatImgUrl = dr["imagepath"].ToString()
                           };
                return List.ToList<_Category>();
            }
            else
                return null;
        }

        public List<_product> getProduct(string mCatid)
        {
            DataTable dt = GetParamTable("select pm.* from pm_product_master pm  where " +
            " pm.pactive=1 and pm.pstatus=1 and subcatid in(select subcatid from pm_Product_SubCategory where catid=@catid)",
                new SqlParameter("@catid", mCatid));
            return ProductList(dt);
        }

        /// <summary>
        /// Maps product rows to DTOs, or returns null for an empty table. The "{0:f}" format gives
        /// two decimals in the current culture: pmrp 120 and pPrice 99.5 become Mrp "120.00",
        /// pPrice "99.50" and disc 20.5.
        /// </summary>
        private static List<_product> ProductList(DataTable dt)
        {
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _product()
                           {
                               pid = dr["pid"].ToString(),
                               pName = dr["pName"].ToString(),
                               Mrp = String.Format("{0:f}", Convert.ToDouble(dr["pmrp"].ToString())),
                               pPrice = String.Format("{0:f}", Convert.ToDouble(dr["pPrice"].ToString())),
                               disc = (Convert.ToDouble(dr["pmrp"].ToString())) - (Convert.ToDouble(dr["pPrice"].ToString())),
                           };
                return List.ToList<_product>();

            }
            else

                return null;
        }
        /// <summary>
        /// Registers a member without a sponsor and returns either the new login id and first
        /// password or an error text. Steps run in a fixed order: parse dob, check maintenance,
        /// reject a duplicate mobile, require a password, insert through the stored procedure, read
        /// the new row back, then send the SMS.
        /// </summary>
        public string UserReg(string gender,string side, string iCode, string fName, string fatherName, string address, string pincode, string State
            , string City, string mobile, string emailid, string pass,string RegDate,string dob)
        {
            string Str = "";
            // Convert.ToDateTime throws FormatException for a dob that isn't a date in the current
            // culture, before anything is written.
            DateTime regdate = Convert.ToDateTime(dob.ToString());
            // A limits value of 0 for UnderMaintenance means registration is open; any other value
            // returns the maintenance message.
            if (Convert.ToInt16(objDut.GetScalar("select limits from settings where caption='UnderMaintenance'")) == 0)
            {
                int mobileCount = Convert.ToInt32(GetParamScalar("select count(*) from member_master where mobile=@mobile", new SqlParameter("@mobile", mobile)).ToString());
                if (mobileCount > 0)
                {
                    Str = "Mobile No Already Exist !!";
                    return Str;
                }
                if (pass == null || pass == "")
                {
                    Str = "Please Enter Password !!";
                    return Str;
                }

                string fn = "sp_InsertNetwork";
                // The array must hold exactly the 33 entries assigned below, indexes 0 through 32.
                SqlParameter[] arrParam = new SqlParameter[33];
                arrParam[0] = new SqlParameter("@introRegNo", SqlDbType.BigInt);
                arrParam[0].Value = 0;
                arrParam[1] = new SqlParameter("@introSide", SqlDbType.Char, 1);
                arrParam[1].Value = "";
                arrParam[2] = new SqlParameter("@fName", SqlDbType.VarChar, 50);
                arrParam[2].Value = fName;
                arrParam[3] = new SqlParameter("@lName", SqlDbType.VarChar, 50);
                arrParam[3].Value = "";
                arrParam[4] = new SqlParameter("@fatherName", SqlDbType.VarChar, 200);
                arrParam[4].Value = fatherName;
                arrParam[5] = new SqlParameter("@gender", SqlDbType.Bit, 1);
                
                // "0" maps to 0 and any other number to 1, so "2" becomes 1; non-numeric text
                // throws FormatException.
                arrParam[5].Value = Convert.ToInt16(gender) == 0 ? 0 : 1;

   
                arrParam[6] = new SqlParameter("@dob", SqlDbType.DateTime, 8);
                arrParam[6].Value = dob;
                arrParam[7] = new SqlParameter("@state", SqlDbType.Int, 4);
                // State and City arrive as strings but go into Int parameters; SqlClient converts
                // them when the command runs, so non-numeric text fails at execution, after the
                // earlier checks have passed.
                arrParam[7].Value = State;
                arrParam[8] = new SqlParameter("@city", SqlDbType.Int, 4);
                    arrParam[8].Value = City;
                arrParam[9] = new SqlParameter("@address", SqlDbType.VarChar, 100);
                    arrParam[9].Value = address;
                arrParam[10] = new SqlParameter("@pinCode", SqlDbType.VarChar, 6);
                    arrParam[10].Value = pincode;

                    arrParam[11] = new SqlParameter("@phone", SqlDbType.VarChar, 50);

                arrParam[11].Value = "";
 
                arrParam[12] = new SqlParameter("@mobile", SqlDbType.VarChar, 100);
                arrParam[12].Value = mobile;
                arrParam[13] = new SqlParameter("@panNo", SqlDbType.VarChar, 10);
                
                arrParam[13].Value = "NULL";
                arrParam[14] = new SqlParameter("@email", SqlDbType.VarChar, 50);
                // An empty email is stored as "N/A", the same placeholder that customerReg always
                // sends.
                if (emailid == "")
                    arrParam[14].Value = "N/A";
                else
                    arrParam[14].Value = emailid;
                arrParam[15] = new SqlParameter("@CoreBank", SqlDbType.VarChar, 50);

                    arrParam[15].Value = "";

                arrParam[16] = new SqlParameter("@AccountNo", SqlDbType.VarChar, 20);
                
                arrParam[16].Value = "";
                
                arrParam[17] = new SqlParameter("@branch", SqlDbType.VarChar, 100);

                    arrParam[17].Value = "";
  
                arrParam[18] = new SqlParameter("@IFSCcode", SqlDbType.VarChar, 20);


                    arrParam[18].Value = "";

                arrParam[19] = new SqlParameter("@nomineeName", SqlDbType.VarChar, 50);

                arrParam[19].Value = "";

                arrParam[20] = new SqlParameter("@relation", SqlDbType.VarChar, 50);

                arrParam[20].Value = "";

                arrParam[21] = new SqlParameter("@username", SqlDbType.VarChar, 20);

                    arrParam[21].Value = "";

                arrParam[22] = new SqlParameter("@pass", SqlDbType.VarChar, 20);
                arrParam[22].Value = pass;
                arrParam[23] = new SqlParameter("@kcode", SqlDbType.VarChar, 100);

                    arrParam[23].Value = 1;

                arrParam[24] = new SqlParameter("@payMode", SqlDbType.VarChar, 50);

                   // Marks this path as "Free", whereas customerReg sends "Cash".
                   arrParam[24].Value = "Free";

                arrParam[25] = new SqlParameter("@Refno", SqlDbType.VarChar, 50);
                arrParam[25].Value = "0";
                arrParam[26] = new SqlParameter("@title", SqlDbType.VarChar, 10);

                    arrParam[26].Value = "";

                arrParam[27] = new SqlParameter("@pCode", SqlDbType.BigInt, 8);

                    arrParam[27].Value = 0;
        
                arrParam[28] = new SqlParameter("@pSide", SqlDbType.Char, 1);


                    arrParam[28].Value = "";
           
                // Output-only slot for the procedure's result. A positive value returned by
                // ExecuteSqlSP is taken below as the new member's regno.
                arrParam[29] = new SqlParameter("@intResult", SqlDbType.Int, 4);
                arrParam[29].Direction = ParameterDirection.Output;
                arrParam[30] = new SqlParameter("@MName", SqlDbType.VarChar, 50);

                   arrParam[30].Value = "";

                arrParam[31] = new SqlParameter("@UDINO", SqlDbType.BigInt);

                   arrParam[31].Value = Convert.ToInt64(0);

                arrParam[32] = new SqlParameter("@RegDate", SqlDbType.DateTime, 8);

                // The registration time is the server's current local time, passed as text and
                // converted to DateTime by the parameter.
                arrParam[32].Value = (DateTime.Now).ToString();

                int result = objDut.ExecuteSqlSP(arrParam, fn);
                // Zero or a negative result is reported as an already-registered mobile.
                if (result > 0)
                {
                    string RegNo = result.ToString();

                    DataTable dt2 = objDut.GetDataTable("select regno,loginid,firstPassword,fname,mobile,emailid,regdate from member_master where regno=" + Convert.ToInt64(RegNo) + "");
                    if (dt2.Rows.Count > 0)
                    {
                        // Returns the generated login id and the first password read from
                        // member_master to the caller.
                        Str = "Uid :" + dt2.Rows[0]["LoginId"].ToString() + "/Pass :" + dt2.Rows[0]["firstpassword"].ToString() + "";

                        // Sends the welcome SMS as an HTTP GET to the BulkSmsUrl app setting. The
                        // reference code is the login id passed through encrypt. %26 is the
                        // encoded ampersand, so it stays inside the message text instead of
                        // starting a new query parameter.
                        HttpWebRequest Restcall = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["BulkSmsUrl"] + "?username=SMS_USERNAME&password=SMS_PASSWORD&type=0&dlr=1&destination=" + dt2.Rows[0]["Mobile"].ToString() + "&source=SHOPAP&message=Congratulations %26 Welcome to ShopApp...!!! Your registered mobile number / User Id - " + dt2.Rows[0]["loginid"].ToString() + " Your reference code - " + encrypt(dt2.Rows[0]["loginid"].ToString()) + " Refer this APP to others and start earning Regd, Team ShopApp&tempid=SMS_TEMPLATE_ID&entityid=SMS_ENTITY_ID");
                        // GetResponse blocks until the gateway answers and throws WebException on
                        // an error status, which escapes this method after the member row already
                        // exists. Closing the response releases the connection.
                        HttpWebResponse Response = (HttpWebResponse)Restcall.GetResponse();
                        Response.Close();
                        dt2.Dispose();
                    }
                    else
                    {
                        Str = " Some error";
                    }
                }
                else
                {
                    Str = "Mobile number already registered";
                }
            }
            else
            {
                Str = "System under maintenance";
            }
            return Str;
        }

        /// <summary>
        /// Shifts every UTF-16 code unit down by two and concatenates the results. For example,
        /// "9875" becomes "7653" and the digit '0' (48) becomes '.' (46).
        /// </summary>
        private string encrypt(string str)
        {
            string EncryptedString = string.Empty;
            char[] cha = str.ToCharArray();

            foreach (int str1 in cha)
            {
                int num = str1;
                num -= 2;
                EncryptedString += (char)num;
            }

            return EncryptedString;
        }

        /// <summary>
        /// Registers a member under a sponsor and returns the new login id or an error text. The
        /// checks run in order: maintenance flag, OTP present and matching, sponsor code present,
        /// sponsor lookup, mobile unused, procedure insert, then password update and SMS.
        /// </summary>
        public string customerReg(string iCode, string fName, string mobile, string pass, string OTP, string tpass, string apppass)
        {
            long Rid = 0;
            string Str = "";
            // Every member created here gets this fixed date of birth.
            string dob = "01/01/1900";
            if (Convert.ToInt16(objDut.GetScalar("select limits from settings where caption='UnderMaintenance'")) == 0)
            {
                // Only "" counts as a missing OTP; a null OTP passes this test and is compared as
                // '' through ParamCommand.
                if (OTP != "")
                {
                    // The OTP is valid only if authcode_master holds a row pairing this mobile
                    // with this exact code.
                    int otpCount = Convert.ToInt32(GetParamScalar("select count(*) from authcode_master where contactdetails=@mobile and authcode=@otp ", new SqlParameter("@mobile", mobile), new SqlParameter("@otp", OTP)).ToString());
                    if (otpCount == 0)
                    {
                        Str = "Mobile Invalid Otp!";
                        return Str;
                    }
                }
                else
                {
                    Str = "Please Enter Otp!";
                    return Str;
                }
                if (iCode != "")
                {
                    // Like mLogin, sponsors with regno 1 or 2 are excluded, and the sponsor must
                    // be active.
                    int sponsorCount = Convert.ToInt32(GetParamScalar("select count(*) from member_master where regno > 2 and  loginid=@icode and active=1", new SqlParameter("@icode", iCode)).ToString());
                    if (sponsorCount > 0)
                    {
                        // Runs only after the count found a match. If several active members share
                        // the login id, ExecuteScalar takes whichever row the server returns
                        // first.
                        Rid = Convert.ToInt64(GetParamScalar("select regno from member_master where loginid=@icode and active=1", new SqlParameter("@icode", iCode)).ToString());
                    }
                    else
                    {
                        // -1 marks an unknown sponsor. It is reported only after the mobile check,
                        // so a duplicate mobile wins over a bad sponsor code.
                        Rid = -1;
                    }
                    int mobileCount = Convert.ToInt32(GetParamScalar("select count(*) from member_master where mobile=@mobile", new SqlParameter("@mobile", mobile)).ToString());
                    if (mobileCount == 0)
                    {
                        if (Rid != -1)
                        {
                            string fn = "sp_InsertNetwork";
                            SqlParameter[] arrParam = new SqlParameter[33];
                            // Only a positive sponsor regno is bound; otherwise slot 0 of the
                            // array stays null.
                            if (Rid > 0)
                            {
                                arrParam[0] = new SqlParameter("@introRegNo", SqlDbType.BigInt);
                                arrParam[0].Value = Rid;
                            }
                            arrParam[1] = new SqlParameter("@introSide", SqlDbType.Char, 1);
                            // New members are always placed on side "L" under the sponsor.
                            arrParam[1].Value = "L";
                            arrParam[2] = new SqlParameter("@fName", SqlDbType.VarChar, 50);
                            arrParam[2].Value = fName;
                            arrParam[3] = new SqlParameter("@lName", SqlDbType.VarChar, 50);
                            arrParam[3].Value = "";
                            arrParam[4] = new SqlParameter("@fatherName", SqlDbType.VarChar, 200);
                            arrParam[4].Value = "";
                            arrParam[5] = new SqlParameter("@gender", SqlDbType.Bit, 1);
                            arrParam[5].Value = 1;
                            arrParam[6] = new SqlParameter("@dob", SqlDbType.DateTime, 8);
                            arrParam[6].Value = dob;
                            arrParam[7] = new SqlParameter("@state", SqlDbType.Int, 4);
                            arrParam[7].Value = 7;
                            arrParam[8] = new SqlParameter("@city", SqlDbType.Int, 4);
                            arrParam[8].Value = 8;
                            arrParam[9] = new SqlParameter("@address", SqlDbType.VarChar, 100);
                            arrParam[9].Value = "";
                            arrParam[10] = new SqlParameter("@pinCode", SqlDbType.VarChar, 6);
                            arrParam[10].Value = "";
                            arrParam[11] = new SqlParameter("@phone", SqlDbType.VarChar, 50);
                            arrParam[11].Value = "";
                            arrParam[12] = new SqlParameter("@mobile", SqlDbType.VarChar, 100);
                            arrParam[12].Value = mobile;
                            arrParam[13] = new SqlParameter("@panNo", SqlDbType.VarChar, 10);
                            arrParam[13].Value = "NULL";
                            arrParam[14] = new SqlParameter("@email", SqlDbType.VarChar, 50);
                            arrParam[14].Value = "N/A";
                            arrParam[15] = new SqlParameter("@CoreBank", SqlDbType.VarChar, 50);
                            arrParam[15].Value = "";
                            arrParam[16] = new SqlParameter("@AccountNo", SqlDbType.VarChar, 20);
                            arrParam[16].Value = "";
                            arrParam[17] = new SqlParameter("@branch", SqlDbType.VarChar, 100);
                            arrParam[17].Value = "";
                            arrParam[18] = new SqlParameter("@IFSCcode", SqlDbType.VarChar, 20);
                            arrParam[18].Value = "";
                            arrParam[19] = new SqlParameter("@nomineeName", SqlDbType.VarChar, 50);
                            arrParam[19].Value = "";
                            arrParam[20] = new SqlParameter("@relation", SqlDbType.VarChar, 50);
                            arrParam[20].Value = "";
                            arrParam[21] = new SqlParameter("@username", SqlDbType.VarChar, 20);
                            arrParam[21].Value = "";
                            arrParam[22] = new SqlParameter("@pass", SqlDbType.VarChar, 20);
                            arrParam[22].Value = pass;
                            arrParam[23] = new SqlParameter("@kcode", SqlDbType.VarChar, 100);
                            arrParam[23].Value = 1;
                            arrParam[24] = new SqlParameter("@payMode", SqlDbType.VarChar, 50);
                            arrParam[24].Value = "Cash";
                            arrParam[25] = new SqlParameter("@Refno", SqlDbType.VarChar, 50);
                            arrParam[25].Value = "0";
                            arrParam[26] = new SqlParameter("@title", SqlDbType.VarChar, 10);
                            arrParam[26].Value = "";
                            arrParam[27] = new SqlParameter("@pCode", SqlDbType.BigInt, 8);
                            arrParam[27].Value = 0;
                            arrParam[28] = new SqlParameter("@pSide", SqlDbType.Char, 1);
                            arrParam[28].Value = "";
                            arrParam[29] = new SqlParameter("@intResult", SqlDbType.Int, 4);
                            arrParam[29].Direction = ParameterDirection.Output;
                            arrParam[30] = new SqlParameter("@MName", SqlDbType.VarChar, 50);
                            arrParam[30].Value = "";
                            arrParam[31] = new SqlParameter("@UDINO", SqlDbType.BigInt);
                            arrParam[31].Value = Convert.ToInt64(0);
                            // Unlike UserReg, this path sends @regdate as an Int 0 rather than a
                            // DateTime.
                            arrParam[32] = new SqlParameter("@regdate", SqlDbType.Int, 4);
                            arrParam[32].Value = 0;
                            int result = objDut.ExecuteSqlSP(arrParam, fn);
                            if (result > 0)
                            {
                                string RegNo = result.ToString();
                                // Stores the two extra passwords on the login row the procedure
                                // just created, keyed by the returned regno.
                                ExecuteParamSql("update member_login set EPASSWORD=@tpass,APPPASS=@apppass where REGNO=" + Convert.ToInt64(RegNo) + " ", new SqlParameter("@tpass", tpass), new SqlParameter("@apppass", apppass));
                                DataTable dt2 = objDut.GetDataTable("select regno,loginid,randomid,firstPassword,fname,mobile,emailid,regdate,introRegNo from member_master where regno=" + Convert.ToInt64(RegNo) + "");
                                if (dt2.Rows.Count > 0)
                                {
                                    Str = dt2.Rows[0]["LoginId"].ToString();
                                    double introRegNo = Convert.ToDouble(dt2.Rows[0]["introRegNo"]);
                                    string introLoginId = objDut.GetScalar("select loginid  from member_master where regno="+introRegNo.ToString()+" ").ToString();
                                    // This SMS quotes the mobile number as the user id and
                                    // randomid as the reference code, unlike UserReg, which uses
                                    // encrypt(loginid).
                                    HttpWebRequest Restcall = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["BulkSmsUrl"] + "?username=SMS_USERNAME&password=SMS_PASSWORD&type=0&dlr=1&destination=" + dt2.Rows[0]["Mobile"].ToString() + "&source=SHOPAP&message=Congratulations %26 Welcome to ShopApp...!!! Your registered mobile number / User Id - " + dt2.Rows[0]["mobile"].ToString() + " Your reference code - " + dt2.Rows[0]["randomid"].ToString() + " Refer this APP to others and start earning Regd, Team ShopApp&tempid=SMS_TEMPLATE_ID&entityid=SMS_ENTITY_ID");
                                    HttpWebResponse Response = (HttpWebResponse)Restcall.GetResponse();
                                    Response.Close();
                                }
                                // Disposed whether or not the read-back found a row.
                                dt2.Dispose();
                            }
                            else
                            {
                                Str = " Some error";
                            }
                        }
                        else
                        {
                            Str = " Invalid sponsor ID";
                        }
                    }
                    else
                    {
                        Str = "Mobile number already registered";
                    }
                }
                else
                {
                    Str = "Enter sponsor id";
                }
            }
            else
            {
                Str = "System under maintenance";
            }
            return Str;
        }
        /// <summary>
        /// Lists all active, published products, newest id first, with their default image. The
        /// left join with isnull(defaultimage,1)=1 keeps products that have no image row, but a
        /// product with two default images appears twice.
        /// </summary>
        public List<_ProductList> getProductList()
        {
            DataTable dt = objDut.GetDataTable("select pm.pid,pm.subcatid,pm.pName,pm.pPrice,pm.pBv,pm.pmrp,isnull(pmi.imagepath,'http://shop.example/no_img.png')as imagepath from pm_Product_master pm left join pm_product_image pmi on pm.pid=pmi.pid   where isnull(pmi.defaultimage,1)=1 and pm.pstatus=1 and pm.pactive=1 order by pm.pid desc");
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _ProductList()
                           {
                               ProductName = dr["pName"].ToString(),
                               CatId = dr["subcatid"].ToString(),
                               ProductID = dr["pid"].ToString(),
                               pPrice = String.Format("{0:#}", Convert.ToDouble(dr["pprice"].ToString())),
                               pmrp = String.Format("{0:#}", Convert.ToDouble(dr["pmrp"].ToString())),
                               disc = (Convert.ToDouble(dr["pmrp"].ToString())) - (Convert.ToDouble(dr["pprice"].ToString())),
                               pImgUrl = dr["imagepath"].ToString(),
                               BV = String.Format("{0:#}", Convert.ToDouble(dr["pBv"].ToString())),
                               different = (Convert.ToDouble(dr["pmrp"].ToString())) - (Convert.ToDouble(dr["pprice"].ToString())),
                               off = String.Format("{0:0.##}", (((Convert.ToDouble(dr["pmrp"].ToString())) - (Convert.ToDouble(dr["pprice"].ToString()))) * 100.0) / (Convert.ToDouble(dr["pmrp"].ToString()))),
                           };
                return List.ToList<_ProductList>();
            }
            else
                return null;
        }
        /// <summary>
        /// Saves a contact message for a member with Active 1 and a timestamp 330 minutes after
        /// UTC. It returns a success text when the insert reports a row, and an error text
        /// otherwise.
        /// </summary>
        public string _ContactDetails(string regno,string Name, string Emailid, string Mobile,string Message)
        {
            string Str = "";
            SqlCommand CMD = new SqlCommand();
            CMD.Connection = con;
            CMD.CommandText = "insert into Distributor_details (Name,Emailid,Mobile,Message,Regno,Active,MsgDate) values(@Name,@Emailid,@Mobile,@Message,@regno,@Active,Dateadd(mi, 330, Getutcdate()))";
            CMD.CommandType = CommandType.Text;
            CMD.Parameters.Clear();
            CMD.Parameters.AddWithValue("@name", Name);
            CMD.Parameters.AddWithValue("@emailid", Emailid);
            CMD.Parameters.AddWithValue("@Mobile", Mobile);
            CMD.Parameters.AddWithValue("@message", Message);
            CMD.Parameters.AddWithValue("@regno", regno);
            CMD.Parameters.AddWithValue("@active", 1);
            CMD.Parameters.Add("@intResult", SqlDbType.Int);
            CMD.Parameters["@intResult"].Direction = ParameterDirection.Output;
            CMD.Connection = con;
            // con is opened just for this one statement and closed again, so it must be closed on
            // entry or Open throws InvalidOperationException.
            con.Open();
            // A single-row insert normally reports 1 affected row, which is what selects the
            // success message.
            int res = CMD.ExecuteNonQuery();
            con.Close();
            if (res > 0)
                Str = "Add successfully!!";
            else
                Str = "Some Error!!";
            return Str;
        }

        /// <summary>
        /// Files a new service request in Status 0, which GetServicesRequest shows as Pending.
        /// Approovdate is set to the request time so the later date formatting always has a value.
        /// </summary>
        public string _ServiceRequestins(int regno,string Mobile,string address, int Sid)
        {
            DateTime rDate = DateTime.Now;
            string Str = "";
            SqlCommand CMD = new SqlCommand();
            CMD.Connection = con;
            CMD.CommandText = "insert into Service_Request (regno,Mobile,address,Sid,Status,reqdate,Approovdate) values(@regno,@Mobile,@address,@Sid,@Status,@reqdate,@Approovdate)";
            CMD.CommandType = CommandType.Text;
            CMD.Parameters.Clear();
            CMD.Parameters.AddWithValue("@regno", regno);
            CMD.Parameters.AddWithValue("@Mobile", Mobile);
            CMD.Parameters.AddWithValue("@address",address);
            // Sid is widened to Int64 before binding; the int value itself is unchanged.
            CMD.Parameters.AddWithValue("@Sid",Convert.ToInt64(Sid));
            CMD.Parameters.AddWithValue("@Status", 0);
            CMD.Parameters.AddWithValue("@reqdate", rDate);
            CMD.Parameters.AddWithValue("@Approovdate", rDate);
            CMD.Parameters.Add("@intResult", SqlDbType.Int);
            CMD.Parameters["@intResult"].Direction = ParameterDirection.Output;
            CMD.Connection = con;
            con.Open();
            int res = CMD.ExecuteNonQuery();
            con.Close();
            if (res > 0)
                Str = "Add successfully!!";
            else
                Str = "Some Error!!";
            return Str;
        }


        /// <summary>
        /// Builds one member's profile, including the sponsor's login id as Scode, the picture URL
        /// and the wallet balance from GetBalance. Convert.ToInt64 throws FormatException for a
        /// non-numeric mRegno before any query runs.
        /// </summary>
        public List<_userprofile> getuserprofile(string mRegno)
        {
            string MemImage;
            // Inner joins to state, city, login and the introducer row mean a member missing any
            // of them returns no row, and the method returns null.
            string Query = "Select L.loginID,M.fName+' '+isnull(M.lName,'') as Name,m.regno,M.address,M.mobile,isnull(M.emailid,'N/A') as emailid,isnull(M.pincode,'N/A') as pincode,isnull(M.nameappearoncheque,'N/A')as nameappearoncheque,isnull(M.accountno,'N/A')as accountno,isnull(M.ifsccode,'N/A')as ifsccode,isnull(M.corebank,'N/A')as corebank,isnull(M.mempan,'N/A')as mempan,S.statename,C.cityname,I.Loginid as Scode, I.memimage from member_master M,Member_Master I,member_login L,state S, City C where M.regno=L.regno and M.sid=S.sid and M.ctid = C.ctid and M.introregno=I.regno and M.regno=" + Convert.ToInt64(mRegno) + "";
            // A NULL imageurl comes back as DBNull, whose ToString() is empty, so the check below
            // swaps in the default picture. A regno with no member row gives a null scalar, and
            // ToString() throws.
            string memimg = GetParamScalar("select imageurl from member_master where regno =@regno", new SqlParameter("@regno", Convert.ToInt64(mRegno))).ToString();
            if (memimg=="")
            {
                MemImage = "http://shop.example/Member_Profile/no_profile.png";
            }
            else
            {
                MemImage = memimg;
            }
            DataTable dt = objDut.GetDataTable(Query);
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _userprofile()
                           {
                               loginID = dr["loginID"].ToString(),
                               Name = dr["Name"].ToString(),
                               mobile = dr["mobile"].ToString(),
                               mailid = dr["emailid"].ToString(),
                               state = dr["statename"].ToString(),
                               city = dr["cityname"].ToString(),
                               pincode = dr["pincode"].ToString(),
                               address = dr["address"].ToString(),
                               scode = dr["Scode"].ToString(),
                               nameappearoncheque = dr["nameappearoncheque"].ToString(),
                               accountno = dr["accountno"].ToString(),
                               ifsccode = dr["ifsccode"].ToString(),
                               corebank = dr["corebank"].ToString(),
                               mempan = dr["mempan"].ToString(),
                               dpurl = MemImage,
                               Walletamt=GetBalance(dr["regno"].ToString(),0).ToString()
                           };
                return List.ToList<_userprofile>();
            }
            else

                return null;
        }
    }
}
