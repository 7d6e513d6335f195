// The stand-in for the dealer website (stubs/DealerSite): its state, seeded from data.json and kept in
// memory, and one answer per route of 003_Utility/conf/AppConfig.xml, each worked out from the request and
// that state. Dealer routes need the session cookie set by /login; without it they answer the login page.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DealerSite
{
    class Site
    {
        const string LoginPage = "<html><head><title>商户登录</title></head><body>\n<form method=\"post\" action=\"/login\">\n" +
            "<p><label>账&nbsp;&nbsp;户：</label><input id=\"passport\" name=\"\" type=\"text\" class=\"input\" /></p>\n" +
            "<p><label>密&nbsp;&nbsp;码：</label><input id=\"password\" name=\"\" type=\"password\" class=\"input\" /></p>\n" +
            "</form>\n<a href=\"http://2sc.belrefen.com/ctb/\">商户中心</a>\n</body></html>";
        const int PageSize = 20;

        readonly JObject db;
        readonly string updateDir;
        readonly Dictionary<string, JObject> sessions = new Dictionary<string, JObject>();
        long clock;

        public Site(string json, string updateDir)
        {
            db = JObject.Parse(json);
            this.updateDir = updateDir;
        }

        IEnumerable<JObject> Rows(string table) { return db[table].Children<JObject>(); }
        IEnumerable<JObject> Mine(string table, string u) { return Rows(table).Where(r => (string)r["dealer"] == u); }
        JObject Add(string table, JObject row) { ((JArray)db[table]).Add(row); return row; }
        int NextId(string table) { return Rows(table).Select(r => (int)r["id"]).DefaultIfEmpty(0).Max() + 1; }
        static string J(object o) { return JsonConvert.SerializeObject(o); }
        static string Now { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); } }
        static string Status(bool ok) { return J(new { STATUS = ok ? "0" : "1" }); }
        /// <summary>A strictly rising stamp, used as the change tag the car watcher polls with.</summary>
        long Tick() { return clock = Math.Max(clock + 1, DateTime.Now.Ticks); }

        JObject Dealer(string passport)
        {
            return Rows("dealers").FirstOrDefault(d => string.Equals((string)d["passport"], passport, StringComparison.OrdinalIgnoreCase));
        }

        JObject Car(string id) { return Rows("cars").FirstOrDefault(c => (string)c["id"] == id); }
        JObject Trim(JObject car) { return Rows("trims").FirstOrDefault(t => (string)t["id"] == (string)car["trim"]) ?? new JObject(); }

        /// <summary>Brand, sub-brand and model of a car, from its trim's model id.</summary>
        JObject[] Kind(JObject car)
        {
            var model = (string)Trim(car)["model"];
            foreach (var b in Rows("brands"))
                foreach (var s in b["subs"].Children<JObject>())
                    foreach (var m in s["models"].Children<JObject>())
                        if ((string)m["id"] == model) return new[] { b, s, m };
            return new[] { new JObject(), new JObject(), new JObject() };
        }

        string CarName(JObject car)
        {
            var k = Kind(car);
            return k[0]["name"] + " " + k[2]["name"] + " " + Trim(car)["name"];
        }

        /// <summary>Parking places left: int.MaxValue for a dealer without a limit (park 0).</summary>
        int ParkLeft(JObject d)
        {
            int park = (int)d["park"];
            return park == 0 ? int.MaxValue : park - Rows("cars").Count(c => (string)c["owner"] == (string)d["passport"] && (string)c["status"] == "1");
        }

        public string UpdateFile(string name)
        {
            var file = Path.Combine(updateDir, name);
            return File.Exists(file) ? file : null;
        }

        public string Answer(string path, NameValueCollection q, string sid, out string newSid)
        {
            newSid = null;
            JObject me;
            sessions.TryGetValue(sid ?? "", out me);
            if (path == "/login") return Login(q, out newSid);
            if (path == "/websites") return J(new { STATUS = "0", LIST = db["websites"] });
            if (path == "/notify/update") return Notice();
            if (path.StartsWith("/car/show/")) return ShowCar(Car(path.Substring(10)));
            if (me == null) return LoginPage;
            string u = (string)me["passport"];
            switch (path)
            {
                case "/dealer/company": return CompanyPage(me["company"]);
                case "/dealer/user": return UserPage(me["user"]);
                case "/dealer/company/save":
                case "/dealer/user/save":
                    var names = new Dictionary<string, string> { { "address_province", "province" }, { "address_city", "city" }, { "com_main_brand", "ModelList" } };
                    var fields = me[path.Contains("company") ? "company" : "user"];
                    foreach (string key in q.AllKeys.Where(k => k != null && k.StartsWith("dealer.")))
                    {
                        var name = key.Substring(7);
                        fields[names.ContainsKey(name) ? names[name] : name] = q[key];
                    }
                    return path.Contains("company") ? "{status:0}" : "{status:2,message:'操作成功'}";
                case "/dealer/password":
                    if ((string)me["password"] != q["password"] || string.IsNullOrEmpty(q["newpassword"]))
                        return "{status:1,message:'原密码错误'}";
                    me["password"] = q["newpassword"];
                    return "{status:0,message:'密码修改成功'}";
                case "/car/add": return AddCar(me, q);
                case "/car/update": return UpdateCar(Own(u, q["key2"]), q);
                case "/car/price": return UpdatePrice(Own(u, q["key1"]), q);
                case "/car/status": return CarStatus(me, Own(u, q["id"]), q["status"], q["price"]);
                case "/car/avaliable":
                    int left = ParkLeft(me);
                    return J(new { STATUS = "0", TOTAL = me["park"].ToString(), PARK = (left == int.MaxValue ? 0 : left).ToString() });
                case "/car/changes": return Changes(u, q["tag"]);
                case "/car/pricerange": return PriceRange(q);
                case "/car/certify":
                    return J(new { STATUS = db["certified"].Values<string>().Contains(q["key1"] ?? "", StringComparer.OrdinalIgnoreCase) ? "0" : "1", DATA = q["key1"] });
                case "/car/basicinfo":
                    Add("basicinfo", new JObject { ["dealer"] = u, ["website_id"] = q["key1"], ["car_id"] = q["key2"], ["record"] = q["key3"], ["reason"] = q["key4"], ["is_record"] = q["key5"], ["time"] = Now });
                    return Status(true);
                case "/feedback/add":
                    Add("feedback", new JObject { ["id"] = NextId("feedback"), ["dealer"] = u, ["flag"] = q["flag"] ?? "", ["title"] = q["title"], ["Name"] = q["name"], ["Content"] = q["content"],
                        ["email"] = q["email"], ["phone"] = q["phone"], ["Reply"] = "", ["ReplyPassport"] = "", ["ReplyDateTime"] = "", ["time"] = Now });
                    return J(new { Status = "0", Message = "提交成功" });
                case "/feedback/list":
                    return J(new { Status = "0", Data = Mine("feedback", u).Where(f => string.IsNullOrEmpty(q["key1"]) || (string)f["flag"] == q["key1"]).Reverse() });
                case "/attention/status": return Follow(u, Car(q["key1"]), q["key2"]);
                case "/attention/list": return Follows(u, q);
                case "/attention/dealers":
                    var followers = Rows("follows").Where(f => (string)f["car"] == q["key1"]).Select(f => new { c = Dealer((string)f["dealer"])["company"], t = f["time"] })
                        .Select(f => new { BusinessName = f.c["zh_name"], Contact = f.c["contact_name"], AttentionTime = f.t, ContactNumber = f.c["phone"] }).ToList();
                    return J(new { STATUS = "0", TOTAL = followers.Count, DATA = followers });
                case "/personal/list": return Personal(u, q);
                case "/marketing/record": return Record(u, q);
                case "/marketing/logging": return Marketed(u, q, true);
                case "/marketing/none": return Marketed(u, q, false);
                case "/usersource/list":
                    return J(new { STATUS = "0", LIST = Mine("usersource", u).Select(r => SourceRow(r)) });
                case "/usersource/config": return UserSource(u, q);
                case "/sales/list": return J(new { STATUS = "0", LIST = Mine("sales", u) });
                case "/sales/add":
                    if (Mine("sales", u).Count() >= 10 || string.IsNullOrEmpty(q["salesman_name"])) return Status(false);
                    var sale = Add("sales", new JObject { ["id"] = NextId("sales"), ["dealer"] = u, ["salesman_name"] = q["salesman_name"], ["salesman_office"] = "", ["salesman_phone"] = q["salesman_phone"], ["salesman_qq"] = "" });
                    return J(new { STATUS = "0", id = sale["id"].ToString() });
            }
            return null;
        }

        string Login(NameValueCollection q, out string newSid)
        {
            newSid = null;
            var d = Dealer(q["passport"]);
            // A failed login answers no passport.
            if (d == null || (string)d["password"] != q["password"])
                return "var data=" + J(new { DealerType = 0 });
            newSid = Guid.NewGuid().ToString("N");
            sessions[newSid] = d;
            d["user"]["lastlogintime"] = d["logintime"] ?? d["user"]["lastlogintime"];
            d["logintime"] = Now;
            return "var data=" + J(new { Passport = d["passport"], DealerType = d["type"] });
        }

        string Notice()
        {
            // The newest version is the one the update folder offers, else the one in the data file.
            var list = UpdateFile("UpdateList.xml");
            var version = list == null ? null : XDocument.Load(list).Descendants("Version").Select(v => v.Value).FirstOrDefault();
            return J(new { Status = "0", Version = version ?? db["notice"]["Version"], Message = db["notice"]["Message"] });
        }

        static string Html(string title, string body)
        {
            return "<html><head><title>" + title + "</title></head><body>\n" + body + "</body></html>";
        }

        string ShowCar(JObject car)
        {
            if (car == null) return null;
            var d = Dealer((string)car["owner"]);
            return Html(CarName(car), "<h1>" + CarName(car) + "</h1>\n<p>价格：" + car["price"] + "万 里程：" + car["mile"] + "万公里 上牌：" + car["year"] + "</p>\n" +
                "<p>联系人：" + (d == null ? car["contact"] + " " + car["phone"] : d["company"]["contact_name"] + " " + d["company"]["phone"]) + "</p>\n");
        }

        /// <summary>The company page: one input per line, each in the form InitCompanyInfo's regex reads.</summary>
        static string CompanyPage(JToken c)
        {
            Func<string, string> v = k => (string)c[k] ?? "";
            var sb = new StringBuilder("<form id=\"companyForm\" method=\"post\" action=\"/dealer/company/save\">\n");
            foreach (var f in new[] { "zh_name:dealerName", "business_num:dealerBusinessNum", "com_fullname:dealerCom_fullname", "com_shortname:dealerCom_shortname" })
                sb.AppendFormat("<input type=\"text\" value=\"{0}\" id=\"{1}\" />\n", v(f.Split(':')[0]), f.Split(':')[1]);
            foreach (var t in new[] { "2", "3", "4", "5" })
                sb.AppendFormat("<input type=\"radio\" name=\"dealer.type\" value=\"{0}\"{1} />\n", t, v("dealertype") == t ? " checked=\"checked\"" : "");
            foreach (var f in new[] { "ModelList:hidbrandmodel", "com_corp:dealerCom_corp", "com_group:dealerCom_group", "com_service:com_service", "address:dealerAddress",
                "com_map:map-location", "contact_name:dealerContact_name", "phone:dealer-phone", "telephone:dealerTelephone", "email:dealerEmail", "qq:dealerQq" })
                sb.AppendFormat("<input type=\"text\" id=\"{1}\" value=\"{0}\" />\n", v(f.Split(':')[0]), f.Split(':')[1]);
            sb.AppendFormat("</form>\n<script>init_area(\"address_province\", \"address_city\", \"{0}\", \"{1}\", \"\");</script>\n", v("province"), v("city"));
            return Html("公司信息", sb.ToString());
        }

        /// <summary>The salesperson page, in the forms InitUserInfo's regexes read; the phone shows in three parts.</summary>
        static string UserPage(JToken c)
        {
            Func<string, string> v = k => (string)c[k] ?? "";
            var phone = (v("salesman_phone") + "--").Split('-');
            return Html("个人信息", "<div class=\"framl\"><span>上次登录时间：</span><div class=\"framr\">" + v("lastlogintime") + "</div></div>\n<form method=\"post\">\n" +
                "<input name=\"dealer.salesman_name\" value=\"" + v("salesman_name") + "\"type=\"text\" class=\"inpwid1\" />\n" +
                "<input name=\"dealer.salesman_office\" value=\"" + v("salesman_office") + "\" type=\"text\" id=\"userposition\" class=\"sel inpwid1\" />\n" +
                "<input type=\"text\" id=\"dealerPhoto1\" value=\"" + phone[0] + "\" />\n<input type=\"text\" id=\"dealerPhoto2\" value=\"" + phone[1] + "\" />\n" +
                "<input type=\"text\" id=\"dealerPhoto3\" value=\"" + phone[2] + "\" />\n" +
                "<input value=\"" + v("salesman_telephone") + "\" id=\"dealerTelephone\" name=\"dealer.salesman_telephone\" />\n" +
                "<input name=\"auth\" id=\"auth\" type=\"hidden\" value=\"" + v("auth") + "\"/>\n" +
                "<input name=\"flag_source\" id=\"flag_source\" type=\"hidden\" value=\"" + v("flag_source") + "\"/>\n" +
                "<input name=\"park\" id=\"park\" type=\"hidden\" value=\"" + v("park") + "\"/>\n</form>\n");
        }

        JObject Own(string u, string id)
        {
            var car = Car(id ?? "");
            return car != null && (string)car["owner"] == u ? car : null;
        }

        static JObject ParseInfo(string json)
        {
            try { return JObject.Parse(json ?? "{}"); } catch (JsonException) { return new JObject(); }
        }

        /// <summary>Takes the fields the site keeps from a posted car record (Belrefen2ScCarInfo).</summary>
        static void TakeInfo(JObject car, string json)
        {
            var info = ParseInfo(json);
            foreach (var f in new[] { "trimmId:trim", "salePrice:price", "mile:mile", "province:province", "city:city", "vin:vin" })
                if (info[f.Split(':')[0]] != null) car[f.Split(':')[1]] = info[f.Split(':')[0]];
            if (info["firstCardDate"] != null) car["year"] = ((string)info["firstCardDate"] + "    ").Substring(0, 4);
            car["info"] = json;
        }

        void Changed(JObject car)
        {
            Add("changes", new JObject { ["dealer"] = car["owner"], ["i"] = car["id"].ToString(), ["f"] = car["status"], ["t"] = Tick(), ["d"] = Now });
        }

        string AddCar(JObject d, NameValueCollection q)
        {
            if (ParkLeft(d) <= 0) return J(new { STATUS = "1", ERRCODE = "100", ERRMSG = "车位已满" });
            var car = Add("cars", new JObject { ["id"] = NextId("cars"), ["owner"] = d["passport"], ["status"] = "1", ["time"] = Now, ["pics"] = q["key2"] });
            TakeInfo(car, q["key1"]);
            Changed(car);
            return J(new { STATUS = "0", ID = car["id"].ToString() });
        }

        string UpdateCar(JObject car, NameValueCollection q)
        {
            if (car == null) return J(new { STATUS = "1", ERRMSG = "车源不存在" });
            TakeInfo(car, q["key1"]);
            car["pics"] = q["key3"];
            return Status(true);
        }

        string UpdatePrice(JObject car, NameValueCollection q)
        {
            decimal price;
            if (car == null || !decimal.TryParse(q["key2"], out price) || price <= 0) return "{\"RESULT\":\"失败\"}";
            car["price"] = q["key2"];
            car["prices"] = new JObject { ["transfer"] = q["key3"], ["transport"] = q["key4"], ["invoice"] = q["key5"], ["bargain"] = q["key6"], ["bargain_price"] = q["key7"], ["commission"] = q["key8"] };
            return "{\"RESULT\":\"成功\"}";
        }

        /// <summary>1 on sale again (needs a parking place), 2 shelved, 3 deleted, 5 sold at a price (kept as 4).</summary>
        string CarStatus(JObject d, JObject car, string status, string price)
        {
            decimal p;
            decimal.TryParse(price, out p);
            if (car == null || !new[] { "1", "2", "3", "5" }.Contains(status) || (status == "5" && p <= 0))
                return J(new { STATUS = "1", ERRMSG = "参数错误" });
            if (status == "1" && (string)car["status"] != "1" && ParkLeft(d) <= 0)
                return J(new { STATUS = "1", ERRCODE = "100", ERRMSG = "车位已满" });
            car["status"] = status == "5" ? "4" : status;
            if (status == "5") car["sold_price"] = price;
            Changed(car);
            return Status(true);
        }

        /// <summary>The dealer's car status changes after the tag; TIMER is the tag for the next poll.</summary>
        string Changes(string u, string tag)
        {
            long since;
            long.TryParse(tag, out since);
            var cars = Mine("changes", u).Where(c => (long)c["t"] > since).Select(c => new { i = c["i"], f = c["f"], d = c["d"] }).ToList();
            return J(new { STATUS = "0", TIMER = Tick().ToString(), CARS = cars });
        }

        /// <summary>From the trim's guide price: 15% off a year since the model year, 2% per 10,000 km, within 8% either way.</summary>
        string PriceRange(NameValueCollection q)
        {
            var trim = Rows("trims").FirstOrDefault(t => (string)t["id"] == q["key3"]);
            decimal mileage;
            int year;
            if (trim == null || !decimal.TryParse(q["key1"], out mileage) || !int.TryParse(q["key2"], out year))
                return J(new { Status = "1", Message = "没有该车型的指导价" });
            double value = (double)trim["price"] * Math.Pow(0.85, Math.Max(0, DateTime.Now.Year - Math.Max(year, (int)trim["year"]))) * Math.Max(0.3, 1 - 0.02 * (double)mileage);
            return J(new { Status = "0", MinPrice = Math.Round(value * 0.92, 2), MaxPrice = Math.Round(value * 1.08, 2) });
        }

        string Follow(string u, JObject car, string status)
        {
            if (car == null || (status != "1" && status != "2")) return Status(false);
            var id = car["id"].ToString();
            foreach (var f in Mine("follows", u).Where(f => (string)f["car"] == id).ToList()) f.Remove();
            if (status == "1") Add("follows", new JObject { ["dealer"] = u, ["car"] = id, ["time"] = Now });
            return Status(true);
        }

        static bool Match(string want, JToken have) { return string.IsNullOrEmpty(want) || want == (string)have; }

        /// <summary>The followed cars, by brand (key2), sub-brand (key3) and model (key4).</summary>
        string Follows(string u, NameValueCollection q)
        {
            var list = Mine("follows", u).Select(f => Car((string)f["car"])).Where(c => c != null).Where(c =>
            {
                var k = Kind(c);
                return Match(q["key2"], k[0]["id"]) && Match(q["key3"], k[1]["id"]) && Match(q["key4"], k[2]["id"]);
            }).Select(c =>
            {
                var k = Kind(c);
                var t = Trim(c);
                var d = Dealer((string)c["owner"]);
                return new
                {
                    carId = c["id"].ToString(), salesman_name = d == null ? c["contact"] : d["company"]["contact_name"], salesman_phone = d == null ? c["phone"] : d["company"]["phone"],
                    brandname = k[0]["name"], modelname = k[2]["name"], model_year = t["year"], trimmname = t["name"], trans_drv = t["trans"], engine_size = t["engine"], TYPESS = d == null ? 1 : 2
                };
            }).ToList();
            return J(new { STATUS = "0", TOTAL = list.Count, DATA = list });
        }

        /// <summary>Personal listings on sale: key1 page, key2..key4 brand/sub-brand/model, key5 province, key6 city, key7 year, key8 top price.</summary>
        string Personal(string u, NameValueCollection q)
        {
            int page, top;
            int.TryParse(q["key1"], out page);
            int.TryParse(q["key8"], out top);
            var followed = Mine("follows", u).Select(f => (string)f["car"]).ToList();
            var cars = Rows("cars").Where(c => (string)c["owner"] == "" && (string)c["status"] == "1").Where(c =>
            {
                var k = Kind(c);
                return Match(q["key2"], k[0]["id"]) && Match(q["key3"], k[1]["id"]) && Match(q["key4"], k[2]["id"]) && Match(q["key5"], c["province"])
                    && Match(q["key6"], c["city"]) && Match(q["key7"], c["year"]) && (top <= 0 || (double)c["price"] <= top);
            }).OrderByDescending(c => (string)c["time"]).ToList();
            var rows = cars.Skip((Math.Max(page, 1) - 1) * PageSize).Take(PageSize).Select(c => new
            {
                id = c["id"].ToString(), enter_trimm_name = CarName(c), sale_price = c["price"], flag_source = c["source"], create_datetime = c["time"],
                contact_name = c["contact"], salesman_phone = c["phone"], fav = followed.Contains(c["id"].ToString()) ? 1 : 0
            });
            return J(new { STATUS = "0", TOTAL = cars.Count, cars = rows });
        }

        /// <summary>Adds a marketing record (key1..key8), or with key7 = its id sets its status to key6.</summary>
        string Record(string u, NameValueCollection q)
        {
            JObject row;
            if (!string.IsNullOrEmpty(q["key7"]))
            {
                row = Mine("marketing", u).FirstOrDefault(r => (string)r["id"] == q["key7"]);
                if (row == null) return J(new { STATUS = "1", result = "" });
                row["car_status"] = q["key6"];
                row["opt_time"] = Now;
            }
            else
            {
                int site;
                if (Own(u, q["key1"]) == null || !int.TryParse(q["key2"], out site)) return J(new { STATUS = "1", result = "" });
                row = Add("marketing", new JObject
                {
                    ["id"] = NextId("marketing"), ["dealer"] = u, ["car_id"] = q["key1"], ["website_id"] = site, ["mode"] = q["key3"], ["website_carid"] = q["key4"],
                    ["marketing_uid"] = HttpUtility.UrlDecode(q["key5"] ?? ""), ["car_status"] = q["key6"], ["website_carurl"] = q["key8"], ["opt_time"] = Now
                });
            }
            return J(new { STATUS = "0", result = row["id"].ToString() });
        }

        /// <summary>Page key1 of the dealer's marketing records on website key2, or of its cars on sale not marketed there.</summary>
        string Marketed(string u, NameValueCollection q, bool logged)
        {
            int page, site;
            if (!int.TryParse(q["key2"], out site)) return J(new { STATUS = "1", Message = "网站不存在" });
            int.TryParse(q["key1"], out page);
            var records = Mine("marketing", u).Where(r => (int)r["website_id"] == site).OrderByDescending(r => (string)r["opt_time"]).ToList();
            var none = Rows("cars").Where(c => (string)c["owner"] == u && (string)c["status"] == "1" && !records.Any(r => (string)r["car_id"] == c["id"].ToString())).ToList();
            int skip = (Math.Max(page, 1) - 1) * PageSize;
            if (logged)
                return J(new { STATUS = "0", TOTAL = records.Count, n = none.Count.ToString(), DATA = records.Skip(skip).Take(PageSize) });
            return J(new { STATUS = "0", TOTAL = none.Count, DATA = none.Skip(skip).Take(PageSize).Select(c =>
            {
                var info = ParseInfo((string)c["info"]);
                var k = Kind(c);
                info["id"] = c["id"].ToString();
                info["brandId"] = k[0]["id"];
                info["modelId"] = k[2]["id"];
                info["trimmId"] = c["trim"];
                info["salePrice"] = c["price"];
                info["carName"] = CarName(c);
                return info;
            }) });
        }

        JObject SourceRow(JObject row)
        {
            var w = Rows("websites").FirstOrDefault(s => (int)s["Id"] == (int)row["website_id"]) ?? new JObject();
            return new JObject { ["id"] = row["id"], ["website_id"] = row["website_id"], ["website_en"] = w["SimplifyName"], ["website_zh"] = w["Name"], ["config"] = row["config"], ["delete_flag"] = row["delete_flag"] };
        }

        /// <summary>key4: 1 adds key3 (the account XML, url-encoded once more) under website key2, 2 updates row key1, 3 deletes row key1.</summary>
        string UserSource(string u, NameValueCollection q)
        {
            var xml = HttpUtility.UrlDecode(q["key3"] ?? "", Encoding.UTF8);
            int site;
            if (q["key4"] == "1" && int.TryParse(q["key2"], out site) && Rows("websites").Any(w => (int)w["Id"] == site))
            {
                Add("usersource", new JObject { ["id"] = NextId("usersource"), ["dealer"] = u, ["website_id"] = site, ["delete_flag"] = 0, ["config"] = xml });
                return Status(true);
            }
            var row = Mine("usersource", u).FirstOrDefault(r => (string)r["id"] == q["key1"]);
            if (row == null || (q["key4"] != "2" && q["key4"] != "3")) return Status(false);
            if (q["key4"] == "2") row["config"] = xml;
            else row["delete_flag"] = -1;
            return Status(true);
        }
    }
}
