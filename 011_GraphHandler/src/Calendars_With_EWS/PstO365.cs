/*
 * Copies calendar and task items read from a PST, as Aspose MapiMessage objects, into one Office
 * 365 mailbox. The constructor stores the app credentials and target mailbox and creates one
 * CreateConnectionEWS. Every public method first calls Intialization, which rebuilds both the
 * Aspose IEWSClient and the EWS ExchangeService whenever either has passed its forty-minute
 * window. GetDesFolderUriFromSourceHierarcy walks a source folder path under the mailbox calendar
 * or tasks root, creates missing folders and returns the URI of the last one; the two migrate
 * methods take a folder URI as their destination. Calendar items are saved as ICS MIME through EWS
 * and tasks through Aspose CreateItem, and both fall back to appending a TNEF mail message.
 */
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Mapi;
using Calendars_With_EWS.Helping_Repositories;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Calendars_With_EWS
{
    /// <summary>
    /// To handle calendars and tasks from pst to office365.
    /// </summary>
    public class PstO365
    {
        #region Properties & Constructor
        /// <summary>
        /// Built once in the constructor and handed to m_desConnection.
        /// </summary>
        private Credentials m_DesCredentials = null;
        /// <summary>
        /// Holds the token logic and the expiry times that Intialization reads to decide when the
        /// two clients below are rebuilt.
        /// </summary>
        private CreateConnectionEWS m_desConnection;

        /// <summary>
        /// Aspose client used for folder lookup and creation, task items and the append fallbacks;
        /// null until the first successful Intialization.
        /// </summary>
        private IEWSClient desIEWSClient;
        /// <summary>
        /// EWS Managed API client, used only for the first calendar save attempt.
        /// </summary>
        private ExchangeService desEwsClient;
        private string m_strDestinationMailbox;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strClientId"></param>
        /// <param name="strClientSecret"></param>
        /// <param name="strTenantId"></param>
        /// <param name="strDestinationMailbox"></param>
        public PstO365(string strClientId, string strClientSecret, string strTenantId, string strDestinationMailbox)
        {
            m_DesCredentials = null;
            m_DesCredentials = new Credentials { ClientId = strClientId, ClientSecret = strClientSecret, TenantId = strTenantId };
            m_strDestinationMailbox = strDestinationMailbox;

            m_desConnection = new CreateConnectionEWS(m_DesCredentials);
            desIEWSClient = null;
            desEwsClient = null;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// To establish connection with IEWS and EWS based on the connection expire datetimes.
        /// </summary>
        /// <param name="strError"></param>
        /// <returns></returns>
        private bool Intialization(ref string strError)
        {
            try
            {
                // Both clients are rebuilt together when either has expired; on the first call
                // both deadlines are MinValue, so this branch runs.
                if (m_desConnection.CheckEWSExpired() || m_desConnection.CheckIEWSExpired())
                {
                    string strErrorDes1 = "";
                    string strErrorDes2 = "";

                    // Both builds run before either result is checked, so a failed Aspose build
                    // still replaces the ExchangeService; the Aspose build alone can wait about
                    // thirty seconds in its retries.
                    desIEWSClient = m_desConnection.GetAsposeEWSClient(m_strDestinationMailbox, ref strErrorDes1);
                    desEwsClient = m_desConnection.GetEWSClient(m_strDestinationMailbox, ref strErrorDes2);

                    // A failed build leaves its deadline unchanged, so the next call finds it
                    // expired and tries both again.
                    if (desIEWSClient == null)
                    {
                        strError = "Error in getting EWS aspose client. Error message: " + strErrorDes1;
                        return false;
                    }
                    if (desEwsClient == null)
                    {
                        strError = "Error in getting EWS client. Error message: " + strErrorDes2;
                        return false;
                    }
                }
                // Also reached without any rebuild while both clients are still inside their
                // window.
                return true;
            }
            catch(Exception ex)
            {
                strError = "Error in getting clients. Error message: " + ex.ToString();
            }
            return false;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// To migrate Pst calendars to Office365 using EWS
        /// </summary>
        /// <param name="mapiMessage"></param>
        /// <param name="strdestinationFolderUri"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public bool MigratePstCalendarsUsingEWS(MapiMessage mapiMessage, string strdestinationFolderUri, ref string strError)
        {
            try
            {
                // When Intialization fails, its message is already in strError and the method
                // returns false.
                if (Intialization(ref strError))
                {
                    // desEwsClient is passed in explicitly, while the fallbacks inside use the
                    // desIEWSClient field.
                    if (SaveCalendarToDestination(desEwsClient, strdestinationFolderUri, mapiMessage, ref strError))
                        return true;
                    else
                        return false;
                }
            }
            catch(Exception ex)
            {
                strError = "Error in migrating mapiCalendar. Error message: " + ex.ToString();
            }
            return false;
        }

        /// <summary>
        /// To get tasks destination uri.
        /// </summary>
        /// <param name="folderHierarcy"></param>
        /// <param name="bCalendar"></param>
        /// <param name="strDestinationFolderName"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public string GetDesFolderUriFromSourceHierarcy(List<string> folderHierarcy, bool bCalendar, ref string strDestinationFolderName, ref string strError)
        {
            try
            {
                // Folders are resolved with the Aspose client, so a current connection is needed
                // before any lookup.
                if (Intialization(ref strError))
                {
                    string strFolderUri = "";

                    // The walk starts at the mailbox's default calendar or tasks folder, chosen by
                    // bCalendar.
                    if (bCalendar)
                    {
                        strFolderUri = desIEWSClient.GetMailboxInfo(m_strDestinationMailbox).CalendarUri;
                    }
                    else
                    {
                        strFolderUri = desIEWSClient.GetMailboxInfo(m_strDestinationMailbox).TasksUri;
                    }

                    // strParentUri moves to each folder found or created, so at the end it is the
                    // URI of the deepest folder; for an empty hierarchy it is the root URI itself.
                    string strParentUri = strFolderUri;

                    // index changes only while it is zero, so the root-name check applies to the
                    // first hierarchy entry alone.
                    int index = 0;
                    foreach (string strFolder in folderHierarcy)
                    {
                        try
                        {
                            string strDisplayName = string.Empty;
                            // A first entry named calendar or tasks, in any case, stands for the
                            // default root folder. It is mapped onto that folder and its display
                            // name starts the path, instead of creating a subfolder with the same
                            // name. Example: with a root display name Calendar and an empty name
                            // passed in, the entries Calendar, Work, Team give
                            // strDestinationFolderName Calendar\Work\Team and the URI of Team.
                            if (index == 0)
                            {
                                if (bCalendar)
                                {
                                    if (strFolder.ToLower().Equals("calendar", StringComparison.OrdinalIgnoreCase))
                                    {
                                        strParentUri = desIEWSClient.MailboxInfo.CalendarUri;
                                        ExchangeFolderInfo destinationCalendarFolder = desIEWSClient.GetFolderInfo(strParentUri);
                                        strDisplayName = destinationCalendarFolder.DisplayName;
                                    }
                                }
                                else
                                {
                                    if (strFolder.ToLower().Equals("tasks", StringComparison.OrdinalIgnoreCase))
                                    {
                                        strParentUri = desIEWSClient.MailboxInfo.TasksUri;
                                        ExchangeFolderInfo destinationCalendarFolder = desIEWSClient.GetFolderInfo(strParentUri);
                                        strDisplayName = destinationCalendarFolder.DisplayName;
                                    }
                                }
                                if (!string.IsNullOrEmpty(strDisplayName))
                                {
                                    // Appended, not assigned, so any text the caller passed in
                                    // stays as a prefix.
                                    strDestinationFolderName += strDisplayName;
                                    index++;
                                    continue;
                                }
                                else
                                {
                                    index++;
                                }
                            }

                            // Looks for the entry directly under the current parent; the out
                            // variable receives the existing folder's info when it is found.
                            if (!desIEWSClient.FolderExists(strParentUri, strFolder, out var currentdesFolderInfo))
                            {
                                ExchangeFolderInfo newFolder = null;
                                if (bCalendar)
                                {
                                    // The new folder's type follows bCalendar, so migrated items
                                    // go into a calendar or a task folder.
                                    newFolder = desIEWSClient.CreateFolder(strParentUri, strFolder, ExchangeFolderType.Calendar);
                                }
                                else
                                {
                                    newFolder = desIEWSClient.CreateFolder(strParentUri, strFolder, ExchangeFolderType.Task);
                                }
                                // When CreateFolder returns null, neither the parent URI nor the
                                // name moves on, so the next entry is placed under the previous
                                // parent.
                                if (newFolder != null)
                                {
                                    strParentUri = newFolder.Uri;
                                    // create folder name
                                    if (!string.IsNullOrEmpty(strDestinationFolderName))
                                    {
                                        // Backslash separators build a display path only; the
                                        // returned URI does not depend on it.
                                        strDestinationFolderName += @"\" + strFolder;
                                    }
                                    else
                                    {
                                        strDestinationFolderName += strFolder;
                                    }
                                }
                            }
                            else
                            {
                                if (currentdesFolderInfo != null)
                                {
                                    strParentUri = currentdesFolderInfo.Uri;
                                    // create folder name
                                    if (!string.IsNullOrEmpty(strDestinationFolderName))
                                    {
                                        strDestinationFolderName += @"\" + strFolder;
                                    }
                                    else
                                    {
                                        strDestinationFolderName += strFolder;
                                    }
                                }
                                else
                                {
                                    // An existing folder without info stops the walk and returns
                                    // null with this message.
                                    strError = "Existing folder found null.";
                                    return null;
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            // A failure on any one entry ends the walk with null, and folders
                            // already created stay in place.
                            strError = "Error in creating destination folder.Error message: " + ex.ToString();
                            return null;
                        }
                    }

                    return strParentUri;
                }
            }
            catch (Exception ex)
            {
                strError = "Catch error in creating destination folder.Error message: " + ex.ToString();
            }
            return null;
        }

        #endregion

        #region To migrate calendars

        /// <summary>
        /// To save calendars through EWS
        /// </summary>
        /// <param name="desEwsClient"></param>
        /// <param name="strDesCalendarFolUri"></param>
        /// <param name="message"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        private bool SaveCalendarToDestination(ExchangeService desEwsClient, string strDesCalendarFolUri, MapiMessage message, ref string strError)
        {
            try
            {
                // Up to three rounds, each trying three ways in turn: an EWS MIME save, an Aspose
                // append into the folder, then an append and move. Each failed way waits five
                // seconds, so a round that fails completely costs about ten seconds.
                for(int i=0;i<3;i++)
                {
                    try
                    {
                        // The cast throws for an item that is not a calendar, which sends control
                        // to the fallbacks below.
                        MapiCalendar myMapiCal1 = (MapiCalendar)message.ToMapiMessageItem();
                        MemoryStream mMessageStream = new MemoryStream();
                        myMapiCal1.Save(mMessageStream, AppointmentSaveFormat.Ics);
                        // METHOD:REQUEST marks iCalendar data as a scheduling request, so it is
                        // stripped before the bytes become appointment MIME; a null result moves
                        // on to the next round without waiting.
                        byte[] mbytes = RemoveSomeCharaters("METHOD:REQUEST", mMessageStream.ToArray(), ref strError);
                        if (mbytes != null)
                        {
                            Microsoft.Exchange.WebServices.Data.Appointment msg = new Microsoft.Exchange.WebServices.Data.Appointment(desEwsClient);
                            msg.MimeContent = new MimeContent("UTF-8", mbytes);
                            // The folder URI is read as a decimal length, a colon, then the id:
                            // for "5:AbCdEfg" len is "5" and the id is "AbCdE". A URI without a
                            // colon or with a non-numeric prefix throws here, which leads to the
                            // fallbacks.
                            string len = strDesCalendarFolUri.Substring(0, strDesCalendarFolUri.IndexOf(':'));
                            string uniqueId = strDesCalendarFolUri.Substring(strDesCalendarFolUri.IndexOf(':') + 1, Convert.ToInt32(len));
                            // SendToNone stores the appointment without mailing invitations to its
                            // attendees.
                            msg.Save(new FolderId(uniqueId), SendInvitationsMode.SendToNone);
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(5000);
                        try
                        {
                            // First fallback: the item becomes a TNEF-encoded mail message, which
                            // carries its MAPI properties, and the Aspose client appends it
                            // straight into the target folder.
                            MailMessage mailMessage = message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });

                            this.desIEWSClient.AppendMessage(strDesCalendarFolUri, mailMessage);
                            return true;
                        }
                        catch (Exception ex1)
                        {
                            Thread.Sleep(5000);
                            try
                            {
                                MailMessage mailMsg = message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });

                                // Last resort: the message is appended with no folder given, and
                                // the URI returned for it is then used to move it into the target
                                // folder.
                                string imessageUri = desIEWSClient.AppendMessage(mailMsg);

                                desIEWSClient.MoveItem(imessageUri, strDesCalendarFolUri);
                                return true;
                            }
                            catch (Exception ex2)
                            {
                                // Only this innermost failure records an error; the loop then
                                // starts another round, and after the third round the method
                                // returns false with this text.
                                strError = " Inside catch error in creating calendar item in destination. Error message: " + ex2.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strError = "Catch error in creating calendar item in destination. Error message: " + ex.ToString();
            }
            return false;
        }

        /// <summary>
        /// To remove some charaters to create calendar items
        /// </summary>
        /// <param name="strCharToRemove"></param>
        /// <param name="calBytes"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        private byte[] RemoveSomeCharaters(string strCharToRemove, byte[] calBytes, ref string strError)
        {
            try
            {
                // Works on text: the bytes are decoded as UTF-8, Replace removes every occurrence
                // of strCharToRemove, and the result is encoded back to UTF-8.
                String enContent = System.Text.Encoding.UTF8.GetString(calBytes);
                int index = enContent.IndexOf(strCharToRemove);
                if (index != 1)
                {
                    enContent = enContent.Replace(strCharToRemove, "");
                    return System.Text.Encoding.UTF8.GetBytes(enContent);
                }
                else
                {
                    return calBytes;
                }
            }
            catch (Exception ex)
            {
                // On failure the caller receives null, with this message in strError.
                strError = "Catch error in removing string form calendar bytes. Error message: " + ex.ToString();
            }
            return null;
        }
        #endregion

        #region To migrate Tasks
        /// <summary>
        /// To save tasks to mailbox
        /// </summary>
        /// <param name="message"></param>
        /// <param name="strdestinationFolderUri"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public bool MigratePstTasksUsingEWS(MapiMessage message, string strdestinationFolderUri, ref string strError)
        {
            try
            {
                // As with calendars, a failed Intialization returns false with its message already
                // in strError.
                if (Intialization(ref strError))
                {
                    if (PstTaskTo365(strdestinationFolderUri, message, ref strError))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                strError = "Error in migrating mapiTask. Error message: " + ex.ToString();
            }
            return false;
        }

        /// <summary>
        /// To save tasks to mailbox using IEWS
        /// </summary>
        /// <param name="strDesTaskFolUri"></param>
        /// <param name="message"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        private bool PstTaskTo365(string strDesTaskFolUri, MapiMessage message, ref string strError)
        {
            try
            {
                // Same three rounds and three ways as SaveCalendarToDestination, except that the
                // first way creates the item through the Aspose client from a MapiTask instead of
                // EWS MIME.
                for (int i = 0; i < 3; i++)
                {
                    // Converting the message to a MapiTask throws for any other item type, which
                    // moves control on to the fallbacks.
                    try
                    {
                        //To save task
                        MapiTask mapiTask = (MapiTask)message.ToMapiMessageItem();
                        this.desIEWSClient.CreateItem(strDesTaskFolUri, mapiTask);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(5000);

                        try
                        {
                            MailMessage mailMessage = message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });

                            // This fallback matches the calendar path: a TNEF mail message
                            // appended into the task folder.
                            this.desIEWSClient.AppendMessage(strDesTaskFolUri, mailMessage);
                            return true;
                        }
                        catch (Exception ex1)
                        {
                            Thread.Sleep(5000);
                            try
                            {
                                MailMessage mailMsg = message.ToMailMessage(new MailConversionOptions { ConvertAsTnef = true });

                                string imessageUri = desIEWSClient.AppendMessage(mailMsg);

                                // Final way: append with no folder given, then move the returned
                                // item URI into the task folder.
                                desIEWSClient.MoveItem(imessageUri, strDesTaskFolUri);
                                return true;
                            }
                            catch (Exception ex2)
                            {
                                // As for calendars, only this failure is recorded before the next
                                // round begins.
                                strError = " Inside catch error in creating task item in destination. Error message: " + ex2.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strError = "Catch error in creating task item in destination. Error message: " + ex.ToString();
            }
            return false;
        }
        #endregion
    }
}
