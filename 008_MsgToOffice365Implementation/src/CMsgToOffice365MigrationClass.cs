/*
 * Moves .msg and .eml files from local disk into folders of a destination mailbox. Each file is
 * loaded with Aspose.Email into a MapiMessage and created through CEmail. StartMigration resolves
 * the destination user, may open a database of migrated message ids, then hands off to a
 * folder-based or file-based path. Both paths turn the source directory into destination folder
 * segments, create them with CreateFolder, migrate the messages and record per-folder counts in
 * the summary store. Two timers poll the stored job status every 2 seconds: one sets m_bIsPaused,
 * which JobPaused waits on, and the other cancels m_cancellationTokenSource, which the loops check
 * before each item.
 */
using Aspose.Email.Mapi;
using CCommonClass;
using CLoud_Interfaces;
using GraphHandler;
using ReadWriteXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace MsgToOffice365Implementation
{
    /// <summary>
    /// The pause flag and cancellation source are shared between the timer callbacks and the
    /// migration thread. The cancellation source is assigned only at construction, so once an
    /// instance is cancelled, every later run on it sees cancellation too.
    /// </summary>
    public class CMsgToOffice365MigrationClass
    {
        /// <summary>
        /// Tracker sets and clears this on a timer thread, and JobPaused reads it on the migration
        /// thread. Volatile makes each read see the latest write without a lock.
        /// </summary>
        volatile bool m_bIsPaused = false;
        /// <summary>
        /// Only KillJob cancels this, when the stored job status is Aborted. Every per-item loop
        /// and GetFolderStatus test IsCancellationRequested instead of observing a token.
        /// </summary>
        volatile CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Runs Tracker every 2000 ms from the start of StartMigration. Holding the reference in a
        /// field keeps the timer from being garbage-collected while the run is in progress.
        /// </summary>
        Timer m_timerToTrackPauseAndResume = null;
        /// <summary>
        /// Runs KillJob every 2000 ms, side by side with the pause timer.
        /// </summary>
        Timer m_timerToKillProcess = null;

        /// <summary>
        /// sourceType must be exactly "Folder" or "File" (case-sensitive). Any other value still
        /// starts the timers and resolves the user, but migrates nothing. strSessionId must parse
        /// as an integer because the summary and history calls downstream convert it. Exceptions
        /// are swallowed here, so callers learn about failures only through strErrorMessage and the
        /// summary store.
        /// </summary>
        public void StartMigration(List<ISourceObject> sourceObjectList, IDestinationConnection destinationConnectionobj, IDestinationObject destinationObjectobj, ISourceFilter sourceFilter, string sourceType, ref string strErrorMessage, string strProjectId, string strJobId, string strSessionId)
        {
            // Created outside the try so that the finally block can close it whichever path the
            // method takes.
            CReadWriteMigrationDb objDB = new CReadWriteMigrationDb(strProjectId, strJobId, "MigrationDbFile.Db");

            //Central DB Code 
            CReadWriteMigCentralDb writeMigCentralDb = null;

            // Steps run in order: license, timers, destination user lookup, optional id database,
            // then one migration path. GetDestinationObject must succeed first because it fills in
            // the user id that CreateFolder and CreateMail need.
            try
            {
                //Validate License
                ValidateLicense();
                // Both timers use a due time of 0, so the first status poll happens at once,
                // before any folder is created.
                CreateTimer(strProjectId, strJobId, strSessionId);
                CreateTimerTOKillProcess(strProjectId, strJobId, strSessionId);
                // Stays false unless the id database is opened below. Its value decides, in the
                // migrate methods, whether recorded ids are looked up before creating mail.
                bool isAllreadyMigrated = false;
                //From Destionstion
                if (GetDestinationObject(destinationConnectionobj, destinationObjectobj, ref strErrorMessage))
                {
                    //#D465548: Central DB Code
                    bool isSkipIncrementalcheck = ((CSource_FilterObject)sourceFilter).GetSkipIncrementalCheck();

                    // The id database is opened only when this filter flag is set, so
                    // writeMigCentralDb stays null otherwise. The migrate methods call
                    // IsMessageExist and InsertMessageId only under the same flag.
                    if (isSkipIncrementalcheck)
                    {
                        // #D475894: Migrated message id (like MigrationCentralDB) should be maintained under single database file instead of multiple.
                        writeMigCentralDb = new CReadWriteMigCentralDb(string.Empty, ((CDestination_Office365Object)destinationObjectobj).GetUserEmailId(), string.Empty, CModules.MSGEML_To_OFFICE365);

                        // The boolean that OpenDb returns is carried through as
                        // isAllreadyMigrated. In the migrate methods it gates the per-message
                        // lookup.
                        isAllreadyMigrated = writeMigCentralDb.OpenDb();

                        //Create Table
                        CreateTable(writeMigCentralDb);

                    }
                    //Logging
                    CMigrationLogs objLogs = null;

                    // Each path writes to its own log name, so folder runs and file runs produce
                    // separate log files for the same session.
                    if (sourceType == "Folder")
                    {                        
                        objLogs = new CMigrationLogs(strProjectId, strJobId, strSessionId, "MigFolderLogs");                        
                        MigrateSourceFolderObject(sourceObjectList, destinationConnectionobj, destinationObjectobj, sourceFilter, strProjectId, strJobId, strSessionId, ref strErrorMessage,objLogs, writeMigCentralDb, isAllreadyMigrated);                        
                    }
                    else if (sourceType == "File")
                    {                        
                        // The file path receives individual files; their parent directories act as
                        // the folders in the summary.
                        objLogs = new CMigrationLogs(strProjectId, strJobId, strSessionId, "MigFileLogs");
                        MigrateSourcefilesObject(sourceObjectList, destinationConnectionobj, destinationObjectobj, sourceFilter, ref strErrorMessage, strProjectId, strJobId, strSessionId,objLogs, writeMigCentralDb, isAllreadyMigrated);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from setup or from either path ends here. It is not logged and not
                // copied into strErrorMessage.
                string st = ex.Message;
            }
            finally
            {
                // The id database is closed only when it was opened, which matches the null check
                // on writeMigCentralDb.
                objDB.CloseDb();

                //#D465548: Central DB Code
                if (writeMigCentralDb != null)
                {
                    writeMigCentralDb.CloseDb();
                }
            }
        }

        /// <summary>
        /// Each source object is one file. Its parent directory is the summary key, so several
        /// files from one directory share one summary row whose counts build up across iterations.
        /// An exception on one file is logged and the loop goes on to the next.
        /// ModifyAllfolderStatus afterwards recomputes the status of every row in the session.
        /// </summary>
        private void MigrateSourcefilesObject(List<ISourceObject> sourceObjectList, IDestinationConnection destinationConnectionobj, IDestinationObject destinationObjectobj, ISourceFilter sourceFilter, ref string strErrorMessage, string strProjectId, string strJobId, string strSessionId, CMigrationLogs objLogs, CReadWriteMigCentralDb writeMigCentralDb, bool isAllReadyMigrated)
        {
            try
            {
                // Keeps the directory of the most recent file that was skipped because of
                // cancellation. ModifyAllfolderStatus marks that row "Aborted by User."; if
                // nothing was cancelled it stays empty and normally matches no row.
                string sourceFoldername = string.Empty;
                CSource_FilterObject srcFilterObj = ((CSource_FilterObject)sourceFilter);
                // The timeout comes from the filter and is passed to every CreateMail call.
                int nTimeOut = srcFilterObj.GetTimeOut();
                objLogs.WriteMigrationLogs("Total msg/eml to migrate:" + sourceObjectList.Count.ToString());
                foreach (ISourceObject filesSourceObj in sourceObjectList)
                {
                    try
                    {
                        string filepath = ((CSource_FileObject)filesSourceObj).GetPath();
                        string folderName = Path.GetDirectoryName(filepath);
                        List<string> folderPathList = new List<string>();
                        // After cancellation, the remaining files are not migrated. They only
                        // update sourceFoldername, so the last skipped directory wins.
                        if (m_cancellationTokenSource.IsCancellationRequested == false)
                        {
                            string strError = string.Empty;
                            string strfolderId = string.Empty;
                            string DestinationFolder = string.Empty;
                            // The three counters start at zero for each file, but CheckFolderExist
                            // can overwrite them with the stored counts of the directory's row.
                            int nOverAllFilterItems = 0;

                            int nOverAllProcessed = 0;
                            int nOverAllTotal = 0;
                            folderPathList = GetFolderPathList(folderName, sourceFilter);
                            // If the directory has no row yet, a new Running row is written.
                            // Otherwise the stored counts are loaded, so progress continues from
                            // earlier files. Example: after one file of C:\Mail has migrated, the
                            // second file loads processed 1 and total 1, and on success writes
                            // processed 2 and total 2.
                            if(!CheckFolderExist(folderName, ref nOverAllProcessed, ref nOverAllFilterItems, ref nOverAllTotal, strProjectId, strJobId, strSessionId))
                                WriteMigrationSummary(new CMigratingFolderDetail() { SourceFolder = folderName,destinationUser = ((CDestination_Office365Object)destinationObjectobj).GetUserEmailId(), StartDateTime = DateTime.Now.ToString(),status="Running" }, strProjectId, strJobId, strSessionId);
                            // Blocks while the job is paused. The result is ignored here;
                            // cancellation is checked again at the top of the next iteration.
                            JobPaused(strProjectId, strJobId, strSessionId, new CMigratingFolderDetail() { SourceFolder = folderName });
                            // CreateFolder returns the destination folder id and display path
                            // through the ref arguments. Any text left in strError makes it fail,
                            // and here strError is empty when the call starts.
                            if (CreateFolder(folderPathList, destinationConnectionobj, destinationObjectobj, ref strfolderId, ref DestinationFolder, ref strError))
                            {
                                objLogs.WriteMigrationLogs("Folder created:" + DestinationFolder);
                                UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = folderName, destinationFolder = DestinationFolder}, "Running", strProjectId, strJobId, strSessionId);
                                string strUserId = string.Empty;
                                string strAccesstoken = string.Empty;
                                strUserId = ((CDestination_Office365Object)destinationObjectobj).GetUserId();
                                // Total is counted before the token check. A file whose token
                                // fetch fails therefore raises total but neither processed nor
                                // filtered, and the row ends as Partially Success or Failed.
                                nOverAllTotal = nOverAllTotal + 1;
                                strAccesstoken = ((CDestination_ConnectionObject)destinationConnectionobj).
                                                            GetAccessToken(ref strError);
                                if (strAccesstoken != string.Empty && strUserId != string.Empty)
                                {
                                    // MigrateMailOneByOne returns true both for created mail and
                                    // for mail excluded by the date filter, so the first branch
                                    // also covers filtered files.
                                    if (MigrateMailOneByOne(strUserId, strAccesstoken, strfolderId, filepath, nTimeOut, strProjectId, strJobId, strSessionId, ref nOverAllProcessed, ref nOverAllFilterItems, filepath, sourceFilter, ref strError,objLogs, writeMigCentralDb, isAllReadyMigrated))
                                    {
                                        // This update leaves out destinationFolder and Remark,
                                        // which keeps the folder name written after CreateFolder.
                                        UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = folderName, FilteredItems = nOverAllFilterItems.ToString(), ProcessedItems = nOverAllProcessed.ToString(), TotalItems = nOverAllTotal.ToString(), EndDateTime = DateTime.Now.ToString() }, "Running", strProjectId, strJobId, strSessionId);
                                    }
                                    else
                                    {
                                        // On failure, the strError set by MigrateMailOneByOne
                                        // becomes the row's Remark, for example the unsupported
                                        // message class text.
                                        UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = folderName, destinationFolder = DestinationFolder, FilteredItems = nOverAllFilterItems.ToString(), ProcessedItems = nOverAllProcessed.ToString(), TotalItems = nOverAllTotal.ToString(),EndDateTime = DateTime.Now.ToString(), Remark = strError }, "Running", strProjectId, strJobId, strSessionId);

                                    }

                                }
                                else
                                {
                                    // Reached when no access token or user id is available.
                                    // strError carries whatever GetAccessToken reported.
                                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = folderName,destinationFolder = DestinationFolder, FilteredItems = nOverAllFilterItems.ToString(), ProcessedItems = nOverAllProcessed.ToString(), TotalItems = nOverAllTotal.ToString(), EndDateTime = DateTime.Now.ToString(), Remark = strError }, "Running", strProjectId, strJobId, strSessionId);

                                }
                            }
                            else
                            {
                                // The folder could not be created, so no message is attempted. The
                                // file adds nothing to total.
                                objLogs.WriteMigrationLogs("Failed to Create Folder Source folder Name:" + folderName + "Error:" + strError);
                                UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = folderName,FilteredItems= nOverAllFilterItems.ToString(),ProcessedItems = nOverAllProcessed.ToString(),TotalItems = nOverAllTotal.ToString(), EndDateTime= DateTime.Now.ToString(), Remark = strError }, "Running", strProjectId, strJobId, strSessionId);
                            }

                        }
                        else
                        {
                            sourceFoldername = folderName;
                        }
                    }
                    catch (Exception ex)
                    {
                        string st = ex.Message;
                        objLogs.WriteMigrationLogs(ex.Message);
                    }
                }
                // Runs once after all files. It rewrites the status of every row in the session
                // from its stored counts, because per-file updates only ever write "Running".
                ModifyAllfolderStatus(strProjectId, strJobId, strSessionId, sourceFoldername);

            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                objLogs.WriteMigrationLogs(ex.Message);
            }
        }


        /// <summary>
        /// Handles one file and updates the caller's counters through ref parameters. Only message
        /// classes that are empty, IPM.Note, IPM.Post or the group-mailbox welcome email are
        /// accepted; the check lowercases the class first. Returns true for created mail and for
        /// mail outside the date range. Returns false for already-migrated, failed, unsupported or
        /// unreadable messages, with strError explaining the last three.
        /// </summary>
        private bool MigrateMailOneByOne(string userId, string accessToken, string strFolderId, string strFilePath, int nTimeOut, string strProjectId, string strJobId, string strSessionId, ref int nProcessedCount, ref int nFilterItems, string SourceFolder, ISourceFilter sourceFilter, ref string strError, CMigrationLogs objLogs, CReadWriteMigCentralDb writeMigCentralDb, bool isAllReadyMigrated)
        {
            bool bIsMailMigrated = false;
            try
            {               
                // This instance is only a starting value. GetMapiMessage replaces it with the
                // loaded message, or with null when loading throws.
                MapiMessage mesg = new MapiMessage();

                GetMapiMessage(ref mesg, strFilePath, ref strError);

                if (mesg != null)
                {

                    objLogs.WriteMigrationLogs("Migrate Message: " + mesg.InternetMessageId?.ToString());

                    if (mesg.MessageClass == "" || mesg.MessageClass.ToLower() == "ipm.note" || mesg.MessageClass.ToLower() == "ipm.post" || mesg.MessageClass.ToLower() == "ipm.note.groupmailbox.welcomeemail")
                    {
                        // Both ends of the date range are inclusive and compared against
                        // DeliveryTime with its time of day. A message delivered exactly at the
                        // start or end time passes. An end value with no time part excludes later
                        // hours of that day.
                        if (((CSource_FilterObject)sourceFilter).GetDateModificationCheck())
                        {
                            if (mesg.DeliveryTime >= ((CSource_FilterObject)sourceFilter).GetStartDate()
                                && ((CSource_FilterObject)sourceFilter).GetEndDate() >= mesg.DeliveryTime)
                            {
                                //migrate Item ;
                            }
                            else
                            {
                                // A message outside the range counts as filtered and returns true
                                // at once, before any id lookup or mail creation.
                                nFilterItems = nFilterItems + 1;
                                objLogs.WriteMigrationLogs("Date Time filtered applied" + mesg.InternetMessageId?.ToString());

                                return true;
                            }
                        }

                        // Under this flag writeMigCentralDb was opened in StartMigration, so the
                        // id lookup and insert calls below have a database to use.
                        if (((CSource_FilterObject)sourceFilter).GetSkipIncrementalCheck())
                        {
                            // When OpenDb returned true, each id is looked up first and only
                            // unknown ids are created. When it returned false, mail is created
                            // without a lookup but its id is still recorded for later runs.
                            CEmail emailObj = new CEmail();
                            
                            //Skip Increment - Incremental migration
                            if (isAllReadyMigrated)
                            {
                                //will Check in db
                                if (!IsMessageExist(writeMigCentralDb, mesg.InternetMessageId?.ToString()))
                                {
                                    if (emailObj.CreateMail(userId, accessToken, strFolderId, mesg, nTimeOut, ref strError))
                                    {
                                        objLogs.WriteMigrationLogs("(Success)Mail Created" + mesg.InternetMessageId?.ToString());

                                        // The id is recorded only after CreateMail succeeds. A
                                        // failed creation stays unrecorded, so a later run tries
                                        // it again.
                                        InsertMessageId(writeMigCentralDb, mesg.InternetMessageId?.ToString());

                                        nProcessedCount = nProcessedCount + 1;
                                        bIsMailMigrated = true;
                                    }
                                    else
                                    {
                                        objLogs.WriteMigrationLogs("(failed)Mail failed to create" + mesg.InternetMessageId?.ToString() + "Error:" + strError);
                                    }
                                }
                                else
                                {
                                    // A message already in the id database counts as filtered but
                                    // returns false. The caller then writes the row with strError
                                    // as Remark.
                                    nFilterItems = nFilterItems + 1;
                                    objLogs.WriteMigrationLogs("Filtered Already migrated." + mesg.InternetMessageId?.ToString());
                                }
                            }
                            else
                            {
                                if (emailObj.CreateMail(userId, accessToken, strFolderId, mesg, nTimeOut, ref strError))
                                {
                                    objLogs.WriteMigrationLogs("(Success)Mail Created" + mesg.InternetMessageId?.ToString());

                                    InsertMessageId(writeMigCentralDb, mesg.InternetMessageId?.ToString());

                                    nProcessedCount = nProcessedCount + 1;
                                    bIsMailMigrated = true;
                                }
                                else
                                {
                                    objLogs.WriteMigrationLogs("(failed)Mail failed to create" + mesg.InternetMessageId?.ToString() + "Error:" + strError);
                                }
                            }

                        }
                        else
                        {
                            // Without the incremental flag no id database exists, so mail is
                            // created unconditionally and nothing is recorded.
                            CEmail emailObj = new CEmail();
                            if (emailObj.CreateMail(userId, accessToken, strFolderId, mesg, nTimeOut, ref strError))
                            {
                                objLogs.WriteMigrationLogs("(Success)Mail Created" + mesg.InternetMessageId?.ToString());
                                nProcessedCount = nProcessedCount + 1;

                                bIsMailMigrated = true;

                            }
                            else
                            {
                                objLogs.WriteMigrationLogs("(failed)Mail failed to create" + mesg.InternetMessageId?.ToString() + "Error:" + strError);
                            }
                        }
                    }
                    else
                    {
                        // Unsupported message classes are logged and reported through strError.
                        // They count neither as processed nor as filtered.
                        objLogs.WriteMigrationLogs("(Skip)Mail Skip to create Type of MSG|EML is different: " + mesg.MessageClass?.ToString() + "Error:" + strError);
                        strError = "Type of MSG| EML is different: " + mesg.MessageClass?.ToString();
                    }

                }
                else
                {
                    objLogs.WriteMigrationLogs("(Skip)Mail Skip to create Type of MSG|EML is different: " + mesg.MessageClass?.ToString() + "Error:" + strError);
                    strError = "Type of MSG| EML is different: " + mesg.MessageClass?.ToString();
                }
            }
            catch (Exception ex)
            {
                // Exceptions, for example from a null MessageClass, are logged and the method
                // returns false.
                string msg = ex.Message;
                objLogs.WriteMigrationLogs(ex.Message);
            }
            return bIsMailMigrated;
        }

        /// <summary>
        /// Asks the enumerator for the destination's users, finds the one whose email equals the
        /// requested one, and copies its id, email and name into destinationObjectobj. Later steps
        /// read the user id from that object, so this must run before CreateFolder. strErrorMessage
        /// is set here only for a missing user; other failures leave whatever GetAccessToken or the
        /// enumerator wrote.
        /// </summary>
        private bool GetDestinationObject(IDestinationConnection destinationConnectionobj, IDestinationObject destinationObjectobj, ref string strErrorMessage)
        {
            try
            {
                string strAccessToken = string.Empty;
                strAccessToken = ((CDestination_ConnectionObject)destinationConnectionobj).GetAccessToken(ref strErrorMessage);
                // An empty token stops the lookup at once and returns false.
                if (strAccessToken != string.Empty)
                {
                    List<IDestinationObject> list = new List<IDestinationObject>();
                    CDestinaton_EnumeratorObject clsEnumerator = new CDestinaton_EnumeratorObject();
                    if (clsEnumerator.EnumeratorObject(destinationConnectionobj, list, destinationObjectobj, ref strErrorMessage, "User"))
                    {
                        // Uses string ==, so the match is ordinal and case-sensitive, and the
                        // first match wins.
                        IDestinationObject destUserObject = list.Where(x => x.GetUserEmailId() == destinationObjectobj.GetUserEmailId()).FirstOrDefault();
                        if (destUserObject != null)
                        {
                            ((CDestination_Office365Object)destinationObjectobj).SetUserid(((CDestination_Office365Object)destUserObject).GetUserId());

                            ((CDestination_Office365Object)destinationObjectobj).setUserEmailId(((CDestination_Office365Object)destUserObject).GetUserEmailId());

                            ((CDestination_Office365Object)destinationObjectobj).SetUserName(((CDestination_Office365Object)destUserObject).GetUserName());
                            return true;
                        }
                        else
                        {
                            strErrorMessage = "Mailbox User is not available in Destination.";
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Each source object is one folder. Only its own files are taken (EnumerateFiles without a
        /// search option does not recurse), and only those with a .msg or .eml extension. Folders
        /// with no such files get no summary row. Every folder's failure is isolated by the inner
        /// try. After the loop the job status is set to "Completed" whether or not the run was
        /// cancelled.
        /// </summary>
        private void MigrateSourceFolderObject(List<ISourceObject> sourceObjectList, IDestinationConnection destinationConnectionobj, IDestinationObject destinationObjectobj, ISourceFilter sourceFilter, string strProjectId, string strJobId, string strSessionId, ref string strErrorMessage, CMigrationLogs objLogs, CReadWriteMigCentralDb writeMigCentralDb, bool isAllReadyMigrated)
        {
            try
            {
                // Extensions are stored without the dot, because each file's extension is trimmed
                // of '.' and lowercased before the lookup.
                List<string> ext = new List<string> { "msg", "eml" };

                foreach (ISourceObject sourceObj in sourceObjectList)
                {
                    try
                    {
                        // Cleared for each folder, so the error text that MigrateMails builds up
                        // describes only the current folder. After the loop it holds the text of
                        // the last folder processed.
                        strErrorMessage = string.Empty;
                        string strFolderPath = ((CSource_FolderObject)sourceObj).GetPath();

                        objLogs.WriteMigrationLogs("Start folder:" + strFolderPath);

                        if (m_cancellationTokenSource.IsCancellationRequested == false)
                        {
                            string DestinationFolder = string.Empty;
                            string strfolderId = string.Empty;
                            List<string> folderPathEnumerator = new List<string>();
                            List<string> MailsList = new List<string>();
                            folderPathEnumerator = GetFolderPathList(strFolderPath, sourceFilter);
                            // For example "Note.MSG" gives "msg" and is kept, while "note.msg.bak"
                            // gives "bak" and is dropped.
                            MailsList = Directory.EnumerateFiles(strFolderPath, "*.*")
                        .Where(s => ext.Contains(Path.GetExtension(s).TrimStart('.').ToLowerInvariant()))
                        .ToList();
                            // Empty folders are skipped without a summary row or a destination
                            // folder.
                            if (MailsList.Count > 0)
                            {
                                // TotalItems is the raw file count, before the class and date
                                // checks. Skipped or unreadable files therefore lower the final
                                // status.
                                WriteMigrationSummary(new CMigratingFolderDetail() { SourceFolder = ((CSource_FolderObject)sourceObj).GetPath(), TotalItems = MailsList.Count.ToString(),destinationUser=((CDestination_Office365Object)destinationObjectobj).GetUserEmailId(),status="Running",StartDateTime=DateTime.Now.ToString() }, strProjectId, strJobId, strSessionId);

                                // strErrorMessage was just emptied, which CreateFolder needs in
                                // order to report success.
                                if (CreateFolder(folderPathEnumerator, destinationConnectionobj, destinationObjectobj, ref strfolderId, ref DestinationFolder, ref strErrorMessage))
                                {
                                    objLogs.WriteMigrationLogs("Folder Created: " + DestinationFolder);

                                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = ((CSource_FolderObject)sourceObj).GetPath(), TotalItems = MailsList.Count.ToString(), destinationFolder = DestinationFolder, status="Running"}, "Running", strProjectId, strJobId, strSessionId);
                                    CSource_FilterObject srcFilterObj = ((CSource_FilterObject)sourceFilter);
                                    int nTimeOut = srcFilterObj.GetTimeOut();
                                    MigrateMails(MailsList, strfolderId, destinationConnectionobj, destinationObjectobj, ((CSource_FolderObject)sourceObj).GetPath(), strProjectId, strJobId, strSessionId, ref strErrorMessage, nTimeOut, sourceFilter,objLogs, writeMigCentralDb, isAllReadyMigrated);

                                }
                                else
                                {
                                    objLogs.WriteMigrationLogs("failed to create folder :" + strFolderPath + " Error: " + strErrorMessage);
                                    // A failed folder creation marks the row "Failed" directly.
                                    // MigrateMails is not called, so the row gets no end time.
                                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = ((CSource_FolderObject)sourceObj).GetPath(), TotalItems = MailsList.Count.ToString(),Remark=strErrorMessage,status="Failed" }, "Running", strProjectId, strJobId, strSessionId);
                                }
                            }
                        }
                        else
                        {
                            // No folder detail is passed, only the job status string. This happens
                            // for every folder left in the list after cancellation.
                            UpdateMigrationSummary(null, "Aborted by User.", strProjectId, strJobId, strSessionId);
                        }
                    }
                    catch (Exception ex)
                    {
                        string strEx = ex.Message;
                    }
                }

                // Written once after the loop, even when cancellation stopped the run partway.
                UpdateMigrationSummary(null, "Completed", strProjectId, strJobId, strSessionId);
            }

            catch (Exception ex)
            {
                string strexMessage = ex.Message;
            }
        }

        /// <summary>
        /// Migrates the listed files into one destination folder. Before every file it waits out a
        /// pause, checks cancellation and fetches a fresh access token. The summary row is updated
        /// after each file, so progress is visible while the run goes on. Error texts build up in
        /// strErrorMessage separated by CRLF. The final row status comes from GetFolderStatus over
        /// the file count and the two counters.
        /// </summary>
        private void MigrateMails(List<string> MailsList, string strFolderId, IDestinationConnection destinationConnectionobj, IDestinationObject destinationObjectobj, string strSourceFolder, string strProjectId, string strJobId, string strSessionId, ref string strErrorMessage, int nTimeOut, ISourceFilter sourceFilter, CMigrationLogs objLogs, CReadWriteMigCentralDb writeMigCentralDb, bool isAllReadyMigrated)
        {
            // Total is the number of files handed in; the class and date checks do not reduce it.
            int nTotalCount = MailsList.Count;
            int nProcessedCount = 0;
            int nFilteredItems = 0;
            try
            {

                string strUserId = string.Empty;
                string strAccesstoken = string.Empty;
                strUserId = ((CDestination_Office365Object)destinationObjectobj).GetUserId();

                objLogs.WriteMigrationLogs("Total mails in folder: " + nTotalCount.ToString());
                foreach (string filePath in MailsList)
                {
                    try
                    {
                        // The pause wait comes before the cancellation check. An abort issued
                        // while paused ends the wait, and the check below then breaks out of the
                        // loop.
                        JobPaused(strProjectId, strJobId, strSessionId, new CMigratingFolderDetail() { SourceFolder = strSourceFolder });
                        if (m_cancellationTokenSource.IsCancellationRequested == false)
                        {
                            string strError = string.Empty;
                            strAccesstoken = ((CDestination_ConnectionObject)destinationConnectionobj).
                                                            GetAccessToken(ref strError);
                            if (strAccesstoken != string.Empty)
                            {
                                string path = filePath;
                                MapiMessage mesg = new MapiMessage();

                                GetMapiMessage(ref mesg, path, ref strError);

                                if (mesg != null)
                                {
                                    // Same accepted message classes as MigrateMailOneByOne. A null
                                    // MessageClass throws here and is caught by the per-file
                                    // handler.
                                    if (mesg.MessageClass == "" ||  mesg.MessageClass.ToLower() == "ipm.note" || mesg.MessageClass.ToLower() == "ipm.post" || mesg.MessageClass.ToLower() == "ipm.note.groupmailbox.welcomeemail")
                                    {
                                        objLogs.WriteMigrationLogs("Migrate Message: " + mesg.InternetMessageId?.ToString());

                                        if (((CSource_FilterObject)sourceFilter).GetDateModificationCheck())
                                        {
                                            if (mesg.DeliveryTime >= ((CSource_FilterObject)sourceFilter).GetStartDate()
                                                && ((CSource_FilterObject)sourceFilter).GetEndDate() >= mesg.DeliveryTime)
                                            {
                                                //migrate Item ;
                                            }
                                            else
                                            {
                                                // A message outside the date range counts as
                                                // filtered. continue skips creation and goes to the
                                                // next file.
                                                nFilteredItems++;
                                                objLogs.WriteMigrationLogs("filtered Message: " + mesg.InternetMessageId?.ToString());

                                                UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), FilteredItems = nFilteredItems.ToString(), Remark = strErrorMessage, status = "Running" }, "Running", strProjectId, strJobId, strSessionId);

                                                continue;
                                            }
                                        }

                                        if (((CSource_FilterObject)sourceFilter).GetSkipIncrementalCheck())
                                        {
                                            // Example: with session "3" and isAllReadyMigrated
                                            // true, each id is looked up and known ones are
                                            // filtered. With session "1" the else branch creates
                                            // every message, even one whose id is already
                                            // recorded, and records its id again.
                                            CEmail emailObj = new CEmail();

                                            // The first session only records what it migrates; later sessions skip it.
                                            if (isAllReadyMigrated && Convert.ToInt32(strSessionId) > 1)
                                            {
                                                if (!IsMessageExist(writeMigCentralDb, mesg.InternetMessageId?.ToString()))
                                                {
                                                    if (emailObj.CreateMail(strUserId, strAccesstoken, strFolderId, mesg, nTimeOut, ref strError))
                                                    {
                                                        nProcessedCount++;
                                                        // The id is stored only after a successful create,
                                                        // so failed messages are tried again in a later
                                                        // session.
                                                        InsertMessageId(writeMigCentralDb, mesg.InternetMessageId?.ToString());
                                                        objLogs.WriteMigrationLogs("(SUCESS)Migrate message: " + mesg.InternetMessageId?.ToString());
                                                        UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                                    }
                                                    else
                                                    {
                                                        objLogs.WriteMigrationLogs("(Failed)Migrate message: " + mesg.InternetMessageId?.ToString() + "Error:" + strError);
                                                        // The whole accumulated error text, not only this
                                                        // file's error, is written as the Remark.
                                                        strErrorMessage = strErrorMessage + "\r\n" + strError;
                                                        UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), Remark = strErrorMessage, status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                                    }

                                                }
                                                else
                                                {
                                                    // An already-recorded message counts as filtered, so
                                                    // a fully repeated folder still adds up to its total
                                                    // and ends as "Success".
                                                    nFilteredItems++;
                                                    objLogs.WriteMigrationLogs("filtered Already Migrated Message: " + mesg.InternetMessageId?.ToString());

                                                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), FilteredItems = nFilteredItems.ToString(), Remark = strErrorMessage, status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                                }
                                            }
                                            else
                                            {
                                                
                                                if (emailObj.CreateMail(strUserId, strAccesstoken, strFolderId, mesg, nTimeOut, ref strError))
                                                {
                                                    nProcessedCount++;
                                                    objLogs.WriteMigrationLogs("(SUCESS)Migrate message: " + mesg.InternetMessageId?.ToString());
                                                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), status = "Running" }, "Running", strProjectId, strJobId, strSessionId);

                                                    // In this branch the id is recorded after the
                                                    // summary update. The order makes no difference to
                                                    // the counts.
                                                    InsertMessageId(writeMigCentralDb, mesg.InternetMessageId?.ToString());
                                                }
                                                else
                                                {
                                                    objLogs.WriteMigrationLogs("(Failed)Migrate message: " + mesg.InternetMessageId?.ToString() + "Error:" + strError);
                                                    strErrorMessage = strErrorMessage + "\r\n" + strError;
                                                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), Remark = strErrorMessage, status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without the incremental flag there is no id
                                            // database, so every accepted message is created and
                                            // nothing is recorded.
                                            CEmail emailObj = new CEmail();
                                            if (emailObj.CreateMail(strUserId, strAccesstoken, strFolderId, mesg, nTimeOut, ref strError))
                                            {
                                                nProcessedCount++;
                                                objLogs.WriteMigrationLogs("(SUCESS)Migrate message: " + mesg.InternetMessageId?.ToString());
                                                UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                            }
                                            else
                                            {
                                                objLogs.WriteMigrationLogs("(Failed)Migrate message: " + mesg.InternetMessageId?.ToString() + "Error:" + strError);
                                                strErrorMessage = strErrorMessage + "\r\n" + strError;
                                                UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), Remark = strErrorMessage, status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Unsupported classes count neither as processed nor as
                                        // filtered. Example: 5 files, 3 processed, 1 filtered and
                                        // 1 unsupported give 5 > 4, so the folder ends as
                                        // "Partially Success".
                                        objLogs.WriteMigrationLogs("Skip type of MSG|EML is different: " + mesg.MessageClass?.ToString());
                                        UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), Remark = "Type of MSG | EML is different: " + mesg.MessageClass?.ToString(), status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                    }

                                }
                                else
                                {
                                    // GetMapiMessage returned null, so strError holds the load
                                    // exception's message.
                                    strErrorMessage = strErrorMessage + "\r\n" + strError;
                                    objLogs.WriteMigrationLogs("Error occured while reading file : " + mesg?.InternetMessageId?.ToString() + "Error:" + strError);
                                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), Remark = "Error occured while reading file " +strError, status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                                }
                            }
                            else
                            {
                                strErrorMessage = strErrorMessage + "\r\n" + strError;
                                objLogs.WriteMigrationLogs("failed to create Connection: " + strError);
                                UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, ProcessedItems = nProcessedCount.ToString(), Remark = "Type of Message is different", status = "Running" }, "Running", strProjectId, strJobId, strSessionId);
                            }
                        }
                        else
                        {
                            // The row keeps status "Running" here. break leaves the remaining
                            // files unvisited, and the final status below becomes "Cancelled by
                            // User.".
                            objLogs.WriteMigrationLogs("Aborted by User.");
                            UpdateMigrationSummary(new CMigratingFolderDetail() {SourceFolder = strSourceFolder ,ProcessedItems = nProcessedCount.ToString(),Remark="Aborted by User.",status="Running" }, "Running", strProjectId, strJobId, strSessionId);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string strMesg = ex.Message;
                        objLogs.WriteMigrationLogs(ex.Message);
                    }
                }
                // Computed once after the loop. Cancellation takes precedence over the counts.
                string strStatus = GetFolderStatus(nTotalCount, nProcessedCount, nFilteredItems);
               
                    UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = strSourceFolder, status = strStatus,EndDateTime=DateTime.Now.ToString() }, "Running", strProjectId, strJobId, strSessionId);
                
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                objLogs.WriteMigrationLogs(ex.Message);
            }
        }

        /// <summary>
        /// The order of the checks sets the result. Cancellation gives "Cancelled by User."; then
        /// total equal to processed plus filtered gives "Success"; then nothing done out of a
        /// non-zero total gives "Failed"; then a smaller sum gives "Partially Success". Examples:
        /// total 0 gives Success; total 4 with 0+0 gives Failed; total 4 with 2+1 gives Partially
        /// Success. The result is null when the sum exceeds the total.
        /// </summary>
        private string GetFolderStatus(int nTotalCount, int nProcessedCount, int nFilteredItems)
        {
            try
            {
                if (m_cancellationTokenSource.IsCancellationRequested == true)
                {
                    return "Cancelled by User.";
                }
                else if((nTotalCount == (nProcessedCount + nFilteredItems)))
                {
                    return "Success";
                }
                else if (((nProcessedCount + nFilteredItems)==0) && nTotalCount>0)
                {
                    return "Failed";
                }

                else if (nTotalCount>(nProcessedCount + nFilteredItems))
                {
                    return "Partially Success";
                }

                return null;
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return null;
            }

        }


        /// <summary>
        /// Loads one file by its extension. An exception sets the message to null and copies the
        /// exception text into strErrorMessage. An extension other than .msg or .eml returns a new
        /// empty MapiMessage, not null, so callers then judge it by its MessageClass.
        /// </summary>
        public void GetMapiMessage(ref MapiMessage mapiMessageObj, string strPath, ref string strErrorMessage)
        {
            try
            {
                // The folder scan takes the extension in any case, so it is compared in lower case.
                string strExt = Path.GetExtension(strPath).ToLowerInvariant();
                int nPathLength = 0;
                nPathLength = strPath.Length;
                MapiMessage mesg;
                // 260 characters is the classic Windows MAX_PATH limit. Adding the \\?\ prefix
                // asks Windows for extended-length path handling, so longer local paths can still
                // be opened.
                if (nPathLength >= 260)
                {
                    string LimitPath = @"\\?\";
                    strPath = LimitPath + strPath;
                }
                mesg = new MapiMessage();
                if (strExt == ".msg")
                {
                    Aspose.Email.MsgLoadOptions options = new Aspose.Email.MsgLoadOptions();
                    // Load replaces the empty message created just above.
                    mesg = MapiMessage.Load(strPath, options);
                }
                else if (strExt == ".eml")
                {
                    // The EML options are set before Load so they apply when this file is parsed.
                    Aspose.Email.EmlLoadOptions emloption = new Aspose.Email.EmlLoadOptions();

                    emloption.PreserveTnefAttachments = true;

                    mesg = MapiMessage.Load(strPath, emloption);
                }

                // The result is handed back through the ref parameter so that, on exception, the
                // catch block can set it to null instead.
                mapiMessageObj = mesg;
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
                // A file that cannot be read gives no message, so the callers report it.
                mapiMessageObj = null;
            }
        }

        /// <summary>
        /// Gets the destination folder id for the given path segments through
        /// CEmail.GetMailFolderId, which also fills in DestinationName. Success needs both a
        /// non-empty id and an empty Error. Any text already in Error when the call starts makes it
        /// return false even if an id came back, so callers pass a string emptied just before.
        /// </summary>
        private bool CreateFolder(List<string> folderPathList, IDestinationConnection destinationConnectionobj, IDestinationObject destinationObjectobj, ref string strfolderId, ref string DestinationName, ref string Error)
        {
            try
            {
                string strUserId = string.Empty;
                string strAccesstoken = string.Empty;
                strUserId = ((CDestination_Office365Object)destinationObjectobj).GetUserId();
                strAccesstoken = ((CDestination_ConnectionObject)destinationConnectionobj).GetAccessToken(ref Error);

                // Both the token and the user id set by GetDestinationObject are needed before any
                // folder call.
                if (strAccesstoken != string.Empty && strUserId!=string.Empty)
                {
                    CEmail EmailObj = new CEmail();
                    strfolderId = EmailObj.GetMailFolderId(folderPathList, strAccesstoken, strUserId, ref DestinationName, ref Error);
                    if (strfolderId != string.Empty && Error == string.Empty)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Turns a source directory into destination folder segments. Example: "C:\Mail\Work\Inbox"
        /// becomes ["Mail","Work","Inbox"]. Three filter options then apply in order, and later
        /// ones override earlier ones: full-hierarchy prepends a root name, all-mail-separate
        /// replaces the list with one name, and without-full-hierarchy replaces it with [root name,
        /// last segment]. Returns null if anything throws.
        /// </summary>
        private List<string> GetFolderPathList(string strFolderPath, ISourceFilter sourceFilter)
        {
            try
            {
                string strRootDrive = Directory.GetDirectoryRoot(strFolderPath);
                // Only the leading root is cut ("C:\" or "/"); the rest splits on the system's separator.
                strFolderPath = strFolderPath.Substring(strRootDrive.Length);
                // Split keeps empty entries, so a path with a trailing separator such as
                // "C:\Mail\" gives ["Mail",""] with an empty last segment.
                List<string> folderPathList = strFolderPath.Split('\\', Path.DirectorySeparatorChar).ToList();
                CSource_FilterObject SourceFilterObj = (CSource_FilterObject)sourceFilter;
                bool isFullHirerchySeparateCheck = SourceFilterObj.GetFullHirerachySeparateCheck();
                if (isFullHirerchySeparateCheck == true)
                {
                    string fullrootSeperate = ((CSource_FilterObject)sourceFilter).GetFullHirerachySepratefolder();
                    // Example: root name "Imported" turns ["Mail","Inbox"] into
                    // ["Imported","Mail","Inbox"].
                    folderPathList.Insert(0, fullrootSeperate);
                }

                bool isAllMailSeprateFolder = SourceFilterObj.GetIsAllMailSeprateFolderCheck();
                if (isAllMailSeprateFolder == true)
                {
                    string nameOfFolder = SourceFilterObj.GetIsAllMailSeprateFolderName();
                    // This replaces the whole hierarchy, including any prefix added above, with
                    // the single configured folder name.
                    folderPathList.Clear();
                    folderPathList.Add(nameOfFolder);
                }

                bool WithoutFullHirerachySeparateCheck = SourceFilterObj.GetWithoutFullHirerachySeparateCheck();
                if (WithoutFullHirerachySeparateCheck == true)
                {
                    string nameOfRootFolder = SourceFilterObj.GetWithoutFullHirerachySepratefolder();
                    // The list always has at least one element here, because Split never returns
                    // an empty array and the branch above leaves one name. The loop below ends on
                    // the same last element.
                    string nameOfSourceFolder = folderPathList[folderPathList.Count - 1];
                    foreach (string item in folderPathList)
                    {
                        nameOfSourceFolder = item;

                    }
                    // Example: root "Imported" with path ["Mail","Work","Inbox"] gives
                    // ["Imported","Inbox"]. If all-mail-separate was also on with name "All", the
                    // result is ["Imported","All"].
                    folderPathList.Clear();
                    folderPathList.Add(nameOfRootFolder);
                    folderPathList.Add(nameOfSourceFolder);
                }
                return folderPathList;
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Reads every summary row of the session and rewrites its status from its stored counts,
        /// using GetFolderFileStatus, which has no cancellation check. When the run was cancelled,
        /// only the row whose SourceFolder equals folderPath is marked aborted. Each update also
        /// passes "Completed" as the job status.
        /// </summary>
        private void ModifyAllfolderStatus(string strProjectId, string strJobId, string strSessionId, string folderPath)
        {
            List<CMigratingFolderDetail> MigrationDetailList = new List<CMigratingFolderDetail>();
            try
            {
                CReadWriteFolderMigrationSummary objCReadWriteMigrationSummary = new CReadWriteFolderMigrationSummary();
                MigrationDetailList = objCReadWriteMigrationSummary.ReadMigrationDeatil(strProjectId, strJobId, Convert.ToInt32(strSessionId));
                if(MigrationDetailList.Count > 0)
                {
                    foreach (var itemFolder in MigrationDetailList)
                    {
                        // Convert.ToInt32 turns a null count into 0. A non-numeric value throws,
                        // which ends the loop through the outer catch and leaves the remaining
                        // rows unchanged.
                        int nTotalCount = Convert.ToInt32(itemFolder.TotalItems);
                        int nProcessedCount = Convert.ToInt32(itemFolder.ProcessedItems);
                        int nFilteredItems = Convert.ToInt32(itemFolder.FilteredItems);
                        string strStatus = GetFolderFileStatus(nTotalCount, nProcessedCount, nFilteredItems);
                        if(itemFolder.SourceFolder == folderPath && m_cancellationTokenSource.IsCancellationRequested == true)
                            itemFolder.status = "Aborted by User.";
                        else
                            itemFolder.status = strStatus;

                            // Only SourceFolder and status are sent, so the stored counts and
                            // folder names stay as they are.
                            UpdateMigrationSummary(new CMigratingFolderDetail() { SourceFolder = itemFolder.SourceFolder, status = itemFolder.status }, "Completed", strProjectId, strJobId, strSessionId);

                    }
                }

            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }

        /// <summary>
        /// Same checks and order as GetFolderStatus, minus cancellation. Example: stored total 3,
        /// processed 1, filtered 1 gives "Partially Success"; total 2 with 0+0 gives "Failed"; null
        /// when the sum exceeds the total.
        /// </summary>
        private string GetFolderFileStatus(int nTotalCount, int nProcessedCount, int nFilteredItems)
        {
            try
            {
                if (nTotalCount == (nProcessedCount + nFilteredItems))
                {
                    return "Success";
                }
                else if (((nProcessedCount + nFilteredItems) == 0) && nTotalCount > 0)
                {
                    return "Failed";
                }

                else if (nTotalCount > (nProcessedCount + nFilteredItems))
                {
                    return "Partially Success";
                }

                return null;
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return null;
            }

        }
        /// <summary>
        /// Adds a new summary row for this session. Failures, including a session id that is not
        /// numeric, are swallowed.
        /// </summary>
        public void WriteMigrationSummary(CMigratingFolderDetail migratingFolder, string strProjectId, string StrJobId, string strSessionId)
        {
            try
            {
                CReadWriteFolderMigrationSummary createSummaryRecord = new CReadWriteFolderMigrationSummary();
                // Each call builds a new summary reader and writer, so no state is carried between
                // calls.
                createSummaryRecord.WriteMigrationDeatil(strProjectId, StrJobId, Convert.ToInt32(strSessionId), migratingFolder);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Changes an existing row and the job status in one call. A null migratingFolder is passed
        /// when only the job status changes, as in MigrateSourceFolderObject.
        /// </summary>
        public void UpdateMigrationSummary(CMigratingFolderDetail migratingFolder, string strJobStatus, string strProjectId, string StrJobId, string strSessionId)
        {
            try
            {
                CReadWriteFolderMigrationSummary CReadWriteFolderMigrationSummary = new CReadWriteFolderMigrationSummary();
                CReadWriteFolderMigrationSummary.UpdateMigrationDeatil(strProjectId, StrJobId, Convert.ToInt32(strSessionId), migratingFolder, strJobStatus);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
        }
        /// <summary>
        /// Returns whether the session already has a row for this folder, and lets the store fill
        /// the three counters. It returns false if the lookup throws.
        /// </summary>
        public bool CheckFolderExist(string SourceFolderName, ref int nProcessedCount, ref int nFilterdItems, ref int nTotalItems, string strProjectId, string StrJobId, string strSessionId)
        {
            bool bIsExist = false;
            try
            {
                CReadWriteFolderMigrationSummary CReadWriteFolderMigrationSummary = new CReadWriteFolderMigrationSummary();
                bIsExist = CReadWriteFolderMigrationSummary.CheckSourceFolderExist(strProjectId, StrJobId, strSessionId, SourceFolderName, ref nProcessedCount, ref nFilterdItems, ref nTotalItems);
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
            }
            return bIsExist;
        }

        /// <summary>
        /// Returns false at once when not paused. While paused it writes "Paused" to the row every
        /// 2 seconds until Tracker clears the flag or the job is cancelled. On resume it writes
        /// "Running" and returns false. It returns true only when cancellation ended the wait. The
        /// caller's migratingFolder object has its status changed in place.
        /// </summary>
        public bool JobPaused(string m_strProjectId, string m_strJobId, string m_strSessionId,CMigratingFolderDetail migratingFolder)
        {
            try
            {
                if (m_bIsPaused)
                {
                    string strStatus = string.Empty;
                    while (m_bIsPaused == true && m_cancellationTokenSource.IsCancellationRequested == false)
                    {
                        migratingFolder.status = "Paused";
                        UpdateMigrationSummary(migratingFolder, "Paused", m_strProjectId, m_strJobId, m_strSessionId);
                        Thread.Sleep(2000);
                    }
                    if (m_cancellationTokenSource.IsCancellationRequested == false)
                    {
                        migratingFolder.status = "Running";
                        UpdateMigrationSummary(migratingFolder, "Running", m_strProjectId, m_strJobId, m_strSessionId);
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                string stMsg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// The lambda captures the three ids, so each tick polls the same project and job for the
        /// whole run.
        /// </summary>
        private void CreateTimer(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                m_timerToTrackPauseAndResume = new Timer(e => Tracker(strProjectGuid, strJobGuid, strSessionId), null, 0, 2000);
            }
            catch (Exception ex)
            {
                // Joins the messages of the whole inner-exception chain, outermost first, then
                // adds the outermost stack trace.
                string StrTrace = ex.Message;
                Exception originalException = ex;
                while (ex.InnerException != null)
                {
                    StrTrace += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                StrTrace = StrTrace + "StackTrace" + originalException.StackTrace;
            }
        }
        /// <summary>
        /// Runs on the kill timer. When the stored status is Aborted it cancels the shared source,
        /// writes Completed so later ticks no longer see Aborted, and records the session end as
        /// "Aborted By User".
        /// </summary>
        private void KillJob(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                CReadWriteJobStatus CReadWriteJobStatus = new CReadWriteJobStatus();
                EnumJobState enumJobStatus = CReadWriteJobStatus.ReadJobStatus(strProjectGuid, strJobGuid);
                if (enumJobStatus == EnumJobState.Aborted)
                {
                    m_cancellationTokenSource.Cancel();
                    // Without this rewrite every later tick would cancel again and rewrite the
                    // session history.
                    CReadWriteJobStatus.WriteOrUpdateJobStatus(EnumJobState.Completed, strProjectGuid, strJobGuid);
                    CReadWriteJobHistory CReadWriteJobHistory = new CReadWriteJobHistory();
                    // The session id goes in both as text and, converted, as the integer key, so
                    // it has to be numeric.
                    CReadWriteJobHistory.UpdateSessionDetail(new CMigrationSession() { MigrationSessionId = strSessionId, EndDateTime = DateTime.Now.ToString(),MigrationStatus="Aborted By User" }, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));
                }
            }
            catch (Exception ex)
            {
                string StrTrace = ex.Message;
                Exception originalException = ex;
                while (ex.InnerException != null)
                {
                    StrTrace += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                StrTrace = StrTrace + "StackTrace" + originalException.StackTrace;
            }
        }

        /// <summary>
        /// Same period and immediate start as the pause timer, but it calls KillJob.
        /// </summary>
        private void CreateTimerTOKillProcess(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                m_timerToKillProcess = new Timer(e => KillJob(strProjectGuid, strJobGuid, strSessionId), null, 0, 2000);
            }
            catch (Exception ex)
            {
                string StrTrace = ex.Message;
                Exception originalException = ex;
                while (ex.InnerException != null)
                {
                    StrTrace += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                StrTrace = StrTrace + "StackTrace" + originalException.StackTrace;
            }
        }

        /// <summary>
        /// Runs on the pause timer. Paused sets the flag. Resumed clears it and writes Running, so
        /// each resume is acted on once. Any other status leaves the flag as it is; an abort during
        /// a pause still ends JobPaused through cancellation.
        /// </summary>
        private void Tracker(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                CReadWriteJobStatus CReadWriteJobStatus = new CReadWriteJobStatus();
                EnumJobState enumJobStatus = CReadWriteJobStatus.ReadJobStatus(strProjectGuid, strJobGuid);
                if (enumJobStatus == EnumJobState.Paused)
                {
                    m_bIsPaused = true;
                }
                else if (enumJobStatus == EnumJobState.Resumed)
                {
                    m_bIsPaused = false;
                    CReadWriteJobStatus.WriteOrUpdateJobStatus(EnumJobState.Running, strProjectGuid, strJobGuid);
                }
                
            }

            catch (Exception ex)
            {
                string StrTrace = ex.Message;
                Exception originalException = ex;
                while (ex.InnerException != null)
                {
                    StrTrace += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                StrTrace = StrTrace + "StackTrace" + originalException.StackTrace;
            }
        }

        /// <summary>
        /// Applies an Aspose license from the embedded XML before any file is loaded.
        /// StartMigration calls it first. A failure is swallowed, so migration goes ahead either
        /// way.
        /// </summary>
        public void ValidateLicense()
        {
            try
            {
                Aspose.Email.License objMimeLicense = new Aspose.Email.License();
                string strimeLicense = @"<?xml version=""1.0""?>
<License>
 <Data>
    <LicensedTo>LICENSEE_NAME_PLACEHOLDER</LicensedTo>
    <EmailTo>licensee@company.example</EmailTo>
    <LicenseType>Developer OEM</LicenseType>
    <LicenseNote>One Developer And Unlimited Deployment Locations</LicenseNote>
    <OrderID>ORDER_ID_PLACEHOLDER</OrderID>
    <UserID>USER_ID_PLACEHOLDER</UserID>
    <OEM>This is a redistributable license</OEM>
    <Products>
      <Product>Aspose.Total for .NET</Product>
    </Products>
    <EditionType>Professional</EditionType>
    <SerialNumber>SERIAL_NUMBER_PLACEHOLDER</SerialNumber>
    <SubscriptionExpiry>SUBSCRIPTION_EXPIRY_PLACEHOLDER</SubscriptionExpiry>
    <LicenseVersion>3.0</LicenseVersion>
    <LicenseInstructions>https://purchase.aspose.com/policies/use-license</LicenseInstructions>
  </Data>
<Signature>SIGNATURE_PLACEHOLDER</Signature>
</License>";
                // The license text is turned into UTF-8 bytes and handed to SetLicense as a
                // stream.
                var asposeMimeLicenseStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(strimeLicense));
                objMimeLicense.SetLicense(asposeMimeLicenseStream);

            }
            catch (Exception ex)
            {
                string stException = ex.ToString();
            }
        }

        /// <summary>
        /// Returns true only when the table call reports success. A thrown exception becomes false,
        /// and StartMigration does not check the result.
        /// </summary>
        public bool CreateTable(CReadWriteMigCentralDb writeMigCentralDb)
        {
            try
            {
                if (writeMigCentralDb.CreateTable())
                    return true;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// A thrown exception becomes false. The message is then treated as new and created again.
        /// </summary>
        public bool IsMessageExist(CReadWriteMigCentralDb writeMigCentralDb, string InternetMessageId)
        {
            try
            {
                if (writeMigCentralDb.IsMessageExist(InternetMessageId))
                    return true;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the insert fails or throws. The callers in this class do not check
        /// the result.
        /// </summary>
        public bool InsertMessageId(CReadWriteMigCentralDb writeMigCentralDb, string InternetMessageId)
        {
            try
            {

                if (writeMigCentralDb.InsertMessageId(InternetMessageId))
                    return true;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return false;
        }
    }

}
