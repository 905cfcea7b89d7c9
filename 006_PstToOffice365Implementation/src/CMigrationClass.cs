/*
 * Migrates selected folders of one or more PST files into Office 365 mailboxes: mail and contacts
 * go through the Graph helper classes, and calendar items and tasks go through the PstO365 helper.
 * startMigration reads a job file and starts one worker task per PST under a semaphore. Each
 * worker loads the PST with Aspose.Email, migrates the standard folders first and then the
 * remaining selected folders, choosing the mail, contact, calendar or task routine by container
 * class. Progress goes to per-PST summary records and to a temporary per-folder progress record
 * that is deleted once the folder finishes. Two 2-second timers poll the job's stored state and
 * either set the shared pause flag or cancel the shared token, which every worker checks between
 * folders and between items.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using CCommonClass;
using GraphHandler;
using GraphTokenGenrator;
using ReadWriteXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PstToOffice365Implementation
{
    /// <summary>
    /// One instance serves one job run: the pause flag, cancellation source, timers and license
    /// validator are instance fields shared by every PST worker it starts. Nothing in this class
    /// replaces the cancellation source once it is cancelled, so a later startMigration call on the
    /// same instance queues no PST.
    /// </summary>
    public class CMigrationClass
    {
        /// <summary>
        /// Written only by Tracker on a timer thread and read by the workers in JobPaused. volatile
        /// lets the worker wait loops see the change without a lock.
        /// </summary>
        volatile bool m_bIsPaused = false;
        /// <summary>
        /// Cancelled by KillJob when the stored job state becomes IsKilled. Workers poll
        /// IsCancellationRequested between steps rather than passing the token into the calls they
        /// make, so a request already in flight finishes before the worker notices.
        /// </summary>
        volatile CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Held in a field so the timer stays referenced for as long as the instance lives; a
        /// System.Threading.Timer with no live reference can be garbage-collected and stop firing.
        /// </summary>
        System.Threading.Timer m_timerToTrackPauseAndResume = null;
        /// <summary>
        /// Kept in a field for the same lifetime reason; its callback runs KillJob every 2 seconds.
        /// </summary>
        System.Threading.Timer m_timerToKillProcess = null;
        /// <summary>
        /// Set from the startMigration argument and consulted once per item in the create loops,
        /// where CheckForDemo returning true turns on the 50-item per-folder cap.
        /// </summary>
        ILicenseValidator m_licenseValidator = null;

        /// <summary>
        /// Blocks the caller until every queued PST worker has ended. Error is set only when an
        /// exception escapes the outer try, for example from the license or job-file steps.
        /// Failures inside a PST go to the summary files and leave Error untouched. If the job
        /// lists no PST, no timer starts and no summary is written.
        /// </summary>
        public void startMigration(string jobFilePath, ref string Error, string m_strProjectId, string m_strJobId, string m_strSessionId, ILicenseValidator licenseValidator)
        {
            try
            {
                m_licenseValidator = licenseValidator;
                List<Task> list = new List<Task>();
                // Runs before any PST is opened, so a license failure stops the job before work
                // starts and surfaces through Error.
                CAsposeLicenseHandler.ValidateLicense();
                CjobInfoWriter cjobInfoWriter = new CjobInfoWriter(null);
                CJobInfoDetail objCJobInfoDetailToRead = new CJobInfoDetail();

                // Fills the detail object from the job JSON at jobFilePath. The null check below
                // guards against the reader setting the ref argument to null.
                cjobInfoWriter.ReadJobJson(ref objCJobInfoDetailToRead, jobFilePath);
                if (objCJobInfoDetailToRead != null)
                {
                    if (objCJobInfoDetailToRead.SelectedPstInfo.Count > 0)
                    {
                        // Lower-case container classes a folder must match to be migrated. The
                        // empty string admits folders with no class, which MigrateData treats as
                        // mail. MigrateDefaultFolder keeps its own copy of the same list, so a
                        // change here must be made there too.
                        List<string> FolderTypeList = new List<string> { "ipf.note", "ipf.imap", "ipf.task", "ipf.contact", "ipf.appointment", "ipf.contact.moc.quickcontacts", "ipf.post", "ipm.note.groupmailbox.welcomeemail", "" };

                        // Both timers fire at once and then every 2 seconds, so pause and kill
                        // requests are noticed within about that interval for the whole run.
                        CreateTimer(m_strProjectId, m_strJobId, m_strSessionId);
                        CreateTimerTOKillProcess(m_strProjectId, m_strJobId, m_strSessionId);

                        int iInitialThreadCount = 0;
                        int iMaxThreadCount = 0;
                        // Limits concurrency. With one PST the semaphore is (1,1). With N > 1 it
                        // is (2,N), and since the loop waits once per PST and each worker releases
                        // once in its finally, at most two workers run together. For 5 PSTs, PSTs
                        // 1 and 2 start, and the loop blocks on WaitOne for PST 3 until one of
                        // them releases.
                        if (objCJobInfoDetailToRead.SelectedPstInfo.Count == 1)
                        {
                            iInitialThreadCount = 1;
                            iMaxThreadCount = 1;
                        }
                        else
                        {
                            iInitialThreadCount = 2;
                            iMaxThreadCount = objCJobInfoDetailToRead.SelectedPstInfo.Count;
                        }
                        Semaphore SemaphoreForPSTControl = new Semaphore(iInitialThreadCount, iMaxThreadCount);
                        foreach (CMapping Pst in objCJobInfoDetailToRead.SelectedPstInfo)
                        {
                            try
                            {
                                // Per-PST log file name: the PST file name without extension, an
                                // underscore and the destination mail id. For example, archive.pst
                                // going to mail id X gives archive_X.txt.
                                string strLogFileName = Path.GetFileNameWithoutExtension(Pst.SourceDetail.SourcePath) + "_" + Pst.DestinationDetail.MailId + ".txt";
                                var migrationLogsObj = new CCommonClass.CMigrationLogs(m_strProjectId, m_strJobId, m_strSessionId, strLogFileName);
                                // After KillJob cancels, the remaining PSTs are not queued. The
                                // check runs before WaitOne, so a PST already waiting for a slot
                                // is still started, and its worker then stops at its own checks.
                                if (!m_cancellationTokenSource.IsCancellationRequested)
                                {
                                    // Takes a slot before starting the task. The worker returns it
                                    // in its finally, so the loop parks here whenever two workers
                                    // are busy.
                                    SemaphoreForPSTControl.WaitOne();
                                    // Each task captures its own Pst and log object, because
                                    // foreach variables are fresh per iteration in C# 5 and later.
                                    // The filter, folder-type list and semaphore are shared by all
                                    // tasks.
                                    list.Add(Task.Run(() => EnumeratePstAndMigrate(Pst, objCJobInfoDetailToRead.Selectedfilter, m_strProjectId, m_strJobId, m_strSessionId, FolderTypeList, SemaphoreForPSTControl, migrationLogsObj)));
                                }
                            }
                            catch (Exception ex)
                            {
                                string strMsg = ex.Message;
                            }
                        }
                        // Worker exceptions are caught inside EnumeratePstAndMigrate, so this Wait
                        // normally returns once the last worker ends.
                        var taskResult = Task.WhenAll(list);
                        taskResult.Wait();

                        // Job-level record, written with a null PST path and status Completed
                        // after all workers end, including when the job was cancelled.
                        updateMigrationSummary(null, m_strProjectId, m_strJobId, m_strSessionId, string.Empty, "Completed", string.Empty, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                // Only exceptions from the outer steps reach the caller, and only as message text.
                Error = ex.Message;
            }
        }
        /// <summary>
        /// Worker for one PST, run on a thread-pool task. Credentials and the destination user are
        /// resolved before the PST is opened. Default folders are migrated before the
        /// selected-folder loop because MigrateDefaultFolder removes the folders it handles from
        /// Pst.SourceDetail.Folders and sets FolderDefaultName on their subfolders; changing that
        /// list inside the foreach below would invalidate the enumerator. Each failure branch
        /// writes a Failed PST status with the error text.
        /// </summary>
        private void EnumeratePstAndMigrate(CMapping Pst,
                                            CFilters selectedfilter, string m_strProjectId, string m_strJobId, string m_strSessionId, List<string> folderTypeList, Semaphore SemaphoreForPSTControl, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            // Created outside the try so the finally can dispose it; LoadFile replaces it through
            // its ref parameter.
            PersonalStorage personalStorageinfo = new PersonalStorage();
            try
            {
                string strErrMsg = string.Empty;
                string EndDateTime = string.Empty;
                // Adds this PST's summary row with status Running before any check, so even a
                // credential failure has a row to update.
                WriteMigrationSummary(m_strProjectId, m_strJobId, m_strSessionId, Pst);

                // Pause point: blocks here while the job is paused. Cancellation is not checked
                // until the folder loop.
                JobPaused(m_strProjectId, m_strJobId, m_strSessionId, 0, null, null, null, Pst.SourceDetail.SourcePath);

                // Validates the app credentials and stores a fresh Graph access token on
                // CredtionalInfo. Every later call for this PST reads the token from that same
                // object.
                if(validateAndCreateConnection(Pst.DestinationDetail.CredtionalInfo, ref strErrMsg))
                {
                    GraphHandler.CUser user = new CUser();
                    GraphHandler.CUserProperty userProperty = new GraphHandler.CUserProperty();
                    bool userAvailable = false;

                    // Looks the user up by lower-cased MailId. userAvailable reports success, and
                    // strErrMsg holds the reason otherwise.
                    userProperty = user.GetUserDetail(Pst.DestinationDetail.MailId.ToLower(), Pst.DestinationDetail.CredtionalInfo.AccessToken, ref userAvailable, ref strErrMsg);
                    if (userAvailable)
                    {
                        // The Graph user id stored here is what contact folders, contact creation,
                        // mail creation and default mail folders later use to address the mailbox.
                        Pst.DestinationDetail.Id = userProperty.id;
                        Pst.DestinationDetail.Type = "User";
                        CEnumeratingPst objEnumeratingPst = new CEnumeratingPst();
                        string strError = string.Empty;
                        // LoadFile reports problems through strError. Either an error text or a
                        // null storage sends the PST to the Failed branch.
                        objEnumeratingPst.LoadFile(Pst.SourceDetail.SourcePath, ref personalStorageinfo, ref strError);
                        if (string.IsNullOrEmpty(strError) && personalStorageinfo != null)
                        {
                            migrationLogsObj.WriteMigrationLogs("Start Pst Migration:"+Pst.SourceDetail.SourcePath);

                            JobPaused(m_strProjectId, m_strJobId, m_strSessionId, 0, null, null, null, Pst.SourceDetail.SourcePath);
                            // Handles the standard folders and removes them from the selection, so
                            // the loop below sees only the remaining selected folders.
                            MigrateDefaultFolder(Pst, selectedfilter, personalStorageinfo, m_strProjectId, m_strJobId, m_strSessionId, migrationLogsObj);
                            // Folders are processed one at a time. An exception in one folder is
                            // caught by the catch inside the loop, and the loop moves on.
                            foreach (var foldersObj in Pst.SourceDetail.Folders)
                            {
                                try
                                {
                                    JobPaused(m_strProjectId, m_strJobId, m_strSessionId, 0, null, null, null, Pst.SourceDetail.SourcePath);
                                    // After cancellation, each remaining iteration rewrites the
                                    // Cancelled remark instead of migrating, so the loop still
                                    // runs to the end of the list.
                                    if (!m_cancellationTokenSource.IsCancellationRequested)
                                    {
                                        FolderInfo folderInfo = new FolderInfo();
                                        strErrMsg = string.Empty;

                                        // Resolves the folder by entry id inside the opened PST. A
                                        // non-empty error text means the folder could not be
                                        // loaded.
                                        objEnumeratingPst.getFolderInfo(personalStorageinfo, foldersObj.EntryId, ref folderInfo, ref strErrMsg);

                                        if (string.IsNullOrEmpty(strErrMsg))
                                        {
                                            // Renews the token, if expired, before the folder's
                                            // Graph calls.
                                            CheckTokenExpireElseRenew(Pst.DestinationDetail.CredtionalInfo);
                                            // Case-insensitive match against the allowed classes.
                                            // A folder whose class is not listed is skipped
                                            // without any summary entry. A null ContainerClass
                                            // would throw here and be caught below, which also
                                            // skips the folder.
                                            string strType = folderInfo.ContainerClass.ToLower();
                                            if (folderTypeList.Exists(x => x.ToLower() == strType))
                                            {
                                                MessageInfoCollection messageInfos = new MessageInfoCollection();
                                                // The message entries are listed once; the same
                                                // collection supplies the total count for the
                                                // summary and drives the migration loop.
                                                objEnumeratingPst.ListfolderMessages(ref messageInfos, folderInfo);
                                                migrationLogsObj.WriteMigrationLogs("Going for folder: "+foldersObj.FolderName+ "Type of Folder: "+ strType + "Total Items Count: " +messageInfos.Count);
                                                MigrateData(messageInfos, selectedfilter, folderInfo, foldersObj, ref strErrMsg, personalStorageinfo, Pst, m_strProjectId, m_strJobId, m_strSessionId, migrationLogsObj);
                                            }
                                        }
                                        else
                                        {
                                            // A load failure is recorded as a remark while both
                                            // statuses stay Running, so the PST goes on to its
                                            // other folders.
                                            strErrMsg = "Error in loading Folder.\r\n" + strErrMsg;
                                            EndDateTime = string.Empty;
                                            updateMigrationSummary(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strErrMsg, "Running", "Running", EndDateTime);
                                        }
                                    }
                                    else
                                    {
                                        EndDateTime = DateTime.Now.ToString();
                                        updateMigrationSummary(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, "", "Completed", "Cancelled by User.", EndDateTime);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string strMsg = ex.Message;
                                }
                            }
                            // Reached after the loop whether or not it was cancelled, so a PST
                            // that loaded always ends with PST status Completed and an end time.
                            EndDateTime = DateTime.Now.ToString();
                            updateMigrationSummary(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, "", "Running", "Completed", EndDateTime);
                        }
                        else
                        {
                            EndDateTime = DateTime.Now.ToString();
                            // The PST could not be opened; its loader error becomes the remark.
                            updateMigrationSummary(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, "Running", "Failed", EndDateTime);
                        }
                    }
                    else
                    {
                        EndDateTime = DateTime.Now.ToString();
                        // The destination user was not found; strErrMsg carries the lookup's
                        // reason.
                        updateMigrationSummary(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strErrMsg, "Running", "Failed", EndDateTime);
                    }
                }
                else
                {
                    EndDateTime = DateTime.Now.ToString();
                    // Credential validation or token creation failed; the validator's or token
                    // call's text is the remark.
                    updateMigrationSummary(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strErrMsg, "Running", "Failed", EndDateTime);
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
            finally
            {
                // Disposes the PST even on failure. The semaphore release must stay in this
                // finally, or startMigration would wait forever for a slot that never comes back.
                personalStorageinfo?.Dispose();
                SemaphoreForPSTControl.Release();
            }
        }
        #region get Mails
        /// <summary>
        /// Routes a folder to the item routine for its container class, but only when the matching
        /// ItemFilter flag is on. Before that routine runs, it creates the folder's permanent
        /// summary detail and its temporary progress record, both carrying the total item count.
        /// The routine later updates the first and deletes the second. With the flag off, neither
        /// record is written and the folder leaves no trace in the summaries.
        /// </summary>
        private void MigrateData(MessageInfoCollection messageInfos, CFilters selectedfilter, FolderInfo folderInfo, CfolderDetails folder, ref string strErrorMessage, PersonalStorage personalStorageinfo, CMapping pst, string m_strProjectId, string m_strJobId, string m_strSessionId, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            try
            {
                string strType = folderInfo.ContainerClass;
                // Mail branch: ipf.note, ipf.imap, ipf.post, the group welcome-mail class and the
                // empty class. The case-sensitive Contains also admits any class whose unlowered
                // text contains ipf.note.
                if (strType.ToLower() == "ipf.note" || strType.ToLower() == "" || strType.ToLower() == "ipf.imap" || strType.Contains("ipf.note") || strType.ToLower() == "ipf.post" || strType.ToLower() == "ipm.note.groupmailbox.welcomeemail")
                {
                    if (selectedfilter.ItemFilter.Email)
                    {
                        WriteMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        WriteTempMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        MigrateMails(messageInfos, selectedfilter, folderInfo, personalStorageinfo, pst, m_strProjectId, m_strJobId, m_strSessionId, folder, ref strErrorMessage, migrationLogsObj);
                    }
                }              
                else if (strType.ToLower() == "ipf.task")
                {
                    if (selectedfilter.ItemFilter.Task)
                    {
                        WriteMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        WriteTempMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        MigrateTasks(messageInfos, selectedfilter, folderInfo, personalStorageinfo, pst, m_strProjectId, m_strJobId, m_strSessionId, folder, ref strErrorMessage, migrationLogsObj);
                    }
                }
                
                else if (strType.ToLower() == "ipf.appointment")
                {
                    if (selectedfilter.ItemFilter.Calendar)
                    {
                        WriteMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        WriteTempMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        MigrateCalendar(messageInfos, selectedfilter, folderInfo, personalStorageinfo, pst, m_strProjectId, m_strJobId, m_strSessionId, folder, ref strErrorMessage, migrationLogsObj);
                    }
                }
                else if (strType.ToLower() == "ipf.contact" || strType.ToLower() == "ipf.contact.moc.quickcontacts")
                {
                    if (selectedfilter.ItemFilter.Contact)
                    {
                        WriteMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        WriteTempMigrationSummaryDetail(folder, m_strProjectId, m_strJobId, m_strSessionId, pst, messageInfos.Count.ToString());
                        MigrateContacts(messageInfos, selectedfilter, folderInfo, personalStorageinfo, pst, m_strProjectId, m_strJobId, m_strSessionId, folder, ref strErrorMessage, migrationLogsObj);
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Per-folder mail routine. It short-circuits empty or deleted folders with status Success
        /// and a remark saying why. Otherwise it resolves the destination folder and copies the
        /// items through CreateMessages. Every path ends by writing the folder's final counts and
        /// status and deleting its temporary progress record, keyed by the folder's entry id.
        /// </summary>
        private void MigrateMails(MessageInfoCollection messageInfos, CFilters selectedfilter, FolderInfo folderInfo, PersonalStorage personalStorageinfo, CMapping Pst, string m_strProjectId, string m_strJobId, string m_strSessionId, CfolderDetails folder, ref string strErrorMessage1, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            try
            {
                int iProcessedItems = 0;
                int iFilteredItems = 0;
                String status = String.Empty;
                string Error = string.Empty;
                string folderId = string.Empty;
                string DestinationfolderName = string.Empty;
                // Name of the per-PST detail file that receives the final folder record: PST name,
                // underscore, mail id, .xml. WriteMigrationSummary stores the same name on the PST
                // row.
                string strFileName = Path.GetFileNameWithoutExtension(Pst.SourceDetail.SourcePath) + "_" + Pst.DestinationDetail.MailId + ".xml";
                // An empty folder is skipped only when ExcludeEmptyFolder is set. Otherwise it
                // goes on to folder resolution, and GetFolderStatus reports Success, because 0 + 0
                // equals the count of 0.
                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                    status = "Success";
                    Error = "Exclude Empty folders";
                    migrationLogsObj.WriteMigrationLogs("EXCLUDE EMPTY FOLDER");

                    UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());

                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                    return;
                }
                // The deleted test looks only at the first path segment, so "Deleted Items\Old" is
                // excluded but "Inbox\Deleted Items" is not.
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (CheckIsDeletedFolder(folder.FolderName.ToLower()))
                    {
                        GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                        status = "Success";
                        Error = "Exclude Deleted folders";
                        migrationLogsObj.WriteMigrationLogs("EXCLUDE DELETED FOLDER");

                        UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());

                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                        return;
                    }
                }

                // Returns the destination folder id and display name through ref. An error text or
                // an empty id stops item creation below.
                CreateMessageFolder(folder, Pst.DestinationDetail, ref folderId, ref Error, ref DestinationfolderName, selectedfilter, migrationLogsObj);

                // If the folder cannot be resolved, no item is created. A non-empty folder then
                // ends Failed (0 processed), with Error as the remark.
                if (folderId != string.Empty && Error == string.Empty)
                {
                    CreateMessages(folderId, Pst, messageInfos, ref Error, personalStorageinfo, ref iProcessedItems, m_strProjectId, m_strJobId, m_strSessionId, DestinationfolderName, folder.EntryId, selectedfilter, ref iFilteredItems, migrationLogsObj);
                }             
                // The status comes from processed plus filtered counts against the folder total;
                // the rules are in GetFolderStatus.
                GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);

                UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());
                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Builds the destination path as a list of segments and asks CEmail for the matching mail
        /// folder in the mailbox named by MailId. The id, the resolved folder name and any error
        /// come back through ref. The token is renewed first because GetMailFolderId uses the
        /// access token directly.
        /// </summary>
        private void CreateMessageFolder(CfolderDetails folder, CDestination destinationDetail, ref string FolderId, ref string Error, ref string destinationFolderName, CFilters selectedfilter, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            try
            {
                CheckTokenExpireElseRenew(destinationDetail.CredtionalInfo);
                migrationLogsObj.WriteMigrationLogs("Going for retrieving folderId :"+folder.FolderName);
                List<string> splitedfolders = new List<string>();
                // When set, SeparateFolder is added as the first element, so the folder lands
                // under that extra top-level folder.
                if (!string.IsNullOrEmpty(selectedfilter.SeparateFolder))
                {
                    splitedfolders.Add(selectedfilter.SeparateFolder);
                }
                var splitedfolderswithoute = folder.FolderName.Split('\\').ToList();

                // Appends each source segment. Whenever FolderDefaultName is set (ChangeFolderName
                // sets it for subfolders of a standard folder), element 0 is overwritten with it.
                // For example, with no SeparateFolder, FolderName "Posteingang\Projekte" and
                // FolderDefaultName "Inbox" give ["Inbox", "Projekte"].
                foreach (var folders in splitedfolderswithoute)
                {
                    splitedfolders.Add(folders);
                    if (!string.IsNullOrEmpty(folder.FolderDefaultName))
                    {
                        splitedfolders[0] = folder.FolderDefaultName;
                    }
                }
                CEmail email = new CEmail();
                FolderId = email.GetMailFolderId(splitedfolders, destinationDetail.CredtionalInfo.AccessToken,
                                             destinationDetail.MailId, ref destinationFolderName, ref Error);

                // Logs the outcome only; the caller decides from FolderId and Error whether to
                // create items.
                if (!string.IsNullOrEmpty(Error))
                {
                    migrationLogsObj.WriteMigrationLogs("Error occur while retrieving folder ID:" + folder.FolderName + "\r\n" + Error);
                }
                else
                {
                    migrationLogsObj.WriteMigrationLogs("folder Id Retrieved:" + destinationFolderName);
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }

        /// <summary>
        /// Copies the mail items of one folder into the destination folder id; used by both
        /// MigrateMails and MigrateDefaultFolderMail. iProcessedItems and filteredItems are ref
        /// counters owned by the caller and only ever increased here. error gains one line per
        /// failed item, and the caller turns the counts into the folder status. Per item the order
        /// is: trial cap, pause point, cancellation check, token renewal, extraction, date filter,
        /// then creation with or without the incremental database.
        /// </summary>
        private void CreateMessages(string strFolderId, CMapping PstDetail, MessageInfoCollection messageInfos, ref string error, PersonalStorage personalStorageinfo, ref int iProcessedItems, string m_strProjectId, string m_strJobId, string m_strSessionId, string destinationFolderName, string folderEntryId, CFilters selectedfilter, ref int filteredItems, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            CReadWriteMigCentralDb migCentralDb = null;
            try
            {
                CEmail email = new CEmail();
                // The trial cap applies per call, that is per folder. successMailFolder counts
                // created items and, with incremental skipping, items already migrated.
                int maximumMail = 50;
                int successMailFolder = 0;
                string controlMessage = "";
                bool openDb = false;
                // The incremental database is keyed by PST id, destination mail id, folder entry
                // id and module. It is created only when SkipIncremental is set, and openDb
                // records whether opening worked.
                if (selectedfilter.SkipIncremental)
                {
                    migCentralDb = new CReadWriteMigCentralDb(PstDetail.SourceDetail.SourcePstId, PstDetail.DestinationDetail.MailId, folderEntryId, CModules.PSTOST_To_OFFICE365);
                    if (migCentralDb.OpenDb())
                    {
                        openDb = true;
                    }
                    // Runs even when OpenDb failed. Its result is not consulted here; openDb alone
                    // chooses the path below.
                    CreateTable(migCentralDb);
                }
                migrationLogsObj.WriteMigrationLogs("start migrating mails: \r\n + Total mail Count: "+ messageInfos.Count);

                foreach (MessageInfo messageInfo in messageInfos)
                {
                    try
                    {
                        // Checked before each item. With a trial license the loop stops once 50
                        // items have been counted and the rest stay unprocessed: 60 items give 50
                        // processed and status Partially Success.
                        if (m_licenseValidator.CheckForDemo(ref controlMessage))
                        {
                            if (maximumMail== successMailFolder)
                            {
                                // The limit message replaces the accumulated error text rather
                                // than being appended to it.
                                error = "License Limit Exceeded.You have limit of 50 items per folder to migrate in trial version.";
                                break;
                            }
                        }

                        // Blocks while paused, reporting the current processed count against this
                        // folder's temporary record.
                        JobPaused(m_strProjectId, m_strJobId, m_strSessionId, iProcessedItems, folderEntryId, destinationFolderName, error, PstDetail.SourceDetail.SourcePath);
                        if (!m_cancellationTokenSource.IsCancellationRequested)
                        {
                            string strErrMsg = string.Empty;
                            // Renewed per item, since a large folder can outlast one token.
                            CheckTokenExpireElseRenew(PstDetail.DestinationDetail.CredtionalInfo);
                            // Extracts the full message from the PST. An extraction failure is
                            // caught by the per-item catch, and that item counts as neither
                            // processed nor filtered.
                            MapiMessage message = personalStorageinfo.ExtractMessage(messageInfo);
                            migrationLogsObj.WriteMigrationLogs("Migrate message "+ message.InternetMessageId);

                            if (selectedfilter.DateFilter != null)
                            {
                                // Keeps only items whose DeliveryTime lies in the inclusive range
                                // from StartDate to EndDate. An item delivered exactly at EndDate
                                // is kept; one delivered later is counted as filtered. Filtered
                                // items count toward Success in GetFolderStatus but are never
                                // uploaded.
                                if (!(message.DeliveryTime >= selectedfilter.DateFilter.StartDate && message.DeliveryTime <= selectedfilter.DateFilter.EndDate))
                                {
                                    filteredItems= filteredItems + 1;
                                    migrationLogsObj.WriteMigrationLogs("Skip message date filter Applied "+ message.InternetMessageId);

                                    UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, filteredItems.ToString());
                                    continue;
                                }
                            }
                            if (selectedfilter.SkipIncremental)
                            {
                                if (openDb)
                                {
                                    // With incremental skipping and an open database, an
                                    // InternetMessageId already recorded marks the item as
                                    // filtered and counts toward the trial cap without an upload.
                                    // A lookup error returns false, so the item is uploaded again.
                                    if (!CheckMessageMigrated(migCentralDb, message.InternetMessageId))
                                    {
                                        if (email.CreateMail(PstDetail.DestinationDetail.Id, PstDetail.DestinationDetail.CredtionalInfo.AccessToken, strFolderId,
                                                                         message, selectedfilter.UploadingTime, ref strErrMsg))
                                        {
                                            // The id is recorded only after a successful upload,
                                            // so a failed item is attempted again on the next
                                            // incremental run.
                                            InsertMessageID(migCentralDb, message.InternetMessageId);
                                            iProcessedItems = iProcessedItems + 1;
                                            successMailFolder++;
                                            migrationLogsObj.WriteMigrationLogs("(SUCCESS)Migrate message"+ message.InternetMessageId);

                                        }
                                        else
                                        {
                                            error = error + "\r\n" + strErrMsg;
                                            migrationLogsObj.WriteMigrationLogs("(ERROR FAIL)Migrate message"+ message.InternetMessageId +"\r\n" + strErrMsg);
                                        }


                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                    }
                                    else
                                    {
                                        // Already-migrated items add to successMailFolder as well,
                                        // so in a trial run they use up part of the 50-item cap.
                                        filteredItems = filteredItems + 1;
                                        successMailFolder++;
                                        migrationLogsObj.WriteMigrationLogs("Skip message Already Migrated"+ message.InternetMessageId);
                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, filteredItems.ToString());
                                    }
                                }
                                else
                                {
                                    // The database was requested but did not open, so items are
                                    // uploaded without the duplicate check. InsertMessageID still
                                    // runs, and any failure there comes back as false from the
                                    // wrapper.
                                    if (email.CreateMail(PstDetail.DestinationDetail.Id, PstDetail.DestinationDetail.CredtionalInfo.AccessToken, strFolderId,
                                                                 message, selectedfilter.UploadingTime, ref strErrMsg))
                                    {
                                        InsertMessageID(migCentralDb, message.InternetMessageId);
                                        iProcessedItems = iProcessedItems + 1;
                                        successMailFolder++;
                                        migrationLogsObj.WriteMigrationLogs("(SUCCESS)Migrate message"+ message.InternetMessageId);
                                    }
                                    else
                                    {
                                        error = error + "\r\n" + strErrMsg;
                                        migrationLogsObj.WriteMigrationLogs("(ERROR FAIL)Migrate message"+ message.InternetMessageId + "\r\n" + strErrMsg);
                                    }

                                    UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                }
                            }
                            else
                            {
                                // Non-incremental path. CreateMail can return true and still set
                                // strErrMsg; the item then counts as processed and the text is
                                // appended to error as a warning.
                                if (email.CreateMail(PstDetail.DestinationDetail.Id, PstDetail.DestinationDetail.CredtionalInfo.AccessToken, strFolderId,
                                                                 message, selectedfilter.UploadingTime, ref strErrMsg))
                                {
                                    iProcessedItems = iProcessedItems + 1;
                                    successMailFolder++;
                                    migrationLogsObj.WriteMigrationLogs("(SUCCESS)Migrate message" + message.InternetMessageId);
                                    if (!String.IsNullOrEmpty(strErrMsg))
                                    {
                                        error = error + "\r\n" + strErrMsg;
                                        migrationLogsObj.WriteMigrationLogs("(ERROR)Migrate message" + message.InternetMessageId + "\r\n" + strErrMsg);
                                    }
                                }
                                else
                                {
                                    error = error + "\r\n" + strErrMsg;
                                    migrationLogsObj.WriteMigrationLogs("(ERROR FAIL)Migrate message" + message.InternetMessageId + "\r\n" + strErrMsg);
                                }

                                UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                            }
                        }
                        else
                        {

                            // Records the cancellation in the temporary record and stops this
                            // folder. The caller's GetFolderStatus then returns Cancelled by User.
                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Cancelled by User.", iProcessedItems, folderEntryId, destinationFolderName, null);
                            break;
                        }
                    }
                    catch (Exception ex1)
                    {
                        // An exception for one item is logged and the loop continues with the next
                        // item.
                        string strMsg = ex1.Message;
                        migrationLogsObj.WriteMigrationLogs("(ERROR)while iterating Message"+ strMsg);                      
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                migrationLogsObj.WriteMigrationLogs("(ERROR)while iterating Message"+ strMsg);
            }
            finally
            {
                // Closes the incremental database whether the loop ended normally, through break,
                // or through an exception.
                if (migCentralDb != null)
                {
                    migCentralDb.CloseDb();
                }
            }
        }
        #endregion
        #region get Contacts
        /// <summary>
        /// Contact version of MigrateMails, with the same exclusion rules and final bookkeeping. It
        /// resolves the destination contact folder with CreatecontactFolder and copies items with
        /// CreateContacts only when an id came back and no error was reported.
        /// </summary>
        private void MigrateContacts(MessageInfoCollection messageInfos, CFilters selectedfilter, FolderInfo folderInfo, PersonalStorage personalStorageinfo, CMapping Pst, string m_strProjectId, string m_strJobId, string m_strSessionId, CfolderDetails folder, ref string strErrorMessage1, CCommonClass.CMigrationLogs migrationLogsObj)
        {           
            try
            {
                int iProcessedItems = 0;
                int iFilteredItems = 0;
                String status = String.Empty;
                string Error = string.Empty;
                string folderId = string.Empty;
                string DestinationfolderName = string.Empty;
                string strFileName = Path.GetFileNameWithoutExtension(Pst.SourceDetail.SourcePath) + "_" + Pst.DestinationDetail.MailId + ".xml";
                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                    status = "Success";
                    Error = "Exclude Empty folders";
                    migrationLogsObj.WriteMigrationLogs("EXCLUDE EMPTY FOLDER");

                    UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());
                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                    return;
                }
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (CheckIsDeletedFolder(folder.FolderName.ToLower()))
                    {
                        GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                        status = "Success";
                        Error = "Exclude Deleted folders";
                        migrationLogsObj.WriteMigrationLogs("EXCLUDE DELETED FOLDER");

                        UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());
                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                        return;
                    }
                }
                CreatecontactFolder(folder, Pst.DestinationDetail, ref folderId, ref Error, ref DestinationfolderName, migrationLogsObj);

                if (folderId != string.Empty && string.IsNullOrEmpty(Error))
                {
                    CreateContacts(folderId, Pst, messageInfos, ref Error, personalStorageinfo, ref iProcessedItems, m_strProjectId, m_strJobId, m_strSessionId, DestinationfolderName, folder.EntryId, selectedfilter, ref iFilteredItems, migrationLogsObj);
                }
                GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());

                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);

            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Copies the contact items of one folder to a destination contact folder, using the same
        /// per-item order, counters, trial cap and incremental database as CreateMessages. Only
        /// items whose message class is IPM.Contact in any case are created. Any other class
        /// appends a line to error and counts as neither processed nor filtered, which lowers the
        /// folder status.
        /// </summary>
        private void CreateContacts(string strContactFolderId, CMapping PstDetail, MessageInfoCollection messageInfos, ref string error, PersonalStorage personalStorageinfo, ref int iProcessedItems, string m_strProjectId, string m_strJobId, string m_strSessionId, string destinationFolderName, string folderEntryId, CFilters selectedfilter, ref int iFilteredItems, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            CReadWriteMigCentralDb migCentralDb = null;
            try
            {
                int maximumMail = 50;
                int currentMail = 0;
                string controlMessage = string.Empty;
                bool openDb = false;
                if (selectedfilter.SkipIncremental)
                {
                    migCentralDb = new CReadWriteMigCentralDb(PstDetail.SourceDetail.SourcePstId, PstDetail.DestinationDetail.MailId, folderEntryId, CModules.PSTOST_To_OFFICE365);
                    if (migCentralDb.OpenDb())
                    {
                        openDb = true;
                    }
                    CreateTable(migCentralDb);
                }
                migrationLogsObj.WriteMigrationLogs("Start Migrating Contacts: Total Count: " + messageInfos.Count);

                foreach (MessageInfo messageInfo in messageInfos)
                {
                    try
                    {
                        if (m_licenseValidator.CheckForDemo(ref controlMessage))
                        {
                            if (maximumMail == currentMail)
                            {
                                error = "License Limit Exceeded.You have limit of 50 items per folder to migrate in trial version.";
                                break;
                            }
                        }

                        JobPaused(m_strProjectId, m_strJobId, m_strSessionId, iProcessedItems, folderEntryId, destinationFolderName, error, PstDetail.SourceDetail.SourcePath);
                        if (!m_cancellationTokenSource.IsCancellationRequested)
                        {
                            string strErrMsg = string.Empty;
                            CheckTokenExpireElseRenew(PstDetail.DestinationDetail.CredtionalInfo);
                            MapiMessage message = personalStorageinfo.ExtractMessage(messageInfo);
                            migrationLogsObj.WriteMigrationLogs("Migrate Contacts:"+ message.InternetMessageId);

                            // Exact match after lower-casing, so a class with any suffix after
                            // IPM.Contact is reported as a different type.
                            if (message.MessageClass.ToLower() == "ipm.contact")
                            {
                                // The cast depends on the class check above. A different runtime
                                // type would throw InvalidCastException, which the per-item catch
                                // logs before moving on.
                                MapiContact mapiContact = (MapiContact)message.ToMapiMessageItem();
                                CContact contctCreation = new CContact();

                                // Same inclusive DeliveryTime range as for mail; it is checked
                                // only after the class check, so items of another class are never
                                // counted as filtered.
                                if (selectedfilter.DateFilter != null)
                                {
                                    if (!(message.DeliveryTime >= selectedfilter.DateFilter.StartDate && message.DeliveryTime <= selectedfilter.DateFilter.EndDate))
                                    {
                                        iFilteredItems= iFilteredItems+1;
                                        migrationLogsObj.WriteMigrationLogs("Skip Contacts date filter:"+ message.InternetMessageId);
                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, iFilteredItems.ToString());
                                        continue;
                                    }
                                }
                                if (selectedfilter.SkipIncremental)
                                {
                                    if (openDb)
                                    {
                                        
                                        // An empty InternetMessageId skips the lookup and is
                                        // always uploaded, because there is no key to look up; the
                                        // empty id is still passed to InsertMessageID after a
                                        // successful upload.
                                        if (string.IsNullOrEmpty(message.InternetMessageId) || !CheckMessageMigrated(migCentralDb,message.InternetMessageId))
                                        {
                                            if (contctCreation.CreateContact(PstDetail.DestinationDetail.Id,
                                                                        PstDetail.DestinationDetail.CredtionalInfo.AccessToken,
                                                                        strContactFolderId, mapiContact, selectedfilter.UploadingTime, ref strErrMsg))
                                            {
                                                iProcessedItems = iProcessedItems + 1;
                                                currentMail++;
                                                InsertMessageID(migCentralDb, message.InternetMessageId);
                                                migrationLogsObj.WriteMigrationLogs("(SUCCESS)Migrate Contacts" + message.InternetMessageId);
                                            }
                                            else
                                            {
                                                error = error + "\r\n" + strErrMsg;
                                                migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate ContactsError:"+ strErrMsg);
                                            }
                                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                        }
                                        else
                                        {
                                            // A skipped duplicate counts toward the trial cap
                                            // through currentMail, as in CreateMessages.
                                            iFilteredItems = iFilteredItems + 1;
                                            currentMail++;
                                            migrationLogsObj.WriteMigrationLogs("(SKIP)Already migrated contact" + message.InternetMessageId);
                                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, iFilteredItems.ToString());
                                        }
                                    }
                                    else
                                    {
                                        if (contctCreation.CreateContact(PstDetail.DestinationDetail.Id,
                                                                        PstDetail.DestinationDetail.CredtionalInfo.AccessToken,
                                                                        strContactFolderId, mapiContact, selectedfilter.UploadingTime, ref strErrMsg))
                                        {
                                            iProcessedItems = iProcessedItems + 1;
                                            currentMail++;
                                            InsertMessageID(migCentralDb, message.InternetMessageId);
                                            migrationLogsObj.WriteMigrationLogs("(SUCCESS)Migrate Contacts" + message.InternetMessageId);

                                        }
                                        else
                                        {
                                            error = error + "\r\n" + strErrMsg;
                                            migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate ContactsError:"+ strErrMsg);
                                        }
                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                    }
                                }
                                else
                                {
                                    if (contctCreation.CreateContact(PstDetail.DestinationDetail.Id,
                                                                    PstDetail.DestinationDetail.CredtionalInfo.AccessToken,
                                                                    strContactFolderId, mapiContact, selectedfilter.UploadingTime, ref strErrMsg))
                                    {
                                        iProcessedItems = iProcessedItems + 1;
                                        currentMail++;
                                        migrationLogsObj.WriteMigrationLogs("(SUCCESS)Migrate Contacts" + message.InternetMessageId);
                                    }
                                    else
                                    {
                                        error = error + "\r\n" + strErrMsg;
                                        migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate ContactsError:"+ strErrMsg);
                                    }
                                    UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                }
                            }
                            else
                            {
                                error = error + "\r\nType of Contact is different: " + message.MessageClass;
                                UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                            }
                        }
                        else
                        {
                            migrationLogsObj.WriteMigrationLogs("Cancelled by User.");
                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Cancelled by User.", iProcessedItems, folderEntryId, destinationFolderName, null);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string strMsg = ex.Message;
                        migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate ContactsError:"+ strMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate ContactsError:"+ strMsg);
            }
            finally
            {
                if (migCentralDb != null)
                {
                    migCentralDb.CloseDb();
                }
            }
        }
        /// <summary>
        /// Resolves the destination contact folder for a source path in the user given by
        /// destinationDetail.Id. When FolderDefaultName is set, it replaces the first segment:
        /// "Kontakte\Team" with default "Contacts" becomes ["Contacts", "Team"]. SeparateFolder is
        /// not applied to contacts.
        /// </summary>
        private void CreatecontactFolder(CfolderDetails folder, CDestination destinationDetail, ref string strFolderId, ref string error, ref string destinationfolderName, CCommonClass.CMigrationLogs migrationLogsObj)
        {

            try
            {
                // Renewed before the lookup because GetContactFolderId receives the access token
                // directly.
                CheckTokenExpireElseRenew(destinationDetail.CredtionalInfo);
                migrationLogsObj.WriteMigrationLogs("Going for retrieving Contact folder id:"+ folder.FolderName);

                var splitedfolders = folder.FolderName.Split('\\').ToList();

                if (!string.IsNullOrEmpty(folder.FolderDefaultName))
                {
                    splitedfolders[0] = folder.FolderDefaultName;
                }
                CContact contact = new CContact();

                strFolderId = contact.GetContactFolderId(destinationDetail.CredtionalInfo.AccessToken, destinationDetail.Id, splitedfolders, ref destinationfolderName, ref error);

                // Callers treat an empty id as failure; the reason comes back through the error
                // ref parameter.
                if (string.IsNullOrEmpty(strFolderId))
                {
                    migrationLogsObj.WriteMigrationLogs("Error while retrieving Contact folder id:"+ folder.FolderName + "\r\nError" + error);
                }
            }
            catch (Exception ex)
            {
                string strMsg1 = ex.Message;
            }
        }
        #endregion
        #region get calendar
        /// <summary>
        /// Calendar version of MigrateMails: same exclusions and bookkeeping, destination resolved
        /// by CreateCalendar, and items copied by CreateAppointment only when an id was found and
        /// no error was reported.
        /// </summary>
        private void MigrateCalendar(MessageInfoCollection messageInfos, CFilters selectedfilter, FolderInfo folderInfo, PersonalStorage personalStorageinfo, CMapping Pst, string m_strProjectId, string m_strJobId, string m_strSessionId, CfolderDetails folder, ref string strErrorMessage1, CCommonClass.CMigrationLogs migrationLogsObj)
        {

            try
            {
                int iProcessedItems = 0;
                int iFilteredItems = 0;
                String status = String.Empty;
                string Error = string.Empty;
                string folderId = string.Empty;
                string DestinationfolderName = string.Empty;
                string strFileName = Path.GetFileNameWithoutExtension(Pst.SourceDetail.SourcePath) + "_" + Pst.DestinationDetail.MailId + ".xml";
                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                    status = "Success";
                    Error = "Exclude Empty folders";
                    migrationLogsObj.WriteMigrationLogs("EXCLUDE EMPTY FOLDER");

                    UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());
                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                    return;
                }
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (CheckIsDeletedFolder(folder.FolderName.ToLower()))
                    {
                        GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                        status = "Success";
                        Error = "Exclude Deleted folders";
                        migrationLogsObj.WriteMigrationLogs("EXCLUDE DELETED FOLDER");
                        UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());
                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                        return;
                    }
                }
                CreateCalendar(folder, Pst.DestinationDetail, ref folderId, ref Error, ref DestinationfolderName, migrationLogsObj);

                if (!string.IsNullOrEmpty(folderId) && string.IsNullOrEmpty(Error))
                {
                    CreateAppointment(folderId, Pst, messageInfos, ref Error, personalStorageinfo, ref iProcessedItems, m_strProjectId, m_strJobId, m_strSessionId, DestinationfolderName, folder.EntryId, selectedfilter, ref iFilteredItems, migrationLogsObj);
                }
                GetFolderStatus(messageInfos.Count, iProcessedItems, iFilteredItems, ref status, m_cancellationTokenSource);
                UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, Error, status, strFileName, iProcessedItems, folder, DestinationfolderName, iFilteredItems.ToString());

                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);

            }
            catch (Exception ex)
            {
                string strmsg = ex.Message;
            }
        }
        /// <summary>
        /// Resolves the destination calendar for a source path through the PstO365 helper. The
        /// helper is built from client id, secret, tenant and mail id rather than from the Graph
        /// access token, so no token renewal happens here. Unlike the mail and contact resolvers,
        /// this one uses the source segments unchanged and ignores FolderDefaultName.
        /// </summary>
        private void CreateCalendar(CfolderDetails folder, CDestination destinationDetail, ref string strCalendarId, ref string error, ref string destinationFolderName, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            try
            {
                migrationLogsObj.WriteMigrationLogs("Going for retreving Calendar folder Id");

                var splitedfolders = folder.FolderName.Split('\\').ToList();

                Calendars_With_EWS.PstO365 calendar = new Calendars_With_EWS.PstO365(destinationDetail.CredtionalInfo.ClientId, destinationDetail.CredtionalInfo.ClientSecret,
                                                                                                        destinationDetail.CredtionalInfo.TenantId,
                                                                                                        destinationDetail.MailId);

                // true is passed by every calendar resolution in this class, and false by every
                // task resolution.
                strCalendarId = calendar.GetDesFolderUriFromSourceHierarcy(splitedfolders, true, ref destinationFolderName, ref error);

                if (string.IsNullOrEmpty(strCalendarId))
                {
                    migrationLogsObj.WriteMigrationLogs("Failed to retrive Calendar folder id" + folder.FolderName);
                }
            }
            catch (Exception ex)
            {
                string strMsg1 = ex.Message;
            }
        }
        /// <summary>
        /// Copies the appointment items of one folder to the calendar id, using the same order,
        /// counters, trial cap and incremental database as CreateMessages. Each item is uploaded
        /// through MigratePstCalendarsUsingEWS on a single PstO365 instance created for the folder.
        /// Only IPM.Appointment items are created; any other class appends a line to error and is
        /// not counted.
        /// </summary>
        private void CreateAppointment(string strCalendarId, CMapping PstDetail, MessageInfoCollection messageInfos, ref string error, PersonalStorage personalStorageinfo, ref int iProcessedItems, string m_strProjectId, string m_strJobId, string m_strSessionId, string destinationFolderName, string folderEntryId, CFilters selectedfilter, ref int ifilteredItems, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            bool openDb = false;
            CReadWriteMigCentralDb migCentralDb = null;
            try
            {
                int maximumMail = 50;
                int currentMail = 0;
                string controlMessage = String.Empty;
                if (selectedfilter.SkipIncremental)
                {
                    migCentralDb = new CReadWriteMigCentralDb(PstDetail.SourceDetail.SourcePstId, PstDetail.DestinationDetail.MailId, folderEntryId, CModules.PSTOST_To_OFFICE365);
                    if (migCentralDb.OpenDb())
                    {
                        openDb = true;
                    }
                    CreateTable(migCentralDb);
                }
                // One helper instance is reused for every item of the folder.
                Calendars_With_EWS.PstO365 outlookCalendar = new Calendars_With_EWS.PstO365(  PstDetail.DestinationDetail.CredtionalInfo.ClientId, PstDetail.DestinationDetail.CredtionalInfo.ClientSecret,
                                                                                                        PstDetail.DestinationDetail.CredtionalInfo.TenantId,
                                                                                                        PstDetail.DestinationDetail.MailId);
                migrationLogsObj.WriteMigrationLogs("Start migrating Calendar: Total item count" + messageInfos.Count);
                foreach (MessageInfo messageInfo in messageInfos)
                {
                    try
                    {
                        if (m_licenseValidator.CheckForDemo(ref controlMessage))
                        {
                            if (maximumMail == currentMail)
                            {
                                error = "License Limit Exceeded.You have limit of 50 items per folder to migrate in trial version.";
                                break;
                            }
                        }

                        JobPaused(m_strProjectId, m_strJobId, m_strSessionId, iProcessedItems, folderEntryId, destinationFolderName, error, PstDetail.SourceDetail.SourcePath);
                        if (!m_cancellationTokenSource.IsCancellationRequested)
                        {
                            string strErrMsg = string.Empty;
                            CheckTokenExpireElseRenew(PstDetail.DestinationDetail.CredtionalInfo);
                            MapiMessage message = personalStorageinfo.ExtractMessage(messageInfo);
                            migrationLogsObj.WriteMigrationLogs("Migrate Calendar:" + message.InternetMessageId);

                            // Exact class match after lower-casing. Any class that differs from
                            // IPM.Appointment, even by a suffix, is reported as a different type
                            // and not counted.
                            if (message.MessageClass.ToLower() == "ipm.appointment")
                            {
                                if (selectedfilter.DateFilter != null)
                                {
                                    // Inclusive DeliveryTime range, as in CreateMessages.
                                    if (!(message.DeliveryTime >= selectedfilter.DateFilter.StartDate && message.DeliveryTime <= selectedfilter.DateFilter.EndDate))
                                    {
                                        ifilteredItems = ifilteredItems + 1;
                                        migrationLogsObj.WriteMigrationLogs("SKIP  Calendar date filter");
                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, ifilteredItems.ToString());
                                        continue;
                                    }
                                }
                                if (selectedfilter.SkipIncremental)
                                {
                                    if (openDb)
                                    {
                                        
                                        // An empty InternetMessageId bypasses the duplicate lookup
                                        // and is always uploaded, as in CreateContacts.
                                        if (string.IsNullOrEmpty(message.InternetMessageId) || !CheckMessageMigrated(migCentralDb,message.InternetMessageId))
                                        {
                                            if (outlookCalendar.MigratePstCalendarsUsingEWS(message, strCalendarId, ref strErrMsg))
                                            {
                                                iProcessedItems = iProcessedItems + 1;
                                                currentMail++;
                                                InsertMessageID(migCentralDb, message.InternetMessageId);
                                                migrationLogsObj.WriteMigrationLogs("Sucesss Created Calender appointment");
                                            }
                                            else
                                            {
                                                error = error + "\r\n" + strErrMsg;
                                                migrationLogsObj.WriteMigrationLogs("failed to Create" + strErrMsg);
                                            }
                                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                        }
                                        else
                                        {
                                            ifilteredItems = ifilteredItems + 1;
                                            currentMail++;
                                            migrationLogsObj.WriteMigrationLogs("SKIP Already migrated Calendar");
                                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, ifilteredItems.ToString());
                                        }
                                    }
                                    else
                                    {
                                        if (outlookCalendar.MigratePstCalendarsUsingEWS(message, strCalendarId, ref strErrMsg))
                                        {
                                            iProcessedItems = iProcessedItems + 1;
                                            currentMail++;
                                            InsertMessageID(migCentralDb, message.InternetMessageId);
                                            migrationLogsObj.WriteMigrationLogs("Sucesss Created Calender appointment");
                                        }
                                        else
                                        {
                                            error = error + "\r\n" + strErrMsg;
                                            migrationLogsObj.WriteMigrationLogs("failed to Create" + strErrMsg);

                                        }
                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                    }
                                }
                                else
                                {
                                    if (outlookCalendar.MigratePstCalendarsUsingEWS(message, strCalendarId, ref strErrMsg))
                                    {
                                        iProcessedItems = iProcessedItems + 1;
                                        currentMail++;
                                        migrationLogsObj.WriteMigrationLogs("Sucess Created Calender appointment");

                                    }
                                    else
                                    {
                                        error = error + "\r\n" + strErrMsg;
                                        migrationLogsObj.WriteMigrationLogs("failed to Create" + strErrMsg);

                                    }
                                    UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                }
                            }
                            else
                            {
                                error = error + "\r\nType of Calender event is different: " + message.MessageClass;
                                UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);

                            }
                        }
                        else
                        {                           
                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, error, "Cancelled by User.", iProcessedItems, folderEntryId, destinationFolderName, null);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string strmsg1 = ex.Message;
                        migrationLogsObj.WriteMigrationLogs("Error Occured" + strmsg1);

                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                migrationLogsObj.WriteMigrationLogs("Error Occured" + strMsg);

            }
            finally
            {
                if (migCentralDb != null)
                {
                    migCentralDb.CloseDb();
                }
            }
        }
        #endregion
        #region get Tasks
        /// <summary>
        /// Task version of MigrateMails. Here CreateTasks runs whenever a list id came back, even
        /// if the resolver also set error. That text then stays at the front of the folder remark,
        /// because CreateTasks appends to the same variable.
        /// </summary>
        private void MigrateTasks(MessageInfoCollection messageInfos, CFilters selectedfilter, FolderInfo folderInfo, PersonalStorage personalStorageinfo, CMapping Pst, string m_strProjectId, string m_strJobId, string m_strSessionId, CfolderDetails folder, ref string strErrorMessage1, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            try
            {
                int processedItems = 0;
                int filteredItems = 0;
                String status = String.Empty;
                string error = string.Empty;
                string folderId = string.Empty;
                string destinationFolderName = string.Empty;
                string strFileName = Path.GetFileNameWithoutExtension(Pst.SourceDetail.SourcePath) + "_" + Pst.DestinationDetail.MailId + ".xml";
                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, processedItems, filteredItems, ref status, m_cancellationTokenSource);
                    status = "Success";
                    error = "Exclude Empty folders";
                    UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, error, status, strFileName, processedItems, folder, destinationFolderName, filteredItems.ToString());
                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                    return;
                }
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (CheckIsDeletedFolder(folder.FolderName.ToLower()))
                    {
                        GetFolderStatus(messageInfos.Count, processedItems, filteredItems, ref status, m_cancellationTokenSource);
                        status = "Success";
                        error = "Exclude Deleted folders";
                        UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, error, status, strFileName, processedItems, folder, destinationFolderName, filteredItems.ToString());
                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);
                        return;
                    }
                }
                CreateTodoList(folder, Pst.DestinationDetail, ref folderId, ref error, ref destinationFolderName, migrationLogsObj);

                // Only the id is tested, unlike the mail, contact and calendar routines, which
                // also require an empty error.
                if (folderId != string.Empty)
                {
                    CreateTasks(folderId, Pst, messageInfos, ref error, personalStorageinfo, ref processedItems, m_strProjectId, m_strJobId, m_strSessionId, destinationFolderName, folder.EntryId, selectedfilter, ref filteredItems, migrationLogsObj);
                }

                GetFolderStatus(messageInfos.Count, processedItems, filteredItems, ref status, m_cancellationTokenSource);
                UpdateMigrationSummaryDetail(Pst.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, error, status, strFileName, processedItems, folder, destinationFolderName, filteredItems.ToString());

                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, folder.EntryId);

            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Resolves the destination task folder for a source path through PstO365, passing false as
        /// the second argument. As in CreateCalendar, the segments are used unchanged and no token
        /// is renewed.
        /// </summary>
        private void CreateTodoList(CfolderDetails folder, CDestination destinationDetail, ref string strListId, ref string error, ref string destinationFolderName, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            try
            {
                migrationLogsObj.WriteMigrationLogs("Going for retreving Task folder Id");

                var splitedfolders = folder.FolderName.Split('\\').ToList();

                Calendars_With_EWS.PstO365 task = new Calendars_With_EWS.PstO365(destinationDetail.CredtionalInfo.ClientId, destinationDetail.CredtionalInfo.ClientSecret,
                                                                                                       destinationDetail.CredtionalInfo.TenantId,
                                                                                                       destinationDetail.MailId);
                strListId = task.GetDesFolderUriFromSourceHierarcy(splitedfolders, false, ref destinationFolderName, ref error);

         
                if (string.IsNullOrEmpty(strListId))
                {
                    migrationLogsObj.WriteMigrationLogs("Failed to retrive Tasks folder id" + folder.FolderName);

                }
            }
            catch (Exception ex)
            {
                string strMsg1 = ex.Message;
                migrationLogsObj.WriteMigrationLogs("Catch Failed to retrive Tasks folder id" + strMsg1);

            }

        }
        /// <summary>
        /// Copies IPM.Task items to the task folder id with the same structure as
        /// CreateAppointment. strErrorMessage is the caller's own error variable, so resolution
        /// errors and per-item errors share one remark.
        /// </summary>
        private void CreateTasks(string strListId, CMapping PstDetail, MessageInfoCollection messageInfos, ref string strErrorMessage, PersonalStorage personalStorageinfo, ref int iProcessedItems, string m_strProjectId, string m_strJobId, string m_strSessionId, string destinationFolderName, string folderEntryId, CFilters selectedfilter, ref int ifilteredItems, CCommonClass.CMigrationLogs migrationLogsObj)
        {
            CReadWriteMigCentralDb migCentralDb = null;
            try
            {
                int maximumMail = 50;
                int currentMail = 0;
                string controlMessage = "";
                bool openDb = false;
                if (selectedfilter.SkipIncremental)
                {
                    migCentralDb = new CReadWriteMigCentralDb(PstDetail.SourceDetail.SourcePstId, PstDetail.DestinationDetail.MailId, folderEntryId, CModules.PSTOST_To_OFFICE365);
                    if (migCentralDb.OpenDb())
                    {
                        openDb = true;
                    }
                    CreateTable(migCentralDb);
                }

                // One PstO365 instance serves every task of the folder; it is built from the
                // client credentials, not the access token.
                Calendars_With_EWS.PstO365 task = new Calendars_With_EWS.PstO365(   PstDetail.DestinationDetail.CredtionalInfo.ClientId, PstDetail.DestinationDetail.CredtionalInfo.ClientSecret,
                                                                                                        PstDetail.DestinationDetail.CredtionalInfo.TenantId,
                                                                                                        PstDetail.DestinationDetail.MailId);
                migrationLogsObj.WriteMigrationLogs("Start Migrating Tasks: Total item count:" + messageInfos.Count);

                foreach (MessageInfo messageInfo in messageInfos)
                {
                    try
                    {
                        if (m_licenseValidator.CheckForDemo(ref controlMessage))
                        {
                            if (maximumMail == currentMail)
                            {
                                // As in the other loops, the trial message overwrites the
                                // accumulated text, so earlier per-item errors are lost from the
                                // remark.
                                strErrorMessage = "License Limit Exceeded.You have limit of 50 items per folder to migrate in trial version.";
                                break;
                            }
                        }
                        JobPaused(m_strProjectId, m_strJobId, m_strSessionId, iProcessedItems, folderEntryId, destinationFolderName, strErrorMessage, PstDetail.SourceDetail.SourcePath);
                        if (!m_cancellationTokenSource.IsCancellationRequested)
                        {
                            string strErrMsg = string.Empty;
                            CheckTokenExpireElseRenew(PstDetail.DestinationDetail.CredtionalInfo);
                            MapiMessage message = personalStorageinfo.ExtractMessage(messageInfo);
                            migrationLogsObj.WriteMigrationLogs("Migrate Tasks"+ message.InternetMessageId);

                            // Only IPM.Task in any case is migrated; other classes in a task
                            // folder are reported and not counted.
                            if (message.MessageClass.ToLower() == "ipm.task")
                            {

                                if (selectedfilter.DateFilter != null)
                                {
                                    if (!(message.DeliveryTime >= selectedfilter.DateFilter.StartDate && message.DeliveryTime <= selectedfilter.DateFilter.EndDate))
                                    {
                                        ifilteredItems = ifilteredItems + 1;
                                        migrationLogsObj.WriteMigrationLogs("filtered Tasks date filter");
                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, strErrorMessage, "Running", iProcessedItems, folderEntryId, destinationFolderName, ifilteredItems.ToString());
                                        continue;
                                    }
                                }
                                if (selectedfilter.SkipIncremental)
                                {
                                    if (openDb)
                                    {
                                        // An empty id skips the duplicate lookup and is always
                                        // uploaded.
                                        if (string.IsNullOrEmpty(message.InternetMessageId) || !CheckMessageMigrated(migCentralDb,message.InternetMessageId))
                                        {
                                            if (task.MigratePstTasksUsingEWS(message, strListId, ref strErrMsg))
                                            {
                                                currentMail++;
                                                iProcessedItems = iProcessedItems + 1;
                                                InsertMessageID(migCentralDb, message.InternetMessageId);
                                                migrationLogsObj.WriteMigrationLogs("(SUCESSS)Migrate Tasks" + message.InternetMessageId);
                                            }
                                            else
                                            {
                                                strErrorMessage = strErrorMessage + "\r\n" + strErrMsg;
                                                migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate Tasks" + strErrMsg);
                                            }
                                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, strErrorMessage, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                        }
                                        else
                                        {
                                            currentMail++;
                                            ifilteredItems = ifilteredItems + 1;
                                            migrationLogsObj.WriteMigrationLogs("Skip Already migrated tasks");
                                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, strErrorMessage, "Running", iProcessedItems, folderEntryId, destinationFolderName, ifilteredItems.ToString());
                                        }
                                    }
                                    else
                                    {
                                        if (task.MigratePstTasksUsingEWS(message, strListId, ref strErrMsg))
                                        {
                                            currentMail++;
                                            iProcessedItems = iProcessedItems + 1;
                                            InsertMessageID(migCentralDb, message.InternetMessageId);
                                            migrationLogsObj.WriteMigrationLogs("(SUCESSS)Migrate Tasks" + message.InternetMessageId);
                                        }
                                        else
                                        {
                                            strErrorMessage = strErrorMessage + "\r\n" + strErrMsg;
                                            migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate Tasks" + strErrMsg);
                                        }
                                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, strErrorMessage, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                    }
                                }
                                else
                                {
                                    if (task.MigratePstTasksUsingEWS(message, strListId, ref strErrMsg))
                                    {
                                        iProcessedItems = iProcessedItems + 1;
                                        currentMail++;
                                        migrationLogsObj.WriteMigrationLogs("(SUCESSS)Migrate Tasks" + message.InternetMessageId);
                                    }
                                    else
                                    {
                                        strErrorMessage = strErrorMessage + "\r\n" + strErrMsg;
                                        migrationLogsObj.WriteMigrationLogs("(FAILED)Migrate Tasks" + strErrMsg);
                                    }
                                    UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, strErrorMessage, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);
                                }
                            }
                            else
                            {
                                strErrorMessage = strErrorMessage + "\r\nType of Task is different: " + message.MessageClass;
                                UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, strErrorMessage, "Running", iProcessedItems, folderEntryId, destinationFolderName, null);

                            }
                        }
                        else
                        {
                            migrationLogsObj.WriteMigrationLogs("Cancelled by user");
                            UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, strErrorMessage, "Cancelled by User.", iProcessedItems, folderEntryId, destinationFolderName, null);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string strMsg1 = ex.Message;
                        migrationLogsObj.WriteMigrationLogs("(FAILED)Error occured in catch" + strMsg1);

                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                migrationLogsObj.WriteMigrationLogs("(FAILED)Error occured in catch" + strMsg);

            }
            finally
            {
                if (migCentralDb != null)
                {
                    migCentralDb.CloseDb();
                }
            }
        }
        #endregion
        #region Check Dleleted folders
        /// <summary>
        /// Returns true when the first backslash-separated segment equals "deleted items". Callers
        /// lower-case the name first, so "Deleted Items\Old" matches, while a deleted-items folder
        /// nested elsewhere does not. Split always returns at least one element, so directory[0]
        /// exists even for an empty name.
        /// </summary>
        public bool CheckIsDeletedFolder(string strfolderName)
        {
            try
            {
                string[] directory = strfolderName.Split('\\');
                if (directory[0] == "deleted items")
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                string strmsg = ex.Message;
                return false;
            }
            return false;
        }
        #endregion
        #region defaultfolder
        /// <summary>
        /// Walks the Aspose standard folders of the PST and migrates each one that is also in the
        /// job selection. Destination names come from the StandardIpmFolder enum names, with
        /// Calendar used for appointments, instead of the PST's own folder names. Each matched
        /// folder is removed from Pst.SourceDetail.Folders so the selected-folder loop in
        /// EnumeratePstAndMigrate does not migrate it twice. ChangeFolderName then tags the
        /// standard folder's selected subfolders with the same name so their destination path
        /// starts under it.
        /// </summary>
        public void MigrateDefaultFolder(CMapping PstFile, CFilters selectedfilter, PersonalStorage personalStorageinfo, string m_strProjectId, string m_strJobId, string m_strSessionId, CCommonClass.CMigrationLogs migrationLogsObj)
        {

            try
            {
                List<string> FolderTypeList = new List<string>() { "ipf.note", "ipf.imap", "ipf.task", "ipf.contact", "ipf.appointment", "ipf.contact.moc.quickcontacts", "ipf.post", "ipm.note.groupmailbox.welcomeemail", "" };
                // Eleven standard folders in a fixed order. A null result from GetPredefinedFolder
                // is skipped.
                List<StandardIpmFolder> standardIpmFolders = new List<StandardIpmFolder>() {
                    StandardIpmFolder.Inbox,
                    StandardIpmFolder.DeletedItems,
                    StandardIpmFolder.Contacts,
                    StandardIpmFolder.Appointments,
                    StandardIpmFolder.Notes,
                    StandardIpmFolder.Journal,
                    StandardIpmFolder.SentItems,
                    StandardIpmFolder.Tasks,
                    StandardIpmFolder.Drafts,
                    StandardIpmFolder.JunkEmail,
                    StandardIpmFolder.Unspecified};
                migrationLogsObj.WriteMigrationLogs("Going for Migrating Default folder");

                foreach (StandardIpmFolder fldvalue in standardIpmFolders)
                {
                    try
                    {
                        // Cancellation here returns from the whole method, not just from this
                        // folder.
                        if (!m_cancellationTokenSource.IsCancellationRequested)
                        {
                            FolderInfo folderDetailObj = personalStorageinfo.GetPredefinedFolder(fldvalue);
                            if (folderDetailObj != null)
                            {
                                string strType = folderDetailObj.ContainerClass;
                                // The contents are listed for every standard folder found, before
                                // its class is checked.
                                MessageInfoCollection MessageInfoList = folderDetailObj.GetContents();

                                // A folder whose class is not in the list gets neither migration
                                // nor subfolder renaming.
                                if (FolderTypeList.Contains(strType.ToLower()))
                                {
                                    if (strType.ToLower() == "ipf.note" || strType.ToLower() == "" || strType.ToLower() == "ipf.imap" || strType.Contains("ipf.note") || strType.ToLower() == "ipf.post" || strType.ToLower() == "ipm.note.groupmailbox.welcomeemail")
                                    {
                                        // Matches the standard folder to a job selection by entry
                                        // id string. If there is no match, the folder was not
                                        // selected, but its subfolders are still renamed below.
                                        var folderlist = PstFile.SourceDetail.Folders.Where(x => x.EntryId == folderDetailObj.EntryIdString).FirstOrDefault();
                                        if (folderlist != null)
                                        {
                                            if (selectedfilter.ItemFilter.Email)
                                            {
                                                migrationLogsObj.WriteMigrationLogs("Going for folder: " + folderlist.FolderName + " Item Count:" + MessageInfoList.Count);
                                                WriteMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                WriteTempMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                // The enum name (Inbox, SentItems, DeletedItems,
                                                // Drafts, JunkEmail and so on) becomes the
                                                // destination's first path segment.
                                                MigrateDefaultFolderMail(PstFile, folderlist, folderDetailObj, MessageInfoList, personalStorageinfo, selectedfilter, m_strProjectId, m_strJobId, m_strSessionId, migrationLogsObj, fldvalue.ToString());
                                            }
                                            // Removed even when the Email flag is off, so the main
                                            // loop cannot pick the folder up again.
                                            PstFile.SourceDetail.Folders.Remove(folderlist);
                                        }
                                        // With SeparateFolder set, subfolders of standard mail
                                        // folders keep their source path, and CreateMessageFolder
                                        // puts SeparateFolder in front of it.
                                        if (string.IsNullOrEmpty(selectedfilter.SeparateFolder))
                                        {
                                            ChangeFolderName(PstFile, folderDetailObj, fldvalue.ToString());
                                        }
                                    }
                                    else if (strType.ToLower() == "ipf.contact" || strType.ToLower() == "ipf.contact.moc.quickcontacts")
                                    {
                                        var folderlist = PstFile.SourceDetail.Folders.Where(x => x.EntryId == folderDetailObj.EntryIdString).FirstOrDefault();
                                        if (folderlist != null)
                                        {
                                            if (selectedfilter.ItemFilter.Contact)
                                            {
                                                migrationLogsObj.WriteMigrationLogs("Going for folder: " + folderlist.FolderName + " Item Count:" + MessageInfoList.Count);
                                                WriteMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                WriteTempMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                MigrateDefaultFolderContact(PstFile, folderlist, folderDetailObj, MessageInfoList, personalStorageinfo, selectedfilter, m_strProjectId, m_strJobId, m_strSessionId, migrationLogsObj, fldvalue.ToString());
                                            }
                                            PstFile.SourceDetail.Folders.Remove(folderlist);
                                        }
                                        // Contact, task and calendar subfolders are renamed
                                        // regardless of SeparateFolder.
                                        ChangeFolderName(PstFile, folderDetailObj, fldvalue.ToString());
                                    }
                                    else if (strType.ToLower() == "ipf.task")
                                    {

                                        var folderlist = PstFile.SourceDetail.Folders.Where(x => x.EntryId == folderDetailObj.EntryIdString).FirstOrDefault();
                                        if (folderlist != null)
                                        {
                                            if (selectedfilter.ItemFilter.Task)
                                            {
                                                migrationLogsObj.WriteMigrationLogs("Going for folder: " + folderlist.FolderName + " Item Count:" + MessageInfoList.Count);
                                                WriteMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                WriteTempMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                MigrateDefaultFolderTask(PstFile, folderlist, folderDetailObj, MessageInfoList, personalStorageinfo, selectedfilter, m_strProjectId, m_strJobId, m_strSessionId, migrationLogsObj, fldvalue.ToString());
                                            }
                                            PstFile.SourceDetail.Folders.Remove(folderlist);
                                        }
                                        ChangeFolderName(PstFile, folderDetailObj, fldvalue.ToString());
                                    }
                                    else if (strType.ToLower() == "ipf.appointment")
                                    {
                                        var folderlist = PstFile.SourceDetail.Folders.Where(x => x.EntryId == folderDetailObj.EntryIdString).FirstOrDefault();
                                        // The calendar destination name is fixed to "Calendar"
                                        // instead of the enum name Appointments; the same name is
                                        // used for its subfolders.
                                        var foldername = "Calendar";
                                        if (folderlist != null)
                                        {
                                            if (selectedfilter.ItemFilter.Calendar)
                                            {
                                                migrationLogsObj.WriteMigrationLogs("Going for folder: " + folderlist.FolderName + " Item Count:" + MessageInfoList.Count);
                                                WriteMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                WriteTempMigrationSummaryDetail(folderlist, m_strProjectId, m_strJobId, m_strSessionId, PstFile, MessageInfoList.Count.ToString());
                                                MigrateDefaultFolderCalendar(PstFile, folderlist, folderDetailObj, MessageInfoList, personalStorageinfo, selectedfilter, m_strProjectId, m_strJobId, m_strSessionId, migrationLogsObj, foldername);
                                            }
                                            PstFile.SourceDetail.Folders.Remove(folderlist);
                                        }
                                        ChangeFolderName(PstFile, folderDetailObj, foldername);

                                    }
                                }
                            }
                        }
                        else
                        {
                            // Leaves without touching the remaining standard folders; the main
                            // loop in the caller then writes the cancellation per folder.
                            return;
                        }
                    }

                    catch (Exception ex)
                    {
                        string strMsg = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Migrates one standard calendar folder. It applies the same exclusions as the other
        /// routines, but its deleted test compares strFolderName with "DeletedItems" instead of
        /// inspecting the path. It then replaces the first path segment with strFolderName,
        /// resolves the calendar through PstO365 and copies items with CreateAppointment. The final
        /// record is keyed by foldersObj.EntryId, which equals folderDetailObj.EntryIdString
        /// because the caller matched the two.
        /// </summary>
        private void MigrateDefaultFolderCalendar(CMapping pstFile, CfolderDetails foldersObj, FolderInfo folderDetailObj, MessageInfoCollection messageInfos, PersonalStorage personalStorageinfo,
                                                    CFilters selectedfilter, string m_strProjectId, string m_strJobId, string m_strSessionId, CCommonClass.CMigrationLogs migrationLogsObj, string strFolderName)
        {
            try
            {
                int iSucessprocessItemCount = 0;
                int iFilteredItems = 0;
                String status = String.Empty;
                string folderId = string.Empty;
                string strError = string.Empty;
                string destinationFolderName = string.Empty;
                List<string> spliteFolder = new List<string>();
                string strFileName = Path.GetFileNameWithoutExtension(pstFile.SourceDetail.SourcePath) + "_" + pstFile.DestinationDetail.MailId + ".xml";
                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, iFilteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                    status = "Success";
                    strError = "Exclude Empty folders";
                    migrationLogsObj.WriteMigrationLogs("EXCLUDE EMPTY FOLDER");

                    UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, iFilteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                    return;
                }
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (strFolderName == "DeletedItems")
                    {
                        GetFolderStatus(messageInfos.Count, iFilteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                        status = "Success";
                        strError = "Exclude Deleted folders";
                        migrationLogsObj.WriteMigrationLogs("EXCLUDE DELETED FOLDER");

                        UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, iFilteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                        return;
                    }
                }
                spliteFolder = foldersObj.FolderName.Split('\\').ToList();
                // For example, a folder named "Kalender" with strFolderName "Calendar" resolves
                // the path ["Calendar"]; subfolder segments after it are kept.
                spliteFolder[0] = strFolderName;
                // Renewed here although PstO365 is built from client credentials;
                // CreateAppointment renews again per item.
                CheckTokenExpireElseRenew(pstFile.DestinationDetail.CredtionalInfo);

                Calendars_With_EWS.PstO365 calendar = new Calendars_With_EWS.PstO365(pstFile.DestinationDetail.CredtionalInfo.ClientId, pstFile.DestinationDetail.CredtionalInfo.ClientSecret,
                                                                                                        pstFile.DestinationDetail.CredtionalInfo.TenantId,
                                                                                                        pstFile.DestinationDetail.MailId);
                migrationLogsObj.WriteMigrationLogs("Get Calendar folder id for " + foldersObj.FolderName);

                folderId = calendar.GetDesFolderUriFromSourceHierarcy(spliteFolder, true, ref destinationFolderName, ref strError);

                // Only the id decides. An error text returned alongside a valid id still lets
                // items be created and stays at the front of the remark.
                if (!string.IsNullOrEmpty(folderId))
                {
                    migrationLogsObj.WriteMigrationLogs("folder id Retrieved ");

                    CreateAppointment(folderId, pstFile, messageInfos, ref strError, personalStorageinfo, ref iSucessprocessItemCount, m_strProjectId, m_strJobId, m_strSessionId, destinationFolderName, folderDetailObj.EntryIdString, selectedfilter, ref iFilteredItems, migrationLogsObj);
                }
                else
                {
                    migrationLogsObj.WriteMigrationLogs("error in retrieving Calendar folder id: " + strError);

                }
                GetFolderStatus(messageInfos.Count, iSucessprocessItemCount, iFilteredItems, ref status, m_cancellationTokenSource);
                UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, iSucessprocessItemCount, foldersObj, destinationFolderName, iFilteredItems.ToString());

                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }

        }
        /// <summary>
        /// Migrates one standard contact folder, in the same shape as MigrateDefaultFolderCalendar.
        /// The first segment becomes strFolderName, the folder is resolved through
        /// GetContactFolderId with the Graph user id, and CreateContacts copies the items.
        /// </summary>
        private void MigrateDefaultFolderContact(CMapping pstFile, CfolderDetails foldersObj, FolderInfo folderDetailObj, MessageInfoCollection messageInfos, PersonalStorage personalStorageinfo,
                                                    CFilters selectedfilter, string m_strProjectId, string m_strJobId, string m_strSessionId, CCommonClass.CMigrationLogs migrationLogsObj, string strFolderName)
        {
            try
            {
                int iSucessprocessItemCount = 0;
                int filteredItems = 0;
                String status = String.Empty;
                string folderId = string.Empty;
                string strError = string.Empty;
                string destinationFolderName = string.Empty;
                List<string> spliteFolder = new List<string>();
                string strFileName = Path.GetFileNameWithoutExtension(pstFile.SourceDetail.SourcePath) + "_" + pstFile.DestinationDetail.MailId + ".xml";
                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, filteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                    status = "Success";
                    strError = "Exclude Empty folders";
                    migrationLogsObj.WriteMigrationLogs("EXCLUDE EMPTY FOLDER");

                    UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, filteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                    return;
                }
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (strFolderName == "DeletedItems")
                    {
                        GetFolderStatus(messageInfos.Count, filteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                        status = "Success";
                        strError = "Exclude Deleted folders";
                        migrationLogsObj.WriteMigrationLogs("EXCLUDE DELETED FOLDER");

                        UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, filteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                        return;
                    }
                }
                spliteFolder = foldersObj.FolderName.Split('\\').ToList();
                spliteFolder[0] = strFolderName;
                CheckTokenExpireElseRenew(pstFile.DestinationDetail.CredtionalInfo);

                GraphHandler.CContact contact = new GraphHandler.CContact();
                migrationLogsObj.WriteMigrationLogs("Get Contact folder id for " + foldersObj.FolderName);

                // The destination user is addressed by the Graph user id that
                // EnumeratePstAndMigrate stored on DestinationDetail.
                folderId = contact.GetContactFolderId(pstFile.DestinationDetail.CredtionalInfo.AccessToken, pstFile.DestinationDetail.Id, spliteFolder, ref destinationFolderName, ref strError);

                if (!string.IsNullOrEmpty(folderId))
                {
                    migrationLogsObj.WriteMigrationLogs("folder id Retrieved ");

                    CreateContacts(folderId, pstFile, messageInfos, ref strError, personalStorageinfo, ref iSucessprocessItemCount, m_strProjectId, m_strJobId, m_strSessionId, destinationFolderName, folderDetailObj.EntryIdString, selectedfilter, ref filteredItems, migrationLogsObj);
                }
                else
                {
                    migrationLogsObj.WriteMigrationLogs("error in retrieving Contact folder id: " + strError);

                }
                GetFolderStatus(messageInfos.Count, iSucessprocessItemCount, filteredItems, ref status, m_cancellationTokenSource);
                UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, iSucessprocessItemCount, foldersObj, destinationFolderName, filteredItems.ToString());

                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }

        }
        /// <summary>
        /// Migrates one standard mail folder, in the same shape as MigrateDefaultFolderCalendar,
        /// with CreateMessages doing the copy. The mailbox is identified by the Graph user id
        /// rather than MailId.
        /// </summary>
        private void MigrateDefaultFolderMail(CMapping pstFile, CfolderDetails foldersObj, FolderInfo folderDetailObj, MessageInfoCollection messageInfos, PersonalStorage personalStorageinfo,
                                                            CFilters selectedfilter, string m_strProjectId, string m_strJobId, string m_strSessionId, CCommonClass.CMigrationLogs migrationLogsObj, string strFolderName)
        {
            try
            {
                int iSucessprocessItemCount = 0;
                int filteredItems = 0;
                String status = String.Empty;
                string folderId = string.Empty;
                string strError = string.Empty;
                string destinationFolderName = string.Empty;
                List<string> spliteFolder = new List<string>();
                string strFileName = Path.GetFileNameWithoutExtension(pstFile.SourceDetail.SourcePath) + "_" + pstFile.DestinationDetail.MailId + ".xml";

                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, filteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                    status = "Success";
                    strError = "Exclude Empty folders";
                    migrationLogsObj.WriteMigrationLogs("EXCLUDE EMPTY FOLDER");

                    UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, filteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                    return;
                }
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (strFolderName == "DeletedItems")
                    {
                        GetFolderStatus(messageInfos.Count, filteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                        status = "Success";
                        strError = "Exclude Deleted folders";
                        migrationLogsObj.WriteMigrationLogs("EXCLUDE DELETED FOLDER");

                        UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, filteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                        return;
                    }
                }

                // With SeparateFolder set, the source path is kept and SeparateFolder is inserted
                // before it. Otherwise the first segment is replaced by the standard folder name.
                // For example, FolderName "Posteingang" with strFolderName "Inbox" gives
                // ["Inbox"], and with SeparateFolder "Import" it gives ["Import", "Posteingang"].
                if (!string.IsNullOrEmpty(selectedfilter.SeparateFolder))
                {
                    spliteFolder = foldersObj.FolderName.Split('\\').ToList();
                    spliteFolder.Insert(0, selectedfilter.SeparateFolder);
                }
                else
                {
                    spliteFolder = foldersObj.FolderName.Split('\\').ToList();
                    spliteFolder[0] = strFolderName;
                }
                CheckTokenExpireElseRenew(pstFile.DestinationDetail.CredtionalInfo);

                GraphHandler.CEmail contact = new GraphHandler.CEmail();
                migrationLogsObj.WriteMigrationLogs("Get Mail folder id for " + foldersObj.FolderName);

                folderId = contact.GetMailFolderId(spliteFolder, pstFile.DestinationDetail.CredtionalInfo.AccessToken, pstFile.DestinationDetail.Id, ref destinationFolderName, ref strError);

                if (!string.IsNullOrEmpty(folderId))
                {
                    migrationLogsObj.WriteMigrationLogs("Mail folder id Retrieved ");

                    // The entry id passed here keys both the incremental database and the
                    // temporary progress record for this folder.
                    CreateMessages(folderId, pstFile, messageInfos, ref strError, personalStorageinfo, ref iSucessprocessItemCount, m_strProjectId, m_strJobId, m_strSessionId, destinationFolderName, folderDetailObj.EntryIdString, selectedfilter, ref filteredItems, migrationLogsObj);
                }
                else
                {
                    migrationLogsObj.WriteMigrationLogs("error in retrieving Mail folder id: " + strError);

                }
                GetFolderStatus(messageInfos.Count, iSucessprocessItemCount, filteredItems, ref status, m_cancellationTokenSource);
                UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, iSucessprocessItemCount, foldersObj, destinationFolderName, filteredItems.ToString());
                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Migrates one standard task folder, in the same shape as MigrateDefaultFolderCalendar:
        /// the first segment becomes strFolderName, PstO365 resolves the folder with false as the
        /// second argument, and CreateTasks copies the items.
        /// </summary>
        private void MigrateDefaultFolderTask(CMapping pstFile, CfolderDetails foldersObj, FolderInfo folderDetailObj, MessageInfoCollection messageInfos, PersonalStorage personalStorageinfo,
                                                    CFilters selectedfilter, string m_strProjectId, string m_strJobId, string m_strSessionId, CCommonClass.CMigrationLogs migrationLogsObj, string strFolderName)
        {
            try
            {
                int iSucessprocessItemCount = 0;
                int filteredItems = 0;
                String status = String.Empty;
                string folderId = string.Empty;
                string strError = string.Empty;
                string destinationFolderName = string.Empty;
                List<string> spliteFolder = new List<string>();
                string strFileName = Path.GetFileNameWithoutExtension(pstFile.SourceDetail.SourcePath) + "_" + pstFile.DestinationDetail.MailId + ".xml";

                if (selectedfilter.ExcludeEmptyFolder && messageInfos.Count == 0)
                {
                    GetFolderStatus(messageInfos.Count, filteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                    status = "Success";
                    strError = "Exclude Empty folders";
                    migrationLogsObj.WriteMigrationLogs("EXCLUDE EMPTY FOLDER");

                    UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, filteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                    RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                    return;
                }
                if (selectedfilter.ExcludeDeletedFolder)
                {
                    if (strFolderName == "DeletedItems")
                    {
                        GetFolderStatus(messageInfos.Count, filteredItems, iSucessprocessItemCount, ref status, m_cancellationTokenSource);
                        status = "Success";
                        strError = "Exclude Deleted folders";
                        migrationLogsObj.WriteMigrationLogs("EXCLUDE DELETED FOLDER");

                        UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, filteredItems, foldersObj, destinationFolderName, iSucessprocessItemCount.ToString());
                        RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
                        return;
                    }
                }
                spliteFolder = foldersObj.FolderName.Split('\\').ToList();
                spliteFolder[0] = strFolderName;
                CheckTokenExpireElseRenew(pstFile.DestinationDetail.CredtionalInfo);
                Calendars_With_EWS.PstO365 task = new Calendars_With_EWS.PstO365(pstFile.DestinationDetail.CredtionalInfo.ClientId, pstFile.DestinationDetail.CredtionalInfo.ClientSecret,
                                                                                                        pstFile.DestinationDetail.CredtionalInfo.TenantId,
                                                                                                        pstFile.DestinationDetail.MailId);
                migrationLogsObj.WriteMigrationLogs("Get Task folder id for " + foldersObj.FolderName);

                folderId = task.GetDesFolderUriFromSourceHierarcy(spliteFolder, false, ref destinationFolderName, ref strError);

                if (!string.IsNullOrEmpty(folderId))
                {
                    migrationLogsObj.WriteMigrationLogs("Task folder id Retrieved ");

                    CreateTasks(folderId, pstFile, messageInfos, ref strError, personalStorageinfo, ref iSucessprocessItemCount, m_strProjectId, m_strJobId, m_strSessionId, destinationFolderName, folderDetailObj.EntryIdString, selectedfilter, ref filteredItems, migrationLogsObj);
                }
                else
                {
                    migrationLogsObj.WriteMigrationLogs("error in retrieving task folder id: " + strError);

                }
                GetFolderStatus(messageInfos.Count, iSucessprocessItemCount, filteredItems, ref status, m_cancellationTokenSource);
                UpdateMigrationSummaryDetail(pstFile.SourceDetail.SourcePath, m_strProjectId, m_strJobId, m_strSessionId, strError, status, strFileName, iSucessprocessItemCount, foldersObj, destinationFolderName, filteredItems.ToString());
                RemoveTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, foldersObj.EntryId);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }

        /// <summary>
        /// Walks every subfolder below folderDetailObj in the PST and sets FolderDefaultName on
        /// each one that is part of the job selection. CreateMessageFolder and CreatecontactFolder
        /// later put that name in place of the first path segment. Unselected subfolders are still
        /// descended into, so a selected grandchild is tagged too. Each recursive call has its own
        /// catch, so a failure below one subfolder does not stop its siblings.
        /// </summary>
        public void ChangeFolderName(CMapping PstFile, FolderInfo folderDetailObj, string FolderName)
        {
            try
            {
                FolderInfoCollection subFolders = folderDetailObj.GetSubFolders();
                if (subFolders.Count > 0)
                {
                    foreach (FolderInfo items in subFolders)
                    {
                        // Matches by entry id string; a subfolder outside the selection has
                        // nothing to tag but is still walked.
                        var folderlist = PstFile.SourceDetail.Folders.Where(x => x.EntryId == items.EntryIdString).FirstOrDefault();
                        if (folderlist != null)
                        {
                            folderlist.FolderDefaultName = FolderName;
                        }
                        ChangeFolderName(PstFile, items, FolderName);
                    }
                }

            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        #endregion
        #region Create Destination
        /// <summary>
        /// Returns true only when the validator accepts tenant, client id and secret and the token
        /// request then leaves a non-null AccessToken on credtionalInfo. On a rejection, error
        /// holds whatever the validator wrote. On an exception, the method returns the value
        /// bValued had at that moment.
        /// </summary>
        private bool validateAndCreateConnection(CCredtionalInfo credtionalInfo, ref string error)
        {
            bool bValued = false;
            try
            {
                CValidateCredtionals validateCredtionals = new CValidateCredtionals();
                validateCredtionals.ValidateCredtionals( credtionalInfo.TenantId, credtionalInfo.ClientId, credtionalInfo.ClientSecret, ref error, ref bValued);
                if(bValued)
                {
                    CCreateConnection createTokenConnection = new CCreateConnection();
                    createTokenConnection.GenrateGraphToken(credtionalInfo, ref error);
                    // The token itself is the success test, so a token call that reports an error
                    // but still sets a token counts as success.
                    if (credtionalInfo.AccessToken != null)
                    {
                        bValued = true;                        
                    }
                    else
                    {
                        bValued = false;
                    }
                }
              
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
            return bValued;
        }
        /// <summary>
        /// Renews the Graph token in place once the local clock is past ExpireTime. All later calls
        /// for this destination hold the same CCredtionalInfo, so they see the new token. Renewal
        /// errors are discarded, and the next request uses whatever token the object then holds.
        /// </summary>
        private void CheckTokenExpireElseRenew(CCredtionalInfo credtionalInfo)
        {
            try
            {
                if (DateTime.Now> credtionalInfo.ExpireTime)
                {
                    string err = string.Empty;
                    CCreateConnection createTokenConnection = new CCreateConnection();
                    createTokenConnection.GenrateGraphToken(credtionalInfo, ref err);
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        #endregion
        #region Migration Logs
        /// <summary>
        /// Creates the PST's summary row with the path, the number of selected folders at this
        /// moment (before the default folders are removed), the start time, the destination fields
        /// and the per-PST detail file name. strSessionId must parse as an int; otherwise
        /// Convert.ToInt32 throws, the catch swallows it, and no row is written.
        /// </summary>
        public void WriteMigrationSummary(string strProjectId, string strJobGuid, string strSessionId, CMapping Pst)
        {
            try
            {
                CMigrationSummary summary = new CMigrationSummary
                {
                    SelectedPstPath = Pst.SourceDetail.SourcePath,
                    SelectedFolderCount = Pst.SourceDetail.Folders.Count.ToString(),
                    StartDateTime = DateTime.Now.ToString(),
                    DestinationUser = Pst.DestinationDetail.MailId,
                    DestinationUserType = Pst.DestinationDetail.Type,
                    DestinationType = Pst.DestinationDetail.DestinationType,
                    MigrationPstDetailPath = Path.GetFileNameWithoutExtension(Pst.SourceDetail.SourcePath) + "_" + Pst.DestinationDetail.MailId + ".xml",
                    Status = "Running"
                };
                CReadWriteMigrationSummary rwsummary = new CReadWriteMigrationSummary();
                rwsummary.WriteMigrationSummary(strProjectId, strJobGuid, Convert.ToInt32(strSessionId), summary);
                
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Updates a PST row, or the job row when strPstPath is null as startMigration passes it,
        /// with remark, overall status, PST status and end time. An empty EndTime is passed while
        /// the PST is still running or paused.
        /// </summary>
        public void updateMigrationSummary(string strPstPath, string strProjectId, string strJobGuid, string strSessionId, string Remark, string Status, string PstStatus, string EndTime)
        {
            try
            {

                ReadWriteXml.CReadWriteMigrationSummary readWriteMigrationSummary = new CReadWriteMigrationSummary();
                readWriteMigrationSummary.UpdateMigrationSummary(strProjectId, strJobGuid, Convert.ToInt32(strSessionId), strPstPath, Remark, Status, PstStatus, EndTime);

            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Adds the permanent detail row for a folder with its total item count before migration
        /// starts. UpdateMigrationSummaryDetail later writes the results into the per-PST file.
        /// </summary>
        public void WriteMigrationSummaryDetail(CfolderDetails folderInfo, string strProjectId, string strJobGuid, string strSessionId, CMapping Pst, string strTotalItems)
        {
            try
            {
                CMigratingFolderDetail folderDetail = new CMigratingFolderDetail();
                folderDetail.SourcePstPath = Pst.SourceDetail.SourcePath;
                folderDetail.SourceFolder = folderInfo.FolderName;
                folderDetail.SourceFolderId = folderInfo.EntryId;
                folderDetail.TotalItems = strTotalItems;
                folderDetail.destinationUser = Pst.DestinationDetail.MailId;

                CReadWriteMigrationSummaryDetail readWriteMigrationSummaryDetail = new CReadWriteMigrationSummaryDetail();
                readWriteMigrationSummaryDetail.WriteMigrationSummaryDetail(strProjectId, strJobGuid, Convert.ToInt32(strSessionId), folderDetail);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Writes a folder's final results into the per-PST detail file FileName. The destination
        /// folder name goes into both destinationFolder and Name, and the counts are stored as
        /// strings.
        /// </summary>
        public void UpdateMigrationSummaryDetail(string strPstPath, string strProjectId, string strJobGuid, string strSessionId, string strRemark, string strStatus, string FileName, int iProcessedItems, CfolderDetails FolderInfo, string strDestinationFolder, string FilteredItems)
        {
            try
            {
                CMigratingFolderDetail newFolderDetails = new CMigratingFolderDetail();
                newFolderDetails.Remark = strRemark;
                newFolderDetails.status = strStatus;
                newFolderDetails.ProcessedItems = iProcessedItems.ToString();
                newFolderDetails.destinationFolder = strDestinationFolder;
                newFolderDetails.Name = strDestinationFolder;
                newFolderDetails.SourceFolderId = FolderInfo.EntryId;
                newFolderDetails.FilteredItems = FilteredItems;
                newFolderDetails.SourceFolder = FolderInfo.FolderName;
                CReadWriteMigrationSummaryDetail readWriteMigrationSummary = new CReadWriteMigrationSummaryDetail();
                readWriteMigrationSummary.UpdateMigrationSummaryDetail(strProjectId, strJobGuid, Convert.ToInt32(strSessionId), newFolderDetails, FileName);

            }
            catch (Exception ex)
            {

                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Creates the temporary progress record for a folder. It exists only while the folder is
        /// being migrated and is deleted by RemoveTempMigrationSummaryDetail.
        /// </summary>
        public void WriteTempMigrationSummaryDetail(CfolderDetails folderInfo, string strProjectId, string strJobGuid, string strSessionId, CMapping Pst, string strTotalItems)
        {
            try
            {
                CMigratingFolderDetail traceSummary = new CMigratingFolderDetail
                {
                    SourcePstPath = Pst.SourceDetail.SourcePath,
                    SourceFolder = folderInfo.FolderName,
                    SourceFolderId = folderInfo.EntryId,
                    TotalItems = strTotalItems,
                    destinationUser = Pst.DestinationDetail.MailId
                };
                CReadWriteTempMigrationSummaryDetails readWriteTempMigrationSummaryDetails = new CReadWriteTempMigrationSummaryDetails();
                readWriteTempMigrationSummaryDetails.WriteTempMigrationSummaryDetails(strProjectId, strJobGuid, Convert.ToInt32(strSessionId), traceSummary);
            }
            catch (Exception ex)
            {
                string strmsg = ex.Message;
            }
        }
        /// <summary>
        /// Updates the temporary record for entryId with the current status, processed count,
        /// remark and destination name. Callers pass FilteredItems only when the filtered count has
        /// just changed, and null otherwise.
        /// </summary>
        public void UpdateTempMigrationSummaryDetail(string strProjectId, string strJobGuid, string strSessionId, string strRemark, string strStatus, int iProcessedItems, string entryId, string strDestinationFolder, string FilteredItems)
        {
            try
            {
                CReadWriteTempMigrationSummaryDetails readWriteTempMigrationSummaryDetails = new CReadWriteTempMigrationSummaryDetails();
                readWriteTempMigrationSummaryDetails.UpdateTempMigrationSummaryDetail(strProjectId, strJobGuid, Convert.ToInt32(strSessionId), entryId, strStatus, iProcessedItems.ToString(), strRemark, strDestinationFolder, FilteredItems,null);

            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Deletes the folder's temporary progress record. Every per-folder routine calls it as its
        /// last step, including on the excluded-folder paths.
        /// </summary>
        public void RemoveTempMigrationSummaryDetail(string strProjectId, string strJobGuid, string strSessionId, string strfolderId)
        {
            try
            {
                CReadWriteTempMigrationSummaryDetails readWriteTempMigrationSummaryDetails = new CReadWriteTempMigrationSummaryDetails();
                readWriteTempMigrationSummaryDetails.DeleteTempMigrationSummaryDetailNode(strProjectId, strJobGuid, Convert.ToInt32(strSessionId), strfolderId);

            }
            catch (Exception ex)
            {                
                string strMsg = ex.Message;
            }

        }

        /// <summary>
        /// Derives a folder status from counts. Cancellation wins; otherwise processed plus
        /// filtered equal to the total is Success, zero processed in a non-empty folder is Failed,
        /// and a sum below the total is Partially Success. With 10 items: 7 + 3 gives Success, 0 +
        /// 4 gives Failed, 6 + 2 gives Partially Success, and an empty folder gives Success. If the
        /// sum exceeds the total, no branch matches and strStatus keeps the caller's value. The
        /// parameter hides the field of the same name; callers pass that field.
        /// </summary>
        public void GetFolderStatus(int totalItemsCount, int iProcessedCount,int iFilteredItems, ref string strStatus, CancellationTokenSource m_cancellationTokenSource)
        {
            try
            {
                if (m_cancellationTokenSource.IsCancellationRequested)
                {
                    strStatus = "Cancelled by User.";
                    return;
                }
                if (iProcessedCount + iFilteredItems == totalItemsCount)
                {
                    strStatus = "Success";
                }
                else if ((iProcessedCount + iFilteredItems == 0) && totalItemsCount > 0)
                {
                    strStatus = "Failed";
                }
                else if (iProcessedCount == 0 && totalItemsCount > 0)
                {
                    strStatus = "Failed";
                }
                else if ((iProcessedCount + iFilteredItems) < totalItemsCount )
                {
                    strStatus = "Partially Success";
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                string FullErrorMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    FullErrorMessage = FullErrorMessage + ex.Message;
                    ex = ex.InnerException;
                }
            }
        }
        #endregion
        #region Prject Tracking 
        /// <summary>
        /// Pause point called by workers between steps. When the shared flag is set, it marks the
        /// PST summary and the folder's temporary record Paused, then sleeps in 2-second steps
        /// until Tracker clears the flag or KillJob cancels. On resume it writes Running back to
        /// both; on cancellation it returns true without writing. Callers check the token
        /// themselves after this returns. At the PST-level calls in EnumeratePstAndMigrate,
        /// folderId is null.
        /// </summary>
        public bool JobPaused(string m_strProjectId, string m_strJobId, string m_strSessionId, int ProcessedCount, string folderId, string DestinationfolderName, string Error, string PstPath)
        {
            try
            {
                if (m_bIsPaused)
                {
                    string EndDateTime = string.Empty;
                    updateMigrationSummary(PstPath, m_strProjectId, m_strJobId, m_strSessionId, "", "Paused", "Paused", EndDateTime);
                    UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, Error, "Paused", ProcessedCount, folderId, DestinationfolderName, null);
                    while (m_bIsPaused && (!m_cancellationTokenSource.IsCancellationRequested))
                    {
                        Thread.Sleep(2000);
                    }
                    if (!m_cancellationTokenSource.IsCancellationRequested)
                    {
                        updateMigrationSummary(PstPath, m_strProjectId, m_strJobId, m_strSessionId, "", "Running", "Running", EndDateTime);
                        UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, m_strSessionId, Error, "Running", ProcessedCount, folderId, DestinationfolderName, null);
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
            return false;
        }
        private void CreateTimer(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                // Due time 0 and period 2000 ms: Tracker runs at once and then every 2 seconds on
                // a thread-pool thread. Callbacks can overlap if one run takes longer than the
                // period.
                m_timerToTrackPauseAndResume = new System.Threading.Timer((e) =>
                {
                    Tracker(strProjectGuid, strJobGuid, strSessionId);
                }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                string FullErrorMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    FullErrorMessage = FullErrorMessage +ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                FullErrorMessage = FullErrorMessage + "StackTrace" + ex.StackTrace;
            }
        }
        /// <summary>
        /// Reads the stored job state. On IsKilled it cancels the shared token, resets the state to
        /// None so later ticks do not repeat the kill, and records the session as Aborted By User
        /// with an end time. Workers see the cancellation at their next check.
        /// </summary>
        private void KillJob(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                ReadWriteXml.CReadWriteJobStatus readWriteMigrationSummary = new CReadWriteJobStatus();
                CCommonClass.EnumJobState jobstate = readWriteMigrationSummary.ReadJobStatus(strProjectGuid, strJobGuid);
                if(jobstate == CCommonClass.EnumJobState.IsKilled)
                {
                    m_cancellationTokenSource.Cancel();
                    readWriteMigrationSummary.WriteOrUpdateJobStatus(EnumJobState.None, strProjectGuid, strJobGuid);
                    ReadWriteXml.CReadWriteJobHistory readWriteJobHistory = new ReadWriteXml.CReadWriteJobHistory();
                    readWriteJobHistory.UpdateSessionDetail(new ReadWriteXml.CMigrationSession
                    {
                        MigrationSessionId = strSessionId,
                        EndDateTime = DateTime.Now.ToString(),
                        MigrationStatus = "Aborted By User"
                    }, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));

                }              
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                string FullErrorMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    FullErrorMessage = FullErrorMessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                FullErrorMessage = FullErrorMessage + "StackTrace" + ex.StackTrace;
            }
        }
        private void CreateTimerTOKillProcess(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                // Same timer pattern as CreateTimer, driving KillJob every 2 seconds.
                m_timerToKillProcess = new System.Threading.Timer((e) =>
                {
                    KillJob(strProjectGuid, strJobGuid, strSessionId);
                }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                string FullErrorMessage = ex.Message;
                while (ex.InnerException != null)
                {
                    FullErrorMessage = FullErrorMessage + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                FullErrorMessage = FullErrorMessage + "StackTrace" + ex.StackTrace;
            }
        }
        /// <summary>
        /// Maps the stored job state onto the pause flag. IsPaused sets the flag on every tick
        /// while the state stays IsPaused. IsResumed clears it and rewrites the state to Running,
        /// so the resume is handled once. Any other state leaves the flag unchanged.
        /// </summary>
        private void Tracker(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                ReadWriteXml.CReadWriteJobStatus readWriteMigrationSummary = new CReadWriteJobStatus();
                CCommonClass.EnumJobState jobstate = readWriteMigrationSummary.ReadJobStatus(strProjectGuid, strJobGuid);
                if (jobstate == CCommonClass.EnumJobState.IsPaused)
                {
                    m_bIsPaused = true;
                }
                else if (jobstate == CCommonClass.EnumJobState.IsResumed)
                {
                    m_bIsPaused = false;
                    readWriteMigrationSummary.WriteOrUpdateJobStatus(EnumJobState.Running, strProjectGuid, strJobGuid);

                 
                }
            }
            catch (Exception ex)
            { 
                string strMsg = ex.Message;
            }
        }
        #endregion
        #region MigrationCentralDatabase
        /// <summary>
        /// Turns any database error into false. Its callers do not consult the result.
        /// </summary>
        public bool CreateTable(CReadWriteMigCentralDb migCentralDb)
        {
            try
            {
                if (migCentralDb.CreateTable())
                {
                    return true;
                }
                return false;
            }
            catch(Exception ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Returns false on an error as well as when the id is absent, so a failed lookup leads to
        /// the message being uploaded again.
        /// </summary>
        public bool CheckMessageMigrated(CReadWriteMigCentralDb migCentralDb, string MessageId)
        {
            try
            {
                if (migCentralDb.IsMessageExist(MessageId))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Returns false on failure or exception. An id that was not recorded is simply not skipped
        /// on a later incremental run.
        /// </summary>
        public bool InsertMessageID(CReadWriteMigCentralDb migCentralDb, string MessageId)
        {
            try
            {
                if (migCentralDb.InsertMessageId(MessageId))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
            return false;
        }
        #endregion
        #region 
        /// <summary>
        /// Decrypts tenant id, client id and secret in place with ReadWriteLicenseInfo.Decrypt. If
        /// one call throws, the fields decrypted before it stay decrypted and the rest keep their
        /// stored values.
        /// </summary>
        private void DecryptCredtional(CCredtionalInfo credtionalInfo)
        {
            try
            {
                CCommonClass.ReadWriteLicenseInfo readWriteLicenseInfo = new CCommonClass.ReadWriteLicenseInfo();
                credtionalInfo.TenantId = readWriteLicenseInfo.Decrypt(credtionalInfo.TenantId,true);
                credtionalInfo.ClientId = readWriteLicenseInfo.Decrypt(credtionalInfo.ClientId, true);
                credtionalInfo.ClientSecret = readWriteLicenseInfo.Decrypt(credtionalInfo.ClientSecret,true);
            }
            catch(Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Returns true when both objects carry the same TenantId. With a null TenantId on the temp
        /// object, ?. yields null, which equals only a null TenantId on credtionalInfo.
        /// </summary>
        private bool CheckExistingDestination(CCredtionalInfo tempcredtionalInfo, CCredtionalInfo credtionalInfo)
        {
            bool checkflag = false;
            try
            {
                if (credtionalInfo.TenantId == tempcredtionalInfo.TenantId?.ToString())
                {
                    tempcredtionalInfo = credtionalInfo;
                    checkflag = true;
                }
                else
                {
                    tempcredtionalInfo = credtionalInfo;
                    checkflag = false;
                }
            }
            catch(Exception ex)
            {
                string strmsg = ex.Message;
               
            }
            return checkflag;
        }
        /// <summary>
        /// Appends one CDestination per mailbox user returned by Graph, with UserPrincipalName as
        /// MailId and type UserMailbox. The list is not cleared first. If the call fails partway,
        /// the list keeps whatever was already added, and the reason is in Error.
        /// </summary>
        private void GetDestinationList(CCredtionalInfo credtionalInfo,List<CDestination> destinationUserGrplist,ref string Error)
        {
            try
            {
                GraphHandler.CUser user = new CUser();
                List<GraphHandler.CUserProperty> userList = user.GetMailBoxUSer(credtionalInfo.AccessToken, ref Error);
                if (userList.Count > 0)
                {
                    foreach (var users in userList)
                    {
                        CDestination destinationDetail = new CDestination();
                        destinationDetail.DisplayName = users.DisplayName;
                        destinationDetail.Id = users.id;
                        destinationDetail.MailId = users.UserPrincipalName;
                        destinationDetail.Type = "UserMailbox";
                        destinationUserGrplist.Add(destinationDetail);
                    }
                }

            }
            catch(Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        #endregion
    }
}
