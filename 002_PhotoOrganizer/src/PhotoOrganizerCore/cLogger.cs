using System;
using System.IO;
using System.Text;

namespace MyLogger
{
    /// <summary>
    /// Writes time-stamped lines to one log file. cGlobalSettings.InitLogging sets the folder and the
    /// file name (LogPath, LogFileName ...) and builds one instance per file; every caller of the
    /// program writes through those instances, from any thread.
    /// </summary>
    public class cLogger
    {
        #region Members
        private readonly string m_sLogFilePath;
        private readonly string m_sAppName;
        private static readonly object m_oLock = new object(); // one lock for all instances: two loggers may share a file
        #endregion

        #region Constructor
        public cLogger(string sLogPath, string sLogFileName, string sAppName)
        {
            if (!string.IsNullOrEmpty(sLogPath) && !Directory.Exists(sLogPath))
                Directory.CreateDirectory(sLogPath);

            m_sLogFilePath = Path.Combine(sLogPath ?? string.Empty, sLogFileName);
            m_sAppName = sAppName;
        }
        #endregion

        #region Properties
        public string LogFilePath
        {
            get { return m_sLogFilePath; }
        }
        #endregion

        #region Write
        /// <summary>
        /// Writes one line. The flag is kept for the callers that pass it; the line goes to the file either way.
        /// </summary>
        public void WriteLog(string sMessage, bool bShowMessage = false)
        {
            Write("INFO", sMessage);
        }

        /// <summary>
        /// Writes one verbose line. The flags are kept for the callers that pass them; the line goes to the file either way.
        /// </summary>
        public void WriteLogVerbose(string sMessage, bool bShowMessage = false, bool bForce = false)
        {
            Write("VERBOSE", sMessage);
        }

        /// <summary>
        /// Writes one verbose line made from a format string and its arguments.
        /// </summary>
        public void WriteLogVerbose(string sFormat, params object[] args)
        {
            string sMessage = sFormat;
            try
            {
                if (args != null && args.Length > 0)
                    sMessage = string.Format(sFormat, args);
            }
            catch (FormatException)
            {
                // A format string without placeholders still gets its arguments on the line.
                sMessage = sFormat + " " + string.Join(", ", args);
            }
            Write("VERBOSE", sMessage);
        }

        /// <summary>
        /// Writes the message with the exception's type, message and stack trace. No window is shown from here:
        /// showSplashScreen is kept for the callers that pass it.
        /// </summary>
        public void WriteLogException(string sMessage, Exception ex = null, bool showSplashScreen = true)
        {
            StringBuilder sbLine = new StringBuilder(sMessage);
            if (ex != null)
            {
                sbLine.Append(" : ").Append(ex.GetType().FullName).Append(" : ").Append(ex.Message);
                if (ex.StackTrace != null)
                    sbLine.Append(Environment.NewLine).Append(ex.StackTrace);
            }
            Write("EXCEPTION", sbLine.ToString());
        }

        private void Write(string sLevel, string sMessage)
        {
            string sLine = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] [{2}] [{3}] {4}", DateTime.Now, m_sAppName,
                System.Threading.Thread.CurrentThread.ManagedThreadId, sLevel, sMessage);
            try
            {
                lock (m_oLock)
                {
                    File.AppendAllText(m_sLogFilePath, sLine + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
                // A log line that cannot be written must not stop the job that writes it.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
        #endregion
    }
}
