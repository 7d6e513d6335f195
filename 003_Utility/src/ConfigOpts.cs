/*
 * Loads the application's XML configuration text once, in the static constructor, and answers
 * lookups of appSettings add elements by key. Every failed lookup returns string.Empty rather than
 * null: a document that did not load, an absent key, or an exception during evaluation. Each case
 * is passed to Log.Error.
 */
using System;
using System.Xml;
using conf;
namespace Utility
{
    public static class ConfigOpts
    {
        private static XmlDocument _xmlDoc;
        static ConfigOpts()
        {
            _xmlDoc = null;
            InitAppConfig();
        }

        private static void InitAppConfig()
        {
            try
            {
                // The document is created before LoadXml so that, if parsing fails, lookups find
                // an empty InnerXml and take the missing-configuration branch instead of
                // dereferencing null.
                _xmlDoc = new XmlDocument();
                _xmlDoc.LoadXml(Config.AppConfig);
            }
            catch(Exception ex)
            {
                Log.Error(typeof(ConfigOpts), ex);
            }
        }

        public static string GetKeyOfValue(string key)
        {
            try
            {
                if (string.IsNullOrEmpty(_xmlDoc.InnerXml))
                {
                    Log.Error(typeof(ConfigOpts), "配置文件丢失或者错误");
                    return string.Empty;
                }
                // For key "showPageUrl" the query is
                // configuration/appSettings/add[@key="showPageUrl"]/@value, which selects that
                // attribute. A key containing a double quote makes the expression invalid, and the
                // thrown exception is handled by the catch below.
                string query = string.Format("configuration/appSettings/add[@key=\"{0}\"]/@value", key);
                XmlNode xmlNode = _xmlDoc.SelectSingleNode(query);
                if (xmlNode == null)
                {
                    Log.Error(typeof(ConfigOpts), "不存在该Key节点:" + key);
                    return string.Empty;
                }
                return xmlNode.Value;
            }
            catch(Exception ex)
            {
                Log.Error(typeof(ConfigOpts), ex);
            }
            return string.Empty;
        }
    }
}
