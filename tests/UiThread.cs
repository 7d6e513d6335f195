using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The one UI thread of the tests, as the client has one: the windows, the controls and the
    /// shared timer of the UI and web-marketing tests live on it.
    /// </summary>
    public static class UiThread
    {
        private static Control ui;
        private static readonly FieldInfo marshal = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);

        /// <summary>
        /// Runs the body on the UI thread. Mono's WindowsFormsSynchronizationContext sends every
        /// Post/Send to one control, made by the first thread that made any control; while the body
        /// runs that control is this thread's, so the dialogs' work from pool threads comes back to it.
        /// </summary>
        public static void OnUi(Action body)
        {
            lock (typeof(UiThread))
            {
                if (ui == null)
                {
                    var ready = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        ui = new Control();
                        ui.CreateControl();
                        ready.Set();
                        Application.Run();
                    }) { IsBackground = true };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.WaitOne();
                }
            }
            Exception error = null;
            var done = new ManualResetEvent(false);
            ui.BeginInvoke((Action)(() =>
            {
                object before = marshal == null ? null : marshal.GetValue(null);
                if (marshal != null) marshal.SetValue(null, ui);
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    if (marshal != null) marshal.SetValue(null, before);
                    done.Set();
                }
            }));
            Assert.True(done.WaitOne(120000), "the UI thread did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out waiting for the UI");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
