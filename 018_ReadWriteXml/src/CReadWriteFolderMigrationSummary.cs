/*
 * Keeps a per-session XML summary of folder migrations and reads it back as CMigratingFolderDetail
 * objects. The file has a MigrationSummary root holding a JobStatus element and a SourceFolderList
 * of SelctedFolder entries, one per source folder. Every access to that file runs while holding a
 * named system mutex built from the job guid, so callers in different processes for the same job
 * take turns. The job history file has its own named mutex, which the last-session and
 * running-session readers take so they can look up the session number in its TotalMigration
 * element. Every method catches its exceptions and does not rethrow them, so a failure shows only
 * as an empty or partial list, a false result, or an unchanged file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using ProjectAttributes;

namespace ReadWriteXml
{
    /// <summary>
    /// Holds no per-job data of its own: each call rebuilds the mutex names and file paths from the
    /// project guid, job guid and session passed in.
    /// </summary>
    public class CReadWriteFolderMigrationSummary
    {
        /// <summary>
        /// Reassigned by every method that locks the summary file (CheckSourceFolderExist
        /// excepted), so it holds the handle from the most recent call; the finally blocks release
        /// through it.
        /// </summary>
        Mutex m_MutexForfolderMigrationSummaryFile;
        /// <summary>
        /// Reassigned by the two methods that read the job history file, and released in their
        /// finally blocks once the wait has succeeded.
        /// </summary>
        Mutex m_MutexForJobHistoryFile;
        /// <summary>
        /// Adds one SelctedFolder entry for migratingFolderDetail to the session's summary file,
        /// creating the file with JobStatus "Running" when it does not exist yet. Entries are
        /// appended without looking for an existing one with the same SourceFolder, so writing a
        /// folder twice leaves two entries.
        /// </summary>
        public void WriteMigrationDeatil(string strProjectGuid, string strJobGuid, int sessionId, CMigratingFolderDetail migratingFolderDetail)
        {
            bool blnLockTaken = false;
            try
            {
                // If a mutex with this name already exists it is opened; otherwise it is created
                // unowned. For job guid "J1" the name is "MutexForfolderMigrationSummaryFile_J1",
                // the same name every other method here uses for that job's summary file.
                if (Mutex.TryOpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid, out m_MutexForfolderMigrationSummaryFile))
                {
                    m_MutexForfolderMigrationSummaryFile = Mutex.OpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                else
                {
                    m_MutexForfolderMigrationSummaryFile = new Mutex(false, "MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                // The result decides whether the finally block releases the mutex, so a failed
                // wait never leads to releasing a mutex this thread does not own.
                blnLockTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForfolderMigrationSummaryFile);

                // The session number is turned into text for the path lookup, so session 3 is
                // passed as "3".
                string strMigratedSummaryPath = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());
                // Creating the file and appending to it both run inside the same lock. Another
                // writer therefore cannot create the file between this check and the save.
                if (!(File.Exists(strMigratedSummaryPath)))
                {
                    // DestinationUserType is always written as "MailBox User" and DestinationType
                    // as empty. A null property gives an empty element, which the readers later
                    // see as an empty string.
                    XElement SelectedFolders = new XElement("SelctedFolder",
                                                           new XElement("SourceFolder", migratingFolderDetail.SourceFolder),
                                                            new XElement("DestinationFolder", migratingFolderDetail.destinationFolder),
                                                            new XElement("DestinationUser", migratingFolderDetail.destinationUser),
                                                            new XElement("DestinationUserType", "MailBox User"),
                                                            new XElement("DestinationType", ""),
                                                            new XElement("TotalFilesCount", migratingFolderDetail.TotalItems),
                                                            new XElement("ProcessedFileCount", migratingFolderDetail.ProcessedItems),
                                                            new XElement("FilteredFileCount", migratingFolderDetail.FilteredItems),
                                                            new XElement("StartDateTime", migratingFolderDetail.StartDateTime),
                                                            new XElement("EndDateTime", migratingFolderDetail.EndDateTime),
                                                           new XElement("Status", migratingFolderDetail.status),
                                                            new XElement("Remark", migratingFolderDetail.Remark)
                                                           );

                    // A new file starts with JobStatus "Running"; UpdateMigrationDeatil is the
                    // only method here that changes it later.
                    XDocument FolderMigrationSummary = new XDocument(
                                                        new XElement("MigrationSummary",
                                                        new XElement("JobStatus", "Running"),
                                                        new XElement("SourceFolderList",
                                                                        SelectedFolders
                                                                    )
                                                        )
                                                    );
                    // Saves to the path, replacing nothing since the file did not exist a moment
                    // ago under this lock.
                    FolderMigrationSummary.Save(strMigratedSummaryPath);
                }
                else
                {
                    // Loads the whole document so the new entry can be added to the existing list
                    // and the file rewritten as a whole.
                    XDocument FolderMigrationSummary = XDocument.Load(strMigratedSummaryPath);
                    XElement SelectedFolders = new XElement("SelctedFolder",
                                                            new XElement("SourceFolder", migratingFolderDetail.SourceFolder),
                                                            new XElement("DestinationFolder", migratingFolderDetail.destinationFolder),
                                                            new XElement("DestinationUser", migratingFolderDetail.destinationUser),
                                                            new XElement("DestinationUserType", "MailBox User"),
                                                            new XElement("DestinationType", ""),
                                                            new XElement("TotalFilesCount", migratingFolderDetail.TotalItems),
                                                            new XElement("ProcessedFileCount", migratingFolderDetail.ProcessedItems),
                                                            new XElement("FilteredFileCount", migratingFolderDetail.FilteredItems),
                                                            new XElement("StartDateTime", migratingFolderDetail.StartDateTime),
                                                            new XElement("EndDateTime", migratingFolderDetail.EndDateTime),
                                                            new XElement("Status", migratingFolderDetail.status),
                                                            new XElement("Remark", migratingFolderDetail.Remark)
                                                           );
                    // A file without SourceFolderList gets one added as the last child of the root
                    // before the append, so the Add below has a parent.
                    if (FolderMigrationSummary.Root.Element("SourceFolderList") == null)
                    {
                        XElement SourceFolderlist = new XElement("SourceFolderList", null);
                        FolderMigrationSummary.Root.Add(SourceFolderlist);
                    }
                    // The new entry goes after all existing ones, keeping entries in write order,
                    // which is the order the read methods return them in.
                    FolderMigrationSummary.Root.Element("SourceFolderList").Add(SelectedFolders);

                    FolderMigrationSummary.Save(strMigratedSummaryPath);
                }


            }
            catch (Exception ex)
            {
                // Messages of the exception and all its inner exceptions are joined into one
                // string; the exception is not rethrown, so a failed write leaves the file as it
                // was and the caller is not told.
                string strBuildErrorString = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    strBuildErrorString += ex.Message;
                }
            }
            finally
            {
                // Released only when the wait succeeded, since ReleaseMutex must be called by the
                // thread that owns the mutex.
                if (blnLockTaken)
                {
                    m_MutexForfolderMigrationSummaryFile.ReleaseMutex();
                }
            }
        }


        /// <summary>
        /// Changes the first entry whose SourceFolder matches migratingFolderDetail.SourceFolder,
        /// ignoring case, and sets the root's JobStatus when one is given. Each field is written
        /// only when the incoming value is non-empty, so callers can pass a partly filled object.
        /// The method does nothing when the summary file does not exist.
        /// </summary>
        public void UpdateMigrationDeatil(string strProjectGuid, string strJobGuid, int sessionId, CMigratingFolderDetail migratingFolderDetail, string JobStatus)
        {
            bool blnLockTaken = false;
            try
            {
                if (Mutex.TryOpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid, out m_MutexForfolderMigrationSummaryFile))
                {
                    m_MutexForfolderMigrationSummaryFile = Mutex.OpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                else
                {
                    m_MutexForfolderMigrationSummaryFile = new Mutex(false, "MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                // The whole load, edit and save runs under this lock, so an append by
                // WriteMigrationDeatil cannot land between this method's read and its rewrite.
                blnLockTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForfolderMigrationSummaryFile);

                string strMigratedSummaryPath = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());

                // A missing file is not created here; the method returns without writing, and a
                // JobStatus passed in is dropped.
                if (File.Exists(strMigratedSummaryPath))
                {
                    // Opened for reading and writing so the same stream can be loaded, truncated
                    // and saved while the file stays open.
                    using (FileStream fs = new FileStream(strMigratedSummaryPath, FileMode.Open, FileAccess.ReadWrite))
                    {
                        XDocument FolderMigrationSummary = XDocument.Load(fs);
                        // A file with no SourceFolderList throws here; the catch below swallows it
                        // and nothing is saved.
                        foreach (var folder in FolderMigrationSummary.Root.Element("SourceFolderList").Elements().ToList())
                        {

                            CMigratingFolderDetail currentfolder = new CMigratingFolderDetail();
                            currentfolder.SourceFolder = folder.Element("SourceFolder").Value;
                            // A null or blank incoming SourceFolder stops the search at the first
                            // entry, so no entry changes, but JobStatus below is still applied and
                            // the file is still saved.
                            if (migratingFolderDetail == null)
                                break;
                            if (string.IsNullOrEmpty(migratingFolderDetail.SourceFolder?.ToString()))
                                break;
                            // Case-insensitive match: an entry "Inbox" matches an incoming
                            // "INBOX".
                            if (currentfolder.SourceFolder.ToLower() == migratingFolderDetail.SourceFolder.ToLower())
                            {
                                if (!string.IsNullOrEmpty(migratingFolderDetail.Remark))
                                {

                                    // Remark is appended, not replaced: an existing "a" plus an
                                    // incoming "b" becomes "ab".
                                    folder.Element("Remark").Value += migratingFolderDetail.Remark;
                                }
                                // DestinationFolder, Status, EndDateTime and the three counts are
                                // replaced, while Remark and DestinationUser are appended to.
                                if (!string.IsNullOrEmpty(migratingFolderDetail.destinationFolder))
                                {
                                    folder.Element("DestinationFolder").Value = migratingFolderDetail.destinationFolder;
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetail.destinationUser))
                                {
                                    // Appended like Remark: an existing "u1" plus an incoming "u2"
                                    // becomes "u1u2".
                                    folder.Element("DestinationUser").Value += migratingFolderDetail.destinationUser;
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetail.status))
                                {
                                    folder.Element("Status").Value = migratingFolderDetail.status;
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetail.EndDateTime))
                                {
                                    folder.Element("EndDateTime").Value = migratingFolderDetail.EndDateTime;
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetail.TotalItems))
                                {
                                    folder.Element("TotalFilesCount").Value = migratingFolderDetail.TotalItems;
                                }
                                if (!string.IsNullOrEmpty(migratingFolderDetail.ProcessedItems))
                                {
                                    folder.Element("ProcessedFileCount").Value = migratingFolderDetail.ProcessedItems;
                                }
                                // Both paths leave the loop after the first match, so only one
                                // entry is ever changed even when the same folder was written
                                // twice.
                                if (string.IsNullOrEmpty(migratingFolderDetail.FilteredItems))
                                    break;
                                folder.Element("FilteredFileCount").Value = migratingFolderDetail.FilteredItems;
                                break;
                            }
                        }
                        // JobStatus is set whether or not any folder entry matched.
                        if (!string.IsNullOrEmpty(JobStatus))
                            FolderMigrationSummary.Root.Element("JobStatus").Value = JobStatus;
                        // Rewinding and truncating before the save means a shorter new document
                        // leaves none of the old file's trailing bytes behind.
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.SetLength(0);
                        FolderMigrationSummary.Save(fs);
                    }

                }
            }

            catch (Exception ex)
            {
                // Exceptions end the update and are not rethrown; edits made before the failure
                // are lost unless the save already completed.
                string strBuildErrorString = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    strBuildErrorString += ex.Message;
                }
            }
            finally
            {
                if (blnLockTaken)
                {
                    m_MutexForfolderMigrationSummaryFile.ReleaseMutex();
                }
            }
        }


        /// <summary>
        /// Returns every entry of the session's summary file as CMigratingFolderDetail objects, in
        /// file order. It gives an empty list when the file does not exist or cannot be loaded.
        /// </summary>
        public List<CMigratingFolderDetail> ReadMigrationDeatil(string strProjectGuid, string strJobGuid, int sessionId)
        {
            bool blnLockTaken = false;
            List<CMigratingFolderDetail> MigratedFolderList = new List<CMigratingFolderDetail>();
            try
            {
                if (Mutex.TryOpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid, out m_MutexForfolderMigrationSummaryFile))
                {
                    m_MutexForfolderMigrationSummaryFile = Mutex.OpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                else
                {
                    m_MutexForfolderMigrationSummaryFile = new Mutex(false, "MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                // Readers take the same mutex as writers, so a read never sees a file half
                // rewritten by this class.
                blnLockTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForfolderMigrationSummaryFile);

                string strMigratedSummaryPath = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());

                if (File.Exists(strMigratedSummaryPath))
                {
                    using (FileStream fs = new FileStream(strMigratedSummaryPath, FileMode.Open, FileAccess.Read))
                    {
                        XDocument FolderMigrationSummary = XDocument.Load(fs);
                        // Each entry is read on its own below; one that cannot be read is skipped
                        // while the rest are still returned.
                        foreach (var folder in FolderMigrationSummary.Root.Element("SourceFolderList").Elements().ToList())
                        {
                            // An entry missing any of the ten child elements throws on .Value and
                            // is dropped by the catch, without stopping the loop.
                            try
                            {
                                CMigratingFolderDetail currentfolder = new CMigratingFolderDetail
                                {
                                    SourceFolder = folder.Element("SourceFolder").Value,
                                    destinationFolder = folder.Element("DestinationFolder").Value,
                                    destinationUser = folder.Element("DestinationUser").Value,
                                    TotalItems = folder.Element("TotalFilesCount").Value,
                                    ProcessedItems = folder.Element("ProcessedFileCount").Value,
                                    FilteredItems = folder.Element("FilteredFileCount").Value,
                                    StartDateTime = folder.Element("StartDateTime").Value,
                                    EndDateTime = folder.Element("EndDateTime").Value,
                                    status = folder.Element("Status").Value,
                                    Remark = folder.Element("Remark").Value
                                };
                                // Entries are kept even when two share a SourceFolder; callers get
                                // duplicates as written.
                                MigratedFolderList.Add(currentfolder);
                            }
                            catch (Exception ex)
                            {
                                string strBuildErrorString = ex.Message;
                                while (ex.InnerException != null)
                                {
                                    ex = ex.InnerException;
                                    strBuildErrorString += ex.Message;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure outside the per-entry handling ends the read; entries already added
                // stay in the list that is returned.
                string strBuildErrorString = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    strBuildErrorString += ex.Message;
                }
            }
            finally
            {
                if (blnLockTaken)
                {
                    m_MutexForfolderMigrationSummaryFile.ReleaseMutex();
                }
            }
            // Never null: at worst the empty list created at the start.
            return MigratedFolderList;
        }

        /// <summary>
        /// Reads the session number from TotalMigration in the job history file, then returns that
        /// session's entries. It holds the "MutexForJobHistoryFile_" lock while
        /// ReadMigrationDeatil takes the per-job summary lock. The two are always taken in that
        /// order.
        /// </summary>
        public List<CMigratingFolderDetail> ReadLastMigrationSummaryDetails(string strProjectGuid, string strJobGuid)
        {

            // Only the job history mutex is taken here; ReadMigrationDeatil takes and releases the
            // summary mutex itself, inside this lock.
            bool blnLockTaken = false;
            string strTotalMigrationSessionId = string.Empty;
            List<CMigratingFolderDetail> MigratedFolderList = new List<CMigratingFolderDetail>();
            try
            {
                // Builds the name "MutexForJobHistoryFile_" plus the job guid; every reader of the
                // job history file here uses that name.
                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForfolderMigrationSummaryFile))
                {
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
                }
                else
                {
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);
                }
                blnLockTaken = CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);

                // Without the lock the history file is not read and the empty list is returned.
                if (blnLockTaken)
                {
                    string strJobHistoryFilePath = CPathHandle.GetJobHistoryPath(strProjectGuid, strJobGuid);

                    if (File.Exists(strJobHistoryFilePath))
                    {
                        using (FileStream fs = new FileStream(strJobHistoryFilePath, FileMode.Open, FileAccess.Read))
                        {
                            XDocument jobHistoryDoc = XDocument.Load(fs);
                            // TotalMigration holds the session number used to pick the summary
                            // file; a file without that element throws and the catch returns the
                            // empty list.
                            strTotalMigrationSessionId = jobHistoryDoc.Root.Element("TotalMigration").Value;
                            // Convert.ToInt32 turns "3" into 3, and ReadMigrationDeatil turns it
                            // back into "3" for the path. Text such as "abc" throws
                            // FormatException and no entries are read.
                            MigratedFolderList = ReadMigrationDeatil(strProjectGuid, strJobGuid, Convert.ToInt32(strTotalMigrationSessionId));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // exc keeps the outermost exception so its stack trace can be appended after the
                // loop has walked down to the innermost one.
                string strBuildErrorString = ex.Message;
                Exception exc = ex;
                while (ex.InnerException != null)
                {
                    strBuildErrorString += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strBuildErrorString += "StackTrace" + exc.StackTrace;
            }
            finally
            {
                // Released after ReadMigrationDeatil has returned, so the history lock covers the
                // whole summary read.
                if (blnLockTaken)
                {
                    m_MutexForJobHistoryFile.ReleaseMutex();
                }
            }
            return MigratedFolderList;
        }

        /// <summary>
        /// Reads the summary of the session named in the job history file's TotalMigration element.
        /// It holds the history lock and then the summary lock itself instead of calling
        /// ReadMigrationDeatil.
        /// </summary>
        public List<CMigratingFolderDetail> ReadRunningMigrationDetails(string strProjectGuid, string strJobGuid)
        {

            string strLastSessiondId = string.Empty;
            // Each lock has its own flag so the finally block releases only the locks that were
            // really taken.
            bool blnLockTakenForJobHistory = false;
            bool blnLockTakenForMigratedSummary = false;
            List<CMigratingFolderDetail> MigratedFolderList = new List<CMigratingFolderDetail>();
            try
            {
                if (Mutex.TryOpenExisting("MutexForJobHistoryFile_" + strJobGuid, out m_MutexForfolderMigrationSummaryFile))
                {
                    m_MutexForJobHistoryFile = Mutex.OpenExisting("MutexForJobHistoryFile_" + strJobGuid);
                }
                else
                {
                    m_MutexForJobHistoryFile = new Mutex(false, "MutexForJobHistoryFile_" + strJobGuid);
                }
                // Both mutexes are opened or created before either is waited on.
                if (Mutex.TryOpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid, out m_MutexForfolderMigrationSummaryFile))
                {
                    m_MutexForfolderMigrationSummaryFile = Mutex.OpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                else
                {
                    m_MutexForfolderMigrationSummaryFile = new Mutex(false, "MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }

                string JobHistoryPath = CPathHandle.GetJobHistoryPath(strProjectGuid, strJobGuid);

                // The history lock is taken first and the summary lock second, the same order
                // ReadLastMigrationSummaryDetails follows.
                blnLockTakenForJobHistory = CCommonClass.CMutexWait.WaitOne(m_MutexForJobHistoryFile);

                if (blnLockTakenForJobHistory)
                {
                    if (File.Exists(JobHistoryPath))
                    {
                        // The TotalMigration text is used as is, without conversion to a number. A
                        // value "03" therefore gives the path for "03", while
                        // ReadLastMigrationSummaryDetails would pass "3".
                        strLastSessiondId = XDocument.Load(JobHistoryPath).Root.Element("TotalMigration").Value;
                        string MigratedSummaryPath = "";

                        MigratedSummaryPath = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, strLastSessiondId);

                        // Waited on only after the history lock is held, so both locks are held
                        // while the file is read.
                        blnLockTakenForMigratedSummary = CCommonClass.CMutexWait.WaitOne(m_MutexForfolderMigrationSummaryFile);
                        if (blnLockTakenForMigratedSummary)
                        {
                            if (File.Exists(MigratedSummaryPath))
                            {
                                using (FileStream fs = new FileStream(MigratedSummaryPath, FileMode.Open, FileAccess.Read))
                                {
                                    XDocument FolderMigrationSummary = XDocument.Load(fs);
                                    // Unlike ReadMigrationDeatil there is no per-entry catch: an
                                    // entry missing a child element ends the loop, and only
                                    // entries before it are returned.
                                    foreach (var folder in FolderMigrationSummary.Root.Element("SourceFolderList").Elements().ToList())
                                    {
                                        CMigratingFolderDetail currentfolder = new CMigratingFolderDetail
                                        {
                                            SourceFolder = folder.Element("SourceFolder").Value,
                                            destinationFolder = folder.Element("DestinationFolder").Value,
                                            destinationUser = folder.Element("DestinationUser").Value,
                                            TotalItems = folder.Element("TotalFilesCount").Value,
                                            ProcessedItems = folder.Element("ProcessedFileCount").Value,
                                            FilteredItems = folder.Element("FilteredFileCount").Value,
                                            StartDateTime = folder.Element("StartDateTime").Value,
                                            EndDateTime = folder.Element("EndDateTime").Value,
                                            status = folder.Element("Status").Value,
                                            Remark = folder.Element("Remark").Value
                                        };
                                        // The list is filled as the loop runs, so on a failure the
                                        // entries already added are still returned by the catch
                                        // path.
                                        MigratedFolderList.Add(currentfolder);
                                    }
                                }
                            }
                        }

                    }



                }

            }
            catch (Exception ex)
            {
                // exc keeps the outermost exception so the stack trace added below is the one the
                // call first failed with.
                string strBuildErrorString = ex.Message;
                Exception exc = ex;
                while (ex.InnerException != null)
                {
                    strBuildErrorString += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strBuildErrorString += "StackTrace" + exc.StackTrace;
            }
            finally
            {
                // The history lock is released before the summary lock; each is released only if
                // its own wait succeeded.
                if (blnLockTakenForJobHistory)
                {
                    m_MutexForJobHistoryFile.ReleaseMutex();
                }
                if (blnLockTakenForMigratedSummary)
                {
                    m_MutexForfolderMigrationSummaryFile.ReleaseMutex();
                }

            }
            return MigratedFolderList;
        }

        /// <summary>
        /// Looks for the session's entry whose SourceFolder matches SourceFolderName, ignoring
        /// case, and copies its three counts into the ref parameters. Returns true when such an
        /// entry was found. A count left empty in the file leaves its ref value unchanged, so
        /// callers should set defaults first.
        /// </summary>
        public bool CheckSourceFolderExist(string strProjectGuid, string strJobGuid, string sessionId,
            string SourceFolderName, ref int proceesedItems, ref int FilteredItems, ref int TotalItmes)
        {
            bool returnstatus = false;
            bool blnLockTaken = false;
            // A local handle, so this method neither reads nor overwrites the class's mutex
            // fields.
            Mutex              m_Mutexlock = null;

            try
            {
                // Same name as the other summary methods use, so this check waits for any write or
                // update on the same job.
                if (Mutex.TryOpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid, out m_Mutexlock))
                {
                    m_Mutexlock = Mutex.OpenExisting("MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                else
                {
                    m_Mutexlock = new Mutex(false, "MutexForfolderMigrationSummaryFile_" + strJobGuid);
                }
                blnLockTaken = CCommonClass.CMutexWait.WaitOne(m_Mutexlock);

                // sessionId is already a string here, so its text goes into the path unchanged.
                string strMigratedSummaryPath = CPathHandle.GetMigratedSummaryPath(strProjectGuid, strJobGuid, sessionId.ToString());

                if (File.Exists(strMigratedSummaryPath))
                {
                    using (FileStream fs = new FileStream(strMigratedSummaryPath, FileMode.Open, FileAccess.Read))
                    {
                        XDocument FolderMigrationSummary = XDocument.Load(fs);
                        // Entries are checked in file order and the first match wins.
                        foreach (var folder in FolderMigrationSummary.Root.Element("SourceFolderList").Elements().ToList())
                        {
                            try
                            {
                                // A null SourceFolderName throws NullReferenceException here; the
                                // catch below moves on, so every entry fails the same way and
                                // false is returned.
                                if (folder.Element("SourceFolder").Value.ToLower() == SourceFolderName.ToLower())
                                {
                                    string totalFilesCount = folder.Element("TotalFilesCount").Value?.ToString();
                                    string FilterdFileCount = folder.Element("FilteredFileCount").Value?.ToString();
                                    string ProcessedFileCount = folder.Element("ProcessedFileCount").Value?.ToString();
                                    // With TotalFilesCount "120", FilteredFileCount "" and
                                    // ProcessedFileCount "80", TotalItmes becomes 120,
                                    // FilteredItems keeps its incoming value and proceesedItems
                                    // becomes 80.
                                    if (!string.IsNullOrEmpty(totalFilesCount))
                                    {
                                        TotalItmes = Convert.ToInt32(totalFilesCount);
                                    }
                                    if (!string.IsNullOrEmpty(FilterdFileCount))
                                    {
                                        FilteredItems = Convert.ToInt32(FilterdFileCount);
                                    }
                                    if (!string.IsNullOrEmpty(ProcessedFileCount))
                                    {
                                        proceesedItems = Convert.ToInt32(ProcessedFileCount);
                                    }
                                    // Reached only after all three counts parsed. If a later count
                                    // fails to parse, an earlier ref value may already be updated
                                    // while the search goes on to the next entries.
                                    returnstatus = true;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A malformed entry is skipped and the search continues, so a
                                // later entry with the same folder can still match.
                                String strBuildErrorString = ex.Message;
                                while (ex.InnerException != null)
                                {
                                    ex = ex.InnerException;
                                    strBuildErrorString += ex.Message;
                                }
                            }

                        }
                    }

                }
            }
            catch (Exception exp)
            {

                // Only the top-level message is taken; the method still returns false unless a
                // match was already found.
                string strBuildErrorString = exp.Message;

            }

            finally
            {
                // The local handle is released only when the wait succeeded.
                if (blnLockTaken)
                {
                    m_Mutexlock.ReleaseMutex();
                }

            }
            // True only when an entry matched and all three of its counts were read without error.
            return returnstatus;
        }

    }
}
