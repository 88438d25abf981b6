/*
 * Serves the member side of a left/right placement tree stored in SQL Server: e-pin kits, buying
 * and transferring e-pins, summaries of a member's left and right children, paged downline lists,
 * point values, product and brand listings, a settings lookup and profile updates. Each read
 * method works the same way. It builds a query or stored-procedure call, fills a DataTable, and
 * projects each row into a small result type. It returns null rather than an empty list when
 * nothing matches. Database work runs either through the shared objDut helper or through the
 * class-wide con connection. Identifiers arrive as strings and are parsed with Convert.ToInt64 or
 * Convert.ToInt32, so non-numeric input throws a FormatException before any query runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
namespace Api
{
    public partial class MemberService : Api.IMemberService
    {
        /// <summary>
        /// Lists active kits (kitactive=1) in kid order as code and id strings. Callers must handle
        /// null, which comes back instead of an empty list when no kit is active.
        /// </summary>
        public List<_bindkit> bindkit()
        {
            string sqlstrKit = "select kid,kitcode from kit_master where kitactive=1 order by kid";
            System.Data.DataTable dt1 = objDut.GetDataTable(sqlstrKit);
            if (dt1.Rows.Count > 0)
            {
                var user = from dr in dt1.AsEnumerable()
                           select new _bindkit
                           {
                               kitcode = dr["kitcode"].ToString(),
                               kid = dr["kid"].ToString(),
                           };
                return user.ToList();

            }
            else
                return null;

        }

        /// <summary>
        /// Checks the member's transaction password before buying pins. If Gettransactionpassword
        /// returns 0, the call ends with a message. Otherwise SP_PurchaseEpin runs for the member,
        /// kit, quantity and pin type. The caller gets either that fixed message or the procedure
        /// result as decimal text.
        /// </summary>
        public string purchaseepin(string mRegno, string epas, string Kid, string Qnty, string etype)
        {
            string sMsg = "";
            int tpv = objDut.Gettransactionpassword(mRegno, epas);
            if (tpv == 0)
            {
                sMsg = "Invalid Transaction Password";
                return sMsg;
            }
            else
            {
                String spName = "SP_PurchaseEpin";
                SqlParameter[] sqlprms = new SqlParameter[5];
                sqlprms[0] = new SqlParameter("@RefRegNo", System.Data.SqlDbType.BigInt, 8);
                // mRegno, Kid, Qnty and etype are parsed as they are bound, so a value such as
                // "12a" throws a FormatException and the procedure is never called.
                sqlprms[0].Value = Convert.ToInt64(mRegno);
                sqlprms[1] = new SqlParameter("@Kid", System.Data.SqlDbType.Int, 4);
                sqlprms[1].Value = Convert.ToInt32(Kid);
                sqlprms[2] = new SqlParameter("@Qnty", System.Data.SqlDbType.Int, 4);
                sqlprms[2].Value = Convert.ToInt32(Qnty);
                sqlprms[3] = new SqlParameter("@etype", System.Data.SqlDbType.Int, 4);
                sqlprms[3].Value = Convert.ToInt32(etype);

                // @intResult is an output slot the procedure can write to; the integer handed back
                // by ExecuteSqlSP is what this method returns.
                sqlprms[4] = new SqlParameter("@intResult", System.Data.SqlDbType.Int);
                sqlprms[4].Direction = System.Data.ParameterDirection.Output;
                int intResult = objDut.ExecuteSqlSP(sqlprms, spName);
                return Convert.ToString(intResult);

            }
        }
        #region E-Pin Request
        /// <summary>
        /// Lists recharge-type pins (kittype=1) for a member in one of two views chosen by etype.
        /// "2" returns pins from the member's approved requests (reqstatus=1) that are already tied
        /// to a member (Epin_Master.regno&gt;0). "1" returns unused pins (regno=0) whose current
        /// holder, TransferedTo, is this member. Only these two values build a query text.
        /// </summary>
        public List<_AvailableEpin> requestepin(string mRegno, string etype)
        {
            string sqlstrMemberdetail = string.Empty;
            if (etype == "2")
            {
                // This query also builds labels such as kitdesc-epinnumber and kid-epinnumber and
                // names the kit type, but the projection below reads only epinnumber, kitprice,
                // loginid and regdate.
                sqlstrMemberdetail = "SELECT SoldEpin.*, Epin_Request.*, Epin_Master.*, MEMBER_Master.regNo,Kit_master.kitprice,(kit_master.kitdesc+'-'+cast(Epin_Master.epinnumber as varchar)) as epinno1,kit_master.kitcode,(cast(Epin_Request.kid as varchar)+'-'+cast(Epin_Master.epinnumber as varchar)) as epinno,(Epin_Master.regno) as Eregno, ";
                sqlstrMemberdetail = sqlstrMemberdetail + " MEMBER_Master.memCode, MEMBER_Master.LoginId, MEMBER_Master.Memcode, MEMBER_Master.regDate , kit_master.kitdesc,Epin_Request.kid,"; 
                sqlstrMemberdetail = sqlstrMemberdetail + " 'KitType1' = (CASE WHEN kit_master.kitType=0 THEN 'Joining' WHEN kit_master.KitType=1 THEN 'Recharge' END) ";
                sqlstrMemberdetail = sqlstrMemberdetail + " FROM   SoldEpin INNER JOIN  Epin_Master ON SoldEpin.SEPinId = Epin_Master.SEPinID Inner Join Kit_master on kit_master.kid=epin_master.kid INNER JOIN";
                sqlstrMemberdetail = sqlstrMemberdetail + " Epin_Request ON SoldEpin.Reqid = Epin_Request.reqid LEFT OUTER JOIN MEMBER_Master ON Epin_Master.RegNo = MEMBER_Master.regNo";
                sqlstrMemberdetail = sqlstrMemberdetail + " where Epin_Request.regno=@regno and Epin_request.reqstatus=1 and Epin_Master.regno>0 and kit_master.kittype=1";
            }
            else if(etype == "1")
            {
                sqlstrMemberdetail = "SELECT SoldEpin.*, Epin_Request.*, Epin_Master.*,MEMBER_Master.*,Kit_master.kitprice,(Case when Epin_Master.personal=1 then 'Personal' else 'Other' End) as PinType, MEMBER_Master.regNo,Kit_master.Kitcode,Kit_master.Kitprice as kitp,Kit_master.kitdesc as kitdesc,(Epin_Master.regno) as Eregno,";
                sqlstrMemberdetail = sqlstrMemberdetail + "MEMBER_Master.Randomid, MEMBER_Master.LoginId, MEMBER_Master.Randomid, MEMBER_Master.regDate ";
                sqlstrMemberdetail = sqlstrMemberdetail + " FROM   SoldEpin INNER JOIN  Epin_Master ON SoldEpin.SEPinId = Epin_Master.SEPinID INNER JOIN Kit_Master ON Epin_Master.kid = Kit_Master.kid INNER JOIN";
                sqlstrMemberdetail = sqlstrMemberdetail + " Epin_Request ON SoldEpin.Reqid = Epin_Request.reqid LEFT OUTER JOIN MEMBER_Master ON Epin_Master.RegNo = MEMBER_Master.regNo";
                // Pins passed on by TransEpinnumber show up in this view, because that method
                // moves ownership by rewriting TransferedTo.
                sqlstrMemberdetail = sqlstrMemberdetail + " where  Epin_Master.regno=0 and Epin_master.transferedto=@regno and kit_master.kittype=1";
            }
            SqlCommand epincmd = new SqlCommand(sqlstrMemberdetail, con);
            // A null mRegno is sent as DBNull. The comparison regno=NULL is never true in SQL, so
            // it returns no rows rather than failing.
            epincmd.Parameters.AddWithValue("@regno", (object)mRegno ?? DBNull.Value);
            System.Data.DataTable dt = new System.Data.DataTable();
            // SqlDataAdapter.Fill opens the shared connection itself when it is closed and closes
            // it again afterwards, so no explicit Open is needed here.
            new SqlDataAdapter(epincmd).Fill(dt);
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _AvailableEpin
                           {
                               // kitprice uses the "f" format, which gives two decimals in the
                               // current culture, so 250 becomes 250.00 where the separator is a
                               // dot; regdate is rewritten as day/month/year.
                               epinnumber = dr["epinnumber"].ToString(),
                               kitprice = string.Format("{0:f}", Convert.ToDouble(dr["kitprice"].ToString())),
                               loginid = dr["loginid"].ToString(),
                               regdate=Convert.ToDateTime(dr["regdate"].ToString()).ToString("dd/MM/yyyy"),

                           };
                return user.ToList();
            }
            else
                return null;
        }
        #endregion
        /// <summary>
        /// Moves one e-pin from one member to another by changing Epin_Master.TransferedTo, then
        /// writes a ledger row to Member_PTransactionDetail. The sender must currently hold the pin
        /// (TransferedTo equals fromReg) and the pin must be active (eactive=1). The receiver is
        /// found by login id. Every outcome, including a rejected transfer, is reported as a
        /// message string.
        /// </summary>
        public string TransEpinnumber(string fromReg, string epinNumber, string Tologinid)
        {

            long ToReg = objDut.GetRegistrationNo(Tologinid);
            int result = 0;
            int refresult = 0;
            string msg = "";
            // isnull only covers a NULL epinid. When no row matches, ExecuteScalar returns null
            // and Convert turns it into 0, which the check below treats as not found.
            SqlCommand epincmd = new SqlCommand("select isnull(epinid,0)as epinid from epin_master where TransferedTo=@fromreg and epinnumber=@epinnumber and eactive=1", con);
            epincmd.Parameters.AddWithValue("@fromreg", (object)fromReg ?? DBNull.Value);
            epincmd.Parameters.AddWithValue("@epinnumber", (object)epinNumber ?? DBNull.Value);
            // The connection is opened only if it was closed, and closed only if this step opened
            // it, so a connection the caller left open stays open.
            bool opened = con.State != ConnectionState.Open;
            if (opened) con.Open();
            long EpinID = Convert.ToInt32(epincmd.ExecuteScalar());
            if (opened) con.Close();
            // Rejects an unknown or inactive pin and a transfer to oneself. For example, fromReg
            // "105" with a target login whose registration number is also 105 returns the
            // invalid-pin message.
            if (EpinID == 0 || Convert.ToInt64(fromReg) == ToReg)
            {
                msg = "Invalid Epin Number Transfered !!";
                return msg;
            }


            cmd = new SqlCommand();

            cmd.Connection = con;
            // The update is keyed on the pin id found above, so exactly that pin changes holder.
            cmd.CommandText = "update epin_master set TransferedTo=" + ToReg.ToString() + " where epinid=" + EpinID.ToString();
            cmd.CommandType = System.Data.CommandType.Text;
            // A non-positive receiver number ends the call before the update runs, so the pin
            // keeps its current holder.
            if (!(ToReg <= 0))
            {
                cmd.Parameters.AddWithValue("@transto", ToReg);
            }
            else
            {
                msg = "Epin Cant't Transfer!";
                return msg;
            }
            cmd.Parameters.AddWithValue("@Purpose", 0);
            cmd.Parameters.AddWithValue("@Epinid", EpinID);
            cmd.Parameters.Add("@intResult", SqlDbType.Int);
            cmd.Parameters["@intResult"].Direction = ParameterDirection.Output;
            cmd.Connection = con;
            // From here the shared connection stays open through both the update and the ledger
            // insert, and is closed once at the end.
            con.Open();
            result = cmd.ExecuteNonQuery();
            // The ledger row is written only when the update touched at least one row; otherwise
            // the caller gets the generic error text.
            if (result > 0)

            {

                // Transaction Details
                long Mptid = Convert.ToInt64(objDut.GetScalar("select isnull(max(mptid),0) from Member_PtransactionDetail").ToString());
                // The next ledger id is one more than the current maximum, and 1 when the table is
                // empty because isnull turns the missing maximum into 0. For example, a highest
                // mptid of 41 gives 42.
                Mptid += 1;
                cmd1 = new SqlCommand();
                cmd1.Connection = con;
                cmd1.CommandText = "insert into Member_PTransactionDetail (Quantity,mptid,EpinID,Purpose,Transtype,Transferdate,TransferBy,TransferTo,UserType) values(@Quantity,@mptid,@EpinID,@Purpose,@Transtype,@Transferdate,@TransferBy,@TransferTo,@UserType)";
                cmd1.CommandType = System.Data.CommandType.Text;

                cmd1.Parameters.Clear();
                // Each transfer is recorded as quantity 1 with Purpose 0, Transtype 0 and UserType
                // 1, dated with today's date and no time part. Purpose 0 is what transferepinlist
                // shows as Personal.
                cmd1.Parameters.AddWithValue("@Quantity", 1);
                cmd1.Parameters.AddWithValue("@mptid", Mptid);
                cmd1.Parameters.AddWithValue("@Purpose", 0);
                cmd1.Parameters.AddWithValue("@TransferBy", Convert.ToInt64(fromReg));
                cmd1.Parameters.AddWithValue("@TransferTo", ToReg);
                cmd1.Parameters.AddWithValue("@Transferdate", System.DateTime.Today);
                cmd1.Parameters.AddWithValue("@Transtype", 0);
                cmd1.Parameters.AddWithValue("@UserType", 1);
                cmd1.Parameters.AddWithValue("@EpinID", EpinID);
                cmd1.Parameters.Add("@intResult", SqlDbType.Int);
                cmd1.Parameters["@intResult"].Direction = ParameterDirection.Output;
                cmd1.Connection = con;
                refresult = cmd1.ExecuteNonQuery();
                if (refresult > 0)
                    msg = "Epin has been transfered successfully!!";
                else
                    msg = "Some Error!!";
            }
            else
            {
               
                msg = "Some Error!!";
            }
            con.Close();
            return msg;
        }

        /// <summary>
        /// Looks up a member by login id and returns login id, full name, address and mobile from
        /// member_master joined to member_login. The name is first name, a space, then the last
        /// name, with a NULL last name read as empty. A member with no last name therefore gets a
        /// name ending in a space.
        /// </summary>
        public List<_TransfermemberDetail> GetMemberDetails(string loginID)
        {
            long Reg = objDut.GetRegistrationNo(loginID);
            string sqlstr = "Select L.loginID,L.memcode,M.fName+' '+isnull(M.lName,'') as Name,M.address,M.mobile from member_master M inner join member_login L on M.regno=L.regno where M.regno=" + Reg.ToString() + "";
            System.Data.DataTable dt = objDut.GetDataTable(sqlstr);
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _TransfermemberDetail
                           {
                               loginID = dr["loginID"].ToString(),
                               Name = dr["Name"].ToString(),
                               mobile = dr["mobile"].ToString(),
                               address = dr["address"].ToString(),
                           };
                return user.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists every pin transfer the member has made, reading the ledger written by
        /// TransEpinnumber. It joins MEMBER_Master twice, once for the sender and once for the
        /// receiver. The pin number is prefixed with its kit code and a hyphen, and the date is
        /// shown as day/month/year. Returns null when the member has made no transfers.
        /// </summary>
        public List<_EpinTransferList> transferepinlist(string mRegno)
        {
            // Parsing first means only a whole number is placed into the concatenated query text;
            // non-numeric input throws here.
            long mRegno1 = Convert.ToInt64(mRegno);
            string sqlstrTransfer = " select M.LoginID as LoginIDBy,M.fname+' '+isnull(M.lname,'') as NameBy,M1.LoginID as LoginIdTo,M1.fname+' '+isnull(M1.lname,'') as NameTo,E.EpinID,K.kitCode+'-'+ E.EpinNumber as EpinNumber,P.TransferDate,Purpose1=Case when P.Purpose=0 then 'Personal' else 'ForTransfer' End from member_ptransactiondetail P,MEMBER_Master M,Epin_Master E,MEMBER_Master M1,kit_master K where M.regNo=P.TransferBy and E.EpinId =P.EpinID and E.kid=K.kid and P.TransferTo=M1.regNo and P.TransferBy=" + mRegno1 + " ";
            System.Data.DataTable dt = objDut.GetDataTable(sqlstrTransfer);
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _EpinTransferList
                           {
                               LoginID = dr["LoginIDBy"].ToString(),
                               NameBy = dr["NameBy"].ToString(),
                               NameTo = dr["NameTo"].ToString(),
                               EpinID = dr["EpinID"].ToString(),
                               EpinNumber = dr["EpinNumber"].ToString(),
                               TransferDate=Convert.ToDateTime(dr["TransferDate"].ToString()).ToString("dd/MM/yyyy"),


                           };

                return user.ToList();
            }
            else
            {
                return null;
            }
        }
    
        #region Downline User Tree
        /// <summary>
        /// Builds a one-row summary of a member's two direct placement children and subtree counts.
        /// Children are members whose ParentregnoB is this member, on side 'L' or 'R'. On each side
        /// the lowest registration number is taken as the child, and "0" means the side is empty.
        /// Names and login ids fall back to "N/A" for an empty side. Without a Member_Performance
        /// row the method returns null, even if children exist.
        /// </summary>
        public List<_Downline> getdownline(string mRegno)
        {
            string lname;
            string rname;
            string lloginid;
            string rloginid;
            // isnull turns an empty side into 0, which is why the login-id lookups below compare
            // against the string "0".
            string lvalue = objDut.GetScalar("select isnull(min(regno),0) as Child from member_master where ParentsideB='L' and ParentregnoB=" + Convert.ToInt64(mRegno).ToString()).ToString();
            string rvalue = objDut.GetScalar("select isnull(min(regno),0) as Child from member_master where ParentsideB='R' and ParentregnoB=" + Convert.ToInt64(mRegno).ToString()).ToString();
            int cntl = Convert.ToInt32(objDut.GetScalar("select count(*) from member_master where ParentsideB='L' and ParentregnoB=" + Convert.ToInt64(mRegno).ToString()));
            int cntr = Convert.ToInt32(objDut.GetScalar("select count(*) from member_master where ParentsideB='R' and ParentregnoB=" + Convert.ToInt64(mRegno).ToString()));
            if (cntl > 0)
            {
                // The name query runs only when the count shows a child on that side, so an empty
                // side never triggers a name lookup.
                lname = objDut.GetScalar("select (fname + space(1) + lname) as name from member_master where ParentsideB='L' and ParentregnoB=" + Convert.ToInt64(mRegno).ToString()).ToString();
            }
            else
            {
                lname = "N/A";
            }
            if (cntr > 0)
            {
                rname = objDut.GetScalar("select (fname + space(1) + lname) as name from member_master where ParentsideB='R' and ParentregnoB=" + Convert.ToInt64(mRegno).ToString()).ToString();
            }
            else
            {
                rname = "N/A";
            }
            if (lvalue == "0")
            {
                lloginid = "N/A";
            }
            else
            {
                lloginid = objDut.GetScalar("select loginid from member_master where regno=" + Convert.ToInt64(lvalue).ToString()).ToString();
            }
            if (rvalue == "0")
            {
                rloginid = "N/A";
            }
            else
            {
                rloginid = objDut.GetScalar("select loginid from member_master where regno=" + Convert.ToInt64(rvalue).ToString()).ToString();
            }
            // tcount is the sum of the confirmed left and right counts, for example confLside 7
            // and confRside 5 give tcount 12; all three are returned as strings.
            System.Data.DataTable dt = objDut.GetDataTable("Select confLside,confRside,(confLside + confRside) as tcount From Member_Performance where regno=" + Convert.ToInt64(mRegno.ToString()).ToString());
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _Downline
                           {
                               lchild = lvalue,
                               rchild = rvalue,
                               lchildname = lname,
                               rchildname = rname,
                               lloginid = lloginid,
                               rloginid = rloginid,
                               lcount = dr["confLside"].ToString(),
                               rcount = dr["confRside"].ToString(),
                               tcount = dr["tcount"].ToString(),

                           };

                return user.ToList();
            }
            else
                return null;
        }
        #endregion

        #region Sponsor Name Get
        /// <summary>
        /// Resolves a sponsor's display name from a login id, sending a null id as an empty string.
        /// Returns one entry per matching member, or null when the login id is unknown.
        /// </summary>
        public List<_SponsorName> getSponsorName(string SponsorID)
        {

            SqlCommand spcmd = new SqlCommand("select (fname + space(1) + lname) as name from member_master where Loginid=@loginid", con);
            spcmd.Parameters.AddWithValue("@loginid", SponsorID ?? string.Empty);
            System.Data.DataTable dt = new System.Data.DataTable();
            new SqlDataAdapter(spcmd).Fill(dt);
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _SponsorName
                           {
                               SponsorName = dr["name"].ToString(),
                           };

                return user.ToList();
            }
            else
                return null;
        }
        #endregion

        #region Downline Details In Pagination
        /// <summary>
        /// Pages through a member's downline with the GetdownlinePageWise procedure, passing page
        /// number and size unchanged; the procedure decides which rows fall on each page. Sponsor
        /// and parent are each shown as login id and side joined by a slash, for example
        /// "loginid/L".
        /// </summary>
        public List<_Downlinedetails> getdownlinedetails(string childRegno,string PageNumber, string PageSize)
        {
            string ssql = "GetdownlinePageWise";
            SqlCommand sscmd = new SqlCommand(ssql, con);
            sscmd.CommandType = System.Data.CommandType.StoredProcedure;
            sscmd.Parameters.AddWithValue("@Mregno", Convert.ToInt64(childRegno));
            sscmd.Parameters.AddWithValue("@PageNumber", Convert.ToInt32(PageNumber));
            sscmd.Parameters.AddWithValue("@PageSize", Convert.ToInt32(PageSize));
            con.Open();
            sdr = sscmd.ExecuteReader();
            System.Data.DataTable dt = new System.Data.DataTable();
            // dt.Load reads the whole result set before the connection is closed, so the
            // projection below works on buffered rows rather than the open reader.
            dt.Load(sdr);
            con.Close();
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _Downlinedetails
                           {
                               loginid = dr["LoginId"].ToString(),
                               name = dr["name"].ToString(),
                               spidside = dr["sloginid"].ToString() + "/" + dr["introSide"].ToString(),
                               pidside = dr["ploginid"].ToString()+ "/" + dr["ParentSideB"].ToString(),
                               Joining_Date = Convert.ToDateTime(dr["regdate"].ToString()).ToString("dd/MM/yyyy"),
                           };
                return user.ToList();


            }
            else
                return null;
        }
        #endregion
        #region PV,BV

        /// <summary>
        /// Returns a member's left, right, personal and group point values for the payout period
        /// after the latest one in payout, the one still building up. For example, a highest payid
        /// of 12 reads the Member_payout row with payid 13. Values get two decimals, and the pPv
        /// and gPv columns are returned as pBv and gBv.
        /// </summary>
        public List<_PvBvdetails> getpvbvdetails(string mRegno)
        {
            string payid = objDut.GetScalar("select max(payid) from payout").ToString();
            int cpayid = Convert.ToInt32(payid) + 1;
            System.Data.DataTable dt = objDut.GetDataTable("Select lpv,rpv,pPv,gPv From Member_payout where payid=" + cpayid.ToString() + " and regno=" + Convert.ToInt64(mRegno.ToString()).ToString());
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _PvBvdetails
                           {
                               lPv = String.Format("{0:f}", Convert.ToDouble(dr["lPv"].ToString())),
                               rPv = String.Format("{0:f}", Convert.ToDouble(dr["rPv"].ToString())),
                               pBv = String.Format("{0:f}", Convert.ToDouble(dr["pPv"].ToString())),
                               gBv = String.Format("{0:f}", Convert.ToDouble(dr["gPv"].ToString()))
                           };

                return user.ToList();
            }
            else
                return null;
        }

        #endregion
        #region Direct Downline Details In Pagination
        /// <summary>
        /// Follows the same paging pattern as getdownlinedetails, but calls sp_getdownline and
        /// returns direct-downline rows with name, mobile, status, child count and joining date.
        /// </summary>
        public List<_Ddownlinedetails> getdirectdownlinebvdetails(string childRegno, string PageNumber, string PageSize)
        {
            string ssql = "sp_getdownline";
            SqlCommand sscmd = new SqlCommand(ssql, con);
            sscmd.CommandType = System.Data.CommandType.StoredProcedure;
            sscmd.Parameters.AddWithValue("@Mregno", Convert.ToInt64(childRegno));
            sscmd.Parameters.AddWithValue("@PageNumber", Convert.ToInt32(PageNumber));
            sscmd.Parameters.AddWithValue("@PageSize", Convert.ToInt32(PageSize));
            con.Open();
            sdr = sscmd.ExecuteReader();
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Load(sdr);
            con.Close();
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _Ddownlinedetails
                           {
                               loginid = dr["LoginId"].ToString(),
                               name = dr["memName"].ToString(),
                               mobile = dr["mobile"].ToString(),
                               Status = dr["Mstatus"].ToString(),                               
                               childcount = dr["childcount"].ToString(),
                               JoiningDate = Convert.ToDateTime(dr["regdate"].ToString()).ToString("dd/MM/yyyy"),
                           };

                return user.ToList();
            }
            else
                return null;
        }
        #endregion
        #region Shopping
        /// <summary>
        /// Lists products from all subcategories of one category that have pstatus=1, pactive=1 and
        /// poldnew equal to pType, in pid order. Only products with a default image row appear,
        /// because the join requires pmi.defaultimage=1. A NULL image path is replaced by a fixed
        /// placeholder image address. MRP and price get two decimals.
        /// </summary>
        public List<_productptype> getProducttype(string mCatid,int pType)
        {
            System.Data.DataTable dt = objDut.GetDataTable("select pm.pmrp, pm.pid,pm.pName,pm.pPrice,isnull(pmi.imagepath,'http://shop.example/images/no_img.png')as imagepath from pm_Product_master pm,pm_product_image pmi where pm.pid=pmi.pid and pmi.defaultimage=1 and pm.subCatid in(select subcatid from pm_Product_SubCategory where catid=" + Convert.ToInt32(mCatid.ToString()).ToString() + ") and pm.pstatus=1 and pm.pactive=1 and poldnew=" + pType + " order by pm.pid");
            if (dt.Rows.Count > 0)
            {

                var user = from dr in dt.AsEnumerable()
                           select new _productptype
                           {
                               pid = dr["pid"].ToString(),
                               pName = dr["pName"].ToString(),
                               Mrp= String.Format("{0:f}", Convert.ToDouble(dr["pmrp"].ToString())),
                               pPrice= String.Format("{0:f}", Convert.ToDouble(dr["pPrice"].ToString())),
                               pImgUrl = dr["imagepath"].ToString(),

                           };

                return user.ToList();

            }
            else
                return null;

        }
        /// <summary>
        /// Returns the brands set up for a category with pbStatus 1, as category id and brand name
        /// strings.
        /// </summary>
        public List<_Brand> getbrand(string mCatid)
        {
            
                System.Data.DataTable dt = objDut.GetDataTable("select * from  pm_Product_BrandMaster where mCatid=" + Convert.ToInt32(mCatid.ToString()).ToString() + " and pbStatus=1");
                if (dt.Rows.Count > 0)
                {

                    var user = from dr in dt.AsEnumerable()
                               select new _Brand
                               {
                                   ImCatid = dr["mCatid"].ToString(),
                                   IpbName = dr["pbName"].ToString(),

                               };

                    return user.ToList();

                }
                else
                    return null;
            
        }
        /// <summary>
        /// Lists the products of one brand within a category, highest pid first, with the default
        /// image and a two-decimal price. Unlike getProducttype, it does not filter on status, the
        /// active flag or poldnew.
        /// </summary>
        public List<_BrandWise> getBrandWise(int pbid,int mCatid)
        {
            System.Data.DataTable dt = objDut.GetDataTable("select pm.pid,pm.pName,pm.pPrice,isnull(pmi.imagepath,'http://shop.example/images/no_img.png')as imagepath from pm_Product_master pm,pm_product_image pmi where pm.pid=pmi.pid and pm.pbid=" + pbid + " and pmi.defaultimage=1 and pm.subCatid in(select subcatid from pm_Product_SubCategory where catid=" + Convert.ToInt32(mCatid.ToString()).ToString() + ")  order by pm.pid desc");
            if (dt.Rows.Count > 0)
                {
                    var user = from dr in dt.AsEnumerable()
                               select new _BrandWise
                               {
                                   pid = dr["pid"].ToString(),
                                   pName = dr["pName"].ToString(),
                                   pPrice = String.Format("{0:f}", Convert.ToDouble(dr["pPrice"].ToString())),
                                   pImgUrl = dr["imagepath"].ToString(),

                               };

                    return user.ToList();

                }
                else
                    return null;
            
        }
        /// <summary>
        /// Reads the limits value stored in settings under the given caption and returns it as
        /// text; a null caption is sent as an empty string.
        /// </summary>
        public string ShippingCharge(string caption)
        {
            string tc;

            SqlCommand sccmd = new SqlCommand("select limits from settings where caption=@caption", con);
            sccmd.Parameters.AddWithValue("@caption", caption ?? string.Empty);
            bool opened = con.State != ConnectionState.Open;
            if (opened) con.Open();
            tc = sccmd.ExecuteScalar().ToString();
            if (opened) con.Close();
            return tc;
        }
        /// <summary>
        /// Updates a member's name, address, email, mobile and pincode, trimming each value first.
        /// The registration number is parsed to a long before it goes into the query text. The
        /// message depends only on whether a row changed, so an unknown registration number yields
        /// the problem message.
        /// </summary>
        public string updateprofile(string mRegno, string fName, string lName, string emailid, string mobile, string pincode, string address)
        {
            string strmsg = null;
            string ssql = "update member_master set fname=@fname, lname=@lname,address=@address,emailid=@emailid, mobile=@mobile,pincode=@pincode where regno=" + Convert.ToInt64(mRegno).ToString();
            SqlCommand upcmd = new SqlCommand(ssql, con);
            upcmd.Parameters.AddWithValue("@fname", fName.Trim());
            upcmd.Parameters.AddWithValue("@lname", lName.Trim());
            upcmd.Parameters.AddWithValue("@address", address.Trim());
            upcmd.Parameters.AddWithValue("@emailid", emailid.Trim());
            upcmd.Parameters.AddWithValue("@mobile", mobile.Trim());
            upcmd.Parameters.AddWithValue("@pincode", pincode.Trim());
            bool opened = con.State != ConnectionState.Open;
            if (opened) con.Open();
            int result = upcmd.ExecuteNonQuery();
            if (opened) con.Close();
            if (result > 0)
            {
                strmsg = "Profile updated successfully";
            }
            else
            {
                strmsg = "Some problem occurred";
            }
            return strmsg;
        }
        #endregion
    }
}
