/*
 * Stores the list of projects in one XML file and the most recently used project GUID in another.
 * Every access goes through one machine-wide named mutex that each instance opens when it is
 * constructed. Projects are only ever appended; RemoveProject marks DeleteStatus as Deleted, so
 * ReadProjectInfo still returns marked projects with that status. Writing a project also records
 * it as the recent project, and the recent-project file is replaced whole on every update.
 * Failures are logged and swallowed, so callers get an empty or partial list, null or true instead
 * of an exception.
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
    public class CReadWriteProjectInfo
    {
        /// <summary>
        /// Every instance and process using this name shares one mutex. The false argument means
        /// construction does not take ownership, so each method must wait on it before touching the
        /// files.
        /// </summary>
        Mutex m_MutexForProjectInfo = new Mutex(false, "MutexForProjectInfo");

        public void WriteProjectInfo(CProjectDetail cProjectDetail)
        {
            bool hasGotMutex = false;

            try
            {
                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectInfo);
                if (hasGotMutex)
                {
                    var filePath = CPathHandle.GetProjectInfoPath();
                    if (File.Exists(filePath) == false)
                    {
                        // The first project creates the file as
                        // <Projects><Project>…</Project></Projects>. Later calls load the file and
                        // append another Project under the root without checking for an existing
                        // GUID, so writing the same project twice leaves two entries.
                        XElement xml = new XElement("Projects",
                                new XElement("Project",
                                new XElement("Name", cProjectDetail.ProjectName),
                                new XElement("GUID", cProjectDetail.ProjectGuid),
                                new XElement("DeleteStatus", cProjectDetail.DeleteStatus)
                                ));
                        XDocument doc = new XDocument(xml);
                        doc.Save(filePath);
                    }
                    else
                    {
                        XDocument xmlFile = XDocument.Load(filePath);
                        var root = xmlFile.Root;

                        var element = new XElement("Project",
                                new XElement("Name", cProjectDetail.ProjectName),
                                new XElement("GUID", cProjectDetail.ProjectGuid),
                                new XElement("DeleteStatus", cProjectDetail.DeleteStatus)
                                );
                        root.Add(element);
                        xmlFile.Save(filePath);
                    }

                    // Runs while this thread still owns the mutex. UpdateRecentProject waits on
                    // the same mutex, which a thread that already owns a Mutex can acquire again,
                    // and each acquisition is matched by its own release in finally.
                    UpdateRecentProject(cProjectDetail.ProjectGuid);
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
                    m_MutexForProjectInfo.ReleaseMutex();
            }
        }

        public List<CProjectDetail> ReadProjectInfo()
        {
            bool hasGotMutex = false;
            List<CProjectDetail> projects = new List<CProjectDetail>();

            try
            {
                var filePath = CPathHandle.GetProjectInfoPath();
                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectInfo);

                if (hasGotMutex)
                {
                    if (File.Exists(filePath))
                    {
                        XDocument file = XDocument.Load(filePath);
                        var projectElements = file.Root.Elements().ToList();
                        // Each Project must have Name, GUID and DeleteStatus children. If one is
                        // missing, Element returns null, the exception is logged, and the returned
                        // list holds only the projects read before it.
                        foreach (var element in projectElements)
                        {
                            projects.Add(new CProjectDetail
                            {
                                ProjectName = element.Element("Name").Value,
                                ProjectGuid = element.Element("GUID").Value,
                                DeleteStatus = element.Element("DeleteStatus").Value
                            });
                        }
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
                    m_MutexForProjectInfo.ReleaseMutex();
            }

            return projects;
        }

        public bool RemoveProject(string projectGuid)
        {
            bool hasGotMutex = false;
            try
            {
                var filePath = CPathHandle.GetProjectInfoPath();
                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectInfo);

                if (hasGotMutex)
                {
                    if (File.Exists(filePath) == true)
                    {
                        XDocument xmlFile = XDocument.Load(filePath);
                        // Marks every Project whose GUID matches, duplicates included, and keeps
                        // the entries in the file. When nothing matches, the file is still saved,
                        // unchanged.
                        foreach (var element in xmlFile.Root.Elements())
                        {
                            var guid = element.Element("GUID").Value;
                            if (guid == projectGuid)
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
                    m_MutexForProjectInfo.ReleaseMutex();
            }
            // Returns true in every path, including a missing file, a failed wait or a logged
            // exception.
            return true;
        }

        public void UpdateRecentProject(string stPprojectId)
        {
            bool hasGotMutex = false;
            try
            {
                var filePath = CPathHandle.GetRecentProjectInfoPath();
                hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectInfo);

                if (hasGotMutex)
                {
                    // The old file is deleted and a fresh <Project><ID>…</ID></Project> is
                    // written, so only one recent project is kept at a time.
                    if (File.Exists(filePath) == true)
                    {
                        File.Delete(filePath);
                    }

                    XElement element = new XElement("Project",
                                new XElement("ID", stPprojectId));
                    element.Save(filePath);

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
                    m_MutexForProjectInfo.ReleaseMutex();
            }
        }

        public string GetRecentProject()
        {
            string id = null;
            bool hasGotMutex = false;
            try
            {
                var filePath = CPathHandle.GetRecentProjectInfoPath();

                // The file is checked before waiting, so a missing file returns null without
                // taking the mutex. Null also comes back when the wait fails or the file has no ID
                // element.
                if (File.Exists(filePath))
                {
                    hasGotMutex = CCommonClass.CMutexWait.WaitOne(m_MutexForProjectInfo);
                    if (hasGotMutex)
                    {
                        var doc = XDocument.Load(filePath);
                        var element = doc.Root;
                        id = element.Element("ID").Value;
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
                    m_MutexForProjectInfo.ReleaseMutex();
            }

            return id;
        }
    }
}
