/*
 * Declares the REST surface of a WCF service. Each operation pairs a method signature with an HTTP
 * verb and a URI template, and WCF's web programming model uses these attributes to route a
 * request, convert query-string values into the method's parameters and write the return value as
 * JSON. Almost every operation takes all of its inputs from the query string, including the POST,
 * PUT and DELETE ones, so their request bodies carry none of those values; the final purchase
 * operation is the one that reads a JSON body. Lookups return lists of DTOs, commands return a
 * string, and the trailing operations are task-based, so their responses are written once the
 * returned task completes. The contract holds no state and enforces no order between calls.
 */
namespace Api {
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Threading.Tasks;
    
    
    /// <summary>
    /// Only members marked OperationContract are exposed, and an implementing class must supply
    /// every one of them. Every operation except the last three uses BodyStyle Wrapped, so its JSON
    /// response is an object whose single property is the operation name followed by Result, for
    /// example {"GetServicesResult":[...]}; the operation name is the method name, not the route.
    /// </summary>
    [ServiceContract]
    public interface IMemberService {
        
        /// <summary>
        /// All four values bind from the query string by name, so a POST to
        /// ContactUs?Name=...&amp;Email=... supplies them and the body adds nothing. A query key
        /// that is left out binds as null instead of failing the request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="ContactUs?Name={Name}&Email={Email}&Phone={Phone}&Message={Message}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string ContactUs(string Name, string Email, string Phone, string Message);
        
        /// <summary>
        /// WebInvoke with Method GET behaves the same as WebGet. The query key Pas reaches the
        /// parameter pas because WCF matches template variables to parameter names without regard
        /// to case.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_login?uid={uid}&Pas={pas}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_login> mLogin(string uid, string pas);
        
        /// <summary>
        /// The template is a bare path with no variables, so routing ignores any query string a
        /// caller adds and nothing is bound.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Services", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Services> GetServices();
        
        /// <summary>
        /// The method name starts with an underscore, so the wrapped response property is
        /// _ContactDetailsResult. regno is a string here, while _ServiceRequestins types the same
        /// key as int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="_ContactDetails?regno={regno}&Name={Name}&Emailid={Emailid}&Mobile={Mobile}&Message={Message}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string _ContactDetails(string regno, string Name, string Emailid, string Mobile, string Message);
        
        /// <summary>
        /// regno and sid are int, so WCF converts them before the call. For example, regno=42 binds
        /// 42, but regno=abc or 3000000000 (above Int32.MaxValue, 2147483647) fails conversion, and
        /// the request errors without reaching the implementation. The template variable Sid binds
        /// to sid by the case-insensitive rule.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="_ServiceRequestins?regno={regno}&Mobile={Mobile}&Address={Address}&Sid={Sid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string _ServiceRequestins(int regno, string Mobile, string Address, int sid);
        
        /// <summary>
        /// regno is int, so a request that leaves the key out reaches the implementation as 0,
        /// exactly like regno=0.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetServicesRequest?regno={regno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_ServiceReqeust> GetServicesRequest(int regno);
        
        /// <summary>
        /// The route _maincategory differs from the method name. Clients call the route, but the
        /// wrapped response property follows the method name and is menuCategoryResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_maincategory", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_maincategory> menuCategory();
        
        /// <summary>
        /// mCatid is int here but string in getProduct, getbrand and getProducttype, which share
        /// the same query key. Only this operation rejects a non-numeric mCatid during binding.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Category?mCatid={mCatid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Category> Category(int mCatid);
        
        /// <summary>
        /// mCatid arrives as raw text, so mCatid=7 and mCatid=x both reach the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_product?mCatid={mCatid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_product> getProduct(string mCatid);
        
        /// <summary>
        /// The query lists fatherName before fName, but the signature puts fName first. Binding is
        /// by name, not position, so the order in either place can change independently. All
        /// fourteen values, including dob and pincode, arrive as strings, so any parsing is left to
        /// the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="UserReg?gender={gender}&side={side}&iCode={iCode}&fatherName={fatherName}&fName={fName}&address={address}&pincode={pincode}&State={State}&City={City}&mobile={mobile}&emailid={emailid}&pass={pass}&register={register}&dob={dob}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string UserReg(string gender, string side, string iCode, string fName, string fatherName, string address, string pincode, string State, string City, string mobile, string emailid, string pass, string register, string dob);
        
        /// <summary>
        /// All seven inputs, including OTP, tpass and apppass, are read from the query. varifytpass
        /// and varifytapppass use the same tpass and apppass key names.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="customerReg?iCode={iCode}&fName={fName}&mobile={mobile}&pass={pass}&OTP={OTP}&tpass={tpass}&apppass={apppass}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string customerReg(string iCode, string fName, string mobile, string pass, string OTP, string tpass, string apppass);
        
        /// <summary>
        /// mRegno is a string, so any text passes binding. An absent key arrives as null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="getuserprofile?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_userprofile> getuserprofile(string mRegno);
        
        /// <summary>
        /// Both sid and ctid are strings here, whereas getCitydetails takes its sid as int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="getbranchdetails?sid={sid}&ctid={ctid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_branch> getbranchdetails(string sid, string ctid);
        
        /// <summary>
        /// Takes no input and returns the list of _eventdetails built by the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_eventdetails", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_eventdetails> geteventdetails();
        
        /// <summary>
        /// Takes no input; the response is wrapped under getmeetingdetailsResult, following the
        /// method name rather than the route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_meetingDetails", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_meetingDetails> getmeetingdetails();
        
        /// <summary>
        /// SponsorID is passed through as text. The wrapper property is getSponsorNameResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_SponsorName?SponsorID={SponsorID}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_SponsorName> getSponsorName(string SponsorID);
        
        /// <summary>
        /// Takes no input; the route _State and the method name differ, and the response property
        /// follows the method name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_State", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_State> getStatedetails();
        
        /// <summary>
        /// sid is int, so sid=5 binds 5, while an absent key binds 0 and non-numeric text fails
        /// before the call.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_City?sid={sid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_City> getCitydetails(int sid);
        
        /// <summary>
        /// Takes no input and returns a list of _newsdetails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_newsdetails", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_newsdetails> getnewsdetails();
        
        /// <summary>
        /// pId is int and is converted before the call. The method's mixed casing carries into the
        /// wrapper name, pRoductdetailsResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Pdetails?pId={pId}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Pdetails> pRoductdetails(int pId);
        
        /// <summary>
        /// Returns a single decimal instead of a list; with the Wrapped style the JSON looks like
        /// {"GetBalanceResult":250.75}. etype is int here, so etype=2 binds 2 and text fails
        /// conversion, while requestepin accepts its etype as a string. The route segment is
        /// Getbalance, as written in the template.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="Getbalance?mRegno={mRegno}&etype={etype}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        decimal GetBalance(string mRegno, int etype);
        
        /// <summary>
        /// mRegno is passed as text; the result is a list of _accstatement rows.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_accstatement?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_accstatement> getaccStatement(string mRegno);
        
        /// <summary>
        /// Takes no input and returns a list of _courier.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_courier", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_courier> getcourier();
        
        /// <summary>
        /// The query key Shipaddress is bound through the template variable {shipAddid}, so the
        /// parameter named shipAddid receives it. WCF requires every template variable to match a
        /// parameter, so renaming one side without the other makes the service fail when it starts.
        /// taxamt, shipingcharge, the two totals and insertorder all arrive as strings, so parsing
        /// them is up to the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="InsertProductdetails?mRegno={mRegno}&paymode={paymode}&taxamt={taxamt}&shipingcharge={shipingcharge}&subTotalamount={subTotalamount}&Totalamount={Totalamount}&insertorder={insertorder}&Shipaddress={shipAddid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string InsertProductdetails(string mRegno, string paymode, string taxamt, string shipingcharge, string shipAddid, string subTotalamount, string Totalamount, string insertorder);
        
        /// <summary>
        /// mRegno is passed as text; the result is a list of _payoutincentive.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_payoutincentive?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_payoutincentive> getpayincentive(string mRegno);
        
        /// <summary>
        /// mRegno is passed as text; the result is a list of _Orderlist.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Orderlist?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Orderlist> getorderlist(string mRegno);
        
        /// <summary>
        /// mPoid is passed as a string and returned rows are _OrderlistDetails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_OrderlistDetails?mPoid={mPoid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_OrderlistDetails> getorderlistdetails(string mPoid);
        
        /// <summary>
        /// Takes no input; the result is a list of _bindkit.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_bindkit", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_bindkit> bindkit();
        
        /// <summary>
        /// Qnty and etype are strings, so Qnty=5 and Qnty=five both reach the implementation, and
        /// any conversion happens there.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="purchaseepin?mRegno={mRegno}&epas={epas}&Kid={Kid}&Qnty={Qnty}&etype={etype}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string purchaseepin(string mRegno, string epas, string Kid, string Qnty, string etype);
        
        /// <summary>
        /// WebGet fixes the verb to GET. The remaining settings match the WebInvoke GET operations,
        /// so the two attribute forms behave the same in this contract.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_AvailableEpin?mRegno={mRegno}&etype={etype}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_AvailableEpin> requestepin(string mRegno, string etype);
        
        /// <summary>
        /// The route TransEpinNumber and the method TransEpinnumber differ in case. Clients call
        /// the route, and the response is wrapped as TransEpinnumberResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="TransEpinNumber?fromReg={fromReg}&epinNumber={epinNumber}&Tologinid={Tologinid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string TransEpinnumber(string fromReg, string epinNumber, string Tologinid);
        
        /// <summary>
        /// The route _TransfermemberDetail maps to GetMemberDetails, and loginID is passed as text.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_TransfermemberDetail?loginID={loginID}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_TransfermemberDetail> GetMemberDetails(string loginID);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _EpinTransferList.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_EpinTransferList?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_EpinTransferList> transferepinlist(string mRegno);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _Downline.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_Downline?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Downline> getdownline(string mRegno);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _BinaryTree.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_BinaryTree?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_BinaryTree> getBinaryTree(string mRegno);
        
        /// <summary>
        /// PageNumber and PageSize are strings, so binding never rejects them. A request such as
        /// PageNumber=2&amp;PageSize=20 passes the texts "2" and "20" on for the implementation to
        /// interpret.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_Downlinedetails?childRegno={childRegno}&PageNumber={PageNumber}&PageSize={PageSize}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Downlinedetails> getdownlinedetails(string childRegno, string PageNumber, string PageSize);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _PvBvdetails.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_PvBvdetails?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_PvBvdetails> getpvbvdetails(string mRegno);
        
        /// <summary>
        /// Uses the same three query keys as getdownlinedetails, but the route is _Ddownlinedetails
        /// and the result type is _Ddownlinedetails.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_Ddownlinedetails?childRegno={childRegno}&PageNumber={PageNumber}&PageSize={PageSize}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Ddownlinedetails> getdirectdownlinebvdetails(string childRegno, string PageNumber, string PageSize);
        
        /// <summary>
        /// The types are mixed: mCatid is text and pType is int. So pType=1 binds 1, and an absent
        /// pType binds 0.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_productptype?mCatid={mCatid}&pType={pType}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_productptype> getProducttype(string mCatid, int pType);
        
        /// <summary>
        /// mCatid is bound as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Brand?mCatid={mCatid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Brand> getbrand(string mCatid);
        
        /// <summary>
        /// Both keys are int; pbid=3&amp;mCatid=7 binds 3 and 7, and non-numeric text in either one
        /// fails the request before the call.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_BrandWise?pbid={pbid}&mCatid={mCatid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_BrandWise> getBrandWise(int pbid, int mCatid);
        
        /// <summary>
        /// Returns a single string wrapped as ShippingChargeResult; caption is passed as text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="ShippingCharge?caption={caption}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string ShippingCharge(string caption);
        
        /// <summary>
        /// The query orders mobile before emailid, while the signature has emailid first.
        /// Name-based binding makes the order irrelevant.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="updateprofile?mRegno={mRegno}&fName={fName}&lName={lName}&mobile={mobile}&emailid={emailid}&pincode={pincode}&address={address}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string updateprofile(string mRegno, string fName, string lName, string emailid, string mobile, string pincode, string address);
        
        /// <summary>
        /// Eleven string inputs, all taken from the query string; the POST body carries none of
        /// them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="memReg?gender={gender}&iCode={iCode}&fName={fName}&address={address}&pincode={pincode}&State={State}&City={City}&mobile={mobile}&emailid={emailid}&pass={pass}&mloginid={mloginid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string memReg(string gender, string iCode, string fName, string address, string pincode, string State, string City, string mobile, string emailid, string pass, string mloginid);
        
        /// <summary>
        /// GET through WebInvoke; mRegno is passed as text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetInformation?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_GetInformation> getInformation(string mRegno);
        
        /// <summary>
        /// WebGet form; mRegno is passed as text and rows come back as _MemberDetails.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="MemberDetails?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_MemberDetails> getMDetails(string mRegno);
        
        /// <summary>
        /// The old and new values both travel as query values of a POST and reach the
        /// implementation as strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="ChangePass?mRegno={mRegno}&oldloginpass={oldloginpass}&newloginpass={newloginpass}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string ChangePass(string mRegno, string oldloginpass, string newloginpass);
        
        /// <summary>
        /// Takes no input; the result is a list of _Kit.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Kit", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Kit> getKitdetails();
        
        /// <summary>
        /// ReqDate, Amount and Qnty are strings, so date and number formats pass binding unchanged
        /// and are left to the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="EpinRequest?mRegno={mRegno}&Kid={Kid}&Qnty={Qnty}&ReqDate={ReqDate}&BankName={BankName}&Comment={Comment}&Amount={Amount}&PaymentMode={PaymentMode}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string EpinRequest(string mRegno, string Kid, string Qnty, string ReqDate, string BankName, string Comment, string Amount, string PaymentMode);
        
        /// <summary>
        /// KitID is bound as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_KitAmount?KitID={KitID}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_KitAmount> getKitKitAmount(string KitID);
        
        /// <summary>
        /// Takes no input; the result is a list of _getPayno.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_getPayno", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_getPayno> getPayno();
        
        /// <summary>
        /// mRegno is bound as a string through WebGet.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_mTree?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_mTree> getmtree(string mRegno);
        
        /// <summary>
        /// This tree query is keyed by pRegno instead of mRegno.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="_mTreepapulate?pRegno={pRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_mTreepapulate> getmtreepapulate(string pRegno);
        
        /// <summary>
        /// mRegno is bound as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_WelcomeLetter?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_WelcomeLetter> getWelcomeLetter(string mRegno);
        
        /// <summary>
        /// Takes no input; the result is a list of _Bank.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Bank", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Bank> getBankdetails();
        
        /// <summary>
        /// regno is int and the other eight values are strings, so only regno can fail conversion
        /// during binding.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="insertShipAdd?regno={regno}&mobile={mobile}&address={address}&landmark={landmark}&state={state}&city={city}&pincode={pincode}&street={street}&house={house}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string insertShipAdd(int regno, string mobile, string address, string landmark, string state, string city, string pincode, string street, string house);
        
        /// <summary>
        /// Both regno and said are strings here, while insertShipAdd takes regno as int and
        /// DltShipAdd takes said as short.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetShipAdd?regno={regno}&said={said}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_ShipAddress> GetShipAdd(string regno, string said);
        
        /// <summary>
        /// Uses the DELETE verb, and said is a short. For example, said=40000 is above
        /// Int16.MaxValue (32767) and fails conversion, while values from -32768 to 32767 bind.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="DELETE", UriTemplate="DltShipAdd?said={said}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string DltShipAdd(short said);
        
        /// <summary>
        /// Returns the same _product DTO as getProduct, but takes no category filter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="AllProductList", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_product> AllProductList();
        
        /// <summary>
        /// Takes no input and returns _ProductList rows.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="getProductList", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_ProductList> getProductList();
        
        /// <summary>
        /// subCatid is int, and an absent key binds 0.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_subCategory?subCatid={subCatid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_subCategory> _subCategory(int subCatid);
        
        /// <summary>
        /// Declared as IList instead of List; the JSON serializer still writes the result as an
        /// array.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="ProductImages?pid={pid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        IList<_ProductImages> ProductImages(string pid);
        
        /// <summary>
        /// The template variable mRegno binds to the parameter mregno through case-insensitive
        /// matching.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="Getsponsorlist?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<sponsorlist> Getsponsorlist(string mregno);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of levelincome.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetLevelincome?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<levelincome> getlevelincome(string mRegno);
        
        /// <summary>
        /// lvlid and mRegno both arrive as strings, and mRegno binds to mregno regardless of case.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetLevelincomedetails?lvlid={lvlid}&mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<levelincomedetails> getlevelincomedetails(string lvlid, string mregno);
        
        /// <summary>
        /// Returns a bool, wrapped as {"checheckidResult":true} or false.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_userid?uid={uid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        bool checheckid(string uid);
        
        /// <summary>
        /// Totalamount arrives as a string, so numeric parsing is left to the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="studentsale?uid={uid}&Totalamount={Totalamount}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string studentsale(string uid, string Totalamount);
        
        /// <summary>
        /// type is int and name is text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_subCategoryWise?type={type}&name={name}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_subCategoryWise> _subCategoryWise(int type, string name);
        
        /// <summary>
        /// The query key mobile is bound through the template variable {bid} to the parameter bid.
        /// ptype is int, so ptype=1 binds 1 and an absent key binds 0.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="forgetpass?mobile={bid}&ptype={ptype}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string forgetpass(string bid, int ptype);
        
        /// <summary>
        /// mobile is the only input and is read from the query of a POST.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="sendotp?mobile={mobile}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string sendotp(string mobile);
        
        /// <summary>
        /// All three values come from the query string as text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="forgetpasswordOPT?mobile={mobile}&otp={otp}&changPass={changPass}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string forgetpasswordOPT(string mobile, string otp, string changPass);
        
        /// <summary>
        /// A GET taking otp and mobile as text; the string result is wrapped as varifyotpResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="varifyotp?otp={otp}&mobile={mobile}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string varifyotp(string otp, string mobile);
        
        /// <summary>
        /// Seven string inputs, all taken from the query.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="sellwithus?Brand={Brand}&Website={Website}&App={App}&Contactperson={Contactperson}&Email={Email}&Address={Address}&Message={Message}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string sellwithus(string Brand, string Website, string App, string Contactperson, string Email, string Address, string Message);
        
        /// <summary>
        /// Unlike GetBalance, which returns one decimal for a given etype, this operation takes
        /// only mRegno and returns a list of _ALLBal.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetAllbalance?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_ALLBal> GetAllbalance(string mRegno);
        
        /// <summary>
        /// mRegno is int here, although most other operations take it as a string, so non-numeric
        /// values fail during binding.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetPaymentReceipt?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_PaymentReciept> GetPaymentReceipt(int mRegno);
        
        /// <summary>
        /// catid is bound as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_GetcategorywiswProductList?catid={catid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_GetcategorywiswProductList> GetcategorywiswProductList(string catid);
        
        /// <summary>
        /// Uses the PUT verb; both mpoid and reason are query values.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="PUT", UriTemplate="CancelOrder?mpoid={mpoid}&reason={reason}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string CancelOrder(string mpoid, string reason);
        
        /// <summary>
        /// callbackUrl travels as a query value, so the caller has to percent-encode any ? or &amp;
        /// inside it. Otherwise that URL's own query parts split into separate keys and the value
        /// is cut short.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="createchecksum?loginid={loginid}&regno={regno}&mpoid={mpoid}&orderId={orderId}&txnAmount={txnAmount}&callbackUrl={callbackUrl}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string createchecksum(string loginid, string regno, string mpoid, string orderId, string txnAmount, string callbackUrl);
        
        /// <summary>
        /// A PUT whose six values all arrive as query strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="PUT", UriTemplate="Updatepayment?paymentid={paymentid}&bankref={bankref}&mode={mode}&status={status}&orderid={orderid}&mpoid={mpoid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string Updatepayment(string paymentid, string bankref, string mode, string status, string orderid, string mpoid);
        
        /// <summary>
        /// The longest template, with twenty-one string inputs. Binding is by name, so the order of
        /// keys in the template and of parameters in the signature can differ freely.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="ShopRegister?iCode={iCode}&Category={Category}&Subcategory={Subcategory}&Shopid={Shopid}&Shopname={Shopname}&pass={pass}&Country={Country}&State={State}&City={City}&cpersonName={cpersonName}&address={address}&pincode={pincode}&Panno={Panno}&mobile={mobile}&emailid={emailid}&CPercent={CPercent}&fcomm={fcomm}&description={description}&BankName={BankName}&Shairper={Shairper}&gstno={gstno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string ShopRegister(string iCode, string Category, string Subcategory, string Shopid, string Shopname, string pass, string Country, string State, string City, string cpersonName, string address, string pincode, string Panno, string mobile, string emailid, string CPercent, string fcomm, string description, string BankName, string Shairper, string gstno);
        
        /// <summary>
        /// brid is bound as a string; the result is a list of _Qrcode.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Qrcode?brid={brid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Qrcode> Qrcode(string brid);
        
        /// <summary>
        /// amount and Billno arrive as strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="ShopPayment?regno={regno}&amount={amount}&brid={brid}&Billno={Billno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string ShopPayment(string regno, string amount, string brid, string Billno);
        
        /// <summary>
        /// brid is bound as a string; the route is _branchdetails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_branchdetails?brid={brid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_branchdetails> getbranchinfo(string brid);
        
        /// <summary>
        /// Pincode is a string, so its text, including any leading zeros, is kept exactly as sent.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Pincodebranch?Pincode={Pincode}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Pinbranchdetails> getbranchpincode(string Pincode);
        
        /// <summary>
        /// regno is a long on a PUT, so values beyond the int range bind, but text fails
        /// conversion.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="PUT", UriTemplate="subscription?regno={regno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string subscription(long regno);
        
        /// <summary>
        /// This status lookup takes regno as a string, unlike subscription, which takes it as a
        /// long.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="getbtnstatus?regno={regno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_subscriptionbtn> getbtnstatus(string regno);
        
        /// <summary>
        /// Takes no input; the result is a list of _SuperPrimeVendor.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_SuperPrimeVendor", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_SuperPrimeVendor> getSPM();
        
        /// <summary>
        /// Takes no input; the result is a list of _primevendor.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_primevendor", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_primevendor> getPM();
        
        /// <summary>
        /// latitude and longitude are strings, so a value such as 12.97 passes through as text.
        /// Returns the same _SuperPrimeVendor type as getSPM.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_SuperPrimeVendorLocationWise?latitude={latitude}&longitude={longitude}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_SuperPrimeVendor> getSPMLocationWise(string latitude, string longitude);
        
        /// <summary>
        /// Takes the same coordinate keys as getSPMLocationWise and returns the _primevendor type
        /// that getPM also returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_primevendorLocationWise?latitude={latitude}&longitude={longitude}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_primevendor> getPMLocationWise(string latitude, string longitude);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _EWStatement.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_EWStatement?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_EWStatement> getEWStatement(string mRegno);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _MyTeamMember.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_MyTeamMember?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_MyTeamMember> MyTeamMember(string mRegno);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _SPWStatement.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_SPWStatement?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_SPWStatement> getSPWStatement(string mRegno);
        
        /// <summary>
        /// mRegno is bound as a string; the result is a list of _PWStatement.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_PWStatement?mRegno={mRegno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_PWStatement> getPWStatement(string mRegno);
        
        /// <summary>
        /// mobile is a long, so a ten-digit value such as 9000000000, which exceeds Int32.MaxValue,
        /// still binds. Leading zeros are lost in the numeric conversion.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="RegOTP?mobile={mobile}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string RegOTP(long mobile);
        
        /// <summary>
        /// email is a string taken from the query of a POST.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="RegEOTP?email={email}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string RegEOTP(string email);
        
        /// <summary>
        /// regno and tpass both arrive as strings, and the result is a single string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="varifytpass?regno={regno}&tpass={tpass}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string varifytpass(string regno, string tpass);
        
        /// <summary>
        /// Takes the same shape as varifytpass, keyed by apppass instead.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="varifytapppass?regno={regno}&apppass={apppass}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string varifytapppass(string regno, string apppass);
        
        /// <summary>
        /// amount and paymenttype are strings; the method is paymentcharge and the route is
        /// UpiOrNonUPI.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="UpiOrNonUPI?amount={amount}&paymenttype={paymenttype}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<UpiOrNonUPI> paymentcharge(string amount, string paymenttype);
        
        /// <summary>
        /// regno is a long here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Dashboard?regno={regno}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Dashboard> getDashboard(long regno);
        
        /// <summary>
        /// The route _BranchCategory maps to GetMainCategory and takes no input.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_BranchCategory", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_BranchCategory> GetMainCategory();
        
        /// <summary>
        /// brid is bound as a string; the route spelling _Sattlement is what clients call.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Sattlement?brid={brid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_Sattlement> GeSattlement(string brid);
        
        /// <summary>
        /// Takes no input; the result is a list of _VenderProductlist.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_VenderProductlist", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_VenderProductlist> GetProductlists();
        
        /// <summary>
        /// A GET that returns a single string; regno, per and catid all arrive as text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GenerateReferal?regno={regno}&per={per}&catid={catid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string GenerateReferal(string regno, string per, string catid);
        
        /// <summary>
        /// pEntryById is bound as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_ProductlistsByBrid?pEntryById={pEntryById}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_ProductlistsByBrid> _ProductlistsByBrid(string pEntryById);
        
        /// <summary>
        /// Takes no input; the route is _Coupon_Deatils.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_Coupon_Deatils", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_CouponDeatils> _Coupon_Deatils();
        
        /// <summary>
        /// Brid is bound as a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="_getgoogleaddess?Brid={Brid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_googleaddess> _getgoogleaddess(string Brid);
        
        /// <summary>
        /// Coordinates and geoaddress are query values of a POST, so a geoaddress containing &amp;
        /// or # must be percent-encoded by the caller.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="_GoogleDeatilsaddresss?brid={brid}&latitude={latitude}&longitude={longitude}&geoaddress={geoaddress}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string _GoogleDeatilsaddresss(string brid, string latitude, string longitude, string geoaddress);
        
        /// <summary>
        /// Ten string inputs, all taken from the query.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="insertcard?UserId={UserId}&giftProductId={giftProductId}&amount={amount}&quantity={quantity}&name={name}&phoneno={phoneno}&email={email}&refreneceId={refreneceId}&status={status}&orderid={orderid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string insertcard(string UserId, string giftProductId, string amount, string quantity, string name, string phoneno, string email, string refreneceId, string status, string orderid);
        
        /// <summary>
        /// Takes no input; the result is a list of _giftcard.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="carddetails", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<_giftcard> carddetails();
        
        /// <summary>
        /// A POST with four string query values; the result is a single string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="_CardDeatilsupdate?status={status}&orderid={orderid}&userid={userid}&refreneceId={refreneceId}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        string _CardDeatilsupdate(string status, string orderid, string userid, string refreneceId);
        
        /// <summary>
        /// userid is bound as a string; the result is a list of cardmaterdetails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="cardmateralldetails?userid={userid}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        List<cardmaterdetails> cardmateralldetails(string userid);
        
        /// <summary>
        /// A task-based operation: WCF writes the response only after the returned task completes,
        /// and an exception from the task becomes a service error.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetHubbleTokenAsync", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        Task<string> GetHubbleTokenAsync();
        
        /// <summary>
        /// pageNo and pageLimit are int, so pageNo=1&amp;pageLimit=50 binds 1 and 50, while text in
        /// either one fails before the call. The response type is nested in MemberService.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="GET", UriTemplate="GetHubbleProductsAsync?pageNo={pageNo}&pageLimit={pageLimit}", BodyStyle=WebMessageBodyStyle.Wrapped, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        Task<Api.MemberService.HubbleProductResponse> GetHubbleProductsAsync(int pageNo, int pageLimit);
        
        /// <summary>
        /// Uses BodyStyle Bare, so the HubbleProducts object is written as the JSON root with no
        /// Result wrapper, unlike the operations above.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="GetHubbleProductByIdAsync?productId={productId}", BodyStyle=WebMessageBodyStyle.Bare, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        Task<Api.MemberService.HubbleProducts> GetHubbleProductByIdAsync(string productId);
        
        /// <summary>
        /// Also Bare, so the HubbleOrder object is the JSON root; clients must call the route
        /// exactly as spelled, GetHubbleOrderByIdAsyncc.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate="GetHubbleOrderByIdAsyncc?orderId={orderId}", BodyStyle=WebMessageBodyStyle.Bare, RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        Task<Api.MemberService.HubbleOrder> GetHubbleOrderByIdAsyncc(string orderId);
        
        /// <summary>
        /// The template has no variables and the body style defaults to Bare, so the JSON request
        /// body is deserialized directly into the HubbleRequestBody parameter. The
        /// HubbleProductResponses result is returned unwrapped.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", UriTemplate="GetHubblePurchaseGift", RequestFormat=WebMessageFormat.Json, ResponseFormat=WebMessageFormat.Json)]
        Task<Api.MemberService.HubbleProductResponses> GetHubblePurchaseGift(Api.MemberService.HubbleRequestBody bodyData);
    }
}
