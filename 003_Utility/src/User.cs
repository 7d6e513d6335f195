/*
 * Holds a logged-in dealer's company profile and salesperson details, loaded lazily by scraping
 * account pages and saved back through form posts. Company getters first read province, which
 * fetches the company page through InitCompanyInfo while its backing field is empty. Salesperson
 * getters read salesman_name, which calls InitUserInfo in the same way. Login must succeed first,
 * and user_passport and password must be set, because GetWebPageContent uses them to log in again
 * when a fetch lands on the login form. After a successful save the matching trigger field is
 * cleared, so the next read reloads the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Net;
using System.Web;
using Utility.Common.User;
using Utility.Data.Enum;

namespace Utility
{
    public class User
    {


        public string zh_name
        {
            get
            {
                // The discarded read is kept for its side effect: while _province is empty it runs
                // InitCompanyInfo, so this getter returns loaded data, or an empty string in place
                // of null.
                var notUse = province;
                return _zh_name ?? string.Empty;
            }
            set
            {
                _zh_name = value;
            }
        }

        public string business_num
        {
            get
            {
                var notUse = province;
                return _business_num ?? string.Empty;
            }
            set
            {
                _business_num = value;
            }
        }

        public string com_fullname
        {
            get
            {
                var notUse = province;
                return _com_fullname ?? string.Empty;
            }
            set
            {
                _com_fullname = value;
            }
        }

        public string com_shortname
        {
            get
            {
                var notUse = province;
                return _com_shortname ?? string.Empty;
            }
            set
            {
                _com_shortname = value;
            }
        }

        /// <summary>
        /// Dealer type code taken from the checked dealer.type radio button; it stays 0, or keeps
        /// its last value, when no checked button is found.
        /// </summary>
        public int dealertype
        {
            get
            {
                var notUse = province;
                return _dealertype;
            }
            set
            {
                _dealertype = value;
            }
        }

        /// <summary>
        /// Public, so writes here bypass the setter. ModelList fills it from the hidbrandmodel
        /// input and sends it as dealer.com_main_brand.
        /// </summary>
        public string _ModelList = null;

        public string ModelList
        {
            get
            {
                var notUse = province;
                return _ModelList ?? string.Empty;
            }
            set
            {
                _ModelList = value;
            }
        }

        public string com_corp
        {
            get
            {
                var notUse = province;
                return _com_corp ?? string.Empty;
            }
            set
            {
                _com_corp = value;
            }
        }

        public string com_group
        {
            get
            {
                var notUse = province;
                return _com_group ?? string.Empty;
            }
            set
            {
                _com_group = value;
            }
        }

        /// <summary>
        /// 车辆置换 价值评估 代办过户 车辆美容 代办验车 代办上牌 代办转籍
        /// 车辆维修 代办保险 补办手续 车辆寄售 试乘试驾 分期贷款 延长质保 整备翻新
        /// </summary>
        public string com_service
        {
            get
            {
                var notUse = province;
                return _com_service ?? string.Empty;
            }
            set
            {
                _com_service = value;
            }
        }



        /// <summary>
        /// The numeric values are dealer type codes. Code 1 is absent here, and
        /// NotSupportAccountType makes Login refuse it.
        /// </summary>
        public enum dealertype_list
        {
            d4s店 = 2,
            其他 = 3,
            租赁公司 = 4,
            经纪公司 = 5,
            搜狐管理员 = 7,
            广告管理员 = 9,
        }

        /// <summary>
        /// Fifteen members in the same order as the services listed on com_service, numbered 0 to
        /// 14 by default.
        /// </summary>
        public enum com_service_list
        {
            车辆置换,                       
            价值评估,                       
            代办过户,                      
            车辆美容,                       
            代办验车,                       
            代办上牌,                       
            代办转籍,                       
            车辆维修,                                
            代办保险,                       
            补办手续,                       
            车辆寄售,                       
            试乘试驾,                       
            分期贷款,                       
            延长质保,                       
            整备翻新, 
        }

        /// <summary>
        /// Lazy-load trigger for every company field. While _province is null or empty, each read
        /// calls InitCompanyInfo again, so a page that yields no province code is fetched again on
        /// every read. This getter can return null, for example after saveCompanyInfo cleared it
        /// and the refetch got an empty page. A company field set while _province is still empty is
        /// overwritten by the load that the next getter read starts.
        /// </summary>
        public string province
        {
            get
            {
                if (string.IsNullOrEmpty(_province))
                    InitCompanyInfo();
                return _province;
            }
            set
            {
                _province = value;
            }
        }

        public string city
        {
            get
            {
                var notUse = province;
                return _city ?? string.Empty;
            }
            set
            {
                _city = value;
            }
        }

        public string address
        {
            get
            {
                var notUse = province;
                return _address ?? string.Empty;
            }
            set
            {
                _address = value;
            }
        }

        public string com_map
        {
            get
            {
                var notUse = province;
                return _com_map ?? string.Empty;
            }
            set
            {
                _com_map = value;
            }
        }

        public string contact_name
        {
            get
            {
                var notUse = province;
                return _contact_name ?? string.Empty;
            }
            set
            {
                _contact_name = value;
            }
        }

        public string phone
        {
            get
            {
                var notUse = province;
                return _phone ?? string.Empty;
            }
            set
            {
                _phone = value;
            }
        }

        public string telephone
        {
            get
            {
                var notUse = province;
                return _telephone ?? string.Empty;
            }
            set
            {
                _telephone = value;
            }
        }

        public string email
        {
            get
            {
                var notUse = province;
                return _email ?? string.Empty;
            }
            set
            {
                _email = value;
            }
        }

        public string qq
        {
            get
            {
                var notUse = province;
                return _qq ?? string.Empty;
            }
            set
            {
                _qq = value;
            }
        }

        /// <summary>
        /// Trigger for the salesperson fields: while _salesman_name is empty each read calls
        /// InitUserInfo. saveInitUserInfo nulls it so the next read reloads, and a failed reload
        /// leaves null here.
        /// </summary>
        public string salesman_name
        {
            get
            {
                if (string.IsNullOrEmpty(_salesman_name))
                    InitUserInfo();
                return _salesman_name;
            }
            set
            {
                _salesman_name = value;
            }
        }

        public string salesman_phone
        {
            get
            {
                // InitUserInfo never fills _salesman_phone, so this returns only what was set;
                // saveInitUserInfo sends the joined dealerPhoto parts under that name instead.
                var notUse = salesman_name;
                return _salesman_phone ?? string.Empty;
            }
            set
            {
                _salesman_phone = value;
            }
        }

        public string salesman_telephone
        {
            get
            {
                var notUse = salesman_name;
                return _salesman_telephone ?? string.Empty;
            }
            set
            {
                _salesman_telephone = value;
            }
        }

        public string salesman_office
        {
            get
            {
                var notUse = salesman_name;
                return _salesman_office ?? string.Empty;
            }
            set
            {
                _salesman_office = value;
            }
        }

        public string lastlogintime
        {
            get
            {
                var notUse = salesman_name;
                return _lastlogintime ?? string.Empty;
            }
            set
            {
                _lastlogintime = value;
            }
        }

        /// <summary>
        /// The three dealerPhoto parts are loaded from inputs of the same ids and are joined with
        /// hyphens when saved.
        /// </summary>
        public string dealerPhoto1
        {
            get
            {
                var notUse = salesman_name;
                return _dealerPhoto1 ?? string.Empty;
            }
            set
            {
                _dealerPhoto1 = value;
            }
        }

        public string dealerPhoto2
        {
            get
            {
                var notUse = salesman_name;
                return _dealerPhoto2 ?? string.Empty;
            }
            set
            {
                _dealerPhoto2 = value;
            }
        }

        public string dealerPhoto3
        {
            get
            {
                var notUse = salesman_name;
                return _dealerPhoto3 ?? string.Empty;
            }
            set
            {
                _dealerPhoto3 = value;
            }
        }


        public string UserAuth
        {
            get
            {
                var notUse = salesman_name;
                return _UserAuth ?? string.Empty;
            }
            set
            {
                _UserAuth = value;
            }
        }

        public string DataSource
        {
            get
            {
                var notUse = salesman_name;
                return _DataSource ?? string.Empty;
            }
            set
            {
                _DataSource = value;
            }
        }

        /// <summary>
        /// Built anew on each read. Its keys are dealer type codes that Login refuses with
        /// NotSupportAccountType; the only key is 1, labelled as individual.
        /// </summary>
        public Dictionary<int, string> NotSupportAccountType
        {
            get
            {
                return new Dictionary<int, string>()
                                 {
                                     {1, "个人"},
                                 };
            }
        }

        private string _zh_name;
        private string _business_num;
        private string _com_fullname;
        private string _com_shortname;
        private int _dealertype;
        private string _com_corp;
        private string _com_group;
        private string _com_service;

        private string _city;
        private string _address;
        private string _com_map;
        private string _contact_name;
        private string _phone;
        private string _telephone;
        private string _email;
        private string _qq;

        private string _salesman_phone;
        private string _salesman_telephone;
        private string _salesman_office;
        private string _lastlogintime;
        private string _dealerPhoto1;
        private string _dealerPhoto2;
        private string _dealerPhoto3;
        private string _UserAuth;
        private string _DataSource;
        private string _isQualityUser;


        /// <summary>
        /// 是否为重点用户
        /// </summary>
        public bool IsQualityUser
        {
            get
            {
                var notUse = salesman_name;
                // The park pattern captures only numbers starting with 1 to 9, so a park value of
                // 0 cannot be captured; only a non-empty capture makes this true.
                return !string.IsNullOrEmpty(_isQualityUser);
            }
        }

        /// <summary>
        /// Replaced by each Login call, so it holds that login's cookies; GetWebPageContent uses it
        /// for the download retried after a re-login.
        /// </summary>
        public WebClientEx UserWebTool = new WebClientEx();

        /// <summary>
        /// Both are reset to 0 by InitCompanyInfo and changed nowhere else in this class.
        /// </summary>
        public int headerBrand = 0;
        public int headerModel = 0;

        /// <summary>
        /// Starts empty so that the first company getter read loads the page.
        /// </summary>
        private string _province = "";
        /// <summary>
        /// Credentials for the automatic re-login in GetWebPageContent. Login does not fill them,
        /// so callers must set them.
        /// </summary>
        public string user_passport = "";
        public string password = "";
        /// <summary>
        /// Starts empty so that the first salesperson getter read calls InitUserInfo.
        /// </summary>
        private string _salesman_name = "";



        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public TBoolResult<string> Login(string username, string password)
        {
            var returnValue = new TBoolResult<string>();

            try
            {
                // The configured login URL is a format string with slot {0} for the name, {1} for
                // the password and {2} for the random number.
                var url = ConfigOpts.GetKeyOfValue("loginUrl");
                // A random number in the URL makes each request distinct, so a cached reply is not
                // reused. Name and password are URL-encoded, so '&' or '#' in them reach the site.
                url = string.Format(url, HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password), new Random().NextDouble());

                // A fresh client drops the cookies of any earlier session, and the new session's
                // cookies stay in UserWebTool.
                UserWebTool = new WebClientEx();
                var data = UserWebTool.DownloadData(url);

                var strHtml = Encoding.GetEncoding("gbk").GetString(data);

                if (!string.IsNullOrEmpty(strHtml))
                {

                    // The reply is a script assignment; removing the "var data=" prefix leaves the
                    // JSON object, so var data={...} becomes {...}.
                    strHtml = strHtml.Replace("var data=", "");

                    var loginInfo = Global.FromJsonTo<Utility.Common.User.LoginInfo>(strHtml);
                    // Success requires the returned passport to equal the typed name, ignoring
                    // case. An empty reply or a mismatch falls through to AccountInfoError.
                    if (string.Equals(username, loginInfo.Passport, StringComparison.OrdinalIgnoreCase))
                    {
                        // Refused type codes return before any login state is stored, so the
                        // previous current user stays registered.
                        if (NotSupportAccountType.ContainsKey(loginInfo.DealerType))
                        {
                            returnValue.Result = false;
                            returnValue.ErrorType = ErrorType.NotSupportAccountType;
                            return returnValue;
                        }
                        // Registers this instance under the app-domain key currentUser, where
                        // AppDomain.GetData can find it, and copies the session cookies to the
                        // local cookie store for the site.
                        AppDomain.CurrentDomain.SetData("currentUser", this);
                        Global.SetCookieToLocal("http://2sc.belrefen.com/", UserWebTool.Cookies);

                        returnValue.Result = true;
                        returnValue.Data = username;

                        return returnValue;
                    }
                }
                returnValue.Result = false;
                returnValue.ErrorType = ErrorType.AccountInfoError;
            }
            catch (WebException ex)
            {
                // Network failures map to NetWorkError without a message; any other exception maps
                // to Unknown and keeps its message.
                Log.Info(GetType(), ex);
                returnValue.Result = false;
                returnValue.ErrorType = ErrorType.NetWorkError;
            }
            catch (Exception ex)
            {
                Log.Info(GetType(), ex);
                returnValue.Result = false;
                returnValue.ErrorType = ErrorType.Unknown;
                returnValue.Message = ex.Message;
            }
            return returnValue;
        }

        /// <summary>
        /// Posts the company fields as a GBK form body and returns true only when the reply
        /// contains {status:0}. Any exception is logged and gives false.
        /// </summary>
        public bool saveCompanyInfo()
        {
            try
            {
                // dealer.com_corp    公司法人代表
                // dealer.com_group   集团归属
                // dealer.address_province   所在省
                // dealer.address_city   所在市
                // dealer.address   公司地址
                // dealer.com_map   地图位置
                // dealer.contact_name   手机联系人
                // dealer.phone  手机号码
                // dealer.telephone   联系电话
                // dealer.email   邮箱
                // dealer.qq   QQ
                // dealer.com_service  服务内容
                // dealer.com_main_brand   主营品牌


                var url = ConfigOpts.GetKeyOfValue("saveCompanyInfoUrl");

                // If _province is empty at this point, the first getter read below loads the page
                // and replaces edited company fields before they are sent.
                var urlpars = new StringBuilder(300);

                // Free-text fields are URL-encoded in GBK; codes and contact values such as
                // province, city, map, phone, email and qq are inserted as they are.
                urlpars.AppendFormat("dealer.com_corp={0}&",
                          HttpUtility.UrlEncode(com_corp, System.Text.Encoding.GetEncoding("gbk")));
                urlpars.AppendFormat("dealer.com_group={0}&",
                                     HttpUtility.UrlEncode(com_group, System.Text.Encoding.GetEncoding("gbk")));
                urlpars.AppendFormat("dealer.address_province={0}&", province);
                urlpars.AppendFormat("dealer.address_city={0}&", city);
                urlpars.AppendFormat("dealer.address={0}&",
                                     HttpUtility.UrlEncode(address, System.Text.Encoding.GetEncoding("gbk")));
                urlpars.AppendFormat("dealer.com_map={0}&", com_map);
                urlpars.AppendFormat("dealer.contact_name={0}&",
                                     HttpUtility.UrlEncode(contact_name, System.Text.Encoding.GetEncoding("gbk")));
                urlpars.AppendFormat("dealer.phone={0}&", phone);
                urlpars.AppendFormat("dealer.telephone={0}&", telephone);
                urlpars.AppendFormat("dealer.email={0}&", email);
                urlpars.AppendFormat("dealer.qq={0}&", qq);
                urlpars.AppendFormat("dealer.com_service={0}&",
                                     HttpUtility.UrlEncode(com_service, System.Text.Encoding.GetEncoding("gbk")));
                urlpars.AppendFormat("dealer.com_main_brand={0}", ModelList);

                // The client from GetInstance is disposed after this one request.
                using (var webc = WebClientEx.GetInstance())
                {
                    var result =
                        webc.UploadData(url, "post",
                                       Encoding.GetEncoding("gbk").GetBytes(urlpars.ToString()));
                    var resultstr = Encoding.GetEncoding("gbk").GetString(result);
                    // The status marker is matched as plain text, so any other reply, including an
                    // error page, returns false.
                    if (resultstr.IndexOf("{status:0}") == -1)
                    {
                        return false;
                    }
                    else
                    {
                        // Clearing the trigger makes the next company getter read fetch the saved
                        // values back from the site.
                        _province = null;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Info(GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Fetches the company page and fills each company field by regular expression. It returns
        /// true even when the page came back empty and nothing changed, and false only when an
        /// exception was caught.
        /// </summary>
        public bool InitCompanyInfo()
        {
            try
            {
                var url = ConfigOpts.GetKeyOfValue("initCompanyUrl");

                // The t parameter carries GetRundom's value so each request URL differs.
                var pageStr = GetWebPageContent(url + "?t=" + GetRundom());
                if (pageStr != "")
                {
                    // Each pattern captures the value attribute of the input with the given id.
                    // Attribute order in each pattern must match the page markup: some expect
                    // value before id, others after.
                    _zh_name = Global.getVaule("<input.+?value=\"(.*?)\".+?id=\"dealerName\".+?/>", pageStr);
                    _business_num = Global.getVaule("<input.+?value=\"(.*?)\".+?id=\"dealerBusinessNum\".+?/>", pageStr);
                    _com_fullname = Global.getVaule("<input.+?value=\"(.*?)\".+?id=\"dealerCom_fullname\".+?/>", pageStr);
                    _com_shortname = Global.getVaule("<input.+?value=\"(.*?)\".+?id=\"dealerCom_shortname\".+?/>", pageStr);
                    // Captures the digits of the checked dealer.type radio button; with no match
                    // the old dealer type stays.
                    var dealerTypeText = Global.getVaule("<input.+?name=\"dealer.type\".+?value=\"(\\d+)\".+?checked.+?/>", pageStr);
                    if (dealerTypeText != "")
                    {
                        // The capture holds only digits, so Parse fails only on overflow, which
                        // the catch turns into false.
                        _dealertype = int.Parse(dealerTypeText);
                    }
                    headerBrand = 0;
                    headerModel = 0;
                    _ModelList = Global.getVaule("<input.+?id=\"hidbrandmodel\".+?value=\"(.*?)\" />", pageStr);


                    _com_corp = Global.getVaule("<input.+?id=\"dealerCom_corp\".+?value=\"(.*?)\".+?/>", pageStr);
                    _com_group = Global.getVaule("<input.+?id=\"dealerCom_group\".+?value=\"(.*?)\".+?/>", pageStr);
                    _com_service = Global.getVaule("<input.+?id=\"com_service\".+?value=\"(.*?)\" />", pageStr);


                    // Both read the third and fourth quoted arguments of the page's init_area
                    // call: for init_area(a, b, "11", "-1", c) the province is 11 and the city is
                    // -1. The pattern expects exactly one space after those commas.
                    _province = Global.getVaule("init_area\\(.+?,.+?, \"(\\d+)\", \"(?:-)?\\d+\",.+?\\);", pageStr);
                    _city = Global.getVaule("init_area\\(.+?,.+?, \"\\d+\", \"((?:-)?\\d+)\",.+?\\);", pageStr);
                    _address = Global.getVaule("<input.+?id=\"dealerAddress\".+?value=\"(.*?)\".+?/>", pageStr);
                    _com_map = Global.getVaule("<input.+?id=\"map-location\".+?value=\"(.*?)\".+?/>", pageStr);
                    _contact_name = Global.getVaule("<input.+?id=\"dealerContact_name\".+?value=\"(.*?)\".+?/>", pageStr);
                    _phone = Global.getVaule("<input.+?id=\"dealer-phone\".+?value=\"(.*?)\".+?/>", pageStr);
                    _telephone = Global.getVaule("<input.+?id=\"dealerTelephone\".+?value=\"(.*?)\".+?/>", pageStr);
                    _email = Global.getVaule("<input.+?id=\"dealerEmail\".+?value=\"(.*?)\".+?/>", pageStr);
                    _qq = Global.getVaule("<input.+?id=\"dealerQq\".+?value=\"(.*?)\".+?/>", pageStr);
                }
                else
                {
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Info(GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Fills the salesperson fields from the account page by regular expression; salesman_phone
        /// is not among them. An exception caught part way can leave some fields updated and others
        /// not.
        /// </summary>
        public bool InitUserInfo()
        {
            try
            {
                var url = ConfigOpts.GetKeyOfValue("userInfoUrl");
                var pageStr = GetWebPageContent(url + "?t=" + GetRundom());

                // A failed fetch, or a login that could not be renewed, gives an empty page: the
                // salesperson fields keep their values and the call reports the failure.
                if (pageStr == "") return false;
                _lastlogintime = Global.getVaule("上次登录时间：</span><div class=\"framr\">(.+?)</div>", pageStr);
                // An empty name attribute cannot match this pattern; whenever the field ends up
                // empty, each later salesperson getter read fetches the page again.
                _salesman_name = Global.getVaule("<input name=\"dealer.salesman_name\" value=\"(.+?)\"type.+ />", pageStr);
                _salesman_office = Global.getVaule("<input.+? value=\"(.*?)\" type=\"text\" id=\"userposition\" class=\"sel inpwid1\" />", pageStr);
                _dealerPhoto1 = Global.getVaule("<input.+?id=\"dealerPhoto1\".+?value=\"(.*?)\".+?/>", pageStr);
                _dealerPhoto2 = Global.getVaule("<input.+?id=\"dealerPhoto2\".+?value=\"(.*?)\".+?/>", pageStr);
                _dealerPhoto3 = Global.getVaule("<input.+?id=\"dealerPhoto3\".+?value=\"(.*?)\".+?/>", pageStr);
                _salesman_telephone = Global.getVaule("<input value=\"(.*?)\" id=\"dealerTelephone\".+?/>", pageStr);
                // auth, flag_source and park are hidden inputs whose digit values are kept as
                // text.
                _UserAuth = Global.getVaule("<input name=\"auth\" id=\"auth\" type=\"hidden\" value=\"(\\d+)\"/>", pageStr);
                _DataSource = Global.getVaule("<input name=\"flag_source\" id=\"flag_source\" type=\"hidden\" value=\"(\\d+)\"/>", pageStr);
                _isQualityUser = Global.getVaule("<input name=\"park\" id=\"park\" type=\"hidden\" value=\"([1-9]\\d*)\"/>", pageStr);
                return true;
            }
            catch (Exception ex)
            {
                Log.Info(GetType(), ex);
                return false;
            }
        }

        /// <summary>
        /// Posts the salesperson fields and reports success only for a reply that contains the
        /// status-2 success text; exceptions are logged and give false.
        /// </summary>
        public bool saveInitUserInfo()
        {
            try
            {
                var url = ConfigOpts.GetKeyOfValue("changeUserInfoUrl");

                var urlpars = new StringBuilder(300);

                // Reading salesman_name loads the account page first when it is empty, replacing
                // edits made to the other salesperson fields in the meantime.
                urlpars.AppendFormat("dealer.salesman_name={0}&",
                          HttpUtility.UrlEncode(salesman_name, System.Text.Encoding.GetEncoding("gbk")));
                urlpars.AppendFormat("dealer.salesman_office={0}&",
                                     HttpUtility.UrlEncode(salesman_office, System.Text.Encoding.GetEncoding("gbk")));
                // The phone value is the three dealerPhoto parts joined with hyphens; for example
                // 010, 1234 and 5678 become 010-1234-5678.
                urlpars.AppendFormat("dealer.salesman_phone={0}&", (dealerPhoto1 + "-" + dealerPhoto2 + "-" + dealerPhoto3));
                urlpars.AppendFormat("dealer.salesman_telephone={0}&", salesman_telephone);

                using (var webc = WebClientEx.GetInstance())
                {
                    var result =
                        webc.UploadData(url, "post",
                                        Encoding.GetEncoding("gbk").GetBytes(urlpars.ToString()));
                    var resultstr = Encoding.GetEncoding("gbk").GetString(result);
                    if (resultstr.IndexOf("{status:2,message:'操作成功'}") == -1)
                    {
                        return false;
                    }
                    else
                    {
                        // Clearing the trigger makes the next salesperson getter read fetch the
                        // saved values again.
                        _salesman_name = null;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Info(GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// Downloads a page as GBK text and spots an expired session by the login form's account
        /// input in the reply. In that case it logs in again with user_passport and password and
        /// downloads once more. It returns empty text when the re-login fails, when the second
        /// reply still shows the form, or on any exception.
        /// </summary>
        public string GetWebPageContent(string url)
        {
            try
            {

                // The first attempt uses a GetInstance client. The retry after re-login goes
                // through UserWebTool, which Login has just replaced and which holds the new
                // session cookies.
                using (var wc = WebClientEx.GetInstance())
                {

                    var result = wc.DownloadData(url);
                    string response = Encoding.GetEncoding("gbk").GetString(result);

                    if (response.IndexOf(
                        "<p><label>账&nbsp;&nbsp;户：</label><input id=\"passport\" name=\"\" type=\"text\" class=\"input\" /></p>") > 0)
                    {
                        if (Login(user_passport, password).Result)
                        {
                            Random rnd = new Random();

                            response = Encoding.GetEncoding("gbk").GetString(UserWebTool.DownloadData(url + "?t=" + rnd.Next()));
                        }
                        else
                            return "";
                    }
                    // Checked again after the retry, so a page that still asks for a login is
                    // never returned as content.
                    if (response.IndexOf(
                        "<p><label>账&nbsp;&nbsp;户：</label><input id=\"passport\" name=\"\" type=\"text\" class=\"input\" /></p>") > 0)
                    {
                        return "";
                    }
                    return response;
                }
            }
            catch (Exception ex)
            {
                Log.Info(GetType(), ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Posts the old and new passwords as form fields and returns the raw GBK reply for the
        /// caller to judge, or empty text on exception. Nothing on this object is updated,
        /// including the password field.
        /// </summary>
        public string changePassWord(string password, string newpassword)
        {
            try
            {
                var url = ConfigOpts.GetKeyOfValue("pwdModifyUrl");
                var nvc = new NameValueCollection();
                nvc.Add("password", password);
                nvc.Add("newpassword", newpassword);

                using (var wc = WebClientEx.GetInstance())
                {
                    var result = wc.UploadValues(url, "post", nvc);
                    return Encoding.GetEncoding("gbk").GetString(result);
                }
            }
            catch (Exception ex)
            {
                Log.Info(GetType(), ex);
            }
            return string.Empty;

        }

        /// <summary>
        /// Returns a random number in [0, 10000) as text, such as 4821.337, which the page loaders
        /// append so each URL differs.
        /// </summary>
        public string GetRundom()
        {
            Random rd = new Random();
            return (rd.NextDouble() * 10000).ToString();
        }
    }
}
