/*
 * Holds one account's identity, login, dealer and contact fields and maps them for XmlSerializer
 * under the type name "account". ID, Name, Password, DealerType, DealerTypeName and ShopUrl are
 * written as XML attributes. Contact, TelNo and CheckCodeInfo carry no attribute, so they are
 * written as child elements. DisPlayText has only a getter, so the serializer skips it, and it is
 * rebuilt from the other fields.
 */
using System;
using Utility.Data.WebSite;
using System.Xml.Serialization;
using System.Xml;

namespace Utility
{
    [XmlType("account")]
    public class Account {

        private String m_ID;
        private String m_Name;
        private String m_Password;
        private String m_DealerType;
        private String m_DealerTypeName;
        private String m_Contact;
        private String m_TelNo;
        private String m_ShopUrl;
        private CheckCodeInfo m_CheckCodeInfo;

        [XmlAttribute("id")]
        public String ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        [XmlAttribute("name")]
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [XmlAttribute("password")]
        public String Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        [XmlAttribute("dealertype")]
        public String DealerType
        {
            get { return m_DealerType; }
            set { m_DealerType = value; }
        }

        [XmlAttribute("dealertypename")]
        public String DealerTypeName
        {
            get { return m_DealerTypeName; }
            set { m_DealerTypeName = value; }
        }

        public String Contact
        {
            get { return m_Contact; }
            set { m_Contact = value; }
        }

        public String TelNo
        {
            get { return m_TelNo; }
            set { m_TelNo = value; }
        }

        [XmlAttribute("shopUrl")]
        public String ShopUrl
        {
            get { return m_ShopUrl; }
            set { m_ShopUrl = value; }
        }

        public CheckCodeInfo CheckCodeInfo
        {
            get { return m_CheckCodeInfo; }
            set { m_CheckCodeInfo = value; }
        }

        public String DisPlayText
        {
            // Adds the dash only when a dealer type name exists, so "A" and "B" give "A-B", while
            // a null or empty DealerTypeName gives just "B". A null Name adds nothing to the
            // result.
            get { return string.Format("{0}{1}{2}", this.DealerTypeName, string.IsNullOrEmpty(this.DealerTypeName)?"":"-", this.Name); }
        }
    }
}
