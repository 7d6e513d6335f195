/*
 * Holds the URLs a site handler uses for each posting step (login, check code, picture upload,
 * sale, publish, dealer car list, login page, login-success page). XmlSerializer fills it from
 * child elements with the short names given in the attributes.
 */
using System.Xml.Serialization;

namespace WebsiteUtil
{
    public class PostUrlBase
    {
        /// <summary>
        /// Only the element names in these attributes tie the class to its XML. Renaming a property
        /// is harmless, but changing a name string breaks existing files, and a missing element
        /// leaves that property null.
        /// </summary>
        [XmlElementAttribute("login")]
        public string Login { get; set; }

        [XmlElementAttribute("chkcode")]
        public string CheckCode { get; set; }

        [XmlElementAttribute("pic")]
        public string UploadPic { get; set; }

        [XmlElementAttribute("sale")]
        public string Sale { get; set; }
        /// <summary>
        /// publish
        /// </summary>
        [XmlElementAttribute("pub")]
        public string Publish { get; set; }

        /// <summary>
        /// 车源列表
        /// </summary>
        [XmlElementAttribute("carlist")]
        public string DealerCarListUrl { get; set; }

        [XmlElementAttribute("getlogin")]
        public string GetLoginUrl { get; set; }

        [XmlElementAttribute("loginsuccess")]
        public string LoginSuccess { get; set; }
    }
}
