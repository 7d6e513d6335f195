/*
 * Maps an XML document rooted at site onto the single Account read from its account element.
 */
using System.Xml.Serialization;

namespace Utility
{
    /// <summary>
    /// 账户配置XML：&lt;site&gt;&lt;account .../&gt;&lt;/site&gt;
    /// </summary>
    [XmlRoot("site")]
    public class AccountListClass
    {
        [XmlElement("account")]
        public Account Account { get; set; }
    }
}
