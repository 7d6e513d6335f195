/*
 * Returns the raw text of conf/AppConfig.xml beside the program, reread on every access.
 */
using System;
using System.IO;

namespace conf
{
    /// <summary>
    /// 配置文件：程序目录下 conf\AppConfig.xml 的文本（configuration/appSettings/add key value）
    /// </summary>
    public static class Config
    {
        public static string AppConfig
        {
            // A missing file throws here.
            get { return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf", "AppConfig.xml")); }
        }
    }
}
