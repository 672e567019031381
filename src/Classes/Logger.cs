using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Sets up log4net for the chosen logging level.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Replaces the previous setup. Off logs nothing; Light logs information and above; Full
        /// logs everything. Lines go to a file in folder/Logs and to the log window when one is
        /// given.
        /// </summary>
        public static void Setup(string folder, LogForm logForm, LogLevelEnum level)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            hierarchy.ResetConfiguration();

            if (level == LogLevelEnum.Off)
            {
                hierarchy.Root.Level = Level.Off;
                hierarchy.Configured = true;
                return;
            }

            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();

            RollingFileAppender fileAppender = new RollingFileAppender();
            fileAppender.File = Path.Combine(folder, "Logs", "BlinkStickStatus.log");
            fileAppender.AppendToFile = true;
            fileAppender.RollingStyle = RollingFileAppender.RollingMode.Size;
            fileAppender.MaxSizeRollBackups = 5;
            fileAppender.MaximumFileSize = "1MB";
            fileAppender.StaticLogFileName = true;
            fileAppender.Layout = layout;
            fileAppender.ActivateOptions();
            hierarchy.Root.AddAppender(fileAppender);

            if (logForm != null)
            {
                LogFormAppender formAppender = new LogFormAppender(logForm);
                formAppender.Layout = layout;
                hierarchy.Root.AddAppender(formAppender);
            }

            hierarchy.Root.Level = level == LogLevelEnum.Full ? Level.All : Level.Info;
            hierarchy.Configured = true;
        }

        /// <summary>
        /// Writes each log line to the log window.
        /// </summary>
        private class LogFormAppender : AppenderSkeleton
        {
            private readonly LogForm logForm;

            public LogFormAppender(LogForm logForm)
            {
                this.logForm = logForm;
            }

            protected override void Append(LoggingEvent loggingEvent)
            {
                this.logForm.AppendLine(RenderLoggingEvent(loggingEvent).TrimEnd());
            }
        }
    }
}
