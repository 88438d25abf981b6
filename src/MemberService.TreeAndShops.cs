/*
 * Reads and writes the members' binary placement tree and the shop (branch) records. All SQL goes
 * through the parameterised helpers GetParamTable, GetParamScalar and ExecuteParamSql. The tree
 * methods read member_master, kit_master and Member_Performance to show one node, its left and
 * right children, and the level below it. The shop methods register branches in branch_master,
 * record purchases in shoping_Order and list active branches. Every reader returns null rather
 * than an empty list when no row matches, so callers must check for null. Id strings go through
 * Convert.ToInt64 or ToInt32 first, which throws on non-numeric text before any query runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Api
{
    public partial class MemberService : IMemberService
    {
        #region Binary tree
        /// <summary>
        /// Runs two queries and joins them in memory: one for the member's confirmed side counts
        /// and own kit price, and one for the rows whose ParentregnoB is this member. The left and
        /// right children are picked from the second result by ParentsideB "L" and "R". A missing
        /// side gets the default "0" for numbers and "N/A" for names.
        /// </summary>
        public List<_BinaryTree> getBinaryTree(string mRegno)
        {
            // The inner join with Member_Performance means a member with no performance row yields
            // no row at all. The method then returns null even if children exist. tcount is the
            // sum of the two sides, so confLside 3 and confRside 5 give 8.
            DataTable dt = GetParamTable("select mp.confLside,mp.confRside,(mp.confLside + mp.confRside) as tcount,isnull(k.kitprice,0) as kitprice from Member_Performance mp,member_master mm left join kit_master k on mm.kid=k.kid where mp.regno=mm.regno and mm.regno=@regno",
                new SqlParameter("@regno", Convert.ToInt64(mRegno)));
            DataTable children = GetParamTable("select mm.regno,mm.loginid,(mm.fname + space(1) + isnull(mm.lname,'')) as name,mm.ParentsideB,mm.ParentregnoB,isnull(k.kitprice,0) as kitprice from member_master mm left join kit_master k on mm.kid=k.kid where mm.ParentregnoB=@regno order by mm.regno",
                new SqlParameter("@regno", Convert.ToInt64(mRegno)));
            // If several children share a side, FirstOrDefault keeps the first row, which is the
            // lowest regno because of the order by.
            DataRow l = children.AsEnumerable().FirstOrDefault(c => c["ParentsideB"].ToString() == "L");
            DataRow r = children.AsEnumerable().FirstOrDefault(c => c["ParentsideB"].ToString() == "R");
            // Only the parent query decides between a list and null; a member with no children
            // still gets a one-item list filled with the default values.
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _BinaryTree
                           {
                               lchild = l == null ? "0" : l["regno"].ToString(),
                               rchild = r == null ? "0" : r["regno"].ToString(),
                               lloginid = l == null ? "N/A" : l["loginid"].ToString(),
                               rloginid = r == null ? "N/A" : r["loginid"].ToString(),
                               lchildname = l == null ? "N/A" : l["name"].ToString(),
                               rchildname = r == null ? "N/A" : r["name"].ToString(),
                               lcount = dr["confLside"].ToString(),
                               rcount = dr["confRside"].ToString(),
                               tcount = dr["tcount"].ToString(),
                               LeftMemKitPrice = l == null ? "0" : String.Format("{0:f}", Convert.ToDouble(l["kitprice"].ToString())),
                               RightMemKitPrice = r == null ? "0" : String.Format("{0:f}", Convert.ToDouble(r["kitprice"].ToString())),
                               ParentRegnoNoLeft = l == null ? "0" : l["ParentregnoB"].ToString(),
                               ParentRegnoNoRight = r == null ? "0" : r["ParentregnoB"].ToString(),
                               Parentkitprice = String.Format("{0:f}", Convert.ToDouble(dr["kitprice"].ToString()))
                           };
                return user.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the label for one node as "loginid / fname lname"; isnull keeps the label
        /// non-null when lname is null.
        /// </summary>
        public List<_mTree> getmtree(string mRegno)
        {
            DataTable dt = GetParamTable("select regno,(loginid + ' / ' + fname + space(1) + isnull(lname,'')) as details from member_master where regno=@regno",
                new SqlParameter("@regno", Convert.ToInt64(mRegno)));
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _mTree
                           {
                               pRegno = dr["regno"].ToString(),
                               mDetails = dr["details"].ToString()
                           };
                return user.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Lists the direct children under ParentregnoB, ordered by ParentsideB so that "L" comes
        /// before "R". The active flag 1 maps to "Active" and any other value to "Inactive".
        /// </summary>
        public List<_mTreepapulate> getmtreepapulate(string pRegno)
        {
            DataTable dt = GetParamTable("select regno,(loginid + ' / ' + fname + space(1) + isnull(lname,'')) as details,(case when active=1 then 'Active' else 'Inactive' end) as status from member_master where ParentregnoB=@regno order by ParentsideB",
                new SqlParameter("@regno", Convert.ToInt64(pRegno)));
            if (dt.Rows.Count > 0)
            {
                var user = from dr in dt.AsEnumerable()
                           select new _mTreepapulate
                           {
                               pRegno_c = dr["regno"].ToString(),
                               mDetails_c = dr["details"].ToString(),
                               mStatus_c = dr["status"].ToString()
                           };
                return user.ToList();
            }
            else
                return null;
        }
        #endregion

        #region Shops
        /// <summary>
        /// The steps run in order: maintenance check, sponsor lookup, mobile uniqueness check,
        /// insert, then reading back the new brid. A rejection returns a message string, and
        /// success returns the brid as a string, so callers tell them apart by content.
        /// </summary>
        public string ShopRegister(string iCode, string Category, string Subcategory, string Shopid, string Shopname, string pass, string Country, string State, string City, string cpersonName, string address, string pincode, string Panno, string mobile, string emailid, string CPercent, string fcomm, string description, string BankName, string Shairper, string gstno)
        {
            // Any non-zero limits value on the UnderMaintenance setting blocks registration before
            // anything is read or written.
            if (Convert.ToInt16(objDut.GetScalar("select limits from settings where caption='UnderMaintenance'")) != 0)
                return "System under maintenance";
            // The sponsor must be active with regno above 2. Its regno becomes introregno on the
            // new branch.
            object sponsor = GetParamScalar("select regno from member_master where regno > 2 and loginid=@icode and active=1", new SqlParameter("@icode", iCode));
            if (sponsor == null)
                return " Invalid sponsor ID";
            // The uniqueness check and the insert below are separate statements, not one atomic
            // step.
            if (Convert.ToInt32(GetParamScalar("select count(*) from branch_master where mobile=@mobile", new SqlParameter("@mobile", mobile))) > 0)
                return "Mobile No Already Exist !!";
            // Shopid is written to branchid, branchcode, loginid and qrcode alike. bactive is set
            // to 1, so the branch appears in the listings at once. regdate is UTC plus 330
            // minutes. The category, state, city and percentage strings are converted first, so a
            // malformed one throws before the insert.
            ExecuteParamSql("insert into branch_master (introregno,catid,subcatid,branchid,branchcode,loginid,qrcode,branchname,password,country,stateid,cityid,cpersonname,branchaddress,pincode,panno,mobile,email,cpercent,fcomm,description,bankname,subcatper,gstno,bactive,regdate) " +
                "values(@introregno,@catid,@subcatid,@shopid,@shopid,@shopid,@shopid,@shopname,@pass,@country,@state,@city,@cpersonname,@address,@pincode,@panno,@mobile,@email,@cpercent,@fcomm,@description,@bankname,@subcatper,@gstno,1,Dateadd(mi, 330, Getutcdate()))",
                new SqlParameter("@introregno", sponsor), new SqlParameter("@catid", Convert.ToInt32(Category)), new SqlParameter("@subcatid", Convert.ToInt32(Subcategory)),
                new SqlParameter("@shopid", Shopid), new SqlParameter("@shopname", Shopname), new SqlParameter("@pass", pass), new SqlParameter("@country", Country),
                new SqlParameter("@state", Convert.ToInt32(State)), new SqlParameter("@city", Convert.ToInt32(City)), new SqlParameter("@cpersonname", cpersonName),
                new SqlParameter("@address", address), new SqlParameter("@pincode", pincode), new SqlParameter("@panno", Panno), new SqlParameter("@mobile", mobile),
                new SqlParameter("@email", emailid), new SqlParameter("@cpercent", Convert.ToDecimal(CPercent)), new SqlParameter("@fcomm", Convert.ToDecimal(fcomm)),
                new SqlParameter("@description", description), new SqlParameter("@bankname", BankName), new SqlParameter("@subcatper", Convert.ToDecimal(Shairper)),
                new SqlParameter("@gstno", gstno));
            // Because the mobile was checked as unused just above, max(brid) for that mobile
            // normally picks the row just inserted.
            return GetParamScalar("select max(brid) from branch_master where mobile=@mobile", new SqlParameter("@mobile", mobile)).ToString();
        }

        /// <summary>
        /// Returns one branch's name, qrcode (set to the shop id at registration), mobile, loginid
        /// and sharing percentage. It has no bactive filter, unlike getbranchinfo.
        /// </summary>
        public List<_Qrcode> Qrcode(string brid)
        {
            DataTable dt = GetParamTable("select branchname,qrcode,mobile,loginid,subcatper from branch_master where brid=@brid", new SqlParameter("@brid", Convert.ToInt64(brid)));
            if (dt.Rows.Count > 0)
            {
                var ret = from dr in dt.AsEnumerable()
                          select new _Qrcode
                          {
                              name = dr["branchname"].ToString(),
                              qrcode = dr["qrcode"].ToString(),
                              mobile = dr["mobile"].ToString(),
                              loginid = dr["loginid"].ToString(),
                              subcatper = dr["subcatper"].ToString()
                          };
                return ret.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// A single INSERT ... SELECT takes subcatper from the branch row, so nothing is inserted
        /// when brid does not exist, and the result is then "Some Error!!". For an amount of 1000
        /// at subcatper 10, shopshairingamt is 100 and shoptax is 18 percent of that, which is 18.
        /// </summary>
        public string ShopPayment(string regno, string amount, string brid, string Billno)
        {
            int res = ExecuteParamSql("insert into shoping_Order (regno,brid,billno,totalamount,shopshairingamt,shoptax,paymentdate) select @regno,brid,@billno,@amount,(@amount * subcatper) / 100,((@amount * subcatper) / 100) * 18 / 100,Dateadd(mi, 330, Getutcdate()) from branch_master where brid=@brid",
                new SqlParameter("@regno", Convert.ToInt64(regno)), new SqlParameter("@billno", Billno), new SqlParameter("@amount", Convert.ToDecimal(amount)), new SqlParameter("@brid", Convert.ToInt64(brid)));
            return res > 0 ? "Add successfully!!" : "Some Error!!";
        }

        /// <summary>
        /// A shared SELECT prefix that ends in "and ", so each caller must append one condition.
        /// Shop_SubCategory is joined twice, once on catid for the category name and once on
        /// subcatid for the subcategory name; missing names become ''.
        /// </summary>
        private const string BranchInfoQuery = "select bm.brid,bm.branchcode,bm.branchname,bm.branchaddress,bm.mobile,bm.pincode,bm.subcatper,isnull(c.subcatname,'') as category,isnull(s.subcatname,'') as subcategory from branch_master bm left join Shop_SubCategory c on bm.catid=c.subcatid left join Shop_SubCategory s on bm.subcatid=s.subcatid where bm.bactive=1 and ";

        /// <summary>
        /// Returns the one active branch with this brid, including its sharing percentage and brid.
        /// </summary>
        public List<_branchdetails> getbranchinfo(string brid)
        {
            DataTable dt = GetParamTable(BranchInfoQuery + "bm.brid=@brid", new SqlParameter("@brid", Convert.ToInt64(brid)));
            if (dt.Rows.Count > 0)
            {
                var ret = from dr in dt.AsEnumerable()
                          select new _branchdetails
                          {
                              brcode = dr["branchcode"].ToString(),
                              brname = dr["branchname"].ToString(),
                              braddress = dr["branchaddress"].ToString(),
                              mobileNo = dr["mobile"].ToString(),
                              Pincode = dr["pincode"].ToString(),
                              Category = dr["category"].ToString(),
                              Subcategory = dr["subcategory"].ToString(),
                              Subcatper = dr["subcatper"].ToString(),
                              brid = dr["brid"].ToString()
                          };
                return ret.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Returns every active branch with this pincode, ordered by brid. Unlike getbranchinfo, it
        /// leaves subcatper and brid out of the result.
        /// </summary>
        public List<_Pinbranchdetails> getbranchpincode(string Pincode)
        {
            DataTable dt = GetParamTable(BranchInfoQuery + "bm.pincode=@pincode order by bm.brid", new SqlParameter("@pincode", Pincode));
            if (dt.Rows.Count > 0)
            {
                var ret = from dr in dt.AsEnumerable()
                          select new _Pinbranchdetails
                          {
                              brcode = dr["branchcode"].ToString(),
                              brname = dr["branchname"].ToString(),
                              braddress = dr["branchaddress"].ToString(),
                              mobileNo = dr["mobile"].ToString(),
                              Pincode = dr["pincode"].ToString(),
                              Category = dr["category"].ToString(),
                              Subcategory = dr["subcategory"].ToString()
                          };
                return ret.ToList();
            }
            else
                return null;
        }
        #endregion
    }
}
