/*
 * Writes the application's text logs into a "Log" folder beside the executable, through one shared
 * instance that GetInstance creates on first use. The constructor records a start-up timestamp,
 * and that timestamp names each per-run backup, error and debug file. Session error logs go
 * instead into fixed per-session files under a "Setting" tree. Backup-log writes share the static
 * lock used for creating the instance, while error and debug writes take no lock. Every public
 * method except the first WriteDebugLog catches and discards its exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ProjectAttributes;
using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.Eventing.Reader;

namespace CCommonClass
{
    public class CLogger
    {


        /// <summary>
        /// Guards both the creation of the single instance and every append to the backup log, so
        /// concurrent backup entries never interleave.
        /// </summary>
        private static readonly object m_LockMigrationFile = new object();
        /// <summary>
        /// The constructor sets this once to the full path of this run's backup log file; it stays
        /// null if the constructor fails before that path is built.
        /// </summary>
        private static string m_strMigrationLogFile;
        string m_strFilePath = string.Empty;
        ProjectAttributes.CProjectAttribute m_projectAttribute;
        private static string m_messageTitle = "";
        /// <summary>
        /// Start time of this run with "/" and ":" replaced, since Windows file names cannot
        /// contain either; its exact shape follows the current culture's date format.
        /// </summary>
        string m_strDateTimeStamp = string.Empty;
        private static CLogger LogInstance = null;
        /// <summary>
        /// Kept per instance rather than per file, so the header goes only into the first file
        /// WriteMessage writes to.
        /// </summary>
        bool isHeaderCreatedForErrorLog = false;
        private CLogger()
        {
            try
            {
                m_projectAttribute = CProjectAttribute.GetObject();
                m_messageTitle = m_projectAttribute.GetMessageTitle();
                m_strDateTimeStamp = DateTime.Now.ToString().Replace("/", "-").Replace(":", "_");
                m_strFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                m_strFilePath = Path.Combine(m_strFilePath, "Log");
                if (!Directory.Exists(m_strFilePath)) Directory.CreateDirectory(m_strFilePath);
                m_strMigrationLogFile = Path.Combine(m_strFilePath, "Backup_Log");
                if (!Directory.Exists(m_strMigrationLogFile))
                {
                    Directory.CreateDirectory(m_strMigrationLogFile);
                }
                m_strMigrationLogFile = Path.Combine(m_strMigrationLogFile, "Backup_Log_" + m_strDateTimeStamp + ".txt");
                // Creates an empty file, or empties an existing one of the same name, and closes
                // the handle at once so later appends can open it.
                File.Create(m_strMigrationLogFile).Close();
            }
            catch (Exception ex)
            {
                // A failure here is discarded, and GetInstance still hands out this instance with
                // whatever fields were set before the error.
                var strExceptionMessage = ex.Message;
            }

        }


        #region "Public"

        /// <summary>
        /// Creates the shared logger inside the lock on the first call; every later call returns
        /// that same object.
        /// </summary>
        public static CLogger GetInstance()
        {
            try
            {
                lock (m_LockMigrationFile)
                {
                    if (LogInstance == null)
                    {
                        LogInstance = new CLogger();
                    }
                }

                return LogInstance;
            }
            catch (Exception ex)
            {
                var strExceptionMessage = ex.Message;
                return null;
            }
        }
        
        public void WriteErrorLog(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            try
            {
                string strErrorLogFilePath = Path.Combine(m_strFilePath, "ErrorLog");
                if (!Directory.Exists(strErrorLogFilePath)) Directory.CreateDirectory(strErrorLogFilePath);
                strErrorLogFilePath = Path.Combine(strErrorLogFilePath, "ErrorLog_" + m_strDateTimeStamp + ".txt");
                WriteMessage(strErrorLogFilePath, string.Format("[{0}] [{1}_{2}({3})]  [{4}] ", System.DateTime.Now, Path.GetFileName(file), member, line, message));

            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Opens and closes the file on every call, appending one line, and writes the two header
        /// lines first while the flag is still false.
        /// </summary>
        void WriteMessage(string strFile, string strMessage)
        {
            try
            {
                StringBuilder sbFIleStatus = new StringBuilder();
                sbFIleStatus.AppendLine(strMessage);
                using (StreamWriter file = new StreamWriter(strFile, true))
                {

                    if (!isHeaderCreatedForErrorLog)
                    {
                        file.WriteLine("[Date Time] , [File Name & Method Name & Line Number] , [Error Message]");
                        file.WriteLine("============================================================================");
                        isHeaderCreatedForErrorLog = true;
                    }
                    file.Write(sbFIleStatus.ToString());
                    file.Flush();
                }
            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Writes one record per call. With status "OK" and an empty errorDetail, one line holds
        /// the bracketed time, source, destination and "[OK]", and a blank line follows it to
        /// separate records.
        /// </summary>
        public void WriteMigrationLog(string source, string destination, string status, string errorDetail, DateTime dateTime)
        {
            try
            {
                lock (m_LockMigrationFile)
                {
                    FileStream objMigrationLogfilestream = new FileStream(m_strMigrationLogFile, FileMode.Append);
                    StreamWriter objMigrationLogWriter = new StreamWriter(objMigrationLogfilestream);
                    objMigrationLogWriter.Write(string.Format("[{0}] , ", dateTime));
                    objMigrationLogWriter.Write("[" + source + "] , ");
                    objMigrationLogWriter.Write("[" + destination + "] , ");
                    objMigrationLogWriter.Write("[" + status + "]");
                    // Only an exactly empty string skips the detail line; null passes this test
                    // and writes a detail line with nothing after the colon.
                    if (errorDetail != "")
                    {
                        objMigrationLogWriter.WriteLine();
                        objMigrationLogWriter.WriteLine("[ Error Detail : " + errorDetail + " ]");
                    }
                    objMigrationLogWriter.WriteLine();
                    objMigrationLogWriter.WriteLine();

                    objMigrationLogWriter.Close();
                    objMigrationLogfilestream.Close();

                }
            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }

        }
        public string GetMigrationLogFilePath()
        {
            return m_strMigrationLogFile;
        }

        /// <summary>
        /// The bracketed timestamp is followed directly by the message with no separator.
        /// </summary>
        public void WriteMigrationLog(DateTime dateTime, string message)
        {
            try
            {
                lock (m_LockMigrationFile)
                using (StreamWriter logger = new StreamWriter(m_strMigrationLogFile, true))
                {
                    logger.Write(string.Format("[{0}]", dateTime));
                    logger.Write(message);
                    logger.WriteLine();
                    logger.Flush();
                }
            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }

        }

        public void WriteMigrationLog(string message)
        {
            try
            {
                lock (m_LockMigrationFile)
                using (StreamWriter logger = new StreamWriter(m_strMigrationLogFile, true))
                {
                    logger.Write(message);
                    logger.WriteLine();
                    logger.Flush();
                }
            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }

        }

        /// <summary>
        /// Writes only when a Debug_Log folder already exists in the log folder and never creates
        /// it, so this log stays off until that folder is made. It has no try/catch, so I/O errors
        /// reach the caller.
        /// </summary>
        public void WriteDebugLog(string strMessage)
        {
            string strDebug_LogFile = Path.Combine(m_strFilePath, "Debug_Log");
            if (!Directory.Exists(strDebug_LogFile))
            {
                return;
            }
                strDebug_LogFile = Path.Combine(strDebug_LogFile, "Debug_Log_" + m_strDateTimeStamp + ".txt");

                using (FileStream objDebugLogfilestream = new FileStream(strDebug_LogFile, FileMode.Append))
                {

                    using (StreamWriter objDebugLogWriter = new StreamWriter(objDebugLogfilestream))
                    {
                        objDebugLogWriter.WriteLine(DateTime.Now.ToString() + " " + strMessage);
                    }
                }
        }

        /// <summary>
        /// C# binds a one-argument call to the overload above, because it prefers the candidate
        /// that needs no default values. This overload therefore runs only when option is passed,
        /// and it appends to a fixed path whatever option holds.
        /// </summary>
        public void WriteDebugLog(string strMessage , int option=1)
        {
            try
            {
                string strDebug_LogFile = Path.Combine(@"D:\GUIDEBUG.txt");

                using (FileStream objDebugLogfilestream = new FileStream(strDebug_LogFile, FileMode.Append))
                {

                    using (StreamWriter objDebugLogWriter = new StreamWriter(objDebugLogfilestream))
                    {
                        objDebugLogWriter.WriteLine(DateTime.Now.ToString() + " " + strMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                var strExceptionMessage = ex.Message;
            }
        }


        /// <summary>
        /// Writes to one ErrorLog.txt per session, in a folder built from the project, job and
        /// session ids beside the executable. The name has no timestamp, so entries from separate
        /// runs for the same session build up in the same file.
        /// </summary>
        public void WriteErrorLog(string message, string strProjectGuid, string strJobGuid, string strSessionId, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            try
            {
                string strErrorLogFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                strErrorLogFilePath = Path.Combine(strErrorLogFilePath, @"Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId);
                strErrorLogFilePath = Path.Combine(strErrorLogFilePath, "ErrorLog.txt");

                if (!Directory.Exists(Path.GetDirectoryName(strErrorLogFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(strErrorLogFilePath));
                }

                WriteMessage(strErrorLogFilePath, string.Format("[{0}] [{1}_{2}({3})]  [{4}] ", System.DateTime.Now, Path.GetFileName(file), member, line, message));

            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Uses the same folder and entry format as the session overload of WriteErrorLog, but
        /// writes to ErrorLogForDestination.txt so destination errors stay apart.
        /// </summary>
        public void WriteErrorLogForDestination(string message, string strProjectGuid, string strJobGuid, string strSessionId, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            try
            {
                string strErrorLogFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                strErrorLogFilePath = Path.Combine(strErrorLogFilePath, @"Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId);
                strErrorLogFilePath = Path.Combine(strErrorLogFilePath, "ErrorLogForDestination.txt");

                if (!Directory.Exists(Path.GetDirectoryName(strErrorLogFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(strErrorLogFilePath));
                }

                WriteMessage(strErrorLogFilePath, string.Format("[{0}] [{1}_{2}({3})]  [{4}] ", System.DateTime.Now, Path.GetFileName(file), member, line, message));

            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }
        }

        #endregion

    }
}
