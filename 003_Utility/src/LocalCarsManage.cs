/*
 * Caches data as files in a datas folder beside the executable: per-user text is stored in GBK
 * under the user name, and a car list is stored as JSON in a file named BCarSource. The save
 * methods log failures, while the read methods swallow them and return null, so callers must treat
 * null as no usable cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;


using System.Web;

namespace Utility
{
    public class LocalCarsManage
    {
        public static readonly string root;
        /// <summary>
        /// Runs once before first use, so root ends with a backslash and the folder exists at
        /// startup; the save methods check again in case the folder is removed later.
        /// </summary>
        static LocalCarsManage()
        {
            root = Application.StartupPath + @"\datas\";
            if (!System.IO.Directory.Exists(root))
                System.IO.Directory.CreateDirectory(root);
        }
        public static void SaveDataToLocal(string userName, string res)
        {
            try
            {
                if (!System.IO.Directory.Exists(root))
                    System.IO.Directory.CreateDirectory(root);
                // The user name itself becomes the file name, giving one file per user that each
                // save overwrites.
                using (System.IO.FileStream fs = new System.IO.FileStream(System.IO.Path.Combine(root, userName), FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
                {
                    // OpenOrCreate keeps the existing bytes, so truncating first stops a shorter
                    // new text from leaving the tail of a longer earlier one.
                    fs.SetLength(0);
                    byte[] buff = System.Text.Encoding.GetEncoding("gbk").GetBytes(res);
                    fs.Write(buff, 0, buff.Length);
                    fs.Flush();
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(LocalCarsManage), ex);
            }
        }




        public static string GetDataFromLocal(string userName)
        {
            try
            {
                var path = System.IO.Path.Combine(root, userName);
                if (File.Exists(path))
                {
                    // Must decode with GBK to match how SaveDataToLocal encoded the bytes.
                    return File.ReadAllText(path, System.Text.Encoding.GetEncoding("gbk"));
                }

            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// 从本地获取车源数据
        /// </summary>
        /// <returns></returns>
        public static List<Car> GetBCarSourceFromLocal()
        {
            try
            {
                var path = System.IO.Path.Combine(root, "BCarSource");
                if (File.Exists(path))
                {
                    // Uses the default encoding rather than GBK, which pairs with
                    // File.WriteAllText in SaveBCarSource.
                    var str = File.ReadAllText(path);
                    return Global.FromJsonTo<List<Car>>(str);
                }
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        /// 保存车源数据到本地
        /// </summary>
        /// <returns></returns>
        public static void SaveBCarSource(List<Car> lst)
        {
            try
            {

                var str = Global.ToJsJson(lst);
                if (!Directory.Exists(root))
                    Directory.CreateDirectory(root);
                File.WriteAllText(System.IO.Path.Combine(root, "BCarSource"), str);
            }
            catch (Exception ex)
            {
                Log.Error(typeof(LocalCarsManage), ex);
            }
        }
    }
}
