/*
 * Keeps a per-session XML file of migrated-folder records and lets callers append, read, update or
 * remove records in it. Each method first takes a named mutex built from the job GUID, so callers
 * for one job, in any process, take turns on the file. It then resolves the file path from
 * project, job and session. The file holds a MigrationSummaryDetail root with a MigratedfolderList
 * of Migratedfolder elements, each carrying eleven values copied from or into a
 * CMigratingFolderDetail and matched by its SourceFolderId text. Errors in the guarded work are
 * logged through CLogger, not thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using CCommonClass;


namespace ReadWriteXml
{
    public class CReadWriteTempMigrationSummaryDetails
    {
        /// <summary>
        /// Reassigned at the start of each public method to the job's named mutex and released in
        /// that same method's finally block; it carries nothing between calls.
        /// </summary>
        Mutex m_MutexForTempMigrationSummaryFile;
        /// <summary>
        /// Appends one record built from migrationDetailobj. The first call for a session creates
        /// the file with this record as its only entry; later calls load the file, add the record
        /// at the end and save the whole document. There is no duplicate check, so writing the same
        /// SourceFolderId twice leaves two records, and Update and Delete then act only on the
        /// first.
        /// </summary>
        public void WriteTempMigrationSummaryDetails(string strProjectGuid, string strJobGuid, int sessionId, CMigratingFolderDetail migrationDetailobj)
        {
            try
            {
                bool IsAccessTaken = false;

                try
                {
                    // The name depends only on the job GUID, so every session of one job shares a
                    // single lock while different jobs do not block each other. A newly created
                    // mutex is not owned until the wait below.
                    if (Mutex.TryOpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid, out m_MutexForTempMigrationSummaryFile))
                        m_MutexForTempMigrationSummaryFile = Mutex.OpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid);
                    else
                        m_MutexForTempMigrationSummaryFile = new Mutex(false, "MutexForTempMigrationSummaryFile_" + strJobGuid);

                    // The result is kept so the finally block calls ReleaseMutex only when the
                    // wait reported success, since releasing a mutex this thread does not own
                    // throws.
                    IsAccessTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForTempMigrationSummaryFile);

                    string FileDetailsReport = Path.GetFileNameWithoutExtension(migrationDetailobj.SourcePstPath) + "_" + migrationDetailobj.destinationUser;

                    string dirPathReport = CPathHandle.GetTempMigratedSummaryDetailPath(strProjectGuid, strJobGuid, sessionId.ToString());

                    ClongFolderFilePathHandle longPathhandile = new ClongFolderFilePathHandle();
                    // dirPathReport is passed by ref, so every file operation below uses whatever
                    // path fileLongPath leaves in it.
                    longPathhandile.fileLongPath(ref dirPathReport, strProjectGuid, strJobGuid, sessionId.ToString());

                    // Because the mutex is already held, no other caller for this job can create
                    // the file between this check and the save.
                    if (!File.Exists(dirPathReport))
                    {
                        // These child names must match the names Read and Update look up. Read
                        // finds children by name, so order does not matter, but a renamed child
                        // makes Read fail. A null property yields an empty element that reads back
                        // as an empty string.
                        XElement newXmlElement = new XElement("Migratedfolder"
                             , new XElement("SelectedPstPath", migrationDetailobj.SourcePstPath),
                                new XElement("SourceFolder", migrationDetailobj.SourceFolder),

                                new XElement("SourceFolderId", migrationDetailobj.SourceFolderId),
                                new XElement("DestinationPath", migrationDetailobj.destinationFolder),
                                new XElement("Name", migrationDetailobj.Name),
                                    new XElement("Type", migrationDetailobj.Type),
                                         new XElement("TotalItems", migrationDetailobj.TotalItems),
                                new XElement("ProcessedItems", migrationDetailobj.ProcessedItems),
                                new XElement("Status", migrationDetailobj.status),
                                new XElement("FilteredItems", migrationDetailobj.FilteredItems),
                               new XElement("Remark", migrationDetailobj.Remark)
                             );
                        XDocument myDocument =
                        new XDocument(new XElement("MigrationSummaryDetail", new XElement("MigratedfolderList", newXmlElement)));
                        myDocument.Save(dirPathReport);

                    }
                    else
                    {
                        XDocument xDoc = XDocument.Load(dirPathReport);
                        XElement XMLMigrationSummaryDetail = new XElement("Migratedfolder"
                       , new XElement("SelectedPstPath", migrationDetailobj.SourcePstPath),
                            new XElement("SourceFolder", migrationDetailobj.SourceFolder),

                                new XElement("SourceFolderId", migrationDetailobj.SourceFolderId),
                                new XElement("DestinationPath", migrationDetailobj.destinationFolder),
                                new XElement("Name", migrationDetailobj.Name),
                                    new XElement("Type", migrationDetailobj.Type),
                                         new XElement("TotalItems", migrationDetailobj.TotalItems),
                                new XElement("ProcessedItems", migrationDetailobj.ProcessedItems),
                                new XElement("Status", migrationDetailobj.status),
                                new XElement("FilteredItems", migrationDetailobj.FilteredItems),
                               new XElement("Remark", migrationDetailobj.Remark)
                       );

                        // A root without MigratedfolderList gets an empty one first, so the Add
                        // below has a parent; a malformed file throws on Load instead and ends in
                        // the catch.
                        if (xDoc.Root.Element("MigratedfolderList") == null)
                        {
                            XElement tempXMLUserMapping = new XElement("MigratedfolderList", null);
                            xDoc.Root.Add(tempXMLUserMapping);
                        }
                        xDoc.Root.Element("MigratedfolderList").Add(XMLMigrationSummaryDetail);
                        xDoc.Save(dirPathReport);

                    }
                }
                catch (Exception ex)
                {
                    // Walks to the innermost exception, so the logged stack trace is that of the
                    // deepest cause, followed by the current time. Nothing is rethrown, so the
                    // caller cannot tell that the record was not written.
                    string exceptionMessage = ex.Message;
                    while (ex.InnerException != null)
                    {
                        exceptionMessage = exceptionMessage + ex.Message;
                        ex = ex.InnerException;
                    }
                    CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", exceptionMessage, ex.StackTrace, System.DateTime.Now));
                }
                finally
                {
                    // Runs after a logged error too, so a failure while parsing or saving does not
                    // leave the job's mutex held.
                    if (IsAccessTaken)
                        m_MutexForTempMigrationSummaryFile.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the inner try, such as from the finally block;
                // they are dropped without logging.
                string exceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Appends one CMigratingFolderDetail per stored record to the caller's list, in file
        /// order, keeping entries already there. A missing file leaves the list unchanged. If a
        /// record lacks one of the eleven children, Value is read from null, the loop stops, the
        /// error is logged, and records added before it stay in the list.
        /// </summary>
        public void ReadTempMigrationSummaryDetails(List<CMigratingFolderDetail> migrationSummaryobj, string strProjectGuid, string strJobGuid, int sessionId)
        {
            bool IsAccessTaken = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid, out m_MutexForTempMigrationSummaryFile))
                    m_MutexForTempMigrationSummaryFile = Mutex.OpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid);
                else
                    m_MutexForTempMigrationSummaryFile = new Mutex(false, "MutexForTempMigrationSummaryFile_" + strJobGuid);

                IsAccessTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForTempMigrationSummaryFile);

                string dirPathReport = CPathHandle.GetTempMigratedSummaryDetailPath(strProjectGuid, strJobGuid, sessionId.ToString());

                ClongFolderFilePathHandle longPathhandile = new ClongFolderFilePathHandle();
                longPathhandile.fileLongPath(ref dirPathReport, strProjectGuid, strJobGuid, sessionId.ToString());

                if (File.Exists(dirPathReport))
                {
                    using (FileStream fs = new FileStream(dirPathReport, FileMode.Open, FileAccess.Read))
                    {
                        XDocument xDoc = XDocument.Load(fs);
                        // Unlike Write, which adds MigratedfolderList when absent, this throws for
                        // a root without it, and the error is only logged.
                        List<XElement> list_Xml_MigratedfolderList = xDoc.Root.Element("MigratedfolderList").Elements().ToList();
                        foreach (XElement xml_HoldMigratedfolders in list_Xml_MigratedfolderList)
                        {
                            var draftObj = new CMigratingFolderDetail
                            {
                                SourcePstPath = xml_HoldMigratedfolders.Element("SelectedPstPath").Value,
                                SourceFolder = xml_HoldMigratedfolders.Element("SourceFolder").Value,
                                SourceFolderId = xml_HoldMigratedfolders.Element("SourceFolderId").Value,
                                destinationFolder = xml_HoldMigratedfolders.Element("DestinationPath").Value,
                                Name = xml_HoldMigratedfolders.Element("Name").Value,
                                Type = xml_HoldMigratedfolders.Element("Type").Value,
                                TotalItems = xml_HoldMigratedfolders.Element("TotalItems").Value,
                                ProcessedItems = xml_HoldMigratedfolders.Element("ProcessedItems").Value,
                                status = xml_HoldMigratedfolders.Element("Status").Value,
                                Remark = xml_HoldMigratedfolders.Element("Remark").Value,
                                FilteredItems = xml_HoldMigratedfolders.Element("FilteredItems").Value,
                            };
                            migrationSummaryobj.Add(draftObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    exceptionMessage = exceptionMessage + ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", exceptionMessage, ex.StackTrace, System.DateTime.Now));
            }
            finally
            {
                if (IsAccessTaken)
                    m_MutexForTempMigrationSummaryFile.ReleaseMutex();
            }
        }
        /// <summary>
        /// Changes the first record whose SourceFolderId equals folderId, overwriting only fields
        /// whose argument is neither null nor empty. For example, Status "Done" with every other
        /// value empty changes only the Status element. A null or empty folderId matches nothing,
        /// yet the file is still rewritten. A missing file is not created.
        /// </summary>
        public void UpdateTempMigrationSummaryDetail(string strProjectGuid, string strJobGuid, int sessionId, string folderId, string Status, string ItemProcessed, string Remark, string strDestinationFolder, string FilteredItems, string TotalItems)
        {
            bool IsAccessTaken = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid, out m_MutexForTempMigrationSummaryFile))
                    m_MutexForTempMigrationSummaryFile = Mutex.OpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid);
                else
                    m_MutexForTempMigrationSummaryFile = new Mutex(false, "MutexForTempMigrationSummaryFile_" + strJobGuid);

                IsAccessTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForTempMigrationSummaryFile);

                string dirPathReport = CPathHandle.GetTempMigratedSummaryDetailPath(strProjectGuid, strJobGuid, sessionId.ToString());

                ClongFolderFilePathHandle longPathhandile = new ClongFolderFilePathHandle();
                longPathhandile.fileLongPath(ref dirPathReport, strProjectGuid, strJobGuid, sessionId.ToString());

               
                if (File.Exists(dirPathReport))
                {
                    // Opened for read and write so the same stream can be loaded, then truncated
                    // and rewritten, all while the mutex is held.
                    using (FileStream fs = new FileStream(dirPathReport, FileMode.Open, FileAccess.ReadWrite))
                    {
                        XDocument xDoc = XDocument.Load(fs);
                        List<XElement> list_Xml_MigratedfolderList = xDoc.Root.Element("MigratedfolderList").Elements().ToList();
                        foreach (XElement xml_HoldMigratedfolders in list_Xml_MigratedfolderList)
                        {
                            CMigratingFolderDetail draftObj = new CMigratingFolderDetail();
                            string sourceFolderIdFromFile = xml_HoldMigratedfolders.Element("SourceFolderId").Value;
                            if (!string.IsNullOrEmpty(folderId) && sourceFolderIdFromFile == folderId)
                            {
                                if (!string.IsNullOrEmpty(ItemProcessed))
                                {
                                    xml_HoldMigratedfolders.Element("ProcessedItems").Value = ItemProcessed;
                                }
                                if (!string.IsNullOrEmpty(Status))
                                {
                                    xml_HoldMigratedfolders.Element("Status").Value = Status;
                                }
                                if (!string.IsNullOrEmpty(Remark))
                                {
                                    xml_HoldMigratedfolders.Element("Remark").Value = Remark;
                                }
                                // strDestinationFolder feeds two elements: Name and
                                // DestinationPath both receive the same value.
                                if (!string.IsNullOrEmpty(strDestinationFolder))
                                {
                                    xml_HoldMigratedfolders.Element("Name").Value = strDestinationFolder;
                                }
                                if (!string.IsNullOrEmpty(strDestinationFolder))
                                {
                                    xml_HoldMigratedfolders.Element("DestinationPath").Value = strDestinationFolder;
                                }
                                if (!string.IsNullOrEmpty(FilteredItems))
                                {
                                    xml_HoldMigratedfolders.Element("FilteredItems").Value = FilteredItems;
                                }
                                if (!string.IsNullOrEmpty(TotalItems))
                                {
                                    xml_HoldMigratedfolders.Element("TotalItems").Value = TotalItems;
                                }
                                // Only the first match is changed; a later record with the same
                                // SourceFolderId keeps its old values.
                                break;
                            }
                        }
                        // Rewinds and truncates before saving into the same stream. Without
                        // SetLength(0), a document shorter than the old one would leave old
                        // trailing bytes after it and the file would no longer parse.
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.SetLength(0);
                        xDoc.Save(fs);
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    exceptionMessage = exceptionMessage + ex.Message;
                    ex = ex.InnerException;
                }

                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", exceptionMessage, ex.StackTrace, System.DateTime.Now));
            }
            finally
            {
                if (IsAccessTaken)
                    m_MutexForTempMigrationSummaryFile.ReleaseMutex();
            }
        }

        /// <summary>
        /// Removes the first record whose SourceFolderId equals folderId. A missing file is left
        /// alone; when no record matches, the file is still loaded and saved unchanged.
        /// </summary>
        public void DeleteTempMigrationSummaryDetailNode(string strProjectGuid, string strJobGuid, int sessionId, string folderId)
        {
            bool IsAccessTaken = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid, out m_MutexForTempMigrationSummaryFile))
                    m_MutexForTempMigrationSummaryFile = Mutex.OpenExisting("MutexForTempMigrationSummaryFile_" + strJobGuid);
                else
                    m_MutexForTempMigrationSummaryFile = new Mutex(false, "MutexForTempMigrationSummaryFile_" + strJobGuid);

                IsAccessTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForTempMigrationSummaryFile);

                string dirPathReport = CPathHandle.GetTempMigratedSummaryDetailPath(strProjectGuid, strJobGuid, sessionId.ToString());

                ClongFolderFilePathHandle longPathhandile = new ClongFolderFilePathHandle();
                longPathhandile.fileLongPath(ref dirPathReport, strProjectGuid, strJobGuid, sessionId.ToString());

                if (File.Exists(dirPathReport))
                {
                    XDocument xDoc = XDocument.Load(dirPathReport);
                    // ToList copies the elements, so Remove below detaches one from the document
                    // without changing the list being indexed; the change reaches disk only
                    // through the Save after the loop.
                    List<XElement> list_Xml_MigratedfolderList = xDoc.Root.Element("MigratedfolderList").Elements().ToList();
                    for (int i = 0; i < list_Xml_MigratedfolderList.Count; i++)
                    {
                        if (list_Xml_MigratedfolderList[i].Element("SourceFolderId").Value == folderId)
                        {
                            list_Xml_MigratedfolderList[i].Remove();
                            break;
                        }
                    }
                    xDoc.Save(dirPathReport);
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    exceptionMessage = exceptionMessage + ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", exceptionMessage, ex.StackTrace, System.DateTime.Now));
            }
            finally
            {
                if (IsAccessTaken)
                    m_MutexForTempMigrationSummaryFile.ReleaseMutex();
            }
        }


    }
}
