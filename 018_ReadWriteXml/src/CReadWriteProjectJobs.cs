/*
 * Stores each project's jobs in a separate XML file, one per project GUID. Each file is locked by
 * a named mutex whose name ends in that GUID, so work on different projects does not block each
 * other. Every method opens or creates that mutex, waits on it, and works on the file at
 * CPathHandle.GetProjectJobPath. It releases the mutex in finally only if the wait succeeded.
 * Adding a job also marks its project as most recent through CReadWriteProjectInfo. RemoveJob
 * marks jobs as Deleted rather than removing them, and errors are logged rather than thrown.
 */
using CCommonClass;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace ReadWriteXml
{
    public class CReadWriteProjectJobs
    {
        /// <summary>
        /// Reassigned by each call to the mutex of the project that call was given. That call's
        /// finally releases whatever this field holds at that time.
        /// </summary>
        private Mutex m_MutexForProjectJobs;
        public void WriteProjectJob(string strProjectGuid, CJobDetail cJobDetail)
        {
            bool hasGotMutex = false;

            try
            {
                // Joins the project's mutex if some thread or process already created it,
                // otherwise creates it unowned so the wait below decides ownership.
                if (Mutex.TryOpenExisting("MutexForProjectJobs_" + strProjectGuid, out m_MutexForProjectJobs))
                {
                    m_MutexForProjectJobs = Mutex.OpenExisting("MutexForProjectJobs_" + strProjectGuid);
                }
                else
                {
                    m_MutexForProjectJobs = new Mutex(false, "MutexForProjectJobs_" + strProjectGuid);
                }

                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectJobs);
                if (hasGotMutex)
                {
                    var filePath = CPathHandle.GetProjectJobPath(strProjectGuid);

                    if (File.Exists(filePath) == false)
                    {
                        // The first job creates <Jobs><Job>…</Job></Jobs>. Later jobs are appended
                        // under the root with no check for a repeated GUID.
                        XElement xml = new XElement("Jobs",
                                new XElement("Job",
                                new XElement("Name", cJobDetail.JobName),
                                new XElement("GUID", cJobDetail.JobGuid),
                                new XElement("CloudService", cJobDetail.CloudService),
                                new XElement("DeleteStatus", cJobDetail.DeleteStatus)
                                ));
                        XDocument doc = new XDocument(xml);
                        doc.Save(filePath);
                    }
                    else
                    {
                        XDocument xmlFile = XDocument.Load(filePath);
                        var root = xmlFile.Root;

                        var element = new XElement("Job",
                                new XElement("Name", cJobDetail.JobName),
                                new XElement("GUID", cJobDetail.JobGuid),
                                new XElement("CloudService", cJobDetail.CloudService),
                                new XElement("DeleteStatus", cJobDetail.DeleteStatus)
                                );
                        root.Add(element);
                        xmlFile.Save(filePath);
                    }
                    CReadWriteProjectInfo cReadWriteProjectInfo = new CReadWriteProjectInfo();
                    // Runs while the jobs mutex is still held, so the project-info mutex is taken
                    // inside it. The recent project becomes this job's project even though only a
                    // job was added.
                    cReadWriteProjectInfo.UpdateRecentProject(strProjectGuid);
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
                    m_MutexForProjectJobs.ReleaseMutex();
            }
        }

        public List<CJobDetail> ReadProjectJob(string strProjectGuid)
        {
            List<CJobDetail> jobs = new List<CJobDetail>();

            bool hasGotMutex = false;

            try
            {
                if (Mutex.TryOpenExisting("MutexForProjectJobs_" + strProjectGuid, out m_MutexForProjectJobs))
                {
                    m_MutexForProjectJobs = Mutex.OpenExisting("MutexForProjectJobs_" + strProjectGuid);
                }
                else
                {
                    m_MutexForProjectJobs = new Mutex(false, "MutexForProjectJobs_" + strProjectGuid);
                }

                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectJobs);

                if (hasGotMutex)
                {
                    var filePath = CPathHandle.GetProjectJobPath(strProjectGuid);
                    if (File.Exists(filePath))
                    {
                        XDocument file = XDocument.Load(filePath);
                        var jobElements = file.Root.Elements().ToList();
                        // Each Job needs Name, GUID, CloudService and DeleteStatus children. If
                        // one is missing, Element returns null, the exception is logged, and the
                        // list holds only the jobs read before it.
                        foreach (var element in jobElements)
                        {
                            jobs.Add(new CJobDetail
                            {
                                JobName = element.Element("Name").Value,
                                JobGuid = element.Element("GUID").Value,
                                CloudService = element.Element("CloudService").Value,
                                DeleteStatus = element.Element("DeleteStatus").Value == null ? "" : element.Element("DeleteStatus").Value
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Walks down to the innermost exception so the logged stack trace is that of the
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
                    m_MutexForProjectJobs.ReleaseMutex();
            }

            return jobs;
        }

        public bool RemoveJob(string strProjectGuid, string strJobGuid)
        {
            bool hasGotMutex = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForProjectJobs_" + strProjectGuid, out m_MutexForProjectJobs))
                {
                    m_MutexForProjectJobs = Mutex.OpenExisting("MutexForProjectJobs_" + strProjectGuid);
                }
                else
                {
                    m_MutexForProjectJobs = new Mutex(false, "MutexForProjectJobs_" + strProjectGuid);
                }

                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectJobs);
                if (hasGotMutex)
                {
                    var filePath = CPathHandle.GetProjectJobPath(strProjectGuid);
                    if (File.Exists(filePath) == true)
                    {
                        XDocument xmlFile = XDocument.Load(filePath);
                        // Sets DeleteStatus to Deleted on every Job with a matching GUID. The
                        // entries stay in the file, so ReadProjectJob still returns them with that
                        // status.
                        foreach (var element in xmlFile.Root.Elements())
                        {
                            var guid = element.Element("GUID").Value;
                            if (guid == strJobGuid)
                            {
                                element.Element("DeleteStatus").Value = "Deleted";
                            }
                        }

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
                    m_MutexForProjectJobs.ReleaseMutex();
            }
            // Returns true in every path, whether or not a job matched, the file existed or an
            // exception was logged.
            return true;
        }
    }
}
