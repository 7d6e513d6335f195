/*
 * Runs the update from a hidden form. Load reads the server URL, entry point and applicationId
 * from the local UpdateList.xml, downloads the server list into a fresh temp folder via AppUpdater
 * and gets the files to fetch. With none, it copies the server list over the local one and closes;
 * otherwise a background thread downloads the files one at a time, each waiting on fileDownloaded
 * until the completion handler sets it. DownFinish then stops the main program, copies the temp
 * folder into the startup folder with xcopy and deletes it. isSuccessUpDate and errorMsg decide
 * whether disposing the form shows an error box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Xml;
using Timer = System.Threading.Timer;

namespace AutoUpdate
{
    public partial class FrmUpdate : Form
    {
        private string _updateUrl = string.Empty;
        private string _tempUpdatePath = string.Empty;
        private XmlFiles _updaterXmlFiles = null;
        /// <summary>
        /// Default entry point, replaced in Load by the EntryPoint value; KillMainProgram and
        /// DownFinish use it to find and restart the main program.
        /// </summary>
        private string _mainAppExe = "车商助手.exe";
        /// <summary>
        /// List from AppUpdater: each file name relative to the update folder, paired with its
        /// server version.
        /// </summary>
        private List<KeyValuePair<string, string>> listUpdateFiles = null;
        /// <summary>
        /// Stays false unless the update completes or there is nothing to update; the Dispose
        /// override shows errorMsg while it is false.
        /// </summary>
        private bool isSuccessUpDate = false;
        private string errorMsg = "更新失败，请重试!";
        /// <summary>
        /// Application version from the downloaded server list; it names the server subfolder every
        /// file is downloaded from.
        /// </summary>
        private string serverVer = null;
        /// <summary>
        /// Handshake between the download thread and the completion handler: each Set releases one
        /// WaitOne and the event resets itself, so files download strictly one after another.
        /// </summary>
        private AutoResetEvent fileDownloaded = new AutoResetEvent(false);
        public FrmUpdate()
        {
            InitializeComponent();
            this.CreateHandle(); //Mono 下先建好句柄，Load 才不在建窗口的过程中引发(否则 Load 里重建的句柄会被外层覆盖)
        }

        private void FrmUpdate_Load(object sender, EventArgs e)
        {
            try
            {
                
                this.Load -= FrmUpdate_Load; //Mono 下改 ShowInTaskbar 会重建句柄并再次引发 Load，只处理一次
                this.Hide(); //隐藏当前窗口
                this.ShowInTaskbar = false; //从任务栏经移除

                //找到本地更新文件
                string localXml = Application.StartupPath + "\\UpdateList.xml";
                try
                {
                    // Any failure to load or parse the local list closes the form with a matching
                    // error message.
                    this._updaterXmlFiles = new XmlFiles(localXml);
                } catch
                {
                  errorMsg = "获取本地配置文件出错,请重试!";
                  this.Close();
                  return;
                }
                // //Url returns the first Url element anywhere in the document; it is joined
                // directly to UpdateList.xml, so it must end with a slash.
                this._updateUrl = this._updaterXmlFiles.GetNodeValue("//Url");
                this._mainAppExe = this._updaterXmlFiles.GetNodeValue("//EntryPoint");

                //检测更新，并创建更新检测文件
                AppUpdater updater = new AppUpdater { UpdaterUrl = this._updateUrl + "UpdateList.xml?key=" + Guid.NewGuid() };  //加GUID（XML远程文件缓存问题）
                try
                {
                    //更新路径的XML子节点属性
                    XmlAttributeCollection xmlAttributes = this._updaterXmlFiles.FindNode("//Application").Attributes;
                    if (xmlAttributes != null)
                        this._tempUpdatePath = Application.StartupPath + "\\updateFiles\\update_" + xmlAttributes["applicationId"].Value + "\\"; //更新路径

                    // Removing the old temp folder means leftovers from an earlier run are never
                    // copied into the application.
                    if (Directory.Exists(_tempUpdatePath))//删除临时文件
                    {
                        Directory.Delete(_tempUpdatePath, true);
                    }
                    updater.DownAutoUpdateFile(this._tempUpdatePath);//下载更新文件
                }
                catch
                {
                    // Any failure in this block, including the folder deletion or the HTTP
                    // request, is reported as a network error.
                    errorMsg = "网络连接异常，请重试！";
                    this.Close();
                    return;
                }


                #region 检测更新并显示更新列表窗口

                //找到下载的服务器配置文件
                string serverXml = _tempUpdatePath + "UpdateList.xml";
                // DownAutoUpdateFile writes nothing when the response fails its XML check, so a
                // missing file means the server list was unusable.
                if (!File.Exists(serverXml))
                {
                    errorMsg = "获取网络配置文件出错，请重试!";
                    this.Close();
                    return;
                }

                XmlFiles xmlFiles = new XmlFiles(serverXml);
                serverVer = xmlFiles.GetNodeValue("//Application/Version");

                //获得升级列表
                listUpdateFiles = updater.CheckForUpdate(serverXml, localXml);

                //没有升级文件,更新本地配置后结束
                if (listUpdateFiles == null || listUpdateFiles.Count == 0)
                {
                    // Nothing to download: the server list replaces the local one so its version
                    // becomes the new baseline, and closing with success shows no error box.
                    File.Copy(serverXml, localXml, true);
                    isSuccessUpDate = true;
                    this.Close();
                    return;
                }
                this._lblTotalFiles.Text = string.Format("{0}/{1}", 0, listUpdateFiles.Count);
                this._pbTotalProcess.Value = 0;
                // The total bar counts files and advances by one per completed download in
                // fileDownloadCompleted.
                this._pbTotalProcess.Maximum = listUpdateFiles.Count;
                this.Show();
                this.ShowInTaskbar = true;

                // A background thread keeps the UI responsive while each download is awaited, and
                // it does not keep the process alive on its own.
                Thread th = new Thread(DownUpdateFile) { IsBackground = true};
                th.Start();
    #endregion
            }
            catch
            {
                // Any other failure closes with the default errorMsg, since isSuccessUpDate is
                // still false.
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            Application.ExitThread();
            Application.Exit();
        }

       /// <summary>
       /// Runs on the worker thread, so every control access goes through Invoke when required.
       /// Each download must be signalled finished before the next begins, and the finally block
       /// ends the application whether the loop and DownFinish completed or an exception was logged
       /// to error.txt.
       /// </summary>
       private  void DownUpdateFile()
        {
            try
            {

            // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => this._pbCurrentProcess.Maximum = 100));
            }
            else
            {
                _pbCurrentProcess.Maximum = 100;
            }
 
            // One WebClientEx serves every file; it can run only one operation at a time, which
            // the WaitOne below keeps to.
            WebClientEx wc = new WebClientEx();
                wc.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
                wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                wc.DownloadFileCompleted += wc_DownloadFileCompleted;

                // Checked before the loop because serverVer is part of every download URL.
                if (string.IsNullOrEmpty(serverVer))
                    throw new Exception("获取当前程序版本号失败！");
                for (int i = 0; i < listUpdateFiles.Count; i++)
                {
                    var fileName = listUpdateFiles[i].Key.Trim();
                    // Example: version 2.1 and file a.dll give <Url>2.1\a.dll.
                    var from = Path.Combine(Path.Combine(_updateUrl, serverVer + "\\"), fileName);

                    //如果更新过大,一轮会使内存占用过高.需要进行强制垃圾回收
                    GC.Collect();

                    var to = _tempUpdatePath + fileName;
                    // Throws IOException for names that resolve outside the temp folder, such as
                    // ..\x.dll, which aborts the whole update.
                    EnsureInside(_tempUpdatePath, to);
                    // The updater's own file goes straight into the startup folder instead of the
                    // temp folder, so the later xcopy does not touch it.
                    if (string.Equals("autoupdate", Path.GetFileNameWithoutExtension(to), StringComparison.OrdinalIgnoreCase))
                    {
                        to = Path.Combine(Application.StartupPath, fileName);
                        EnsureInside(Application.StartupPath, to);
                    }

                    // Creates subfolders for names such as sub\a.dll before downloading into them.
                    if (!Directory.Exists(Path.GetDirectoryName(to)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(to));
                    }

                    // from is passed as the user state so the completion handler can log which URL
                    // failed.
                    wc.DownloadFileAsync(new Uri(from), to, from);
                    fileDownloaded.WaitOne();
                }
                //下载完成
                DownFinish();

            }
            catch (Exception ex)
            {
                //记录错误信息
                File.WriteAllText(Path.Combine(Application.StartupPath , "error.txt"), ex.Message);
            }
            finally
            {
                // Ends the application in every outcome, including after an error logged to
                // error.txt.
                Application.Exit(); //关闭主窗口
            }
        }

       /// <summary>
       /// Called after each download. On error it logs the source URL and message to error.txt and
       /// exits without setting fileDownloaded; on success it updates the total counter on the UI
       /// thread and then releases the waiting worker.
       /// </summary>
       void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
       {
           try
           {
               if (e.Error != null)
                   throw e.Error;


               // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
               if (this.InvokeRequired)
               {
                   this.Invoke((MethodInvoker)fileDownloadCompleted);
               }
               else
               {
                   fileDownloadCompleted();
               }
               // Set only after the counter update, so the next download starts after the UI shows
               // the finished one.
               fileDownloaded.Set();
           }
           catch (Exception ex)
           {
               File.WriteAllText(Path.Combine(Application.StartupPath, "error.txt"), e.UserState + "__" + ex.Message);
               Application.Exit();
           }
       }

       /// <summary>
       /// Events may arrive off the UI thread; Invoke marshals the bar update when needed.
       /// </summary>
       void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
       {
           // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
           if (this.InvokeRequired)
           {
               this.Invoke((MethodInvoker)(() => this.progressChanged(e)));
           }
           else
           {
               progressChanged(e);
           }
       }

       /// <summary>
       /// Advances the total bar by one and shows e.g. 3/5 after the third of five files.
       /// </summary>
       void fileDownloadCompleted()
       {
           this._pbTotalProcess.Value += 1;
           this._lblTotalFiles.Text = string.Format("{0}/{1}",
               this._pbTotalProcess.Value, listUpdateFiles.Count);
       }
       /// <summary>
       /// The percentage runs 0 to 100, matching the Maximum of 100 set at the start of
       /// DownUpdateFile.
       /// </summary>
       void progressChanged(DownloadProgressChangedEventArgs e)
       {
           this._pbCurrentProcess.Value = e.ProgressPercentage;
           this._lblFinishProcess.Text = string.Format("正在下载更新文件,请稍后...{0}%", e.ProgressPercentage.ToString(System.Globalization.CultureInfo.InvariantCulture));
       }

        /// <summary>
        /// 复制文件夹所有内容到指定目录 支持替换
        /// </summary>
        /// <param name="sourcePath">复制的文件夹路径</param>
        /// <param name="objPath">目标文件夹路径</param>
        public void CopyFile(string sourcePath, string objPath)
        {
            // With nothing listed there is nothing to rename or copy.
            if (listUpdateFiles == null || listUpdateFiles.Count == 0)
                return;

            // A downloaded Main.exe or Main.exe.config is renamed in the temp folder to the main
            // program's fixed file name before copying, so xcopy overwrites the installed program
            // under that name.
            for (int i = 0; i < listUpdateFiles.Count; i++)
            {
                //特殊处理
                if (string.Equals("Main.exe", Path.GetFileName(listUpdateFiles[i].Key), StringComparison.OrdinalIgnoreCase))
                {
                    //总的升级文件
                    var file = listUpdateFiles[i].Key.Trim();
                    //升级缓冲路径
                    var myTempUpdateFile = _tempUpdatePath + file;
                    // Same containment check as during download, so the rename cannot reach files
                    // outside the temp folder.
                    EnsureInside(_tempUpdatePath, myTempUpdateFile);
                    File.Move(myTempUpdateFile, Path.Combine(Path.GetDirectoryName(myTempUpdateFile), "车商助手.exe"));
                }
                else if (string.Equals("Main.exe.config", Path.GetFileName(listUpdateFiles[i].Key), StringComparison.OrdinalIgnoreCase))
                {
                    //总的升级文件
                    var file = listUpdateFiles[i].Key.Trim();
                    //升级缓冲路径
                    var myTempUpdateFile = _tempUpdatePath + file;
                    EnsureInside(_tempUpdatePath, myTempUpdateFile);
                    File.Move(myTempUpdateFile, Path.Combine(Path.GetDirectoryName(myTempUpdateFile), "车商助手.exe.config"));
                }
            }
            //复制文件夹中所有内容到指定文件夹
            CopyFiles(sourcePath,objPath);
        }

        /// <summary>
        /// Normalizes both paths with GetFullPath and requires the full path to start with the base
        /// plus a trailing separator, ignoring case; e.g. base C:\app\tmp and path
        /// C:\app\tmp\..\x.dll resolve to C:\app\x.dll and throw. The added separator stops
        /// C:\app\tmp2 passing as inside C:\app\tmp. An empty base means the current directory.
        /// </summary>
        private static void EnsureInside(string basePath, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new IOException("更新文件路径无效: " + path);
        }

        /// <summary>
        /// Copies the temp folder into objPath with xcopy: /Y overwrites without asking and /S
        /// includes non-empty subfolders.
        /// </summary>
        private void CopyFiles(string sourcePath, string objPath)
        {
            //去除文件夹和子文件名路径后面的 "\"
            if (sourcePath.EndsWith(@"\") || sourcePath.EndsWith(@"//"))
            {
                // A trailing backslash is dropped because, inside the quoted argument, it would
                // escape the closing quote.
                sourcePath = sourcePath.Substring(0, sourcePath.Length - 1);
            }
            // The doubled backslash before the closing quote yields one literal backslash, marking
            // the target as a folder without escaping the quote.
            string strCmd = "\"" + sourcePath + "\" \"" + objPath + "\\\\\" /YS";
            Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "xcopy";
            p.StartInfo.Arguments = strCmd;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.WaitForExit(); //等复制完成后再删除临时文件夹

        }

        /// <summary>
        /// 下载完毕
        /// </summary>
        private void DownFinish()
        {
            // Success needs the steps in order: stop the main program, copy, delete the temp
            // folder; an exception in any step leaves isSuccessUpDate false.
            try
            {
                if (!string.IsNullOrEmpty(_mainAppExe))
                {
                    int killResult = KillMainProgram();
                    // 2 means the main program could not be stopped, so nothing is copied and the
                    // error message is set.
                    if (killResult == 2)
                    {
                        this.isSuccessUpDate = false;
                        this.errorMsg = "结束主程序失败，请重试!";
                        return;
                    }

                    CopyFile(_tempUpdatePath, Application.StartupPath);

                    Directory.Delete(_tempUpdatePath, true);
                    this.isSuccessUpDate = true;

                    // 1 means the program was running and was stopped, so it is started again; 3,
                    // not running, leaves it closed.
                    if (killResult == 1)
                        Process.Start(Path.Combine(Application.StartupPath, _mainAppExe));
                }
                else
                {
                    this.errorMsg = "更新失败，请重试!";
                    return;
                }
            }
            catch (Exception)
            {
                this.isSuccessUpDate = false;
            }
        }

        /// <summary>
        /// Returns 1 when a matching process was killed and exited within 3 seconds, 2 when two
        /// kill attempts both timed out, and 3 when none matched. Only the first process whose name
        /// plus .exe equals _mainAppExe ignoring case is handled; e.g. entry point App.EXE matches
        /// process name app.
        /// </summary>
        private int KillMainProgram()
        {
            Process[] processList = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_mainAppExe)); //只取主程序的进程: 逐个读别的进程名时它可能已退出而抛异常
            foreach (Process p in processList)
            {
                if (p.ProcessName.ToLower() + ".exe" == _mainAppExe.ToLower())
                {
                    int killCount = 2;
                    while (killCount-- > 0)
                    {
                        p.Kill();
                        if (p.WaitForExit(3000))
                            return 1;
                    }
                    return 2;
                }
            }
            return 3;
        }

        private static void KillThisProcess(Process p)
        {
            if (!p.CloseMainWindow())
            {
                p.Kill();
                p.WaitForExit(3000);
            }
        }

        private void FrmUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
           
        }

    }
}
