/*
 * Serves member-facing reads and order checkout. Each read method runs one SQL query, maps every
 * DataTable row into a transfer object that mostly holds display-formatted strings, and returns
 * null instead of an empty list when no row matches. The fields con, cmd, Trans, OrderNo,
 * paymode_Con, sdr, res and strResult are class fields, so the methods that use them share that
 * state. pRoductdetails calls bindSize once per result row. InsertProductdetails writes an order
 * header, then one detail row per item, then a status update for online payment, all in one
 * transaction on con; after committing it adjusts the order's totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.ServiceModel.Activation;

namespace Api
{
    public partial class MemberService : IMemberService
    {
        #region branch details
        public List<_branch> getbranchdetails(string sid, string ctid)
        {
            // Both ids go through Convert.ToInt32 before being joined into the SQL text, so
            // non-numeric input throws FormatException before any query runs. For example, sid "7"
            // and ctid "12" produce stateid=7 and cityid=12.
            String query = "select branchcode,branchname,branchaddress,mobile from branch_master where stateid=" + Convert.ToInt32(sid).ToString() + " and cityid=" + Convert.ToInt32(ctid).ToString() + " order by brid";
            DataTable dt = objDut.GetDataTable(query);

            if (dt.Rows.Count > 0)
            {
                var objbranch = dt.AsEnumerable()
                     .Select(dr => new _branch
                     {
                         brcode = dr["branchcode"].ToString(),
                         brname = dr["branchname"].ToString(),
                         braddress = dr["branchaddress"].ToString(),
                         mobileNo = dr["mobile"].ToString()
                     });
                return objbranch.ToList();
            }
            else
                return null;
        }
        #endregion
        #region eventdetails
        public List<_eventdetails> geteventdetails()
        {
            // The comma joins with state and city act as inner joins, so an event whose state or
            // city id has no match is left out. The latest event date comes first.
            DataTable ds = objDut.GetDataTable("select e.eventdate,e.eventvenue,e.eventname,e.eventdesc,e.eventtime,s.statename,c.cityname from event e,state s,city c where e.eventstate=s.sid and e.eventcity=c.ctid and activeflag=1 order by eventdate desc");

            if (ds.Rows.Count > 0)
            {
                // The date column is turned into text and parsed back with Convert.ToDateTime,
                // which uses the current culture, then shown as dd/MM/yyyy.
                var eventdetails = ds.AsEnumerable().Select(dr => new _eventdetails
                {
                    ieventdate = Convert.ToDateTime(dr["eventdate"].ToString()).ToString("dd/MM/yyyy"),
                    Ieventvenue = dr["eventvenue"].ToString(),
                    Ieventname = dr["eventname"].ToString(),
                    Ieventdesc = dr["eventdesc"].ToString(),
                    Ieventtime = dr["eventtime"].ToString(),
                    Istatename = dr["statename"].ToString(),
                    Icityname = dr["cityname"].ToString(),
                });
                return eventdetails.ToList();
            }
            else
                return null;
        }
        #endregion
        #region meetingdetails
        public List<_meetingDetails> getmeetingdetails()
        {
            // Same shape as geteventdetails but for the meeting table: rows with no matching state
            // or city are dropped, and the latest meeting date is listed first.
            DataTable ds = objDut.GetDataTable("select e.meetingdate,e.meetingvenue,e.meetingname,e.meetingdesc,e.meetingtime,s.statename,c.cityname from meeting e,state s,city c where e.meetingstate=s.sid and e.meetingcity=c.ctid and activeflag=1 order by meetingdate desc");

            if (ds.Rows.Count > 0)
            {
                var meetingdetails = ds.AsEnumerable().Select(dr => new _meetingDetails
                {
                    meetingdate = Convert.ToDateTime(dr["meetingdate"].ToString()).ToString("dd/MM/yyyy"),
                    meetingvenue = dr["meetingvenue"].ToString(),
                    meetingname = dr["meetingname"].ToString(),
                    meetingdesc = dr["meetingdesc"].ToString(),
                    meetingtime = dr["meetingtime"].ToString(),
                    statename = dr["statename"].ToString(),
                    cityname = dr["cityname"].ToString(),
                });
                return meetingdetails.ToList();
            }
            else
                return null;
        }
        #endregion
        #region Statedetails
        public List<_State> getStatedetails()
        {
            // Only active states are returned, ordered by id. sid is parsed back to an int from
            // the row's text.
            DataTable dt = objDut.GetDataTable("select sid,statename from state where sactive=1 order by sid");

            if (dt.Rows.Count > 0)
            {
                var contracts = dt.AsEnumerable()
                 .Select(dr => new _State
                 {
                     sname = dr["statename"].ToString(),
                     sid = Convert.ToInt32(dr["sid"].ToString())
                 });
                return contracts.ToList();
            }
            else
                return null;
        }
        #endregion
        #region citydetails
        public List<_City> getCitydetails(int sid)
        {
            // sid is an int, so the concatenated text can only be a number. Only the active cities
            // of that state are listed.
            DataTable dt = objDut.GetDataTable("select ctid,cityname from city where sid=" + sid + " and active=1 order by ctid");

            if (dt.Rows.Count > 0)
            {
                var contracts = dt.AsEnumerable()
                 .Select(dr => new _City
                 {
                     cityname = dr["cityname"].ToString(),
                     ctid = Convert.ToInt32(dr["ctid"].ToString())
                 });
                return contracts.ToList();
            }
            else
                return null;
        }
        #endregion
        #region newsdetails
        public List<_newsdetails> getnewsdetails()
        {
            // News rows are ordered by newsid descending, not by date, so the most recently
            // inserted item comes first.
            DataTable ds = objDut.GetDataTable("select newsdate,news from eventnews where activeflag=1 order by newsid desc");

            if (ds.Rows.Count > 0)
            {
                var newsdetails = ds.AsEnumerable().Select(dr => new _newsdetails
                {
                    newsdate = Convert.ToDateTime(dr["newsdate"].ToString()).ToString("dd/MM/yyyy"),
                    news = dr["news"].ToString(),
                });
                return newsdetails.ToList();
            }
            else
                return null;
        }
        #endregion
        #region Product
        public List<_Pdetails> pRoductdetails(int pId)
        {
            // Every image row of the product is joined, not only the default one, so a product
            // with three images returns three rows that differ only in zoomimagepath. A missing
            // image or stock row falls back to the placeholder URL and zero stock. A missing brand
            // gives an empty brand name.
            DataTable dt = objDut.GetDataTable("select pm.pProductOverview,pm.pSpecification,pm.pdesc,pm.pbv,pm.pcode,pm.pname,pb.pbname,pm.pprice,pm.pMrp,isnull(sm.availablequantity,0) as availablequantity,isnull(pmi.zoomimagepath,'https://shop.example/images/no_img.png')as zoomimagepath from pm_product_master pm left join stock_master sm on pm.pid=sm.pid left join pm_product_image pmi on pm.pid=pmi.pid left join pm_Product_BrandMaster pb on pm.pbid=pb.pbid where pm.pid=" + pId.ToString());

            if (dt.Rows.Count > 0)
            {
                // The Select is lazy: it runs when ToList is called below, and bindSize issues its
                // own query once for each row.
                var contracts = dt.AsEnumerable()
                .Select(dr => new _Pdetails
                {
                    pCode = dr["pcode"].ToString(),
                    pName = dr["pname"].ToString(),
                    pMrp = string.Format("{0:f}", Convert.ToDouble(dr["pMrp"].ToString())),
                    pPrice = string.Format("{0:f}", Convert.ToDouble(dr["pprice"].ToString())),
                    brandName = dr["pbname"].ToString(),
                    pPv = string.Format("{0:f}", Convert.ToDouble(dr["pbv"].ToString())),
                    aboutproduct = dr["pProductOverview"].ToString(),
                    specification = dr["pSpecification"].ToString(),
                    desc = dr["pdesc"].ToString(),
                    pStock = dr["availablequantity"].ToString(),
                    pImgUrl = dr["zoomimagepath"].ToString(),
                    size = bindSize(pId.ToString())
                });

                return contracts.ToList();
            }
            else
                return null;

        }
        /// <summary>
        /// Turns a product's size columns into display labels. The first five columns act as flags
        /// that add a fixed label, while Size_1 to Size_7 add their own stored text. Each test
        /// compares text against "0", so any other value, including the empty text of a NULL
        /// column, counts as present. Example: size_s=1, size_m=0, Size_1="32" and every other
        /// column "0" give ["S", "32"].
        /// </summary>
        List<string> bindSize(string pid)
        {
            List<string> size = new List<string>();

            DataTable dt = objDut.GetDataTable("select size_s,size_m,size_l,size_xl,size_xxl,Size_1,Size_2 ,Size_3,Size_4 ,Size_5 ,Size_6 ,Size_7 from pm_product_master where pid=" + pid);

            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["size_s"].ToString() != "0")
                {
                    size.Add("S");
                }
                if (dt.Rows[0]["size_m"].ToString() != "0")
                {
                    size.Add("M");
                }
                if (dt.Rows[0]["size_l"].ToString() != "0")
                {
                    size.Add("L");
                }
                if (dt.Rows[0]["size_xl"].ToString() != "0")
                {
                    size.Add("XL");
                }
                if (dt.Rows[0]["size_xxl"].ToString() != "0")
                {
                    size.Add("XXL");
                }
                if (dt.Rows[0]["Size_1"].ToString() != "0")
                {
                    size.Add(dt.Rows[0]["Size_1"].ToString());
                }
                if (dt.Rows[0]["Size_2"].ToString() != "0")
                {
                    size.Add(dt.Rows[0]["Size_2"].ToString());
                }
                if (dt.Rows[0]["Size_3"].ToString() != "0")
                {
                    size.Add(dt.Rows[0]["Size_3"].ToString());
                }
                if (dt.Rows[0]["Size_4"].ToString() != "0")
                {
                    size.Add(dt.Rows[0]["Size_4"].ToString());
                }
                if (dt.Rows[0]["Size_5"].ToString() != "0")
                {
                    size.Add(dt.Rows[0]["Size_5"].ToString());
                }
                if (dt.Rows[0]["Size_6"].ToString() != "0")
                {
                    size.Add(dt.Rows[0]["Size_6"].ToString());
                }
                if (dt.Rows[0]["Size_7"].ToString() != "0")
                {
                    size.Add(dt.Rows[0]["Size_7"].ToString());
                }
                // A product row where every column is "0" still gets the single entry "N/A", the
                // same result as a missing product below.
                if (size.Count == 0)
                {
                    size.Add("N/A");
                }
            }
            else
            {
                size.Add("N/A");
            }
            return size;
        }
        #endregion
        #region Ecash and ewallet
        public decimal GetBalance(string mRegno, int etype)
        {
            cmd = new SqlCommand();
            cmd.CommandText = "sp_GetCurrentBallance";
            cmd.Connection = con;
            cmd.CommandType = CommandType.StoredProcedure;
            // Convert.ToInt64 throws on a non-numeric registration number before the connection is
            // opened.
            cmd.Parameters.AddWithValue("@RegNo", Convert.ToInt64(mRegno));
            cmd.Parameters.AddWithValue("@etype", etype);
            SqlParameter value = new SqlParameter("@Balance", SqlDbType.Money);
            value.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(value);
            // The connection is opened outside the try, so if Open throws, the finally block is
            // not reached.
            con.Open();
            try
            {
                // Output parameters are filled only after the reader is closed, so the reader is
                // closed before value.Value is read.
                SqlDataReader sdr = cmd.ExecuteReader();
                sdr.Close();
                // Truncates toward zero to two decimals instead of rounding: 123.4567 × 100 =
                // 12345.67, truncated to 12345, then divided by 100 gives 123.45.
                decimal res = decimal.Truncate(Convert.ToDecimal(value.Value.ToString()) * 100) / 100;
                return res;
            }
            finally
            {
                con.Close();
            }
        }
        #endregion
        #region ACCOUNT STATEMENT
        public List<_accstatement> getaccStatement(string mRegno)
        {
            // A null transaction date is replaced by a fixed default date before parsing. Entries
            // come newest first by acid, and only rows with trstatus 1 are included.
            DataTable dt = objDut.GetDataTable("select payid,isnull(trdate,'01/01/2017')as trdate,credit,debit,remark,trcode from Member_account where trstatus=1 and regno = " + Convert.ToInt64(mRegno.ToString()).ToString() + " order by acid desc");

            if (dt.Rows.Count > 0)
            {
                // Credit and debit use the same two-decimal truncation as GetBalance before {0:f}
                // formatting, so 10.999 shows as "10.99".
                var contracts = dt.AsEnumerable()
                .Select(dr => new _accstatement
                {
                    payid = dr["payid"].ToString(),
                    TrDate = Convert.ToDateTime(dr["trdate"].ToString()).ToString("dd/MM/yyyy hh:mm:ss tt"),
                    credit = string.Format("{0:f}", decimal.Truncate(Convert.ToDecimal(dr["credit"].ToString()) * 100) / 100),
                    debit = string.Format("{0:f}", decimal.Truncate(Convert.ToDecimal(dr["debit"].ToString()) * 100) / 100),
                    remark = dr["remark"].ToString(),
                    trCode = dr["trCode"].ToString(),
                });
                return contracts.ToList();
            }
            else
                return null;

        }
        #endregion
        #region courier
        public List<_courier> getcourier()
        {
            // Lists only active couriers, ordered by cmid.
            DataTable dt = objDut.GetDataTable("select cmid,cmname from Courier_Master where cmactive=1 order by cmid");

            if (dt.Rows.Count > 0)
            {
                var contracts = dt.AsEnumerable()
                 .Select(dr => new _courier
                 {
                     cmid = dr["cmid"].ToString(),
                     cmname = dr["cmname"].ToString()
                 });
                return contracts.ToList();
            }
            else
                return null;
        }
        #endregion
        #region InsertProduct
        /// <summary>
        /// Places an order from a checkout, where insertorder is a JSON array of items with pId and
        /// qty. It returns the new order id as text on success, a message when an Ewallet balance
        /// is too low, or the exception message when anything throws. Other failure paths return
        /// whatever the strResult field currently holds.
        /// </summary>
        public string InsertProductdetails(string mRegno, string paymode, string taxamt, string shipingcharge, string shipAddid, string subTotalamount, string Totalamount, string insertorder)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlCommand cmd_det = new SqlCommand();
                SqlCommand CMD2 = new SqlCommand();
                con.Open();
                // All order writes go through Trans so they commit or roll back together. The
                // updlock and holdlock hints keep the last order row locked until the transaction
                // ends, so a concurrent checkout running the same query waits instead of reading
                // the same number.
                Trans = con.BeginTransaction();
                //*********** Creating Order Number**********
                OrderNo = Convert.ToInt64(new SqlCommand("Select top 1 isnull(orderNo,0) from Product_Order with (updlock, holdlock) order by mpoid desc", con, Trans).ExecuteScalar());
                // If there is no previous order, or its orderNo is null, numbering starts from
                // 1000, so the first order gets 1001. Otherwise the latest number is incremented,
                // e.g. 1057 becomes 1058.
                if (OrderNo == 0)
                {
                    OrderNo = 1000;
                }
                OrderNo = OrderNo + 1;


                //*********** Creating Order Number Ends Here**********
                cmd.CommandText = "sp_insertorder";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = con;

                cmd.Transaction = Trans;
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@regno", mRegno);
                cmd.Parameters.AddWithValue("@OrderNo", OrderNo.ToString());
                // The order date is UTC shifted by a fixed 330 minutes, while the payment date
                // parameters below use the server's local DateTime.Now.
                cmd.Parameters.AddWithValue("@OrderDate", DateTime.UtcNow.AddMinutes(330));
                cmd.Parameters.AddWithValue("@TotalAmount", Convert.ToDouble(Totalamount));
                cmd.Parameters.AddWithValue("@voucheramount", Convert.ToDouble(0));
                cmd.Parameters.AddWithValue("@taxRate", Convert.ToDecimal(0));
                cmd.Parameters.AddWithValue("@taxAmt", Convert.ToDouble(taxamt));
                cmd.Parameters.AddWithValue("@shipCharge", Convert.ToDouble(shipingcharge));
                cmd.Parameters.AddWithValue("@Discount", Convert.ToDouble(0));
                cmd.Parameters.AddWithValue("@TotalDP", Convert.ToDouble(subTotalamount));
                cmd.Parameters.AddWithValue("@OrderType", 0);
                cmd.Parameters.AddWithValue("@doid", Convert.ToInt32(0));
                cmd.Parameters.AddWithValue("@Fcode", Convert.ToInt64(0));
                cmd.Parameters.AddWithValue("@nameofservice", "none");
                cmd.Parameters.AddWithValue("@DeliveryTime", "none");
                cmd.Parameters.AddWithValue("@dmid", Convert.ToInt32(0));
                cmd.Parameters.AddWithValue("@totalbv", Convert.ToDecimal(0));
                cmd.Parameters.AddWithValue("@Couriername", "Self Delivery");
                cmd.Parameters.AddWithValue("@paymentmode", paymode);
                // The three payment branches set nearly the same parameters. Only Online adds
                // @stype and passes @verify as text, and the last branch omits @refno. Only Online
                // sets paymode_Con to 1, which later triggers sp_UpdateOrder.
                if (paymode.ToString() == "Ewallet")
                {
                    double wtotalCredit = Convert.ToDouble(objDut.GetScalar("SELECT  isnull(Sum(credit),0) FROM   member_account WHERE  regno =" + Convert.ToInt64(mRegno).ToString() + " AND etype = 0 ").ToString());
                    double wtotalDebit = Convert.ToDouble(objDut.GetScalar("SELECT  isnull(Sum(debit),0) FROM   member_account WHERE  regno = " + Convert.ToInt64(mRegno).ToString() + " AND etype = 0 ").ToString());
                    // The wallet balance is total credit minus total debit over etype 0 entries.
                    // For example, credits of 5000 and debits of 4200 leave 800, so a 900 order is
                    // refused.
                    double Wbalance = wtotalCredit - wtotalDebit;

                    if (Wbalance < Convert.ToDouble(Totalamount))
                    {
                        // This return happens after the transaction has begun but before any
                        // write, so nothing is committed; the finally block closes the connection.
                        return "Insufficient Balance in your Ewallet";
                    }
                    cmd.Parameters.AddWithValue("@paymentdate", DateTime.Now);
                    cmd.Parameters.AddWithValue("@refno", "");
                    cmd.Parameters.AddWithValue("@verifycode", "N/A");
                    cmd.Parameters.AddWithValue("@verify", 0);
                    cmd.Parameters.AddWithValue("@bankname", "");
                    cmd.Parameters.AddWithValue("@Status", 0);
                    cmd.Parameters.AddWithValue("@brid", Convert.ToInt64(0));
                    cmd.Parameters.AddWithValue("@pcode", "0");
                    cmd.Parameters.AddWithValue("@bcode", 0);
                    cmd.Parameters.AddWithValue("@comamount", Convert.ToDecimal(Totalamount));
                    cmd.Parameters.AddWithValue("@etype", 0);
                    cmd.Parameters.AddWithValue("@chk", Convert.ToDouble(0));
                    cmd.Parameters.AddWithValue("@reshipaddid", Convert.ToInt32(shipAddid));
                    paymode_Con = 0;
                }
                else if (paymode.ToString() == "Online")
                {
                    cmd.Parameters.AddWithValue("@paymentdate", DateTime.Now);
                    cmd.Parameters.AddWithValue("@refno", "");
                    cmd.Parameters.AddWithValue("@verifycode", "");
                    cmd.Parameters.AddWithValue("@verify", "0");
                    cmd.Parameters.AddWithValue("@bankname", "");
                    cmd.Parameters.AddWithValue("@Status", 0);
                    cmd.Parameters.AddWithValue("@brid", Convert.ToInt64(0));
                    cmd.Parameters.AddWithValue("@pcode", "0");
                    cmd.Parameters.AddWithValue("@bcode", 0);
                    cmd.Parameters.AddWithValue("@comamount", Convert.ToDecimal(Totalamount));
                    cmd.Parameters.AddWithValue("@etype", 0);
                    cmd.Parameters.AddWithValue("@stype", 1);
                    cmd.Parameters.AddWithValue("@chk", 0);
                    cmd.Parameters.AddWithValue("@reshipaddid", Convert.ToInt32(shipAddid));
                    paymode_Con = 1;
                }
                else
                {
                    cmd.Parameters.AddWithValue("@paymentdate", DateTime.Now);
                    cmd.Parameters.AddWithValue("@verifycode", "N/A");
                    cmd.Parameters.AddWithValue("@verify", 0);
                    cmd.Parameters.AddWithValue("@bankname", "");
                    cmd.Parameters.AddWithValue("@Status", 0);
                    cmd.Parameters.AddWithValue("@brid", Convert.ToInt64(0));
                    cmd.Parameters.AddWithValue("@pcode", "0");
                    cmd.Parameters.AddWithValue("@bcode", 0);
                    cmd.Parameters.AddWithValue("@comamount", Convert.ToDecimal(Totalamount));
                    cmd.Parameters.AddWithValue("@etype", 0);
                    cmd.Parameters.AddWithValue("@chk", Convert.ToDouble(0));
                    cmd.Parameters.AddWithValue("@reshipaddid", Convert.ToInt32(shipAddid));
                    paymode_Con = 0;

                }
                cmd.Parameters.AddWithValue("@newadd", 0);
                cmd.Parameters.AddWithValue("@IP", "N/A");
                // sp_insertorder reports the new order's id through @intResult. A value of 0 or
                // less skips every detail insert and the commit.
                SqlParameter intResult = new SqlParameter("@intResult", SqlDbType.Int, 4);
                intResult.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(intResult);
                sdr = cmd.ExecuteReader();
                sdr.Close();

                int IntPoid = Convert.ToInt32(intResult.Value);
                if (IntPoid > 0)
                {
                    JavaScriptSerializer serialiser = new JavaScriptSerializer();
                    // JavaScriptSerializer maps the JSON array onto _insertProduct items;
                    // malformed JSON throws into the catch.
                    List<_insertProduct> orderArray = (List<_insertProduct>)serialiser.Deserialize(insertorder, typeof(List<_insertProduct>));
                    foreach (_insertProduct item in orderArray)
                    {
                        int pPId = item.pId;
                        // Each item's price, MRP and BV are read from pm_product_master rather
                        // than taken from the request.
                        string pPrice = objDut.GetScalar("select isnull(pprice,0) from pm_product_master where pid=" + pPId.ToString()).ToString();
                        string pQty = item.qty.ToString();
                        // Items with quantity zero are skipped entirely.
                        if (Convert.ToInt32(pQty) != 0)
                        {
                            double MRP = 0;
                            double Eac = 0;
                            double B = 0;
                            double BV = 0;

                            MRP = Convert.ToDouble(objDut.GetScalar("select isnull(pmrp,0)as pmrp from pm_product_master where pid=" + pPId.ToString()).ToString());
                            // The line total is unit price times quantity: a price of 250 and a
                            // qty of 3 give 750.
                            Eac = Convert.ToDouble(pPrice) * Convert.ToDouble(pQty);
                            B = Convert.ToDouble(objDut.GetScalar("select isnull(pbv,0) as BV from pm_product_master where pid='" + pPId + "'"));

                            BV = B * Convert.ToDouble(pQty);

                            //insert order details---------
                            cmd_det = new SqlCommand();
                            cmd_det.CommandText = "sp_insertorderdetails";
                            cmd_det.Parameters.Clear();
                            cmd_det.CommandType = CommandType.StoredProcedure;
                            cmd_det.Connection = con;
                            cmd_det.Transaction = Trans;
                            cmd_det.Parameters.AddWithValue("@POID", IntPoid);
                            cmd_det.Parameters.AddWithValue("@ProductID", Convert.ToInt64(pPId));
                            cmd_det.Parameters.AddWithValue("@MRP", MRP);
                            cmd_det.Parameters.AddWithValue("@DP", Convert.ToDouble(pPrice));
                            cmd_det.Parameters.AddWithValue("@TotalAmount", Eac);
                            cmd_det.Parameters.AddWithValue("@Quanty", Convert.ToInt32(pQty));
                            cmd_det.Parameters.AddWithValue("@repamt", 0);
                            cmd_det.Parameters.AddWithValue("@stype", 1);
                            cmd_det.Parameters.AddWithValue("@fcode", 0);
                            cmd_det.Parameters.Add("@intResult", SqlDbType.Int);
                            cmd_det.Parameters["@intResult"].Direction = ParameterDirection.Output;
                            // res holds the rows affected; 0 means the detail row was not written,
                            // so the whole order is rolled back and strResult is returned.
                            res = cmd_det.ExecuteNonQuery();

                            if (res == 0)
                            {
                                Trans.Rollback();
                                con.Close();
                                return strResult;
                            }

                        }


                    }
                    //**** update product order table after payment done----------
                    if (paymode_Con == 1)
                    {
                        // Only Online payments reach this block. sp_UpdateOrder sets status 1 on
                        // the order inside the same transaction, and a 0 result rolls everything
                        // back.
                        int IntRes = 0;
                        CMD2.CommandText = "sp_UpdateOrder";
                        CMD2.Parameters.Clear();
                        CMD2.CommandType = CommandType.StoredProcedure;
                        CMD2.Connection = con;
                        CMD2.Transaction = Trans;
                        CMD2.CommandTimeout = 200;
                        CMD2.Parameters.AddWithValue("@MPOID", Convert.ToInt64(IntPoid));
                        CMD2.Parameters.AddWithValue("@status", 1);
                        CMD2.Parameters.AddWithValue("@ADID", 0);
                        CMD2.Parameters.AddWithValue("@IPAdd", "N/A");
                        CMD2.Parameters.AddWithValue("@appComment", "Mobile_App");
                        CMD2.Parameters.AddWithValue("@callfrom", 0);
                        SqlParameter intResult2 = new SqlParameter("@intResult", SqlDbType.Int, 4);
                        intResult2.Direction = ParameterDirection.Output;
                        CMD2.Parameters.Add(intResult2);
                        sdr = CMD2.ExecuteReader();
                        sdr.Close();
                        IntRes = Convert.ToInt32(intResult2.Value);
                        if (IntRes == 0)
                        {
                            Trans.Rollback();
                            con.Close();
                            return strResult;
                        }
                    }
                    // res is the class field last set by a detail insert. Both branches commit in
                    // the same way and return the order id.
                    if (res != 0)
                    {
                        if (paymode.ToString() == "Online")
                        {
                            Trans.Commit();
                            con.Close();
                            strResult = IntPoid.ToString();
                        }
                        else
                        {
                            Trans.Commit();
                            con.Close();
                            strResult = IntPoid.ToString();
                        }
                        // This update runs after the commit and after con is closed, through
                        // objDut, so it is not part of the order transaction. It sets stype to 2
                        // and fills totalbv with the sum of bv over the order's detail rows.
                        objDut.ExecuteSql("update product_order set stype=2, totalbv = (select sum(bv) from product_order_details where mpoid=" + IntPoid.ToString() + ") where mpoid=" + IntPoid.ToString());
                    }
                    else
                    {
                        Trans.Rollback();
                        con.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                // A committed or rolled-back SqlTransaction has a null Connection, so this check
                // avoids a second rollback. The exception text becomes the return value.
                if (Trans != null && Trans.Connection != null)
                    Trans.Rollback();
                con.Close();
                strResult = ex.Message;
            }

            finally
            {
                con.Close();
            }
            return strResult;

        }
        #endregion        


        #region pay_incentive
        public List<_payoutincentive> getpayincentive(string mRegno)
        {
            // Only payout periods with positive total income are listed, newest payid first.
            DataTable dt = objDut.GetDataTable("select payid,lpv,rpv,ppv,gpv,paidpv,levelincome,BinaryIncome,spillincome,perfbonus,DirectIncome,rincome,housefund,carfund,Leadershipbonus,leadershipbonus2,totalincome,tds,handlecharge,netincome from member_payout where totalincome > 0 and regno = " + Convert.ToInt64(mRegno.ToString()).ToString() + " order by payid desc");

            if (dt.Rows.Count > 0)
            {
                // Several columns are renamed on the way out: spillincome becomes
                // FranchiseRefIncome, rIncome becomes ActiveBonusPoint and leadershipbonus2
                // becomes OverridingBonus. Every amount is formatted with two decimals.
                var contracts = dt.AsEnumerable()
                .Select(dr => new _payoutincentive
                {
                    payid = dr["payid"].ToString(),
                    lpv = string.Format("{0:f}", Convert.ToDouble(dr["lpv"].ToString())),
                    ppv = string.Format("{0:f}", Convert.ToDouble(dr["ppv"].ToString())),
                    gpv = string.Format("{0:f}", Convert.ToDouble(dr["gpv"].ToString())),
                    rpv = string.Format("{0:f}", Convert.ToDouble(dr["rpv"].ToString())),
                    paidpv = string.Format("{0:f}", Convert.ToDouble(dr["paidpv"].ToString())),
                    BinaryIncome = string.Format("{0:f}", Convert.ToDouble(dr["BinaryIncome"].ToString())),
                    LevelIncome = string.Format("{0:f}", Convert.ToDouble(dr["levelincome"].ToString())),
                    DirectIncome = string.Format("{0:f}", Convert.ToDouble(dr["DirectIncome"].ToString())),
                    PerformanceBonus = string.Format("{0:f}", Convert.ToDouble(dr["perfbonus"].ToString())),
                    FranchiseRefIncome = string.Format("{0:f}", Convert.ToDouble(dr["spillincome"].ToString())),
                    ActiveBonusPoint = string.Format("{0:f}", Convert.ToDouble(dr["rIncome"].ToString())),
                    LeadershipBonus = string.Format("{0:f}", Convert.ToDouble(dr["Leadershipbonus"].ToString())),
                    CarFund = string.Format("{0:f}", Convert.ToDouble(dr["carfund"].ToString())),
                    HouseFund = string.Format("{0:f}", Convert.ToDouble(dr["housefund"].ToString())),
                    OverridingBonus = string.Format("{0:f}", Convert.ToDouble(dr["leadershipbonus2"].ToString())),
                    totalincome = string.Format("{0:f}", Convert.ToDouble(dr["totalincome"].ToString())),
                    tdscharge = string.Format("{0:f}", Convert.ToDouble(dr["tds"].ToString())),
                    handlecharge = string.Format("{0:f}", Convert.ToDouble(dr["handlecharge"].ToString())),
                    netincome = string.Format("{0:f}", Convert.ToDouble(dr["netincome"].ToString()))
                });
                return contracts.ToList();
            }
            else
                return null;
        }
        #endregion       
        #region orderlist
        public List<_Orderlist> getorderlist(string mRegno)
        {
            // Status codes are mapped to text in SQL: 0 is Not Confirm, 1 is Confirm, 2 is Cancel,
            // and any other value, including NULL, is Dispatch. The join with member_Master
            // returns only orders whose member row exists.
            DataTable dt = objDut.GetDataTable("select Po.mpoid,Po.orderno,Po.orderdate,po.totalamount,(case when po.Status=0 then 'Not Confirm' when po.Status=1 then 'Confirm' when po.Status=2 then 'Cancel' else 'Dispatch' end) as Status from Product_Order Po ,member_Master mm where mm.regNo=Po.regNo and mm.regno=" + Convert.ToInt64(mRegno.ToString()).ToString() + " order by orderno desc");

            if (dt.Rows.Count > 0)
            {
                var contracts = dt.AsEnumerable()
                .Select(dr => new _Orderlist
                {
                    mPoid = dr["mpoid"].ToString(),
                    orderno = dr["orderno"].ToString(),
                    orderdate = Convert.ToDateTime(dr["orderdate"].ToString()).ToString("dd/MM/yyyy"),
                    totalamount = string.Format("{0:f}", Convert.ToDouble(dr["totalamount"].ToString())),
                    Status = dr["Status"].ToString(),
                });
                return contracts.ToList();
            }
            else
                return null;
        }
        #endregion           
        #region Orderdetaillist
        public List<_OrderlistDetails> getorderlistdetails(string mPoid)
        {
            // The inner join on pm_product_Image with defaultimage=1 drops any ordered product
            // that has no default image. shipaddres comes from the order header and repeats on
            // every row.
            DataTable dt = objDut.GetDataTable("select pm.pName,pod.quantity,pod.dp,pod.totalamount,im.imagepath,po.shipaddres from product_order po, Product_Order_Details pod,pm_product_master pm inner join pm_product_Image im on im.pid=pm.pid  where pm.pid=pod.productid and pod.mpoid=po.mpoid and im.defaultimage=1 and pod.mpoid=" + Convert.ToInt64(mPoid.ToString()).ToString() + " order by pod.mid desc");

            if (dt.Rows.Count > 0)
            {
                var contracts = dt.AsEnumerable()
                .Select(dr => new _OrderlistDetails
                {
                    pName = dr["pName"].ToString(),
                    Qty = dr["quantity"].ToString(),
                    dp = string.Format("{0:f}", Convert.ToDouble(dr["dp"].ToString())),
                    totalamount = string.Format("{0:f}", Convert.ToDouble(dr["totalamount"].ToString())),
                    image = dr["imagepath"].ToString(),
                    shipadd = dr["shipaddres"].ToString(),
                });
                return contracts.ToList();
            }
            else
                return null;
        }
        #endregion       
    }
}
