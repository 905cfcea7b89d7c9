/*
 * Keeps one job's progress status in an XML file. Every read and write is guarded by a named
 * system mutex built from the job GUID, so threads and processes working on the same job take
 * turns. Both methods open or create that mutex, wait on it, and work on the file at the path from
 * CPathHandle. They release the mutex in finally only if the wait succeeded. Errors are logged and
 * swallowed, so the caller never sees an exception.
 */
using CCommonClass;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace ReadWriteXml
{
    public class CReadWriteProgressStatus
    {
        /// <summary>
        /// Holds the mutex opened by the latest call on this instance. Each method overwrites it
        /// before waiting, and that call's finally releases whatever this field refers to at that
        /// point.
        /// </summary>
        private Mutex m_MutexForReadProgressStatus;
        public void ReadProgressStatus(ref string status, string strProjectGuid, string strJobGuid)
        {
            bool hasGotMutex = false;
            try
            {
                // Joins the job's mutex if it already exists anywhere on the machine, otherwise
                // creates it without taking ownership, so the wait below decides who owns it.
                if (Mutex.TryOpenExisting("MutexForProgressStatus_" + strJobGuid, out m_MutexForReadProgressStatus))
                {
                    m_MutexForReadProgressStatus = Mutex.OpenExisting("MutexForProgressStatus_" + strJobGuid);
                }
                else
                {
                    m_MutexForReadProgressStatus = new Mutex(false, "MutexForProgressStatus_" + strJobGuid);
                }

                var filePath = CPathHandle.GetProgressStatusPath(strProjectGuid, strJobGuid);
                // WaitOne with no timeout blocks until the mutex is free; an abandoned mutex from
                // a process that died still passes ownership to this thread.
                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForReadProgressStatus);

                if (hasGotMutex)
                {
                    if (File.Exists(filePath))
                    {
                        XDocument file = XDocument.Load(filePath);
                        var projectElements = file.Root.Elements().ToList();
                        // Takes the value of the root's first child, which WriteOrUpdateJobStatus
                        // writes as the Status element. If the file is missing, the wait fails or
                        // an exception is logged, status keeps whatever value the caller passed
                        // in.
                        status = projectElements[0].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Walks down to the innermost exception so the logged stack trace points at the
                // root cause.
                while (ex.InnerException != null)
                {
                    message += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {ex.StackTrace}  {DateTime.Now}");
            }
            finally
            {
                if (hasGotMutex)
                    m_MutexForReadProgressStatus.ReleaseMutex();
            }
        }
      
        public void WriteOrUpdateJobStatus(string status, string strProjectGuid, string strJobGuid)
        {
            bool hasGotMutex = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForProgressStatus_" + strJobGuid, out m_MutexForReadProgressStatus))
                {
                    m_MutexForReadProgressStatus = Mutex.OpenExisting("MutexForProgressStatus_" + strJobGuid);
                }
                else
                {
                    m_MutexForReadProgressStatus = new Mutex(false, "MutexForProgressStatus_" + strJobGuid);
                }

                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForReadProgressStatus);
                if (hasGotMutex)
                {
                    var filePath = CPathHandle.GetProgressStatusPath(strProjectGuid, strJobGuid);
                    // The first write creates <ProgressStatus><Status>…</Status></ProgressStatus>.
                    // Later writes replace the text of the existing Status element instead of
                    // adding another one.
                    if (File.Exists(filePath) == false)
                    {
                        var statusData = new XElement("Status", status);
                        XElement xml = new XElement("ProgressStatus",
                            statusData);
                        XDocument doc = new XDocument(xml);
                        doc.Save(filePath);
                    }
                    else
                    {
                        XDocument xmlFile = XDocument.Load(filePath);
                        xmlFile.Root.Element("Status").Value = status;
                        xmlFile.Save(filePath);
                    }

                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    message += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {ex.StackTrace}  {DateTime.Now}");
            }
            finally
            {
                if (hasGotMutex)
                    m_MutexForReadProgressStatus.ReleaseMutex();
            }
        }
    }
}
