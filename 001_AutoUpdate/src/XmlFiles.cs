using System.Xml;

namespace AutoUpdate
{
    /// <summary>
    /// 提取 XML 文件。
    /// </summary>
    public sealed class XmlFiles : XmlDocument
    {
        public string XmlFileName { get; set; }
        #region 构造

        /// <param name="xmlFile">配置文件路径</param>
        public XmlFiles(string xmlFile)
        {
            this.XmlFileName = xmlFile;
            // A null resolver stops loading from fetching external resources, such as a DTD the
            // file refers to.
            this.XmlResolver = null;
            this.Load(xmlFile);
        }

        #endregion

        /// <summary>
        /// 查询节点
        /// </summary>
        /// <param name="xPath">XPath</param>
        public XmlNode FindNode(string xPath)
        {
            // Returns the first node matching the XPath, or null when none match.
            return this.SelectSingleNode(xPath);
        }

        /// <summary>
        /// 查询节点值
        /// </summary>
        /// <param name="xPath">XPath</param>
        public string GetNodeValue(string xPath)
        {
            XmlNode node = this.SelectSingleNode(xPath);
            // Gives null rather than an empty string when nothing matches.
            return node?.InnerText;
        }

        /// <summary>
        /// 查询节点列表
        /// </summary>
        /// <param name="xPath">XPath</param>
        public XmlNodeList GetNodeList(string xPath)
        {
            XmlNode node = this.SelectSingleNode(xPath);
            // Returns the children of the first match, e.g. the entries under AutoUpdater/Files;
            // null when there is no match.
            if (node == null)
                return null;
            return node.ChildNodes;
        }
    }
}
