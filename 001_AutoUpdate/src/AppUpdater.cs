/*
 * Decides which files need updating and fetches the server's update list. DownAutoUpdateFile
 * requests UpdaterUrl, decompresses the response in ReadResponse when the server used gzip or
 * deflate, and saves it as UpdateList.xml in the given folder if it starts with the expected XML
 * declaration. CheckForUpdate then loads that saved server list and the local list and passes both
 * to GetUpdateLists, which compares application and per-file versions with compareVersion.
 * UpdaterUrl must be set before DownAutoUpdateFile is called. A Dispose pattern releases an
 * internal Component and closes a native handle if one is held.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Net;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace AutoUpdate
{
    /// <summary>
    /// 自动更新类
    /// </summary>
    public class AppUpdater : IDisposable
    {
        /// <summary>
        /// 更新地址
        /// </summary>
        public string UpdaterUrl { get; set; }

        /// <summary>
        /// Starts with no native handle, so Dispose skips CloseHandle unless _handle is later given
        /// a non-zero value.
        /// </summary>
        public AppUpdater()
        {
            _handle = IntPtr.Zero;
        }

        [DllImport("Kernel32")]
        private extern static Boolean CloseHandle(IntPtr handle);
        /// <summary>
        /// Native handle closed during disposal; zero means there is nothing to close.
        /// </summary>
        private IntPtr _handle;

        private bool _disposed = false;
        private readonly Component _component = new System.ComponentModel.Component();
        // 作为基类实现 Dispose 模式。

        #region IDisposable Members

        public void Dispose()
        {

            // Passing true also releases _component; suppressing finalization afterwards keeps the
            // finalizer from running the same cleanup again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// 实施 Dispose 模式承载逻辑。
        /// </summary>
        /// <param name="disposing">
        /// true 表示明确释放，false 表示由 GC 终结器释放。
        /// </param>
        private void Dispose(bool disposing)
        {
            // Guards against repeated calls, so the component and handle are released at most
            // once.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // 已经确定为安全释放的托管资源。
                    _component.Dispose();
                }
                // 非托管资源清理
                if (_handle != IntPtr.Zero) CloseHandle(_handle); //空句柄不必关闭(Mono 下没有 Kernel32)
                // Resetting to zero means a later call can never close the same handle a second
                // time.
                _handle = IntPtr.Zero;
            }
            _disposed = true;
        }

        /// <summary>
        /// 释放非托管资源。仅在用户代码没有调用
        /// 显式 Dispose 时，由终结器调用。
        /// 如果依靠终结器清除资源，则资料可能会进入
        /// 第 2 代并停留较长时间，然后需要下一次垃圾回收
        /// 才能释放资源。显式对象
        /// 使用者在用完对象后会尽快清除非托管资源。
        /// </summary>
        ~AppUpdater()
        {
            // Runs with false, so only the native handle is handled; the managed _component is
            // left alone during finalization.
            Dispose(false);
        }

        /// <summary>
        /// 检查更新信息
        /// </summary>
        /// <param name="serverXmlFile">远程服务器配置文件</param>
        /// <param name="localXmlFile">本地配置文件</param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> CheckForUpdate(string serverXmlFile, string localXmlFile)
        {
            // A missing file on either side yields null rather than an empty list, so callers must
            // treat both null and empty as nothing to update.
            if (!File.Exists(localXmlFile))
            {
                return null;
            }
            if (!File.Exists(serverXmlFile))
            {
                return null;
            }

            XmlFiles serverXmlFiles = new XmlFiles(serverXmlFile);
            XmlFiles localXmlFiles = new XmlFiles(localXmlFile);

            return GetUpdateLists(localXmlFiles, serverXmlFiles);
        }

        /// <summary>
        /// Builds the list of (file name, server version) pairs to download. Nothing is added when
        /// the local application version is equal to or newer than the server's; otherwise each
        /// server file entry is compared with the local entry of the same name, or, if the name is
        /// absent locally, with the local application version. Entries whose base name is
        /// autoupdate are inserted at position 0, so anything processing the list in order handles
        /// the updater's own file first.
        /// </summary>
        private static List<KeyValuePair<string, string>> GetUpdateLists(XmlFiles localXmlFiles,
                                                                  XmlFiles serverXmlFiles)
        {
            List<KeyValuePair<string, string>> updatelist = new List<KeyValuePair<string, string>>();
            string localVer = localXmlFiles.GetNodeValue("AutoUpdater/Application/Version");
            //检查程序更新
            string serverVer = serverXmlFiles.GetNodeValue("AutoUpdater/Application/Version");
            // Example: local 1.2 against server 1.3 gives -1, so the file analysis runs; 1.3
            // against 1.3 gives 0 and an empty list is returned. A missing version on either side
            // gives -2, which also lets the analysis proceed.
            if (compareVersion(localVer, serverVer) >= 0)
                return updatelist;
            #region 开始分析
            //检查文件更新
            XmlNodeList serverFilesNodeList = serverXmlFiles.GetNodeList("AutoUpdater/Files");
            XmlNodeList localFilesNodeList = localXmlFiles.GetNodeList("AutoUpdater/Files");
            // Flat list holding name then version for each local entry, so a name found at index n
            // has its version at n+1.
            ArrayList localFileList = new ArrayList();
            for (int i = 0; i < localFilesNodeList.Count; i++)
            {
                XmlNode node = localFilesNodeList.Item(i);
                // Null items and nodes without attributes, such as text or comment nodes, are
                // skipped.
                if (node == null)
                    continue;
                if (node.Attributes == null)
                    continue;
                // Name and Ver are trimmed here, so the lookup below matches names regardless of
                // surrounding whitespace.
                string localFileName = node.Attributes["Name"].Value.Trim();
                string localFileVer = node.Attributes["Ver"].Value.Trim();
                localFileList.Add(localFileName);
                localFileList.Add(localFileVer);
            }
            for (int i = 0; i < serverFilesNodeList.Count; i++)
            {
                XmlNode node = serverFilesNodeList.Item(i);
                if (node == null)
                    continue;
                if (node.Attributes == null)
                    continue;
                string serverFileName = node.Attributes["Name"].Value.Trim();
                string serverFileVer = node.Attributes["Ver"].Value.Trim();
                // ArrayList.IndexOf searches with Equals, so the match is exact and
                // case-sensitive.
                int index = localFileList.IndexOf(serverFileName);
                if (index < 0)
                {
                    //列表中没有,如果版本比本地版本高,就追加
                    if (compareVersion(serverFileVer, localVer) > 0)
                    {
                        // A new file qualifies only when its version is newer than the local
                        // application version; e.g. local app 1.2 and new file Ver 1.3 is added,
                        // Ver 1.2 is not.
                        if (string.Equals("autoupdate",Path.GetFileNameWithoutExtension(serverFileName),StringComparison.OrdinalIgnoreCase))
                        {
                            updatelist.Insert(0, new KeyValuePair<string, string>(serverFileName, serverFileVer));
                        }
                        else
                        {
                            updatelist.Add(new KeyValuePair<string, string>(serverFileName, serverFileVer));
                        }
                        continue;
                    }
                }
                else
                {
                    //如果列表中有相同文件名的,并且版本比本地列表的版本要高,则添加
                    if (compareVersion(serverFileVer, localFileList[index+1].ToString()) > 0)
                    {
                        // Same ordering rule as for new files: a file newer than its local entry
                        // is added, with the updater's own file placed first.
                        if (string.Equals("autoupdate", Path.GetFileNameWithoutExtension(serverFileName), StringComparison.OrdinalIgnoreCase))
                        {
                            updatelist.Insert(0, new KeyValuePair<string, string>(serverFileName, serverFileVer));
                        }
                        else
                        {
                            updatelist.Add(new KeyValuePair<string, string>(serverFileName, serverFileVer));
                        }
                    }
                }
            }
            return updatelist;
            #endregion
        }

        /// <returns>
        /// ver1小于ver2返回-1,
        /// ver1大于ver2返回1
        /// ver1和ver2的版本格式不正常返回-2,
        /// ver1和ver2实际版本相等返回0
        /// </returns>
        private static int compareVersion(string ver1, string ver2)
        {
            // Null or empty input returns -2, which is neither 0 nor positive: GetUpdateLists
            // keeps analyzing, and a file whose comparison yields -2 is not added.
            if(string.IsNullOrEmpty(ver1) || string.IsNullOrEmpty(ver2))
                return -2;

            // Splits on dots only and compares segments as integers; e.g. 1.10 against 1.9
            // compares 10 with 9 and reports 1.10 as newer.
            string[] arr1 = ver1.Split(".".ToCharArray());
            string[] arr2 = ver2.Split(".".ToCharArray());

            //段数不同时, 缺少的段按 0 比较(如 1.1 高于 1.0.1)
            for (int i = 0; i < Math.Max(arr1.Length, arr2.Length); i++)
            {
                // Missing segments and segments that fail to parse both count as 0, since TryParse
                // leaves 0 on failure; e.g. 1.a equals 1.0.
                int r1 = 0;
                int r2 = 0;
                if (i < arr1.Length) int.TryParse(arr1[i], out r1);
                if (i < arr2.Length) int.TryParse(arr2[i], out r2);

                if(r1 == r2)
                    continue;
              // The first differing segment decides: negative when r1 is smaller, positive when it
              // is larger.
              return r1.CompareTo(r2);
            }
            // All segments equal, counting absent trailing ones as 0, so 1.0 and 1.0.0 return 0.
            return 0;
        }

        /// <summary>
        /// 下载更新列表文件
        /// </summary>
        /// <param name="downpath"></param>
        public void DownAutoUpdateFile(string downpath)
        {
            //检测是否存在检查更新文件夹
            if (!Directory.Exists(downpath))
            {
                // The folder is created and marked hidden; a failure to set the attribute is
                // ignored so the download still proceeds.
                DirectoryInfo dirinfo = Directory.CreateDirectory(downpath); //如果文件夹不存在就创建，并影藏
                try
                {
                    dirinfo.Attributes |= System.IO.FileAttributes.Hidden; //设置影藏
                }
                catch
                {
                }
            }

            //要下载的文件名和本地保存的文件名
            string savefileName = downpath + "/UpdateList.xml";


            // UpdaterUrl must already be set; FrmUpdate appends a fresh GUID query key so each
            // request gets uncached content.
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(UpdaterUrl);

            // Redirects are not followed; whatever body comes back is read and kept only if it
            // passes the XML check below.
            request.AllowAutoRedirect = false;

            // The body is read as GBK and written back as GBK, matching the gb2312 declaration it
            // must begin with (after optional whitespace); any other content leaves no file, which
            // FrmUpdate detects as a missing server list.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                //读取网页内容信息(xml文件)
                string xmlContent = ReadResponse(response, Encoding.GetEncoding("gbk"));

                //检查是否有效XML文件
                if (Regex.IsMatch(xmlContent, @"^\s*<\?xml version=""1.0"" encoding=""gb2312""\?>"))
                    File.WriteAllText(savefileName, xmlContent, Encoding.GetEncoding("gbk"));
            }
        }

        /// <summary>
        /// 解压网页内容
        /// </summary>
        private string ReadResponse(HttpWebResponse response, Encoding encoding)
        {
            // Wraps the body in a decompressor when needed and reads it all as text; the finally
            // block closes the response whether or not reading succeeds.
            try
            {
                using (Stream ns = response.GetResponseStream())
                {
                    Stream s = ns;

                    // Content-Encoding is matched case-insensitively by substring: gzip selects
                    // GZipStream, deflate selects DeflateStream, anything else reads the raw
                    // stream.
                    if (response.ContentEncoding.ToLower().Contains("gzip"))
                        s = new GZipStream(s, CompressionMode.Decompress);
                    else if (response.ContentEncoding.ToLower().Contains("deflate"))
                        s = new DeflateStream(s, CompressionMode.Decompress);

                    // Disposing the reader also disposes the decompression stream it wraps.
                    using (StreamReader sr = new StreamReader(s, encoding))
                    {
                        return sr.ReadToEnd(); //读取网页
                    }
                }
            }
            finally
            {
                if (response != null) response.Close();
            }
        }
    }
}
