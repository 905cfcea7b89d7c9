using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ImapHandler
{
    /// <summary>
    /// This class contains method to write logs and saved them into a file
    /// </summary>
    public class CImapLogger
    {
        #region Private Declarations

        /// <summary>
        /// This single lock guards only the lazy creation of the singleton; the file writes
        /// themselves are not locked.
        /// </summary>
        private static readonly object m_LockMigrationFile = new object();
        private static string m_strMigrationLogFile;

        /// <summary>
        /// Created on first use and shared for the life of the process.
        /// </summary>
        private static CImapLogger LogInstance = null;
        private string m_strFilePath = string.Empty;
        private string m_strDateTimeStamp = string.Empty;

        /// <summary>
        /// This is per instance, so the header is written once per process, into the first file
        /// WriteMessage is given.
        /// </summary>
        private bool isHeaderCreatedForErrorLog = false;

        #endregion
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        private CImapLogger() // No one can create instance of this class
        {
            try
            {
                // The timestamp follows the current culture's format. Slashes and colons are
                // replaced because they are not allowed in file names, for example "3/4/2024
                // 10:05:00 AM" becomes "3-4-2024 10_05_00 AM".
                m_strDateTimeStamp = System.DateTime.Now.ToString().Replace("/", "-").Replace(":", "_");
                m_strFilePath = Path.GetDirectoryName(Application.ExecutablePath);
                m_strFilePath = Path.Combine(m_strFilePath, "Log");
                if (!Directory.Exists(m_strFilePath))
                    Directory.CreateDirectory(m_strFilePath);
                // Used first as a folder path and then reused below as the file path inside that
                // folder.
                m_strMigrationLogFile = Path.Combine(m_strFilePath, "Migration_LogForImapHandler");
                if (!Directory.Exists(m_strMigrationLogFile))
                {
                    Directory.CreateDirectory(m_strMigrationLogFile);
                }
                m_strMigrationLogFile = Path.Combine(m_strMigrationLogFile, "Migration_LogForImapHandler" + m_strDateTimeStamp + ".txt");
                // Creates an empty log file up front so that GetMigrationLogFilePath points at an
                // existing file. Close releases the handle so later appends can open it.
                File.Create(m_strMigrationLogFile).Close();
            }
            catch (System.Exception ex)
            {
                // Any failure is swallowed, which can leave paths empty; later writes then fail
                // silently inside their own catch blocks.
                string strex = ex.Message.ToString();
            }
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Perfrom necessary tasks to create log file.
        /// </summary>
        /// <returns>instance of Logger</returns>
        public static CImapLogger GetInstance()
        {
            try
            {
                // The lock ensures only one instance is built when several threads call this at
                // once.
                lock (m_LockMigrationFile)
                {
                    if (LogInstance == null)
                    {
                        LogInstance = new CImapLogger();
                    }
                }

                return LogInstance;
            }
            catch (System.Exception ex)
            {
                string strex = ex.Message.ToString();
                return null;
            }
        }

        /// <summary>
        ///  This Method is used to write Exceptions and whether it is a critical or can be ignored by the application. 
        /// </summary>
        /// <param name="message">message to be written</param>
         /// <param name="file">File name</param>
        /// <param name="member">Calling method name</param>
        /// <param name="line">Line number</param>
        public void WriteErrorLog(string message, [CallerFilePath]string file = "", [CallerMemberName]string member = "", [CallerLineNumber]int line = 0)
        {
            try
            {
                // The error log sits under Log\ErrorLog and shares the timestamp of the migration
                // log, so both files of a single run can be matched up.
                string strErrorLogFolder = Path.Combine(m_strFilePath, "ErrorLog");
                if (!Directory.Exists(strErrorLogFolder))
                    Directory.CreateDirectory(strErrorLogFolder);
                string strErrorLogFile = Path.Combine(strErrorLogFolder, "ErrorLog_" + m_strDateTimeStamp + ".txt");
                // The caller attributes fill in the source file, member and line automatically;
                // callers pass only the message.
                WriteMessage(strErrorLogFile, string.Format("[{0}] [{1}_{2}({3})]  [{4}] ", System.DateTime.Now, Path.GetFileName(file), member, line, message));
            }
            catch (Exception ex)
            {
                string strex = ex.Message.ToString();
            }
        }

        /// <summary>
        /// This Method is used to Write Error Log file into a text File
        /// </summary>
        /// <param name="strFile">File path</param>
        /// <param name="strMessage">message to be write</param>
        private void WriteMessage(string strFile, string strMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(strMessage);
                // Opening in append mode on every call keeps no handle between writes, so the file
                // can be read while the run is in progress.
                using (StreamWriter objWriter = new StreamWriter(strFile, true))
                {
                    if (!isHeaderCreatedForErrorLog)
                    {
                        objWriter.WriteLine("[Date Time] , [File Name & Method Name & Line Number] , [Error Message]");
                        objWriter.WriteLine("============================================================================");
                        isHeaderCreatedForErrorLog = true;
                    }
                    objWriter.Write(sb.ToString());
                    objWriter.Flush();
                }
            }
            catch (Exception ex)
            {
                string strex = ex.Message.ToString();
            }
        }

        /// <summary>
        /// This method is used to return currrent migration log file path
        /// </summary>
        /// <returns>Migration log file path</returns>
        public string GetMigrationLogFilePath()
        {
            return m_strMigrationLogFile;
        }

        /// <summary>
        /// Method is used to save user or application debug info to error.
        /// </summary>
        /// <param name="message">Log message</param>
        public void WriteMigrationLog(string message, [CallerFilePath]string file = "", [CallerMemberName]string member = "", [CallerLineNumber]int line = 0)
        {
            try
            {
                // Append mode. The caller attributes are accepted here but never written into the
                // line.
                using (StreamWriter writer = new StreamWriter(m_strMigrationLogFile, true))
                {
                    writer.Write(message);
                    writer.WriteLine();
                    writer.Flush();
                }
            }
            catch (System.Exception ex)
            {
                string strex = ex.Message.ToString();
            }
        }
        #endregion Public Methods

    }
}
