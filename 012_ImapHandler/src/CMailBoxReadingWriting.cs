/*
 * Reads mailbox folders and messages over IMAP through two client libraries, Aspose and Chilkat,
 * and writes folders and messages back. Folder enumeration turns the server's hierarchy into a
 * flat list of CImapFolderInfo. In that list FolderPath uses a backslash in place of the server
 * delimiter, while FolderId and FolderName keep the raw server name, which the message-fetch and
 * folder-creation methods send back to the server. The methods take an already connected client
 * and catch their own exceptions, reporting through a ref error string, the migration log or a
 * null result. Enumeration loops check a shared CancellationTokenSource and stop early, returning
 * whatever was collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mime;
using Aspose.Email.Mapi;
using ChilkatClass=Chilkat;

namespace ImapHandler
{
    /// <summary>
    /// This class contains methods to read and write mailbox folders and messages using Aspose and Chilkat libraries.
    /// </summary>
    public class CMailBoxReadingWriting
    {
        #region Aspose
        /// <summary>
        /// Get all folders from Imap mail account using Aspose libraries
        /// </summary>
        /// <param name="imapClient">ImapClient object</param>
        /// <param name="m_cancellationTokenSource">CancellationTokenSource</param>
        /// <param name="StrErrorMessage">error string</param>
        /// <returns>Folder list</returns>
        public List<CImapFolderInfo> GetMailboxFoldersUsingAspose(ImapClient imapClient, CancellationTokenSource m_cancellationTokenSource, ref string StrErrorMessage)
        {

            // Created before the try so the caller always gets a list, holding whatever folders
            // were gathered before an exception or cancellation.
            List<CImapFolderInfo> imapFolderList = new List<CImapFolderInfo>();
            try
            {

                // Only the top level is listed here; each entry is then passed to
                // GetChildFoldersUsingAspose, which adds nested folders to the same list.
                ImapFolderInfoCollection rootFolderInfo = imapClient.ListFolders(true);

                foreach (ImapFolderInfo item in rootFolderInfo)
                {
                    try
                    {
                        // Cancellation is checked once per top-level folder; when requested the
                        // loop logs and breaks, leaving a partially filled list.
                        if (!m_cancellationTokenSource.IsCancellationRequested)
                        {

                            // Entries that are not selectable are left out of the list, but their
                            // children are still enumerated at the recursive call below.
                            if (item.Selectable)
                            {
                                string stringDelimiter = imapClient.Delimiter;
                                string strFolderPath = item.Name;
                                // Example: with delimiter "/" the server name "INBOX/Work/Old"
                                // gives FolderPath "INBOX\Work\Old", while FolderName and FolderId
                                // stay "INBOX/Work/Old".
                                strFolderPath = strFolderPath.Replace(stringDelimiter, "\\");
                                CImapFolderInfo FolderInfoObj = new CImapFolderInfo
                                {
                                    FolderName = item.Name,
                                    ItemCount = item.TotalMessageCount,
                                    FolderId = item.Name,
                                    FolderPath = strFolderPath
                                };
                                // Top-level duplicates are detected by exact FolderPath only; the
                                // child routine also treats a trailing backslash as the same
                                // folder.
                                if (!imapFolderList.Exists(x => x.FolderPath == FolderInfoObj.FolderPath))
                                {
                                    imapFolderList.Add(FolderInfoObj);

                                }
                            }
                            // Errors from the recursion go into this throwaway string, so they are
                            // logged there but never reach StrErrorMessage.
                            string strTempErrorMessage = string.Empty;
                            GetChildFoldersUsingAspose(item, imapClient, imapFolderList, m_cancellationTokenSource, ref strTempErrorMessage);

                        }
                        else
                        {
                            CImapLogger objLog = CImapLogger.GetInstance();
                            objLog.WriteMigrationLog(string.Format("ENUMERATION PROCESS IS STOPPED BY USER: {0}", System.DateTime.Now));

                            break;
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failure on one folder is logged and the loop moves on; StrErrorMessage
                        // ends up holding only the most recent error.
                        StrErrorMessage = ex.ToString();
                        CImapLogger objLog = CImapLogger.GetInstance();
                        objLog.WriteMigrationLog(string.Format("Error Occur in child catch While Getting mailboxfolder {0} : {1}: {2}", "IMAPUSGASP", StrErrorMessage, System.DateTime.Now));
                    }
                }
            }
            catch (Exception ex)
            {
                StrErrorMessage = ex.ToString();
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in main catch While Getting mailboxfolder {0} : {1}: {2}", "IMAPUSGASP", StrErrorMessage, System.DateTime.Now));
            }
        
            return imapFolderList;
        }

        /// <summary>
        /// Find all fodlers as tree structure from Imap mail account using Aspose libraries 
        /// </summary>
        /// <param name="item">parent folder</param>
        /// <param name="imapClient">ImapClient object</param>
        /// <param name="imapFolderList">Folder list to fill</param>
        /// <param name="m_cancellationTokenSource">CancellationTokenSource</param>
        /// <param name="strTempErrorMessage">error string</param>
        private void GetChildFoldersUsingAspose(ImapFolderInfo item, ImapClient imapClient, List<CImapFolderInfo> imapFolderList, CancellationTokenSource m_cancellationTokenSource, ref string strTempErrorMessage)
        {
            try
            {
                // Each recursive call checks cancellation on entry, so a cancelled run stops
                // descending but finishes the sibling loop it is already in.
                if (!m_cancellationTokenSource.IsCancellationRequested)
                {

                    // Lists folders under this parent's server name; each result is recursed into
                    // below, so depth follows the server's nesting.
                    ImapFolderInfoCollection rootFolderInfo = imapClient.ListFolders(item.Name, true);

                    foreach (ImapFolderInfo item1 in rootFolderInfo)
                    {
                        try
                        {
                            if (item1.Selectable)
                            {
                                string stringDelimiter = imapClient.Delimiter;
                                string strFolderPath = item1.Name;
                                strFolderPath = strFolderPath.Replace(stringDelimiter, "\\");
                                CImapFolderInfo FolderInfoObj = new CImapFolderInfo
                                {
                                    FolderName = item1.Name,

                                    ItemCount = item1.TotalMessageCount,
                                    FolderId = item1.Name,
                                    FolderPath = strFolderPath

                                };
                                // The three comparisons treat a path with and without a trailing
                                // backslash as equal in either direction, e.g. an existing
                                // "INBOX\Work\" blocks adding "INBOX\Work".
                                if (imapFolderList.Exists(x => ((x.FolderPath == FolderInfoObj.FolderPath) || (x.FolderPath == FolderInfoObj.FolderPath + "\\") || x.FolderPath + "\\" == FolderInfoObj.FolderPath)))
                                {

                                    // Skipping here also skips the recursive call, so a selectable
                                    // folder already in the list is never descended into a second
                                    // time.
                                    continue;
                                }
                                else
                                {
                                    imapFolderList.Add(FolderInfoObj);

                                }
                            }
                            // Reached for new selectable folders and for every non-selectable one,
                            // since the duplicate check applies only to selectable entries.
                            GetChildFoldersUsingAspose(item1, imapClient, imapFolderList, m_cancellationTokenSource, ref strTempErrorMessage);
                        }
                        catch (Exception ex)
                        {
                            // This string is passed by ref through every recursion level, so after
                            // the walk it holds the last child error seen anywhere.
                            strTempErrorMessage = ex.ToString();
                            CImapLogger objLog = CImapLogger.GetInstance();
                            objLog.WriteMigrationLog(string.Format("Error Occur in child catch While Getting child mailboxfolder {0} : {1}: {2}", "IMAPUSGASP", strTempErrorMessage, System.DateTime.Now));
                        }
                    }

                }
                else
                {
                    CImapLogger objLog = CImapLogger.GetInstance();
                    objLog.WriteMigrationLog(string.Format("ENUMERATION PROCESS IS STOPPED BY USER: {0}", System.DateTime.Now));

                }
            }
            catch (Exception ex)
            {
                strTempErrorMessage = ex.ToString();
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in main catch While Getting child mailboxfolder {0} : {1}: {2}", "IMAPUSGASP", strTempErrorMessage, System.DateTime.Now));

            }
        }

        /// <summary>
        /// Get massages from Imap mail account using Aspose libraries
        /// </summary>
        /// <param name="imapFolderInfo">CImapFolderInfo folder to get the massge</param>
        /// <param name="imapClient">ImapClient object</param>
        /// <param name="StrErrorMessage">error string</param>
        /// <returns>Messages list</returns>
        public List<MapiMessage> GetFolderMessagesUsingAspose(CImapFolderInfo imapFolderInfo, ImapClient imapClient, ref string StrErrorMessage)
        {
            List<MapiMessage> folderMessageList = new List<MapiMessage>();
            try
            {
                // UIDs of messages that fail in the first pass are collected here and retried once
                // after the whole folder has been walked.
                List<string> tempRemainingUidList = new List<string>();
                // The folder is addressed by FolderId, which the enumerators set to the raw server
                // name, not the backslash path.
                ImapMessageInfoCollection messageCollection = imapClient.ListMessages(imapFolderInfo.FolderId);

                foreach (ImapMessageInfo item in messageCollection)
                {

                    try
                    {
                        // Each message is fetched in full and converted to MapiMessage, so the
                        // whole folder's contents are held in memory at once.
                        MailMessage message = imapClient.FetchMessage(item.UniqueId);
                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(message);
                        folderMessageList.Add(mapiMessage);
                    }
                    catch (Exception ex)
                    {
                        // First-pass failures are not logged; only a message that also fails on
                        // retry produces a log entry.
                        tempRemainingUidList.Add(item.UniqueId);
                        string strMsg = ex.Message.ToString();
                    }

                }
                if (tempRemainingUidList.Count > 0)
                {
                    // Retried messages are appended after all first-pass messages, so the returned
                    // order can differ from the server's listing order.
                    GetRemaingFolderMessagesUsingAspose(imapClient, folderMessageList, tempRemainingUidList);
                }
            }
            catch (Exception ex)
            {
                // Reached only when listing or the retry call itself throws; messages already
                // converted are still returned.
                StrErrorMessage = ex.Message;
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in catch While Getting mailboxfolder Messgaes {0} : {1}: {2}", "IMAPUSGASP", StrErrorMessage, System.DateTime.Now));
            }
            return folderMessageList;
        }

        /// <summary>
        /// Get remaining massages from Imap mail account using Aspose libraries
        /// </summary>
        /// <param name="imapClient">ImapClient object</param>
        /// <param name="folderMessageList">messge list</param>
        /// <param name="tempRemainingUidList">uid list which left to get</param>
        private void GetRemaingFolderMessagesUsingAspose(ImapClient imapClient, List<MapiMessage> folderMessageList, List<string> tempRemainingUidList)
        {
            try
            {
                // There is one retry with no delay; a message that fails again is logged and
                // dropped, so the result can be shorter than the folder's message count.
                foreach (string uniqueId in tempRemainingUidList)
                {
                    try
                    {
                        MailMessage message = imapClient.FetchMessage(uniqueId);
                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(message);
                        folderMessageList.Add(mapiMessage);
                    }
                    catch (Exception ex)
                    {
                        string strMsg = ex.Message.ToString();
                        CImapLogger objLog = CImapLogger.GetInstance();
                        objLog.WriteMigrationLog(string.Format("Error Occur in catch While Getting mailboxfolder Messgaes {0} : {1}: {2}", "IMAPUSGASP", strMsg, System.DateTime.Now));
                    }
                }
            }
            catch (Exception ex)
            {
                string strMsg = ex.Message.ToString();
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in catch While Getting mailboxfolder Messgaes {0} : {1}: {2}", "IMAPUSGASP", strMsg, System.DateTime.Now));
            }
        }
        #endregion Aspose

        #region ChilkatClass

        /// <summary>
        /// Get all folders from Imap mail account using Chilkat libraries
        /// </summary>
        /// <param name="imapClient">Chilkat.Imap object</param>
        /// <param name="m_cancellationTokenSource">CancellationTokenSource</param>
        /// <param name="StrErrorMessage">error string</param>
        /// <returns>Folder list</returns>
        public List<CImapFolderInfo> GetMailboxFoldersUsingChilkat(ChilkatClass.Imap imapClient, CancellationTokenSource m_cancellationTokenSource, ref string StrErrorMessage)
        {
            List<CImapFolderInfo> imapFolderList = new List<CImapFolderInfo>();
            try
            {
                // An empty reference with the "*" pattern matches every level of the hierarchy, so
                // one call returns all folders flat without the recursion the Aspose path needs.
                ChilkatClass.Mailboxes mailboxes = imapClient.ListMailboxes("", "*");
                if (mailboxes != null)
                {
                    //  Display the mailbox names.
                    string stringDelimiter = string.Empty;
                    // The server's hierarchy separator is read once and reused for every path
                    // conversion below.
                    stringDelimiter = imapClient.SeparatorChar;
                    int n = mailboxes.Count;
                    for (int i = 0; i < n; i++)
                    {
                        try
                        {
                            // Cancellation is checked before each mailbox; on request the loop
                            // logs and breaks with the folders found so far.
                            if (!m_cancellationTokenSource.IsCancellationRequested)
                            {
                                string stringFolderPath = mailboxes.GetName(i);
                                // Empty names are skipped; every other mailbox is selected in turn
                                // to read its message count, so the client is left with the last
                                // listed mailbox selected.
                                if (!String.IsNullOrEmpty(stringFolderPath))
                                {
                                    //  The IMAP SELECT command selects a mailbox, making it
                                    //  the current mailbox.
                                    imapClient.SelectMailbox(stringFolderPath);
                                    // The current mailbox has a certain number of messages.
                                    int numMessages = imapClient.NumMessages;
                                    string strFolderPath = stringFolderPath;
                                    // Same conversion as the Aspose path, e.g. "INBOX.Work" with
                                    // separator "." becomes "INBOX\Work".
                                    strFolderPath = stringFolderPath.Replace(stringDelimiter, "\\");
                                    CImapFolderInfo FolderInfoObj = new CImapFolderInfo
                                    {
                                        FolderPath = strFolderPath,
                                        FolderName = mailboxes.GetName(i),
                                        ItemCount = numMessages,
                                        FolderId = mailboxes.GetName(i)
                                    };

                                    // Added without a duplicate check, since the single flat
                                    // listing is taken as is.
                                    imapFolderList.Add(FolderInfoObj);
                                }

                            }
                            else
                            {
                                CImapLogger objLog = CImapLogger.GetInstance();
                                objLog.WriteMigrationLog(string.Format("ENUMERATION PROCESS IS STOPPED BY USER: {0}", System.DateTime.Now));

                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            StrErrorMessage = ex.ToString();
                            CImapLogger objLog = CImapLogger.GetInstance();
                            objLog.WriteMigrationLog(string.Format("Error Occur in catch While Getting mailboxfolder {0} : {1}: {2}", "IMAPUSGCHKT", StrErrorMessage, System.DateTime.Now));
                        }
                    }//for ends
                }
                else
                {
                    // A null listing is treated as failure: the client's last error text is
                    // reported and nothing is logged.
                    StrErrorMessage = imapClient.LastErrorText;
                }
            }
            catch (Exception ex)
            {
                StrErrorMessage = ex.ToString();
                CImapLogger objLog = CImapLogger.GetInstance();
                objLog.WriteMigrationLog(string.Format("Error Occur in catch While Getting mailboxfolder {0} : {1}: {2}", "IMAPUSGCHKT", StrErrorMessage, System.DateTime.Now));
            }
            return imapFolderList;
        }

        /// <summary>
        /// Get massages from Imap mail account using Chilkat libraries 
        /// </summary>
        /// <param name="imapFolderInfo">CImapFolderInfo folder to get the massge</param>
        /// <param name="imapClient">Chilkat.Imap object</param>
        /// <param name="StrErrorMessage">error string</param>
        /// <returns>Email list</returns>
        public List<ChilkatClass.Email> GetFolderMessagesUsingChilkat(CImapFolderInfo imapFolderInfo, ChilkatClass.Imap imapClient, ref string StrErrorMessage)
        {
            List<ChilkatClass.Email> folderEmailList = new List<ChilkatClass.Email>();
            try
            {
                bool success = false;

                //Select the required folder 
                success = imapClient.SelectMailbox(imapFolderInfo.FolderName);
                // Selection uses FolderName, which both enumerators set to the same raw server
                // name as FolderId.
                if (success)
                {
                    // The UID set of the selected mailbox drives the loop; an empty mailbox yields
                    // an empty list with no error.
                    ChilkatClass.MessageSet ms = imapClient.GetAllUids();

                    for (int i = 0; i < ms.Count; i++)
                    {
                        try
                        {
                            {
                                bool bFetchBody = true;
                                // The id comes from the UID set, and true is passed as
                                // FetchSingle's second argument.
                                uint bindex = ms.GetId(i);
                                ChilkatClass.Email emailFetched = imapClient.FetchSingle(bindex, bFetchBody);
                                // A null fetch is skipped without adding anything to the error
                                // string, so missing messages can go unreported.
                                if (emailFetched != null)
                                {
                                    folderEmailList.Add(emailFetched);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string strMsg = ex.Message.ToString();
                            // Per-message errors are appended one per line rather than replacing
                            // earlier text, so any content the caller passed in is kept.
                            StrErrorMessage = StrErrorMessage + strMsg + "\r\n";
                        }
                    }
                }
                else
                {
                    // A failed select overwrites the error string instead of appending, unlike the
                    // per-message errors.
                    StrErrorMessage = imapClient.LastErrorText;
                }
            }
            catch (Exception ex)
            {
                // Emails fetched before the exception are still returned alongside the appended
                // error.
                StrErrorMessage = StrErrorMessage + ex.Message + "\r\n";
            }
            return folderEmailList;
        }

        /// <summary>
        /// convert Email to MapiMessage
        /// </summary>
        /// <param name="email">Chilkat.Email object</param>
        /// <returns>MapiMessage object</returns>
        public MapiMessage ConvertEmailToMapiMessage(ChilkatClass.Email email)
        {
            MapiMessage msg = null;
            try
            {
                // The full MIME text is encoded as UTF-8 and parsed by Aspose, bridging a Chilkat
                // message into the MapiMessage type used by the Aspose path.
                string emailStr = email.GetMime();
                var readmessage = MailMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(emailStr)));
                msg = MapiMessage.FromMailMessage(readmessage);
            }
            catch (Exception ex)
            {
                // Any failure is swallowed and null is returned, so callers must check the result
                // before use.
                string strMsg = ex.Message.ToString();

            }
            return msg;
        }

        /// <summary>
        /// Create folder using Chilkat libraries
        /// </summary>
        /// <param name="imapFolderInfo">CImapFolderInfo folder info</param>
        /// <param name="imapClient">Chilkat.Imap object</param>
        /// <param name="StrErrorMessage">error string</param>
        /// <returns>True/False</returns>
        public bool CreateFolderUsingChilkat(CImapFolderInfo imapFolderInfo, ChilkatClass.Imap imapClient, ref string StrErrorMessage)
        {
            bool success = false;
            try
            {
                // The raw FolderName is sent, so a nested name must use the server's own
                // separator, not the backslash FolderPath.
                success = imapClient.CreateMailbox(imapFolderInfo.FolderName);
                if (!success)
                {
                    // On a false return the client's last error text explains why, e.g. a server
                    // refusal.
                    StrErrorMessage = imapClient.LastErrorText;
                }
            }
            catch (Exception ex)
            {
                StrErrorMessage = ex.Message;
            }
            return success;
        }

        /// <summary>
        /// Create email in specified folder using Chilkat libraries
        /// </summary>
        /// <param name="email">Chilkat.Email obeject</param>
        /// <param name="imapFolderInfo">CImapFolderInfo folder info</param>
        /// <param name="imapClient">Chilkat.Imap object</param>
        /// <param name="strErrorMessage">error string</param>
        /// <returns>True/False</returns>
        public bool CreateEmailInFolderUsingChilkat(ChilkatClass.Email email, CImapFolderInfo imapFolderInfo, ChilkatClass.Imap imapClient, ref string strErrorMessage)
        {
            bool success = false;
            try
            {
                // The email is appended to the mailbox named by FolderName; a false result carries
                // the client's error text.
                success = imapClient.AppendMail(imapFolderInfo.FolderName, email);
                if (!success)
                {
                    strErrorMessage = imapClient.LastErrorText;
                }
            }
            catch (Exception ex)
            {
                strErrorMessage = ex.Message;
            }
            return success;
        }
        #endregion ChilkatClass

        #region Aspose Folder Creation
        /// <summary>
        /// Create folder using Aspose libraries
        /// </summary>
        /// <param name="imapFolderInfo">CImapFolderInfo folder info</param>
        /// <param name="imapClient">ImapClient object</param>
        /// <param name="StrErrorMessage">error string</param>
        /// <returns>True/False</returns>
        public bool CreateFolderUsingAspose(CImapFolderInfo imapFolderInfo, ImapClient imapClient, ref string StrErrorMessage)
        {
            bool success = false;
            try
            {
                // True here means the folder already exists, and the method returns true without
                // creating it, so true means the folder exists afterwards.
                success = imapClient.ExistFolder(imapFolderInfo.FolderName);
                if (!success)
                {
                    // CreateFolder signals failure by throwing, which lands in the catch with
                    // success still false.
                    imapClient.CreateFolder(imapFolderInfo.FolderName);
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // An exception from ExistFolder or CreateFolder gives false with only the
                // exception's message, not its stack trace.
                StrErrorMessage = ex.Message;
            }
            return success;
        }
        #endregion Aspose Folder Creation
    }
}
