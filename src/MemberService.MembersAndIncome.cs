using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceModel.Channels;
using System.Security.Cryptography;

namespace Api
{
    public partial class MemberService : IMemberService
    {

        //.....Common Methods......//
        public string memReg(
            string gender,
            string iCode,
            string fName,
            string address,
            string pincode,
            string State,
            string City,
            string mobile,
            string emailid,
            string pass,
            string mloginid
        )
        {

            // Holds the single string result: either "loginid,firstPassword" of the new member or
            // one of the message texts set below.
            string dString = "";
            // Every registration sends this fixed date of birth; because day and month are both
            // 01, Convert.ToDateTime reads it the same under day-first and month-first cultures.
            string dob = "01/01/1900";
            // Becomes the sponsor's regno and is sent as @introRegNo.
            long mRegNo = 0;

            //...limits = 0 for is not working 
            if (Convert.ToInt16(objDut.GetScalar("select limits from settings where caption='UnderMaintenance'"))
                == 0)
            {
                // Registration needs a sponsor login id. An empty string stops here with "Enter
                // sponsor id", and the outer branch already required the maintenance setting to be
                // 0.
                if (iCode != "")
                {
                    // Only active sponsors with regno above 2 are counted, so a login id that
                    // belongs to regno 1 or 2 takes the fallback branch below.
                    int cnt1 = Convert.ToInt32(
                        objDut.GetScalar(
                                "select count(*) from member_master where regno > 2 and  loginid='" + EscapeSqlLiteral(iCode) +
                                "' and active=1")
                            .ToString());
                    if (cnt1 > 0)
                    {
                        // The count above has already confirmed a matching active row, so this
                        // lookup returns that sponsor's regno.
                        mRegNo = Convert.ToInt64(
                            objDut.GetScalar(
                                    "select regno from member_master where loginid='" + EscapeSqlLiteral(iCode) + "' and active=1")
                                .ToString());
                    }
                    else
                    {
                        // An unknown or inactive sponsor code does not reject the registration.
                        // The member is attached under regno 3 instead.
                        mRegNo = 3;
                    }
                    if (mRegNo != -1)
                    {
                        // The parameter names must match sp_InsertNetwork_API's signature. The
                        // array length of 32 covers p[0] through p[31], and the last entry is the
                        // output @intResult.
                        string sp = "sp_InsertNetwork_API";
                        SqlParameter[] p = new SqlParameter[32];
                        p[0] = new SqlParameter("@introRegNo", SqlDbType.Int, 4);
                        p[0].Value = mRegNo;
                        p[1] = new SqlParameter("@introSide", SqlDbType.Char, 1);
                        p[1].Value = 0;
                        p[2] = new SqlParameter("@fName", SqlDbType.VarChar, 50);
                        // fName, address, pincode, mobile and emailid are dereferenced with
                        // ToString(), so a null argument throws NullReferenceException before the
                        // procedure runs.
                        p[2].Value = fName.ToString();
                        p[3] = new SqlParameter("@lName", SqlDbType.VarChar, 50);
                        p[3].Value = "";
                        p[4] = new SqlParameter("@fatherName", SqlDbType.VarChar, 200);
                        p[4].Value = "";
                        p[5] = new SqlParameter("@gender", SqlDbType.Bit, 1);
                        // Gender "0" maps to bit 0 and any other number maps to 1. Text that is
                        // not a number makes Convert.ToInt16 throw, and memReg has no catch, so
                        // the exception reaches the caller.
                        if (Convert.ToInt16(gender) == 0)
                        {
                            p[5].Value = 0;
                        }
                        else
                        {
                            p[5].Value = 1;
                        }
                        p[6] = new SqlParameter("@dob", SqlDbType.DateTime, 8);
                        p[6].Value = Convert.ToDateTime(dob);
                        p[7] = new SqlParameter("@state", SqlDbType.Int, 4);
                        // State and City arrive as strings but are bound to Int parameters.
                        // ADO.NET converts them when the command executes, so a non-numeric value
                        // makes ExecuteSqlSP fail rather than this assignment.
                        p[7].Value = State;
                        p[8] = new SqlParameter("@city", SqlDbType.Int, 4);
                        p[8].Value = City;
                        p[9] = new SqlParameter("@address", SqlDbType.VarChar, 100);
                        p[9].Value = address.ToString();
                        // VarChar parameters have a declared size, and ADO.NET sends at most that
                        // many characters, so a pincode longer than 6 characters is cut to 6.
                        p[10] = new SqlParameter("@pinCode", SqlDbType.VarChar, 6);
                        p[10].Value = pincode.ToString();
                        p[11] = new SqlParameter("@phone", SqlDbType.VarChar, 50);
                        p[11].Value = "";
                        p[12] = new SqlParameter("@mobile", SqlDbType.VarChar, 100);
                        p[12].Value = mobile.ToString();
                        p[13] = new SqlParameter("@panNo", SqlDbType.VarChar, 10);
                        p[13].Value = 0;
                        p[14] = new SqlParameter("@email", SqlDbType.VarChar, 50);
                        p[14].Value = emailid.ToString();
                        p[15] = new SqlParameter("@CoreBank", SqlDbType.VarChar, 50);
                        p[15].Value = "";
                        p[16] = new SqlParameter("@AccountNo", SqlDbType.VarChar, 20);
                        p[16].Value = 0;
                        p[17] = new SqlParameter("@branch", SqlDbType.VarChar, 100);
                        p[17].Value = "";
                        p[18] = new SqlParameter("@IFSCcode", SqlDbType.VarChar, 20);
                        p[18].Value = 0;
                        p[19] = new SqlParameter("@nomineeName", SqlDbType.VarChar, 50);
                        p[19].Value = "";
                        p[20] = new SqlParameter("@relation", SqlDbType.VarChar, 50);
                        p[20].Value = "";
                        p[21] = new SqlParameter("@username", SqlDbType.VarChar, 20);
                        // The caller-chosen login id and password are both limited to 20
                        // characters by their parameter sizes.
                        p[21].Value = mloginid;
                        p[22] = new SqlParameter("@pass", SqlDbType.VarChar, 20);
                        p[22].Value = pass;
                        p[23] = new SqlParameter("@kcode", SqlDbType.VarChar, 100);
                        p[23].Value = 1;
                        p[24] = new SqlParameter("@payMode", SqlDbType.VarChar, 50);
                        p[24].Value = "Cash";
                        p[25] = new SqlParameter("@Refno", SqlDbType.VarChar, 50);
                        p[25].Value = "";
                        p[26] = new SqlParameter("@title", SqlDbType.VarChar, 10);
                        p[26].Value = "";
                        p[27] = new SqlParameter("@pCode", SqlDbType.BigInt, 8);
                        p[27].Value = 0;
                        p[28] = new SqlParameter("@pSide", SqlDbType.Char, 1);
                        p[28].Value = "";
                        p[29] = new SqlParameter("@nameappearoncheque", SqlDbType.VarChar, 100);
                        p[29].Value = "";
                        p[30] = new SqlParameter("@occupation", SqlDbType.VarChar, 20);
                        p[30].Value = "";
                        p[31] = new SqlParameter("@intResult", SqlDbType.Int, 4);
                        p[31].Direction = ParameterDirection.Output;

                        // A positive return value is treated as the new member's regno. Zero or a
                        // negative value is reported as " Some error".
                        int result = objDut.ExecuteSqlSP(p, sp);
                        if (result > 0)
                        {
                            string RegNo = result.ToString();
                            // Reads the new member's row back, so the login id and first password
                            // returned to the caller are the values the procedure stored.
                            DataTable d1 = objDut.GetDataTable(
                                "select regno,loginid,firstPassword,fname,mobile,emailid,regdate from member_master where regno=" +
                                Convert.ToInt64(RegNo));
                            if (d1.Rows.Count > 0)
                            {
                                // Produces "loginid,password", for example "AB1001,xyz". If the
                                // row is not found, dString stays empty and the caller receives
                                // "".
                                dString = d1.Rows[0]["LoginId"].ToString() + "," +
                                          d1.Rows[0]["firstPassword"].ToString();
                            }
                            d1.Dispose();
                        }
                        else
                        {
                            dString = " Some error";
                        }
                    }
                    else
                    {
                        dString = " Invalid sponsor ID";
                    }
                }
                else
                {
                    dString = "Enter sponsor id";
                }
            }
            else
            {
                // Any non-zero limits value for the UnderMaintenance setting blocks registration
                // entirely.
                dString = "System under maintenance";
            }

            return dString;
        }

        /// <summary>
        /// Builds the income and volume summary for one member, scoped to the most recent payout
        /// cycle where the figures are per cycle.
        /// </summary>
        public List<_GetInformation> getInformation(string mRegno)
        {
            // The Int64 round trip normalises the regno, so "0042" becomes "42", and it throws on
            // non-numeric text before the value is spliced into the SQL below.
            mRegno = Convert.ToInt64(mRegno).ToString();
            int payout = 0;
            int nextpayout = 0;
            int closed_pay = 0;
            // The highest PayId identifies the current payout cycle. An empty Payout table gives
            // 0, which then matches no member_payout rows, so the method returns null.
            payout = Convert.ToInt32(objDut.GetScalar("Select isnull(Max(PayId),0) From Payout").ToString());
            closed_pay = Convert.ToInt32(objDut.GetScalar("select isnull(max(payid),0) from payout"));
            // Selects the highest payid other than closed_pay. For example, with payids 1 to 5
            // this yields 4.
            nextpayout = Convert.ToInt32(objDut.GetScalar("select top 1  isnull(payid,1) from payout where payid <>" + closed_pay.ToString() + "  order by payid desc "));
            // "{0:f}" formats with two decimals in the current culture, so 1234.5 becomes
            // "1234.50". This value sums riincome across all payouts and is returned as
            // directorbonus.
            String wallet = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(sum(riincome),0) from member_payout where regno=" + mRegno)));
            // These member_performance figures are running totals read from a single row per
            // member, not per-payout sums.
            String DrGroupProfit = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(Binaryincome,0) from member_performance where regno=" + mRegno)));
            String trfund = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(Travelfund,0) from member_performance where regno=" + mRegno)));
            String carfunds = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(CarFund,0) from member_performance where regno=" + mRegno)));
            String hfund = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(HouseFund,0) from member_performance where regno=" + mRegno)));
            String perfund = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(diffincome,0) from member_performance where regno=" + mRegno)));

            string dp = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(sum(ppv),0) from member_payout where regno=" + mRegno + " ")));
            String Currentgbv = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(sum(gpv),0) from member_payout where regno=" + mRegno)));
            // Totalbv and TotalGbv come from the same column, so Total_BV and Total_GBV always
            // carry the same value.
            String Totalbv = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(gpv,0) from member_performance where regno=" + mRegno)));
            String TotalGbv = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(gpv,0) from member_performance where regno=" + mRegno)));

            string Tearning = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("Select isnull(sum(tramount),0) from member_account where regNo='" + mRegno + "' and trstatus=1 and etype=1")));
            // Cashback credits for the current payout are added to totalincome further down.
            double offrincome = Convert.ToDouble(objDut.GetScalar("select isnull(Sum(credit),0) from member_account where regno=" + mRegno + " and etype=0 and remark='Purchasing CASHBACK' and payid=" + payout.ToString()));
            // Rows are grouped by the income columns, so a member normally gets one row for the
            // current payout. Several distinct combinations of those values would produce one
            // summary object per combination, and no row makes the method return null.
            DataTable d = objDut.GetDataTable("select  isnull(sum(netincome),0) as income,isnull(sum(ppv),0) as bv, isnull(sum(gpv),0) as gpv,BinaryIncome,levelincome,DirectIncome,totalincome,isnull(sum(conflside),0) as Left_members,isnull(sum(confrside),0) as Right_members,isnull(sum(conflside+confrside),0) as Total_Members from member_payout where regno=" + mRegno + " and payid=" + payout.ToString() + " group by BinaryIncome,DirectIncome,totalincome,levelincome");
            if (d.Rows.Count > 0)
            {
                var MSR = (from dr in d.AsEnumerable()
                           select new _GetInformation()
                           {
                               // Several properties run their own scalar queries or call
                               // getBalance for each row, and these execute when ToList
                               // enumerates. TotalIncome adds the cashback, so a totalincome of
                               // 100 plus 25.5 gives "125.50". ReadingPoint goes through
                               // Convert.ToInt32 first, so a sum of 12.5 becomes 12 by banker's
                               // rounding and prints as "12.00". Group_BV and downlinepurchase run
                               // the same query over members in member_level_details.
                               Total_Income = String.Format("{0:f}", Convert.ToDouble(dr["income"].ToString())),
                               Personal_BV = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(sum(totaldp),0) from Product_order where regno=" + mRegno + " and status<>0 and status<>2"))),
                               Personal_GBV = Currentgbv,
                               Total_BV = Totalbv,
                               Total_GBV = TotalGbv,
                               BinaryIncome = String.Format("{0:f}", Convert.ToDouble(dr["BinaryIncome"].ToString())),
                               DirectIncome = String.Format("{0:f}", Convert.ToDouble(dr["DirectIncome"].ToString())),
                               OfferIncome = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(Sum(credit),0) from member_account where regno=" + mRegno + " and etype=0 and remark='Purchasing CASHBACK' and payid=" + payout.ToString()))),

                               TotalIncome = String.Format("{0:f}", Convert.ToDouble(dr["totalincome"].ToString()) + offrincome),
                               AvailBalance = String.Format("{0:f}", getBalance(Convert.ToInt64(mRegno), 0)),
                               Group_BV = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(sum(totaldp),0) from Product_order where regno in(select distinct fromregno from member_level_details where regno=" + mRegno + ") and status<>0 and status<>2"))),

                               Directmem = objDut.GetScalar("select count(*) from member_master where introregno=" + mRegno).ToString(),
                               downline = objDut.GetScalar("select sum(isnull(tlcount,0)) from member_level where Regno=" + mRegno).ToString(),
                               downlinepurchase = String.Format("{0:f}", Convert.ToDouble(objDut.GetScalar("select isnull(sum(totaldp),0) from Product_order where regno in(select distinct fromregno from member_level_details where regno=" + mRegno + ")and status<>0 and status<>2"))),
                               ReadingPoint = String.Format("{0:f}", Convert.ToInt32(objDut.GetScalar("Select isnull(sum(tramount),0) from member_account where regNo='" + mRegno + "' and trstatus=1 and etype=0 and payid='" + payout.ToString() + "' "))),
                               directorgroupprodit = DrGroupProfit,
                               Travelfund = trfund,
                               carfund = carfunds,
                               performancebonus = perfund,
                               housefund = hfund,
                               directorbonus = wallet,
                               Total_Point = String.Format("{0:f}", Convert.ToDouble(dr["levelincome"].ToString()))
                           });

                // The query is deferred, so all per-row queries inside the projection run here.
                return MSR.ToList();
            }
            else
                return null;

           
        }

        public static decimal getBalance(long reg, int etype)
        {
            // Reads the connection string named "ConnectionStrings" from the application
            // configuration on every call.
            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionStrings"].ToString());

            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "SP_GetCurrentBallance";
            cmd.Connection = cn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@RegNo", reg);
            cmd.Parameters.AddWithValue("@etype", etype);
            SqlParameter prmReply = new SqlParameter("@Balance", SqlDbType.Money);
            prmReply.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(prmReply);
            // The connection is opened outside the try block, so if opening fails there is nothing
            // for the finally block to close.
            cn.Open();
            try
            {
                // Output parameters are filled only after the reader is closed, so Close must come
                // before prmReply.Value is read. No rows from the reader are used.
                SqlDataReader dr = cmd.ExecuteReader();
                dr.Close();

                // A NULL balance comes back as DBNull, whose ToString() is "", and
                // Convert.ToDecimal("") throws FormatException.
                decimal s = Convert.ToDecimal(prmReply.Value.ToString());

                return s;
            }
            finally
            {
                // Runs even when the conversion throws, so the connection is not left open.
                cn.Close();
            }
        }

        /// <summary>
        /// Lists the members this member sponsored directly, meaning the rows whose Introregno
        /// equals the given regno.
        /// </summary>
        public List<sponsorlist> Getsponsorlist(string mregno)
        {
            // S is the sponsor's own member_master row and L supplies each recruit's login id.
            // Many columns are selected, but only name, login id, mobile, regdate and otp are
            // mapped.
            DataTable d = objDut.GetDataTable("select distinct M.regNo,s.otp, M.Randomid,L.LoginId,(M.fname ) as name,M.introSide, M.ParentSideB,M.mobile,M.regdate, S.randomid as sMemcode, M.RegPayNo, M.ConfPayNo from member_master M,   Member_Master S,member_login L where M.regno=L.regno  and S.RegNo=M.IntroRegNo and M.Introregno=" + Convert.ToInt64(mregno) + " ");
            if (d.Rows.Count > 0)
            {
                var MSR = (from dr in d.AsEnumerable()
                           select new sponsorlist()
                           {
                               // regdate is turned into text, parsed back with the current
                               // culture, and then reformatted as dd/MM/yyyy, for example
                               // "05/03/2021".
                               Username = dr["name"].ToString(),
                               Loginid = dr["LoginId"].ToString(),
                               Mobile = dr["mobile"].ToString(),
                               Regdate = Convert.ToDateTime(dr["regdate"].ToString()).ToString("dd/MM/yyyy"),
                               Otp = dr["otp"].ToString()
                           });

                return MSR.ToList();
            }
            else
                return null;
        }



        /// <summary>
        /// Returns count and income for levels 1 to 10 in ascending order.
        /// </summary>
        public List<levelincome> getlevelincome(string mRegno)
        {
            // Here the regno is compared as a quoted literal and only escaped, not converted to
            // Int64.
            DataTable d = objDut.GetDataTable("Select Levels,tlcount,tlincome from member_Level where levels<=10 and regno='" + EscapeSqlLiteral(mRegno) + "'  order by levels");
            if (d.Rows.Count > 0)
            {

                var MSR = (from dr in d.AsEnumerable()
                           select new levelincome()
                           {
                               LevelNumber = dr["Levels"].ToString(),
                               Tlcount = dr["tlcount"].ToString(),
                               Income = String.Format("{0:F}", Convert.ToDouble(dr["tlincome"]))
                           });

                return MSR.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists the members who generated income for mregno at level lvlid, with the amount each
        /// one contributed.
        /// </summary>
        public List<levelincomedetails> getlevelincomedetails(string lvlid, string mregno)
        {
            // Both ids are normalised through Int64, so they enter the SQL as plain digits or the
            // method throws first.
            mregno = Convert.ToInt64(mregno).ToString();
            lvlid = Convert.ToInt64(lvlid).ToString();
            // MSP and MP both join on MM.introregno, so spid and pid always name the same sponsor.
            // The "*" expands MM's columns first, so the first column named loginid is the listed
            // member's own.
            DataTable d = objDut.GetDataTable("Select mm.regno as childregno,*, (MM.fname +' '+ MM.lname) as memname ,MSP.loginid as spid,MP.loginid as pid From Member_master MM ,member_master MSP,member_master MP where MM.introregno=MSP.regno and MM.introregno=MP.regno and MM.regno in(Select distinct fromregNo from [member_level_details] where regno=" + mregno + " and ldid=" + lvlid + ")  order by MM.regno ");
            if (d.Rows.Count > 0)
            {

                var MSR = (from dr in d.AsEnumerable()
                           select new levelincomedetails()
                           {
                               // Each row runs one more query that sums lincome from that child to
                               // mregno at this level. The sum is formatted with two decimals.
                               Username = dr["memname"].ToString(),
                               Loginid = dr["loginid"].ToString(),
                               Sponsorid = dr["spid"].ToString(),
                               Income = String.Format("{0:F}", Convert.ToDouble(objDut.GetScalar("select isnull(sum(lincome),0) from member_level_details where fromregno=" + dr["childregno"].ToString() + " and regno=" + mregno + " and ldid=" + lvlid).ToString()))
                           });

                return MSR.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Gathers left and right side counts and volumes for one member's tree. Each figure comes
        /// from its own scalar query.
        /// </summary>
        public List<_MemberDetails> getMDetails(string mRegno)
        {
            // Child counts add the confirmed (conf) and gray counts for each side. The upgraded
            // figures below use only the conf columns, and the unpaid figures use only the gray
            // columns.
            string Leftvalue = objDut.GetScalar("select (isnull(conflside,0)+isnull(lgray,0)) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string Rightvalue = objDut.GetScalar("select (isnull(confrside,0)+isnull(Rgray,0)) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string TotalLeftRightChild = objDut.GetScalar("select ((isnull(conflside,0)+isnull(lgray,0))+(isnull(confrside,0)+isnull(Rgray,0))) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string TotalUpgradedLeft = objDut.GetScalar("select isnull(conflside,0) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string TotalUpgradedRight = objDut.GetScalar("select isnull(confRside,0) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string TotalLrftRightUpgradedID = objDut.GetScalar("select (isnull(conflside,0)+isnull(confRside,0)) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string LeftTotalUnpaid = objDut.GetScalar("select isnull(sum(Lgray),0) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string RightTotalUnpaid = objDut.GetScalar("select isnull(sum(Rgray),0) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            string LeftRightTotalUnpaidID = objDut.GetScalar("select (isnull(sum(Lgray),0)+isnull(sum(Rgray),0)) from member_performance where regno=" + Convert.ToInt64(mRegno)).ToString();
            // Direct recruits are split by the introside letter 'L' or 'R'. Other values count
            // only toward TotalDirect.
            string TotalLeftDirect = objDut.GetScalar("SELECT Count(*) FROM member_master WHERE introside = 'L'  AND introregno = " + Convert.ToInt64(mRegno)).ToString();
            string TotalRightDirect = objDut.GetScalar("SELECT Count(*) FROM member_master WHERE introside = 'R'  AND introregno = " + Convert.ToInt64(mRegno)).ToString();
            string TotalDirect = objDut.GetScalar("SELECT Count(*) FROM member_master WHERE introregno = " + Convert.ToInt64(mRegno)).ToString();
            // The count is taken over the join with recharge_transaction, so a recruit with two
            // rows having rkpv > 0 is counted twice.
            string TotalLeftDirectPaid = objDut.GetScalar("SELECT Count(*) FROM   member_master M,recharge_transaction r WHERE  m.regno = r.regno and M.introside = 'L' AND (r.rkpv > 0) AND M.introregno = " + Convert.ToInt64(mRegno)).ToString();
            string TotalRightDirectPaid = objDut.GetScalar("SELECT Count(*) FROM   member_master M,recharge_transaction r WHERE  m.regno = r.regno and M.introside = 'R' AND (r.rkpv > 0) AND M.introregno = " + Convert.ToInt64(mRegno)).ToString();
            string TotalDirectPaid = objDut.GetScalar("SELECT Count(*) FROM   member_master M,recharge_transaction r WHERE  m.regno = r.regno AND (r.rkpv > 0) AND M.introregno = " + Convert.ToInt64(mRegno)).ToString();
            // Matches members whose spillgencode contains "/regno/" in treecode 1 and who sit on
            // parent side L. "{0:#}" rounds to a whole number and turns a zero sum into an empty
            // string rather than "0".
            string TotalLeftBV = String.Format("{0:#}", Convert.ToDecimal(objDut.GetScalar("select isnull(sum(po.totalbv),0) From member_master M1,product_order po where po.regno=m1.regno and m1.regno in(select regno from member_spillgen where spillgencode like '%/" + EscapeSqlLiteral(mRegno) + "/%' and treecode=1) and po.totalbv>0 and M1.parentsideb='L' ")));
            string TotalRightBV = String.Format("{0:#}", Convert.ToDecimal(objDut.GetScalar("select isnull(sum(po.totalbv),0) From member_master M1,product_order po where po.regno=m1.regno and m1.regno in(select regno from member_spillgen where spillgencode like '%/" + EscapeSqlLiteral(mRegno) + "/%' and treecode=1) and po.totalbv>0 and M1.parentsideb='R' ")));

            // Only GPV is taken from this row. If there is no performance row, the method returns
            // null even though the counts above were computed.
            DataTable d = objDut.GetDataTable("Select isnull(GPV,0) as GPV From Member_Performance where regno=" + Convert.ToInt64(mRegno.ToString()));
            if (d.Rows.Count > 0)
            {
                var MSR = (from dr in d.AsEnumerable()
                           select new _MemberDetails()
                           {
                               LeftChild = Leftvalue,
                               RightChild = Rightvalue,
                               TotalUpgradedLeft = TotalUpgradedLeft,
                               TotalUpgradedRight = TotalUpgradedRight,

                               LeftTotalUnpaid = LeftTotalUnpaid,
                               RightTotalUnpaid = RightTotalUnpaid,
                               TotalLeftDirect = TotalLeftDirect,
                               TotalRightDirect = TotalRightDirect,
                               TotalLeftDirectPaid = TotalLeftDirectPaid,
                               TotalRightDirectPaid = TotalRightDirectPaid,
                               TotalLeftBV = TotalLeftBV,
                               TotalRightBV = TotalRightBV,
                               GroupBusiness = dr["GPV"].ToString(),

                               TotalLeftRightChild = TotalLeftRightChild,
                               TotalLrftRightUpgradedID = TotalLrftRightUpgradedID,
                               LeftRightTotalUnpaidID = LeftRightTotalUnpaidID,
                               TotalDirect = TotalDirect,
                               TotalDirectPaid = TotalDirectPaid
                           });

                return MSR.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Returns a message string instead of throwing for a wrong old password or a failed
        /// update.
        /// </summary>
        public string ChangePass(string mRegno, string oldloginpass, string newloginpass)
        {
            string msg = "";
            int cnt = 0;
            // A count of zero means regno and old password did not match, and the update below is
            // skipped.
            cnt = objDut.Getloginpassword(mRegno, oldloginpass);
            if (cnt == 0)
            {
                msg = "Invalid Old Password";
            }
            else
            {
                // Only a password verified just above is replaced. A positive affected-row count
                // is reported as success.
                int a = objDut.ExecuteSql("update member_login set password='" + EscapeSqlLiteral(newloginpass) + "' where regno=" + Convert.ToInt64(mRegno.ToString()));
                if (a > 0)
                {
                    msg = "Password Updated";
                }
                else
                {
                    msg = "Some Error";
                }
            }
            return msg;
        }

        /// <summary>
        /// Records an e-pin purchase request and returns either a confirmation text with the
        /// request number or an exception message.
        /// </summary>
        public string EpinRequest(string mRegno, string Kid, string Qnty, string ReqDate, string BankName, string Comment, string Amount, string PaymentMode)
        {
            String msg = "";
            // Every failure, including bad numbers or dates in the inputs, is caught and returned
            // as e.Message, so callers must tell success apart by the message text.
            try
            {
                string spEpinRequest = "SP_RequestEpin";
                SqlParameter[] pEpinRequest = new SqlParameter[10];
                pEpinRequest[0] = new SqlParameter("@RefRegNo", SqlDbType.VarChar, 50);
                // The regno is converted to Int64, so non-numeric text throws and is reported
                // through the catch.
                pEpinRequest[0].Value = Convert.ToInt64(mRegno.ToString());
                pEpinRequest[1] = new SqlParameter("@paymode", SqlDbType.VarChar, 50);
                pEpinRequest[1].Value = PaymentMode;
                pEpinRequest[2] = new SqlParameter("@paydate", SqlDbType.DateTime, 8);
                // ReqDate is passed as a string to a DateTime parameter and is converted at
                // execution with the server process's culture.
                pEpinRequest[2].Value = ReqDate;
                pEpinRequest[3] = new SqlParameter("@refNo", SqlDbType.Decimal, 8);
                pEpinRequest[3].Value = 12345;
                pEpinRequest[4] = new SqlParameter("@bankName", SqlDbType.VarChar, 50);
                pEpinRequest[4].Value = BankName.ToString();
                pEpinRequest[5] = new SqlParameter("@comment", SqlDbType.VarChar, 450);
                pEpinRequest[5].Value = Comment.ToString();
                pEpinRequest[6] = new SqlParameter("@kid", SqlDbType.Int, 4);
                pEpinRequest[6].Value = Kid.ToString();
                pEpinRequest[7] = new SqlParameter("@SEQty", SqlDbType.Int, 4);
                pEpinRequest[7].Value = Qnty;
                pEpinRequest[8] = new SqlParameter("@amount", SqlDbType.Decimal, 8);
                // The amount sent is the unit price times the quantity, for example 500 × 3 =
                // 1500.
                decimal totalAmount = Convert.ToDecimal(Amount) * Convert.ToDecimal(Qnty);
                pEpinRequest[8].Value = totalAmount;
                pEpinRequest[9] = new SqlParameter("@intResult", SqlDbType.Int);
                pEpinRequest[9].Direction = ParameterDirection.Output;
                // The procedure's return value is used as the reqid for looking up the request's
                // tno.
                int a = objDut.ExecuteSqlSP(pEpinRequest, spEpinRequest);
                msg = "Epin Requested Successfully ";
                msg = msg + "And your Request No is " + objDut.GetScalar("Select tno from epin_request where reqid=" + a).ToString();
                msg = msg + "Please quote this no in your future communication.";
            }
            catch (Exception e)
            {
                msg = e.Message;
            }
            return msg;
        }

        /// <summary>
        /// Lists active kits that have onlyadmin set to 1, for selection lists.
        /// </summary>
        public List<_Kit> getKitdetails()
        {
            // The computed kitcode column, for example "K1 1000.00", comes before the kit_master
            // columns from "*", so dr["kitCode"] reads the combined text and not the raw code.
            DataTable d = objDut.GetDataTable("Select (kitcode+' '+cast(kitprice as varchar(50))) as kitcode,* From Kit_master where kitActive=1  and onlyadmin=1");
            if (d.Rows.Count > 0)
            {
                var MSR = (from dr in d.AsEnumerable()
                           select new _Kit()
                           {
                               kitCode = dr["kitCode"].ToString(),
                               kid = Convert.ToInt32(dr["kid"].ToString())
                           });

                return MSR.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the price of one active kit formatted with two decimals. An inactive or unknown
        /// kid gives null.
        /// </summary>
        public List<_KitAmount> getKitKitAmount(string KitID)
        {
            DataTable d = objDut.GetDataTable("select kitprice from kit_master where kid=" + Convert.ToInt64(KitID) + " and kitActive=1");
            if (d.Rows.Count > 0)
            {

                var MSR = (from dr in d.AsEnumerable()
                           select new _KitAmount()
                           {
                               kitPrice = String.Format("{0:f}", Convert.ToDouble(dr["kitprice"].ToString())),
                           });

                return MSR.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists payout cycles with the newest first, and always returns at least one entry.
        /// </summary>
        public List<_getPayno> getPayno()
        {
            DataTable d = new DataTable();
            int cnt = Convert.ToInt32(objDut.GetScalar("select count(*) from Payout").ToString());
            if (cnt > 0)
            {
                d = objDut.GetDataTable("select * from Payout order by Payid DESC");
            }
            else
            {
                // With no payouts yet, a single row is synthesised with payid 1 and "-" dates, so
                // the caller's list is never empty.
                d.Columns.AddRange(new DataColumn[] {
                     new DataColumn("payid"), new DataColumn("paydate"),
                         new DataColumn("payFrom"), new DataColumn("payto")
                     });
                d.Rows.Add(1, "-", "1", "-");
            }
            if (d.Rows.Count > 0)
            {

                var MSR = (from dr in d.AsEnumerable()
                           select new _getPayno()
                           {
                               // paydate joins three columns with "/", so the synthesised row
                               // shows as "-/1/-".
                               payid = dr["payid"].ToString(),
                               paydate = dr["paydate"].ToString() + "/" + dr["payFrom"].ToString() + "/" + dr["payto"].ToString(),
                           });

                return MSR.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Doubles each single quote so that a value can sit inside a quoted T-SQL literal, for
        /// example O'Brien becomes O''Brien. A null value is returned as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
