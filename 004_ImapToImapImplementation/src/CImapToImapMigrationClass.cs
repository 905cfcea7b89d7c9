/*
 * Copies mail from source IMAP accounts to destination IMAP accounts over Chilkat connections,
 * recording progress through a shared migration-detail writer and per-mailbox logs. StartMigration
 * runs up to two mailbox tasks at once. Each mailbox task filters the source folders, builds the
 * matching destination folder path and runs up to two folder tasks. Each folder task pairs a
 * reader, which fetches up to three messages at once into a BlockingCollection, with a writer that
 * drains it, applies the date and incremental filters and appends each message with its flags. Two
 * timers poll the stored job status every two seconds: one sets a volatile pause flag that workers
 * wait on in JobPaused, and the other cancels the shared token source when the job is closed.
 * Connection, select, search and fetch failures call checkNetwork, which blocks while no network
 * interface is up, and are then retried a small fixed number of times.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Mime;
using CLoud_Interfaces;
using CsvHelper;
using ImapHandler;
using Newtonsoft.Json.Linq;
using ReadWriteXml;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using CCommonClass;

namespace ImapToImapImplementation
{
    /// <summary>
    /// One instance serves one job run; StartMigration drives the whole run and blocks its caller
    /// until every mailbox task has finished.
    /// </summary>
    public class CImapToImapMigrationClass
    {
        /// <summary>
        /// Each entry pairs a source object (name, credentials, folder list) with a destination
        /// object; the count decides how many mailboxes run at once.
        /// </summary>
        List<IMapping> m_MappingList;
        /// <summary>
        /// Filter settings read throughout the run: deleted and empty folder exclusion, date range,
        /// incremental skip, and the optional top-level folder for the full hierarchy option.
        /// </summary>
        ISourceFilter m_ImapO365filter;
        /// <summary>
        /// Written by the Tracker timer callback and read by worker threads in JobPaused; volatile
        /// so each read sees the latest write without a lock.
        /// </summary>
        private volatile bool m_bIsPaused = false;
        /// <summary>
        /// One token source shared by every task; KillJob cancels it, and workers poll
        /// IsCancellationRequested between mailboxes, folders and messages instead of passing a
        /// token to the library calls.
        /// </summary>
        private volatile CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Held in a field so the timer stays referenced while this object lives; a
        /// System.Threading.Timer with no live reference can be collected and stop firing.
        /// </summary>
        System.Threading.Timer m_timerToTrackPauseAndResume = null;
        System.Threading.Timer m_timerToKillProcess = null;
        /// <summary>
        /// Identify the job in the status store; read by both timer callbacks and by checkNetwork
        /// when it writes job state.
        /// </summary>
        volatile string m_strProjectId = string.Empty;
        volatile string m_strJobId = string.Empty;
        volatile string m_strSessionId = string.Empty;
        /// <summary>
        /// Consulted for member admission in StartMigration and for demo mode in ReadImapMessages.
        /// </summary>
        volatile ILicenseValidator m_licenseValidator = null;


        /// <summary>
        /// Only stores its arguments; no connection, timer or status write happens until
        /// StartMigration.
        /// </summary>
        public CImapToImapMigrationClass(List<IMapping> mappingList, ISourceFilter ImapO365filter, string strProjectId, string strJobId, string strSessionId, ILicenseValidator licenseValidator)
        {
            m_MappingList = mappingList;
            m_ImapO365filter = ImapO365filter;
            m_strProjectId = strProjectId;
            m_strJobId = strJobId;
            m_strSessionId = strSessionId;
   
            m_licenseValidator = licenseValidator;

        }


        #region Migration 

        /// <summary>
        /// Outcomes are reported through the migration summary and the per-mailbox log files rather
        /// than through the return path.
        /// </summary>
        public void StartMigration(ref string strErrorMessage)
        {
            try
            {
                // Both timers start before any work, so pause and close requests are seen from the
                // first mailbox on; each fires at once and then every two seconds.
                CreateTimer();
                CreateTimerTOKillProcess();

                // Loads the Aspose.Email license; its result is not checked, so the run goes on
                // either way.
                ValidateLicense();

                var tasks = new List<Task>();

                // With an empty mapping list nothing is scheduled and no Completed summary is
                // written.
                if (m_MappingList.Count > 0)
                {

                    int min = 0;
                    int max = 0;

                    // Initial count equals maximum, so this is the number of mailboxes migrated at
                    // once: a single mapping runs alone, and a list of five runs at most two at a
                    // time while the rest wait in WaitOne.
                    if (m_MappingList.Count == 1)
                    {
                        min = 1;
                        max = 1;
                    }
                    else
                    {
                        min = 2;
                        max = 2;
                    }


                    var SemaphoreForImapControl = new System.Threading.Semaphore(min, max);
                    // One detail writer is shared by every mailbox and folder task, so all summary
                    // updates in the run go through this object from several threads.
                    CImapToImapReadWriteMigrationDetail migrationDetailObj = new CImapToImapReadWriteMigrationDetail(m_strProjectId, m_strJobId, m_strSessionId);
                    Task task;
                    foreach (var mailbox in m_MappingList)
                    {
                        try
                        {
                            // Cancellation is checked only before scheduling the next mailbox;
                            // mailboxes already running stop at their own checks.
                            if (m_cancellationTokenSource.IsCancellationRequested == false)
                            {
                                string strErrorMsg = string.Empty;

                                List<string> lstSource = new List<string> { mailbox.GetSourceObject().GetName() };
                                // The mailbox row is written before license admission, so a
                                // rejected mailbox still has a row to mark as Failed.
                                migrationDetailObj.WriteMigrationSummary(mailbox);


                                // The validator decides whether this source is admitted as a
                                // licensed member; on refusal strErrorMsg carries its reason into
                                // the summary.
                                if (m_licenseValidator.AddMembers(lstSource, ref strErrorMsg))
                                {

                                    // The log name joins the source name and the destination
                                    // identifier with an underscore, each with the text after its
                                    // last dot removed by GetFileNameWithoutExtension, and adds a
                                    // .txt extension.
                                    string strLogName = Path.GetFileNameWithoutExtension(mailbox.GetSourceObject().GetName()) + "_" + Path.GetFileNameWithoutExtension(mailbox.GetDestinationObject().GetUserEmailId()) + ".txt";
                                    CMigrationLogs cMigrationLogs = new CMigrationLogs(m_strProjectId, m_strJobId, m_strSessionId, strLogName);




                                    // The slot is taken on the scheduling thread, so this loop
                                    // blocks until a running mailbox releases one; the release in
                                    // finally runs even when the task throws, so the count never
                                    // drains.
                                    SemaphoreForImapControl.WaitOne();
                                    tasks.Add(Task.Run(() =>
                                   {
                                       try
                                       {
                                           MigrateImapMailbox(mailbox, migrationDetailObj, cMigrationLogs);
                                       }
                                       catch (Exception ex)
                                       {
                                           // An exception escaping a mailbox is written to that
                                           // mailbox's log only; its summary row keeps the status
                                           // last written.
                                           cMigrationLogs.WriteMigrationLogs("Error occurred in catch thread while migrating mailbox." + "\r\n" + ex.ToString());

                                       }
                                       finally
                                       {
                                           SemaphoreForImapControl.Release();
                                       }
                                   }));

                                }
                                else
                                {
                                    // A rejected mailbox is marked Failed at once and never takes
                                    // a semaphore slot.
                                    migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMsg, "Running", "Failed", DateTime.Now.ToString());
                                }

                            }
                            else
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception for one mapping is dropped, and the loop goes on to the
                            // next mapping.
                            var error = ex.Message;
                        }
                    }
                    // Waiting on all tasks keeps StartMigration from returning, and the final
                    // summary from being written, before every mailbox has finished.
                    task = Task.WhenAll(tasks);
                    task.Wait();


                 



                    // Written whenever the list was non-empty, whether the mailboxes succeeded,
                    // failed or were cancelled.
                    migrationDetailObj.updateMigrationSummary(string.Empty, string.Empty, "Completed", string.Empty, string.Empty);
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message;

            }
        }

        /// <summary>
        /// Runs on a mailbox task. It proves both servers reachable, reads the destination
        /// separator and quota root, then walks the source folder list, scheduling one folder task
        /// per folder that passes the filters. Each folder task opens its own connections; the two
        /// clients here serve only the connection checks and the separator and quota lookup, and
        /// both are disconnected in finally.
        /// </summary>
        private void MigrateImapMailbox(IMapping mailbox, CImapToImapReadWriteMigrationDetail migrationDetailObj, CMigrationLogs cMigrationLogs)
        {
            Chilkat.Imap chlktClientsrc = null;
            Chilkat.Imap chlktClientdes = null;
            try
            {
                string strErrorMessage = string.Empty;

                ISourceObject sourceObject = mailbox.GetSourceObject();
                IDestinationObject destination = mailbox.GetDestinationObject();


                // Port text goes through Convert.ToInt32, so a non-numeric port throws into the
                // outer catch, which logs it and writes no mailbox status.
                CImapCredtional imapCredtionalSrc = new CImapCredtional
                {
                    HostName = sourceObject.GetSourceCredtional().GetHostName(),
                    Port = (System.Convert.ToInt32(sourceObject.GetSourceCredtional().GetPort())),
                    UserName = sourceObject.GetSourceCredtional().GetUserEmail(),
                    Password = sourceObject.GetSourceCredtional().GetPassword(),
                };

                CImapCredtional imapCredtionalDes = new CImapCredtional
                {
                    HostName = destination.GetDestinationCredtional().GetHostName(),
                    Port = (System.Convert.ToInt32(destination.GetDestinationCredtional().GetPort())),
                    UserName = destination.GetDestinationCredtional().GetUserEmail(),
                    Password = destination.GetDestinationCredtional().GetPassword(),
                };


                // The source is checked first; the destination is tried only after the source
                // connects, and either failure marks the mailbox Failed.
                chlktClientsrc = checkImapConnection(chlktClientsrc, imapCredtionalSrc, ref strErrorMessage);

                if (chlktClientsrc != null)
                {
                    chlktClientdes = checkImapConnection(chlktClientdes, imapCredtionalDes, ref strErrorMessage);
                    if (chlktClientdes != null)
                    {


                        List<IFolderInfo> folderInfo = sourceObject.GetFolderInfo();
                        string strDestinationMailbox = destination.GetUserEmailId();


                        // A mailbox with no folders is marked Completed straight away.
                        if (folderInfo.Count > 0)
                        {

                            int min = 0;
                            int max = 0;

                            // Initial count is 1 for a single folder and 2 otherwise; the maximum
                            // only caps how high releases may raise the count, so with ten folders
                            // two folder tasks run at once.
                            if (folderInfo.Count == 1)
                            {
                                min = 1;
                                max = 1;
                            }
                            else
                            {
                                min = 2;
                                max = folderInfo.Count;
                            }

                            List<Task> tasksFolder = new List<Task>();


                            var SemaphoreForImapfolderControl = new System.Threading.Semaphore(min, max);

                            // "/" is kept when the destination listing returns nothing; otherwise
                            // the server's separator replaces it.
                            string separatorCharsrc = "/";
                            string strQuotaRoot = string.Empty;
                            GetSeparatorandQuota(chlktClientdes, ref separatorCharsrc, ref strQuotaRoot);

                            Task task;
                            foreach (IFolderInfo item in folderInfo)
                            {
                                try
                                {
                                    if (m_cancellationTokenSource.IsCancellationRequested == false)
                                    {
                                        // Both rows are written before the filters run; every
                                        // branch that does not start a task removes the temporary
                                        // row, and a started folder task removes it when it ends.
                                        migrationDetailObj.WriteMigrationSummaryDetail(item, mailbox);
                                        migrationDetailObj.WriteTempMigrationSummaryDetail(item, mailbox);
                                        // The summary id keeps the destination identifier whole,
                                        // unlike the log file name, which strips its last dot
                                        // segment.
                                        string strSummaryId = Path.GetFileNameWithoutExtension(mailbox.GetSourceObject().GetName()) + "_" + mailbox.GetDestinationObject().GetUserEmailId() + ".xml";

                                        string strErrorMsg = string.Empty;
                                        string strDestinationFolderId = string.Empty;
                                        string strDestinationfolderName = string.Empty;
                                        string strFolderFilterStatus = string.Empty;

                                        // Returns false when a filter excludes the folder;
                                        // strFolderFilterStatus then carries the reason, written
                                        // below with status Success.
                                        bool Continue = CheckFolderFilters(imapCredtionalSrc, item, cMigrationLogs, ref strFolderFilterStatus);
                                        if (Continue)
                                        {
                                            // Finds or creates the destination path on a
                                            // connection of its own and returns the id used for
                                            // appends and a display name with backslashes.
                                            bool b_IsDestinationFolderExist = CheckFolderElseCreate(imapCredtionalDes, item.getFolderPath(), ref strDestinationFolderId, ref strDestinationfolderName, separatorCharsrc, strQuotaRoot, ref strErrorMessage);

                                            if (b_IsDestinationFolderExist)
                                            {
                                                // Blocks while the job is paused, so no new folder
                                                // task starts during a pause; cancellation is
                                                // checked again because the wait also ends on
                                                // cancel.
                                                JobPaused(item.getFolderId(), strErrorMessage, mailbox.GetSourceObject().GetName(), migrationDetailObj);

                                                if (m_cancellationTokenSource.IsCancellationRequested == false)
                                                {
                                                    // As at mailbox level, the slot is taken before
                                                    // Task.Run, so this loop waits for a free folder
                                                    // slot.
                                                    SemaphoreForImapfolderControl.WaitOne();
                                                    try
                                                    {
                                                        // A foreach variable is fresh for each pass in C# 5
                                                        // and later, so each task captures and migrates its
                                                        // own folder.
                                                        tasksFolder.Add(Task.Run(() =>
                                                        {
                                                            try
                                                            {
                                                                MigrateFoldersMessages(item, sourceObject.GetName(), imapCredtionalSrc, strDestinationMailbox, strDestinationFolderId, imapCredtionalDes, migrationDetailObj, strDestinationfolderName, cMigrationLogs);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                var msgEx = ex.Message;
                                                                cMigrationLogs.WriteMigrationLogs("Error occurred in catch thread for MigrateFoldersMessagesMTHD." + "\r\n" + ex.ToString());

                                                            }
                                                            finally
                                                            {

                                                                SemaphoreForImapfolderControl.Release();
                                                            }
                                                        }));
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        var msgEx = ex.Message;
                                                        cMigrationLogs.WriteMigrationLogs("Error occurred in catchd thread for MigrateFoldersMessagesMTHD." + "\r\n" + ex.ToString());

                                                    }

                                                }
                                                else
                                                {
                                                    // On cancellation this folder is marked cancelled
                                                    // and no later folder is started.
                                                    migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMessage, "Cancelled by User.", strSummaryId, 0, item, strDestinationfolderName, 0, null);
                                                    migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMessage, "Failed", strSummaryId, 0, item, null, 0, null);
                                                migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
                                            }
                                        }
                                        else
                                        {
                                            // An excluded folder counts as Success with the filter
                                            // reason as its message.
                                            migrationDetailObj.UpdateMigrationSummaryDetail(strFolderFilterStatus, "Success", strSummaryId, 0, item, null, 0, null);
                                            migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }


                                }
                                catch (Exception ex)
                                {
                                    var error = ex.Message;
                                }
                            }

                            // The mailbox is marked Completed only after every folder task ends,
                            // whatever each folder's outcome.
                            task = Task.WhenAll(tasksFolder);
                            task.Wait();
                            migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Completed", DateTime.Now.ToString());
                        }
                        else
                            migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Completed", DateTime.Now.ToString());
                    }
                    else
                    {
                        migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Failed", DateTime.Now.ToString());
                    }
                }
                else
                {
                    migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Failed", DateTime.Now.ToString());
                }
            }
            catch (Exception ex)
            {
                string msgEx = ex.Message;
                cMigrationLogs.WriteMigrationLogs("Error occurred in catch ." + "\r\n" + ex.ToString());

            }
            finally
            {
                if (chlktClientsrc != null)
                {
                    chlktClientsrc.Disconnect();
                }
                if (chlktClientdes != null)
                {
                    chlktClientdes.Disconnect();
                }
            }
        }
        /// <summary>
        /// Reads two destination properties that shape folder creation: the hierarchy separator and
        /// the quota root name. Listing all mailboxes lets the client report the server's
        /// separator. The quota root of Inbox is parsed from a JSON reply and cleared again when
        /// the server does not advertise QUOTA, so CheckFolderElseCreate adds an Inbox prefix only
        /// when both hold.
        /// </summary>
        private void GetSeparatorandQuota(Chilkat.Imap imapChlktClientDes, ref string strSeparator, ref string strQuotaRoot)
        {
            try
            {
                // strSeparator is replaced only when this listing returns a result.
                Chilkat.Mailboxes boxesMailbox = imapChlktClientDes.ListMailboxes("", "*");


                if (boxesMailbox != null)
                {
                    strSeparator = imapChlktClientDes.SeparatorChar;

                }
                bool isQuotaRootAvailable = false;
                string jsonResponse = string.Empty;
                string strCapability = string.Empty;
                strCapability = imapChlktClientDes.Capability();

                if (imapChlktClientDes.HasCapability("QUOTA", strCapability))
                {
                    isQuotaRootAvailable = true;
                }
                // Requested even without the QUOTA capability; the result is then discarded by the
                // check at the end.
                jsonResponse = imapChlktClientDes.GetQuotaRoot("Inbox");

                if (string.IsNullOrEmpty(jsonResponse) == false)
                {

                    try
                    {

                        // A reply that is not valid JSON throws here and is caught, leaving
                        // strQuotaRoot as it was.
                        JObject obj = JObject.Parse(jsonResponse);
                        if (obj != null)
                        {
                            strQuotaRoot = obj["QUOTAROOT"]["root"]?.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        var msgEx = ex.Message;
                    }

                   
                }

                if (!isQuotaRootAvailable) { strQuotaRoot = string.Empty; }

            }
            catch (Exception ex)
            {
                var msgEx = ex.Message;
            }
        }
        /// <summary>
        /// Returns true when the folder should be migrated. The deleted-folder test needs no
        /// connection; the empty-folder test opens a separate source connection, which the finally
        /// block disconnects. A folder whose select fails, or whose search throws, is kept, so
        /// exclusion happens only when a test succeeds.
        /// </summary>
        private bool CheckFolderFilters(CImapCredtional imapCredtional, IFolderInfo item, CMigrationLogs cMigrationLogs, ref string strStatus)
        {
            bool isFolderNotFiltered = true;
            Chilkat.Imap chlktClient = null;
            try
            {
                if (m_ImapO365filter.GetDeletedFolder())
                {
                    List<string> folderPaths = new List<string>();

                    // Only the first backslash-separated segment is compared, without regard to
                    // case: a source path "Trash\Old" is excluded, while "Archive\Trash" is kept.
                    folderPaths = item.getFolderPath().Split(new char[] { '\\' }).ToList();
                    if (folderPaths[0].ToLower() == "deleted items" || folderPaths[0].ToLower() == "bin" || folderPaths[0].ToLower() == "trash")
                    {
                        isFolderNotFiltered = false; strStatus = "Exclude Deleted folder.";
                        return isFolderNotFiltered;

                    }
                }
                if (m_ImapO365filter.GetEmptyFolder())
                {
                    string strErrmsg = string.Empty;
                    chlktClient = checkImapConnection(chlktClient, imapCredtional, ref strErrmsg);
                    if (chlktClient != null)
                    {

                        try
                        {
                            if (!setImapFolder(chlktClient, item.getFolderId(), ref strErrmsg))
                            {
                                cMigrationLogs.WriteMigrationLogs("(ChckFolFilsMthd)Error occurred in setImapFolderMthd." + "\r\n" + strErrmsg);
                                return isFolderNotFiltered;
                            }
                            // A search for all messages by UID; a count of zero excludes the
                            // folder with its own reason text.
                            Chilkat.MessageSet chlktMessages = chlktClient.Search("ALL", true);
                            int messageCount = chlktMessages.Count;
                            if (messageCount == 0)
                            {
                                isFolderNotFiltered = false; strStatus = "Exclude Empty folder.";
                                return isFolderNotFiltered;
                            }


                            return isFolderNotFiltered;
                        }
                        catch (Exception ex)
                        {
                            var msgEx = ex.Message;
                        }
                    }
           
                    

                }
            }
            catch (Exception ex)
            {
                var msgEx = ex.Message;
            }
            finally
            {
                if (chlktClient != null)
                {
                    chlktClient.Disconnect();
                }
            }
            return isFolderNotFiltered;
        }


        #region MigrateFoldersMessages

        /// <summary>
        /// Runs on a folder task. It selects the source folder on a new connection and searches it.
        /// Then ReadImapMessages runs on a background task as producer and WriteImapMessages runs
        /// on this thread as consumer of the same BlockingCollection. The source client is
        /// disconnected only after the writer returns, which follows the reader finishing every
        /// fetch.
        /// </summary>
        private void MigrateFoldersMessages(IFolderInfo item, string strSourceImapUser, CImapCredtional imapCredtionalSrc, string strDestinationMailbox, string strDestinationFolderId, CImapCredtional imapCredtionalDes, CImapToImapReadWriteMigrationDetail migrationDetailObj, string strDestinationfolderName, CMigrationLogs cMigrationLogs)
        {
            Chilkat.Imap imapChlktClientsrc = null, imapChlktClientDes = null;
            try
            {


                // Same summary id as in MigrateImapMailbox, so these updates land on the row
                // written there.
                string strSummaryId = Path.GetFileNameWithoutExtension(strSourceImapUser) + "_" + strDestinationMailbox + ".xml";

                string strErrorMsg = string.Empty;
                imapChlktClientsrc = checkImapConnection(imapChlktClientsrc, imapCredtionalSrc, ref strErrorMsg);
                if (imapChlktClientsrc != null)
                {



                    try
                    {

                        int messageCount = 0;
                        if (setImapFolder(imapChlktClientsrc, item.getFolderId(), ref strErrorMsg))
                        {
                          

                            bool isMessageListReceived = false;
                            int errorCount = 0;
                            // Search is retried until the server returns a list. After the fourth
                            // failure, or on cancellation, a folder status is written and the loop
                            // ends.
                            do
                            {

                                // The search is made with UIDs, so the set's ids can be passed
                                // straight to the UID fetch in FetchImapMessage.
                                Chilkat.MessageSet chlktMessages = imapChlktClientsrc.Search("ALL", true);
                                if (chlktMessages != null)
                                {
                                    isMessageListReceived = true;

                                    if (chlktMessages.Count > 0)
                                    {
                                        // messageCount is set only here, so the failure paths
                                        // below report a count of 0.
                                        messageCount = chlktMessages.Count;
                                        // One local shared by reference with both methods below:
                                        // the reader sets it at the demo limit and the writer
                                        // reads it in its finally block. Because the reader lambda
                                        // captures the variable, both see the same storage, and
                                        // the flag is set before CompleteAdding lets the writer
                                        // finish.
                                        bool IsLicenseLimitExceed = false;
                                        migrationDetailObj.UpdateMigrationSummaryDetail(null, "Running", strSummaryId, 0, item, strDestinationfolderName, 0, messageCount.ToString());
                                        migrationDetailObj.UpdateTempMigrationSummaryDetail(null, "Running", "0", item.getFolderId(), strDestinationfolderName, "0", messageCount.ToString());

                                        // An unbounded collection, so the reader's Add calls never
                                        // block, even after the writer stops consuming on
                                        // cancellation.
                                        BlockingCollection<CImapMail> m_MapiMessageList = new BlockingCollection<CImapMail>();
                                        // Not awaited directly; the writer below waits on it
                                        // implicitly, since GetConsumingEnumerable ends only after
                                        // CompleteAdding.
                                        Task.Run(() =>
                                        {
                                            try
                                            {
                                                ReadImapMessages(m_MapiMessageList, imapChlktClientsrc, chlktMessages, imapCredtionalSrc, cMigrationLogs, migrationDetailObj, strDestinationfolderName, item.getFolderId(), strSourceImapUser, ref IsLicenseLimitExceed);
                                            }
                                            catch (Exception ex)
                                            {

                                                cMigrationLogs.WriteMigrationLogs("Error occurred in catch thread while calling readMessageMthd." + "\r\n" + ex.ToString());
                                            }
                                            finally
                                            {
                                                // CompleteAdding in finally ends the writer's loop
                                                // even when reading throws; without it the writer
                                                // would block forever. It runs only after
                                                // ReadImapMessages has waited for all fetch tasks,
                                                // so no Add follows it.
                                                m_MapiMessageList.CompleteAdding();

                                            }
                                        });
                                        WriteImapMessages(m_MapiMessageList, imapCredtionalDes, strDestinationFolderId, strSourceImapUser, strDestinationMailbox, migrationDetailObj, strDestinationfolderName, item, messageCount, cMigrationLogs, ref IsLicenseLimitExceed);
                                    }
                                    else
                                    {
                                        // An empty folder reaches GetFolderStatus with all counts
                                        // zero, giving Success unless the job is cancelled.
                                        string strFolderStatus = GetFolderStatus(messageCount, 0, 0, m_cancellationTokenSource);
                                        migrationDetailObj.UpdateMigrationSummaryDetail(null, strFolderStatus, strSummaryId, 0, item, strDestinationfolderName, 0, messageCount.ToString());
                                    }
                                }
                                else
                                {
                                    checkNetwork();

                                    if (errorCount > 2 || m_cancellationTokenSource.IsCancellationRequested) { string strFolderStatus = m_cancellationTokenSource.IsCancellationRequested ? "Cancelled by User." : "Failed"; migrationDetailObj.UpdateMigrationSummaryDetail(imapChlktClientsrc.LastErrorText, strFolderStatus, strSummaryId, 0, item, strDestinationfolderName, 0, messageCount.ToString()); break; }


                                    errorCount++;
                                }



                            }
                            while (isMessageListReceived == false);

                        }

                        else
                        {
                            // The folder select failed after its retries; the library's last error
                            // becomes the folder message.
                            string MigrationStatus = "Failed";
                            migrationDetailObj.UpdateMigrationSummaryDetail(imapChlktClientsrc.LastErrorText, MigrationStatus, strSummaryId, 0, item, strDestinationfolderName, 0, messageCount.ToString());

                        }





                    }
                    catch (Exception ex)
                    {


                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch." + "\r\n" + ex.ToString());


                    }
                }
                else
                {
                    // Connection failure: both rows are marked Failed, with the destination
                    // identifier in the folder name position.
                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMsg, "Failed", "0", item.getFolderId(), strDestinationMailbox, "0");
                    migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMsg, "Failed", strSummaryId, 0, item, strDestinationMailbox, 0);
                }


            }
            catch (Exception ex)
            {
                var msgEx = ex.Message;
                cMigrationLogs.WriteMigrationLogs("Error occurred in catch ." + "\r\n" + ex.ToString());
            }
            finally
            {
                if (imapChlktClientsrc != null)
                {
                    imapChlktClientsrc.Disconnect();
                }
                if (imapChlktClientDes != null)
                {
                    imapChlktClientDes.Disconnect();
                }
                // The temporary row is removed on every path, so a finished folder leaves no
                // temporary entry behind.
                migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
            }
        }
        /// <summary>
        /// Maps counts to a folder status, and cancellation always takes precedence. Examples for a
        /// total of 10: processed 7 and filtered 3 gives "Success"; processed 0 and filtered 0
        /// gives "Failed"; processed 0 and filtered 4 gives "Failed"; processed 5 and filtered 2
        /// gives "Partially Success". An empty folder (0, 0, 0) gives "Success". If processed plus
        /// filtered exceeds the total, no branch matches and an empty string is returned.
        /// </summary>
        private string GetFolderStatus(int itotalCount, int iProcessedCount, int iFilteredCount, CancellationTokenSource m_cancellationTokenSource)
        {
            string strStatus = string.Empty;
            try
            {

                // The parameter shadows the field of the same name; each caller passes the field.
                if (m_cancellationTokenSource.IsCancellationRequested == true)
                {
                    strStatus = "Cancelled by User.";
                    return strStatus;
                }
                else if (iProcessedCount + iFilteredCount == itotalCount)
                {
                    strStatus = "Success";
                    return strStatus;
                }
                else if (iProcessedCount + iFilteredCount == 0 && itotalCount > 0)
                {
                    strStatus = "Failed";
                    return strStatus;
                }
                else if (iProcessedCount == 0 && itotalCount > 0)
                {
                    strStatus = "Failed";
                    return strStatus;
                }

                else if (iProcessedCount + iFilteredCount < itotalCount)
                {
                    strStatus = "Partially Success"; return strStatus;
                }


            }
            catch (Exception ex)
            {
                var msgEx = ex.Message;
            }
            return strStatus;
        }

        /// <summary>
        /// Consumer side of a folder: takes each fetched message, applies pause, cancellation, the
        /// date filter and the incremental check, appends it to the destination folder, and updates
        /// the temporary row with running counts after each message. The final folder status is
        /// written in finally, so it is recorded after an exception or a cancel as well. A message
        /// whose destination connection cannot be made is neither processed nor filtered, which
        /// lowers the final status.
        /// </summary>
        private void WriteImapMessages(BlockingCollection<CImapMail> m_EmailMessageList, CImapCredtional destcredtInfoObj, string strDestinationFolderId, string strSourceImapUser, string strDestinationMailbox, CImapToImapReadWriteMigrationDetail migrationDetailObj, string strDestinationfolderName, IFolderInfo item, int itotalCount, CMigrationLogs cMigrationLogs, ref bool isLicenseLimitExceed)
        {

            int iProcessedCount = 0;
            int iFilteredCount = 0;
            int iErrorCount = 0;


            string strerrorMsgList = string.Empty;
            bool isAlreadyMigrated = false;
            Chilkat.Imap imapChlktClientDes = null;

            // Returns null unless the incremental check is on; isAlreadyMigrated becomes true when
            // OpenDb reports an existing record for this source, destination and folder path.
            CReadWriteMigCentralDb cReadWriteMigCentralDb = CreateDbPath(strSourceImapUser, strDestinationMailbox, item.getFolderPath(), CModules.IMAP_TO_IMAP, ref isAlreadyMigrated);

            try
            {


                // Blocks waiting for items and ends once the reader has called CompleteAdding and
                // the collection is empty.
                foreach (var bufferMessage in m_EmailMessageList.GetConsumingEnumerable())
                {
                    try
                    {
                        string strErrMsg = string.Empty;

                        // The same client is reused while connected and logged in, so a connection
                        // is opened only for the first message or after a drop.
                        imapChlktClientDes = checkImapConnection(imapChlktClientDes, destcredtInfoObj, ref strErrMsg);
                        if (imapChlktClientDes != null)
                        {
                            JobPaused(item.getFolderId(), strErrMsg, strSourceImapUser, migrationDetailObj);
                            if (m_cancellationTokenSource.IsCancellationRequested == false)
                            {

                                // Only the date parts are compared and both bounds are inclusive:
                                // a message at any time on the end day is kept, and one a day
                                // later is counted as filtered.
                                if (m_ImapO365filter.GetDateModificationCheck())
                                {
                                    if (bufferMessage.ChlktEmail.LocalDate.Date >= m_ImapO365filter.GetStartDate().Date && m_ImapO365filter.GetEndDate().Date >= bufferMessage.ChlktEmail.LocalDate.Date)
                                    {

                                    }
                                    else
                                    {

                                        iFilteredCount++;
                                        migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                        // A filtered message skips the append and adds nothing to
                                        // the error list.
                                        continue;
                                    }


                                }

                                // With the incremental check on, every appended UID is recorded in
                                // the folder's database; on a later run with a record present,
                                // UIDs already recorded are counted as filtered instead of copied
                                // again.
                                if (m_ImapO365filter.GetSkipIncrementalCheck() == true)
                                {

                                    if (isAlreadyMigrated == true)
                                    {
                                        if (cReadWriteMigCentralDb.IsMessageExist(bufferMessage.ChlktEmail.GetImapUid().ToString()) == false)
                                        {

                                            bool b_IsIncrementalMailMigrated = MigrateMail(bufferMessage, strDestinationFolderId, strDestinationMailbox, imapChlktClientDes, destcredtInfoObj, cMigrationLogs, ref strErrMsg);
                                            if (b_IsIncrementalMailMigrated)
                                            {
                                                iProcessedCount++;
                                                // An append can succeed with a non-empty error text;
                                                // the message then counts as both processed and an
                                                // error.
                                                if (!string.IsNullOrEmpty(strErrMsg.Trim()))
                                                {
                                                    iErrorCount++;
                                                    // Error lines are numbered: the third error, for
                                                    // subject "Report" with text "timeout", becomes "3
                                                    // Message Subject: Report Error occurred: timeout"
                                                    // plus a line break.
                                                    string concatString = iErrorCount.ToString() + " Message Subject: " + bufferMessage.ChlktEmail.Subject + " Error occurred: " + strErrMsg + "\r\n";
                                                    strErrMsg = concatString;

                                                }


                                                migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);

                                                // Recorded only after a successful append, so a
                                                // message that failed is tried again on the next
                                                // incremental run.
                                                cReadWriteMigCentralDb.InsertMessageId(bufferMessage.ChlktEmail.GetImapUid().ToString());
                                            }
                                            else
                                            {
                                                iErrorCount++;
                                                string concatString = iErrorCount.ToString() + " Message Subject: " + bufferMessage.ChlktEmail.Subject + " Error occurred: " + strErrMsg + "\r\n";
                                                strErrMsg = concatString;
                                                migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);

                                            }
                                        }
                                        else
                                        {
                                            iFilteredCount++;
                                            migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                        }

                                    }else
                                    {
                                        // A first run with the record just created: every message
                                        // is copied and each UID is recorded for later runs.
                                        bool b_IsMailMigrated = MigrateMail(bufferMessage, strDestinationFolderId, strDestinationMailbox, imapChlktClientDes, destcredtInfoObj, cMigrationLogs, ref strErrMsg);
                                        if (b_IsMailMigrated)
                                        {
                                            iProcessedCount++;
                                            if (!string.IsNullOrEmpty(strErrMsg.Trim()))
                                            {
                                                iErrorCount++;
                                                string concatString = iErrorCount.ToString() + " Message Subject: " + bufferMessage.ChlktEmail.Subject + " Error occurred: " + strErrMsg + "\r\n";
                                                strErrMsg = concatString;

                                            }


                                            migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);

                                            cReadWriteMigCentralDb.InsertMessageId(bufferMessage.ChlktEmail.GetImapUid().ToString());
                                        }
                                        else
                                        {
                                            iErrorCount++;
                                            string concatString = iErrorCount.ToString() + " Message Subject: " + bufferMessage.ChlktEmail.Subject + " Error occurred: " + strErrMsg + "\r\n";
                                            strErrMsg = concatString;
                                            migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);

                                        }
                                    }
                                }
                               

                                else
                                {
                                    // Without the incremental check no database exists and no UID
                                    // is recorded.
                                    bool b_IsMailMigrated = MigrateMail(bufferMessage, strDestinationFolderId, strDestinationMailbox, imapChlktClientDes, destcredtInfoObj, cMigrationLogs, ref strErrMsg);
                                    if (b_IsMailMigrated)
                                    {
                                        iProcessedCount++;
                                        if (!string.IsNullOrEmpty(strErrMsg.Trim()))
                                        {
                                            iErrorCount++;
                                            string concatString = iErrorCount.ToString() + " Message Subject: " + bufferMessage.ChlktEmail.Subject + " Error occurred: " + strErrMsg + "\r\n";
                                            strErrMsg = concatString;

                                        }


                                        migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);

         
                                    }
                                    else
                                    {
                                        iErrorCount++;
                                        string concatString = iErrorCount.ToString() + " Message Subject: " + bufferMessage.ChlktEmail.Subject + " Error occurred: " + strErrMsg + "\r\n";
                                        strErrMsg = concatString;
                                        migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);

                                    }
                                }

                                // strErrMsg has already been formatted above, so only numbered
                                // lines join the folder's error list.
                                if (!string.IsNullOrEmpty(strErrMsg.Trim()))
                                {
                                    strerrorMsgList = strerrorMsgList + strErrMsg;
                                }

                            }
                            else
                            {
                                // Remaining items stay in the collection; the reader stops
                                // scheduling at its own next cancellation check.
                                migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrMsg, "Cancelled by User.", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                
                                    break;
                            }
                        }



                    }
                    catch (Exception ex)
                    {

                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch while writing messages in WriteImapMessagesMthd" + "\r\n" + ex.ToString());


                    }

                }



            }

            catch (Exception ex)
            {
                cMigrationLogs.WriteMigrationLogs("Error occurred in main catch while writing messages in WriteImapMessagesMthd" + "\r\n" + ex.ToString());

            }
            finally
            {


                string strSummaryId = Path.GetFileNameWithoutExtension(strSourceImapUser) + "_" + strDestinationMailbox + ".xml";
                // At the demo limit the folder is marked Success with the limit message appended,
                // although only part was copied: 250 messages with 100 copied would otherwise give
                // Partially Success.
                if (isLicenseLimitExceed == true)
                {

                    if (string.IsNullOrEmpty(strerrorMsgList.Trim()))
                    {
                        strerrorMsgList = "License Limit Exceeded.You have limit of 100 items per folder to migrate in trial version.";

                    }
                    else
                    {
                        strerrorMsgList = strerrorMsgList + "\r\n" + "License Limit Exceeded.You have limit of 100 items per folder to migrate in trial version.";

                    }

                    string strFolderStatus = "Success";
                    migrationDetailObj.UpdateMigrationSummaryDetail(strerrorMsgList, strFolderStatus, strSummaryId, iProcessedCount, item, strDestinationfolderName, iFilteredCount, null);

                }
                else
                {
                    // For example, 250 total with 240 processed, 5 filtered and 5 failed or
                    // skipped gives Partially Success.
                    string strFolderStatus = GetFolderStatus(itotalCount, iProcessedCount, iFilteredCount, m_cancellationTokenSource);
                    migrationDetailObj.UpdateMigrationSummaryDetail(strerrorMsgList, strFolderStatus, strSummaryId, iProcessedCount, item, strDestinationfolderName, iFilteredCount, null);
                }

                migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());

                if (imapChlktClientDes != null)
                {
                    imapChlktClientDes.Disconnect();
                }
                // Null when the incremental check is off.
                if(cReadWriteMigCentralDb!=null)
                {
                    cReadWriteMigCentralDb.CloseDb();
                }
            }
        }

        /// <summary>
        /// Opens the per-folder record used by the incremental check, keyed by source, destination,
        /// folder path and module. The result of OpenDb is passed back as IsAlreadyMigrated, and
        /// CreateTable runs afterwards, so a first run also has a table ready for inserts.
        /// </summary>
        private CReadWriteMigCentralDb CreateDbPath(string strSourceImapUser, string strDestinationMailbox, string strfolderpath,CModules iMAP_TO_Imap, ref bool IsAlreadyMigrated)
        {
            CReadWriteMigCentralDb cReadWriteMigCentralDb = null;
            try
            {
                if (m_ImapO365filter.GetSkipIncrementalCheck())
                {
                    cReadWriteMigCentralDb = new CReadWriteMigCentralDb(strSourceImapUser, strDestinationMailbox, strfolderpath, iMAP_TO_Imap);
                    IsAlreadyMigrated = cReadWriteMigCentralDb.OpenDb();

                    cReadWriteMigCentralDb.CreateTable();

                }

            }
            catch (Exception ex)
            {
                var eMsg = ex.Message;
            }
            return cReadWriteMigCentralDb;
        }

        /// <summary>
        /// Producer side of a folder: walks the UID set by index and schedules one fetch task per
        /// message, up to three at once, each adding its result to the collection. It returns only
        /// after every scheduled fetch has finished, which MigrateFoldersMessages relies on before
        /// calling CompleteAdding.
        /// </summary>
        private void ReadImapMessages(BlockingCollection<CImapMail> m_MapiMessageList, Chilkat.Imap imapChlktClient, 
            Chilkat.MessageSet chlktMessages, CImapCredtional imapCredtional, CMigrationLogs cMigrationLogs,
            CImapToImapReadWriteMigrationDetail migrationDetailObj, string strDestinationfolderName, string strSourcefolderId, string strSourceImapUser, ref bool isLicenseLimitExceed)
        {
            try
            {
                int min = 0;
                int max = 0;

                // A single message uses one slot; any larger set runs three fetches at once.
                if (chlktMessages.Count == 1)
                {
                    min = 1;
                    max = 1;
                }
                else
                {
                    min = 3;
                    max = 3;
                }

                List<Task> tasks = new List<Task>();


                var SemaphoreForImapMessageControl = new System.Threading.Semaphore(min, max);
                int iMessage = 0;
                int totalMessageCount = chlktMessages.Count;
                Task task;
                while (iMessage < totalMessageCount)
                {
                    try
                    {

                        string strLicMsg = string.Empty;
                        // Demo mode caps scheduling at 100 messages per folder: with 250 messages
                        // the loop stops when the index reaches 100 and raises the flag the writer
                        // reports.
                        int noOfItemsToMigCount = 100;
                        if (m_licenseValidator.CheckForDemo(ref strLicMsg))
                        {
                            if (noOfItemsToMigCount == iMessage)
                            {
                                isLicenseLimitExceed = true;
                                break;
                            }
                        }

                        string strErrorMessage = string.Empty;
                        // Reconnects only if the client dropped; the result replaces the captured
                        // variable that fetch tasks read when they run.
                        imapChlktClient = checkImapConnection(imapChlktClient, imapCredtional, ref strErrorMessage);
                        JobPaused(strSourcefolderId, null, strSourceImapUser, migrationDetailObj);

                        if (imapChlktClient != null)
                        {
                            // Reselects the folder after a possible reconnect; setImapFolder
                            // returns at once when the folder is already selected, and its result
                            // is not checked here.
                            setImapFolder(imapChlktClient, strSourcefolderId, ref strErrorMessage);
                            if (m_cancellationTokenSource.IsCancellationRequested == false)
                            {
                                // uid is declared inside the loop, so each task captures its own
                                // value, while imapChlktClient is one captured variable that all
                                // tasks read when they start.
                                uint uid = chlktMessages.GetId(iMessage);
                                SemaphoreForImapMessageControl.WaitOne();
                                tasks.Add(Task.Run(() =>
                               {
                                   try
                                   {
                                       FetchImapMessage(uid, imapChlktClient, imapCredtional, strSourcefolderId, m_MapiMessageList, cMigrationLogs);
                                   }
                                   catch (Exception ex)
                                   {

                                       cMigrationLogs.WriteMigrationLogs("Error occurred in catch while calling ReadImapMessagesMthd." + "\r\n Uid:" + uid.ToString() + "\r\n" + ex.ToString());

                                   }
                                   finally
                                   {

                                       SemaphoreForImapMessageControl.Release();
                                   }
                               }));
                                // The index advances only after a fetch has been scheduled. When
                                // the connection could not be made, scheduling stops and the
                                // remaining messages are not fetched.
                                iMessage++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            // logs
                            cMigrationLogs.WriteMigrationLogs("Error occurred while checking connection ReadImapMessagesMthd." + "\r\n" + strErrorMessage);
                            break;

                        }
                    }
                    catch (Exception ex)
                    {

                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch ReadImapMessagesMthd." + "\r\n" + ex.ToString());

                    }
                }
                // Waiting here lets the caller complete the collection without racing a late Add.
                task = Task.WhenAll(tasks);
                task.Wait();
            }
            catch (Exception ex)
            {

                cMigrationLogs.WriteMigrationLogs("Error occurred in  main catch ReadImapMessagesMthd." + "\r\n" + ex.ToString());

            }
        }

        #endregion

        #region Connection


        /// <summary>
        /// Returns the given client when it is still connected and logged in, and otherwise a new
        /// connection from GenrateImapConnection. Callers must use the returned client, which can
        /// be null; on an exception the result is null and the message goes to strErrorMessage.
        /// </summary>
        private Chilkat.Imap checkImapConnection(Chilkat.Imap imapChlktClient, CImapCredtional imapCredtional, ref string strErrorMessage)
        {
            Chilkat.Imap chlktClientdes = null;
            try
            {
                if (imapChlktClient != null)
                {
                    if (imapChlktClient.IsConnected() == true && imapChlktClient.IsLoggedIn() == true)
                    {
                        return imapChlktClient;

                    }
                    else
                    {
                        chlktClientdes = GenrateImapConnection(imapCredtional, ref strErrorMessage);
                    }
                }
                else
                {
                    chlktClientdes = GenrateImapConnection(imapCredtional, ref strErrorMessage);
                }
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
            }
            return chlktClientdes;
        }

        /// <summary>
        /// Makes up to three attempts to connect and log in through CImapConnection; an attempt
        /// succeeds only when a client comes back with no error text. After each failure it waits
        /// in checkNetwork, ten seconds when the network is up, and before the second and third
        /// attempts it sleeps ten seconds more, so three failures take at least fifty seconds.
        /// After the third failure the last client and its error text are returned.
        /// </summary>
        public Chilkat.Imap GenrateImapConnection(CImapCredtional imapCredtional, ref string strErrorMessage)
        {
            Chilkat.Imap chlktClient = null;
            try
            {
                CImapConnection cImp = new CImapConnection();
                bool IsSucuess = false;

                int errorCount = 0;
                do
                {
                    try
                    {
                        // Cleared before each attempt so that a later success is not masked by an
                        // earlier message.
                        strErrorMessage = string.Empty;
               
                        chlktClient = cImp.CreateConnectionUsingChilkat(imapCredtional, ref strErrorMessage);
                        if (chlktClient != null && string.IsNullOrEmpty(strErrorMessage))
                        {
                            IsSucuess = true;
                        }
                        else
                        {
                            checkNetwork();
                            errorCount++;

                            if (errorCount > 2)
                            {
                                return chlktClient;
                            }
                            Thread.Sleep(10000);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception is recorded but not counted, so another attempt follows.
                        strErrorMessage = ex.Message;
                    }

                }
                while (IsSucuess == false);
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
            }
            return chlktClient;
        }

        /// <summary>
        /// Selects a folder, skipping the select when it is already the selected mailbox by
        /// case-insensitive name. Otherwise it calls SelectMailbox up to four times, waiting in
        /// checkNetwork after each failure, and sets the error text only after the last one. With a
        /// null client it returns false with no message.
        /// </summary>
        public bool setImapFolder(Chilkat.Imap imapChlktClient, string strSourceFolderId, ref string strErrorMessage)
        {
            bool isFolderExist = false;

            try
            {
                int errorCount = 0;
                if (imapChlktClient != null)
                {
                    string selectedmb = string.Empty;
                     selectedmb= imapChlktClient.SelectedMailbox;
                    if(!string.IsNullOrEmpty(selectedmb))
                    {
                        if(selectedmb.ToLower()==strSourceFolderId.ToLower())
                        {
                            isFolderExist = true;
                            return isFolderExist;
                        }
                    }
                    errorCount = 0;
                    do
                    {
                        strErrorMessage = string.Empty;
                        isFolderExist = imapChlktClient.SelectMailbox(strSourceFolderId);

                        if (isFolderExist == false)
                        {
                            checkNetwork();
                            // Failures at counts 0, 1 and 2 retry; the fourth failure, at count 3,
                            // stops with the library's last error.
                            if (errorCount > 2) { strErrorMessage = imapChlktClient.LastErrorText;  break; }

                            errorCount++;
                        }

                    }
                    while (isFolderExist == false);


                }
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
            }
            return (isFolderExist);
        }

        #endregion

        /// <summary>
        /// Fetches one message by UID with its attachments, reads its flags and adds it to the
        /// collection. On a null fetch it reconnects, reselects the folder and tries again, up to
        /// three attempts with ten-second pauses between them. After the third it logs and adds
        /// nothing, so the writer never sees that message and it counts toward neither processed
        /// nor filtered.
        /// </summary>
        private void FetchImapMessage(uint uid, Chilkat.Imap imapChlktClient, CImapCredtional imapCredtional, string strSourcefolderId, BlockingCollection<CImapMail> m_MapiMessageList, CMigrationLogs cMigrationLogs)
        {
            try
            {
                int errorCount = 0;
                bool IsTryContinue = true;
                do
                {
                    try
                    {
                        if (imapChlktClient != null)
                        {

                            imapChlktClient.AutoDownloadAttachments = true;
                            // PeekMode keeps the fetch from marking the source message as seen, so
                            // the \Seen flag read next still reflects the source state.
                            imapChlktClient.PeekMode = true;
                            Chilkat.Email email = imapChlktClient.FetchSingle(uid, true);

                            if (email != null)
                            {
                                CImapMail cMailObj = new CImapMail();





                                // Flags are matched as lower-case substrings: a reply containing
                                // "\Seen \Answered" sets isRead and isAnswered, which MigrateMail
                                // passes to the append.
                                string strflags = imapChlktClient.FetchFlags(uid, true);
                                if (strflags.ToLower().Contains(@"\seen"))
                                {
                                    cMailObj.isRead = true;
                                }
                                if (strflags.ToLower().Contains(@"\flagged"))
                                {
                                    cMailObj.isFlagged = true;
                                }
                                if (strflags.ToLower().Contains(@"\draft"))
                                {
                                    cMailObj.isdraft = true;
                                }
                                if (strflags.ToLower().Contains(@"\answered"))
                                {
                                    cMailObj.isAnswered = true;
                                }

                                cMailObj.ChlktEmail = email;

                                IsTryContinue = false;
                                // Up to three fetch tasks add at once; BlockingCollection supports
                                // concurrent Add calls.
                                m_MapiMessageList.Add(cMailObj);
                            }
                            else
                            {
                                string strMsg = imapChlktClient.LastErrorText;
                                string strErrMsg = string.Empty;

                                checkNetwork();

                                // The reconnected client is held only in this call's parameter;
                                // other fetch tasks keep reading the variable captured in
                                // ReadImapMessages.
                                imapChlktClient = checkImapConnection(imapChlktClient, imapCredtional, ref strErrMsg);
                                if (imapChlktClient != null)
                                {
                                    strErrMsg = string.Empty;
                                    if (!setImapFolder(imapChlktClient, strSourcefolderId, ref strErrMsg))
                                    { cMigrationLogs.WriteMigrationLogs("Error occurred in while setImapFolderMthd." + "\r\n" + strErrMsg); }
                                }
                                errorCount++;
                                // Three attempts in all: failures one and two sleep and retry, the
                                // third stops.
                                if (errorCount >= 3)
                                {
                                    IsTryContinue = false;

                                    cMigrationLogs.WriteMigrationLogs("Error occurred in while FetchImapMessageMthd." + "\r\n" + strMsg + "\r\n" + strErrMsg);
                                    break;

                                }
                                // Ten seconds between attempts, on top of the wait inside
                                // checkNetwork.
                                Thread.Sleep(10000);

                            }
                        }
                        else
                        {
                            IsTryContinue = false;
                            cMigrationLogs.WriteMigrationLogs("Error occurred imapclient is null");

                        }

                    }
                    catch (Exception ex)
                    {

                        // An exception leaves IsTryContinue unchanged, so the fetch is attempted
                        // again without being counted.
                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch FetchImapMessageMthd." + "\r\n" + ex.ToString());

                    }

                } while (IsTryContinue);

            }
            catch (Exception ex)
            {

                cMigrationLogs.WriteMigrationLogs("Error occurred in  main catch FetchImapMessageMthd." + "\r\n" + ex.ToString());

            }
        }



        #endregion

        #region Write

        /// <summary>
        /// Appends one message's MIME to the destination folder with its read, flagged, answered
        /// and draft flags. A failed append is followed by checkNetwork and a reconnect, and the
        /// library's last error text is returned; the append is not repeated within this call. The
        /// reconnected client is not passed back, and WriteImapMessages checks its own client
        /// before the next message.
        /// </summary>
        private bool MigrateMail(CImapMail ChlktEmailObj, string strDestinationFolderId, string strDestinationMailbox, Chilkat.Imap imapChlktClientDes, CImapCredtional destcredtInfoObj, CMigrationLogs cMigrationLogs, ref string strErrorMessage)
        {
            bool IsSuccess = false;


            try
            {
            


                int errorCount = 0;
                string strHost = destcredtInfoObj.HostName;
                do
                {
                    strErrorMessage = string.Empty;
               

                    if (imapChlktClientDes.AppendMimeWithFlags(strDestinationFolderId, ChlktEmailObj.ChlktEmail.GetMime(), ChlktEmailObj.isRead, ChlktEmailObj.isFlagged, ChlktEmailObj.isAnswered, ChlktEmailObj.isdraft))
                    {
                        IsSuccess = true;
                    }
                    else
                    {
                        checkNetwork();

                        imapChlktClientDes = checkImapConnection(imapChlktClientDes, destcredtInfoObj, ref strErrorMessage);
                        if (imapChlktClientDes != null)
                        {
                            if (errorCount > 3) strErrorMessage = string.Empty;
                        }
                        strErrorMessage = imapChlktClientDes.LastErrorText;
                        break;

                    }
                } while (IsSuccess == false);

            }
            catch (Exception ex)
            {
                cMigrationLogs.WriteMigrationLogs("Error occur while creating mail MigrateMailMthd" + "\r\n" + ex.ToString());
            }
            return IsSuccess;
        }

        /// <summary>
        /// Builds the destination path for a source folder and makes sure each level exists,
        /// selecting it or else creating it, on a connection of its own that the finally block
        /// disconnects. Source paths use backslashes; they are rewritten with the destination
        /// separator, prefixed with the optional top-level folder and, when the quota root contains
        /// Mailbox, with Inbox. The returned id keeps the server separator for appends; the
        /// returned name uses backslashes.
        /// </summary>
        private bool CheckFolderElseCreate(CImapCredtional imapCredtionalDes, string SourceFolderName, ref string strDestinationFolderId, ref string strDestinationfolderName, string strseparatorre, string strQuotaRoot, ref string strErrorMessage)
        {

            bool isDestinationFolderExist = false;
            Chilkat.Imap chlktClient = null;
            try
            {

                // If creating a level fails and its segment is contained, without regard to case,
                // in one of these names, the level is retried with an underscore suffix.
                List<string> defaultFolders = new List<string>()
                {
                "Inbox","Spam","Draft","Drafts","Sent","Outbox","Trash","Templates","Snoozed"
                };

                List<string> lstfolder = new List<string>();
                chlktClient = checkImapConnection(chlktClient, imapCredtionalDes, ref strErrorMessage);
                if (chlktClient != null)
                {

                    string strSeperatorchar = string.Empty;
                    strSeperatorchar = chlktClient.SeparatorChar;
                    
                    // The separator found at mailbox level wins over what this new client reports.
                    if (strseparatorre != strSeperatorchar)
                    {
                        strSeperatorchar = strseparatorre;

                        chlktClient.SeparatorChar = strseparatorre;
                    }
                    // With "." as separator and top-level folder "Imported", "Work\Projects"
                    // becomes "Imported.Work.Projects".
                    if (m_ImapO365filter.GetFullHirerachySeparateCheck() == true)
                    {
                        string FolderNameToCreate = m_ImapO365filter.GetFullHirerachySepratefolder();
                        SourceFolderName = SourceFolderName.Replace("\\", strSeperatorchar);
                        SourceFolderName = FolderNameToCreate + strSeperatorchar + SourceFolderName;
                    }
                    else
                    {
                        SourceFolderName = SourceFolderName.Replace("\\", strSeperatorchar);
                    }
                    if (!string.IsNullOrEmpty(strQuotaRoot))
                    {
                        // When the quota root name contains Mailbox, the path is placed under
                        // Inbox: "Work.Projects" becomes "Inbox.Work.Projects".
                        if (strQuotaRoot.Contains("Mailbox"))
                        {
                            SourceFolderName = "Inbox" + strSeperatorchar + SourceFolderName;
                        }
                    }
                    // Each pass of the loop below extends strg by one level, so "Imported",
                    // "Imported.Work" and "Imported.Work.Projects" are selected or created in that
                    // order.
                    var folderlists = SourceFolderName.Split(strSeperatorchar.ToCharArray());

                    var strg = "";

                    foreach (var folder in folderlists)
                    {

                        string folderbuilt = folder.Trim();
                        // The first segment is used as it stands, while later ones are trimmed.
                        strg = String.IsNullOrEmpty(strg) ? folder : strg + strSeperatorchar + folderbuilt;
                        do
                        {
                            try
                            {
                                isDestinationFolderExist = false;
                                if (!chlktClient.SelectMailbox(strg))
                                {

                                    int errorCount = 0;
                                    isDestinationFolderExist = false;
                                    do
                                    {
                                        isDestinationFolderExist = chlktClient.CreateMailbox(strg);
                                        if (isDestinationFolderExist == false)
                                        {
                                            checkNetwork();

                                            // Example: creating "Trash" fails and matches a
                                            // default name, so strg becomes "Trash_"; if that does
                                            // not select, the next pass creates "Trash_", and
                                            // deeper levels are built under it. A segment "box"
                                            // also matches, since Inbox contains it.
                                            if (defaultFolders.Exists(x => x.ToLower().Contains(folder.ToLower())))
                                            {
                                                if (strg.EndsWith("_") == false)
                                                {
                                                    strg = strg + "_";
                                                    if (chlktClient.SelectMailbox(strg))
                                                    {
                                                        isDestinationFolderExist = true;
                                                        strDestinationfolderName = strg;
                                                        strDestinationFolderId = strg;
                                                    }
                                                }
                                            }

                                            // Up to four create attempts per level; the fourth
                                            // failure stops the walk with the library's last
                                            // error.
                                            if (errorCount > 2) { strErrorMessage = chlktClient.LastErrorText; break; }
                                            errorCount++;

                                        }
                                        else
                                        {
                                          
                                            strDestinationfolderName = strg;
                                            strDestinationFolderId = strg;
                                        }

                                    }
                                    while (isDestinationFolderExist == false);

                                    if (isDestinationFolderExist == false)
                                    {
                                        // This break leaves the surrounding do loop, and the check
                                        // after it leaves the foreach, so no deeper level is
                                        // tried.
                                        break;
                                    }
                                }

                                else
                                {
           
                                    isDestinationFolderExist = true;
                                    strDestinationfolderName = strg;
                                    strDestinationFolderId = strg;
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception leaves isDestinationFolderExist false, so the
                                // enclosing do loop tries the same level again.
                                var msg = ex.Message;

                            }
                        } while (isDestinationFolderExist == false);

                        if (isDestinationFolderExist == false)
                        {
                            break;
                        }
                    }
                    if(isDestinationFolderExist==true)
                    {
                        // For example, id "Imported.Work.Projects" is returned with name
                        // "Imported\Work\Projects".
                        strDestinationfolderName = strDestinationfolderName.Replace(strSeperatorchar, "\\");
                    }
                    
                }
            }
            catch (Exception ex)
            {
                var eMsg = ex.Message;

            }
            finally
            {
                if (chlktClient != null)
                {
                    chlktClient.Disconnect();
                }
            }
            return isDestinationFolderExist;
        }

        #endregion

        #region Job Stop Resume

        /// <summary>
        /// Starts the pause tracker: Tracker runs at once and then every 2000 ms on a thread-pool
        /// thread. An exception while building the timer is gathered into a local message and
        /// dropped.
        /// </summary>
        void CreateTimer()
        {
            try
            {
                m_timerToTrackPauseAndResume = new System.Threading.Timer((e) =>
                {
                    Tracker();

                }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                Exception st = ex;
                while (ex.InnerException != null)
                {
                    msg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                msg = msg + "StackTrace" + st.StackTrace;
            }
        }

        /// <summary>
        /// Runs on the kill timer. When the stored job state is Closed it cancels the shared token,
        /// resets the state to Idle and records the session as aborted by the user. The session id
        /// must parse as an integer for the history update; otherwise the exception is caught after
        /// the cancel and the Idle write have already happened.
        /// </summary>
        private void KillJob(string strProjectGuid, string strJobGuid, string strSessionId)
        {

            try
            {
                CReadWriteJobStatus cReadWriteJobStatus = new CReadWriteJobStatus();

                EnumJobState state = cReadWriteJobStatus.ReadJobStatus(strProjectGuid, strJobGuid);
                if (state == EnumJobState.Closed)
                {
                    m_cancellationTokenSource.Cancel();
                    // Writing Idle means later ticks no longer see Closed, so the cancel and
                    // history update happen once per close request.
                    cReadWriteJobStatus.WriteOrUpdateJobStatus(EnumJobState.Idle, strProjectGuid, strJobGuid);

                    CReadWriteJobHistory cReadWriteJobHistory = new CReadWriteJobHistory();
                    cReadWriteJobHistory.UpdateSessionDetail(new CMigrationSession { MigrationSessionId = strSessionId, EndDateTime = System.DateTime.Now.ToString(), MigrationStatus = "Aborted By User" }, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));


                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                Exception st = ex;
                while (ex.InnerException != null)
                {
                    msg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                msg = msg + "StackTrace" + st.StackTrace;
            }
        }
        /// <summary>
        /// Same schedule as the pause tracker: immediately, then every two seconds.
        /// </summary>
        void CreateTimerTOKillProcess()
        {
            try
            {
                m_timerToKillProcess = new System.Threading.Timer((e) =>
                {
                    KillJob(m_strProjectId, m_strJobId, m_strSessionId);
                }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                Exception st = ex;
                while (ex.InnerException != null)
                {
                    msg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                msg = msg + "StackTrace" + st.StackTrace;
            }
        }
        /// <summary>
        /// Maps the stored job state to the pause flag: Paused sets it, and Running clears it and
        /// rewrites the state as InProgress, so a resume request is acted on once. Any other state
        /// leaves the flag as it is.
        /// </summary>
        void Tracker()
        {
            try
            {
                CReadWriteJobStatus cReadWriteJobStatus = new CReadWriteJobStatus();

                EnumJobState state = cReadWriteJobStatus.ReadJobStatus(m_strProjectId, m_strJobId);
                if (state == EnumJobState.Paused)
                {
                    m_bIsPaused = true;
                }
                else if (state == EnumJobState.Running)
                {
                    m_bIsPaused = false;
                    cReadWriteJobStatus.WriteOrUpdateJobStatus(EnumJobState.InProgress, m_strProjectId, m_strJobId);
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                Exception st = ex;
                while (ex.InnerException != null)
                {
                    msg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                msg = msg + "StackTrace" + st.StackTrace;
            }
        }


        /// <summary>
        /// Called by workers at checkpoints. While the flag is set it marks the summary and folder
        /// rows Paused and sleeps in two-second steps; on resume it marks them Running and returns
        /// false, and it returns true only when cancellation ends the wait. Without a pause it
        /// returns false at once.
        /// </summary>
        public bool JobPaused(string folderId, string Error, string SourcePath, CImapToImapReadWriteMigrationDetail migrationDetailObj)
        {

            try
            {

                if (m_bIsPaused == true)
                {
                    string strEndTime = string.Empty;
                    // The end time is left empty while the job is paused.
                    migrationDetailObj.updateMigrationSummary(SourcePath, Error, "Paused", "Paused", strEndTime);
                    migrationDetailObj.UpdateTempMigrationSummaryDetail(Error, "Paused", null, folderId);

                    while (m_bIsPaused == true && m_cancellationTokenSource.IsCancellationRequested == false)
                    {
                        System.Threading.Thread.Sleep(2000);

                    }
                    if (m_cancellationTokenSource.IsCancellationRequested == false)
                    {
                        migrationDetailObj.updateMigrationSummary(SourcePath, Error, "Running", "Running", strEndTime);
                        migrationDetailObj.UpdateTempMigrationSummaryDetail(Error, "Running", null, folderId);
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return false;
        }


        #endregion

        #region License Validate

        /// <summary>
        /// Loads an Aspose.Email license from an XML document held in memory and returns true when
        /// SetLicense does not throw; an exception leaves the result false.
        /// </summary>
        public bool ValidateLicense()
        {
            bool isValid = false;

            try
            {
                Aspose.Email.License licenseAspose = new Aspose.Email.License();
                string IwouldLikeAspose = "<?xml version=\"1.0\"?>" + "\n" +
 "<License>" + "\n" +
 " <Data>" + "\n" +
 "    <LicensedTo>Sample Vendor Ltd</LicensedTo>" + "\n" +
 "    <EmailTo>licensing@vendor.example</EmailTo>" + "\n" +
 "    <LicenseType>Developer OEM</LicenseType>" + "\n" +
 "    <LicenseNote>One Developer And Unlimited Deployment Locations</LicenseNote>" + "\n" +
 "    <OrderID>ORDER_ID_PLACEHOLDER</OrderID>" + "\n" +
 "    <UserID>USER_ID_PLACEHOLDER</UserID>" + "\n" +
 "    <OEM>This is a redistributable license</OEM>" + "\n" +
 "    <Products>" + "\n" +
 "      <Product>Aspose.Total for .NET</Product>" + "\n" +
 "    </Products>" + "\n" +
 "    <EditionType>Professional</EditionType>" + "\n" +
 "    <SerialNumber>SERIAL_NUMBER_PLACEHOLDER</SerialNumber>" + "\n" +
 "    <SubscriptionExpiry>20211221</SubscriptionExpiry>" + "\n" +
 "    <LicenseVersion>3.0</LicenseVersion>" + "\n" +
 "    <LicenseInstructions>https://purchase.aspose.com/policies/use-license</LicenseInstructions>" + "\n" +
 "  </Data>" + "\n" +
 "<Signature>LICENSE_SIGNATURE_PLACEHOLDER</Signature>" + "\n" +
 "</License>";
                // SetLicense reads the license from a stream, so the text is passed as UTF-8 bytes
                // through a MemoryStream.
                MemoryStream streamAspose = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(IwouldLikeAspose));
                licenseAspose.SetLicense(streamAspose);
                return isValid = true;
            }
            catch (Exception ex)
            {
                var msg = ex.ToString();

            }

            return isValid;
        }

        #endregion

        #region Check Connection

        /// <summary>
        /// Blocks the calling worker while no network interface is available, polling every five
        /// seconds and writing NetworkIssue as the job state on each pass; cancellation ends the
        /// wait. Once the network is up it writes InProgress and sleeps ten seconds, so each call
        /// costs at least ten seconds even when nothing was wrong. The retry loops in this class
        /// use it as their pause between attempts.
        /// </summary>
        public void checkNetwork()
        {
            try
            {
                bool isNetworkAvailable = false;
                string jobState = string.Empty;
                while ((isNetworkAvailable = CheckNetAvailability()) == false)
                {
                    System.Threading.Thread.Sleep(5000);
                    EnumJobState NetworkErrorstate = EnumJobState.NetworkIssue;
                    CImapToImapReadWriteMigrationDetail migrationDetailObj = new CImapToImapReadWriteMigrationDetail(m_strProjectId, m_strJobId, m_strSessionId);
                    migrationDetailObj.updateJobStatus(NetworkErrorstate);

                    if(m_cancellationTokenSource.IsCancellationRequested==true)
                    {
                        break;

                    }
                }

                if (isNetworkAvailable)
                {

                    EnumJobState state = EnumJobState.InProgress;
                    CImapToImapReadWriteMigrationDetail migrationDetailObj = new CImapToImapReadWriteMigrationDetail(m_strProjectId, m_strJobId, m_strSessionId);
                    migrationDetailObj.updateJobStatus(state);
                    System.Threading.Thread.Sleep(10000);
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
        }

        /// <summary>
        /// NetworkInterface.GetIsNetworkAvailable reports whether any network interface is up; it
        /// does not show that the mail servers are reachable. Any exception counts as unavailable.
        /// </summary>
        public bool CheckNetAvailability()
        {

            try
            {
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    return true;
                }
                else
                {
                    return false;
                }


            }
            catch
            {
                return false;
            }

        }

        #endregion
    }
}
