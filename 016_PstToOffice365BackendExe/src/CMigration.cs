/*
 * Prepares and runs one migration job. It first has the licensing component write license XML for
 * a fixed list of modules. It then reads the module license details back from the license path and
 * deletes that file. Next it marks the job Running and adds a Running session entry to the job
 * history. It builds a license validator for the module whose name matches this project's
 * migration module and stops early if the license has expired. Otherwise it passes the job's JSON
 * path, ids and validator to CMigrationClass.startMigration. Every exit after the Running mark
 * resets the job status to NotRunning and closes the session entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace PstToOffice365BackendExe
{
    public class CMigration
    {
        bool bIsPaused = false;
        Timer m_timerToTrackPauseAndResume = null;
        Timer m_timerToKillProcess = null;
        string m_strLicenseGuid = "";

        CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        string StrErromessage = "";

        LicensingInterface.IRecoveryFixLicensing m_Licensing;
        List<CCommonClass.ModuleWiseLicenseDetails> m_moduleWiseLicenseDetails = null;
        CCommonClass.ILicenseValidator m_licenseValidator = null;

        /// <summary>
        /// Assigned at the start of StartMigration. writeInFile and the module-matching loop read
        /// it, so it must be set before either of them runs.
        /// </summary>
        ProjectAttributes.CProjectAttribute m_projectAttribute;
        /// <summary>
        /// strBackupLogWriteOrNot is accepted but never read here. Every exception is logged, the
        /// status reset and the session closed, and the exception is then passed on to the caller.
        /// </summary>
        public void StartMigration(string strProjectGuid, string strJobGuid, string strSessionId, string strBackupLogWriteOrNot)
        {
            try
            {
                string strRemark = string.Empty;
                // m_projectAttribute and m_Licensing are both dereferenced inside writeInFile, so
                // these two assignments must stay ahead of that call.
                m_projectAttribute = ProjectAttributes.CProjectAttribute.GetObject();
                m_Licensing = new LicensingInterface.CRecoveryFixLicensing();
                writeInFile();
                string filePath = ReadWriteXml.CPathHandle.GetLicensePath();
                CCommonClass.ReadWriteLicenseInfo readWriteLicenseInfo = new CCommonClass.ReadWriteLicenseInfo();

                string output = "";
                // If no entry matches the module name in the loop below, m_licenseValidator stays
                // null and the expiry check throws into the catch. The job status has already been
                // set to Running by then and the catch resets it.
                m_moduleWiseLicenseDetails = readWriteLicenseInfo.ReadLicenseInfoFromXMLFile(filePath, ref output);

                // The file is deleted only after a successful read. If ReadLicenseInfoFromXMLFile
                // throws, control goes to the catch and this line is skipped.
                System.IO.File.Delete(filePath);
                // Taken before the Running status is written. The value is stored as text through
                // DateTime.ToString, so its format follows the current culture.
                DateTime startTime = DateTime.Now;
                ReadWriteXml.CReadWriteJobStatus cReadWriteJobStatus = new ReadWriteXml.CReadWriteJobStatus();
                // The Running status and the Running session entry are both written before the
                // license check. That is why the expiry branch and the catch each reset the status
                // and close the session.
                cReadWriteJobStatus.WriteOrUpdateJobStatus(CCommonClass.EnumJobState.Running, strProjectGuid, strJobGuid);

                // AddSessionDetailInFile logs its own failures and does not rethrow them, so a
                // history write error does not stop the migration.
                AddSessionDetailInFile(strProjectGuid, strJobGuid, strSessionId, startTime.ToString());
                foreach (CCommonClass.ModuleWiseLicenseDetails moduleItem in m_moduleWiseLicenseDetails)
                {
                    // String equality here is ordinal and case-sensitive. The break keeps the
                    // first matching entry if more than one has the same module name.
                    if (moduleItem.m_strModuleName == m_projectAttribute.GetPst_OFfice365ModuleName())
                    {
                        m_licenseValidator = new CCommonClass.CLicenseValidator(moduleItem, m_projectAttribute.GetPst_OFfice365ModuleGuid());
                        break;
                    }
                }
                // On expiry the method returns normally rather than throwing. The session is still
                // closed by updateSessionDetail, which records it as Completed, and the status
                // becomes NotRunning.
                if (!m_licenseValidator.CheckForExpiry(ref strRemark))
                {
                    updateSessionDetail(strProjectGuid, strJobGuid, strSessionId);
                    cReadWriteJobStatus.WriteOrUpdateJobStatus(CCommonClass.EnumJobState.NotRunning, strProjectGuid, strJobGuid);
                    return;
                }

                // The ids are copied into fields before startMigration so the instance holds the
                // current job's ids. The same values are also passed explicitly in the call below.
                m_strProjectId = strProjectGuid;
                m_strJobId = strJobGuid;
                m_strSessionId = strSessionId;

                PstToOffice365Implementation.CMigrationClass cMigrationClass = new PstToOffice365Implementation.CMigrationClass();
                string JsonPath = ReadWriteXml.CPathHandle.GetJobInfoJsonPath(strProjectGuid, strJobGuid);
                // With a null or empty path the try block ends without calling startMigration and
                // without resetting the status or the session entry.
                if (!string.IsNullOrEmpty(JsonPath))
                {
                    string respString = "";
                    // The validator chosen above is handed to the migration itself, so the license
                    // rules stay in effect during the run.
                    cMigrationClass.startMigration(JsonPath, ref respString, m_strProjectId, m_strJobId, m_strSessionId, m_licenseValidator);
                    // Status and history are reset here after startMigration returns. An exception
                    // thrown by startMigration leaves both to the catch below.
                    cReadWriteJobStatus.WriteOrUpdateJobStatus(CCommonClass.EnumJobState.NotRunning, strProjectGuid, strJobGuid);
                    updateSessionDetail(strProjectGuid, strJobGuid, strSessionId);
                }
            }
            catch (Exception exception)
            {
                string strException = exception.Message;
                // The loop below reassigns the exception variable to walk the inner-exception
                // chain. This copy keeps the outermost exception, so its stack trace is the one
                // logged.
                Exception ver1exception = exception;
                while (exception.InnerException != null)
                {
                    // Messages are joined with no separator. For example, an outer "A" wrapping an
                    // inner "B" gives "AB", followed by "StackTrace" and the outer stack trace.
                    strException = strException + exception.InnerException.Message;
                    exception = exception.InnerException;
                }
                strException = strException + "StackTrace" + ver1exception.StackTrace;
                CCommonClass.CLogger cLogger = CCommonClass.CLogger.GetInstance();
                cLogger.WriteErrorLog(strException, strProjectGuid, strJobGuid, strSessionId, "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\PstToOffice365BackendExe\\CMigration.cs", "StartMigration", 99);
                // A new instance is created because the one declared in the try block is out of
                // scope here.
                new ReadWriteXml.CReadWriteJobStatus().WriteOrUpdateJobStatus(CCommonClass.EnumJobState.NotRunning, strProjectGuid, strJobGuid);
                updateSessionDetail(strProjectGuid, strJobGuid, strSessionId);
                // A bare throw rethrows the originally caught exception with its stack intact,
                // even though the catch variable was reassigned during the inner-exception walk.
                throw;
            }
        }
        /// <summary>
        /// Set in StartMigration just before startMigration is called. They are empty until a run
        /// gets past the license check.
        /// </summary>
        string m_strProjectId;
        string m_strJobId;
        string m_strSessionId;
        /// <summary>
        /// Builds a list of ten module names from m_projectAttribute in a fixed order and passes it
        /// to WriteLicenseXML along with the message title and license index. It requires both
        /// m_projectAttribute and m_Licensing to be assigned. It has no catch of its own, so its
        /// exceptions reach StartMigration's catch.
        /// </summary>
        private void writeInFile()
        {
            List<string> listModules = new List<string>();
            listModules.Add(m_projectAttribute.GetPst_OFfice365ModuleName());
            listModules.Add(m_projectAttribute.GetMsg_Office365ModuleName());
            listModules.Add(m_projectAttribute.GetImap_Office365ModuleName());
            listModules.Add(m_projectAttribute.GetImap_ImapModuleName());
            listModules.Add(m_projectAttribute.GetZoho_GmailModuleName());
            listModules.Add(m_projectAttribute.GetGmail_ZohoModuleName());
            listModules.Add(m_projectAttribute.GetGmail_Office365ModuleName());
            listModules.Add(m_projectAttribute.GetZoho_Office365ModuleName());
            listModules.Add(m_projectAttribute.GetWebmail_Office365ModuleName());
            listModules.Add(m_projectAttribute.GetGoddady_Office365ModuleName());
            m_Licensing.WriteLicenseXML(listModules, m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetLicenseIndex());
        }
        string m_strRemark = "";
        /// <summary>
        /// Closes a session entry with the current time as its end and the status "Completed". It
        /// is used by the expiry path, the normal end of a run and StartMigration's catch. Any
        /// exception raised here, including a FormatException from a non-numeric session id, is
        /// caught and not passed on. A failure to update history therefore never replaces the
        /// exception that StartMigration rethrows.
        /// </summary>
        private void updateSessionDetail(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                ReadWriteXml.CReadWriteJobHistory cReadWriteJobHistory = new ReadWriteXml.CReadWriteJobHistory();

                ReadWriteXml.CMigrationSession migrationSession = new ReadWriteXml.CMigrationSession()
                {
                    EndDateTime = DateTime.Now.ToString(),
                    MigrationSessionId = strSessionId,
                    MigrationStatus = "Completed",
                    Remark = ""
                };
                // Convert.ToInt32 needs a numeric session id string. For example, "7" becomes 7,
                // while "abc" throws and ends in the catch below.
                cReadWriteJobHistory.UpdateSessionDetail(migrationSession, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));
            }

            catch (Exception ex)
            {
                string strExe = ex.Message;
            }
        }

#pragma warning disable IDE0051 // Remove unused private members
        private void Tracker(string strProjectGuid, string strJobGuid, string strSessionId)
#pragma warning restore IDE0051 // Remove unused private members
        {
            try
            {
                ReadWriteXml.CReadWriteJobStatus cReadWriteJobStatus = new ReadWriteXml.CReadWriteJobStatus();
                CCommonClass.EnumJobState enumJobState = cReadWriteJobStatus.ReadJobStatus(strProjectGuid, strJobGuid);
                if (enumJobState == CCommonClass.EnumJobState.Paused)
                {
                    bIsPaused = true;
                }
                else if (enumJobState == CCommonClass.EnumJobState.Resume)
                {
                    bIsPaused = false;
                    cReadWriteJobStatus.WriteOrUpdateJobStatus(CCommonClass.EnumJobState.Running, strProjectGuid, strJobGuid);
                }
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
#pragma warning disable IDE0039 // Use local function
                Exception ver1exception = ex;
#pragma warning restore IDE0039 // Use local function
                while (ex.InnerException != null)
                {
                    strException = strException + ex.InnerException.Message;
                    ex = ex.InnerException;
                }

                strException = strException + "StackTrace" + ver1exception.StackTrace;

                CCommonClass.CLogger cLogger = CCommonClass.CLogger.GetInstance();
                cLogger.WriteErrorLog(strException, strProjectGuid, strJobGuid, strSessionId, "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\PstToOffice365BackendExe\\CMigration.cs", "Tracker", 148);
            }
        }
#pragma warning disable IDE0051 // Remove unused private members
        private void CreateTimer(string strProjectGuid, string strJobGuid, string strSessionId)
#pragma warning restore IDE0051 // Remove unused private members
        {
            try
            {
                m_timerToTrackPauseAndResume = new Timer(e => { Tracker(strProjectGuid, strJobGuid, strSessionId); }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
#pragma warning disable IDE0039 // Use local function
                Exception ver1exception = ex;
#pragma warning restore IDE0039 // Use local function
                while (ex.InnerException != null)
                {
                    strException = strException + ex.InnerException.Message;
                    ex = ex.InnerException;
                }

                strException = strException + "StackTrace" + ver1exception.StackTrace;

                CCommonClass.CLogger cLogger = CCommonClass.CLogger.GetInstance();
                cLogger.WriteErrorLog(strException, strProjectGuid, strJobGuid, strSessionId, "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\PstToOffice365BackendExe\\CMigration.cs", "CreateTimer", 172);
            }
        }
#pragma warning disable IDE0051 // Remove unused private members
        private void KillJob(string strProjectGuid, string strJobGuid, string strSessionId)
#pragma warning restore IDE0051 // Remove unused private members
        {
            try
            {
                ReadWriteXml.CReadWriteJobStatus cReadWriteJobStatus = new ReadWriteXml.CReadWriteJobStatus();
                CCommonClass.EnumJobState enumJobState = cReadWriteJobStatus.ReadJobStatus(strProjectGuid, strJobGuid);

                if (enumJobState == CCommonClass.EnumJobState.Terminate)
                {
                    m_cancellationTokenSource.Cancel();
                    cReadWriteJobStatus.WriteOrUpdateJobStatus(CCommonClass.EnumJobState.NotRunning, strProjectGuid, strJobGuid);

                    ReadWriteXml.CReadWriteJobHistory cReadWriteJobHistory = new ReadWriteXml.CReadWriteJobHistory();
                    ReadWriteXml.CMigrationSession migrationSession = new ReadWriteXml.CMigrationSession()
                    {
                        MigrationSessionId = strSessionId,
                        EndDateTime = DateTime.Now.ToString(),
                        MigrationStatus = "Aborted By User",
                    };
                    cReadWriteJobHistory.UpdateSessionDetail(migrationSession, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));
                }
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                Exception ver1exception = ex;
                while (ex.InnerException != null)
                {
                    strException = strException + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strException = strException + "StackTrace" + ver1exception.StackTrace;
                CCommonClass.CLogger cLogger = CCommonClass.CLogger.GetInstance();
                cLogger.WriteErrorLog(strException, strProjectGuid, strJobGuid, strSessionId, "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\PstToOffice365BackendExe\\CMigration.cs", "KillJob", 201);
            }
        }
#pragma warning disable IDE0051 // Remove unused private members
        private void CreateTimerTOKillProcess(string strProjectGuid, string strJobGuid, string strSessionId)
#pragma warning restore IDE0051 // Remove unused private members
        {
            try
            {
                m_timerToKillProcess = new Timer(e => { KillJob(strProjectGuid, strJobGuid, strSessionId); }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                Exception ver1exception = ex;
                while (ex.InnerException != null)
                {
                    strException = strException + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strException = strException + "StackTrace" + ver1exception.StackTrace;
                CCommonClass.CLogger cLogger = CCommonClass.CLogger.GetInstance();
                cLogger.WriteErrorLog(strException, strProjectGuid, strJobGuid, strSessionId, "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\PstToOffice365BackendExe\\CMigration.cs", "CreateTimerTOKillProcess", 224);
            }
        }
        /// <summary>
        /// Records the start of a session as a history entry with status "Running", the given start
        /// time and an empty end time. updateSessionDetail later fills in the end time and status
        /// for the same session id. Errors are logged with the project, job and session ids and are
        /// not rethrown, so StartMigration goes on to the license check even if this write fails.
        /// </summary>
        private void AddSessionDetailInFile(string strProjectGuid, string strJobGuid, string strSessionId, string strSatrtTime)
        {
            try
            {
                ReadWriteXml.CReadWriteJobHistory cReadWriteJobHistory = new ReadWriteXml.CReadWriteJobHistory();
                ReadWriteXml.CMigrationSession migrationRunningSession = new ReadWriteXml.CMigrationSession()
                {
                    StartDateTime = strSatrtTime,
                    EndDateTime = "",
                    MigrationSessionId = strSessionId,
                    MigrationStatus = "Running"
                };
                // The session id is converted to an int here as well. A non-numeric id throws, is
                // logged by the catch, and leaves the job without a Running history entry.
                cReadWriteJobHistory.WriteJobHistory(migrationRunningSession, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                // The same message-building pattern as StartMigration's catch: each inner message
                // is appended in turn, followed by the outermost stack trace.
                Exception ver1exception = ex;
                while (ex.InnerException != null)
                {
                    strException = strException + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strException = strException + "StackTrace" + ver1exception.StackTrace;
                CCommonClass.CLogger cLogger = CCommonClass.CLogger.GetInstance();
                cLogger.WriteErrorLog(strException, strProjectGuid, strJobGuid, strSessionId, "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\PstToOffice365BackendExe\\CMigration.cs", "AddSessionDetailInFile", 251);
            }
        }
    }
}
