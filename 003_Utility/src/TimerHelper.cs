/*
 * Holds one process-wide Windows Forms timer, 100 ms by default, with helpers to change its
 * interval and to start or stop it. IsBusy and DoAction are shared static slots that this class
 * never reads.
 */
using System;
using System.Windows.Forms;

namespace Utility
{
    public class TimerHelper
    {
        public static readonly Timer Timer = new Timer { Interval = 100 };
        public static bool IsBusy = false;

        public static Action DoAction;

        public static void SettingTimerInterval(int interval)
        {
            Timer.Interval = interval;
        }

        /// <summary>
        /// Starts the timer.
        /// </summary>
        public static bool StartTimer()
        {
            // Starting an already running timer is skipped, and the method returns true either
            // way.
            if (Timer != null && !Timer.Enabled)
                Timer.Start();
            return true;
        }

        public static void StopTimer()
        {
            if (Timer != null && Timer.Enabled)
                Timer.Stop();
        }
    }
}
