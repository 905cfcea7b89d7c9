/*
 * Keeps a per-job XML history under a JobHistory root that holds a TotalMigration counter and a
 * MigrationSessions list of session records. Every method opens or creates a named mutex built
 * from the job GUID, waits on it, loads and edits the whole document, saves it, and releases the
 * mutex in finally. GetSessionId issues the next session number by incrementing the counter, and
 * can create a file holding only that counter. WriteJobHistory then appends the session record,
 * adding the list container when it is missing. The update methods locate records by session id or
 * status text, and ReadJobHistory copies all records into a caller's list. Errors are logged and
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Windows;
using System.Threading;
using CCommonClass;
using System.Data.SQLite;

namespace ReadWriteXml
{
    public class CReadWriteJobHistory
    {

        /// <summary>
        /// Reassigned by every method before use; the finally blocks release through whatever
        /// handle it holds at that point.
        /// </summary>
        Mutex m_MutexForJobHistoryFile;

        /// <summary>
        /// Appends one MigrationSession record built from the given session object. It creates the
        /// file with a MigrationSessions list when absent, or adds to the existing list. The
        /// sessionId parameter is only used in the error log call; the assignment near the end does
        /// not reach the caller.
        /// </summary>
        public void WriteJobHistory(CMigrationSession MigrationSession, string strProjectGuid, string strJobGuid, int sessionId)
        {

            try
            {

                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
                else
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);

                // The return value is not checked here; the code after it runs whether or not the
                // wait reports ownership.
                CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
                int number = 1;
                string strCurrentCloudBackupPath = CPathHandle.GetJobHistoryPath(strProjectGuid,strJobGuid);

                // A newly created file here has no TotalMigration element; that element is only
                // written by GetSessionId.
                if (!System.IO.File.Exists(strCurrentCloudBackupPath))
                {

                    XElement migrationSession =
                                     new XElement("MigrationSession",
                                     new XElement("StartDateTime", MigrationSession.StartDateTime),
                                     new XElement("EndDateTime", MigrationSession.EndDateTime),
                                     new XElement("MigrationSessionId", MigrationSession.MigrationSessionId),
                                     new XElement("Remark", MigrationSession.Remark),
                                     new XElement("MigrationStatus", MigrationSession.MigrationStatus));

                    XDocument migrationSessions =
                        new XDocument(new XElement("JobHistory",
                        new XElement("MigrationSessions", migrationSession)));

               
                    migrationSessions.Save(strCurrentCloudBackupPath);

                }
                else
                {

                    XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                    XElement migrationSession =
                                     new XElement("MigrationSession",
                                     new XElement("StartDateTime", MigrationSession.StartDateTime),
                                     new XElement("EndDateTime", MigrationSession.EndDateTime),
                                     new XElement("MigrationSessionId", MigrationSession.MigrationSessionId),
                                     new XElement("Remark",(MigrationSession.Remark)),
                                     new XElement("MigrationStatus", MigrationSession.MigrationStatus));
                    // A file created by GetSessionId holds only TotalMigration, so the list
                    // container is added on the first append to such a file.
                    if (xDocument.Root.Element("MigrationSessions") == null)
                    {

                        XElement x1 = new XElement("MigrationSessions",null);

                        xDocument.Root.Add(x1);
                    }

                    xDocument.Root.Element("MigrationSessions").Add(migrationSession);

                    xDocument.Save(strCurrentCloudBackupPath);
                }

                sessionId = number;

            }
            catch (Exception ex)
            {
                // The error text is built here and written to the error log.
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger clog = CCommonClass.CLogger.GetInstance();
                // This overload receives the project, job and session identifiers, unlike the
                // timestamp-only form used by ReadJobHistory.
                clog.WriteErrorLog(errormessage, strProjectGuid, strJobGuid, sessionId.ToString());


            }
            finally
            {
                // Runs on every exit path, including when an exception was thrown before the wait.
                m_MutexForJobHistoryFile.ReleaseMutex();
            }

        }

        /// <summary>
        /// Adds one CMigrationSession per stored record to the caller's list, in document order,
        /// without clearing it first. Nothing is added when the file is absent.
        /// </summary>
        public void ReadJobHistory(List<CMigrationSession> MigrationSessions, string strProjectGuid, string strJobGuid)
        {

            try
            {

                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
                else
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);


                string strCurrentCloudBackupPath = CPathHandle.GetJobHistoryPath(strProjectGuid,strJobGuid);
                CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
                if (System.IO.File.Exists(strCurrentCloudBackupPath))
                {

                    XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                    // Requires MigrationSessions to exist; a file holding only TotalMigration
                    // makes this throw, and the exception is logged.
                    IEnumerable<XElement> migrationSessions = xDocument.Root.Element("MigrationSessions").Elements();

                    foreach (var migrationSession in migrationSessions.ToList())
                    {
                        // Every child element must be present; a missing one throws on .Value.
                        // Sessions already added before that stay in the caller's list.
                        CMigrationSession Session = new CMigrationSession
                        {

                            StartDateTime = migrationSession.Element("StartDateTime").Value,
                            EndDateTime = migrationSession.Element("EndDateTime").Value,
                            MigrationSessionId = migrationSession.Element("MigrationSessionId").Value,
                            MigrationStatus = migrationSession.Element("MigrationStatus").Value,
                            Remark = migrationSession.Element("Remark").Value

                        };
                        MigrationSessions.Add(Session);
                    }

                }

            }
            catch (Exception ex)
            {
                string errormessage = ex.Message;
                // After this loop ex refers to the innermost exception, so the stack trace logged
                // below is the innermost one, and the entry is stamped with the local time.
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CCommonClass.CLogger.GetInstance().WriteErrorLog
                    (string.Format(" {0} {1}  {2}", errormessage, ex.StackTrace,
                    System.DateTime.Now));

            }
            finally
            {
                m_MutexForJobHistoryFile.ReleaseMutex();
            }

        }

        /// <summary>
        /// Sets EndDateTime, MigrationStatus and Remark on the first record whose
        /// MigrationSessionId text equals sessionId; StartDateTime is kept. A null value among the
        /// three makes the Value setter throw, and that is logged.
        /// </summary>
        public void UpdateSessionDetail(CMigrationSession cMigrationSession,
                                        string strProjectGuid,
                                        string strJobGuid,
                                        int sessionId)
        {

            try
            {
                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
                else
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);

                string strCurrentCloudBackupPath = CPathHandle.GetJobHistoryPath(strProjectGuid,strJobGuid);
                CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
                if (System.IO.File.Exists(strCurrentCloudBackupPath))
                {

                    XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                    IEnumerable<XElement> migrationSessions = xDocument.Root.Element("MigrationSessions").Elements();

                    foreach (var migrationSession in migrationSessions.ToList())
                    {
                        // This is an ordinal string comparison, so a stored "07" does not match a
                        // sessionId of 7.
                        if (migrationSession.Element("MigrationSessionId").Value == sessionId.ToString())
                        {
                            migrationSession.Element("EndDateTime").Value = cMigrationSession.EndDateTime;
                            migrationSession.Element("MigrationStatus").Value = cMigrationSession.MigrationStatus;
                            migrationSession.Element("Remark").Value = cMigrationSession.Remark;
                            break;
                        }
                    }
                    // Saved whether or not a record matched; with no match the file is rewritten
                    // unchanged.
                    xDocument.Save(strCurrentCloudBackupPath);

                }

            }

            catch (Exception ex)
            {
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger clog = CCommonClass.CLogger.GetInstance();
                clog.WriteErrorLog(errormessage, strProjectGuid, strJobGuid, sessionId.ToString());

            }
            finally
            {
                m_MutexForJobHistoryFile.ReleaseMutex();
            }

        }

        /// <summary>
        /// Replaces the status of every record whose MigrationStatus is exactly "Running" or
        /// "Paused" (case-sensitive) with strStatus, not just the newest one. Records in other
        /// states are left alone.
        /// </summary>
        public void UpdateLastBackupSessionStatus(string strProjectGuid, string strJobGuid, String strStatus)
        {

            try
            {

                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
                else
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);

                CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
                string strCurrentCloudBackupPath =  CPathHandle.GetJobHistoryPath(strProjectGuid,strJobGuid);
                if (System.IO.File.Exists(strCurrentCloudBackupPath))
                {

                    XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                    IEnumerable<XElement> migrationSessions = xDocument.Root.Element("MigrationSessions").Elements();

                    foreach (var migrationSession in migrationSessions.ToList())
                    {
                        // Both branches apply the same change; records already finished or failed
                        // are never rewritten by this method.
                        if (migrationSession.Element("MigrationStatus").Value == "Running")
                        {
                            migrationSession.Element("MigrationStatus").Value = strStatus;

                        }
                        else if (migrationSession.Element("MigrationStatus").Value == "Paused")
                        {
                            migrationSession.Element("MigrationStatus").Value = strStatus;

                        }
                    }

                    xDocument.Save(strCurrentCloudBackupPath);

                }


            }

            catch (Exception ex)
            {
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger.GetInstance().WriteErrorLog
                    (string.Format(" {0} {1}  {2}", errormessage, ex.StackTrace,
                    System.DateTime.Now));


            }
            finally
            {
                m_MutexForJobHistoryFile.ReleaseMutex();

            }

        }

        /// <summary>
        /// Reserves and returns the next session number for a job as a string. With no history
        /// file, it creates one holding TotalMigration = 1 and returns "1". Otherwise it stores and
        /// returns the stored counter plus one. It returns an empty string when anything fails.
        /// </summary>
        public string GetSessionId(string strProjectId, string strJobId)
        {

            string sessionId = "";

            try
            {

                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobId, out m_MutexForJobHistoryFile))
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobId);
                else
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobId);

                string strCurrentCloudBackupPath =  CPathHandle.GetJobHistoryPath(strProjectId,strJobId);
                CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
                if (!System.IO.File.Exists(strCurrentCloudBackupPath))
                {

                    // The new document holds only the counter; WriteJobHistory adds the
                    // MigrationSessions list on its first call.
                    XElement migrationSession = new XElement("TotalMigration", "1");

                    XDocument migrationSessions =
                        new XDocument(new XElement("JobHistory",
                        migrationSession));

                    migrationSessions.Save(strCurrentCloudBackupPath);

                    // Returning from inside try still runs the finally block, so the mutex is
                    // released on this path too.
                    return "1";
                }
                else
                {
                    XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);

                    // Example: a stored "4" becomes "5", which is written back and returned. A
                    // non-numeric value makes Convert.ToInt32 throw, and a missing TotalMigration
                    // element throws on .Value.
                    sessionId = (Convert.ToInt32(xDocument.Root.Element("TotalMigration").Value) + 1).ToString();

                    xDocument.Root.Element("TotalMigration").Value = sessionId;

                    xDocument.Save(strCurrentCloudBackupPath);
                }
             

            }
            catch (Exception ex)
            {
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger.GetInstance().WriteErrorLog
                    (string.Format(" {0} {1}  {2}", errormessage, ex.StackTrace,
                               System.DateTime.Now));


            }
            finally
            {
                m_MutexForJobHistoryFile.ReleaseMutex();

            }

            // Still "" when an exception was caught, so callers must treat an empty result as
            // failure.
            return sessionId;
        }

        /// <summary>
        /// Sets MigrationStatus on the first record whose MigrationSessionId text exactly equals
        /// strSessionId; the file is saved even when no record matches.
        /// </summary>
        public void UpdateSessionStatus(string strProjectGuid, string strJobGuid, string strSessionId, string strSessionStatus)
        {
            try
            {
                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForJobHistoryFile))
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
                else
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);

                string strCurrentCloudBackupPath = CPathHandle.GetJobHistoryPath(strProjectGuid,strJobGuid);
                CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);
                if (System.IO.File.Exists(strCurrentCloudBackupPath))
                {

                    XDocument xDocument = XDocument.Load(strCurrentCloudBackupPath);
                    IEnumerable<XElement> migrationSessions = xDocument.Root.Element("MigrationSessions").Elements();

                    foreach (var migrationSession in migrationSessions.ToList())
                    {
                        // The comparison is ordinal, so ids stored with different formatting, such
                        // as leading zeros, are not found.
                        if (migrationSession.Element("MigrationSessionId").Value == strSessionId)
                        {
                            migrationSession.Element("MigrationStatus").Value = strSessionStatus;
                            break;
                        }

                    }
                    xDocument.Save(strCurrentCloudBackupPath);

                }

            }

            catch (Exception ex)
            {
                string errormessage = ex.Message;
                Exception e = ex;
                while (ex.InnerException != null)
                {
                    errormessage = errormessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                errormessage = errormessage + "StackTrace" + e.StackTrace;
                CCommonClass.CLogger clog = CCommonClass.CLogger.GetInstance();
                clog.WriteErrorLog(errormessage, strProjectGuid, strJobGuid, strSessionId);

            }
            finally
            {
                m_MutexForJobHistoryFile.ReleaseMutex();
            }

        }
    }
}
