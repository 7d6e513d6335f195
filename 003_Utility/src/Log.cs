/*
 * Writes errors and info through log4net to one file, set up once in the static constructor before
 * any logging call runs.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Utility
{
    /// <summary>
    /// 日志：写到程序目录下 log\client.log
    /// </summary>
    public static class Log
    {
        static Log()
        {
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            var appender = new FileAppender
            {
                File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "client.log"),
                AppendToFile = true,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock()
            };
            appender.ActivateOptions();
            // Configures the repository of this assembly, so loggers that GetLogger returns here
            // write to this file.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly), appender);
        }

        private static ILog GetLogger(Type type)
        {
            // A null type falls back to the Log type as the logger name.
            return LogManager.GetLogger(type ?? typeof(Log));
        }

        public static void Error(Type type, Exception ex)
        {
            // The exception message is the log text, and the exception itself is passed too so its
            // stack trace is written.
            GetLogger(type).Error(ex.Message, ex);
        }

        public static void Error(Type type, string msg)
        {
            GetLogger(type).Error(msg);
        }

        public static void Info(Type type, Exception ex)
        {
            GetLogger(type).Info(ex.Message, ex);
        }
    }
}
