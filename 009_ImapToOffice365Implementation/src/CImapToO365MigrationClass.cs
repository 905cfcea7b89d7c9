/*
 * Moves mail from IMAP accounts into Office 365 mailboxes through Microsoft Graph, one mapping of
 * source account to destination user at a time. Parallelism is bounded at three levels: up to two
 * mailboxes, up to two folders per mailbox, and up to three message fetches per folder.
 * StartMigration first starts two timers that read the stored job status every two seconds. One
 * timer turns a paused or resumed state into the shared m_bIsPaused flag; the other turns an
 * aborted state into cancellation of m_cancellationTokenSource, and the loops below check both
 * between units of work. For each folder, a producer task fetches messages with Chilkat, converts
 * them to Aspose MAPI messages and adds them to a BlockingCollection, while the calling thread
 * drains that collection and uploads each message through Graph. Progress, counts and final
 * statuses go through CImapToO365ReadWriteMigrationDetail, and most remote steps retry a few times
 * after waiting in checkNetwork.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using CCommonClass;
using CLoud_Interfaces;
using GraphHandler;
using GraphTokenGenrator;
using ImapHandler;
using ReadWriteXml;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Email = Chilkat.Email;
using BlockingCollection = System.Collections.Concurrent.BlockingCollection<Aspose.Email.Mapi.MapiMessage>;


namespace ImapToOffice365Implementation
{
    /// <summary>
    /// Holds one migration job: the mapping list, filter settings and job identifiers given at
    /// construction, plus the pause flag and cancellation source that the polling timers update and
    /// every worker thread reads. StartMigration is the entry point, and the other methods run
    /// beneath it, mostly on worker tasks.
    /// </summary>
    public class CImapToO365MigrationClass
    {
        /// <summary>
        /// Written only by Tracker on a timer thread and read by JobPaused on worker threads. It is
        /// volatile so that a worker waiting in JobPaused sees the timer's change.
        /// </summary>
        private volatile bool m_bIsPaused = false;
        private List<IMapping> m_MappingList;
        /// <summary>
        /// Cancelled only by KillJob, when the stored job state is ABORTED. No token is passed into
        /// tasks or library calls; each loop polls IsCancellationRequested itself, so cancellation
        /// takes effect at the next check and never in the middle of a fetch or an upload.
        /// </summary>
        private volatile CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Both timers are created by StartMigration and kept in these fields; their callbacks fire
        /// immediately and then every two seconds.
        /// </summary>
        private Timer m_timerToTrackPauseAndResume = null;
        private Timer m_timerToKillProcess = null;
        /// <summary>
        /// Supplies every user option read below: deleted-folder and empty-folder exclusion, the
        /// date range, incremental tracking, an extra top-level destination folder and the Graph
        /// request timeout.
        /// </summary>
        private ISourceFilter m_ImapO365filter;
        private volatile string m_strProjectId= string.Empty;
        private volatile string m_strJobId = string.Empty;
        private volatile string m_strSessionId = string.Empty;
        /// <summary>
        /// Decides whether each source mailbox may be added under the license. Through
        /// CheckForDemo, it also decides whether the 100-message-per-folder trial cap in
        /// ReadImapMessages applies.
        /// </summary>
        private volatile CCommonClass.ILicenseValidator m_licenseValidator = null;
        /// <summary>
        /// Only stores its arguments; nothing runs until StartMigration. The project, job and
        /// session ids are reused to name log files and to find the job status record that the
        /// timers poll.
        /// </summary>
        public CImapToO365MigrationClass(List<IMapping> mappingList, ISourceFilter ImapO365filter, string strProjectId, string strJobId,  string strSessionId, CCommonClass.ILicenseValidator licenseValidator)
        {
            this.m_MappingList = mappingList;
            this.m_ImapO365filter = ImapO365filter;
            this.m_strProjectId = strProjectId;
            this.m_strJobId = strJobId;
            this.m_strSessionId = strSessionId;
            this.m_licenseValidator = licenseValidator;
        }

        /// <summary>
        /// Runs the whole job on the calling thread and returns only after every started mailbox
        /// task has ended. The timers and the Aspose license are set up before any mailbox starts,
        /// so pause and abort polling is already active. Failures are recorded through the
        /// migration summary and the logs; exceptions outside the per-mailbox loop are absorbed.
        /// </summary>
        public void StartMigration(ref string strErrorMessage)
        {
          
            try
            {
                CreateTimer();
                CreateTimerTOKillProcess();
                ValidateLicense();
                List<Task> taskList = new List<Task>();
                // With an empty mapping list, nothing is scheduled and no Completed summary is
                // written.
                if (this.m_MappingList.Count > 0)
                {
                    int minimum = 0;
                    int maximun = 0;
                    // A single mailbox gets one slot and any longer list gets two, so at most two
                    // mailboxes migrate at once. With three mappings, the third waits at WaitOne
                    // until one of the first two tasks releases its slot.
                    if (this.m_MappingList.Count == 1)
                    {
                        minimum = 1;
                        maximun = 1;
                    }
                    else
                    {
                        minimum = 2;
                        maximun = 2;
                    }
                    Semaphore SemaphoreForImapControl = new Semaphore(minimum, maximun);
                    // One detail writer is shared by all mailbox tasks and is passed down to every
                    // folder and message step.
                    CImapToO365ReadWriteMigrationDetail migrationDetailObj = new CImapToO365ReadWriteMigrationDetail(this.m_strProjectId, this.m_strJobId, this.m_strSessionId);
                    foreach (IMapping mailbox in this.m_MappingList)
                    {
                        try
                        {
                            if (!this.m_cancellationTokenSource.IsCancellationRequested)
                            {
                                string strError = string.Empty;
                                // The source account name is the member registered against the
                                // license. A refusal marks that mailbox Failed with the
                                // validator's error, and the loop moves on to the next mapping.
                                List<string> initialMboxstomigrate = new List<string>() { mailbox.GetSourceObject().GetName() };
                                migrationDetailObj.WriteMigrationSummary(mailbox);
                                if (this.m_licenseValidator.AddMembers(initialMboxstomigrate, ref strError))
                                {
                                    // The log file name is built from both ends of the mapping.
                                    // Path.GetFileNameWithoutExtension drops everything from the
                                    // last dot, so a source name 'a.b.c' contributes 'a.b', and
                                    // the destination email loses its final domain suffix the same
                                    // way.
                                    string strDestinationMailboxLogName = Path.GetFileNameWithoutExtension(mailbox.GetSourceObject().GetName()) + "_" + Path.GetFileNameWithoutExtension(mailbox.GetDestinationObject().GetUserEmailId()) + ".txt"; ;
                                    CCommonClass.CMigrationLogs cMigrationLogs = new CCommonClass.CMigrationLogs(this.m_strProjectId, this.m_strJobId, this.m_strSessionId, strDestinationMailboxLogName);
                                    // Blocks this scheduling loop, not the workers, so mailboxes
                                    // start in mapping order and no more tasks exist than there
                                    // are slots. The matching Release sits in the task's finally,
                                    // so a mailbox that throws still frees its slot.
                                    SemaphoreForImapControl.WaitOne();
                                    taskList.Add(Task.Run(() =>
                                    {
                                        {

                                            try
                                            {
                                                MigrateImapMailbox(mailbox, migrationDetailObj, cMigrationLogs);

                                            }
                                            catch (Exception ex)
                                            {
                                                // An exception from a mailbox is logged to that
                                                // mailbox's own file; its summary entry is not
                                                // changed here.
                                                cMigrationLogs.WriteMigrationLogs("Error occurred in catch thread while migrating mailbox.\r\n" + ex.ToString());
                                            }
                                            finally
                                            {
                                                SemaphoreForImapControl.Release();
                                            }
                                        }
                                    }));
                                }
                                else
                                {
                                    migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strError, "Running", "Failed", System.DateTime.Now.ToString());
                                }
                            }
                            else
                            {
                                // Cancellation stops new mailboxes from being scheduled, but tasks
                                // already started are still awaited below.
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            string strExceptionError = ex.Message;
                        }
                    }
                    // Blocks until every scheduled mailbox task ends. The Completed summary is
                    // written even when some mailboxes failed or the job was cancelled.
                    Task taskWhenAll = Task.WhenAll(taskList);
                    taskWhenAll.Wait();
                    migrationDetailObj.updateMigrationSummary(string.Empty, string.Empty, "Completed", string.Empty, string.Empty);

                }
            }
            catch (Exception ex)
            {
                string strMainException = ex.Message;
            }
        }

        /// <summary>
        /// Migrates one mapping through four gated steps: open an IMAP connection to the source,
        /// obtain a Graph token, confirm that the destination user has an enabled mailbox, then
        /// process each source folder. A failure in any of the first three steps marks the mailbox
        /// Failed with that step's error. The connection opened here only proves that the source
        /// credentials work; each folder task opens its own, and this one is disconnected in
        /// finally.
        /// </summary>
        private void MigrateImapMailbox(IMapping mailbox, CImapToO365ReadWriteMigrationDetail migrationDetailObj, CCommonClass.CMigrationLogs cMigrationLogs)
        {
            Chilkat.Imap imapChlktClient = null;
            try
            {
                String strErrorMessage = String.Empty;
                ISourceObject iSourceObject = mailbox.GetSourceObject();
                IDestinationObject iDestinationObject = mailbox.GetDestinationObject();
                // The port arrives as a string and is converted here. A non-numeric value throws
                // into the outer catch, which only logs, so no Failed summary entry is written for
                // the mailbox.
                CImapCredtional imapCredtional = new CImapCredtional()
                {
                    HostName = iSourceObject.GetSourceCredtional().GetHostName(),
                    Port = Convert.ToInt32(iSourceObject.GetSourceCredtional().GetPort()),
                    UserName = iSourceObject.GetSourceCredtional().GetUserEmail(),
                    Password = iSourceObject.GetSourceCredtional().GetPassword()
                };
                // The destination credential reuses the generic host, port and password slots to
                // carry the tenant id, client id and client secret. ExpireTime starts at the
                // current time, so the first CheckTokenExpireElseRenew call always requests a
                // token.
                CCredtionalInfo DestcredtInfoObj = new CCredtionalInfo()
                {
                    TenantId = iDestinationObject.GetDestinationCredtional().GetHostName(),
                    ClientId = iDestinationObject.GetDestinationCredtional().GetPort(),
                    ClientSecret = iDestinationObject.GetDestinationCredtional().GetPassword(),
                    ExpireTime = DateTime.Now
                };
                imapChlktClient = checkImapConnection(imapChlktClient, imapCredtional, ref strErrorMessage);
                if (imapChlktClient != null)
                {
                    if (CheckTokenExpireElseRenew(DestcredtInfoObj, ref strErrorMessage))
                    {
                        bool bIsMailboxEnabled = false;
                        // bIsMailboxEnabled stays false on any lookup error, so an unreachable
                        // destination is handled the same way as a disabled mailbox.
                        verifyDestinationUser(iDestinationObject.GetUserEmailId(), DestcredtInfoObj.AccessToken, ref bIsMailboxEnabled, ref strErrorMessage);
                        if (bIsMailboxEnabled)
                        {
                            List<IFolderInfo> sourceFolderList = iSourceObject.GetFolderInfo();
                            string strDestinationMailbox = iDestinationObject.GetUserEmailId();
                            // A mapping with no source folders is still marked Completed.
                            if (sourceFolderList.Count > 0)
                            {
                                int minimum = 0;
                                int mximun = 0;
                                // The semaphore starts with two free slots, or one for a single
                                // folder. Its maximum only bounds Release, and every task releases
                                // exactly the slot it took, so no more than two folders of one
                                // mailbox run at once; across two mailboxes that means up to four
                                // folder tasks.
                                if (sourceFolderList.Count == 1)
                                {
                                    minimum = 1;
                                    mximun = 1;
                                }
                                else
                                {
                                    minimum = 2;
                                    mximun = sourceFolderList.Count;
                                }
                                List<Task> taskList = new List<Task>();
                                Semaphore SemaphoreForImapfolderControl = new Semaphore(minimum, mximun);

                                foreach (IFolderInfo item in sourceFolderList)
                                {
                                    try
                                    {
                                        if (!m_cancellationTokenSource.IsCancellationRequested)
                                        {
                                            // The permanent and temporary detail rows are both
                                            // written before filtering, so every folder gets a
                                            // final status. Each branch below that does not start
                                            // a task removes the temporary row itself.
                                            migrationDetailObj.WriteMigrationSummaryDetail(item, mailbox);
                                            migrationDetailObj.WriteTempMigrationSummaryDetail(item, mailbox);
                                            // This name must match the one built in
                                            // MigrateFoldersMessages and WriteImapMessages,
                                            // because all of them update the same detail entries
                                            // for this mailbox.
                                            string strMigrationDetailDbName = Path.GetFileNameWithoutExtension(mailbox.GetSourceObject().GetName()) + "_" + mailbox.GetDestinationObject().GetUserEmailId() + ".xml";
                                            string strDestinationFolderId = string.Empty;
                                            string strDestinationfolderName = string.Empty;
                                            string strStatus = string.Empty;
                                            // Returns false only when a filter excludes the
                                            // folder. strStatus then holds the reason, which is
                                            // recorded as the folder message with status Success.
                                            bool checkfilters = CheckFolderFilters(imapCredtional, item, cMigrationLogs, ref strStatus);
                                            if (checkfilters)
                                            {
                                               
                                                // Resolves the destination folder id and name that
                                                // the folder task will upload into. If this still
                                                // fails after its retries, the folder is marked
                                                // Failed and skipped.
                                                bool bIsCheckFolderAvailable = CheckFolderElseCreate(strDestinationMailbox, DestcredtInfoObj, item.getFolderPath(), ref strDestinationFolderId, ref strDestinationfolderName, ref strErrorMessage);

                                                if (bIsCheckFolderAvailable)
                                                {
                                                    // Blocks here while the job is paused. The return
                                                    // value is not used; cancellation is checked again
                                                    // on the next line instead.
                                                    JobPaused(item.getFolderId(), strErrorMessage, mailbox.GetSourceObject().GetName(), migrationDetailObj);
                                                    if (!m_cancellationTokenSource.IsCancellationRequested)
                                                    {
                                                        // Waits for a folder slot on this mailbox's thread,
                                                        // so folders start in source order.
                                                        SemaphoreForImapfolderControl.WaitOne();
                                                        try
                                                        {
                                                            // The lambda captures item and the other loop
                                                            // locals. foreach gives each iteration its own item
                                                            // variable, so each task works on its own folder.
                                                            taskList.Add(Task.Run(() =>
                                                            {
                                                                try
                                                                {
                                                                    MigrateFoldersMessages(item, iSourceObject.GetName(), imapCredtional, strDestinationMailbox, strDestinationFolderId, DestcredtInfoObj, migrationDetailObj, strDestinationfolderName, cMigrationLogs);
                                                                }
                                                                catch (Exception e)
                                                                {
                                                                    string exmsg = e.Message;
                                                                    cMigrationLogs.WriteMigrationLogs("Error occurred in catch thread for MigrateFoldersMessagesMTHD.\r\n" + e.ToString());

                                                                }
                                                                finally
                                                                {
                                                                    SemaphoreForImapfolderControl.Release();
                                                                }
                                                            }));
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            string exmsg = e.Message;
                                                            cMigrationLogs.WriteMigrationLogs("Error occurred in catchd thread for MigrateFoldersMessagesMTHD.\r\n" + e.ToString());
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A cancellation seen after the pause check ends the
                                                        // folder loop. Folders already running continue
                                                        // until their own checks see it.
                                                        migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMessage, "Cancelled by User.", strMigrationDetailDbName, 0, item, strDestinationfolderName, 0, null);
                                                        migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
                                                        break;
                                                    }

                                                }
                                                else
                                                {
                                                    migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMessage, "Failed", strMigrationDetailDbName, 0, item, null, 0, null);
                                                    migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
                                                }
                                            }
                                            else
                                            {
                                                migrationDetailObj.UpdateMigrationSummaryDetail(strStatus, "Success", strMigrationDetailDbName, 0, item, null, 0, null);
                                                migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        string exmsg = e.Message;
                                    }
                                }
                                // Waits for all folder tasks of this mailbox, then marks the
                                // mailbox Completed whatever the folder outcomes were. The error
                                // text is whatever the last gating or folder lookup step left in
                                // strErrorMessage.
                                Task taskWhenAll = Task.WhenAll(taskList);
                                taskWhenAll.Wait();
                                migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Completed", System.DateTime.Now.ToString());
                            }
                            else
                                migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Completed", System.DateTime.Now.ToString());
                        }
                        else
                        {
                            migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Failed", System.DateTime.Now.ToString());
                        }
                    }
                    else
                    {
                        migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Failed", System.DateTime.Now.ToString());
                    }
                }
                else
                {
                    migrationDetailObj.updateMigrationSummary(mailbox.GetSourceObject().GetName(), strErrorMessage, "Running", "Failed", System.DateTime.Now.ToString());
                }
            }
            catch (Exception ex)
            {
                string strMainException = ex.Message;
                cMigrationLogs.WriteMigrationLogs("Error occurred in catch .\r\n" + ex.ToString());
            }
            finally
            {
                // Only the connection opened by this method is closed here; folder tasks close
                // their own.
                if (imapChlktClient != null)
                {
                    imapChlktClient.Disconnect();
                }
            }
        }

        /// <summary>
        /// Looks up the destination user through CUser.GetUserDetail and reports the result through
        /// bIsMailboxEnabled. A lookup error waits in checkNetwork and retries once, so there are
        /// at most two attempts. A successful lookup ends the loop whether or not the mailbox is
        /// enabled, and exceptions leave both ref values as last set.
        /// </summary>
        private void verifyDestinationUser(string UserEmailId, string accessToken, ref bool bIsMailboxEnabled, ref string strErrorMessage)
        {
            try
            {
                bool bIsTrue = false;
                int iCount = 0;
                do
                {
                    strErrorMessage=string.Empty;
                    CUser cUserObj=new CUser();
                    cUserObj.GetUserDetail(UserEmailId,accessToken,ref bIsMailboxEnabled,ref strErrorMessage);
                    // An error wins over the enabled flag: on a second error the loop exits with
                    // strErrorMessage still set.
                    if(!string.IsNullOrEmpty(strErrorMessage))
                    {
                        checkNetwork();
                        if(iCount>0)
                        {
                            break;
                        }
                        iCount++;
                    }
                    else if(bIsMailboxEnabled)
                    {
                        bIsTrue= true;
                        break;
                    }
                    else
                    {
                        break;
                    }

                }while(!bIsTrue);
            }
            catch(Exception ex)
            {
                string strExceptionError = ex.Message;
            }
        }

        /// <summary>
        /// Decides whether a folder is migrated. It returns true unless the deleted-folder filter
        /// matches the first path segment or the empty-folder filter finds zero messages. A failure
        /// to connect, select or search leaves the folder included, so an error never excludes a
        /// folder.
        /// </summary>
        private bool CheckFolderFilters(CImapCredtional imapCredtional, IFolderInfo item, CCommonClass.CMigrationLogs cMigrationLogs, ref string strStatus)
        {
            bool migrateFolder = true;
            Chilkat.Imap imapChlktClient = null;
            try
            {
                if (m_ImapO365filter.GetDeletedFolder())
                {
                    List<string> foldertree = new List<string>();
                    // Only the first backslash-separated segment is compared, ignoring case. A
                    // folder such as 'Trash\Old' is excluded, but 'Archive\Trash' is not.
                    foldertree = item.getFolderPath().Split(new char[] { '\\' }).ToList();
                    if (foldertree[0].ToLower() == "deleted items" || foldertree[0].ToLower() == "bin" || foldertree[0].ToLower() == "trash")
                    {
                        migrateFolder = false;
                        strStatus = "Exclude Deleted folder.";
                        return migrateFolder;
                    }
                }
                if (m_ImapO365filter.GetEmptyFolder())
                {
                    string strErrorMessage = string.Empty;
                    // A separate connection is opened just for this count and is closed in
                    // finally.
                    imapChlktClient = checkImapConnection(imapChlktClient, imapCredtional, ref strErrorMessage);
                    if (imapChlktClient != null)
                    {
                        try
                        {
                            bool setFolder = setImapFolder(imapChlktClient, item.getFolderId(), ref strErrorMessage);
                            // A folder that cannot be selected is logged and still migrated; the
                            // later folder task reports its own selection failure.
                            if (!setFolder)
                            {
                                cMigrationLogs.WriteMigrationLogs("(ChckFolFilsMthd)Error occurred in setImapFolderMthd.\r\n" + strErrorMessage);
                                return migrateFolder;
                            }
                            // Searching ALL with UIDs lists every message in the selected folder,
                            // and a count of zero excludes the folder. A null result throws, is
                            // caught below, and leaves the folder included.
                            Chilkat.MessageSet msgSetObj = imapChlktClient.Search("ALL", true);
                            int itotalCount = msgSetObj.Count;
                            if (itotalCount == 0)
                            {
                                migrateFolder = false;
                                strStatus = "Exclude Empty folder.";
                                return migrateFolder;
                            }

                            return migrateFolder;
                        }
                        catch (Exception ex)
                        {
                            string strChlktClientException = ex.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMainException = ex.Message;
            }
            finally
            {
                if (imapChlktClient != null)
                {
                    imapChlktClient.Disconnect();
                }
            }
            return migrateFolder;
        }

        /// <summary>
        /// Copies one source folder over its own IMAP connection. It selects the folder, lists
        /// every message UID and records the total as Running. It then starts ReadImapMessages as a
        /// producer on a separate task and runs WriteImapMessages as the consumer on this thread,
        /// the two joined by a BlockingCollection. WriteImapMessages writes the final folder
        /// status; this method writes it directly only for an empty folder or for a connection,
        /// select or search failure.
        /// </summary>
        private void MigrateFoldersMessages(IFolderInfo item, string strSourceImapUser, CImapCredtional imapCredtional, string strDestinationMailbox, string strDestinationFolderId, CCredtionalInfo destcredtInfoObj, CImapToO365ReadWriteMigrationDetail migrationDetailObj, string strDestinationfolderName, CCommonClass.CMigrationLogs cMigrationLogs)
        {
            Chilkat.Imap imapChlktClient = null;
            try
            {
                // Uses the same format as strMigrationDetailDbName in MigrateImapMailbox: the
                // source name loses its extension, but the destination mailbox is kept whole.
                string strDestinationMailboxLogName = Path.GetFileNameWithoutExtension(strSourceImapUser) + "_" + strDestinationMailbox + ".xml";
                string strErrorMessage = string.Empty;
                imapChlktClient = checkImapConnection(imapChlktClient, imapCredtional, ref strErrorMessage);
                if (imapChlktClient != null)
                {
                    try
                    {
                        int itotalCount = 0;
                        bool setFolder = setImapFolder(imapChlktClient, item.getFolderId(), ref strErrorMessage);
                        if (setFolder)
                        {
                            bool bIsMsgListIsNull = false;
                            int iFailedCount = 0;
                            // The loop exists only to retry a null search result; a non-null set
                            // sets bIsMsgListIsNull and ends the loop after one pass. A null
                            // result is tried at most four times, each after checkNetwork, before
                            // the folder is marked Failed or Cancelled by User.
                            do
                            {
                                Chilkat.MessageSet msgSetObj = imapChlktClient.Search("ALL", true);
                                if (msgSetObj != null)
                                {
                                    bIsMsgListIsNull = true;
                                    if (msgSetObj.Count > 0)
                                    {
                                        itotalCount = msgSetObj.Count;
                                        // Shared by reference between the producer task and this
                                        // thread. ReadImapMessages sets it when the trial cap
                                        // stops reading, and WriteImapMessages reads it only in
                                        // its finally. When consumption ends because the
                                        // collection completed, the producer's write has already
                                        // happened.
                                        bool IsLicenseLimitExceed = false;
                                        migrationDetailObj.UpdateMigrationSummaryDetail(null, "Running", strDestinationMailboxLogName, 0, item, strDestinationfolderName, 0, itotalCount.ToString());
                                        migrationDetailObj.UpdateTempMigrationSummaryDetail(null, "Running", "0", item.getFolderId(), strDestinationfolderName, "0", itotalCount.ToString());
                                        // The collection has no capacity bound, so Add never
                                        // blocks and fetched messages can pile up in memory when
                                        // uploads are slower than fetches.
                                        BlockingCollection m_MapiMessageList = new BlockingCollection();
                                        // This task is not awaited. The consumer on the next
                                        // statement finishes when CompleteAdding runs in this
                                        // task's finally, which happens even if reading throws, so
                                        // a failed producer cannot leave the consumer waiting
                                        // forever.
                                        Task.Run(() =>
                                        {
                                            {
                                                try
                                                {
                                                    ReadImapMessages(m_MapiMessageList, imapChlktClient, msgSetObj, imapCredtional, cMigrationLogs, migrationDetailObj, strDestinationfolderName, item.getFolderId(), strSourceImapUser, ref  IsLicenseLimitExceed);
                                                }
                                                catch (Exception e)
                                                {
                                                    cMigrationLogs.WriteMigrationLogs("Error occurred in catch thread while calling readMessageMthd.\r\n" + e.ToString());
                                                }
                                                finally
                                                {
                                                    m_MapiMessageList.CompleteAdding();
                                                }
                                            }
                                        });
                                        // Runs on this thread until the collection is complete and
                                        // drained, or until cancellation breaks its loop.
                                        WriteImapMessages(m_MapiMessageList, destcredtInfoObj, strDestinationFolderId, strSourceImapUser, strDestinationMailbox, migrationDetailObj, strDestinationfolderName, item, itotalCount, cMigrationLogs, ref IsLicenseLimitExceed);
                                    }
                                    else
                                    {
                                        // With zero messages, GetFolderStatus(0, 0, 0) returns
                                        // Success unless the job has been cancelled.
                                        string Status = GetFolderStatus(itotalCount, 0, 0, m_cancellationTokenSource);
                                        migrationDetailObj.UpdateMigrationSummaryDetail(null, Status, strDestinationMailboxLogName, 0, item, strDestinationfolderName, 0, itotalCount.ToString());
                                    }
                                }
                                else
                                {
                                    checkNetwork();
                                    if (iFailedCount > 2)
                                    {
                                        string Status = m_cancellationTokenSource.IsCancellationRequested ? "Cancelled by User." : "Failed";
                                        migrationDetailObj.UpdateMigrationSummaryDetail(imapChlktClient.LastErrorText, Status, strDestinationMailboxLogName, 0, item, strDestinationfolderName, 0, itotalCount.ToString());
                                        break;
                                    }
                                    iFailedCount++;
                                }

                            }
                            while (!bIsMsgListIsNull);
                        }
                        else
                        {
                            // The select failed after setImapFolder's retries, so the client's
                            // LastErrorText is recorded as the folder error.
                            string Status = "Failed";
                            migrationDetailObj.UpdateMigrationSummaryDetail(imapChlktClient.LastErrorText, Status, strDestinationMailboxLogName, 0, item, strDestinationfolderName, 0, itotalCount.ToString());

                        }
                    }
                    catch (Exception ex)
                    {

                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch.\r\n" + ex.ToString());
                    }
                }
                else
                {
                    // Connection failed. The destination mailbox address is passed where the other
                    // branches pass the destination folder name.
                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Failed", "0", item.getFolderId(), strDestinationMailbox, "0", null);
                    migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMessage, "Failed", strDestinationMailboxLogName, 0, item, strDestinationMailbox, 0, null);
                }
            }
            catch (Exception ex)
            {
                string strMainException = ex.Message;
                cMigrationLogs.WriteMigrationLogs("Error occurred in catch .\r\n" + ex.ToString());
            }
            finally
            {
                if (imapChlktClient != null)
                {
                    imapChlktClient.Disconnect();
                }
                // Runs on every exit, including after WriteImapMessages has already removed the
                // same row.
                migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
            }
        }

        /// <summary>
        /// Status rules are checked in order. Cancellation wins. Processed plus filtered equal to
        /// the total gives Success, including 0 of 0. Nothing processed or filtered out of a
        /// nonzero total gives Failed. Zero processed with some filtered also gives Failed. Fewer
        /// than the total gives Partially Success. A sum above the total matches no rule and gives
        /// an empty string.
        /// </summary>
        private string GetFolderStatus(int itotalCount, int iProcessedCount, int iFilteredCount,CancellationTokenSource m_cancellationTokenSource)
        {
            string strFolderStatus = string.Empty;
            try
            {
                if (m_cancellationTokenSource.IsCancellationRequested)
                {
                    strFolderStatus = "Cancelled by User.";
                    return strFolderStatus;
                }
                if (iProcessedCount + iFilteredCount == itotalCount)
                {
                    strFolderStatus = "Success";
                    return strFolderStatus;
                }
                if (iProcessedCount + iFilteredCount == 0 && itotalCount > 0)
                {
                    strFolderStatus = "Failed";
                    return strFolderStatus;
                }
                // This is reached only when the sum differs from the total and is not zero. For
                // example, 0 processed with 4 filtered out of 10 returns Failed.
                if (iProcessedCount == 0 && itotalCount > 0)
                {
                    strFolderStatus = "Failed";
                    return strFolderStatus;
                }
                if (iProcessedCount + iFilteredCount < itotalCount)
                {
                    strFolderStatus = "Partially Success";
                    return strFolderStatus;
                }
               
            }
            catch (Exception ex)
            {
                string strTaskException = ex.Message;
            }
            return strFolderStatus;
        }

        /// <summary>
        /// Consumes the fetched messages of one folder and uploads each into the destination
        /// folder. For every message it renews the token if needed, waits while paused, applies the
        /// date filter, and with incremental tracking on skips messages whose Internet message id
        /// is already recorded. Processed, filtered and failed counts are kept locally and sent to
        /// the temporary detail row after each message. The final folder status and the collected
        /// errors are written once, in finally.
        /// </summary>
        private void WriteImapMessages(BlockingCollection m_MapiMessageList, CCredtionalInfo destcredtInfoObj, string strDestinationFolderId, string strSourceImapUser, string strDestinationMailbox, CImapToO365ReadWriteMigrationDetail migrationDetailObj, string strDestinationfolderName, IFolderInfo item, int itotalCount, CCommonClass.CMigrationLogs cMigrationLogs, ref bool isLicenseLimitExceed)
        {
            int iProcessedCount = 0;
            int iFilteredCount = 0;
            int iFailedCount = 0;
            string strErrorMesage = string.Empty;
            bool IsAlreadyMigrated = false;
            // Returns null unless GetSkipIncrementalCheck is on. IsAlreadyMigrated is true when
            // OpenDb finds the folder's tracking database already present, and it decides below
            // whether message ids are checked before uploading.
            CReadWriteMigCentralDb objCReadWriteMigCentralDb = CreateDbPath(strSourceImapUser, strDestinationMailbox, item.getFolderPath(), CModules.IMAP_TO_OFFICE365, ref IsAlreadyMigrated);
            try
            {
                // Blocks while the collection is empty and ends only after CompleteAdding has been
                // called and the last item taken. A break on cancellation leaves any remaining
                // items unconsumed.
                foreach (MapiMessage mapiMessage in m_MapiMessageList.GetConsumingEnumerable())
                {
                    try
                    {
                        string strErrorMessage = string.Empty;
                        // The result is ignored here, because MigrateMail checks the token again
                        // and retries on its own.
                        CheckTokenExpireElseRenew(destcredtInfoObj, ref strErrorMessage);
                        JobPaused(item.getFolderId(), strErrorMessage, strSourceImapUser, migrationDetailObj);
                        if (!m_cancellationTokenSource.IsCancellationRequested)
                        {
                            if (m_ImapO365filter.GetDateModificationCheck())
                            {
                                // Only date parts are compared and both ends are inclusive, so a
                                // message delivered late on the end day is kept. Messages outside
                                // the range count as filtered, and processed plus filtered equal
                                // to the total still gives Success.
                                if (mapiMessage.DeliveryTime.Date >= m_ImapO365filter.GetStartDate().Date && m_ImapO365filter.GetEndDate().Date >= mapiMessage.DeliveryTime.Date)
                                {
                                }
                                else
                                {
                                    iFilteredCount++;
                                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                    continue;
                                }
                            }
                            // When this is on, the Internet message id of each successful upload
                            // is recorded. When the database was already present, ids found in it
                            // are counted as filtered instead of being uploaded again. A null
                            // InternetMessageId passes null to both database calls.
                            if( m_ImapO365filter.GetSkipIncrementalCheck()){
                            if (IsAlreadyMigrated)
                            {
                                if (!objCReadWriteMigCentralDb.IsMessageExist(mapiMessage.InternetMessageId?.ToString()))
                                {
                                    // A true result counts the message as processed. If an error
                                    // text came back anyway, the message is also counted as failed
                                    // and its error is prefixed with the running failure number
                                    // and the subject, so one message can raise both counts.
                                    bool bIsAlreadyMigrated = MigrateMail(mapiMessage, strDestinationFolderId, strDestinationMailbox, destcredtInfoObj, cMigrationLogs, ref strErrorMessage);
                                    if (bIsAlreadyMigrated)
                                    {

                                        iProcessedCount++;
                                        if (!string.IsNullOrEmpty(strErrorMessage.Trim()))
                                        {
                                            iFailedCount++;
                                            string FaileErrorMessage = iFailedCount.ToString() + " Message Subject: " + mapiMessage.Subject + " Error occurred: " + strErrorMessage + "\r\n";
                                            strErrorMessage = FaileErrorMessage;
                                        }
                                        migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                        objCReadWriteMigCentralDb.InsertMessageId(mapiMessage.InternetMessageId?.ToString());

                                    }
                                    else
                                    {
                                        // The upload failed after MigrateMail's retries, so the
                                        // message counts as failed only, which leaves processed
                                        // plus filtered below the total.
                                        iFailedCount++;
                                        string FaileErrorMessage = iFailedCount.ToString() + " Message Subject: " + mapiMessage.Subject + " Error occurred: " + strErrorMessage + "\r\n";
                                        strErrorMessage = FaileErrorMessage;
                                        migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                    }
                                }
                                else
                                {
                                    iFilteredCount++;
                                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                }
                            }
                            else
                            {
                                // The tracking database is new, so every message is uploaded and
                                // its id recorded for the next run.
                                bool bIsAlreadyMigrated = MigrateMail(mapiMessage, strDestinationFolderId, strDestinationMailbox, destcredtInfoObj, cMigrationLogs, ref strErrorMessage);
                                if (bIsAlreadyMigrated)
                                {
                                    iProcessedCount++;
                                    if (!string.IsNullOrEmpty(strErrorMessage.Trim()))
                                    {
                                        iFailedCount++;
                                        string FaileErrorMessage = iFailedCount.ToString() + " Message Subject: " + mapiMessage.Subject + " Error occurred: " + strErrorMessage + "\r\n";
                                        strErrorMessage = FaileErrorMessage;
                                    }
                                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                    objCReadWriteMigCentralDb.InsertMessageId(mapiMessage.InternetMessageId?.ToString());

                                }
                                else
                                {
                                    iFailedCount++;
                                    string FaileErrorMessage = iFailedCount.ToString() + " Message Subject: " + mapiMessage.Subject + " Error occurred: " + strErrorMessage + "\r\n";
                                    strErrorMessage = FaileErrorMessage;
                                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                }
                            }

                             }
                        else
                            {
                                // Tracking is off, so every message in range is uploaded and
                                // nothing is recorded.
                                bool bIsAlreadyMigrated = MigrateMail(mapiMessage, strDestinationFolderId, strDestinationMailbox, destcredtInfoObj, cMigrationLogs, ref strErrorMessage);
                                if (bIsAlreadyMigrated)
                                {
                                    iProcessedCount++;
                                    if (!string.IsNullOrEmpty(strErrorMessage.Trim()))
                                    {
                                        iFailedCount++;
                                        string FaileErrorMessage = iFailedCount.ToString() + " Message Subject: " + mapiMessage.Subject + " Error occurred: " + strErrorMessage + "\r\n";
                                        strErrorMessage = FaileErrorMessage;
                                    }
                                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);

                                }
                                else
                                {
                                    iFailedCount++;
                                    string FaileErrorMessage = iFailedCount.ToString() + " Message Subject: " + mapiMessage.Subject + " Error occurred: " + strErrorMessage + "\r\n";
                                    strErrorMessage = FaileErrorMessage;
                                    migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Running", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                                }
                            }

                            // Per-message error lines build up into the folder error text written
                            // in finally.
                            if (!string.IsNullOrEmpty(strErrorMessage.Trim()))
                            {
                                strErrorMesage += strErrorMessage;
                            }
                        }
                        else
                        {
                            // Cancellation stops consumption. The counts written here cover what
                            // was handled before the stop, and finally then records Cancelled by
                            // User through GetFolderStatus.
                            migrationDetailObj.UpdateTempMigrationSummaryDetail(strErrorMessage, "Cancelled by User.", iProcessedCount.ToString(), item.getFolderId(), strDestinationfolderName, iFilteredCount.ToString(), null);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch while writing messages in WriteImapMessagesMthd\r\n" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                cMigrationLogs.WriteMigrationLogs("Error occurred in main catch while writing messages in WriteImapMessagesMthd\r\n" + ex.ToString());
            }
            finally
            {
                string strDestinationMailboxLogName = Path.GetFileNameWithoutExtension(strSourceImapUser) + "_" + strDestinationMailbox + ".xml";
                // The trial cap overrides the computed status: the folder is marked Success, with
                // the cap message appended after any per-message errors.
                if(isLicenseLimitExceed)
                {
                    if(string.IsNullOrEmpty(strErrorMesage.Trim()))
                    {
                        strErrorMesage="License Limit Exceeded.You have limit of 100 items per folder to migrate in trial version.";
                    }
                    else
                    {
                        strErrorMesage=strErrorMesage +"\r\nLicense Limit Exceeded.You have limit of 100 items per folder to migrate in trial version.";
                    }
                    string Status = "Success";
                    migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMesage, Status, strDestinationMailboxLogName, iProcessedCount, item, strDestinationfolderName, iFilteredCount, null);
                }
                else
                {
                    // Worked example: 10 messages with 7 uploaded, 1 outside the date range and 2
                    // failed gives 7 + 1 = 8, which is below 10, so the result is Partially
                    // Success.
                    string Status = GetFolderStatus(itotalCount, iProcessedCount, iFilteredCount, m_cancellationTokenSource);
                    migrationDetailObj.UpdateMigrationSummaryDetail(strErrorMesage, Status, strDestinationMailboxLogName, iProcessedCount, item, strDestinationfolderName, iFilteredCount, null);

                }
                migrationDetailObj.RemoveTempMigrationSummaryDetail(item.getFolderId());
                if (objCReadWriteMigCentralDb != null)
                {
                    // The database object exists only when incremental tracking was on, so it is
                    // closed only in that case.
                    objCReadWriteMigCentralDb.CloseDb();
                }
            }
        }

        /// <summary>
        /// Opens the per-folder tracking database, keyed by source account, destination mailbox,
        /// folder path and module, and makes sure its table exists. The OpenDb result becomes
        /// IsAlreadyMigrated. With tracking off the method returns null and leaves
        /// IsAlreadyMigrated as the caller set it.
        /// </summary>
        private CReadWriteMigCentralDb CreateDbPath(string strSourceImapUser, string strDestinationMailbox, string strfolderpath, CModules iMAP_TO_OFFICE365, ref bool IsAlreadyMigrated)
        {
            CReadWriteMigCentralDb objCReadWriteMigCentralDb = null;
            try
            {
                if (m_ImapO365filter.GetSkipIncrementalCheck())
                {
                    objCReadWriteMigCentralDb = new CReadWriteMigCentralDb(strSourceImapUser, strDestinationMailbox, strfolderpath, iMAP_TO_OFFICE365);
                    IsAlreadyMigrated = objCReadWriteMigCentralDb.OpenDb();
                    objCReadWriteMigCentralDb.CreateTable();
                }
            }
            catch (Exception ex)
            {
                string strExMsg = ex.Message;
            }
            return objCReadWriteMigCentralDb;
        }

        /// <summary>
        /// Producer for one folder. For each UID in the search result it checks the trial cap,
        /// reconnects if needed, waits while paused, reselects the folder and starts a fetch task;
        /// the fetch tasks add converted messages to the collection. It returns only after every
        /// fetch task has finished, which lets the caller's CompleteAdding come last.
        /// </summary>
        private void ReadImapMessages(BlockingCollection m_MapiMessageList, Chilkat.Imap imapChlktClient, Chilkat.MessageSet msgSetObj, CImapCredtional imapCredtional, CCommonClass.CMigrationLogs cMigrationLogs, CImapToO365ReadWriteMigrationDetail migrationDetailObj, string strDestinationfolderName, string strSourcefolderId, string strSourceImapUser, ref bool isLicenseLimitExceed)
        {
            try
            {
                int minimum = 0;
                int maximun = 0;
                // One message gets one slot and any more get three, so at most three fetches run
                // at once for a folder. Each task gets the client held in imapChlktClient at the
                // moment it is scheduled, so concurrent fetches share one client.
                if (msgSetObj.Count == 1)
                {
                    minimum = 1;
                    maximun = 1;
                }
                else
                {
                    minimum = 3;
                    maximun = 3;
                }

                List<Task> taskList = new List<Task>();
                Semaphore SemaphoreForImapMessageControl = new Semaphore(minimum, maximun);
                int iCounterForBlockCollection = 0;
                // i advances only after a fetch has been scheduled. If the connection check yields
                // no client, reading of this folder stops.
                for (int i = iCounterForBlockCollection; i < msgSetObj.Count;)
                {
                    
                    try
                    {
                        string strTrialError = string.Empty;
                        // With a demo license, reaching index 100 stops scheduling: indices 0 to
                        // 99, the first 100 UIDs, are fetched and isLicenseLimitExceed is set. A
                        // folder with 100 or fewer messages never sets it.
                        int messagetocheck = 100;
                        if(m_licenseValidator.CheckForDemo(ref strTrialError))
                        {
                            if (messagetocheck == i)
                            {
                                isLicenseLimitExceed = true;
                                break;
                            }
                        }
                        string strError = string.Empty;
                        // Reuses the current client while it is connected and logged in. Otherwise
                        // a new connection replaces it for all later fetch tasks.
                        imapChlktClient = checkImapConnection(imapChlktClient, imapCredtional, ref strError);
                        JobPaused(strSourcefolderId, null, strSourceImapUser, migrationDetailObj);
                        if (imapChlktClient != null)
                        {
                            // The result is ignored; a failed select shows up later as fetch
                            // failures in FetchImapMessage.
                            setImapFolder(imapChlktClient, strSourcefolderId, ref strError);

                            if (!m_cancellationTokenSource.IsCancellationRequested)
                            {
                                // uid is read before the task starts, so each task captures its
                                // own value and not the shared loop index.
                                uint uid = msgSetObj.GetId(i);
                                SemaphoreForImapMessageControl.WaitOne();
                                taskList.Add(Task.Run(() =>
                                {
                                    {
                                        
                                        try
                                        {
                                            FetchImapMessage(uid, imapChlktClient, imapCredtional, strSourcefolderId, m_MapiMessageList, cMigrationLogs);

                                        }
                                        catch (Exception ex)
                                        {
                                            cMigrationLogs.WriteMigrationLogs("Error occurred in catch while calling ReadImapMessagesMthd.\r\n Uid:" + uid + "\r\n" + ex.ToString());
                                        }
                                        finally
                                        {
                                            SemaphoreForImapMessageControl.Release();
                                        }
                                    }
                                }));
                                i++;

                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {

                            cMigrationLogs.WriteMigrationLogs("Error occurred while checking connection ReadImapMessagesMthd.\r\n" + strError);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception here does not advance i, so the same index is tried again
                        // on the next pass.
                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch ReadImapMessagesMthd.\r\n" + ex.ToString());
                    }
                }
                // Waits for fetches still in progress, including after a break for cancellation,
                // the trial cap or a lost connection.
                Task taskWhenAll = Task.WhenAll(taskList);
                taskWhenAll.Wait();
            }
            catch (Exception ex)
            {
                cMigrationLogs.WriteMigrationLogs("Error occurred in  main catch ReadImapMessagesMthd.\r\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the given client unchanged when it is connected and logged in. In every other
        /// case, including null, it returns a fresh connection from GenrateImapConnection, which
        /// may be null after that method's retries. The old client is not disconnected here.
        /// </summary>
        private Chilkat.Imap checkImapConnection(Chilkat.Imap imapChlktClient, CImapCredtional imapCredtional, ref string strErrorMessage)
        {
            Chilkat.Imap imapChlktClientReturn = null;
            try
            {
                if (imapChlktClient != null)
                {
                    if (imapChlktClient.IsConnected())
                    {
                        if (imapChlktClient.IsLoggedIn())
                        {
                            return imapChlktClient;
                        }
                        imapChlktClientReturn = GenrateImapConnection(imapCredtional, ref strErrorMessage);
                    }
                    else
                    {
                        imapChlktClientReturn = GenrateImapConnection(imapCredtional, ref strErrorMessage);
                    }
                }
                else
                {
                    imapChlktClientReturn = GenrateImapConnection(imapCredtional, ref strErrorMessage);
                }
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
            }
            return imapChlktClientReturn;
        }

        /// <summary>
        /// Opens and logs in a Chilkat IMAP client through CImapConnection; an attempt succeeds
        /// only when a client comes back with an empty error. A failed attempt waits in
        /// checkNetwork and then ten seconds, and the third failure returns whatever the last
        /// attempt produced, which may be a non-null client that carries an error.
        /// </summary>
        public Chilkat.Imap GenrateImapConnection(CImapCredtional imapCredtional, ref string strErrorMessage)
        {
            Chilkat.Imap ImapChlktClient = null;
            try
            {
                ImapHandler.CImapConnection objCImapConnection = new ImapHandler.CImapConnection();
                bool bIstrue = false;
                int iCheckRetryCount = 0;
                do
                {
                    try
                    {
                        strErrorMessage = string.Empty;
                        ImapChlktClient = objCImapConnection.CreateConnectionUsingChilkat(imapCredtional, ref strErrorMessage);
                        if (ImapChlktClient != null && string.IsNullOrEmpty(strErrorMessage))
                        {
                            bIstrue = true;
                        }
                        else
                        {
                            checkNetwork();
                            iCheckRetryCount++;
                            if (iCheckRetryCount > 2)
                            {
                                return ImapChlktClient;
                            }
                            Thread.Sleep(10000);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from the connection call is recorded, and the loop tries
                        // again without counting that attempt.
                        strErrorMessage = ex.Message;
                    }
                } while (!bIstrue);
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
            }
            return ImapChlktClient;
        }

        /// <summary>
        /// Selects a folder on the given client. The SELECT is skipped when the client's
        /// SelectedMailbox already equals the folder id, ignoring case. Otherwise SelectMailbox is
        /// tried up to four times, each failure waiting in checkNetwork, and after the fourth the
        /// client's LastErrorText is returned in strErrorMessage. A null client returns false and
        /// leaves strErrorMessage untouched.
        /// </summary>
        public bool setImapFolder(Chilkat.Imap imapChlktClient, string strSourceFolderId, ref string strErrorMessage)
        {
            bool bIsSelected = false;
            try
            {
                int iCheckRetryCount = 0;
                if (imapChlktClient != null)
                {

                    string strSelectedFolder = string.Empty;
                    strSelectedFolder = imapChlktClient.SelectedMailbox;
                    if (!string.IsNullOrEmpty(strSelectedFolder))
                    {
                        if (strSelectedFolder.ToLower() == strSourceFolderId.ToLower())
                        {
                            bIsSelected = true;
                            return bIsSelected;
                        }
                    }


                    iCheckRetryCount = 0;
                    do
                    {
                        strErrorMessage = string.Empty;
                        bIsSelected = imapChlktClient.SelectMailbox(strSourceFolderId);
                        if (!bIsSelected)
                        {
                            checkNetwork();
                            if (iCheckRetryCount > 2)
                            {
                                strErrorMessage = imapChlktClient.LastErrorText;
                                break;
                            }
                            iCheckRetryCount++;
                        }
                    } while (!bIsSelected);
                }
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
            }
            return bIsSelected;
        }

        /// <summary>
        /// Fetches one message by UID, converts it to a MapiMessage and adds it to the collection
        /// when its class is empty or one of the accepted note, post, report or meeting request
        /// classes. A null fetch leads to a network wait, a reconnect, a reselect and a retry after
        /// five seconds. The third failure is logged and the message is dropped, so one bad message
        /// does not stop the folder.
        /// </summary>
        private void FetchImapMessage(uint uid, Chilkat.Imap imapChlktClient, CImapCredtional imapCredtional, string strSourcefolderId, BlockingCollection m_MapiMessageList, CCommonClass.CMigrationLogs cMigrationLogs)
        {
            try
            {
                int iFailedCount = 0;
                bool bIsContinueWhile = true;
                do
                {
                    try
                    {
                        if (imapChlktClient != null)
                        {
                            imapChlktClient.AutoDownloadAttachments = true;
                            // PeekMode fetches without setting the \Seen flag on the source, so
                            // the flags read below still show the user's read state.
                            imapChlktClient.PeekMode = true;
                            Chilkat.Email email = imapChlktClient.FetchSingle(uid, true);
                            if (email != null)
                            {
                                // Set before conversion, so that a null conversion result, whose
                                // exception is caught below, also ends the loop instead of causing
                                // a refetch.
                                bIsContinueWhile = false;
                                MapiMessage mapiMessage = ConvertEmailToMapiMessage(email);
                                // Messages of any other class are logged and not added. They count
                                // neither as processed nor as filtered, which lowers the folder's
                                // final status.
                                if (mapiMessage.MessageClass == "" || mapiMessage.MessageClass.ToLower() == "ipm.note" || mapiMessage.MessageClass.ToLower() == "ipm.post" || mapiMessage.MessageClass.ToLower() == "ipm.note.groupmailbox.welcomeemail" || mapiMessage.MessageClass.ToLower() == "report.ipm.note.ndr" || mapiMessage.MessageClass.ToLower() == "ipm.schedule.meeting.request")
                                {
                                    string strflag = "";
                                    strflag = imapChlktClient.FetchFlags(uid, true);
                                    // Unread source messages get MSGFLAG_UNMODIFIED through
                                    // SetMessageFlags; read messages keep the flags that
                                    // conversion produced.
                                    if (!strflag.ToLower().Contains("\\seen"))
                                    {
                                        mapiMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_UNMODIFIED);
                                    }
                                    // A flagged source message gets PR_IMPORTANCE set to 2, the
                                    // MAPI high-importance value, which replaces any existing
                                    // value.
                                    if (strflag.ToLower().Contains("\\flagged"))
                                    {
                                        if (mapiMessage.Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE))
                                        {
                                            MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, BitConverter.GetBytes(2));
                                            mapiMessage.Properties[MapiPropertyTag.PR_IMPORTANCE] = prop;
                                        }
                                        else
                                        {
                                            MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, BitConverter.GetBytes(2));
                                            mapiMessage.Properties.Add(prop);
                                        }
                                    }
                                    m_MapiMessageList.Add(mapiMessage);
                                }
                                else
                                {
                                    cMigrationLogs.WriteMigrationLogs("Type of message is different." + mapiMessage.MessageClass.ToLower());
                                }
                            }
                            else
                            {
                                string strErrorMessageApp = imapChlktClient.LastErrorText;
                                string strErrorMessage = string.Empty;
                                checkNetwork();
                                // The reconnected client is held only in this call's parameter;
                                // the other fetch tasks keep the client that ReadImapMessages gave
                                // them.
                                imapChlktClient = checkImapConnection(imapChlktClient, imapCredtional, ref strErrorMessage);
                                if (imapChlktClient != null)
                                {
                                    strErrorMessage = string.Empty;
                                    bool setFolder = setImapFolder(imapChlktClient, strSourcefolderId, ref strErrorMessage);
                                    // If the folder cannot be reselected after reconnecting, the
                                    // message is dropped at once with no further retries.
                                    if (!setFolder)
                                    {
                                        cMigrationLogs.WriteMigrationLogs("Error occurred in while setImapFolderMthd.\r\n" + strErrorMessage);
                                        return;
                                    }
                                }

                                iFailedCount++;
                                if (iFailedCount > 2)
                                {
                                    bIsContinueWhile = false;
                                    cMigrationLogs.WriteMigrationLogs("Error occurred in while FetchImapMessageMthd.\r\n" + strErrorMessageApp + "\r\n" + strErrorMessage);
                                    break;
                                }
                                // A five-second pause before the next fetch attempt, on top of the
                                // wait in checkNetwork.
                                Thread.Sleep(5000);
                            }
                        }
                        else
                        {
                            bIsContinueWhile = false;
                            cMigrationLogs.WriteMigrationLogs("Error occurred imapclient is null");
                        }
                    }
                    catch (Exception ex)
                    {
                        cMigrationLogs.WriteMigrationLogs("Error occurred in child catch FetchImapMessageMthd.\r\n" + ex.ToString());
                    }
                } while (bIsContinueWhile);

            }
            catch (Exception ex)
            {
                cMigrationLogs.WriteMigrationLogs("Error occurred in  main catch FetchImapMessageMthd.\r\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Uploads one message into the destination folder with CEmail.CreateMail, using the
        /// timeout from the filter. Each attempt checks the token first, and a token or upload
        /// failure waits in checkNetwork before retrying, for at most four attempts. Returns true
        /// on the first successful upload, and strErrorMessage holds the last attempt's error text.
        /// </summary>
        private bool MigrateMail(MapiMessage mapiMessage, string strDestinationFolderId, string strDestinationMailbox, CCredtionalInfo destcredtInfoObj, CCommonClass.CMigrationLogs cMigrationLogs, ref string strErrorMessage)
        {
            bool bIsMatchFound = false;
            try
            {
                int iCheckRetryCount = 0;
                do
                {
                    strErrorMessage = string.Empty;
                    if (CheckTokenExpireElseRenew(destcredtInfoObj, ref strErrorMessage))
                    {
                        strErrorMessage = string.Empty;
                        CEmail cEmailClass = new CEmail();
                        if (cEmailClass.CreateMail(strDestinationMailbox, destcredtInfoObj.AccessToken, strDestinationFolderId, mapiMessage, m_ImapO365filter.GetTimeOut(), ref strErrorMessage))
                        {
                            bIsMatchFound = true;
                        }
                        else
                        {
                            checkNetwork();
                            if (iCheckRetryCount > 2)
                            {
                                break;
                            }
                            iCheckRetryCount++;
                        }
                    }
                    else
                    {
                        checkNetwork();
                        if (iCheckRetryCount > 2)
                        {
                            break;
                        }
                        iCheckRetryCount++;
                    }
                }
                while (!bIsMatchFound);
            }
            catch(Exception ex)
            {
                cMigrationLogs.WriteMigrationLogs("Error occur while creating mail MigrateMailMthd\r\n"+ex.ToString());
            }
            return bIsMatchFound;
        }

        /// <summary>
        /// Returns true at once while the current time is before ExpireTime. Otherwise it calls
        /// GenrateGraphToken on the same credential object, which all folder tasks of the mailbox
        /// share, up to four times with a network wait after each failure. An exception makes it
        /// return false.
        /// </summary>
        private bool CheckTokenExpireElseRenew(CCredtionalInfo credtionalInfo, ref string strErrorMessage)
        {
            bool bResult = false;
            int iCheckRetryCount = 0;
            try
            {
                if (DateTime.Now > credtionalInfo.ExpireTime)
                {
                    strErrorMessage = string.Empty;
                    CCreateConnection cTokenGeneratorClass = new CCreateConnection();

                    do
                    {
                        bResult = cTokenGeneratorClass.GenrateGraphToken(credtionalInfo, ref strErrorMessage);
                        if (!bResult)
                        {
                            checkNetwork();
                            if (iCheckRetryCount > 2)
                            {
                                return bResult;
                            }
                            iCheckRetryCount++;
                        }
                    }
                    while (!bResult);

                }
                else
                { bResult = true; }

            }
            catch (Exception ex)
            {
                string strTokenError = ex.Message;
            }
            return bResult;
        }

        /// <summary>
        /// Builds the destination folder path and asks CEmail.GetMailFolderId for its id and name,
        /// retrying up to four times with a network wait between tries. The path is the optional
        /// separate top folder from the filter, followed by the non-empty backslash-separated
        /// segments of the source path. For example, top folder 'Imported' and source 'Inbox\Work\'
        /// give Imported, Inbox, Work. A failed token check returns false without trying.
        /// </summary>
        private bool CheckFolderElseCreate(string strDestinationMailbox, CCredtionalInfo destcredtInfoObj, string SourceFolderName, ref string strDestinationFolderId, ref string strDestinationfolderName, ref string strErrorMessage)
        {
            bool bIsMatchFound = false;
            try
            {

                List<string> folderTree = new List<string>();
                if (CheckTokenExpireElseRenew(destcredtInfoObj, ref strErrorMessage))
                {
                    if (m_ImapO365filter.GetFullHirerachySeparateCheck()){
                        string separatefolder = m_ImapO365filter.GetFullHirerachySepratefolder();
                        folderTree.Add(separatefolder);
                    }

                    List<string> splitfolder = new List<string>();
                    splitfolder = SourceFolderName.Split(new char[] { '\\' }).ToList();
                    foreach (string foldersplit in splitfolder)
                    {
                        if (!string.IsNullOrEmpty(foldersplit))
                        {
                            folderTree.Add(foldersplit);
                        }
                    }
                    int iCheckRetryCount = 0;
                    do
                    {
                        strErrorMessage = string.Empty;
                        CEmail cEmailClass = new CEmail();
                        strDestinationFolderId = cEmailClass.GetMailFolderId(folderTree, destcredtInfoObj.AccessToken, strDestinationMailbox, ref strDestinationfolderName, ref strErrorMessage);
                        if (!string.IsNullOrEmpty(strDestinationFolderId) && string.IsNullOrEmpty(strErrorMessage))
                        {
                            bIsMatchFound = true;
                        }
                        else
                        {
                            checkNetwork();
                            if (iCheckRetryCount > 2)
                            {
                                break;
                            }
                            iCheckRetryCount++;
                        }
                    }
                    while (!bIsMatchFound);
                }
            }
            catch (Exception ex)
            {
                string strExError = ex.Message;
            }
            return bIsMatchFound;
        }

        #region BasicConversion

        /// <summary>
        /// Converts by way of MIME: Chilkat's MIME text is encoded as UTF-8, parsed by Aspose into
        /// a MailMessage, and then turned into a MapiMessage. Any failure returns null.
        /// </summary>
        public MapiMessage ConvertEmailToMapiMessage(Chilkat.Email email)
        {
            MapiMessage mapiMessage = null;
            try
            {
                String strdata = email.GetMime();
                MailMessage mailmessage = MailMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(strdata)));
                mapiMessage = MapiMessage.FromMailMessage(mailmessage);
            }
            catch (Exception ex)
            {
                
                string strExMsg = ex.Message;
            }
            return mapiMessage;
        }
        #endregion

        /// <summary>
        /// Starts a timer that calls Tracker at once and then every two seconds on a thread-pool
        /// thread.
        /// </summary>
        private Timer CreateTimer()
        {
            try
            {
                m_timerToTrackPauseAndResume = new Timer((e) =>
                {
                    Tracker();
                }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                string strGetError = ex.Message;
                var exception = ex;
                while (ex.InnerException != null)
                {
                    strGetError += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strGetError = strGetError + "StackTrace" + exception.StackTrace;
            }
            return m_timerToTrackPauseAndResume;
        }

        /// <summary>
        /// Called every two seconds by the kill timer. When the stored job state is ABORTED, it
        /// cancels the shared token source, writes READY back so later polls do not cancel again,
        /// and records the session as ended with the status Aborted By User. Convert.ToInt32 throws
        /// for a non-numeric session id; the catch absorbs that after the state has already been
        /// reset.
        /// </summary>
        private void KillJob(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                CReadWriteJobStatus objCReadWriteJobStatus = new CReadWriteJobStatus();
                var objEnumJobState = objCReadWriteJobStatus.ReadJobStatus(strProjectGuid, strJobGuid);

                if (objEnumJobState == EnumJobState.ABORTED)
                {
                    m_cancellationTokenSource.Cancel();
                    objCReadWriteJobStatus.WriteOrUpdateJobStatus(EnumJobState.READY, strProjectGuid, strJobGuid);

                    var objCReadWriteJobHistory = new CReadWriteJobHistory();
                    objCReadWriteJobHistory.UpdateSessionDetail(new CMigrationSession() { MigrationSessionId = strSessionId, EndDateTime = DateTime.Now.ToString(), MigrationStatus = "Aborted By User" }, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));
                }
            }
            catch (Exception ex)
            {
                string strGetError = ex.Message;
                var exception = ex;
                while (ex.InnerException != null)
                {
                    strGetError += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strGetError = strGetError + "StackTrace" + exception.StackTrace;
            }
        }

        /// <summary>
        /// Starts the abort poll with the same immediate start and two-second period as the pause
        /// poll; the two timers run independently of each other.
        /// </summary>
        private Timer CreateTimerTOKillProcess()
        {
            try
            {
                m_timerToKillProcess = new Timer((e) =>
                {
                    KillJob(this.m_strProjectId, this.m_strJobId, this.m_strSessionId);
                }, null, 0, 2000);
            }
            catch (Exception ex)
            {
                string strGetError = ex.Message;
                var exception = ex;
                while (ex.InnerException != null)
                {
                    strGetError += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strGetError = strGetError + "StackTrace" + exception.StackTrace;
            }
            return m_timerToKillProcess;
        }

        

        /// <summary>
        /// Maps the stored job state onto m_bIsPaused. PAUSED sets it; RESUMED clears it and
        /// rewrites the state as RUNNING, so each resume is handled once. Any other state,
        /// including ABORTED, leaves the flag unchanged, and a paused job that is then aborted is
        /// released by the cancellation check in JobPaused.
        /// </summary>
        private void Tracker()
        {
            try
            {
                CReadWriteJobStatus objCReadWriteJobStatus = new CReadWriteJobStatus();
                var objEnumJobState = objCReadWriteJobStatus.ReadJobStatus(this.m_strProjectId, this.m_strJobId);

                if (objEnumJobState == EnumJobState.PAUSED)
                {
                    m_bIsPaused = true;
                }
                else if (objEnumJobState == EnumJobState.RESUMED)
                {
                    m_bIsPaused = false;
                    objCReadWriteJobStatus.WriteOrUpdateJobStatus(EnumJobState.RUNNING, this.m_strProjectId, this.m_strJobId);
                  
                }
            }
            catch (Exception ex)
            {
                string strGetError = ex.Message;
                var exception = ex;
                while (ex.InnerException != null)
                {
                    strGetError += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strGetError = strGetError + "StackTrace" + exception.StackTrace;

            }
        }

        /// <summary>
        /// Drains a message collection with two consumer tasks that each call MigrateMail,
        /// discarding the results and any errors. It blocks until both tasks end, which happens
        /// only after the collection is marked complete and emptied.
        /// </summary>
        public void migratemessagewthread(System.Collections.Concurrent.BlockingCollection<Aspose.Email.Mapi.MapiMessage> m_MapiMessageList, GraphTokenGenrator.CCredtionalInfo destcredtInfoObj, string strDestinationFolderId, string strDestinationMailbox, CCommonClass.CMigrationLogs cMigrationLogs, ref string strErrorMessage)
        {
            int Tasks = 2;
            Task[] t = new Task[Tasks];
            for (int i = 0; i < Tasks; i++)
            {
                try
                {

                    t[i] = Task.Run(() =>
                    {
                        foreach (MapiMessage mapiMessage in m_MapiMessageList.GetConsumingEnumerable())
                        {
                            try
                            {
                                string strException = string.Empty;
                                bool bIsAlreadyMigrated = MigrateMail(mapiMessage, strDestinationFolderId, strDestinationMailbox, destcredtInfoObj, cMigrationLogs, ref strException);
                            }
                            catch (Exception ex)
                            {
                                string maintaskexception = ex.Message;
                            }
                        }
                    });
                }
                catch (Exception ex3)
                {
                    string maintaskexception = ex3.Message;
                }
            }
            Task.WaitAll(t);
        }

        /// <summary>
        /// Blocks the calling worker while m_bIsPaused is set, polling every two seconds, and
        /// records Paused and then Running in the mailbox summary and in the folder's temporary
        /// row. Returns true only when cancellation arrives during the pause; without a pause it
        /// returns false at once and writes nothing. Several workers can wait here together, and
        /// each writes its own Paused and Running entries.
        /// </summary>
        public bool JobPaused(string folderId, string Error, string SourcePath, CImapToO365ReadWriteMigrationDetail migrationDetailObj)
        {
            try
            {
                if (m_bIsPaused)
                {
                    string strTimeOfFailure = string.Empty;
                    migrationDetailObj.updateMigrationSummary(SourcePath, Error, "Paused", "Paused", strTimeOfFailure);
                    migrationDetailObj.UpdateTempMigrationSummaryDetail(Error, "Paused", null, folderId, null, null, null);
                    
                    while (m_bIsPaused && !(this.m_cancellationTokenSource.IsCancellationRequested))
                    {
                        Thread.Sleep(2000);
                    }
                    if (!(this.m_cancellationTokenSource.IsCancellationRequested))
                    {
                        migrationDetailObj.updateMigrationSummary(SourcePath, Error, "Running", "Running", strTimeOfFailure);
                        migrationDetailObj.UpdateTempMigrationSummaryDetail(Error, "Running", null, folderId, null, null, null);

                    }
                    else
                    {
                        return true;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                string strExceptionError = ex.Message;
            }
            return false;
        }

        


        /// <summary>
        /// Applies the Aspose.Email license from the embedded string through an in-memory stream,
        /// returning true only when SetLicense does not throw. StartMigration ignores the result,
        /// so the migration continues even if the license is rejected.
        /// </summary>
        public bool ValidateLicense()
        {
            bool returnvalue = false;
            try
            {
                //to validate license of aspose
                Aspose.Email.License asposelicense = new Aspose.Email.License();
                string strLicense = "ASPOSE_LICENSE_XML_PLACEHOLDER";
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(strLicense));
                asposelicense.SetLicense(stream);
                returnvalue = true;
            }
            catch(Exception ex)
            {
                var o=ex.ToString();
            }
            return (returnvalue);
        }

        /// <summary>
        /// Called after most failed remote attempts. While no network is seen, it sleeps five
        /// seconds and writes FAILED as the job status on each pass, leaving early only on
        /// cancellation. Once the network is seen, it writes RUNNING and sleeps ten seconds, so
        /// each caller retry made while the network is up waits at least ten seconds.
        /// </summary>
        public void checkNetwork()
        {
            try
            {
                bool bNetWorkIsConnected = false;
                string error = string.Empty;
                while (!(bNetWorkIsConnected = CheckNetAvailability()))
                {
                    Thread.Sleep(5000);
                    EnumJobState JobState = EnumJobState.FAILED;
                    CImapToO365ReadWriteMigrationDetail migrationDetailObj =new CImapToO365ReadWriteMigrationDetail(m_strProjectId,m_strJobId,m_strSessionId);
                    migrationDetailObj.updateJobStatus(JobState);
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }
                }
                if (bNetWorkIsConnected)
                {
                    EnumJobState JobState = EnumJobState.RUNNING;
                    CImapToO365ReadWriteMigrationDetail migrationDetailObj =new CImapToO365ReadWriteMigrationDetail(m_strProjectId,m_strJobId,m_strSessionId);
                    migrationDetailObj.updateJobStatus(JobState);
                    Thread.Sleep(10000);
                }
            }
            catch (Exception ex)
            {
                string strNetworkCheck = ex.Message;
            }


        }

        /// <summary>
        /// Reports NetworkInterface.GetIsNetworkAvailable, which only says whether the machine has
        /// a usable network interface, not whether the IMAP or Graph servers can be reached. Any
        /// exception counts as unavailable.
        /// </summary>
        public bool CheckNetAvailability()
        {
            try
            {
                if (NetworkInterface.GetIsNetworkAvailable())
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

    }
}
