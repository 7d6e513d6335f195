/*
 * Keeps each logged-in user's publishing-site accounts in two places: a local per-user XML file
 * and a remote service reached through configured URLs. The account list comes from the service on
 * first use and is held in a static field that later reads share. The local file is versioned per
 * user: an old-format entry is rebuilt with encrypted account children, and its contact names are
 * pushed to the sales list. Accounts stored only locally can be uploaded to the service, and after
 * that the user's local entry is removed. Each service change is a form post whose numeric type
 * selects add, update or delete.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Utility;
using Utility.Data;
using Utility.Data.WebSite;

namespace Utility.Data.WebSite
{
    public class UserConfigWebSites
    {
        #region private param

        /// <summary>
        /// Key shared by every encrypt and decrypt call here, so stored and uploaded passwords only
        /// round-trip through this class.
        /// </summary>
        private const string UserConfigAesKey = "AES_KEY_PLACEHOLDER";
        private const string UserConfigWebSiteKey = "UserConfigWebSite";
        /// <summary>
        /// A user element whose ver attribute differs from this value is treated as old format and
        /// rebuilt by updateUserConfig.
        /// </summary>
        private const string UserConfigVer = "1.1";
        /// <summary>
        /// Counts download attempts in GetUserConfig: the calls with count 0, 1 and 2 download, and
        /// count 3 returns null.
        /// </summary>
        private const int RetryCount = 3;
        /// <summary>
        /// Static cache shared by all callers and filled lazily by LstUserConfigWebSite; the
        /// Usrconf setter can replace it directly.
        /// </summary>
        private static UserConfig _usrconf;
        /// <summary>
        /// Relative to the executable folder, so every user of the installation shares one file
        /// holding one user element per passport.
        /// </summary>
        private readonly static string UserConfigPath = Application.StartupPath + "\\conf\\UserConfig.xml";

        public static UserConfig Usrconf
        {
            get { return _usrconf; }
            set { _usrconf = value; }
        }

        /// <summary>
        /// 本地用户配置站点
        /// </summary>
        public static UserConfig LstUserConfigWebSite
        {
            get
            {
                // With no logged-in user the cache is not consulted or filled.
                User currentUser = Global.GetCurrentUser();
                if (currentUser == null) {
                    //未登录，本地无账户信息
                    return null;
                }
                // An empty or failed fetch leaves the cache null or empty, so the next read
                // downloads again with a fresh retry budget.
                if (_usrconf == null || _usrconf.WebsiteList == null || _usrconf.WebsiteList.Count == 0) {
                    //本地没有账户信息 ，平台同步账户信息到本地
                    _usrconf = GetUserConfig(0);
                }
                return _usrconf;
            }
        }

        /// <summary>
        /// 更新本地账户信息
        /// </summary>
        public static void updateUserConfig()
        {
            User currentUser = Global.GetCurrentUser();
            // The element is taken from a freshly loaded document, so edits below are saved
            // through userEle.Document, not through any cached copy.
            XElement userEle = GetUserConfigElement(currentUser.user_passport);
            if (userEle == null) return;
            XAttribute verAttr = userEle.Attributes().FirstOrDefault(p => p.Name.LocalName.Equals("ver"));
            // A missing, empty or different ver attribute sends the entry down the rebuild path;
            // only an exact version match reaches the else branch.
            if (verAttr == null || string.IsNullOrEmpty(verAttr.Value) || !verAttr.Value.Equals(UserConfigVer)) {
                //原本地账户 移除
                XDocument xdoc = userEle.Document;
                // The website children are copied to a list before the user element is detached,
                // so they stay readable for rebuilding and for the sales upload.
                List<XElement> webSites = userEle.XPathSelectElements("website").ToList();
                // The old element is removed before createUserElement adds the new one, so the
                // passport never appears twice in the file.
                userEle.Remove();
                //account密码加密
                createUserElement(xdoc, currentUser.user_passport, webSites);
                xdoc.Save(UserConfigPath);
                // Clears the AppDomain slot under the website key after the file changes.
                AppDomain.CurrentDomain.SetData(UserConfigWebSiteKey, null);

                // Runs after the save, so a failure while uploading sales cannot undo the format
                // change already written.
                initUploadSales(webSites);
            } else if (verAttr.Value.Equals(UserConfigVer)) {
                //更新账户中自定义未注册的账户信息
                XDocument xdoc = userEle.Document;
                List<XElement> webSites = userEle.XPathSelectElements("website").ToList();
                // Selects websites whose serialized XML contains the marker literal anywhere,
                // including inside attribute values or child accounts.
                List<XElement> userDefineSys = webSites.FindAll(m =>
                {
                    if (m == null) return false;
                    return m.ToString().IndexOf("普通用户") == -1 ? false : true;
                });

                foreach (XElement sysWebSite in userDefineSys) {
                    string wsName = sysWebSite.Attribute("name").Value;
                    string wsFlag = sysWebSite.Attribute("simplifyname").Value;
                    //非58同城 
                    if ((string.IsNullOrEmpty(wsName) || !wsName.Equals("58同城"))) {
                        // Each account is rewritten in place: the stored password is decrypted by
                        // GetPwd and then encrypted again by updateAccount because pwdEncrypt is
                        // true, so text that fails to decrypt ends up encrypted as it stands.
                        List<XElement> accounts = sysWebSite.XPathSelectElements("account").ToList();

                        // Passing the existing element keeps its id. A missing id attribute
                        // becomes an empty ID, and updateAccount replaces that with a new GUID.
                        accounts.ForEach(a => updateAccount(new Account()
                        {
                            ID = a.Attribute("id") == null ? "" : a.Attribute("id").Value,
                            Name = a.Attribute("name") == null ? "" : a.Attribute("name").Value,
                            Password = a.Attribute("password") == null ? "" : GetPwd(a.Attribute("password").Value),
                            DealerType = a.Attribute("dealertype") == null ? "" : a.Attribute("dealertype").Value,
                            DealerTypeName = string.Empty
                        }, a, true));
                    }
                }
                // Saved even when no website matched, which rewrites the file unchanged.
                xdoc.Save(UserConfigPath);
            }
        }

       

        #endregion


        #region user private fucntion

        /// <summary>
        /// Converts old-format website elements, which hold username, password and biztype as
        /// attributes, into the new shape: one website element with name and simplifyname and one
        /// account child.
        /// </summary>
        private static void createUserElement(XDocument xdoc, string uid, List<XElement> webSites)
        {
            XElement xUser = new XElement("user", new XAttribute("passport", uid), new XAttribute("ver", UserConfigVer));

            // The system site list fills in simplifyname and the dealer-type display key; without
            // it both stay empty, but the account is still written.
            List<WebSite> systemWebSite = SystemWebSiteConfig.lstWebSite;

            foreach (XElement webSite in webSites) {
                XAttribute nameAttr = webSite.Attributes().FirstOrDefault(p => p.Name.LocalName.Equals("name"));
                string wsName = string.Empty;
                if (nameAttr != null && !string.IsNullOrEmpty(nameAttr.Value)) wsName = nameAttr.Value;
                string wsFlag = string.Empty;
                string dealerType = string.Empty;
                XAttribute keyAttr = webSite.Attributes().FirstOrDefault(p => p.Name.LocalName.Equals("biztype"));
                if (keyAttr != null && !string.IsNullOrEmpty(keyAttr.Value)) dealerType = keyAttr.Value;
                string dealerTypeValue = string.Empty;

                if (systemWebSite != null && systemWebSite.Count > 0) {
                    // Matching is by exact, case-sensitive Name. For example, a site whose name
                    // attribute is absent gets the empty name and matches only a system entry with
                    // an empty Name.
                    WebSite systemWS = systemWebSite.FirstOrDefault(p => p.Name.Equals(wsName));
                    if (systemWS != null) {
                        wsFlag = systemWS.SimplifyName;
                        if (!string.IsNullOrEmpty(dealerType) && systemWS.DealerTypeList != null && systemWS.DealerTypeList.Count > 0) {
                            // The biztype attribute is looked up among the pair values, and the
                            // matching pair's Key is stored as DealerTypeName.
                            var ac = systemWS.DealerTypeList.FirstOrDefault(p => p.Value.Equals(dealerType));
                            if (!string.IsNullOrEmpty(ac.Key) && !string.IsNullOrEmpty(ac.Value)) {
                                dealerTypeValue = ac.Key;
                            }
                        }
                    }
                }

                XElement website = new XElement("website");
                website.SetAttributeValue("name", wsName);
                website.SetAttributeValue("simplifyname", wsFlag);

                string userName = string.Empty;
                XAttribute unameAttr = webSite.Attributes().FirstOrDefault(p => p.Name.LocalName.Equals("username"));
                if (unameAttr != null && !string.IsNullOrEmpty(unameAttr.Value)) userName = unameAttr.Value;
                string pwd = string.Empty;
                XAttribute pwdAttr = webSite.Attributes().FirstOrDefault(p => p.Name.LocalName.Equals("password"));
                if (pwdAttr != null && !string.IsNullOrEmpty(pwdAttr.Value)) pwd = pwdAttr.Value;

                Account account = new Account()
                {
                    Name = userName,
                    Password = pwd,
                    DealerType = dealerType,
                    DealerTypeName = dealerTypeValue
                };

                // The account has no ID, so updateAccount assigns a fresh GUID, and the plain-text
                // password from the old attribute is encrypted here.
                appendAccount(account, website, true);
                xUser.Add(website);
            }

            // The new user element is appended after any other users' elements, and it carries the
            // current version in its ver attribute.
            xdoc.Root.Add(xUser);
        }

        /// <summary>
        /// 将历史车源（默认10条，自己车行的除外）上传至自己车行销售客户里，（老用户车源不更新到车行） 
        /// </summary>
        /// <param name="webSites"></param>
        private static void initUploadSales(List<XElement> webSites)
        {
            // Builds one contact per website from the people and tel attributes, trimmed, keeping
            // the first of any duplicate names.
            List<SaleInfo> salesLst = new List<SaleInfo>();
            foreach (XElement webSite in webSites) {
                XAttribute peopleAttr = webSite.Attributes().FirstOrDefault(p => p.Name.LocalName.Equals("people"));
                string name = string.Empty;
                if (peopleAttr != null && !string.IsNullOrEmpty(peopleAttr.Value)) name = peopleAttr.Value;
                // Names are compared after trimming, so websites without a people attribute all
                // collapse into a single contact with an empty name.
                if (salesLst.FirstOrDefault(p => p.Name.Equals(name.Trim()))!=null) continue;//同名联系人只保留一个
                string phone = string.Empty;
                XAttribute telAttr = webSite.Attributes().FirstOrDefault(p => p.Name.LocalName.Equals("tel"));
                if (telAttr != null && !string.IsNullOrEmpty(telAttr.Value)) phone = telAttr.Value;


                SaleInfo info = new SaleInfo();
                info.Name = name.Trim();
                info.Phone = phone.Trim();
                salesLst.Add(info);
            }

            // Nothing is uploaded, and the sales cache is not touched, when no website element
            // existed.
            if (salesLst.Count == 0) return;

            //一共10个客户，上传过的不删除，已满10个则报错
            List<SaleInfo> salesCache = Sale.CachedData.SalesData;
            // With contacts already cached, only names not yet present are added, capped so the
            // total stays at most 10.
            if (salesCache != null && salesCache.Count > 0) {
                List<SaleInfo> doingLst = new List<SaleInfo>();
                foreach (SaleInfo info in salesLst) {
                    //不存在则添加
                    if (salesCache.FirstOrDefault(p => p.Name.Equals(info.Name)) == null) {
                        doingLst.Add(info);
                    }
                }
                // For example, with 7 cached and 5 new the list is cut to Take(3). With 10 or more
                // cached, Take gets zero or a negative count and returns an empty list, so
                // uploadSales does nothing.
                if (doingLst.Count + salesCache.Count > 10) {
                    //最多添加到10个
                    doingLst = doingLst.Take(10 - salesCache.Count).ToList();
                }
                uploadSales(doingLst);
            } else {
                // With nothing cached, the first 10 contacts, in website order, are uploaded.
                if (salesLst.Count > 10) salesLst = salesLst.Take(10).ToList();
                uploadSales(salesLst);
            }
        }

        private static void uploadSales(List<SaleInfo> saleslst)
        {
            // An empty list makes no calls at all, so UpdateSale only runs when at least one
            // contact was added.
            if (saleslst.Count == 0) return;
            foreach (SaleInfo info in saleslst) {
                // Each contact is added for the current user, and then a single UpdateSale call
                // follows the whole batch.
                Sale.Add(Global.GetCurrentUser(), info);
            }
            Sale.UpdateSale(Global.GetCurrentUser());

        }
        #endregion

        #region user method

        /// <summary>
        /// 获取用户配置
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        private static XElement GetUserConfigElement(string uid)
        {
            XDocument xdoc = null;

            // A missing file gives null, and updateUserConfig treats that as nothing to migrate.
            if (!File.Exists(UserConfigPath)) {
                return null;
            }

            xdoc = XDocument.Load(UserConfigPath);

            // Passport comparison is exact; the first matching user element wins if duplicates
            // exist.
            return xdoc.Root.Elements("user").FirstOrDefault(p => (string)p.Attribute("passport") == uid);
        }

        /// <summary>
        /// 取得指定的网站配置信息
        /// </summary>
        /// <param name="sitename"></param>
        /// <returns></returns>
        public static UserConfig GetWebSiteConfig(string sitename)
        {
            // Returns null for an empty name or when no sites are loaded; otherwise it returns a
            // new UserConfig whose list may be empty.
            if (string.IsNullOrEmpty(sitename)) return null;
            if (LstUserConfigWebSite == null || LstUserConfigWebSite.WebsiteList == null || LstUserConfigWebSite.WebsiteList.Count == 0) return null;
            // A separate UserConfig holds the subset, so the cached list is not changed by
            // callers.
            UserConfig xUserConfigCut = new UserConfig();
            //取得website配置
            var siteinfo = LstUserConfigWebSite.WebsiteList.FindAll(m =>
            {
                return string.Equals(m.Name, sitename) || string.Equals(m.SimplifyName, sitename);
            });
            // A site matches when either its Name or its SimplifyName equals the argument, so one
            // name can return several accounts for the same site.
            foreach (WebsiteInfo ws in siteinfo) {
                xUserConfigCut.WebsiteList.Add(ws);
            }
            return xUserConfigCut;
        }

        /// <summary>
        /// Returns the input unchanged when it is null, empty or cannot be decrypted, so callers
        /// get either plain text or the stored string.
        /// </summary>
        public static string GetPwd(string encryptPwd)
        {
            string pwd = encryptPwd;
            if (!string.IsNullOrEmpty(encryptPwd)) {
                //try catch避免解密失败，程序报错
                try {
                    // Any exception from decryption, such as text that was never encrypted, falls
                    // back to the stored value.
                    pwd = SDKSecurity.AESDecrypt(encryptPwd, UserConfigAesKey);
                } catch { pwd = encryptPwd; }
            }
            return pwd;
        }

        /// <summary>
        /// 添加账号
        /// </summary>
        /// <param name="account"></param>
        /// <param name="parent"></param>
        /// <param name="pwdEncrypt"></param>
        private static void appendAccount(Account account, XElement parent, bool pwdEncrypt)
        {
            // The account is filled before it is attached to the parent, so a failure in
            // encryption leaves the parent unchanged.
            XElement accountEle = new XElement("account");
            updateAccount(account, accountEle, pwdEncrypt);
            parent.Add(accountEle);
        }
        /// <summary>
        /// 更新用户名、密码
        /// </summary>
        /// <param name="account"></param>
        /// <param name="accountEle"></param>
        /// <param name="pwdEncrypt">是否加密</param>
        /// <returns></returns>
        private static XElement updateAccount(Account account, XElement accountEle, bool pwdEncrypt)
        {
            // A null element is replaced by a new unattached one, which only the return value
            // gives back to the caller.
            if (accountEle == null) accountEle = new XElement("account");
            // Every account element always gets an id: an existing ID is kept, and an empty one
            // gets a new GUID.
            accountEle.SetAttributeValue("id", string.IsNullOrEmpty(account.ID) ? Guid.NewGuid().ToString() : account.ID);
            accountEle.SetAttributeValue("name", account.Name ?? string.Empty);//账号
            if (pwdEncrypt) {
                // Empty passwords are stored as empty rather than encrypted, so GetPwd later
                // returns them unchanged.
                accountEle.SetAttributeValue("password", string.IsNullOrEmpty(account.Password) ? string.Empty : SDKSecurity.AESEncrypt(account.Password, UserConfigAesKey));//账号密码
            } else {
                accountEle.SetAttributeValue("password", string.IsNullOrEmpty(account.Password) ? string.Empty : account.Password);//账号密码
            }
            accountEle.SetAttributeValue("dealertype", account.DealerType ?? string.Empty);//车行类型
            accountEle.SetAttributeValue("dealertypename", account.DealerTypeName ?? string.Empty);//VIP
            return accountEle;
        }

        /// <summary>
        /// 平台获取本地账户信息，启动时启用
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private static UserConfig GetUserConfig(int count = 0)
        {
            // Each recursive call raises count by one, so at most three downloads are tried before
            // null.
            if (count == RetryCount) return null;
            string getUserConfigUrl = ConfigOpts.GetKeyOfValue("initUserSource");
            string userCfgJsonData = string.Empty;
            UserConfig ret = new UserConfig();
            try {
                using (WebClientEx client = WebClientEx.GetInstance()) {
                    // The response is decoded as GBK, and the same encoding is used to deserialize
                    // each site's config XML.
                    client.Encoding = Encoding.GetEncoding("gbk");
                    userCfgJsonData = client.DownloadString(getUserConfigUrl);
                }
                if (string.IsNullOrEmpty(userCfgJsonData)) {
                    // An empty body or a status other than "0" retries, but an exception goes to
                    // the catch and returns null without a retry.
                    return GetUserConfig(count += 1);
                } else {
                    WebSiteJsonData userConfJsonData = Global.FromJsonTo<WebSiteJsonData>(userCfgJsonData);
                    if (userConfJsonData == null || !userConfJsonData.Status.Equals("0")) {
                        return GetUserConfig(count += 1);
                    } else {
                        #region 拉取站点配置
                        //再加一个本系统站点
                        ret.WebsiteList.Add(new WebsiteInfo()
                        {
                            Website_id = -1,
                            SimplifyName = "搜狐二手车",
                            Name = "belrefen2sc"
                        });
                        //获取网站信息
                        if (userConfJsonData.ConfigList != null) {
                            // The returned config always starts with the local site entry whose
                            // Website_id is -1, even when ConfigList is null.
                            foreach (var item in userConfJsonData.ConfigList) {
                                //发布渠道状态： 0 启用  -1 删除
                                if (item.delete_flag != 0) continue;
                                // The IndexId row id is what DeleteAccount and the type-2 update
                                // in saveAccountSet expect as their id.
                                WebsiteInfo siteInfo = new WebsiteInfo();
                                siteInfo.IndexId = item.id;
                                siteInfo.Name = item.website_en; //英文
                                siteInfo.SimplifyName = item.website_zh;
                                siteInfo.Website_id = item.website_id;
                                // Rows with an empty config are skipped entirely, so a site with
                                // no stored account does not appear.
                                if (string.IsNullOrEmpty(item.config)) {
                                    continue;
                                }
                                // Only entries whose deserialized account has a non-empty password
                                // get their row id as account ID and a decrypted password.
                                siteInfo._AccountListClass = XmlHelper.XmlDeserialize<AccountListClass>(item.config, Encoding.GetEncoding("gbk"));
                                if (siteInfo._Account != null && !string.IsNullOrEmpty(siteInfo._Account.Password)) {
                                    siteInfo._Account.ID = siteInfo.IndexId.ToString();
                                    siteInfo._Account.Password = GetPwd(siteInfo._Account.Password);
                                }
                                ret.WebsiteList.Add(siteInfo);
                            }
                        }
                        #endregion
                        // The returned list holds enabled rows only, in server order, after the
                        // local entry.
                        return ret;
                    }
                }
            } catch (Exception exp) {

                // Download or parsing failures are logged, and the method returns null below.
                Log.Error(typeof(UserConfigWebSites), exp + "用户配置异常");
            }
            // Reached only from the catch, so callers see null and the property will download
            // again on its next read.
            return null;
        }

        public static bool DeleteAccount(int websiteId)
        {
            try {
                // Calls type 3 with the row id and websiteId 0. A failed request is logged and
                // gives false.
                UserConfigManager(websiteId, 0, "", 3);
            } catch (Exception e) {
                Log.Error(typeof(UserConfigWebSites), e + "删除用户信息错误");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends one form post with id, site id, URL-encoded XML and the action type; the types
        /// used in this class are 1 for add, 2 for update and 3 for delete.
        /// </summary>
        public static bool UserConfigManager(int id, int websiteId, string configXml, int type)
        {
            System.Collections.Specialized.NameValueCollection nvc = new System.Collections.Specialized.NameValueCollection();
            string getUserConfigUrl = ConfigOpts.GetKeyOfValue("userInfoConfig");
            nvc.Add("key1", id.ToString());
            nvc.Add("key2", websiteId.ToString());
            // A null configXml is passed to UrlEncode as it stands; the other callers pass
            // serialized XML or the empty string.
            nvc.Add("key3", HttpUtility.UrlEncode(configXml, Encoding.UTF8));
            nvc.Add("key4", type.ToString());
            using (WebClientEx client = WebClientEx.GetInstance()) {
                client.UploadValues(getUserConfigUrl, "POST", nvc);
            }
            // The result is always true; a failed request only shows up as an exception thrown to
            // the caller.
            return true;
        }

        /// <summary>
        /// flg true updates the server row given by index, and false adds a new row for websiteid;
        /// the result is false when account is null or the post throws.
        /// </summary>
        public static bool saveAccountSet(int index, int websiteid, Account account, bool flg)
        {
            try {
                if (account != null) {
                    string accountConfstr;
                    AccountListClass accountLists = new AccountListClass();
                    accountLists.Account = account;
                    // The caller's Account object is changed: its Password holds the encrypted
                    // text after this call, even if the post later fails.
                    account.Password = SDKSecurity.AESEncrypt(account.Password, UserConfigAesKey);
                    accountConfstr = XmlHelper.XmlSerialize(accountLists, System.Text.Encoding.GetEncoding("gbk"));
                    // For example, saveAccountSet(12, 5, acc, true) posts id 12, site 0, type 2,
                    // while flg false posts id 0, site 5, type 1.
                    if (flg) {
                        UserConfigManager(index, 0, accountConfstr, 2);
                    } else {
                        UserConfigManager(0, websiteid, accountConfstr, 1);
                    }
                    return true;
                }
            } catch (Exception ex) {
                Log.Error(typeof(UserConfigWebSites), ex + "添加用户信息错误");
            }
            return false;
        }

        /// <summary>
        /// 本地用户配置网站数量
        /// </summary>
        /// <returns></returns>
        public static int UserConfigWebSiteCount
        {
            get
            {
                if (LstUserConfigWebSite == null || LstUserConfigWebSite.WebsiteList == null || LstUserConfigWebSite.WebsiteList.Count == 0) return 0;
                // Counts distinct Website_id values, so several accounts on one site count once.
                // For example, ids -1, 5, 5, 7 give 3, and the local entry with -1 is included.
                return LstUserConfigWebSite.WebsiteList.GroupBy(x => x.Website_id).Count();
            }
        }
        /// <summary>
        /// 待上传的数量
        /// </summary>
        /// <returns></returns>
        public static int GetUploadCount(List<MarketingInfo> _maketingInfoList)
        {
            int count = 0;
            // Returns 0 when no sites are configured.
            if (LstUserConfigWebSite == null || LstUserConfigWebSite.WebsiteList == null || LstUserConfigWebSite.WebsiteList.Count == 0) return count;
            //如果重复，默认按第一个发布

            WebsiteInfo websiteInfo;
            foreach (var item in _maketingInfoList) {
                // Each marketing item counts once if any configured site shares its WebSiteID, so
                // duplicate site accounts do not inflate the count.
                websiteInfo = LstUserConfigWebSite.WebsiteList.FirstOrDefault(item2 => item2.Website_id == item.WebSiteID);
                if (websiteInfo != null) {
                    count++;
                } else { continue; }
            }
            return count;
        }

        /// <summary>
        /// Uploads accounts found in the local file that the server list lacks. Once the loop
        /// finishes, the user's local element is deleted and the file is saved.
        /// </summary>
        public static void UserConfigToServer(User user)
        {
            try {
                if (!File.Exists(UserConfigPath)) return;
                XDocument xdoc = XDocument.Load(UserConfigPath);
                XElement xUserEle = xdoc.Root.Elements("user").FirstOrDefault(p => (string)p.Attribute("passport") == user.user_passport);
                if (xUserEle == null) return;
                List<WebSite> lstSystemWebsites = SystemWebSiteConfig.lstWebSite;
                // Without the system site list nothing is uploaded and the local entry is kept.
                if (lstSystemWebsites == null || lstSystemWebsites.Count == 0) return;//本地暂存的访问公司服务器

                // Only websites that have a simplifyname attribute and are not the local site are
                // considered.
                List<XElement> customEle = xUserEle.XPathSelectElements("./website[@name!=\"搜狐二手车\"][@simplifyname]").ToList();
                if (customEle != null && customEle.Count > 0) {
                    customEle.ForEach(p =>
                    {
                        // The system site is matched by simplifyname ignoring case, and its Id is
                        // the websiteId sent with each add.
                        WebSite websiteInfo = lstSystemWebsites.FirstOrDefault(q => string.Equals(q.SimplifyName, p.Attribute("simplifyname").Value, StringComparison.OrdinalIgnoreCase));
                        if (websiteInfo != null) {
                            List<XElement> customEleChild = p.XPathSelectElements("account").ToList();
                            if (customEleChild != null && customEleChild.Count > 0) {
                                // Server entries are matched by Name against the local
                                // simplifyname, ignoring case; reading LstUserConfigWebSite here
                                // may trigger a download.
                                var serverSites = UserConfigWebSites.LstUserConfigWebSite.WebsiteList.FindAll(m =>
                                {
                                    return string.Equals(m.Name, p.Attribute("simplifyname").Value, StringComparison.OrdinalIgnoreCase);
                                });
                                if (serverSites != null && serverSites.Count > 0) {
                                    customEleChild.ForEach(w =>
                                    {
                                        // An account counts as present only when name, decrypted
                                        // password and dealer type all match exactly; otherwise it
                                        // is added with type 1.
                                        WebsiteInfo existing = serverSites.Find(k => k._Account != null && string.Equals(k._Account.Name, w.Attribute("name").Value) && string.Equals(k._Account.Password, GetPwd(w.Attribute("password").Value)) && string.Equals(k._Account.DealerType, w.Attribute("dealertype").Value));
                                        if (existing == null) {
                                            // The account element is wrapped in a site element,
                                            // and its XML is sent with the stored password as it
                                            // appears in the file.
                                            XElement _account = new XElement("site", w);
                                            UserConfigWebSites.UserConfigManager(0, websiteInfo.Id, _account.ToString(), 1);
                                        }
                                    });
                                } else {
                                    // With no server entries for the site, every local account is
                                    // added.
                                    customEleChild.ForEach(w =>
                                    {
                                        XElement _account = new XElement("site", w);
                                        UserConfigWebSites.UserConfigManager(0, websiteInfo.Id, _account.ToString(), 1);
                                    });
                                }
                            }
                        }
                    });
                    //外部站账户信息已上传则移除
                    xUserEle.Remove();
                    // The removal and save run only when custom websites were found, whether or
                    // not each one had a system match or needed upload; an exception in an upload
                    // skips both.
                    xdoc.Save(UserConfigPath);
                }
            } catch (Exception ex) {
                // Errors are logged and swallowed, so the local file stays as it was unless the
                // save already happened.
                Log.Error(typeof(UserConfigWebSites), ex);
            }
        }
        #endregion
    }

}
