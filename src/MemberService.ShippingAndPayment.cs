/*
 * Member order support: saving, listing and deleting shipping addresses, cancelling orders,
 * starting a gateway payment, recording its outcome, listing payment receipts and summarising
 * wallet balances. Each method runs one parameterised statement and maps the affected-row count or
 * result table to a status string, a list or null. createchecksum is the first step of payment and
 * gets a transaction token for an order id. Updatepayment is later called with the gateway's
 * result for the same order, and a successful transaction is then pushed through sp_UpdateOrder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using PaytmChecksum;

namespace Api
{
    public partial class MemberService : IMemberService
    {
        #region Shipping address
        public string insertShipAdd(int regno, string mobile, string address, string landmark, string state, string city, string pincode, string street, string house)
        {
            // The insert copies regno and the member's full name from member_master, so an unknown
            // regno inserts nothing and the method returns 'Some Error!!'.
            int res = ExecuteParamSql("insert into Reshipping_Address (regno,name,mobile,address,landmark,street,house,city,state,pincode) select regno,fname+' '+isnull(lname,''),@mobile,@address,@landmark,@street,@house,@city,@state,@pincode from member_master where regno=@regno",
                new SqlParameter("@regno", regno), new SqlParameter("@mobile", mobile), new SqlParameter("@address", address), new SqlParameter("@landmark", landmark),
                new SqlParameter("@street", street), new SqlParameter("@house", house), new SqlParameter("@city", city), new SqlParameter("@state", state), new SqlParameter("@pincode", pincode));
            return res > 0 ? "Add successfully!!" : "Some Error!!";
        }

        public List<_ShipAddress> GetShipAdd(string regno, string said)
        {
            // said '0', or a null said mapped to '0', returns all of the member's addresses, and
            // any other value narrows the result to that one address. For example, said '12'
            // matches only the row with said 12 and this regno.
            DataTable dt = GetParamTable("select * from Reshipping_Address where regno=@regno and (@said='0' or said=@said) order by said",
                new SqlParameter("@regno", Convert.ToInt64(regno)), new SqlParameter("@said", said ?? "0"));
            if (dt.Rows.Count > 0)
            {
                var List = from dr in dt.AsEnumerable()
                           select new _ShipAddress()
                           {
                               said = dr["said"].ToString(),
                               regno = dr["regno"].ToString(),
                               name = dr["name"].ToString(),
                               mobile = dr["mobile"].ToString(),
                               address = dr["address"].ToString(),
                               landmark = dr["landmark"].ToString(),
                               street = dr["street"].ToString(),
                               house = dr["house"].ToString(),
                               city = dr["city"].ToString(),
                               state = dr["state"].ToString(),
                               pincode = dr["pincode"].ToString()
                           };
                return List.ToList<_ShipAddress>();
            }
            else
                return null;
        }

        public string DltShipAdd(short said)
        {
            // Zero rows affected, as for an id that is already gone, gives 'Some Error!!'.
            int res = ExecuteParamSql("delete from Reshipping_Address where said=@said", new SqlParameter("@said", said));
            return res > 0 ? "Delete successfully!!" : "Some Error!!";
        }
        #endregion

        #region Orders and payment
        public string CancelOrder(string mpoid, string reason)
        {
            // Only an order still in status 0 can move to status 2. An order in any other status
            // is left as it is and reported as not cancellable.
            int res = ExecuteParamSql("update product_order set status=2,cancelreason=@reason where mpoid=@mpoid and status=0",
                new SqlParameter("@reason", reason), new SqlParameter("@mpoid", Convert.ToInt64(mpoid)));
            return res > 0 ? "Order Cancelled" : "Order can not be cancelled";
        }

        public string createchecksum(string loginid, string regno, string mpoid, string orderId, string txnAmount, string callbackUrl)
        {
            string mid = ConfigurationManager.AppSettings["PaytmMid"];
            // The property names of this anonymous object become the JSON field names, so renaming
            // them changes what the gateway receives.
            var body = new
            {
                requestType = "Payment",
                mid = mid,
                websiteName = ConfigurationManager.AppSettings["PaytmWebsite"],
                orderId = orderId,
                callbackUrl = callbackUrl,
                txnAmount = new { value = txnAmount, currency = "INR" },
                userInfo = new { custId = loginid }
            };
            string bodyJson = JsonConvert.SerializeObject(body);
            // The signature is computed over the exact bodyJson string that is sent, so the body
            // must not be serialised again or changed after this point.
            string signature = Checksum.generateSignature(bodyJson, ConfigurationManager.AppSettings["PaytmMerchantKey"]);
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The payload wraps the body together with a head that holds the signature, and
                // mid and orderId are repeated in the query string.
                string reply = client.UploadString(ConfigurationManager.AppSettings["PaytmUrl"] + "?mid=" + mid + "&orderId=" + orderId,
                    "{\"body\":" + bodyJson + ",\"head\":{\"signature\":\"" + signature + "\"}}");
                _ChecksumResponce responce = JsonConvert.DeserializeObject<_ChecksumResponce>(reply);
                // When txnToken is null, the gateway's result message is returned instead, so
                // callers get either a token or an error text in the same string.
                return responce.Body.txnToken ?? responce.Body.resultInfo.resultMsg;
            }
        }

        public string Updatepayment(string paymentid, string bankref, string mode, string status, string orderid, string mpoid)
        {
            int res = ExecuteParamSql("update product_order set paymentid=@paymentid,bankref=@bankref,paymentmode=@mode,paymentstatus=@status,txnorderid=@orderid where mpoid=@mpoid",
                new SqlParameter("@paymentid", paymentid), new SqlParameter("@bankref", bankref), new SqlParameter("@mode", mode),
                new SqlParameter("@status", status), new SqlParameter("@orderid", orderid), new SqlParameter("@mpoid", Convert.ToInt64(mpoid)));
            // The payment fields are saved for every status, but sp_UpdateOrder runs only when a
            // row matched and the status is exactly TXN_SUCCESS.
            if (res > 0 && status == "TXN_SUCCESS")
            {
                SqlParameter[] arrParam = {
                    new SqlParameter("@MPOID", Convert.ToInt64(mpoid)), new SqlParameter("@status", 1), new SqlParameter("@ADID", 0),
                    new SqlParameter("@IPAdd", "N/A"), new SqlParameter("@appComment", "Mobile_App"), new SqlParameter("@callfrom", 0),
                    new SqlParameter("@intResult", SqlDbType.Int) };
                // The last parameter is marked as output so the procedure can set @intResult. res
                // is then replaced by ExecuteSqlSP's return value, so the final message reflects
                // the procedure call and not the first update.
                arrParam[6].Direction = ParameterDirection.Output;
                res = objDut.ExecuteSqlSP(arrParam, "sp_UpdateOrder");
            }
            return res > 0 ? "Payment Updated" : "Some Error";
        }

        public List<_PaymentReciept> GetPaymentReceipt(int mRegno)
        {
            // The CASE maps reqstatus 0 to Pending, 1 to Approved and any other value to Reject.
            DataTable dt = GetParamTable("select tno,reqdate,amount,isnull(receipturl,'') as receipturl,(case when reqstatus=0 then 'Pending' when reqstatus=1 then 'Approved' else 'Reject' END) as status from epin_request where regno=@regno order by reqid",
                new SqlParameter("@regno", mRegno));
            if (dt.Rows.Count > 0)
            {
                // The index overload numbers rows from 1 in reqid order. Amounts use the
                // two-decimal fixed-point format under the current culture, so 1500 becomes
                // 1500.00, and dates are shown as dd/MM/yyyy.
                var List = dt.AsEnumerable().Select((dr, i) => new _PaymentReciept()
                {
                    sno = (i + 1).ToString(),
                    id = dr["tno"].ToString(),
                    reqdate = Convert.ToDateTime(dr["reqdate"].ToString()).ToString("dd/MM/yyyy"),
                    amt = String.Format("{0:f}", Convert.ToDouble(dr["amount"].ToString())),
                    url = dr["receipturl"].ToString(),
                    status = dr["status"].ToString()
                });
                return List.ToList<_PaymentReciept>();
            }
            else
                return null;
        }
        #endregion

        #region Wallets
        public List<_ALLBal> GetAllbalance(string mRegno)
        {
            // The result is always a one-element list. GetBalance is called with types 0, 1 and 2
            // for the three wallet fields, and each value is formatted with two decimals.
            List<_ALLBal> result = new List<_ALLBal>();
            result.Add(new _ALLBal()
            {
                EWallet = String.Format("{0:f}", GetBalance(mRegno, 0)),
                SPWallet = String.Format("{0:f}", GetBalance(mRegno, 1)),
                PWallet = String.Format("{0:f}", GetBalance(mRegno, 2))
            });
            return result;
        }
        #endregion
    }
}
