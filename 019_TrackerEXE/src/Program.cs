/*
 * Launches a migration backend for one job and records its outcome, driven by a single
 * comma-separated argument of project id, job id and version. Main splits and checks that argument
 * and runs CLastExe's last-session check. It then fetches the session id, picks a backend
 * executable from the job's cloud service and waits for it to exit. If the backend exits with code
 * 1, the session, job status and last summary are marked as abnormally ended. Each step logs
 * failures with the messages of the whole exception chain joined together.
 */
using ReadWriteXml;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PstToOffice365Implementation;
using CCommonClass;
using TrackUnExpectedCondition;
namespace TrackerEXE
{
    class Program
    {

        static void Main(string[] args)
        {
            // With no arguments the process ends without logging anything.
            if (args.Length == 0)
            {
                return;
            }
            // These start empty so that the catch block can always log them; anything not yet
            // parsed is logged as an empty string.
            string projectId = "";
            string jobId = "";
            string version = "";
            string strSessionId = "";
            try
            {
                // The expected form is "project,job,version", so "P1,J1,3" splits into three
                // parts; with fewer parts, reading index 2 throws IndexOutOfRangeException, which
                // the catch below logs.
                string[] strSplitInputs = args[0].Split(',');

                // Only parts that are exactly empty are rejected, so "P1,,3" fails while " "
                // passes.
                if (ValidateInputs(strSplitInputs, projectId, jobId, strSessionId))
                {
                    projectId = strSplitInputs[0];
                    jobId = strSplitInputs[1];
                    version = strSplitInputs[2];

                    // This runs before the session id is fetched and is given the raw project and
                    // job parts.
                    CLastExe clastExeChecker = new CLastExe();
                    clastExeChecker.CheckLastSessionStatus(strSplitInputs[0], strSplitInputs[1]);

                    string appPath = Path.GetDirectoryName(Application.ExecutablePath);
                    CReadWriteJobHistory readWriteObjOfJobHistory = new CReadWriteJobHistory();
                    strSessionId =  readWriteObjOfJobHistory.GetSessionId(strSplitInputs[0], strSplitInputs[1]);
                    // An empty session id skips both backends and Environment.Exit, so Main simply
                    // returns.
                    if (strSessionId != "")
                    {
                        // GetJobCloudService returns null for an unknown job or a read error,
                        // which matches no branch, so no backend starts and only
                        // Environment.Exit(1) runs.
                        if (GetJobCloudService(projectId, jobId) == "PSTOST_To_OFFICE365")
                        {
                            // The child receives "project,job,session,version"; WaitForExit blocks
                            // until it ends, which makes ExitCode and ExitTime readable below.
                            var process = Process.Start(Path.Combine(appPath, "OMigrationBackend.exe"), projectId + "," + jobId + "," + strSessionId + "," + version);
                        process.WaitForExit();

                        if (process.HasExited)
                        {
                            // ExitTime is turned into text with the current culture's default date
                            // format.
                            UpdateSesssionAndFolderDetail(projectId, jobId, strSessionId, process.ExitCode,process.ExitTime.ToString());
                        }
                    }
                        else if ((GetJobCloudService(projectId, jobId) == "MSGEML_To_OFFICE365") ||( GetJobCloudService(projectId, jobId) == "IMAP_TO_OFFICE365") || (GetJobCloudService(projectId, jobId) == "IMAP_TO_IMAP"))
                        {
                            var process = Process.Start(Path.Combine(appPath, "MigrationBackend.exe"), projectId + "," + jobId + "," + strSessionId + "," + version);
                        process.WaitForExit();
                            if (process.HasExited)
                            {
                                UpdateSesssionAndFolderDetail(projectId, jobId, strSessionId, process.ExitCode,process.ExitTime.ToString());
                            }
                       }
                        // The process exits with code 1 whenever a session id was found, whatever
                        // the backend returned.
                        Environment.Exit(1);
                        Console.Read();
                    }
                }
                else
                {
                    CLogger.GetInstance().WriteErrorLog("Intermediate Exe Should not Get Right Input", projectId, jobId, strSessionId, @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\KernelOffice365Migration\TrackerEXE\Program.cs", "Main");
                }
            }
            catch (Exception ex)
            {
                string strDesc = ex.Message;
                // Messages are appended without a separator, so an exception "A" that wraps "B"
                // yields "AB".
                while (ex.InnerException != null)
                {
                    strDesc += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(strDesc, projectId, jobId,strSessionId, @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\KernelOffice365Migration\TrackerEXE\Program.cs", "Main");

            }
        }
        /// <summary>
        /// Returns false only when some part is an empty string; the number of parts is not
        /// checked, and the three id parameters feed only the error log.
        /// </summary>
        public static bool ValidateInputs(string[] strSplitInputs, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                foreach (string val in strSplitInputs)
                {
                    if (val == "")
                    {
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                string strDesc = ex.Message;
                while (ex.InnerException != null)
                {
                    strDesc += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(strDesc, strProjectGuid, strJobGuid, strSessionId, @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\KernelOffice365Migration\TrackerEXE\Program.cs", "ValidateInputs");

            }
            return true;
        }
        /// <summary>
        /// Only exit code 1 changes anything; for any other code the history, status and summary
        /// stay as they were.
        /// </summary>
        public static void UpdateSesssionAndFolderDetail(string strProjectGuid,string strJobGuid,string strSessionId,int exitCode,string strExitTime)
        {
            try
            {
                if (exitCode == 1)
                {
                    CReadWriteJobHistory ObjReadWriteJobHistory = new CReadWriteJobHistory();
                    CMigrationSession objSession = new CMigrationSession();
                    objSession.MigrationSessionId = strSessionId;
                    objSession.MigrationStatus = "Abnormally Terminated";
                    objSession.EndDateTime = strExitTime;
                    objSession.Remark = "";

                    // Convert.ToInt32 throws FormatException for a non-numeric session id; the
                    // catch logs it, and because this call comes first, the job status and summary
                    // are then not written.
                    ObjReadWriteJobHistory.UpdateSessionDetail(objSession, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));

                    CReadWriteJobStatus readWriteObj = new CReadWriteJobStatus();
                    // The job is set to stopped only after the session record has been updated.
                    readWriteObj.WriteOrUpdateJobStatus(CCommonClass.EnumJobState.stopped, strProjectGuid, strJobGuid);

                    CReadWriteMigrationSummary readWriteObjOfBackupSummary = new CReadWriteMigrationSummary();
                    readWriteObjOfBackupSummary.updateLastMigrationSummary(strProjectGuid, strJobGuid, "Abnormally Stop while Processing");
             

                }
            }
            catch (Exception ex)
            {
                string strDesc = ex.Message;
                while (ex.InnerException != null)
                {
                    strDesc += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(strDesc, strProjectGuid, strJobGuid, strSessionId, @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\KernelOffice365Migration\TrackerEXE\Program.cs", "UpdateSesssionAndFolderDetail");

            }
        }
        /// <summary>
        /// Reads the project's full job list and returns the CloudService of the first job whose
        /// JobGuid equals JobId under ordinal string comparison.
        /// </summary>
        public static string GetJobCloudService(string projectId, string JobId)
        {
            try
            {
                CReadWriteProjectJobs readWriteProjJob = new CReadWriteProjectJobs();
                List<CJobDetail> jobList = readWriteProjJob.ReadProjectJob(projectId);

                for (int i = 0; i < jobList.Count; i++)
                {
                    if (jobList[i].JobGuid == JobId)
                    {
                        return jobList[i].CloudService;
                    }
                }
            }
            catch (Exception ex)
            {

                // The exception is only caught, not logged, so callers see the same null as for a
                // job that is not found.
                string StrError = ex.Message;
            }
            return null;
        }
        /// <summary>
        /// Returns "PstToOffice365" only when the job info has source "Pst/Ost" and destination
        /// "Office365", an empty string otherwise, and null if reading throws.
        /// </summary>
        private static string GetServerName(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                string jobInfoPath = CPathHandle.GetJobInfoPath(strProjectGuid, strJobGuid);
                CjobInfoWriter objCjobInfoWriter = new CjobInfoWriter((CProjectJobId)null);
                CJobInfoDetail objCJobInfoDetail = new CJobInfoDetail();
                objCjobInfoWriter.ReadJobJson(ref objCJobInfoDetail, jobInfoPath);
                string Servername = "";
                if (objCJobInfoDetail != null)
                {
                    string strSourceName = objCJobInfoDetail.SourceName;
                    string strDestinationName = objCJobInfoDetail.DestinationName;
                    if (strSourceName == "Pst/Ost" && strDestinationName == "Office365")
                    {
                        Servername = "PstToOffice365";
                    }

                }
                return Servername;
            }
            catch (Exception ex)
            {
                string strDesc = ex.Message;
                Exception exinner = ex;
                while (ex.InnerException != null)
                {
                    strDesc += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                // exinner keeps the outermost exception while the loop moves ex inward, so this
                // appends the outermost exception's stack trace.
                strDesc += "StackTrace" + exinner.StackTrace;
                CLogger.GetInstance().WriteErrorLog(strDesc, strProjectGuid, strJobGuid, strSessionId, @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\KernelOffice365Migration\TrackerEXE\Program.cs", "GetServerName");

            }
            return null;

        }
    }
}
