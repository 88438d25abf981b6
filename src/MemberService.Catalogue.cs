/*
 * Reads the product catalogue for the member service. Each method runs one SQL query and maps the
 * DataTable rows into a list of transfer objects. Prices and discounts are turned into display
 * strings along the way. Missing images fall back to a placeholder URL inside the SQL itself. The
 * methods that map rows themselves return null rather than an empty list when the query finds no
 * rows.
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
        #region Catalogue
        public List<_product> AllProductList()
        {
            // Only products whose pactive and pstatus are both 1 are listed, in ascending pid
            // order.
            DataTable dt = objDut.GetDataTable("select pm.* from pm_product_master pm where pm.pactive=1 and pm.pstatus=1 order by pm.pid");
            return ProductList(dt);
        }

        public List<_subCategory> _subCategory(int subCatid)
        {
            // The argument named subCatid is bound to @catid, so this lists the active
            // subcategories of a category. A subcategory with no image URL gets the placeholder
            // path.
            DataTable dt = GetParamTable("select subcatid,subcatname,isnull(subcatimgurl,'http://shop.example/productimage/no_img.png') as imagepath from pm_Product_SubCategory where catid=@catid and subcatactive=1 order by subcatid",
                new SqlParameter("@catid", subCatid));
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _subCategory()
                           {
                               subCatid = dr["subcatid"].ToString(),
                               subCatName = dr["subcatname"].ToString(),
                               subCatImgUrl = dr["imagepath"].ToString()
                           };
                return List.ToList<_subCategory>();
            }
            else
                return null;
        }

        public IList<_ProductImages> ProductImages(string pid)
        {
            // Convert.ToInt64 throws on a non-numeric pid before any query runs. Sorting by
            // defaultimage descending puts the default image first in the list.
            DataTable dt = GetParamTable("select imageid,imagepath,pid from pm_product_image where pid=@pid order by defaultimage desc,imageid",
                new SqlParameter("@pid", Convert.ToInt64(pid)));
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _ProductImages()
                           {
                               imageid = dr["imageid"].ToString(),
                               url = dr["imagepath"].ToString(),
                               pid = dr["pid"].ToString()
                           };
                return List.ToList<_ProductImages>();
            }
            else
                return null;
        }

        public List<_subCategoryWise> _subCategoryWise(int type, string name)
        {
            // The type argument is bound to @subcatid. A null name becomes an empty string, so the
            // pattern '%%' matches every product name. The left joins keep products that have no
            // default image, stock row or brand, and fill in the placeholder URL, 0 and an empty
            // brand.
            DataTable dt = GetParamTable("select pm.pid,pm.subcatid,pm.pName,pm.pPrice,pm.pmrp,isnull(pb.pbname,'') as pbname,isnull(sm.availablequantity,0) as availablequantity,isnull(pmi.imagepath,'http://shop.example/no_img.png')as imagepath from pm_Product_master pm left join pm_product_image pmi on pm.pid=pmi.pid and pmi.defaultimage=1 left join stock_master sm on pm.pid=sm.pid left join pm_Product_BrandMaster pb on pm.pbid=pb.pbid where pm.subcatid=@subcatid and pm.pname like '%' + @name + '%' and pm.pstatus=1 and pm.pactive=1 order by pm.pid desc",
                new SqlParameter("@subcatid", type), new SqlParameter("@name", name ?? ""));
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _subCategoryWise()
                           {
                               // Prices use {0:f}, two decimals, so 1299 becomes "1299.00". off is
                               // the percentage below MRP: mrp 500 and price 400 give
                               // (500-400)*100/500 = 20, shown as "20" since {0:0.##} drops
                               // trailing zeros.
                               pid = dr["pid"].ToString(),
                               pName = dr["pName"].ToString(),
                               pPrice = String.Format("{0:f}", Convert.ToDouble(dr["pPrice"].ToString())),
                               pMrp = String.Format("{0:f}", Convert.ToDouble(dr["pmrp"].ToString())),
                               brand = dr["pbname"].ToString(),
                               pImgUrl = dr["imagepath"].ToString(),
                               Quantity = dr["availablequantity"].ToString(),
                               off = String.Format("{0:0.##}", (((Convert.ToDouble(dr["pmrp"].ToString())) - (Convert.ToDouble(dr["pprice"].ToString()))) * 100.0) / (Convert.ToDouble(dr["pmrp"].ToString()))),
                               CatId = dr["subcatid"].ToString()
                           };
                return List.ToList<_subCategoryWise>();
            }
            else
                return null;
        }

        public List<_GetcategorywiswProductList> GetcategorywiswProductList(string catid)
        {
            // The subquery expands the category into all of its subcategories, so products from
            // every subcategory of catid are returned, newest pid first.
            DataTable dt = GetParamTable("select pm.pid,pm.pName,pm.pPrice,pm.pBv,pm.pmrp,isnull(pmi.imagepath,'http://shop.example/no_img.png')as imagepath from pm_Product_master pm left join pm_product_image pmi on pm.pid=pmi.pid and pmi.defaultimage=1 where pm.subcatid in(select subcatid from pm_Product_SubCategory where catid=@catid) and pm.pstatus=1 and pm.pactive=1 order by pm.pid desc",
                new SqlParameter("@catid", Convert.ToInt32(catid)));
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _GetcategorywiswProductList()
                           {
                               // {0:#} rounds to a whole number and renders zero as an empty
                               // string. disc is the unformatted difference mrp minus price, e.g.
                               // 999 and 799 give "200".
                               ProductName = dr["pName"].ToString(),
                               ProductID = dr["pid"].ToString(),
                               pPrice = String.Format("{0:#}", Convert.ToDouble(dr["pprice"].ToString())),
                               pmrp = String.Format("{0:#}", Convert.ToDouble(dr["pmrp"].ToString())),
                               disc = ((Convert.ToDouble(dr["pmrp"].ToString())) - (Convert.ToDouble(dr["pprice"].ToString()))).ToString(),
                               pImgUrl = dr["imagepath"].ToString(),
                               BV = String.Format("{0:#}", Convert.ToDouble(dr["pBv"].ToString()))
                           };
                return List.ToList<_GetcategorywiswProductList>();
            }
            else
                return null;
        }
        #endregion
    }
}
