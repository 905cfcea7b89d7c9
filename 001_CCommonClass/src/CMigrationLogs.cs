/*
 * Appends timestamped messages to a log file in a per-session folder under the executable's
 * directory. Each message is tagged with the file, member and line of its caller. The constructor
 * fixes the folder and file path once. Each WriteMigrationLogs call then takes a named mutex
 * shared by all writers for the same job, lets CheckFileSize switch to a numbered file once the
 * current one passes 10 MB, and appends through WriteMessage. Failures are caught and dropped, so
 * logging never throws to the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CCommonClass
{
    public class CMigrationLogs
    {

        /// <summary>
        /// Base file name from the constructor; rollover files are named by putting a counter and
        /// underscore in front of it.
        /// </summary>
        string m_strFIleName;

        /// <summary>
        /// Folder that holds the original log and all its rollover files.
        /// </summary>
        string m_MigrationLogPath = string.Empty;

        /// <summary>
        /// File that the next write goes to; CheckFileSize can replace it with a rollover path, and
        /// later writes follow that change.
        /// </summary>
        string m_MigrationLogfilePath = string.Empty;


        /// <summary>
        /// Per instance, so every new instance writes the header once, even into a file that
        /// already has one.
        /// </summary>
        bool isHeaderCreatedForErrorLog = false;
        private string m_ProjectId = string.Empty;
        private string m_JobGuid = string.Empty;
        private string m_SessionId = string.Empty;
        /// <summary>
        /// Reassigned on every write; the name depends only on the job id, so instances for
        /// different sessions of one job wait on the same mutex.
        /// </summary>
        private Mutex m_MutexForMigrationlogsFile = null;
        public CMigrationLogs(string ProjectId, string JobGuid, string SessionId, string fileName)

        {
            m_ProjectId = ProjectId;
            m_JobGuid = JobGuid;
            m_SessionId = SessionId;
            m_strFIleName = fileName;
            string strModeratemigrationLogFilePath = Path.GetDirectoryName(Application.ExecutablePath);
            // Example: project "P1", job "J1", session "S1" give <exe
            // folder>\Setting\ProjectData\Project_P1\Job_J1\JobHistory\SessionHistory\Session_S1\MigrationLogs.
            m_MigrationLogPath = Path.Combine(strModeratemigrationLogFilePath, @"Setting", "ProjectData", "Project_" + ProjectId, "Job_" + JobGuid, "JobHistory", "SessionHistory", "Session_" + SessionId, @"MigrationLogs");
            CTempPathHandle objLongPathHandle = new CTempPathHandle();
            // FolderLongPath takes the folder by ref and may replace it, so the file path is built
            // only afterwards from the result.
            objLongPathHandle.FolderLongPath(ref m_MigrationLogPath, m_ProjectId, m_JobGuid, m_SessionId);
            
            m_MigrationLogfilePath = m_MigrationLogPath + @"\" + fileName;
            objLongPathHandle.fileLongPath(ref m_MigrationLogfilePath, m_ProjectId, m_JobGuid, m_SessionId);
        }


        /// <summary>
        /// The Caller attributes let the compiler fill in the call site, so callers pass only the
        /// message; example entry: "[&lt;now&gt;] [Worker.cs_Run(42)]  [text] ", with the folder
        /// stripped from the file name.
        /// </summary>
        public void WriteMigrationLogs(string ErrorMessage, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        {
            bool takenMutex = false;
            try
            {
                
                    // TryOpenExisting already returns the mutex when it exists; OpenExisting then
                    // replaces that handle with another one to the same named mutex.
                    if (Mutex.TryOpenExisting(@"MutexForMigrationlogsFile_" + m_JobGuid, out m_MutexForMigrationlogsFile))
                    {
                        m_MutexForMigrationlogsFile = Mutex.OpenExisting(@"MutexForMigrationlogsFile_" + m_JobGuid);
                    }
                    else
                    {
                        // Created without initial ownership; ownership is taken only by the wait
                        // below.
                        m_MutexForMigrationlogsFile = new Mutex(false, @"MutexForMigrationlogsFile_" + m_JobGuid);
                    }
                // The finally block releases only when this reported the mutex as taken, so a
                // failed wait never calls ReleaseMutex.
                takenMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationlogsFile);
                // Runs inside the mutex, so two writers cannot both roll over and race for the
                // same numbered file name.
                CheckFileSize();
                
                WriteMessage(m_MigrationLogfilePath, string.Format("[{0}] [{1}_{2}({3})]  [{4}] ", System.DateTime.Now, Path.GetFileName(file), member, line, ErrorMessage));
            }
            catch (Exception ex)
            {

                var strExceptionMessage = ex.Message;
            }
            finally
            {
                if (takenMutex)
                {
                    m_MutexForMigrationlogsFile.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Returns the current path, or null when no file exists yet or a check fails; the caller
        /// ignores the result and relies on the updated field.
        /// </summary>
        string CheckFileSize()
        {
            try
            {
                if (File.Exists(m_MigrationLogfilePath))
                {
                    FileInfo fileInfo = new FileInfo(m_MigrationLogfilePath);
                    // The limit is 10 * 1024 * 1024 = 10,485,760 bytes; a file of exactly that
                    // size stays in use.
                    if (fileInfo.Length > 10 * 1024 * 1024)
                    {


                        // Example: for "log.txt" it tries 1_log.txt, 2_log.txt and so on, and
                        // keeps the first name not on disk; later size checks then test that new
                        // file.
                        int fileIndex = 1;
                        string fileName;
                        while (true)
                        {
                            fileName = fileIndex.ToString() + @"_" + m_strFIleName;
                            m_MigrationLogfilePath = m_MigrationLogPath + @"\" + fileName;
                            if (!File.Exists(m_MigrationLogfilePath))
                            {
                                CTempPathHandle objLongPathHandle = new CTempPathHandle();
                                objLongPathHandle.fileLongPath(ref m_MigrationLogfilePath, m_ProjectId, m_JobGuid, m_SessionId);

                                break;
                            }
                            fileIndex++;
                        }
                        // Creating the file now with a short note means the message written next
                        // is appended after the note.
                        using (FileStream fs = File.Create(m_MigrationLogfilePath))
                        {
                            // Convert string to byte array
                            byte[] message = new UTF8Encoding(true).GetBytes("This is a new file created because the original file size exceeded 10 MB.");
                            // Write bytes to file
                            fs.Write(message, 0, message.Length);
                        }
                        return m_MigrationLogfilePath;
                    }
                    else
                    {
                        return m_MigrationLogfilePath;
                    }
                }
            }
            catch (Exception ex)
            {
                var strExceptionMessage = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// StreamWriter in append mode creates the file if it is missing, so the first write also
        /// creates the log.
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
    }
}
