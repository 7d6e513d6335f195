/*
 * Entry point that runs the update form on the UI thread, writing any unhandled UI-thread
 * exception's message to error.txt in the startup folder and falling back to a message box if that
 * write fails.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.IO;

// ReSharper disable once CheckNamespace
namespace AutoUpdate
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ThreadException +=new ThreadExceptionEventHandler(Application_ThreadException);
            // CatchException routes UI-thread exceptions to the handler above instead of the
            // default error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            ServicePointManager.DefaultConnectionLimit = 100;
            Application.Run(new FrmUpdate());
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                File.WriteAllText(Path.Combine(Application.StartupPath, "error.txt"), e.Exception.Message);
            }
            catch (Exception)
            {
                MessageBox.Show("更新异常");
            }
        }
    }
}
