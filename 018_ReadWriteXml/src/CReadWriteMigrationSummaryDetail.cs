/*
 * Records per-folder migration progress as XML, in one file per source PST and destination user,
 * stored under the summary folder for a project, job and session. WriteMigrationSummaryDetail
 * creates the file or appends a Migratedfolder entry to it. ReadMigrationSummaryDetail turns the
 * entries back into CMigratingFolderDetail objects, and UpdateMigrationSummaryDetail overwrites
 * fields of the first entry whose folder id and folder name match. All three methods first wait on
 * a named mutex built from the job guid, so threads or processes working on one job take turns on
 * these files. Errors are logged, not thrown, so callers get no signal that a file operation
 * failed.
 */
using System;
using CCommonClass;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Threading;
using System.Linq;

namespace ReadWriteXml
{
    public class CReadWriteMigrationSummaryDetail
    {
        /// <summary>
        /// Every method reassigns this field before it waits, and releases the mutex through the
        /// same field in its finally block.
        /// </summary>
        private Mutex m_MutexForMigrationSummaryFile;

        public void WriteMigrationSummaryDetail(string strProjectGuid, string strJobGuid, int sessionId, CMigratingFolderDetail migrationDetailobj)
        {
            bool lockTaken = false;
            try
            {
                // The mutex name includes the job guid, so each job has its own lock and different
                // jobs never wait on each other. Because the mutex is named, other processes on
                // the machine see the same lock. When no mutex exists yet, one is created unowned
                // (false), so the wait below is what actually takes it.
                if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
                {
                    m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
                }
                else
                {

                    m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
                }
                // CMutexWait.WaitOne reports whether the lock was obtained, and finally releases
                // the mutex only in that case, because releasing a mutex the thread does not own
                // throws.
                lockTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);

                // The file name is the PST name without its extension, joined to the destination
                // user. For example, SourcePstPath "D:\pst\archive.pst" and destinationUser
                // "user1" give "archive_user1.xml", so each PST and user pair gets its own file.
                string fileName = Path.GetFileNameWithoutExtension(migrationDetailobj.SourcePstPath);
                fileName = fileName + "_"+ migrationDetailobj.destinationUser;
                string migrationSummaryXmlFilePath = Path.Combine(CPathHandle.GetMigratedSummaryDetailPath(strProjectGuid, strJobGuid, sessionId.ToString()), fileName + ".xml");

                ClongFolderFilePathHandle ClongFolderFilePathHandle = new ClongFolderFilePathHandle();
                // fileLongPath takes the path by ref and may replace it, so the existence check
                // and the write below use whatever path it leaves.
                ClongFolderFilePathHandle.fileLongPath(ref migrationSummaryXmlFilePath, strProjectGuid, strJobGuid, sessionId.ToString());

                // This is the first entry for this PST and user, so the whole document is built: a
                // MigrationSummaryDetail root whose MigratedfolderList holds just this entry.
                if (!File.Exists(migrationSummaryXmlFilePath))
                {
                    XElement xMigration = new XElement("Migratedfolder", new object[]{ new XElement("SelectedPstPath", migrationDetailobj.SourcePstPath),
                        new XElement("SourceFolder", migrationDetailobj.SourceFolder),
                         new XElement("SourceFolderId", migrationDetailobj.SourceFolderId),
                    new XElement("DestinationPath", migrationDetailobj.destinationFolder),new XElement("Name", migrationDetailobj.Name),new XElement("Type", migrationDetailobj.Type),new XElement("TotalItems", migrationDetailobj.TotalItems),
                    new XElement("ProcessedItems", migrationDetailobj.ProcessedItems),new XElement("Status", migrationDetailobj.status),new XElement("Remark", migrationDetailobj.Remark),
                    new XElement("FilteredItems", migrationDetailobj.FilteredItems)});

                    XDocument root = new XDocument(new object[] { new XElement("MigrationSummaryDetail",
                    new XElement("MigratedfolderList", xMigration))});
                    root.Save(migrationSummaryXmlFilePath);
                }
                else
                {
                    // The file is opened for both reading and writing, so the same stream is
                    // loaded and then rewritten while the mutex is still held.
                    using (FileStream readStream = new FileStream(migrationSummaryXmlFilePath, FileMode.Open, FileAccess.ReadWrite))
                    {
                        XDocument root = XDocument.Load(readStream);

                        XElement xMigration = new XElement("Migratedfolder", new object[]{ new XElement("SelectedPstPath", migrationDetailobj.SourcePstPath),
                        new XElement("SourceFolder", migrationDetailobj.SourceFolder),
                         new XElement("SourceFolderId", migrationDetailobj.SourceFolderId),
                    new XElement("DestinationPath", migrationDetailobj.destinationFolder),new XElement("Name", migrationDetailobj.Name),new XElement("Type", migrationDetailobj.Type),new XElement("TotalItems", migrationDetailobj.TotalItems),
                    new XElement("ProcessedItems", migrationDetailobj.ProcessedItems),new XElement("Status", migrationDetailobj.status),new XElement("FilteredItems", migrationDetailobj.FilteredItems),
                    new XElement("Remark", migrationDetailobj.Remark)});


                        // If a file lacks MigratedfolderList, the list is added here so the append
                        // below has a parent element.
                        if (root.Root.Element("MigratedfolderList") == null)
                        {
                            XElement MigratedfolderList = new XElement("MigratedfolderList",null);
                            root.Root.Add(MigratedfolderList);
                        }

                        root.Root.Element("MigratedfolderList").Add(xMigration);

                        // The stream is rewound and truncated before saving, so the new document
                        // replaces the old bytes. Without SetLength(0), any output shorter than
                        // the old file would leave the old file's tail behind it and corrupt the
                        // XML.
                        readStream.Seek(0, SeekOrigin.Begin);
                        readStream.SetLength(0);
                        root.Save(readStream);
                    }
                }
             }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
            finally
            {
                if (lockTaken)
                {
                    m_MutexForMigrationSummaryFile.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Appends one CMigratingFolderDetail per child of MigratedfolderList to the caller's list,
        /// without clearing the list first. strfileName is the name inside the session folder, such
        /// as the "archive_user1.xml" built by WriteMigrationSummaryDetail. A missing file adds
        /// nothing. SourceFolderId, Type, destinationUser and the date fields are not read back, so
        /// they stay null.
        /// </summary>
        public void ReadMigrationSummaryDetail(List<CMigratingFolderDetail> migrationSummaryobj, string strProjectGuid, string strJobGuid, int sessionId, string strfileName)
        {
            bool lockTaken = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
                {
                    m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
                }
                else
                {

                    m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
                }
                lockTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);

                string migrationSummaryXmlPath = Path.Combine(CPathHandle.GetMigratedSummaryDetailPath(strProjectGuid, strJobGuid, sessionId.ToString()), strfileName);
                ClongFolderFilePathHandle ClongFolderFilePathHandle = new ClongFolderFilePathHandle();
                ClongFolderFilePathHandle.fileLongPath(ref migrationSummaryXmlPath, strProjectGuid, strJobGuid, sessionId.ToString());

                // When the file is absent, the list is left as it was and no error is logged.
                if (File.Exists(migrationSummaryXmlPath))
                {
                    using (FileStream readStream = new FileStream(migrationSummaryXmlPath, FileMode.Open, FileAccess.Read))
                    {
                        var root = XDocument.Load(readStream);

                        // If MigratedfolderList or any child read below is missing, the code
                        // throws. The catch then logs the error and stops, and entries added
                        // before the failing one stay in the caller's list.
                        var Folders = root.Root.Element("MigratedfolderList").Elements().ToList();
                        foreach (var Folder in Folders)
                        {
                            CMigratingFolderDetail migratingFolderDetailobj = new CMigratingFolderDetail
                            {
                                SourcePstPath = Folder.Element("SelectedPstPath").Value,
                                SourceFolder = Folder.Element("SourceFolder").Value,
                                destinationFolder = Folder.Element("DestinationPath").Value,
                                Name = Folder.Element("Name").Value,
                                TotalItems = Folder.Element("TotalItems").Value,
                                ProcessedItems = Folder.Element("ProcessedItems").Value,
                                status = Folder.Element("Status").Value,
                                Remark = Folder.Element("Remark").Value,
                                FilteredItems = Folder.Element("FilteredItems").Value
                            };

                            migrationSummaryobj.Add(migratingFolderDetailobj);
                        }
                    }
                }
             }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
            finally
            {
                if (lockTaken)
                {
                    m_MutexForMigrationSummaryFile.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Finds the first entry whose SourceFolderId and SourceFolder both equal those of
        /// migratingFolderDetailobj, then overwrites only the fields passed as non-empty strings.
        /// For example, a caller can change just Status and ProcessedItems by leaving every other
        /// field null. SourcePstPath, SourceFolderId, SourceFolder and Type are never changed here.
        /// When no entry matches, the document is still written back with the same content.
        /// </summary>
        public void UpdateMigrationSummaryDetail(string strProjectGuid, string strJobGuid, int sessionId, CMigratingFolderDetail migratingFolderDetailobj,string strfileName)
        {
            bool lockTaken = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForMigrationSummaryFile_" + strJobGuid, out m_MutexForMigrationSummaryFile))
                {
                    m_MutexForMigrationSummaryFile = Mutex.OpenExisting("MutexForMigrationSummaryFile_" + strJobGuid);
                }
                else
                {

                    m_MutexForMigrationSummaryFile = new Mutex(false, "MutexForMigrationSummaryFile_" + strJobGuid);
                }
                lockTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForMigrationSummaryFile);

                string migrationSummaryXmlPath = Path.Combine(CPathHandle.GetMigratedSummaryDetailPath(strProjectGuid, strJobGuid, sessionId.ToString()), strfileName);
                ClongFolderFilePathHandle ClongFolderFilePathHandle = new ClongFolderFilePathHandle();
                ClongFolderFilePathHandle.fileLongPath(ref migrationSummaryXmlPath, strProjectGuid, strJobGuid, sessionId.ToString());

                if (File.Exists(migrationSummaryXmlPath))
                {
                    using (FileStream readStream = new FileStream(migrationSummaryXmlPath, FileMode.Open, FileAccess.ReadWrite))
                    {
                        var root = XDocument.Load(readStream);

                        var Folders = root.Root.Element("MigratedfolderList").Elements().ToList();
                        foreach (var Folder in Folders)
                        {
                            // This temporary object holds only the two key values read from the
                            // entry, and exists just for the comparison below.
                            CMigratingFolderDetail migratingFolderDetailobj1 = new CMigratingFolderDetail();
                            migratingFolderDetailobj1.SourceFolderId = Folder.Element("SourceFolderId").Value;
                            migratingFolderDetailobj1.SourceFolder = Folder.Element("SourceFolder").Value;

                            // Both the id and the name must match. The break below means that
                            // later entries with the same pair are left untouched.
                            if (migratingFolderDetailobj1.SourceFolderId == migratingFolderDetailobj.SourceFolderId && migratingFolderDetailobj1.SourceFolder == migratingFolderDetailobj.SourceFolder)
                            {
                                if (!string.IsNullOrEmpty(migratingFolderDetailobj.Remark))
                                {
                                    Folder.Element("Remark").Value = migratingFolderDetailobj.Remark?.ToString();
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetailobj.status))
                                {
                                    Folder.Element("Status").Value = migratingFolderDetailobj.status?.ToString();
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetailobj.ProcessedItems))
                                {
                                    Folder.Element("ProcessedItems").Value = migratingFolderDetailobj.ProcessedItems?.ToString();
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetailobj.Name))
                                {
                                    Folder.Element("Name").Value = migratingFolderDetailobj.Name?.ToString();
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetailobj.destinationFolder))
                                {
                                    Folder.Element("DestinationPath").Value = migratingFolderDetailobj.destinationFolder?.ToString();
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetailobj.FilteredItems))
                                {
                                    Folder.Element("FilteredItems").Value = migratingFolderDetailobj.FilteredItems?.ToString();
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetailobj.TotalItems))
                                {
                                    Folder.Element("TotalItems").Value = migratingFolderDetailobj.TotalItems?.ToString();
                                }

                                break;
                            }
                        }

                        // Uses the same rewind and truncate as WriteMigrationSummaryDetail before
                        // the edited document is saved back over the file.
                        readStream.Seek(0, SeekOrigin.Begin);
                        readStream.SetLength(0);
                        root.Save(readStream);
                    }
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;

                while (exception.InnerException != null)
                {
                    message += exception.Message;
                    exception = exception.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog($" {message} {exception.StackTrace}  {DateTime.Now}");
            }
            finally
            {
                if (lockTaken)
                {
                    m_MutexForMigrationSummaryFile.ReleaseMutex();
                }
            }
        }
    }
    /// <summary>
    /// Holds one folder's migration summary. The counts are strings and go to and from the XML text
    /// unchanged, and nothing in this file writes StartDateTime or EndDateTime.
    /// </summary>
    public class CMigratingFolderDetail
    {
        public string SourcePstPath { get; set; }
        public string SourceFolder { get; set; }
        public string SourceFolderId { get; set; }
        public string destinationFolder { get; set; }
        /// <summary>
        /// This value is used only to form the summary file name and is not stored inside the XML
        /// entry.
        /// </summary>
        public string destinationUser { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string status { get; set; }
        public string TotalItems { get; set; }
        public string ProcessedItems { get; set; }
        public string FilteredItems { get; set; }
        public string Remark { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }

    }
}
