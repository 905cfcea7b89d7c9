/*
 * Marks a job's last session as abnormally ended by updating three persisted records in turn: job
 * history, job status set to Failed, and the last migration summary. Failures are logged, not
 * rethrown.
 */
using System;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Xml.Serialization;
using CCommonClass;

namespace TrackUnExpectedCondition
{
    public class CLastExe
    {
        /// <summary>
        /// All three updates share one try block, so if an earlier update throws, the later ones
        /// are skipped.
        /// </summary>
        public void CheckLastSessionStatus(string strProjectId,string strJobId)
        {
            try
            {
                ReadWriteXml.CReadWriteJobHistory lobjReadWriteJobHistoryXml = new ReadWriteXml.CReadWriteJobHistory();
                lobjReadWriteJobHistoryXml.UpdateLastBackupSessionStatus(strProjectId, strJobId, "Abnormally Terminated");

                ReadWriteXml.CReadWriteJobStatus lobjReadWriteJobStatus = new ReadWriteXml.CReadWriteJobStatus();
                lobjReadWriteJobStatus.WriteOrUpdateJobStatus(EnumJobState.Failed, strProjectId, strJobId);

                ReadWriteXml.CReadWriteMigrationSummary lobjReadWriteMigrationSummary = new ReadWriteXml.CReadWriteMigrationSummary();
                lobjReadWriteMigrationSummary.updateLastMigrationSummary(strProjectId, strJobId, "Abnormally stop while processing ");

            }
            catch (Exception ex)
            {
                string lstrMessage = ex.Message;
                Exception lexOuter = ex;
                // Appends each inner exception's message with no separator; afterwards ex refers
                // to the innermost exception.
                while (ex.InnerException != null)
                {
                    lstrMessage += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                lstrMessage = lstrMessage + "StackTrace" + lexOuter.StackTrace;
                // Logs both stack traces: the outer one through lexOuter and the innermost one
                // through ex.
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", lstrMessage, ex.StackTrace, DateTime.Now));
            }


        }
    }
}
