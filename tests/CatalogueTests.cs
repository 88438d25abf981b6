/*
 * Seeds a full product hierarchy straight into the database: menu category, category, subcategory,
 * brand, product, image and stock. It then checks that every browsing endpoint returns the new
 * rows with their derived prices and discounts. Each insert is batched with a select of the
 * table's highest id, and Db.Id returns that value as the key for the next insert. Most lookups
 * use Single(), so they fail if the filter returns any row besides the seeded one.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("service")]
    public class CatalogueTests
    {
        [Fact]
        public void ShopperBrowsesCategoriesAndProducts()
        {
            long menu = Db.Id("insert into pm_Product_menuCategory (mcatname) values ('Fashion'); select max(mcatid) from pm_Product_menuCategory");
            long cat = Db.Id("insert into pm_Product_Category (mcatid,catname) values (" + menu + ",'Shirts'); select max(catid) from pm_Product_Category");
            long sub = Db.Id("insert into pm_Product_SubCategory (catid,subcatname) values (" + cat + ",'Formal'); select max(subcatid) from pm_Product_SubCategory");
            long brand = Db.Id("insert into pm_Product_BrandMaster (pbname,mcatid) values ('Weave'," + menu + "); select max(pbid) from pm_Product_BrandMaster");
            // The chosen numbers drive the assertions below. MRP 800 and price 600 give a discount
            // of 200, and 200 of 800 is "25" off. BV 40 and pentrybyid 77 are read back later.
            long pid = Db.Id("insert into pm_product_master (pname,pcode,subcatid,pbid,pmrp,pprice,pbv,poldnew,pentrybyid,size_m,size_1) values ('Linen Shirt','LS1'," + sub + "," + brand + ",800,600,40,1,77,'1','42'); select max(pid) from pm_product_master");
            // Two statements run in one batch: the default image row and a stock of 12.
            Db.Scalar("insert into pm_product_image (pid,imagepath,zoomimagepath,defaultimage) values (" + pid + ",'http://img/ls1.png','http://img/ls1z.png',1); insert into stock_master (pid,availablequantity) values (" + pid + ",12)");

            Assert.Contains(Service.Result(Service.Get("_maincategory")), c => (string)c["ImCatName"] == "Fashion");
            Assert.Equal("Shirts", (string)Service.Result(Service.Get("_Category?mCatid=" + menu)).Single()["ICatName"]);
            Assert.Equal("Formal", (string)Service.Result(Service.Get("_subCategory?subCatid=" + cat)).Single()["subCatName"]);

            // The category id goes in under the mCatid parameter; _productptype and _BrandWise
            // take it the same way.
            JToken product = Service.Result(Service.Get("_product?mCatid=" + cat)).Single();
            Assert.Equal("600.00", (string)product["pPrice"]);
            // Here disc is numeric, whereas _GetcategorywiswProductList returns the same 200 as
            // the string "200".
            Assert.Equal(200.0, (double)product["disc"]);
            Assert.Contains(Service.Result(Service.Get("AllProductList")), p => (string)p["pid"] == pid.ToString());

            JToken listed = Service.Result(Service.Get("getProductList")).First(p => (string)p["ProductID"] == pid.ToString());
            Assert.Equal("25", (string)listed["off"]);
            Assert.Equal("40", (string)listed["BV"]);
            Assert.Equal("http://img/ls1.png", (string)listed["pImgUrl"]);

            JToken details = Service.Result(Service.Get("_Pdetails?pId=" + pid)).Single();
            Assert.Equal("Weave", (string)details["brandName"]);
            Assert.Equal("12", (string)details["pStock"]);
            // The size_m value '1' and the size_1 value '42' come back as the size list ["M",
            // "42"].
            Assert.Equal(new[] { "M", "42" }, details["size"].ToObject<string[]>());

            Assert.Equal("http://img/ls1.png", (string)Service.Result(Service.Get("ProductImages?pid=" + pid)).Single()["url"]);
            Assert.Equal("800.00", (string)Service.Result(Service.Get("_productptype?mCatid=" + cat + "&pType=1")).Single()["Mrp"]);
            Assert.Equal("Weave", (string)Service.Result(Service.Get("_Brand?mCatid=" + menu)).Single()["IpbName"]);
            Assert.Equal("http://img/ls1.png", (string)Service.Result(Service.Get("_BrandWise?pbid=" + brand + "&mCatid=" + cat)).Single()["pImgUrl"]);
            // A different brand id with no products in this category yields a JSON null, not an
            // empty array.
            Assert.Equal(JTokenType.Null, Service.Result(Service.Get("_BrandWise?pbid=" + (brand + 1) + "&mCatid=" + cat)).Type);

            JToken wise = Service.Result(Service.Get("_subCategoryWise?type=" + sub + "&name=Linen")).Single();
            Assert.Equal("Weave", (string)wise["brand"]);
            Assert.Equal("12", (string)wise["Quantity"]);
            // The name filter matches part of the product name, so "Linen" finds the product and
            // "Wool" returns null.
            Assert.Equal(JTokenType.Null, Service.Result(Service.Get("_subCategoryWise?type=" + sub + "&name=Wool")).Type);

            JToken inCategory = Service.Result(Service.Get("_GetcategorywiswProductList?catid=" + cat)).Single();
            Assert.Equal("200", (string)inCategory["disc"]);
            Assert.Equal("40", (string)inCategory["BV"]);
            Assert.Contains(Service.Result(Service.Get("_VenderProductlist")), p => (string)p["pname"] == "Linen Shirt");
            // This matches the pentrybyid of 77 set in the product insert.
            Assert.Equal(pid, (long)Service.Result(Service.Get("_ProductlistsByBrid?pEntryById=77")).Single()["pid"]);
        }
    }
}
