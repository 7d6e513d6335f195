/*
 * Holds static lookup tables for vehicle data (type, size class, fuel, colours, emission standard,
 * usage, transfer counts, transmissions, provinces and cities, equipment) and turns stored codes
 * back into display text. The static constructor fills every table once, in the order areas,
 * general constants, equipment attributes, before any member of the class is first used. Most
 * tables pair a display name (Key) with a code string (Value), so the Get* lookups search by Value
 * and return Key. They yield null on no match, because a default KeyValuePair has a null Key.
 * Cities are stored per province as one delimited string and picked out with a regular expression;
 * equipment ids arrive as an object-like string; GetMarketingStatus filters and orders marketing
 * records against the configured website list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Utility.Data.WebSite;

namespace Utility
{
    public class CarInfo
    {
        /// <summary>
        /// 初始化常量集合
        /// </summary>
        static CarInfo()
        {
            // The three fillers run after every static field initializer, so all collections,
            // including carAttrib declared further down, already exist. An exception here, such as
            // a duplicate key passed to Dictionary.Add, surfaces as TypeInitializationException
            // and leaves the whole class unusable.
            initArea();
            InitConstCollections();
            InitCarAttribute();
        }

        /// <summary>
        /// 车辆类型，面包车/SUV等
        /// </summary>
        public static Dictionary<string,string> dicCarType = new Dictionary<string, string>();
        /// <summary>
        /// 车的分类,微、小、中、豪华等
        /// </summary>
        public static Dictionary<string, string> dicCarCategory = new Dictionary<string, string>();
        /// <summary>
        /// 燃油类型
        /// </summary>
        public static Dictionary<string, string> dicRY = new Dictionary<string, string>();
        /// <summary>
        /// 颜色类型
        /// </summary>
        public static List<KeyValuePair<string, string>> lstColors = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 内饰颜色类型
        /// </summary>
        public static List<KeyValuePair<string, string>> lstInnerColors = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 尾气排放标准
        /// </summary>
        public static List<KeyValuePair<string, string>> lstPF = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 营运，营转非，租赁等用途
        /// </summary>
        public static List<KeyValuePair<string, string>> lstXZ = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 仪表台
        /// </summary>
        public static List<KeyValuePair<string, string>> lstYibiaotai = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 座椅属性
        /// </summary>
        public static List<KeyValuePair<string, string>> lstZuoyi = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 过户次数
        /// </summary>
        public static List<KeyValuePair<string, string>> lstGH = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 变速箱
        /// </summary>
        public static Dictionary<string, string> dicBSX = new Dictionary<string, string>();
        /// <summary>
        /// 照片属性
        /// </summary>
        public static List<KeyValuePair<string, string>> lstCarPictureProperty = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// 出合定价-在线出价
        /// </summary>
        public static List<DictionaryEntry> CHDJList = new List<DictionaryEntry>();
        /// <summary>
        /// 表里程-行驶里程
        /// </summary>
        public static List<DictionaryEntry> LichengList = new List<DictionaryEntry>();
        /// <summary>
        /// 使用年限-初次上牌
        /// </summary>
        public static List<DictionaryEntry> nianxiangList = new List<DictionaryEntry>();

        #region 地区
        //声明一个省份列表，始化为空
        public static ArrayList ListProvince = new ArrayList();
        //声明一个哈希表，始化为空
        public static Hashtable HtbCity = new Hashtable();
        
        #endregion
        /// <summary>
        /// 根据车型ID获取汽车颜色
        /// </summary>
        /// <param name="cid">车型ID</param>
        /// <returns></returns>
        public static string GetCarColor(string cid)
        {
            // Null or empty input gives null rather than a colour name.
            if (string.IsNullOrEmpty(cid)) return null;
            int index=-1;
            // Text that is not an integer, such as "红色", is returned untouched as if already
            // readable. int.TryParse also accepts surrounding whitespace, so " 3 " passes here and
            // is trimmed before the lookup.
            if(!int.TryParse(cid,out index)) return cid;
            // The trimmed code is compared with the untrimmed stored values: "3" yields "红色", "-1"
            // yields the placeholder "选择颜色", and an unknown number such as "99" yields a default
            // pair whose Key is null.
            var colorPair = lstColors.FirstOrDefault(p => p.Value.Equals(cid.Trim()));
            return colorPair.Key;
        }

        /// <summary>
        /// 根据内饰ID获取汽车内饰颜色
        /// </summary>
        /// <param name="cid">内饰ID</param>
        /// <returns></returns>
        public static string GetCarInnerColor(string cid)
        {
            if (string.IsNullOrEmpty(cid)) return null;
            // Unlike GetCarColor, every non-empty input is looked up whether numeric or not: "2"
            // gives "浅内饰", and text with no matching code gives null.
            return lstInnerColors.FirstOrDefault(p => p.Value.Trim().Equals(cid.Trim())).Key;
        }

        /// <summary>
        /// 根据车辆类型ID获取汽车类型
        /// </summary>
        /// <param name="typeid">类型ID</param>
        /// <returns></returns>
        public static string GetCarType(string typeid)
        {
            if (string.IsNullOrEmpty(typeid)) return null;
            // Reverse lookup over the dictionary's values by linear scan: "3" gives "SUV/越野车". The
            // codes in dicCarType are unique, so at most one entry can match.
            return dicCarType.FirstOrDefault(p => p.Value.Trim().Equals(typeid.Trim())).Key;
        }

        /// <summary>
        /// 根据尾气排放标准ID获取排放标准
        /// </summary>
        /// <param name="pfid">尾气排放标准ID</param>
        /// <returns></returns>
        public static string GetCarPF(String pfid)
        {
            // "5" gives "国Ⅴ"; "0" or "6" have no entry and give null.
            if (string.IsNullOrEmpty(pfid)) return null;
            return lstPF.FirstOrDefault(p => p.Value.Trim().Equals(pfid.Trim())).Key;
        }

        /// <summary>
        /// 根据燃油类型ID获取类型
        /// </summary>
        /// <param name="ryid">燃油ID</param>
        /// <returns></returns>
        public static string GetCarRY(string ryid)
        {
            if (string.IsNullOrEmpty(ryid)) return null;
            // "1" gives "汽油"; codes start at "1", so "0" gives null.
            return dicRY.FirstOrDefault(p => p.Value.Trim().Equals(ryid.Trim())).Key;
        }

        /// <summary>
        /// 根据进气方式的值返回自然吸气，涡轮增压等
        /// </summary>
        /// <param name="jqid">进气方式</param>
        /// <returns></returns>
        public static string GetCarJQ(string jqid)
        {
            string strResult = null;
            // The switch compares exact strings, so " 1" or null fall to default and give null;
            // only "1" and "2" are mapped.
            switch (jqid)
            {
                case "1":
                    strResult = "自然吸气";
                    break;
                case "2":
                    strResult = "涡轮增压";
                    break;
                default:
                    break;
            }
            return strResult;
        }

        /// <summary>
        /// 根据用途的值返回营运，非营运等
        /// </summary>
        /// <param name="xzid">用途</param>
        /// <returns></returns>
        public static string GetCarXZ(string xzid)
        {
            if (string.IsNullOrEmpty(xzid)) return null;
            // "0" maps to "非营运", a real value rather than a placeholder.
            return lstXZ.FirstOrDefault(p => p.Value.Trim().Equals(xzid.Trim())).Key;
        }

        /// <summary>
        /// 根据车况的值返回极新，较新等
        /// </summary>
        /// <param name="csid">车况</param>
        /// <returns></returns>
        public static string GetCarCS(string csid)
        {
            string strResult = null;
            // Only "0" to "3" are mapped; with no default branch, any other value, null included,
            // leaves the result null.
            switch (csid)
            {
                case "0":
                    strResult = "极新";
                    break;
                case "1":
                    strResult = "较新";
                    break;
                case "2":
                    strResult = "一般";
                    break;
                case "3":
                    strResult = "较差";
                    break;
            }
            return strResult;
        }

        #region 地区部分
        /// <summary>
        /// 将区域一一添加到列表和哈希表中
        /// </summary>
        private static void initArea()
        {
            //@Used 省份列表
            ListProvince.Add(new KeyValuePair<string, string>("北京", "110000"));
            ListProvince.Add(new KeyValuePair<string, string>("天津", "120000"));
            ListProvince.Add(new KeyValuePair<string, string>("河北", "130000"));
            ListProvince.Add(new KeyValuePair<string, string>("山西", "140000"));
            ListProvince.Add(new KeyValuePair<string, string>("内蒙古", "150000"));
            ListProvince.Add(new KeyValuePair<string, string>("辽宁", "210000"));
            ListProvince.Add(new KeyValuePair<string, string>("吉林", "220000"));
            ListProvince.Add(new KeyValuePair<string, string>("黑龙江", "230000"));
            ListProvince.Add(new KeyValuePair<string, string>("上海", "310000"));
            ListProvince.Add(new KeyValuePair<string, string>("江苏", "320000"));
            ListProvince.Add(new KeyValuePair<string, string>("浙江", "330000"));
            ListProvince.Add(new KeyValuePair<string, string>("安徽", "340000"));
            ListProvince.Add(new KeyValuePair<string, string>("福建", "350000"));
            ListProvince.Add(new KeyValuePair<string, string>("江西", "360000"));
            ListProvince.Add(new KeyValuePair<string, string>("山东", "370000"));
            ListProvince.Add(new KeyValuePair<string, string>("河南", "410000"));
            ListProvince.Add(new KeyValuePair<string, string>("湖北", "420000"));
            ListProvince.Add(new KeyValuePair<string, string>("湖南", "430000"));
            ListProvince.Add(new KeyValuePair<string, string>("广东", "440000"));
            ListProvince.Add(new KeyValuePair<string, string>("广西", "450000"));
            ListProvince.Add(new KeyValuePair<string, string>("海南", "460000"));
            ListProvince.Add(new KeyValuePair<string, string>("重庆", "500000"));
            ListProvince.Add(new KeyValuePair<string, string>("四川", "510000"));
            ListProvince.Add(new KeyValuePair<string, string>("贵州", "520000"));
            ListProvince.Add(new KeyValuePair<string, string>("云南", "530000"));
            ListProvince.Add(new KeyValuePair<string, string>("西藏", "540000"));
            ListProvince.Add(new KeyValuePair<string, string>("陕西", "610000"));
            ListProvince.Add(new KeyValuePair<string, string>("甘肃", "620000"));
            ListProvince.Add(new KeyValuePair<string, string>("青海", "630000"));
            ListProvince.Add(new KeyValuePair<string, string>("宁夏", "640000"));
            ListProvince.Add(new KeyValuePair<string, string>("新疆", "650000"));
            ListProvince.Add(new KeyValuePair<string, string>("台湾", "710000"));
            ListProvince.Add(new KeyValuePair<string, string>("香港", "810000"));
            ListProvince.Add(new KeyValuePair<string, string>("澳门", "820000"));

            //@Used 城市列表
            HtbCity["110000"] = "110101,东城;110229,延庆;110228,密云;110117,平谷;110116,怀柔;110115,大兴;110114,昌平;110113,顺义;110112,通州;110111,房山;110109,门头沟;110102,西城;110103,崇文;110104,宣武;110105,朝阳;110106,丰台;110107,石景山;110108,海淀";
            HtbCity["120000"] = "120110,东丽;120111,西青;120112,津南;120113,北辰;120114,武清;120115,宝坻;120109,大港;120108,汉沽;120107,塘沽;120101,和平;120102,河东;120103,河西;120104,南开;120105,河北区;120106,红桥";
            HtbCity["130000"] = "131100,衡水;131000,廊坊;130900,沧州;130800,承德;130700,张家口;130600,保定;130500,邢台;130400,邯郸;130300,秦皇岛;130200,唐山;130100,石家庄";
            HtbCity["140000"] = "140800,运城;140900,忻州;141000,临汾;141100,吕梁;140700,晋中;140600,朔州;140500,晋城;140400,长治;140300,阳泉;140200,大同;140100,太原";
            HtbCity["150000"] = "150800,巴彦淖尔;150900,乌兰察布;152200,兴安盟;152500,锡林郭勒;152900,阿拉善;150700,呼伦贝尔;150600,鄂尔多斯;150500,通辽;150400,赤峰;150300,乌海;150200,包头;150100,呼和浩特";
            HtbCity["210000"] = "210900,阜新;211000,辽阳;211100,盘锦;211200,铁岭;211300,朝阳市;211400,葫芦岛;210800,营口;210700,锦州;210100,沈阳;210200,大连;210300,鞍山;210400,抚顺;210500,本溪;210600,丹东";
            HtbCity["220000"] = "222400,延边;220800,白城;220700,松原;220600,白山;220500,通化;220400,辽源;220300,四平;220200,吉林市;220100,长春";
            HtbCity["230000"] = "230900,七台河;231000,牡丹江;231100,黑河;231200,绥化;232700,大兴安岭;230800,佳木斯;230700,伊春;230600,大庆;230100,哈尔滨;230200,齐齐哈尔;230300,鸡西;230400,鹤岗;230500,双鸭山";
            HtbCity["310000"] = "310113,宝山;310114,嘉定;310115,浦东;310116,金山;310117,松江;310118,青浦;310119,南汇;310120,奉贤;310112,闵行;310110,杨浦;310101,黄浦;310103,卢湾;310104,徐汇;310105,长宁;310106,静安;310107,普陀;310108,闸北;310109,虹口";
            HtbCity["320000"] = "320900,盐城;321000,扬州;321100,镇江;321200,泰州;321300,宿迁;320800,淮安;320700,连云港;320600,南通;320100,南京;320200,无锡;320300,徐州;320400,常州;320500,苏州";
            HtbCity["330000"] = "331100,丽水;331000,台州;330900,舟山;330800,衢州;330700,金华;330600,绍兴;330500,湖州;330400,嘉兴;330300,温州;330200,宁波;330100,杭州";
            HtbCity["340000"] = "341200,阜阳;341300,宿州;341400,巢湖;341500,六安;341600,亳州;341700,池州;341800,宣城;341100,滁州;341000,黄山;340800,安庆;340100,合肥;340200,芜湖;340300,蚌埠;340400,淮南;340500,马鞍山;340600,淮北;340700,铜陵";
            HtbCity["350000"] = "350900,宁德;350800,龙岩;350700,南平;350600,漳州;350500,泉州;350400,三明;350300,莆田;350200,厦门;350100,福州";
            HtbCity["360000"] = "361100,上饶;361000,抚州;360900,宜春;360800,吉安;360700,赣州;360600,鹰潭;360500,新余;360400,九江;360300,萍乡;360200,景德镇;360100,南昌";
            HtbCity["370000"] = "371100,日照;371200,莱芜;371300,临沂;371400,德州;371500,聊城;371600,滨州;371700,菏泽;371000,威海;370900,泰安;370800,济宁;370100,济南;370200,青岛;370300,淄博;370400,枣庄;370500,东营;370600,烟台;370700,潍坊";
            HtbCity["410000"] = "411100,漯河;411200,三门峡;411300,南阳;411400,商丘;411500,信阳;411600,周口;411700,驻马店;411000,许昌;410900,濮阳;410800,焦作;410100,郑州;410200,开封;410300,洛阳;410400,平顶山;410500,安阳;410600,鹤壁;410700,新乡;419001,济源";
            HtbCity["420000"] = "421100,黄冈;421200,咸宁;421300,随州;422800,恩施;429004,仙桃;429005,潜江;429006,天门;421000,荆州;420900,孝感;420100,武汉;420200,黄石;420300,十堰;420500,宜昌;420600,襄樊;420700,鄂州;420800,荆门";
            HtbCity["430000"] = "430900,益阳;431000,郴州;431100,永州;431200,怀化;431300,娄底;433100,湘西;430800,张家界;430700,常德;430100,长沙;430200,株洲;430300,湘潭;430400,衡阳;430500,邵阳;430600,岳阳";
            HtbCity["440000"] = "441500,汕尾;441600,河源;441700,阳江;441800,清远;441900,东莞;442000,中山;445100,潮州;445200,揭阳;445300,云浮;441400,梅州;441300,惠州;441200,肇庆;440100,广州;440200,韶关;440300,深圳;440400,珠海;440500,汕头;440600,佛山;440700,江门;440800,湛江;440900,茂名";
            HtbCity["450000"] = "450900,玉林;451000,百色;451100,贺州;451200,河池;451300,来宾;451400,崇左;450800,贵港;450700,钦州;450100,南宁;450200,柳州;450300,桂林;450400,梧州;450500,北海;450600,防城港";
            HtbCity["460000"] = "469028,临高;469030,白沙;469031,昌江;469033,乐东;469034,陵水;469035,保亭;469036,琼中;469037,西沙;469038,南沙;469027,澄迈;469026,屯昌;460100,海口;460200,三亚;469001,五指山;469002,琼海;469003,儋州;469005,文昌;469006,万宁;469007,东方;469025,定安";
            HtbCity["500000"] = "500110,万盛;500111,双桥;500112,渝北;500113,巴南;500114,黔江;500115,长寿;500109,北碚;500108,南岸;500107,九龙坡;500101,万州;500102,涪陵;500103,渝中;500104,大渡口;500105,江北;500106,沙坪坝;500116,江津区";
            HtbCity["510000"] = "511500,宜宾;511600,广安;511700,达州;511800,雅安;511900,巴中;512000,资阳;513200,阿坝;513300,甘孜;513400,凉山;511400,眉山;511300,南充;511100,乐山;510100,成都;510300,自贡;510400,攀枝花;510500,泸州;510600,德阳;510700,绵阳;510800,广元;510900,遂宁;511000,内江";
            HtbCity["520000"] = "522700,黔南;522600,黔东南;522400,毕节;522300,黔西南;522200,铜仁;520400,安顺;520300,遵义;520200,六盘水;520100,贵阳";
            HtbCity["530000"] = "532500,红河;532600,文山;532800,西双版纳;532900,大理;533100,德宏;533300,怒江;533400,迪庆;532300,楚雄;530900,临沧;530100,昆明;530300,曲靖;530400,玉溪;530500,保山;530600,昭通;530700,丽江;530800,思茅";
            HtbCity["540000"] = "542600,林芝;542500,阿里;542400,那曲;542300,日喀则;542200,山南;542100,昌都;540100,拉萨";
            HtbCity["610000"] = "611000,商洛;610900,安康;610800,榆林;610700,汉中;610600,延安;610500,渭南;610400,咸阳;610300,宝鸡;610200,铜川;610100,西安";
            HtbCity["620000"] = "620900,酒泉;621000,庆阳;621100,定西;621200,陇南;622900,临夏;623000,甘南;620800,平凉;620700,张掖;620100,兰州;620200,嘉峪关;620300,金昌;620400,白银;620500,天水;620600,武威";
            HtbCity["630000"] = "632800,海西;632700,玉树;632600,果洛;632500,海南藏族;632300,黄南;632200,海北;632100,海东;630100,西宁";
            HtbCity["640000"] = "640500,中卫;640400,固原;640300,吴忠;640200,石嘴山;640100,银川";
            HtbCity["650000"] = "653200,和田;654000,伊犁;654200,塔城;654300,阿勒泰;659001,石河子;659002,阿拉尔;659003,图木舒克;653100,喀什;653000,克孜勒苏;652900,阿克苏;652800,巴音郭楞;652700,博尔塔拉;652300,昌吉;652200,哈密;652100,吐鲁番;650200,克拉玛依;650100,乌鲁木齐;659004,五家渠";
            // Taiwan, Hong Kong and Macau each carry a single city entry named like the province,
            // so GetCityNameById("810000", "810001") returns "香港".
            HtbCity["710000"] = "710001,台湾";
            HtbCity["810000"] = "810001,香港";
            HtbCity["820000"] = "820001,澳门";

                       
        }

        /// <summary>
        /// 根据ID取出省份名称
        /// </summary>
        /// <param name="id">省份ID</param>
        /// <returns></returns>
        public static string GetProvinceNameById(string id)
        {
            // An empty province list returns "", while an id with no match returns null, so
            // callers see two different not-found values.
            if (ListProvince == null || ListProvince.Count == 0)
            {
                return "";
            }
            // ListProvince is an untyped ArrayList, so the query's explicit element type casts
            // each boxed entry back to KeyValuePair<string,string>; an element of another type
            // would throw InvalidCastException. Ids must match exactly, without trimming: "320000"
            // gives "江苏".
            IEnumerable<string> names = from KeyValuePair<string, string> pair in ListProvince where pair.Value.Equals(id) select pair.Key;
            if (names == null) return null;
            // A LINQ query object is not null, so the real test is whether it yields anything; the
            // loop returns the first match and stops.
            foreach (string name in names)
            {
                return name;
            }
            // Reached when no province has this id, including when id is null.
            return null;
        }

        /// <summary>
        /// 根据ID取出城市名称
        /// </summary>
        /// <param name="provId">省份ID</param>
        /// <param name="cityId">城市ID</param>
        /// <returns></returns>
        public static string GetCityNameById(string provId, string cityId)
        {
            // As with provinces, an empty table gives "", while later misses give null or an empty
            // string.
            if (HtbCity == null || HtbCity.Count == 0)
            {
                return "";
            }
            // Rejecting a null or empty provId here also keeps a null key away from the Hashtable
            // indexer, which throws on null.
            if (string.IsNullOrEmpty(provId) || provId.Trim() == "0") return null;
            // Each value is one string of "code,name" entries joined by ';', such as
            // "110101,东城;110229,延庆;...". The key is not trimmed, so " 110000" finds nothing and
            // leads to null.
            string strProvCities = HtbCity[provId] as string;
            if (strProvCities == null) return null;
            // `cityId` must be a whole entry's id, anchored at the start of the list or after a
            // ';', so "0", "0101" or an empty id match no city. Regex metacharacters in `cityId`
            // change the pattern.
            string strRegex = string.Format(@"(?:^|;){0},(?<n>[^;]+)", cityId);
            Match m = Regex.Match(strProvCities, strRegex);
            if (m.Success)
            {
                // The named group stops at the next ';', so provId "110000" with cityId "110105"
                // returns "朝阳".
                return m.Groups["n"].Value;
            }
            // A known province with no matching city returns an empty string, unlike the null
            // returned for an unknown province.
            return string.Empty;
        }

        #endregion
        /// <summary>
        /// 初始化常量，不包含地区
        /// </summary>
        private static void InitConstCollections()
        {
            // These two lists start with a "0" placeholder followed by ranged choices coded "1" to
            // "5". DictionaryEntry stores Key and Value as object, so readers must cast them back
            // to string.
            nianxiangList.Add(new DictionaryEntry("请选择", "0"));
            nianxiangList.Add(new DictionaryEntry("1年以内", "1"));
            nianxiangList.Add(new DictionaryEntry("1-3年", "2"));
            nianxiangList.Add(new DictionaryEntry("3-5年", "3"));
            nianxiangList.Add(new DictionaryEntry("5-8年", "4"));
            nianxiangList.Add(new DictionaryEntry("8年以上", "5"));

            LichengList.Add(new DictionaryEntry("请选择", "0"));
            LichengList.Add(new DictionaryEntry("1万公里以内", "1"));
            LichengList.Add(new DictionaryEntry("1-3万公里", "2"));
            LichengList.Add(new DictionaryEntry("3-6万公里", "3"));
            LichengList.Add(new DictionaryEntry("6-10万公里", "4"));
            LichengList.Add(new DictionaryEntry("10万公里以上", "5"));

	        //@Used 车辆类型
            dicCarType.Add("其它", "0");
            // Keys are display names and values are codes; GetCarType searches the values.
            // Dictionary.Add throws on a repeated key, which inside the static constructor would
            // break the class, so each name must stay unique.
            dicCarType.Add("两厢轿车", "1");
            dicCarType.Add("三厢轿车", "2");
            dicCarType.Add("SUV/越野车", "3");
            dicCarType.Add("MPV/厢式车", "4");
            dicCarType.Add("敞篷车", "5");
            dicCarType.Add("运动轿车/跑车", "6");
            dicCarType.Add("旅行轿车", "7");
            dicCarType.Add("客车", "8");
            dicCarType.Add("货车", "9");
            dicCarType.Add("皮卡", "10");
            dicCarType.Add("摩托车", "11");

            //@Used 车辆分类
            dicCarCategory.Add("其他车型", "0");
            // No entry uses code "9", so GetCarCategory("9") returns null.
            dicCarCategory.Add("微型车", "1");
            dicCarCategory.Add("小型车", "2");
            dicCarCategory.Add("紧凑型车", "3");
            dicCarCategory.Add("中型车", "4");
            dicCarCategory.Add("中大型车", "5");
            dicCarCategory.Add("豪华车", "6");
            dicCarCategory.Add("MPV", "7");
            dicCarCategory.Add("SUV", "8");
            dicCarCategory.Add("客车", "10");
            dicCarCategory.Add("货车", "11");
            dicCarCategory.Add("概念车", "12");
            dicCarCategory.Add("跑车", "13");
            dicCarCategory.Add("新能源车", "14");

            //@Used 燃油类型
            dicRY.Add("汽油", "1");
            dicRY.Add("柴油", "2");
            dicRY.Add("油电混合", "3");
            dicRY.Add("油气混合", "4");
            dicRY.Add("纯电动", "5");

            //@Used 颜色
            lstColors.Add(new KeyValuePair<string, string>("选择颜色", "-1"));
            // List order is display order and differs from code order. Lookups go by Value and
            // each code appears once, so the order does not change any result.
            lstColors.Add(new KeyValuePair<string, string>("红色", "3"));
            lstColors.Add(new KeyValuePair<string, string>("粉红色", "17"));
            lstColors.Add(new KeyValuePair<string, string>("橙色", "7"));
            lstColors.Add(new KeyValuePair<string, string>("黄色", "4"));
            lstColors.Add(new KeyValuePair<string, string>("绿色", "6"));
            lstColors.Add(new KeyValuePair<string, string>("蓝色", "5"));
            lstColors.Add(new KeyValuePair<string, string>("青色", "11"));
            lstColors.Add(new KeyValuePair<string, string>("紫色", "8"));
            lstColors.Add(new KeyValuePair<string, string>("咖啡色", "12"));
            lstColors.Add(new KeyValuePair<string, string>("褐色", "14"));
            lstColors.Add(new KeyValuePair<string, string>("黑色", "1"));
            lstColors.Add(new KeyValuePair<string, string>("白色", "2"));
            lstColors.Add(new KeyValuePair<string, string>("灰色", "13"));
            lstColors.Add(new KeyValuePair<string, string>("银色", "10"));
            lstColors.Add(new KeyValuePair<string, string>("米色", "15"));
            lstColors.Add(new KeyValuePair<string, string>("栗色", "16"));
            lstColors.Add(new KeyValuePair<string, string>("香槟色", "9"));
            lstColors.Add(new KeyValuePair<string, string>("金色", "18"));
            lstColors.Add(new KeyValuePair<string, string>("多彩色", "19"));
            
	        //@Used 内饰
            lstInnerColors.Add(new KeyValuePair<string, string>("选择颜色", "-1"));
            // The "-1" placeholder is looked up like any other code, so GetCarInnerColor("-1")
            // returns "选择颜色".
            lstInnerColors.Add(new KeyValuePair<string, string>("深内饰", "1"));
            lstInnerColors.Add(new KeyValuePair<string, string>("浅内饰", "2"));
            lstInnerColors.Add(new KeyValuePair<string, string>("双色内饰", "3"));

	        //@Used 尾气排放标准
            lstPF.Add(new KeyValuePair<string, string>("国Ⅰ", "1"));
            lstPF.Add(new KeyValuePair<string, string>("国Ⅱ", "2"));
            lstPF.Add(new KeyValuePair<string, string>("国Ⅲ", "3"));
            lstPF.Add(new KeyValuePair<string, string>("国Ⅳ", "4"));
            lstPF.Add(new KeyValuePair<string, string>("国Ⅴ", "5"));

	        //@Used 用途
            lstXZ.Add(new KeyValuePair<string, string>("非营运", "0"));
            lstXZ.Add(new KeyValuePair<string, string>("营运", "1"));
            lstXZ.Add(new KeyValuePair<string, string>("营转非", "2"));
            lstXZ.Add(new KeyValuePair<string, string>("租赁", "3"));
            lstXZ.Add(new KeyValuePair<string, string>("单位用车", "4"));

            lstYibiaotai.Add(new KeyValuePair<string, string>("请选择", "-1"));
            lstYibiaotai.Add(new KeyValuePair<string, string>("有异响", "1"));
            lstYibiaotai.Add(new KeyValuePair<string, string>("无异响", "2"));

            lstZuoyi.Add(new KeyValuePair<string, string>("请选择", "-1"));
            lstZuoyi.Add(new KeyValuePair<string, string>("真皮/仿皮座椅有磨损", "1"));
            lstZuoyi.Add(new KeyValuePair<string, string>("真皮/仿皮座椅无磨损", "2"));
            lstZuoyi.Add(new KeyValuePair<string, string>("布绒座椅较清洁", "3"));
            lstZuoyi.Add(new KeyValuePair<string, string>("布绒座椅有污渍", "4"));
                        
	        //@Used 车辆照片分类
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("选择类型", "-1"));
            // Picture categories start at "0" for a real view, with "-1" as the unselected choice.
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("左前45度", "0"));
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("右后45度", "1"));
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("侧面", "2"));
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("仪表台", "3"));
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("内饰", "4"));
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("发动机舱", "5"));
            lstCarPictureProperty.Add(new KeyValuePair<string, string>("行李厢", "6"));

	        //@Used 出合定价
            CHDJList.Add(new DictionaryEntry("请选择", ChdPrice.NoChoose));
            // Values here are ChdPrice members rather than code strings, unlike the other lists.
            CHDJList.Add(new DictionaryEntry("5万以内", ChdPrice.CHD_ONE));
            CHDJList.Add(new DictionaryEntry("5-10万", ChdPrice.CHD_TWO));
            CHDJList.Add(new DictionaryEntry("10-15万", ChdPrice.CHD_THREE));
            CHDJList.Add(new DictionaryEntry("15-20万", ChdPrice.CHD_FOUR));
            CHDJList.Add(new DictionaryEntry("20-30万", ChdPrice.CHD_FIVE));
            CHDJList.Add(new DictionaryEntry("30万以上", ChdPrice.CHD_Above));

            //@Used 过户次数
            lstGH.Add(new KeyValuePair<string, string>("未知", "7"));
            // A code does not equal the count it labels: "1次" is "2", "5次以上" is "100" and "未知" is
            // "7". Match codes as strings rather than deriving a count from them.
            lstGH.Add(new KeyValuePair<string, string>("1次", "2"));
            lstGH.Add(new KeyValuePair<string, string>("2次", "3"));
            lstGH.Add(new KeyValuePair<string, string>("3次", "4"));
            lstGH.Add(new KeyValuePair<string, string>("4次", "5"));
            lstGH.Add(new KeyValuePair<string, string>("5次", "6"));
            lstGH.Add(new KeyValuePair<string, string>("5次以上", "100"));

	        //@Used 变速箱
            dicBSX.Add("自动", "自动");
            // This table is read by key: many transmission descriptions collapse to just "自动" or
            // "手动", so "CVT" and "双离合" both map to "自动". Keys match exactly, so indexing with an
            // unlisted spelling throws KeyNotFoundException, which TryGetValue avoids.
            dicBSX.Add("手动", "手动");
            dicBSX.Add("手自一体", "自动");
            dicBSX.Add("连续手自一体", "自动");
            dicBSX.Add("自动变速", "自动");
            dicBSX.Add("自动（AT）", "自动");
            dicBSX.Add("电子无极变速", "自动");
            dicBSX.Add("无级变速（CVT）", "自动");
            dicBSX.Add("无级变速", "自动");
            dicBSX.Add("无级/手动一体式", "自动");
            dicBSX.Add("手自一体（AMT）", "自动");
            dicBSX.Add("手动变速", "手动");
            dicBSX.Add("手动（MT）", "手动");
            dicBSX.Add("双离合变速（DCT）", "自动");
            dicBSX.Add("双离合", "自动");
            dicBSX.Add("半自动", "自动");
            dicBSX.Add("DSG", "自动");
            dicBSX.Add("CVT电子无级变速", "自动");
            dicBSX.Add("CVT无极变速", "自动");
            dicBSX.Add("CVT", "自动");
        }

        #region 车辆属性
        //车型属性
        /// <summary>
        /// 初始化车辆属性键值对集合
        /// </summary>
        private static void InitCarAttribute()
        {
            // carAttrib is keyed the other way round from the earlier tables, with the id as key
            // and the feature name as value, so GetCarAttribute can use ContainsKey and the
            // indexer directly.
            carAttrib.Add("259", "氙气大灯");
            carAttrib.Add("263", "大灯随动调节");

            carAttrib.Add("224", "真皮/仿皮座椅");
            carAttrib.Add("234", "前排座椅加热");
            carAttrib.Add("233", "电动座椅记忆");
            carAttrib.Add("236", "座椅通风");
            carAttrib.Add("248", "外接音源接口(AUX/USB/iPod等)");
            carAttrib.Add("321", "CD/DVD");
            carAttrib.Add("177", "驾驶座安全气囊");
            carAttrib.Add("178", "副驾驶安全气囊");
            carAttrib.Add("179", "前排侧气囊");
            carAttrib.Add("180", "后排侧气囊");
            carAttrib.Add("173", "空气悬挂");
            carAttrib.Add("175", "定速巡航");
            carAttrib.Add("189", "车身稳定控制(ESP/DSC/VSC等)");
            carAttrib.Add("196", "无钥匙启动系统");
            carAttrib.Add("201", "倒车雷达");
            carAttrib.Add("202", "倒车影像");
            carAttrib.Add("203", "自动停车入位");
            carAttrib.Add("207", "电动天窗");
            carAttrib.Add("211", "电动后舱/行李箱盖 ");
            // Names are returned exactly as stored, including the spaces inside these two strings.
            carAttrib.Add("218", " 方向盘换挡");
            carAttrib.Add("251", "蓝牙/车载电话");
            carAttrib.Add("255", "GPS导航系统");
            carAttrib.Add("257", "车载信息服务");
            carAttrib.Add("284", "自动空调");
            carAttrib.Add("285", "后排出风口");
        }

        /// <summary>
        /// 车辆属性键值对
        /// </summary>
        private static Dictionary<string, string> carAttrib = new Dictionary<string, string>();

        /// <summary>
        /// 根据传入的字符串，返回引申属性项
        /// </summary>
        /// <param name="strattrib">形如{"71":"1","73":"1","74":"1"}的字符串</param>
        /// <returns></returns>
        public static string[] GetCarAttribute(string strattrib)
        {
            if (string.IsNullOrEmpty(strattrib)) return null;
            // The outer braces and the quotes around each id and value are removed.
            strattrib = strattrib.Trim('{').Trim('}');
            // Splitting on every ',' cuts a value containing a comma into pieces; those pieces no
            // longer form id:value pairs and are dropped below.
            string[] parray = strattrib.Split(',');
            if (parray == null || parray.Length == 0) return null;
            List<string> lstStrAttrib = new List<string>();
            foreach (string val in parray)
            {
                // Quotes are stripped and the piece is split on ':', so "\"224\":\"1\"" becomes
                // ["224","1"]. Nothing is trimmed: with a space after the colon the value becomes
                // " 1" and is skipped, and a space before the id makes the lookup miss.
                string pstr = val.Replace("\"", "");
                string[] pair = pstr.Split(':');
                if (pair.Length != 2) continue;
                // Only a value of exactly "1" selects a feature; ids with no stored name, such as
                // "71", are also skipped.
                if (pair[1] != "1") continue;
                if (!carAttrib.ContainsKey(pair[0])) continue;
                lstStrAttrib.Add(carAttrib[pair[0]]);
            }
            // For {"224":"1","259":"0","71":"1"} the result is ["真皮/仿皮座椅"]. When nothing qualifies
            // the result is an empty array, while null or empty input gives null.
            return lstStrAttrib.ToArray();
        }

        /// <summary>
        /// 取得分类，微、小、中、豪华等
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static string GetCarCategory(string category)
        {
            if (string.IsNullOrEmpty(category)) return null;
            // Same reverse lookup as GetCarType: "14" gives "新能源车".
            return dicCarCategory.FirstOrDefault(p => p.Value.Trim().Equals(category.Trim())).Key;
        }

        #endregion

        /// <summary>
        /// 车辆在各个网站的营销状态按时间降序排序
        /// 只返回启用网站的营销状态
        /// </summary>
        /// <param name="lstMarketing"></param>
        /// <returns></returns>
        public static List<MarketingInfo> GetMarketingStatus(List<MarketingInfo> lstMarketing)
        {
            // A missing configuration, a missing website list or a null input returns null rather
            // than an empty list.
            if (UserConfigWebSites.LstUserConfigWebSite == null||UserConfigWebSites.LstUserConfigWebSite.WebsiteList==null || lstMarketing == null)
            {
                return null;
            }
            else
            {
                List<MarketingInfo> lst = new List<MarketingInfo>();
                // Sorting newest first is what makes the first record kept per website its latest
                // one. OrderByDescending is stable, so records with equal Time keep their input
                // order.
                var orderlst = lstMarketing.OrderByDescending(p => p.Time);
                orderlst.ToList().ForEach(p =>
                {
                    // A record counts only if its WebSiteID equals some Website_id in the
                    // configured list; others are dropped. Both checks scan lists, so work grows
                    // with records times (sites plus kept records).
                    if (UserConfigWebSites.LstUserConfigWebSite.WebsiteList.FirstOrDefault(q => q.Website_id == p.WebSiteID) != null)//启用的网站
                    {
                        // Records for site A at 10:00 and 09:00 and site B at 09:30 come out as A
                        // 10:00 then B 09:30. The A 09:00 record is skipped because A is already
                        // in lst.
                        if (lst.FirstOrDefault(q => q.WebSiteID == p.WebSiteID) == null)//每个网站只显示一种营销状态
                            lst.Add(p);
                    }
                }
                );
                // The result is a new list of the same record objects; the input list itself is
                // not reordered.
                return lst;
            }
        }
    }


}
