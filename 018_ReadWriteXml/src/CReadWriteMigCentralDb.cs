/*
 * Keeps one SQLite file of internet message ids for each mailbox and folder (one per mailbox for
 * MSG/EML), so a migration run can check whether a message was already copied. The constructor
 * turns the ids into file-name-safe parts and builds a module-specific database path under the
 * executable's folder, creating the directories and adding long-path prefixes. Callers then use
 * OpenDb, CreateTable, IsMessageExist or InsertMessageId, and finally CloseDb, all on the one
 * connection field. Each table operation waits on a named mutex built from the sanitized folder
 * id, so processes using the same name take turns. Most methods catch and log exceptions, so
 * failures show up as false results rather than throws.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Threading;
using System.Linq;

namespace ReadWriteXml
{
    public class CReadWriteMigCentralDb
    {
        /// <summary>
        /// Set by the three table methods when their wait acquires the mutex, and cleared in their
        /// finally blocks before release, so a later call never releases a mutex it did not
        /// acquire.
        /// </summary>
        bool m_bIsMutexAccuired = false;

        /// <summary>
        /// Handle to the named mutex; each table method assigns it again before waiting.
        /// </summary>
        Mutex m_MutexForMigrationDbFile = null;

        SQLiteConnection m_Connection;

        /// <summary>
        /// The three id fields hold the sanitized values; m_strFileName also forms the mutex name
        /// suffix and, for every module but MSG/EML, the database file name.
        /// </summary>
        string m_strPstId = string.Empty,
        m_DbFilePath = string.Empty,
        m_strFileName = String.Empty,
        m_strUserEmailId = String.Empty,
        m_strFolderPath = string.Empty;

        /// <summary>
        /// Only the four listed modules build a path; any other value leaves m_DbFilePath empty.
        /// </summary>
        public CReadWriteMigCentralDb(string strPstId,string UserEmailId, string strFolderId, CCommonClass.CModules modules)
        {
            m_strPstId = strPstId;
            m_strUserEmailId = UserEmailId;
            m_strFileName = strFolderId;
            // Sanitizing must come before the path builders, because these values become directory
            // and file names.
            ReplaceInvalidCharacters(ref m_strPstId, ref m_strUserEmailId, ref m_strFileName);

            if (modules == CCommonClass.CModules.PSTOST_To_OFFICE365)
            {
                GetPstOstDbPath();
            }
            else if (modules == CCommonClass.CModules.MSGEML_To_OFFICE365)
            {
                GetMsgEmlDbPath();
            }
            else if(modules == CCommonClass.CModules.IMAP_TO_OFFICE365)
            {
                m_strFolderPath = m_strFileName;
                GetImapToO365DbPath();
            }
            else if(modules == CCommonClass.CModules.IMAP_TO_IMAP)
            {
                GetImapToImapDbPath();
            }
        }

        /// <summary>
        /// Builds &lt;exe dir&gt;\DupDb\IMAPO365\&lt;pst id&gt;\&lt;email&gt;\&lt;folder id&gt;.db;
        /// the folder is created before the file path is formed, so OpenDb can create the file
        /// there.
        /// </summary>
        void GetImapToO365DbPath()
        {
            try
            {
                string strApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
                //DupDB // IMAPO365 // Pst_id // mailId
                string folderPath = Path.Combine(strApplicationPath, "DupDb","IMAPO365",m_strPstId, m_strUserEmailId);

                FolderLongPath(ref folderPath);

                m_DbFilePath = Path.Combine(folderPath,m_strFileName + ".db");
                fileLongPath(ref m_DbFilePath);
            }
            catch (Exception ex)
            {
                // Walks down to the innermost exception, so the logged stack trace is the
                // innermost one while the message text is gathered along the way.
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Same layout as the IMAP-to-Office 365 path, under an IMAPTOIMAP folder instead.
        /// </summary>
        void GetImapToImapDbPath()
        {
            try
            {
                string strApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
                //DupDB // IMAPTOIMAP // Pst_id // mailId
                string folderPath = Path.Combine(strApplicationPath, "DupDb", "IMAPTOIMAP", m_strPstId, m_strUserEmailId);

                FolderLongPath(ref folderPath);

                m_DbFilePath = Path.Combine(folderPath, m_strFileName + ".db");
                fileLongPath(ref m_DbFilePath);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// One DuplicateDb.db per email address; the pst id and folder id play no part in this
        /// path.
        /// </summary>
        void GetMsgEmlDbPath()
        {
            try
            {
                string strApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
                String strDbFolderPath = Path.Combine(strApplicationPath, "DupDb", "MSGEML", m_strUserEmailId);
                FolderLongPath(ref strDbFolderPath);

                m_DbFilePath = Path.Combine(strDbFolderPath, "DuplicateDb" + ".db");
                fileLongPath(ref m_DbFilePath);
                
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The parameters shadow the fields of the same names and are passed by ref, so the results
        /// land in the fields. Aggregate folds over each invalid file-name character and replaces
        /// every occurrence with an underscore; for example "a/b:c" becomes "a_b_c". Null or empty
        /// values are left unchanged.
        /// </summary>
        void ReplaceInvalidCharacters(ref string m_strPstId, ref string m_strUserEmailId, ref string m_strFileName)
        {
            try
            {
                if (!string.IsNullOrEmpty(m_strPstId))
                {
                    m_strPstId = Path.GetInvalidFileNameChars().Aggregate(m_strPstId, (current, c) => current.Replace(c.ToString(), "_"));
                }

                if (!string.IsNullOrEmpty(m_strUserEmailId))
                {
                    m_strUserEmailId = Path.GetInvalidFileNameChars().Aggregate(m_strUserEmailId, (current, c) => current.Replace(c.ToString(), "_"));
                }

                if (!string.IsNullOrEmpty(m_strFileName))
                {
                    m_strFileName = Path.GetInvalidFileNameChars().Aggregate(m_strFileName, (current, c) => current.Replace(c.ToString(), "_"));
                }
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
        }

        void GetPstOstDbPath()
        {
            try
            {
                string strApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
                // With pst id "abc" the folder is <exe dir>\DupDb\PSTOST\Pst_abc\<email>, and the
                // file inside it is named after the folder id.
                string folderPath = Path.Combine(strApplicationPath, "DupDb", "PSTOST", "Pst_" + m_strPstId, m_strUserEmailId);

                FolderLongPath(ref folderPath);

                m_DbFilePath = Path.Combine(folderPath, m_strFileName + ".db");
                fileLongPath(ref m_DbFilePath);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null )
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The result tells whether the file existed before opening, not whether opening worked: a
        /// new file and a failed open both give false.
        /// </summary>
        public bool OpenDb()
        {
            bool bIsFileExits = false;
            try
            {
                // The check has to come before Open, because opening a missing SQLite file creates
                // it.
                if (File.Exists(m_DbFilePath))
                {
                    bIsFileExits = true;
                }
                m_Connection = new SQLiteConnection("Data Source=" + m_DbFilePath);
                m_Connection.Open();
                               
                
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
            return bIsFileExits;
        }

        /// <summary>
        /// Returns true when at least one row matches; a failed query also gives false, the same as
        /// a missing id.
        /// </summary>
        public bool IsMessageExist(string strInternetMessageId)
        {
            bool bMessageExist = false;
            try
            {
                // The mutex is shared across processes by name; when none exists yet it is created
                // without an owner, so it is only ever taken through the WaitOne call below.
                if (Mutex.TryOpenExisting("MutexForMigrationDbFile_" + m_strFileName, out m_MutexForMigrationDbFile))
                {
                    m_MutexForMigrationDbFile = Mutex.OpenExisting("MutexForMigrationDbFile_" + m_strFileName);
                }
                else
                {
                    m_MutexForMigrationDbFile = new Mutex(false, "MutexForMigrationDbFile_" + m_strFileName);
                }
                // WaitOne blocks with no timeout. The flag is set only when the wait acquires the
                // mutex, including an abandoned one, so the finally block releases only a mutex
                // this call holds.
                m_bIsMutexAccuired = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationDbFile);

                SQLiteCommand command = null;

                // SQLite accepts == as equality, and the id is passed as a parameter rather than
                // spliced into the SQL text.
                command = new SQLiteCommand("select [Source Item Internet Message Id] from SourceFolderMessages where [Source Item Internet Message Id] == @MessageId", m_Connection);
                command.Parameters.AddWithValue("@MessageId", strInternetMessageId);
                SQLiteDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    bMessageExist = true;
                }
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
            finally
            {
                if (m_bIsMutexAccuired)
                {
                    m_bIsMutexAccuired = false;
                    m_MutexForMigrationDbFile.ReleaseMutex();
                }
            }
            return bMessageExist;
        }

        /// <summary>
        /// Returns true only when the id is non-empty and the insert ran without an exception; an
        /// empty or null id returns false without touching the table. The return inside try still
        /// runs the finally block, so the mutex is released on every path.
        /// </summary>
        public bool InsertMessageId(string strInternetMessageId)
        {
            try
            {
                if (Mutex.TryOpenExisting("MutexForMigrationDbFile_" + m_strFileName, out m_MutexForMigrationDbFile))
                {
                    m_MutexForMigrationDbFile = Mutex.OpenExisting("MutexForMigrationDbFile_" + m_strFileName);
                }
                else
                {
                    m_MutexForMigrationDbFile = new Mutex(false, "MutexForMigrationDbFile_" + m_strFileName);
                }
                m_bIsMutexAccuired = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationDbFile);

                SQLiteCommand command;

                if (!string.IsNullOrEmpty(strInternetMessageId))
                {
                    // The column has no uniqueness constraint, so inserting the same id twice
                    // stores two rows; callers check with IsMessageExist first.
                    command = new SQLiteCommand("INSERT INTO SourceFolderMessages VALUES (@MessageId)", m_Connection);
                    command.Parameters.AddWithValue("@MessageId", strInternetMessageId);
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
            finally
            {
                if (m_bIsMutexAccuired)
                {
                    m_bIsMutexAccuired = false;
                    m_MutexForMigrationDbFile.ReleaseMutex();
                }
            }
            return false;            
        }

        /// <summary>
        /// IF NOT EXISTS on both statements means that running this against an existing file
        /// changes nothing and still returns true.
        /// </summary>
        public bool CreateTable()
        {
            try
            {
                if (Mutex.TryOpenExisting("MutexForMigrationDbFile_" + m_strFileName, out m_MutexForMigrationDbFile))
                {
                    m_MutexForMigrationDbFile = Mutex.OpenExisting("MutexForMigrationDbFile_" + m_strFileName);
                }
                else
                {
                    m_MutexForMigrationDbFile = new Mutex(false, "MutexForMigrationDbFile_" + m_strFileName);
                }
                m_bIsMutexAccuired = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationDbFile);

                SQLiteCommand command;

                command = new SQLiteCommand("Create table IF NOT EXISTS  SourceFolderMessages ([Source Item Internet Message Id] varchar(50))", m_Connection);
                command.ExecuteNonQuery();

                // SQLite identifiers are case-insensitive, so "Source item" here names the same
                // column as in the table definition; the index speeds the lookup in
                // IsMessageExist.
                command = new SQLiteCommand("Create index IF NOT EXISTS [Idx SourceFolderMessages] on SourceFolderMessages ([Source item Internet Message Id]); ", m_Connection);
                command.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                string strTempException = ex.Message;
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
            finally
            {
                if (m_bIsMutexAccuired)
                {
                    m_bIsMutexAccuired = false;
                    m_MutexForMigrationDbFile.ReleaseMutex();
                }
            }
            return false;
        }

        /// <summary>
        /// If OpenDb never assigned a connection, the null dereference is caught and logged here
        /// instead of thrown.
        /// </summary>
        public void CloseDb()
        {
            try
            {
                m_Connection.Close();
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    strMessage += ex.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strMessage, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Adds a long-path prefix to folder paths of 248 or more characters, then creates the
        /// folder. A local path gets \\?\ in front; a network path such as \\server\share\x loses
        /// its leading backslashes and becomes \\?\UNC\server\share\x. Exceptions are dropped
        /// without logging, so a folder that could not be created only shows up later when the
        /// database is opened.
        /// </summary>
        public void FolderLongPath(ref string strLongPath)
        {
            try
            {
                bool isLocalFile = false;
                bool isNetWorkFile = false;

                // 248 is the Win32 limit for directory paths, MAX_PATH of 260 less room for an 8.3
                // file name; shorter paths keep their plain form.
                if (strLongPath.Length >= 248)
                {
                    // Paths that already have the \\?\ prefix are left as they are.
                    if (strLongPath.Substring(0, 4) != @"\\?\")
                    {
                        if (strLongPath.Substring(0, 2) == @"\\")
                        {
                            if (!strLongPath.Contains(@"\\?\UNC\") && !isNetWorkFile && !isLocalFile)
                            {
                                strLongPath = strLongPath.Substring(2);
                                strLongPath = @"\\?\UNC\" + strLongPath;
                                isNetWorkFile = true;
                            }
                        }
                        else if (!isLocalFile)
                        {
                            strLongPath = @"\\?\" + strLongPath;
                            isLocalFile = true;
                        }
                    }
                }
                // CreateDirectory also creates any missing parent folders, so the whole DupDb
                // chain appears in one call.
                if (!Directory.Exists(strLongPath))
                {
                    Directory.CreateDirectory(strLongPath);
                }
            }
            catch(Exception ex)
            {
                string str = ex.Message;
            }
        }

        /// <summary>
        /// Gives file paths of 260 or more characters the same local or UNC long-path prefix as
        /// FolderLongPath, but does not create anything on disk.
        /// </summary>
        public void fileLongPath(ref string FilePath)
        {
            try
            {
                // The && stops the check early, so Substring runs only on paths long enough to
                // hold four characters.
                if (FilePath.Length >= 260 && FilePath.Substring(0, 4) != @"\\?\")
                {
                    if (FilePath.Substring(0, 2) == @"\\")
                    {
                        if (!FilePath.Contains(@"\\?\UNC\"))
                        {
                            string networKpath = FilePath.Substring(2);
                            networKpath = @"\\?\UNC\" + networKpath;
                            FilePath = networKpath;
                        }
                    }
                    else
                    {
                        string localfilepath = @"\\?\" + FilePath;
                        FilePath = localfilepath;
                    }
                }
            }
            catch(Exception ex)
            {
                string str = ex.Message;
            }
        }
    }

}
