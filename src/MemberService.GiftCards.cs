/*
 * Holds the shared fields of MemberService together with coupon, branch-location and gift-card
 * methods. Gift-card orders are recorded in card_master. Later, _CardDeatilsupdate settles them
 * and credits cashback through Sp_giftcardtransaction once a card's status becomes 1. The remote
 * gift-card API, whose base address is the HubbleUrl app setting, is reached by async methods that
 * each fetch a fresh bearer token with GetHubbleTokenAsync before their own request, so every
 * remote call makes two HTTP round trips. These methods write failures to the console and return
 * null instead of throwing; the nested classes mirror the JSON sent and received.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Web.UI;
using Microsoft.SqlServer.Server;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using System.ServiceModel.Security;
using System.Net.Http.Headers;

namespace Api
{
    public partial class MemberService : IMemberService
    {

        /// <summary>
        /// These per-instance fields are shared by every method of the partial class; con is the
        /// single connection the other file's methods open and close around their commands.
        /// </summary>
        otp otp = new otp();
        DataUtility objDut = new DataUtility();
        /// <summary>
        /// The connection string is read from the "ConnectionStrings" entry each time a service
        /// object is created.
        /// </summary>
        SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionStrings"].ToString());
        int paymode_Con = 0;
        string strResult = null;

        /// <summary>
        /// Lists all coupons with their member's name, turning status 1 into CouponSuccess and 0
        /// into CouponPending. The price gets two decimals and the credit date keeps its default
        /// string form. Returns null when no coupon exists.
        /// </summary>
        public List<_CouponDeatils> _Coupon_Deatils()

        {
            DataTable dtcoupon = objDut.GetDataTable("select (mm.fname+' '+mm.lname)as name ,cd.Coupon_Number,cd.Coupon_Price,cd.Credit_date,(case When cd.status = 1 THEN 'CouponSuccess'WHEN cd.status = 0 THEN 'CouponPending' end) as status from member_master mm,Coupon_Deatils cd where  mm.regno = cd.regno");
            if (dtcoupon.Rows.Count > 0)

            {
                var Coupon_Deatil = dtcoupon.AsEnumerable().Select(dr => new _CouponDeatils

                {

                    Name = dr["name"].ToString(),
                    CouponNumber = dr["Coupon_Number"].ToString(),
                    CouponPrice = string.Format("{0:F}", Convert.ToDouble(dr["Coupon_Price"].ToString())),
                    CreditDate = dr["Credit_date"].ToString(),
                    Status = dr["status"].ToString()
                });
                return Coupon_Deatil.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the stored latitude, longitude and geocoded address for one branch id, or null
        /// when no branch row matches.
        /// </summary>
        public List<_googleaddess> _getgoogleaddess(string Brid)
        {
            DataTable dtaddress = objDut.GetDataTable("select latitude,longitude,geoaddress from branch_master where brid ='" + SqlLiteral(Brid) + "'");
            if (dtaddress.Rows.Count > 0)

            {
                var address = dtaddress.AsEnumerable().Select(dr => new _googleaddess

                {

                    latitude = dr["latitude"].ToString(),
                    longitude = dr["longitude"].ToString(),
                    geoaddress = dr["geoaddress"].ToString(),
                });
                return address.ToList();
            }
            else
                return null;
        }
        /// <summary>
        /// Overwrites a branch's coordinates and address with trimmed values, each passed through
        /// SqlLiteral before being placed in quotes. The success message appears only when a row
        /// changed, and the local strResult hides the class field of that name.
        /// </summary>
        public string _GoogleDeatilsaddresss(string brid, string latitude, string longitude, string geoaddress)
        {
            string strResult = null;
            string sql = "update branch_master set latitude='" + SqlLiteral(latitude.Trim()) + "', longitude='" + SqlLiteral(longitude.Trim()) + "',geoaddress='" + SqlLiteral(geoaddress.Trim()) + "' where brid='" + SqlLiteral(brid) + "'";
            int p = objDut.ExecuteSql(sql);
            if (p > 0)
            {
                strResult = "Address updated successfully";
            }
            else
            {
                strResult = "Some problem occurred";
            }
            return strResult;
        }

        /// <summary>
        /// Records a gift-card order in card_master with the values as given and the current local
        /// time as order_date. All values are bound as parameters.
        /// </summary>
        public string insertcard(string UserId, string giftProductId, string amount, string quantity, string name, string phoneno, string email, string refreneceId, string status, string orderid)
        {
            string res = "";
            SqlCommand cmd = new SqlCommand();
            // This local connection hides the class field, so the shared con is never touched; the
            // finally block closes it even when the insert throws, and the exception still reaches
            // the caller.
            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionStrings"].ToString());
            cmd.Connection = con;
            cmd.CommandText = "insert into card_master (UserId,giftProductId,amount,quantity,name,phoneno,email,refreneceId,status,orderid,order_date) values(@UserId,@giftProductId,@amount,@quantity,@name,@phoneno,@email,@refreneceId,@status,@orderid,@order_date)";
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@UserId", UserId);
            cmd.Parameters.AddWithValue("@giftProductId", giftProductId);
            cmd.Parameters.AddWithValue("@amount", amount);
            cmd.Parameters.AddWithValue("@quantity", quantity);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@phoneno", phoneno);
            cmd.Parameters.AddWithValue("@email", email);
            cmd.Parameters.AddWithValue("@refreneceId", refreneceId);
            cmd.Parameters.AddWithValue("@status", status);
            cmd.Parameters.AddWithValue("@orderid", orderid);
            cmd.Parameters.AddWithValue("@order_date", DateTime.Now);

            cmd.Connection = con;
            con.Open();
            int result;
            try
            {
                result = cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
            if (result > 0)
            {
                res = "Add successfully!!";
            }
            else
            {
                res = "Some Error!!";
            }
            return res;
        }
        /// <summary>
        /// Returns every Gift_Master row as strings, or null when the table is empty.
        /// </summary>
        public List<_giftcard> carddetails()
        {
            DataTable dtcard = objDut.GetDataTable("select * from Gift_Master ");
            if (dtcard.Rows.Count > 0)

            {
                var cards = dtcard.AsEnumerable().Select(dr => new _giftcard

                {

                    brandname = dr["brandname"].ToString(),
                    iconimageurl = dr["iconimageurl"].ToString(),
                    id = dr["id"].ToString(),
                    status = dr["status"].ToString(),
                    branddescription = dr["branddescription"].ToString(),
                    denominationtype = dr["denominationtype"].ToString(),
                    minamount = dr["minamount"].ToString(),
                    maxamount = dr["maxamount"].ToString(),
                    discount = dr["discount"].ToString(),
                });
                return cards.ToList();

            }
            else
                return null;
        }

        /// <summary>
        /// Settles a gift-card order. It sets status and orderid on the card_master rows with the
        /// given reference and user, but only where status is not already 1, so a settled order
        /// cannot be changed again. If the stored status is then 1, it gathers the amount, the
        /// product's discount and the brand name, and calls Sp_giftcardtransaction to credit
        /// cashback. Returns null when no row was updated, as on a repeat call for an order already
        /// at status 1, and the exception message if anything throws.
        /// </summary>
        public string _CardDeatilsupdate(string status, string orderid, string userid, string refreneceId)
        {
            string strResult = null;
            try
            {
                string sql = "update card_master set status='" + SqlLiteral(status) + "', orderid='" + SqlLiteral(orderid) + "' where refreneceId='" + SqlLiteral(refreneceId) + "' and userid='" + SqlLiteral(userid) + "' and status<>1";
                int result = objDut.ExecuteSql(sql);
                if (result > 0)
                {
                    // The status is read back from the table, so the cashback runs only when the
                    // value the database now holds is 1.
                    int cardstatus1 = Convert.ToInt32(objDut.GetScalar("select status from card_master where refreneceId ='" + SqlLiteral(refreneceId) + "' "));
                    if (cardstatus1 == 1)
                    {
                        string giftid1 = objDut.GetScalar("select  top 1 giftProductId from card_master where refreneceId ='" + SqlLiteral(refreneceId) + "' ").ToString();
                        string giftBr = objDut.GetScalar("select  brandname from gift_master where id ='" + SqlLiteral(giftid1) + "' ").ToString();
                        double Giftamt = Convert.ToDouble(objDut.GetScalar("select amount from card_master where refreneceId='" + SqlLiteral(refreneceId) + "'"));
                        // The discount percentage comes from Gift_Master by product id and is
                        // passed to the procedure alongside the order amount.
                        double Giftper = Convert.ToDouble(objDut.GetScalar("select gm.discount from card_master cm,Gift_Master gm where gm.id=cm.giftproductid and cm.giftProductId='" + SqlLiteral(giftid1) + "'"));

                        string memberRegno = objDut.GetScalar("select  userid from card_master where refreneceId='" + SqlLiteral(refreneceId) + "'").ToString();
                        string sql1 = "Sp_giftcardtransaction";
                        SqlParameter[] sqlParam ={new SqlParameter("@mRegNo",SqlDbType.BigInt), new SqlParameter("@Amount", SqlDbType.Money, 8),
                                    new SqlParameter("@Giftdisper", SqlDbType.Money, 8),
                                    new SqlParameter("@transType", SqlDbType.VarChar, 500),
                                    new SqlParameter("@remark", SqlDbType.VarChar, 500),
                                    new SqlParameter("@etype", SqlDbType.Int, 4),
                                    new SqlParameter("@intResult", SqlDbType.Int)
                                };
                        sqlParam[0].Value = memberRegno;
                        sqlParam[1].Value = Giftamt;
                        sqlParam[2].Value = Giftper;
                        sqlParam[3].Value = "Instant Cashback From Brand ";
                        sqlParam[4].Value = "Instant Cashback From Brand(" + giftBr + ")";
                        // etype 2 and the transaction text are fixed; the remark adds the brand
                        // name in parentheses.
                        sqlParam[5].Value = 2;
                        sqlParam[6].Direction = ParameterDirection.Output;
                        int intD = objDut.ExecuteSqlSP(sqlParam, sql1);
                        // Only a positive result from ExecuteSqlSP counts as a completed cashback.
                        if (intD > 0)
                        {
                            strResult = "Your cashback has been successfully completed!Take advantage of our upcoming offers to earn more cashback!";
                        }
                        else
                        {
                            strResult = "Try Again";
                        }
                    }
                    else
                    {
                        strResult = "Please Update the status 1";
                    }
                }
            }
            catch (Exception ex)
            {
                strResult = ex.Message;
            }
            return strResult;
        }

        /// <summary>
        /// Lists a user's gift-card orders, newest giftorderid first, each joined to its product's
        /// icon. Orders whose product is missing from gift_master are dropped by the inner join.
        /// The amount gets two decimals.
        /// </summary>
        public List<cardmaterdetails> cardmateralldetails(string userid)
        {
            DataTable dtcard = objDut.GetDataTable("select cm.giftorderid ,cm.userid,cm.giftproductid,cm.amount,cm.quantity,cm.name,cm.phoneno,cm.email,cm.refreneceid,cm.status,cm.orderid,gm.iconimageurl from " +
                " card_master cm,gift_master gm where cm.giftproductid=gm.id and userid='" + SqlLiteral(userid) + "'order by cm.giftorderid desc");
            if (dtcard.Rows.Count > 0)
            {
                var cards = dtcard.AsEnumerable().Select(dr => new cardmaterdetails
                {
                    giftproductid = dr["giftproductid"].ToString(),
                    amount = string.Format("{0:F}", Convert.ToDouble(dr["amount"].ToString())),
                    quantity = dr["quantity"].ToString(),
                    Name = dr["Name"].ToString(),
                    Phoneno = dr["Phoneno"].ToString(),
                    email = dr["email"].ToString(),
                    status = dr["status"].ToString(),
                    refreneceId = dr["refreneceId"].ToString(),
                    orderid = dr["orderid"].ToString(),
                    iconimageurl = dr["iconimageurl"].ToString()
                });
                return cards.ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Logs in to the remote API with a fixed key name and value, and returns the Token field
        /// of the JSON reply. Any failure, including a non-success status that
        /// EnsureSuccessStatusCode turns into an exception, is written to the console and yields
        /// null.
        /// </summary>
        public async Task<string> GetHubbleTokenAsync()
        {
            try
            {
                // ServicePointManager.SecurityProtocol is process-wide, so this setting applies to
                // every later outgoing connection in the application, not just this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;

                var baseUrl = ConfigurationManager.AppSettings["HubbleUrl"] + "/auth/login";

                var requestBody = new
                {
                    apiKeyName = "YOUR_HUBBLE_API_KEY_NAME",
                    apiKeyValue = "YOUR_HUBBLE_API_KEY_VALUE"
                };

                // The anonymous object's property names become the JSON keys apiKeyName and
                // apiKeyValue.
                string json = JsonConvert.SerializeObject(requestBody);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = await client.PostAsync(baseUrl, content);
                    response.EnsureSuccessStatusCode();

                    string responseString = await response.Content.ReadAsStringAsync();
                    HubbleTokenResponse hubbleResponse = JsonConvert.DeserializeObject<HubbleTokenResponse>(responseString);

                    return hubbleResponse?.Token;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error while fetching Hubble token: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Fetches one page of the product catalogue, passing pageNo and limit in the query string.
        /// A missing token, an HTTP error or unreadable JSON all return null, so callers cannot
        /// tell these cases apart.
        /// </summary>
        public async Task<HubbleProductResponse> GetHubbleProductsAsync(int pageNo, int pageLimit)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;

                string token = await GetHubbleTokenAsync();
                if (string.IsNullOrEmpty(token))
                {
                    return null;
                }

                string baseUrl = ConfigurationManager.AppSettings["HubbleUrl"] + "/products";
                string urlWithParams = $"{baseUrl}?pageNo={pageNo}&limit={pageLimit}";

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    HttpResponseMessage response = await client.GetAsync(urlWithParams);
                    response.EnsureSuccessStatusCode();

                    string responseContent = await response.Content.ReadAsStringAsync();
                    HubbleProductResponse result = JsonConvert.DeserializeObject<HubbleProductResponse>(responseContent);

                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error while fetching Hubble products: " + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Shape of the login reply; the methods here read only Token.
        /// </summary>
        public class HubbleTokenResponse
        {
            public string Token { get; set; }
            public int ExpiresInSecs { get; set; }
        }

        public class ProductItem
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }
        /// <summary>
        /// Fetches a single product by id and logs the raw JSON before reading it into
        /// HubbleProducts. The settings skip JSON fields with no matching property, and leave
        /// properties at their defaults when the JSON value is null.
        /// </summary>
        public async Task<HubbleProducts> GetHubbleProductByIdAsync(string productId)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
                string token = await GetHubbleTokenAsync();

                if (string.IsNullOrEmpty(token))
                {
                    Console.WriteLine("Failed to retrieve token.");
                    return null;
                }

                string url = $"{ConfigurationManager.AppSettings["HubbleUrl"]}/products/{productId}";

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    HttpResponseMessage response = await client.GetAsync(url);
                    response.EnsureSuccessStatusCode();

                    string responseContent = await response.Content.ReadAsStringAsync();
                    Console.WriteLine("Response JSON: " + responseContent);

                    HubbleProducts result = JsonConvert.DeserializeObject<HubbleProducts>(responseContent, new JsonSerializerSettings
                    {
                        MissingMemberHandling = MissingMemberHandling.Ignore,
                        NullValueHandling = NullValueHandling.Ignore
                    });

                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error while fetching product by ID: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Instruction block used by HubbleProduct in catalogue pages; HowToUseInstruction has the
        /// same shape and serves HubbleProducts.
        /// </summary>
        public class HowToUseInstructionn
        {
            public string retailMode { get; set; }
            public string retailModeName { get; set; }
            public List<string> instructions { get; set; }
        }

        /// <summary>
        /// Amount limits from catalogue pages, with decimal amounts so fractional values
        /// deserialize. The two per-denomination limits are nullable so a JSON null leaves them
        /// empty.
        /// </summary>
        public class HubbleAmountRestrictions
        {
            public decimal minAmount { get; set; }
            public decimal maxAmount { get; set; }
            public decimal minOrderAmount { get; set; }
            public decimal maxOrderAmount { get; set; }
            public decimal minVoucherAmount { get; set; }
            public decimal maxVoucherAmount { get; set; }
            public int maxVouchersPerOrder { get; set; }
            public int? maxVouchersPerDenomination { get; set; }
            public int? maxDenominationsPerOrder { get; set; }
            public List<decimal> denominations { get; set; }
        }
        /// <summary>
        /// One product in a catalogue page; voucherExpiryInMonths and variantDetails are typed as
        /// object so any JSON shape is accepted there.
        /// </summary>
        public class HubbleProduct
        {
            public string id { get; set; }
            public string status { get; set; }
            public string retailMode { get; set; }
            public string retailModeName { get; set; }
            public string instructions { get; set; }
            public string title { get; set; }
            public string brandDescription { get; set; }
            public string denominationType { get; set; }
            public string cardType { get; set; }
            public string redemptionType { get; set; }
            public string iconImageUrl { get; set; }
            public List<HowToUseInstructionn> howToUseInstructions { get; set; }
            public bool canBalanceBeFetched { get; set; }
            public object voucherExpiryInMonths { get; set; }
            public List<object> variantDetails { get; set; }
            public List<string> termsAndConditions { get; set; }
            public HubbleAmountRestrictions amountRestrictions { get; set; }
        }

        /// <summary>
        /// Catalogue page envelope: the products in data and the total count reported by the
        /// service.
        /// </summary>
        public class HubbleProductResponse
        {
            public List<HubbleProduct> data { get; set; }
            public int total { get; set; }
        }
        /// <summary>
        /// Amount limits for the single-product reply; unlike HubbleAmountRestrictions, the amounts
        /// are int and the per-denomination limits are object.
        /// </summary>
        public class AmountRestrictions
        {
            public int minAmount { get; set; }
            public int maxAmount { get; set; }
            public int minOrderAmount { get; set; }
            public int maxOrderAmount { get; set; }
            public int minVoucherAmount { get; set; }
            public int maxVoucherAmount { get; set; }
            public int maxVouchersPerOrder { get; set; }
            public object maxVouchersPerDenomination { get; set; }
            public object maxDenominationsPerOrder { get; set; }
            public List<decimal> denominations { get; set; }
        }

        /// <summary>
        /// Json.NET matches property names without regard to case by default, so OFFLINE binds to
        /// the matching key in usageInstructions.
        /// </summary>
        public class UsageInstructions
        {
            public List<string> OFFLINE { get; set; }
        }

        public class HowToUseInstruction
        {
            public string retailMode { get; set; }
            public string retailModeName { get; set; }
            public List<string> instructions { get; set; }
        }
        /// <summary>
        /// Full product detail from the single-product call, adding category, tags, thumbnail,
        /// logo, terms URL and usage instructions to what HubbleProduct carries.
        /// </summary>
        public class HubbleProducts
        {
            public string id { get; set; }
            public string status { get; set; }
            public string title { get; set; }
            public string brandDescription { get; set; }
            public List<string> category { get; set; }
            public List<string> tags { get; set; }
            public string denominationType { get; set; }
            public string cardType { get; set; }
            public string redemptionType { get; set; }
            public AmountRestrictions amountRestrictions { get; set; }
            public string iconImageUrl { get; set; }
            public string thumbnailUrl { get; set; }
            public string logoUrl { get; set; }
            public string tncUrl { get; set; }
            public List<string> termsAndConditions { get; set; }
            public UsageInstructions usageInstructions { get; set; }
            public List<HowToUseInstruction> howToUseInstructions { get; set; }
            public bool canBalanceBeFetched { get; set; }
            public object voucherExpiryInMonths { get; set; }
            public List<object> variantDetails { get; set; }
        }





        /// <summary>
        /// A voucher in an order reply as read by GetHubbleOrderByIdAsyncc; validTill stays as
        /// text.
        /// </summary>
        public class Voucher
        {
            public string id { get; set; }
            public string cardType { get; set; }
            public string cardPin { get; set; }
            public string cardNumber { get; set; }
            public string validTill { get; set; }
            public decimal amount { get; set; }
        }

        /// <summary>
        /// Order reply holding the status, the vouchers issued and failureReason.
        /// </summary>
        public class HubbleOrder
        {
            public string id { get; set; }
            public string referenceId { get; set; }
            public string status { get; set; }
            public List<Voucher> vouchers { get; set; }
            public string failureReason { get; set; }
        }

        /// <summary>
        /// Fetches an order by id and returns it deserialized, with the same token step and
        /// console-and-null error handling as the other remote calls.
        /// </summary>
        public async Task<HubbleOrder> GetHubbleOrderByIdAsyncc(string orderId)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
                string token = await GetHubbleTokenAsync();

                if (string.IsNullOrEmpty(token))
                {
                    Console.WriteLine("Failed to retrieve token.");
                    return null;
                }

                string url = $"{ConfigurationManager.AppSettings["HubbleUrl"]}/orders/{orderId}";

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    HttpResponseMessage response = await client.GetAsync(url);
                    response.EnsureSuccessStatusCode();

                    string responseContent = await response.Content.ReadAsStringAsync();
                    Console.WriteLine("Order JSON received.");

                    HubbleOrder result = JsonConvert.DeserializeObject<HubbleOrder>(responseContent);

                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error while fetching order by ID: " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// One line of a purchase: a face value and how many vouchers to issue at that value.
        /// </summary>
        public class DenominationDetail
        {
            public int denomination { get; set; }
            public int quantity { get; set; }
        }

        public class CustomerDetails
        {
            public string name { get; set; }
            public string phoneNumber { get; set; }
            public string email { get; set; }
        }

        /// <summary>
        /// Body posted to the orders endpoint; GetHubblePurchaseGift overwrites referenceId, so any
        /// value the caller sets is replaced.
        /// </summary>
        public class HubbleRequestBody
        {
            public string productId { get; set; }
            public string referenceId { get; set; }
            public int amount { get; set; }
            public List<DenominationDetail> denominationDetails { get; set; }
            public CustomerDetails customerDetails { get; set; }
        }

        /// <summary>
        /// Same fields as Voucher; used for the vouchers in purchase replies.
        /// </summary>
        public class Vouchers
        {
            public string id { get; set; }
            public string cardType { get; set; }
            public string cardPin { get; set; }
            public string cardNumber { get; set; }
            public string validTill { get; set; }
            public decimal amount { get; set; }
        }

        /// <summary>
        /// Field-level detail inside an error reply.
        /// </summary>
        public class SubError
        {
            public string fieldName { get; set; }
            public string message { get; set; }
            public string debugMessage { get; set; }
        }

        /// <summary>
        /// One type for both outcomes of a purchase: a successful order fills id, status and
        /// vouchers, while an error reply fills code, message, debugMessage and subErrors.
        /// </summary>
        public class HubbleProductResponses
        {
            public string id { get; set; }
            public string code { get; set; }
            public string message { get; set; }
            public string requestId { get; set; }
            public string debugMessage { get; set; }
            public List<SubError> subErrors { get; set; }
            public string referenceId { get; set; }
            public string status { get; set; }
            public List<Vouchers> vouchers { get; set; }
            public string failureReason { get; set; }
        }

        /// <summary>
        /// Places a gift-card order. After getting a token, it stamps the body with a new
        /// referenceId, posts it as JSON and returns the parsed reply. A non-success status is not
        /// thrown; the error body is read into the same type, so callers must check code and
        /// message. Null comes back only when no token was obtained or an exception occurred.
        /// </summary>
        public async Task<HubbleProductResponses> GetHubblePurchaseGift(HubbleRequestBody bodyData)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
                string token = await GetHubbleTokenAsync();

                if (string.IsNullOrEmpty(token))
                {
                    return null;
                }

                // The reference is "ORDER_" followed by the UTC time as 17 digits: year, month,
                // day, hour, minute, second and milliseconds.
                bodyData.referenceId = "ORDER_" + DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
                using (HttpClient client = new HttpClient())
                {
                    string apiUrl = ConfigurationManager.AppSettings["HubbleUrl"] + "/orders";

                    // Accept is cleared before JSON is added, so the request asks for JSON only.
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                    string jsonBody = JsonConvert.SerializeObject(bodyData);
                    StringContent content = new StringContent(jsonBody, System.Text.Encoding.UTF8, "application/json");

                    HttpResponseMessage response = await client.PostAsync(apiUrl, content);
                    if (!response.IsSuccessStatusCode)
                    {
                        string responseString = await response.Content.ReadAsStringAsync();
                        Console.WriteLine("Error Response: " + responseString);
                        return JsonConvert.DeserializeObject<HubbleProductResponses>(responseString);
                    }

                    string responseContent = await response.Content.ReadAsStringAsync();
                    HubbleProductResponses result = JsonConvert.DeserializeObject<HubbleProductResponses>(responseContent);
                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                return null;
            }
        }

    }
    /// <summary>
    /// Branch record for service replies; the Order values set the member sequence for a serializer
    /// that honours DataMember.
    /// </summary>
    public class _branch
    {
        [DataMember(Order = 0)]
        public string brcode { get; set; }
        [DataMember(Order = 1)]
        public string brname { get; set; }
        [DataMember(Order = 2)]
        public string braddress { get; set; }
        [DataMember(Order = 3)]
        public string mobileNo { get; set; }

    }
}
