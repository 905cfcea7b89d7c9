/*
 * Resolves a destination folder path in a mailbox through Microsoft Graph and creates one message
 * in that folder from an Aspose MapiMessage. GetMailFolderId walks the path one name per level.
 * The first level is looked up either as a well-known folder name or among the top-level folders,
 * and each later level among the children of the level before it; any missing level is created.
 * CreateMail hands the message to CreateMailRequestBody, which runs the private Get helpers in a
 * fixed order to fill one CEmailProperty and then serializes it. Attachments that do not fit in
 * that body are added afterwards by UploadLargeEmailFile, either posted whole or sent in chunks
 * through an upload session. Failures are written to the CGraphLogger migration log and passed
 * back through ref error strings and return values, and ErrorBody turns any failed response into
 * the same error shape.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GraphTokenGenrator;

namespace GraphHandler
{
    /// <summary>
    /// Class to handle email migration
    /// </summary>
    public class CEmail
    { 
        /// <summary>
        /// To Get Created Destination folder Id
        /// </summary>
        /// <param name="folderNameList">Folder Name List</param>
        /// <param name="AcessToken">Access Token</param>
        /// <param name="UserEmail">User Email Id</param>
        /// <param name="strDestinationFolderName">Destination Folder Name</param>
        /// <param name="strErrorMessage">Error Message</param>
        /// <returns></returns>
        public string GetMailFolderId(List<string >folderNameList, string AcessToken, string UserEmail, ref string strDestinationFolderName, ref string strErrorMessage)
        {
            // Holds the id of the deepest level resolved so far. When a later level fails, the
            // early returns give back the id of its parent, or an empty string if the first level
            // failed. For ["Inbox","Projects","Reports"], if "Reports" can be neither found nor
            // created, the method returns the id of "Projects". Callers must look at
            // strErrorMessage to tell a partial path from a full one.
            string strfolderId = string.Empty;
            try
            {

                // Tells the first name, which is resolved at the top of the mailbox, from the
                // later names, which are resolved as children. It is only incremented in the
                // first-level branch, so it is 0 for the first name and 1 for every name after it.
                int count = 0;
                // Set once any level has had to be created. A folder created during this call can
                // have no children yet, so every later level skips the child listing and is
                // created straight away under its parent.
                bool blnDefaultFolder = false;
                strErrorMessage = string.Empty;
                // Reused for three lookups: the well-known folder, the top-level match and the
                // child match. Only its id and displayName are read after each one.
                CMailFolderPropery objDefaultFolder = new CMailFolderPropery();
                #region Get Default Folder Id
                // Each name is one level of the path, from the top down. The loop carries the
                // parent id forward in strfolderId and builds the display path in
                // strDestinationFolderName.
                foreach (string folder in folderNameList)
                {
                    // The per-level try block means an exception on one level is logged and the
                    // loop moves on to the next name. That next level is then resolved under
                    // whatever strfolderId held at that moment.
                    try
                    {
                        if (count == 0)
                        {
                            // Case-insensitive match against m_DefaultFolderList. "Inbox" finds
                            // "inbox", and the list's lower-case form is the one passed to the
                            // URL.
                            string strDefaultFolderName = m_DefaultFolderList.Where(x => x.ToLower() == folder.ToLower()).FirstOrDefault();
                            if (!string.IsNullOrEmpty(strDefaultFolderName))
                            {
                                // A well-known name is sent to the service in place of an id. The
                                // returned folder supplies the real id, and its service display
                                // name, rather than the input text, starts the destination path.
                                objDefaultFolder = GetDefaultFolderDetail(strDefaultFolderName, AcessToken, UserEmail, ref strErrorMessage);

                                if (objDefaultFolder != null)
                                {
                                    strfolderId = objDefaultFolder.id;
                                    strDestinationFolderName = objDefaultFolder.displayName;
                                }
                                else
                                {
                                    // A null result means the lookup failed. The method returns
                                    // before any later level is tried, with an empty id, because
                                    // strfolderId is still empty at this point.
                                    return strfolderId;

                                }
                            }
                            else
                            {
                                // Cleared again so that the check below reflects only the outcome
                                // of the top-level listing that follows.
                                strErrorMessage = string.Empty;
                                // An empty id makes GetMailFolder list top-level folders rather
                                // than the children of some folder.
                                string id = string.Empty;
                                List<CMailFolderPropery> AllMailFolders = GetMailFolder(AcessToken, UserEmail, ref id, ref strErrorMessage);
                                // Matches on display names that are trimmed and lower-cased on
                                // both sides, so " projects" finds "Projects". If several folders
                                // match, the first one returned wins.
                                objDefaultFolder = AllMailFolders.Where(x => x.displayName.ToLower().Trim() == folder.ToLower().Trim()).FirstOrDefault();
                                if (objDefaultFolder != null)
                                {
                                    id = objDefaultFolder.id;
                                }
                                else
                                {
                                    // A non-empty error means the listing failed, so the name's
                                    // absence proves nothing. Returning here avoids creating a
                                    // second folder with the same name as one that may already
                                    // exist.
                                    if (!string.IsNullOrEmpty(strErrorMessage))
                                    {
                                        return strfolderId; ;

                                    }
                                    // strfolderId is still empty here, so CreateMailFolder creates
                                    // the folder at the top of the mailbox. On success, id
                                    // receives the new folder's id.
                                    bool IsCreated = CreateMailFolder(UserEmail, AcessToken, folder, strfolderId, ref id, ref strErrorMessage);
                                    blnDefaultFolder = true;

                                }
                                // id is still empty only when the folder was neither found nor
                                // created. In that case the path stops at this level.
                                if (id != string.Empty)
                                {
                                    strfolderId = id;
                                    strDestinationFolderName = folder;
                                }
                                else
                                {
                                    return strfolderId;

                                }


                            }
                            // Reached only when the first level resolved, so the remaining names
                            // are treated as children of it.
                            count = count + 1;
                        }
                        else
                        {

                            // Receives the id of this level, whether the folder was found or newly
                            // created. It stays empty on failure.
                            string id = string.Empty;
                            if (blnDefaultFolder)
                            {
                                // Creates the level directly under the previous level's id, with
                                // no lookup, because an earlier level in this call was newly
                                // created.
                                bool IsCreated = CreateMailFolder(UserEmail, AcessToken, folder, strfolderId, ref id, ref strErrorMessage);

                            }
                            else
                            {
                                // strfolderId is the parent here, so this lists only that folder's
                                // direct children. The shown GetMailFolder body never assigns its
                                // folderId parameter, so the parent id is unchanged by this call.
                                List<CMailFolderPropery> ChildFolders = GetMailFolder(AcessToken, UserEmail, ref strfolderId, ref strErrorMessage);
                                objDefaultFolder = ChildFolders.Where(x => x.displayName.ToLower().Trim() == folder.ToLower().Trim()).FirstOrDefault();

                                // A child with the same trimmed, case-insensitive name is reused
                                // rather than duplicated.
                                if (objDefaultFolder != null)
                                {
                                    id = objDefaultFolder.id;

                                }
                                else
                                {
                                    // No child had this name, so it is created under the parent.
                                    // From now on, later levels skip the lookup.
                                    bool IsCreated = CreateMailFolder(UserEmail, AcessToken, folder, strfolderId, ref id, ref strErrorMessage);
                                    blnDefaultFolder = true;

                                }


                            }
                            if (id != string.Empty)
                            {
                                strfolderId = id;
                                // The display path is joined with backslashes. For the example
                                // above, it reads Inbox\Projects\Reports after the third level.
                                strDestinationFolderName = strDestinationFolderName + @"\" + folder;
                            }
                            else
                            {
                                return strfolderId;

                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Only this level is abandoned. The foreach goes on with the next name.
                        string errorMessage = ex.Message;
                        CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                        objIntuneLogger.WriteMigrationLog($"Error Occur While Getting Email Folder Id: {errorMessage}: {DateTime.Now}");

                    }

                }
                #endregion
            }
            catch (Exception ex)
            {
                // Reached only for exceptions thrown outside the per-level try. The id resolved so
                // far is still returned below.
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While Getting Email Folder Id: {errorMessage}: {DateTime.Now}");

            }

            // Either the id of the full path or, after a failed level, the id of its nearest
            // resolved ancestor.
            return strfolderId;
        }

        /// <summary>
        /// To Get User Default Fodler Id
        /// </summary>
        /// <param name="folderName">Folder Nmae</param>
        /// <param name="AcessToken">Access Token</param>
        /// <param name="UserEmail">User Email Id</param>
        /// <param name="strErrorMessage">Error Message</param>
        /// <returns></returns>
        public CMailFolderPropery GetDefaultFolderDetail(string folderName, string AcessToken, string UserEmail, ref string strErrorMessage)
        {
            // A failure returns null, so the caller stops instead of going on with no folder id.
            CMailFolderPropery defaultFolderDetail = null;

            // The logger is fetched once and shared by the failure branch and the catch below.
            CGraphLogger objLogger = CGraphLogger.GetInstance();

            try
            {
                // Uses the beta endpoint, with the folder name placed directly in the path. For
                // "inbox" the request is {Graph}/beta/users/{user}/mailFolders/inbox.
                string url = COffice365Settings.Graph + "/beta/users/" + UserEmail + "/mailFolders/" + folderName + "";
                RestSharp.RestClient client = new RestSharp.RestClient(url);

                RestSharp.RestRequest request = new RestSharp.RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AcessToken);

                // A synchronous call. There is no retry here, so a single failed response ends the
                // lookup.
                RestSharp.IRestResponse apiresponse = client.Execute(request);
                if (apiresponse.IsSuccessful)
                {
                    // The whole response is deserialized into CMailFolderPropery. Under Newtonsoft
                    // defaults, JSON fields with no matching member are ignored.
                    defaultFolderDetail = Newtonsoft.Json.JsonConvert.DeserializeObject<CMailFolderPropery>(apiresponse.Content);
                }
                else
                {
                    // The body is expected to hold the service's error object. If it is not JSON,
                    // Parse throws, the catch below logs the error, strErrorMessage is left unset,
                    // and null is returned.
                    JObject UserResponse = JObject.Parse(apiresponse.Content);
                    

                  string  ErrorCode = (UserResponse["error"]["code"]).ToString();
                  string  ErrorMessage = (UserResponse["error"]["message"]).ToString();
                    string SatuscCode = apiresponse.StatusCode.ToString();
                    string StatusDescription = apiresponse.StatusDescription?.ToString();
                    // Puts the service error code, the service message and the HTTP status into
                    // one text block for the caller and the log.
                    strErrorMessage = "Error Occur While Getting Email Folders \r\n" +
                    " Error_Code: " + ErrorCode + "\r\n" +
                    "Error_Message: " + ErrorMessage + "StatusCode:" + SatuscCode + "\r\n" +
                    "StatusDescription:" + StatusDescription;
                    objLogger.WriteMigrationLog($"Error Occur While Getting Email Folders: {strErrorMessage}: {DateTime.Now}");
                }

            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                objLogger.WriteMigrationLog($"Error Occur While Getting Email Folder Id: {errorMessage}: {DateTime.Now}");
            }

            // Null on any failure, which makes GetMailFolderId stop at the first level.
            return defaultFolderDetail;
        }

        /// <summary>
        /// To Get All Folder List
        /// </summary>
        /// <param name="AcessToken">Access token</param>
        /// <param name="UserId">User Id</param>
        /// <param name="folderId">Folder Id of Parent Folder</param>
        /// <param name="strErrorMessage">Error Message</param>
        /// <returns></returns>
        public List<CMailFolderPropery> GetMailFolder(string AcessToken, string UserId, ref string folderId, ref string strErrorMessage)
        {
            // Fetched once and used by both the failure branch and the catch below.
            CGraphLogger objLogger = CGraphLogger.GetInstance();
            // Collects the results across all pages. On an early failure it still holds the pages
            // that were already read.
            List<CMailFolderPropery> MialFolders = new List<CMailFolderPropery>();
            try
            {
                // Lists top-level folders, hidden ones included, with up to 999 per page.
                string url = COffice365Settings.Graph + "/v1.0/users/" + UserId + "/mailFolders?includeHiddenFolders=true&$top=" + 999;
                // A non-empty folderId switches the request to the direct children of that folder.
                // Deeper descendants are not returned.
                if (!string.IsNullOrEmpty(folderId))
                {
                    url = COffice365Settings.Graph + "/v1.0/users/" + UserId + "/mailFolders/" + folderId + "/childfolders?includeHiddenFolders=true&$top=" + 999;
                }

                // Drives the paging loop. An empty value ends it, whether after the last page or
                // after a failure.
                string oDataNextLink = string.Empty;

                // One request per page. Each pass rebuilds the client, because url changes to the
                // next-page link.
                do
                {
                    RestSharp.RestClient client = new RestSharp.RestClient(url);
                    RestSharp.RestRequest request = new RestSharp.RestRequest();
                    request.Method = Method.GET;
                    request.AddHeader("Authorization", "Bearer " + AcessToken);

                    RestSharp.IRestResponse apiresponse = client.Execute(request);
                    if (apiresponse.IsSuccessful)
                    {

                        var JObjectResponse = JObject.Parse(apiresponse.Content);
                        // Only id and displayName are kept from each folder entry in the page's
                        // value array.
                        List<CMailFolderPropery> MailFolders = JObjectResponse["value"].Select(userDetail => new CMailFolderPropery
                        {
                            id = (String)userDetail["id"],
                            displayName = (String)userDetail["displayName"],

                        }).ToList();

                        MailFolders.ForEach(userDetail => MialFolders.Add(userDetail));
                        // When the service reports more pages, the next-page link is a complete
                        // URL, and the next pass uses it as is.
                        if (JObjectResponse.ContainsKey("@odata.nextLink"))
                        {
                            oDataNextLink = (JObjectResponse["@odata.nextLink"]).ToString();
                            url = oDataNextLink;
                        }
                        else
                        {
                            oDataNextLink = string.Empty;
                            url = "";
                        }
                    }
                    else
                    {
                        // A failed page stops the paging. The caller then receives the folders
                        // gathered so far, together with strErrorMessage, which is why
                        // GetMailFolderId checks the error before trusting a missing name.
                        oDataNextLink = string.Empty;
                        url = "";
                        string response = apiresponse.Content;
                        JObject UserResponse = JObject.Parse(response);
                        string ErrorCode = (UserResponse["error"]["code"]).ToString();
                        string ErrorMessage = (UserResponse["error"]["message"]).ToString();
                        string SatuscCode = apiresponse.StatusCode.ToString();
                        string StatusDescription = apiresponse.StatusDescription?.ToString();
                        strErrorMessage = "Error Occur While Getting Email Folders \r\n" +
                        " Error_Code: " + ErrorCode + "\r\n" +
                        "Error_Message: " + ErrorMessage + "StatusCode:" + SatuscCode + "\r\n" +
                        "StatusDescription:" + StatusDescription;
                        // The same text that goes back to the caller through strErrorMessage is
                        // also written to the migration log.
                        objLogger.WriteMigrationLog($"Error Occur While Getting Email Folders: {strErrorMessage}: {DateTime.Now}");

                    }

                } while (!string.IsNullOrEmpty(oDataNextLink));

            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                objLogger.WriteMigrationLog($"Error Occur While Getting Email Folders: {errorMessage}: {DateTime.Now}");

            }
            // Never null. The list is empty when nothing was read.
            return MialFolders;
        }

        /// <summary>
        ///  To Create Mail Folder
        /// </summary>
        /// <param name="userEmail">User Email</param>
        /// <param name="accessToken">Access Token</param>
        /// <param name="folderName">Folder Name</param>
        /// <param name="parentFolderId">Partent Folder Id</param>
        /// <param name="mailfolderId">Mail folder Id</param>
        /// <param name="strError">Error Messages</param>
        /// <returns></returns>
        public bool CreateMailFolder(string userEmail, string accessToken, string folderName, string parentFolderId, ref string mailfolderId, ref string strError)
        {
            // Stays false on any failure. Callers in this class rely on mailfolderId being filled
            // rather than on this flag.
            bool isFolderCreated = false;

            CGraphLogger objLogger = CGraphLogger.GetInstance();

            try
            {
                // With no parent id, the folder is created at the top of the mailbox.
                string url = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/mailFolders";
                // With a parent id, the folder is created as a child of that folder.
                if (!string.IsNullOrEmpty(parentFolderId))
                {
                    url = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/mailFolders/" + parentFolderId + "/childFolders";
                }
                // JsonConvert.ToString quotes and escapes the name, so a name containing a quote
                // or a backslash still gives valid JSON. For example, My "A" becomes "My \"A\"".
                string subBody = "{\"displayName\": " + Newtonsoft.Json.JsonConvert.ToString(folderName) + " ," + "\"isHidden\":false}";
                RestSharp.RestClient client = new RestSharp.RestClient(url);
                RestSharp.RestRequest request = new RestSharp.RestRequest(RestSharp.Method.POST);
                request.AddHeader("Authorization", "Bearer " + accessToken);
                request.AddParameter("Content-Type", "application/json");
                request.AddParameter("application/json", subBody, RestSharp.ParameterType.RequestBody);

                // A single attempt. A folder that fails to create is reported, and it is not
                // retried.
                RestSharp.IRestResponse response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    string jsonString = response.Content;
                    JObject UserResponse = JObject.Parse(jsonString);
                    // mailfolderId is assigned only on success. On failure it keeps whatever the
                    // caller passed in, which in GetMailFolderId is an empty string.
                    mailfolderId = (UserResponse["id"]).ToString();

                    isFolderCreated = true;



                }
                else
                {
                    string jsonString = response.Content;
                    JObject UserResponse = JObject.Parse(jsonString);
                    string ErrorCode = (UserResponse["error"]["code"]).ToString();
                    string ErrorMessage = (UserResponse["error"]["message"]).ToString();
                    string SatuscCode = response.StatusCode.ToString();
                    string StatusDescription = response.StatusDescription?.ToString();
                    // Builds the error text from the service's code and message plus the HTTP
                    // status, for the caller and the log.
                    strError = "Error Occur While Creating Email Folder +\r\n" +
                        " + ErrorCode: " + ErrorCode + "\r\n" +
                        "ErrorMessage: " + ErrorMessage + "StatusCode:" + SatuscCode + "\r\n" +
                        "StatusDescription:" + StatusDescription;
                    objLogger.WriteMigrationLog($"Error Occur While Creating Email Folder : {strError}: {DateTime.Now}");

                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                objLogger.WriteMigrationLog($"Error Occur While Creating Email Folder : {errorMessage}: {DateTime.Now}");
            }
            // True only when the service accepted the create request and its response carried an
            // id.
            return isFolderCreated;
        }

        /// <summary>
        /// To Create Mail 
        /// </summary>
        /// <param name="userEmail">User Email</param>
        /// <param name="accessToken">Access Token</param>
        /// <param name="mailfolderId">Mail Folder Id</param>
        /// <param name="emailMessage">Email message</param>
        /// <param name="UploadingTime">Uploading Time in minutes</param>
        /// <param name="Error">Error message</param>
        /// <returns></returns>
        public bool CreateMail(string userEmail, string accessToken, string mailfolderId, MapiMessage emailMessage, int UploadingTime, ref string Error)
        {
            // The result of the last attempt. Once the message exists it stays true, even when
            // attachments added afterwards fail.
            bool isMailCreated = false;
            // Keeps the loop running after a failed post. It is cleared on success or when the
            // retry limit is reached.
            bool isRetry = false;
            CGraphLogger objLogger = CGraphLogger.GetInstance();
            try
            {
                string requestBody = "";

                // Counts failed posts so far. With the check against 5 below, the message is
                // posted at most six times: the attempts at counts 0 to 4 wait and retry, and the
                // one at count 5 returns.
                int RetryCount = 0;
                // Filled by GetAttachments with the attachments that are left out of the create
                // body. It is used only after the message exists.
                List<Attachments> RemainingAttachmentlist = new List<Attachments>();
                // The body is built once, before the retry loop, so every retry posts exactly the
                // same JSON. Attachments that do not fit inline are split off into
                // RemainingAttachmentlist at this point.
                CreateMailRequestBody(emailMessage, ref requestBody, RemainingAttachmentlist);
                do
                {
                    // With this starting value, a throttled failure waits delay * 6, which is 60
                    // seconds, and any other failure waits 10 seconds.
                    int delay = 1000 * 10;
                    // Messages are created directly inside the resolved destination folder, so
                    // mailfolderId must come from a successful GetMailFolderId.
                    string url = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/mailfolders/" + mailfolderId + "/messages";
                    RestSharp.RestClient client = new RestSharp.RestClient(url);
                    
                    RestSharp.RestRequest request = new RestSharp.RestRequest(RestSharp.Method.POST);
                    request.AddHeader("Authorization", "Bearer " + accessToken);
                    request.AddParameter("Content-Type", "application/json");
                    request.AddParameter("application/json", requestBody, RestSharp.ParameterType.RequestBody);
                    // UploadingTime is in minutes and is turned into milliseconds. For example, 5
                    // gives a 300,000 ms timeout for this post.
                    request.Timeout = UploadingTime * 60 * 1000;
                    RestSharp.IRestResponse apiResponse = client.Execute(request);
                    if (apiResponse.IsSuccessful)
                    {
                        isMailCreated = true;
                        isRetry = false;
                        // The new message's id is needed to address the attachment requests that
                        // follow.
                        JObject UserResponse = JObject.Parse(apiResponse.Content);
                        string MessageId = (UserResponse["id"]).ToString();
                        // Cleared so that errors from earlier failed attempts are dropped.
                        // UploadLargeEmailFile then appends any attachment errors to this same
                        // string.
                        Error = string.Empty;
                        if (RemainingAttachmentlist.Count > 0)
                        {
                            // The remaining attachments are added only after the message has been
                            // created, because their requests need the new message id.
                            UploadLargeEmailFile(accessToken, userEmail, MessageId, mailfolderId, RemainingAttachmentlist, UploadingTime, ref Error);
                        }


                    }
                    else
                    {
                        isMailCreated = false;
                        isRetry = true;
                        string jsonString = string.Empty;
                        if (!string.IsNullOrEmpty(apiResponse.Content))
                        {
                            // ErrorBody always returns an object with error.code and
                            // error.message, even for empty or non-JSON bodies, so the reads below
                            // do not fail on a gateway error page.
                            JObject UserResponse = ErrorBody(apiResponse);
                            string SatuscCode = apiResponse.StatusCode.ToString();
                            string StatusDescription = apiResponse.StatusDescription.ToString();
                            // Holds the service error code, not JSON, despite its name. It is
                            // compared with ApplicationThrottled below to choose the wait.
                            jsonString = (UserResponse["error"]["code"]).ToString();
                            string ErrorMessage = (UserResponse["error"]["message"]).ToString();
                            Error = "Error occurred while Creating Mail: \r\n" +
                        "ErrorCode: " + jsonString + "\r\nErrorMessage: " + ErrorMessage + "\r\nStatusCode: " + SatuscCode +
                            "\r\nStatusDescription: " + StatusDescription;

                        }
                        else
                        {
                            // With no body there is no error code, so jsonString stays empty and
                            // the shorter, non-throttled wait is used.
                            Error = "Unknown Error occurred while Creating Mail.";
                        }

                        // Gives up on the sixth failure. It returns false with Error describing
                        // that last failure and skips the log line after the loop.
                        if (RetryCount >= 5)
                        {
                            isRetry = false;
                            return isMailCreated;
                        }

                        // A throttled response waits six times longer than other failures before
                        // the next post.
                        if (jsonString == "ApplicationThrottled")
                        {
                            Thread.Sleep(delay * 6);
                            delay = delay * 2;
                        }
                        else
                        {
                            // Any other failure, including one with an empty body, waits 10
                            // seconds.
                            Thread.Sleep(10000);
                        }

                        // Logs the number of this failed attempt, starting from 0, before it is
                        // incremented.
                        objLogger.WriteMigrationLog($"Error Occur While Creating Email Retrying : {RetryCount.ToString()}: {DateTime.Now}");
                        RetryCount = RetryCount + 1;
                    }
                   

                } while (isRetry);
                // Reached only after a successful post, so any text in Error here comes from
                // attachments that UploadLargeEmailFile could not add.
                if (!string.IsNullOrEmpty(Error.Trim()))
                {
                    objLogger.WriteMigrationLog($"Error Occur While Creating Email : {Error}: {DateTime.Now}");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                objLogger.WriteMigrationLog($"Error Occur While Creating Email Catch: {errorMessage}: {DateTime.Now}");
            }
            // True when the message was created, even if some attachments are missing. Those are
            // reported only through Error.
            return isMailCreated;
        }

        /// <summary>
        /// Adds the attachments that did not fit in the create body to a message that already
        /// exists, so MessageId must be the id returned by the create call. Each attachment is
        /// handled on its own. One under 3 MB is posted whole; a larger one gets an upload session
        /// and is sent in chunks of up to 4 MB. Errors are appended to strErrorMessage, never
        /// replacing what the caller already put there.
        /// </summary>
        public void UploadLargeEmailFile(string AccessToken, string UserEmail, string MessageId, string mailfolderId, List<Attachments> RemainingAttachmentlist, int UploadingTime, ref string strErrorMessage)
        {
            CGraphLogger IntuneLogger = CGraphLogger.GetInstance();
            try
            {
                // Each attachment has its own try block, so an exception while adding one is
                // logged and the next one is still tried.
                foreach (Attachments emailAttachments in RemainingAttachmentlist)
                {
                    try
                    {

                        string errorMessage = string.Empty;
                        string requestMessage = string.Empty;

                        // An attachment without a name cannot be added here. It is skipped, and a
                        // note goes into the caller's error text.
                        if (!string.IsNullOrEmpty(emailAttachments.name))
                        {
                            bool Uploaded = false;
                            int retryCount = 0;
                            // contentBytes holds the base64 text built by GetAttachments. It is
                            // decoded to get the real byte count; about 4 MB of base64 text
                            // decodes to about 3 MB.
                            byte[] attachment = Convert.FromBase64String(emailAttachments.contentBytes);
                            // One under 3 MB that did not fit in the create body is posted whole,
                            // as the service opens upload sessions only for larger files.
                            if (attachment.Length < (3 * 1024 * 1024))
                            {
                                RestSharp.RestRequest postRequest = new RestSharp.RestRequest(RestSharp.Method.POST);
                                postRequest.AddHeader("Authorization", "Bearer " + AccessToken);
                                // Posts the same Attachments object that is used inline in the
                                // create body, serialized with its content included.
                                postRequest.AddParameter("application/json", Newtonsoft.Json.JsonConvert.SerializeObject(emailAttachments), RestSharp.ParameterType.RequestBody);
                                postRequest.Timeout = UploadingTime * 60 * 1000;
                                // A single attempt with no retry. A failure adds the service's
                                // code and message to the caller's error text.
                                RestSharp.IRestResponse postResponse = new RestSharp.RestClient(COffice365Settings.Graph + "/v1.0/Users/" + UserEmail + "/mailfolders/" + mailfolderId + "/messages/" + MessageId + "/attachments").Execute(postRequest);
                                if (!postResponse.IsSuccessful)
                                {
                                    JObject PostError = ErrorBody(postResponse);
                                    strErrorMessage = strErrorMessage + "Error occur in attach file with Message \r\nErrorCode: " + PostError["error"]["code"] + "\r\nErrorMessage: " + PostError["error"]["message"] + " File Failed to Upload. ";
                                }
                                // Skips the upload-session steps below for this attachment and
                                // moves to the next one.
                                continue;
                            }

                            // The session request describes the attachment item by name, size,
                            // content id and inline flag. The content itself is sent later in
                            // chunks.
                            LargeAttachments attachmentSession = new LargeAttachments
                            {
                                AttachmentItem = new LargeAttachmentsProperty
                                {
                                    contentId = emailAttachments.contentId,
                                    name = emailAttachments.name,
                                    size = attachment.Length,
                                    isInline = emailAttachments.isInline
                                }
                            };
                            // Serialized once. The same body is resent on each session retry,
                            // because restRequest is reused until a session is opened.
                            string JsonRequestBody = Newtonsoft.Json.JsonConvert.SerializeObject(attachmentSession);
                            string attachmentUrl = COffice365Settings.Graph + "/v1.0/Users/" + UserEmail + "/mailfolders/" + mailfolderId + "/messages/" + MessageId + "/attachments/createUploadSession";
                            RestSharp.RestClient client = new RestSharp.RestClient(attachmentUrl);
                            RestSharp.RestRequest restRequest = new RestSharp.RestRequest(RestSharp.Method.POST);
                            restRequest.AddHeader("Authorization", "Bearer " + AccessToken);
                            restRequest.AddParameter("Content-Type", "application/json");
                            restRequest.AddParameter("application/json", JsonRequestBody, RestSharp.ParameterType.RequestBody);
                            // Uses the same minutes-to-milliseconds timeout as the create call.
                            restRequest.Timeout = UploadingTime * 60 * 1000;
                            // Retries session creation until Uploaded is set. That happens on
                            // success, or when a failure arrives with retryCount above 2. This
                            // allows at most four tries, with a 10 second wait after each failure,
                            // the fourth included.
                            do
                            {
                                RestSharp.IRestResponse apiResponse2 = client.Execute(restRequest);
                                if (apiResponse2.IsSuccessful)
                                {
                                    Uploaded = true;
                                    JObject UserResponse = JObject.Parse(apiResponse2.Content);
                                    // Chunks are sent to the uploadUrl the session returns. The
                                    // chunk requests carry no Authorization header; only this URL
                                    // addresses them.
                                    string attachmenturl = (UserResponse["uploadUrl"]).ToString();
                                    // offset is the index of the next byte to send, and the loop
                                    // below ends once it reaches the attachment length.
                                    long offset = 0;
                                    long maxSplitSize = 4 * 1024 * 1024; //4 mb
                                    do
                                    {
                                        byte[] oChunk = null;
                                        // Only the last chunk can be shorter. A 10,485,760-byte
                                        // file goes in three chunks: 4,194,304 bytes, another
                                        // 4,194,304, then 2,097,152.
                                        if (attachment.Length - offset < maxSplitSize)
                                        {
                                            oChunk = new byte[(attachment.Length - offset)];
                                        }
                                        else
                                        {

                                            oChunk = new byte[maxSplitSize];
                                        }
                                        // Copies the next slice of the decoded attachment into
                                        // this chunk's own buffer.
                                        Array.Copy(attachment, offset, oChunk, 0, oChunk.Length);
                                        long end = offset + oChunk.Length - 1;
                                        // The range is inclusive at both ends. The second chunk of
                                        // the 10,485,760-byte example is sent as "bytes
                                        // 4194304-8388607/10485760".
                                        string MediaRangeValue = "bytes " + offset.ToString() + "-" + end.ToString() + @"/" + attachment.Length.ToString();
                                        // A new client and request are built for each chunk,
                                        // because the target URL and the body differ from the
                                        // session request.
                                        client = new RestSharp.RestClient(attachmenturl);
                                        restRequest = new RestSharp.RestRequest(RestSharp.Method.PUT);
                                        restRequest.AddParameter("Content-Length", oChunk.Length);
                                        restRequest.AddHeader("Content-Range", MediaRangeValue);
                                        restRequest.AddParameter("application/octet-stream", oChunk, RestSharp.ParameterType.RequestBody);
                                        // Each chunk gets up to five attempts of its own, counted
                                        // separately from the session retries.
                                        bool IsChunked = false;
                                        int AttachmentRetryCount = 0;
                                        int
                                            AttachmentDelay = 1000 * 10;
                                        do
                                        {
                                            // A retry sends the same request object, so the same
                                            // byte range is sent again.
                                            apiResponse2 = client.Execute(restRequest);
                                            if (apiResponse2.IsSuccessful)
                                            {
                                                IsChunked = true;
                                                if (!string.IsNullOrEmpty(apiResponse2.Content))
                                                {
                                                    UserResponse = JObject.Parse(apiResponse2.Content);
                                                    JArray nextExpectedRanges = (JArray)UserResponse["nextExpectedRanges"];
                                                }
                                                // offset advances by the length of the chunk just
                                                // accepted, which moves the next slice forward.
                                                offset = offset + oChunk.Length;
                                                 errorMessage = string.Empty;
                                            }
                                            else
                                            {
                                                IsChunked = false;

                                                AttachmentRetryCount = AttachmentRetryCount + 1;
                                                // A failure with an empty body skips both waits
                                                // below, so the next attempt follows at once.
                                                if (!string.IsNullOrEmpty(apiResponse2.Content))
                                                {
                                                    UserResponse = ErrorBody(apiResponse2);

                                                    string ErrorCode = (UserResponse["error"]["code"]).ToString();
                                                    string ErrorMessage = (UserResponse["error"]["message"]).ToString();
                                                    errorMessage = "Error occur in attach file with Message \r\n" +
                                                    "ErrorCode: " + ErrorCode + "\r\nErrorMessage: " + ErrorMessage;
                                                    IntuneLogger.WriteMigrationLog($"Error Occur While Attaching file with Email: {errorMessage}: {DateTime.Now}");

                                                    if (ErrorCode == "ApplicationThrottled")
                                                    {

                                                        // Increases the delay between Retry for every Retry Count.
                                                        Thread.Sleep(AttachmentDelay * 6);
                                                        // AttachmentDelay is set before the retry loop, so
                                                        // over five throttled failures of one chunk the
                                                        // waits are 60, 120, 240, 480 and 960 seconds.
                                                        AttachmentDelay = AttachmentDelay * 2;

                                                    }
                                                    else
                                                    {
                                                        // Any other failure with a body waits 20 seconds
                                                        // before the chunk is resent.
                                                        Thread.Sleep(10000 * 2);
                                                    }

                                                }
                                            }
                                        } while (AttachmentRetryCount < 5 && !IsChunked);
                                        // After five failed attempts the chunk is abandoned. Break
                                        // leaves the chunk loop, so the rest of this attachment is
                                        // not sent, and the failure is recorded in requestMessage.
                                        if (!IsChunked)
                                        {
                                            requestMessage = "File Failed to Upload. ";
                                            IntuneLogger.WriteMigrationLog($"Error Occur While Attaching file with Email: {errorMessage}: {DateTime.Now}");
                                            break;
                                        }
                                        // Cleared after each accepted chunk, so only a final
                                        // failure's text reaches the caller.
                                        errorMessage = string.Empty;

                                    } while (offset < attachment.Length);
                                    
                                }
                                else
                                {
                                    // The fourth failed try ends the outer loop. Its error text is
                                    // captured here, and the wait below still runs once more.
                                    if (retryCount > 2)
                                    {
                                        Uploaded = true;
                                        if (!string.IsNullOrEmpty(apiResponse2.Content))
                                        {
                                            JObject ApiResponse = ErrorBody(apiResponse2);
                                            string ErrorCode = (ApiResponse["error"]["code"]).ToString();
                                            string ErrorMessage = (ApiResponse["error"]["message"]).ToString();
                                            errorMessage = "Error occur while creating uploading session to attach file with Message \r\n" +
                                            "ErrorCode: " + ErrorCode + "\r\nErrorMessage: " + ErrorMessage;
                                        }

                                    }
                                    Thread.Sleep(10000);
                                    retryCount = retryCount + 1;

                                }
                                // Appended after every pass of the session loop, so a failed
                                // session try adds its text, and a fully sent attachment adds only
                                // a space.
                                strErrorMessage = strErrorMessage + errorMessage + " " + requestMessage;
                            } while (!Uploaded);

                        }
                        else
                        {
                            // This note is added once for each nameless attachment, and no request
                            // is made for it.
                            strErrorMessage = strErrorMessage + "\r\nSome files in Message are without Name or Extension.";
                        }

                    }
                    catch (Exception ex)

                    {
                        // This attachment is abandoned, and the loop moves on to the next one.
                        string errorMessage = ex.Message;
                        IntuneLogger.WriteMigrationLog($"Error Occur While Attaching file with Email: {errorMessage}: {DateTime.Now}");
                    }
                }

            }
            catch (Exception ex)

            {
                // Reached only for exceptions thrown outside the per-attachment try. Attachments
                // after the failing point are not added.
                string errorMessage = ex.Message;
                IntuneLogger.WriteMigrationLog($"Error Occur While Attaching file with Email: {errorMessage}: {DateTime.Now}");
            }

        }

        /// <summary>
        /// To Generate rewquest body for creating mail
        /// </summary>
        /// <param name="emailMessage"></param>
        /// <param name="requestBody"></param>
        private void CreateMailRequestBody(MapiMessage emailMessage, ref string requestBody, List<Attachments> RemainingAttachmentlist)
        {
            // Each helper below fills its own part of the same CEmailProperty and catches its own
            // exceptions. A failing helper leaves its fields unset, and the body is still
            // serialized without them.
            try
            {

                // One object collects every field of the create request, and it is serialized once
                // at the end.
                CEmailProperty emailRequestBody = new CEmailProperty();
                Getflag(emailMessage, emailRequestBody);
                GetProperty(emailMessage, emailRequestBody);
                GetCategories(emailMessage, emailRequestBody);
                GetImportance(emailMessage, emailRequestBody);
                // This is the only helper that writes to RemainingAttachmentlist, and CreateMail
                // reads that list after the message has been created.
                GetAttachments(emailMessage, emailRequestBody, RemainingAttachmentlist);
                // Must run before setSingleExtendedProperty, which copies the received time this
                // step sets.
                GetMessageTime(emailMessage, emailRequestBody);
                GetConverstionId(emailMessage, emailRequestBody);
                GetMailContentBody(emailMessage, emailRequestBody);
                GetRemainingProperty(emailMessage, emailRequestBody);
                GetInternetMessageHeaders(emailMessage, emailRequestBody);
                setSingleExtendedProperty(emailMessage, emailRequestBody);
                GetAllTypeReciepients(emailMessage, emailRequestBody);

                // If this throws, requestBody keeps the empty string CreateMail started with, and
                // that is what gets posted.
                requestBody = Newtonsoft.Json.JsonConvert.SerializeObject(emailRequestBody);

            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While Creating Email Request Body: {errorMessage}: {DateTime.Now}");
            }

        }

        /// <summary>
        /// To Get Categories Details
        /// </summary>
        /// <param name="emailMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetCategories(MapiMessage emailMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // Categories are copied as given. With none, an empty array is sent, so the JSON
                // holds [] rather than null.
                if (emailMessage.Categories != null)
                {
                    emailRequestBody.categories = new String[emailMessage.Categories.Length];
                    emailRequestBody.categories = emailMessage.Categories;
                }
                else
                {
                    emailRequestBody.categories = new String[0];
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Categories: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email Message time
        /// </summary>
        /// <param name="emailMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetMessageTime(MapiMessage emailMessage, CEmailProperty emailRequestBody)
        {
            try
            { 
                // Each of the four timestamps is set only when its property is present, and each
                // value is read as a DateTime.
                if (emailMessage.Properties.ContainsKey(0x30080040))
                {
                    var modificationTime = (DateTime)emailMessage.Properties[0x30080040].GetValue();
                    // A Z is written at the end of the text, so the service reads the time as UTC
                    // whatever the DateTime's Kind is. Seconds are kept and fractions of a second
                    // are dropped.
                    string value = modificationTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    if (!string.IsNullOrEmpty(value)) emailRequestBody.lastModifiedDateTime = value;
                }
               
                // The creation timestamp is handled the same way as the modification one above.
                if (emailMessage.Properties.ContainsKey(0x30070040))
                {
                    var createdTime = (DateTime)emailMessage.Properties[0x30070040].GetValue();
                    string value = createdTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    if (!string.IsNullOrEmpty(value)) emailRequestBody.createdDateTime = value;
                }

                // The client submit time (0x0039) is when the message was sent, and the delivery
                // time (0x0E06) is when it was received.
                if (emailMessage.Properties.ContainsKey(0x00390040))
                {
                    var sentTime = (DateTime)emailMessage.Properties[0x00390040].GetValue();
                    string value = sentTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    if (!string.IsNullOrEmpty(value)) emailRequestBody.sentDateTime = value;
                }

                // This value also feeds the SystemTime 0x0E06 extended property in
                // setSingleExtendedProperty.
                if (emailMessage.Properties.ContainsKey(0x0e060040))
                {
                    var receivedtime = (DateTime)emailMessage.Properties[0x0e060040].GetValue();
                    string value = receivedtime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    if (!string.IsNullOrEmpty(value)) emailRequestBody.receivedDateTime = value;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Message Time: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email Content Body
        /// </summary>
        /// <param name="emailMessage">Email Message</param>
        /// <param name="emailRequestBody">Email request Body</param>
        private void GetMailContentBody(MapiMessage emailMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                emailRequestBody.body = new ContentBody();
                // Starts from the name of the message's BodyType value and adjusts it below to a
                // body type the request uses.
                emailRequestBody.body.contentType = emailMessage.BodyType.ToString();
                // A plain-text body is sent as type "Text" with the plain Body content.
                if(emailRequestBody.body.contentType == "PlainText")
                {
                    emailRequestBody.body.contentType = "Text";
                    emailRequestBody.body.content = emailMessage.Body;
                }
                else if (emailRequestBody.body.contentType == "Html")
                    emailRequestBody.body.content = emailMessage.BodyHtml;
                else
                    emailRequestBody.body.content = emailMessage.BodyHtml;
                // Every type other than PlainText took BodyHtml above, so an RTF body is labelled
                // Html to match the content it now carries.
                if (emailRequestBody.body.contentType == "Rtf")
                {
                    emailRequestBody.body.contentType = "Html";
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Content Body: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email Impoartance
        /// </summary>
        /// <param name="emailMessage">Emial Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetImportance(MapiMessage emailMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // Values 0, 1 and 2 map to low, normal and high. Any other value leaves importance
                // unset, and a missing property gives normal.
                if (emailMessage.Properties.ContainsKey(0x00170003))
                {
                    var importance = (Int32)emailMessage.Properties[0x00170003].GetValue();
                    if (importance == 0) emailRequestBody.importance = "low";
                    else if (importance == 1) emailRequestBody.importance = "normal";
                    else if (importance == 2) emailRequestBody.importance = "high";

                }
                else
                {
                    emailRequestBody.importance = "normal";
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Attachments: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email INtenet Message header
        /// </summary>
        /// <param name="mapiMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetInternetMessageHeaders(MapiMessage mapiMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // Collects the headers to send, and it is written to the body only at the end.
                List<InternetMessageHeaders> oInternetMesageHeaderList = new List<InternetMessageHeaders>();


                #region Get Custom Set Header
                // Chooses between copying X- headers from the message and adding only the
                // attachment marker.
                if (mapiMessage.Headers.Count > 0)
                {
                    Dictionary<string, string> EmailHeader = new Dictionary<string, string>();
                    string[] sArr = new string[mapiMessage.Headers.Keys.Count];
                    // Key order follows AllKeys. Each value below is cut off where the next key in
                    // this order appears.
                    sArr = mapiMessage.Headers.AllKeys;
                    for (int i = 0; i < sArr.Length; i++)
                    {
                        try
                        {
                            // Only custom headers whose names start with X- or x- are copied, and
                            // their values are taken from the raw TransportMessageHeaders text.
                            if (sArr[i].StartsWith("X-") || sArr[i].StartsWith("x-"))
                            {
                                string s = mapiMessage.TransportMessageHeaders;

                                // Takes everything after "Name:" in the raw header text, from the
                                // first place that text appears.
                                string Internetheader = s.Substring(s.IndexOf(sArr[i] + ":") + sArr[i].Length + 1);
                                string value = string.Empty;
                                if (!(i + 1 == sArr.Length))
                                {
                                    // Cuts the value where the next key's name appears. For the
                                    // raw text "X-A: 1\r\nX-B: 2", the value of X-A is " 1\r\n",
                                    // which is trimmed to "1".
                                    value = Internetheader.Substring(0, Internetheader.IndexOf(sArr[i + 1]));
                                }
                                else
                                {
                                    // The last key has no next key, so its value runs to the end
                                    // of the raw text.
                                    value = Internetheader;
                                }
                                int Length = value.Length;
                                // Values longer than 990 characters are skipped rather than cut
                                // short.
                                if (!(Length > 990))
                                {
                                    InternetMessageHeaders oInternetMessageHeaderClass = new InternetMessageHeaders();
                                    oInternetMessageHeaderClass.name = sArr[i];
                                    oInternetMessageHeaderClass.value = value.Trim();
                                    oInternetMesageHeaderList.Add(oInternetMessageHeaderClass);
                                    // At most five headers are copied, and any further X- headers
                                    // are dropped.
                                    if (oInternetMesageHeaderList.Count >= 5) break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A header that cannot be cut out is logged and skipped, and the loop
                            // goes on with the next key.
                            string errorMessage = ex.Message;
                            CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                            objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Attachments: {errorMessage}: {DateTime.Now}");
                        }
                    }

                    // When no X- header qualified, a single X-MS-Has-Attach header, yes or no
                    // depending on the attachment count, is added, so the list still has one
                    // entry.
                    if (oInternetMesageHeaderList.Count <= 0)
                    {
                        if (mapiMessage.Attachments.Count > 0)
                        {
                            InternetMessageHeaders oInternetMessageHeaderClass = new InternetMessageHeaders();
                            oInternetMessageHeaderClass.name = "X-MS-Has-Attach";
                            oInternetMessageHeaderClass.value = "yes";
                            oInternetMesageHeaderList.Add(oInternetMessageHeaderClass);
                        }
                        else
                        {
                            InternetMessageHeaders oInternetMessageHeaderClass = new InternetMessageHeaders();
                            oInternetMessageHeaderClass.name = "X-MS-Has-Attach";
                            oInternetMessageHeaderClass.value = "no";
                            oInternetMesageHeaderList.Add(oInternetMessageHeaderClass);
                        }
                    }
                }
                #endregion
                #region Setting Has Attachment if Has no Internet Header
                else
                {
                    // A message with no headers at all gets the same X-MS-Has-Attach marker, based
                    // on its attachment count.
                    if (mapiMessage.Attachments.Count > 0)
                    {
                        InternetMessageHeaders oInternetMessageHeaderClass = new InternetMessageHeaders();
                        oInternetMessageHeaderClass.name = "X-MS-Has-Attach";
                        oInternetMessageHeaderClass.value = "yes";
                        oInternetMesageHeaderList.Add(oInternetMessageHeaderClass);
                    }
                    else
                    {
                        InternetMessageHeaders oInternetMessageHeaderClass = new InternetMessageHeaders();
                        oInternetMessageHeaderClass.name = "X-MS-Has-Attach";
                        oInternetMessageHeaderClass.value = "no";
                        oInternetMesageHeaderList.Add(oInternetMessageHeaderClass);
                    }
                }
                #endregion
                // Reached unless an exception is thrown, so internetMessageHeaders always holds at
                // least one entry when this line runs.
                emailRequestBody.internetMessageHeaders = oInternetMesageHeaderList;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Attachments: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email Property
        /// </summary>
        /// <param name="mapiMessage">Emial Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetProperty(MapiMessage mapiMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // Default conversion options are used, and the conversion serves only to read
                // IsDraft.
                MailConversionOptions oMailConversionOptions = new MailConversionOptions();
                #region Saving if Email is Draft

                try
                {
                    // A failed conversion is logged in the inner catch, isDraft keeps its default,
                    // and the remaining properties are still read.
                    Aspose.Email.MailMessage message = mapiMessage.ToMailMessage(oMailConversionOptions);

                    emailRequestBody.isDraft = message.IsDraft;

                }
                catch (Exception ex)
                {
                    string errorMessage = ex.Message;
                    CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                    objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Property: {errorMessage}: {DateTime.Now}");

                }
                #endregion
                // Subject, internet message id and the read-receipt request are copied as they
                // are.
                emailRequestBody.subject = mapiMessage.Subject;
                emailRequestBody.internetMessageId = mapiMessage.InternetMessageId;
                emailRequestBody.isReadReceiptRequested = mapiMessage.ReadReceiptRequested;
                #region Saving Message as Read/Not Read

                // Splits the text of Flags on commas and looks for MSGFLAG_READ. For example,
                // "MSGFLAG_READ, MSGFLAG_UNSENT" gives isRead true, and without that entry isRead
                // keeps its default.
                string sStreAlue = mapiMessage.Flags.ToString();
                List<string> oList = sStreAlue.Split(',').ToList();
                if (oList.Count > 0)
                {
                    foreach (string Value in oList)
                    {
                        if (Value.Trim() == "MSGFLAG_READ")
                        {
                            emailRequestBody.isRead = true;
                            break;
                        }
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Property: {errorMessage}: {DateTime.Now}");
            }

        }

        /// <summary>
        /// To Get Email Email Flags 
        /// </summary>
        /// <param name="mapiMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void Getflag(MapiMessage mapiMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // oflag collects the status and dates. The empty Flag set on the request just
                // below is what remains if an exception stops this method early.
                Flag oflag = new Flag();
                emailRequestBody.flag = new Flag();
                bool IsComplete = false;


                // The status value maps 1 to complete, 2 to flagged and 0 to notFlagged. Any other
                // value gives an empty status, which still counts as present below.
                if (mapiMessage.Properties.ContainsKey(0x10900003))
                {
                    var flagStatus = mapiMessage.Properties[0x10900003].GetValue();
                    if (flagStatus != null)
                    {
                        string flagValue = "";
                        if ((int)flagStatus == 1)
                        {
                            flagValue = "complete";
                            IsComplete = true;
                        }
                        else if ((int)flagStatus == 2)
                        {
                            flagValue = "flagged";
                        }
                        else if ((int)flagStatus == 0)
                        {
                            flagValue = "notFlagged";
                        }
                        oflag.flagStatus = flagValue;

                    }
                }
                // Dates are looked for only when a status was read, so an unflagged message
                // without this property sends an empty flag.
                if ((oflag.flagStatus)!=null)
                {
                    // Walks every property of the message and matches on its canonical name,
                    // rather than on fixed tags.
                    foreach (KeyValuePair<long, MapiProperty> keyValuePair in mapiMessage.Properties)
                    {

                        string CanonicalName = keyValuePair.Value.Descriptor.CanonicalName?.ToString();
                        if (CanonicalName != null)
                        {
                            #region Message Start Date
                            // A completed flag sends no start or due date, only the completion
                            // time.
                            if (!IsComplete)
                            {
                                if (CanonicalName == "PidLidTaskStartDate")
                                {
                                    DateTime time = (DateTime)keyValuePair.Value.GetValue();

                                    oflag.startDateTime = new DTime();
                                    oflag.startDateTime.dateTime = time;
                                    // The time is labelled UTC as read from the property, with no
                                    // conversion.
                                    oflag.startDateTime.timeZone = "UTC";
                                }
                                #endregion
                                #region Message Due Date
                                if (CanonicalName == "PidLidTaskDueDate")
                                {
                                    DateTime time = (DateTime)keyValuePair.Value.GetValue();
                                    oflag.dueDateTime = new DTime();
                                    oflag.dueDateTime.dateTime = time;
                                    oflag.dueDateTime.timeZone = "UTC";
                                }
                            }
                            #endregion
                            #region Message Complete Date
                            // The completion time is copied for any status, not only for complete.
                            if (CanonicalName == "PidTagFlagCompleteTime")
                            {
                                DateTime time = (DateTime)keyValuePair.Value.GetValue();
                                oflag.completedDateTime = new DTime();
                                oflag.completedDateTime.dateTime = time;
                                oflag.completedDateTime.timeZone = "UTC";
                            }
                            #endregion

                        }
                    }
                }
                // Replaces the empty Flag set on the request at the start with the one built
                // above.
                if (oflag != null)
                {
                    emailRequestBody.flag = oflag;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Flags: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email Attachmnets
        /// </summary>
        /// <param name="mapiMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetAttachments(MapiMessage mapiMessage, CEmailProperty emailRequestBody, List<Attachments> remainingAttachmentlist)
        {
            try
            {
                // Holds the attachments that go inline in the create body.
                List<Attachments> FileAtachmentList = new List<Attachments>();
                // The running total of raw bytes already placed inline, checked against the 3 MB
                // limit.
                long nInlineBytes = 0;
                // Defaults to an empty list, so the body holds [] when nothing goes inline.
                emailRequestBody.attachments = new List<Attachments>();
                if (mapiMessage.Attachments.Count > 0)
                {

                    foreach (MapiAttachment emailAttachments in mapiMessage.Attachments)
                    {

                        try
                        {

                            // The content goes in as base64. The name set here is overwritten by
                            // the fallback chain below.
                            Attachments FileAttachment = new Attachments()
                            {
                                contentBytes = Convert.ToBase64String(emailAttachments.BinaryData),
                                odatamediaContentType = emailAttachments.MimeTag,
                                name = emailAttachments.DisplayName,
                                contentType = emailAttachments.MimeTag,
                                odataType = "#microsoft.graph.fileAttachment"

                            };
                            // A missing MIME type is sent as empty strings rather than null.
                            if (emailAttachments.MimeTag == null)
                            {
                                FileAttachment.odatamediaContentType = "";
                                FileAttachment.contentType = "";
                            }

                            // A content id is copied as text when the property is present and not
                            // null.
                            if (emailAttachments.Properties.ContainsKey(0x3712001F))
                            {
                                var contentId = emailAttachments.Properties[0x3712001F].GetValue();
                                if (contentId != null)
                                {
                                    FileAttachment.contentId = contentId.ToString();
                                }
                            }

                            // This boolean property, when present, sets isInline, which
                            // UploadLargeEmailFile also passes on for larger attachments.
                            if (emailAttachments.Properties.ContainsKey(0x7ffe000b))
                            {
                                var inLine = emailAttachments.Properties[0x7ffe000b].GetValue();
                                if (inLine != null)
                                {
                                    FileAttachment.isInline = (bool) inLine;
                                }
                            }

                            // The name is taken from DisplayName, then LongFileName, then
                            // FileName. If all three are null, the name stays null.
                            if (emailAttachments.DisplayName == null)
                            {
                                if (emailAttachments.LongFileName == null)
                                {
                                    if (emailAttachments.FileName != null)
                                    {
                                        FileAttachment.name = emailAttachments.FileName;
                                    }

                                }
                                else
                                {
                                    FileAttachment.name = emailAttachments.LongFileName;
                                }
                            }
                            else
                            {
                                FileAttachment.name = emailAttachments.DisplayName;
                            }

                            if (FileAttachment.name != null)
                            {
                                // Attachments go inline in the create-message body while they
                                // come to under 3 MB together. The rest, and any with no name, go
                                // to the remaining list, which is added after the message exists.
                                if (nInlineBytes + emailAttachments.BinaryData.Length < (3 * 1024 * 1024))
                                {
                                    // The limit is checked for each attachment in turn. With sizes
                                    // of 1 MB, 1.5 MB, 1 MB and 0.4 MB, the first two go inline,
                                    // the third would reach 3.5 MB and is set aside, and the
                                    // fourth makes 2.9 MB and still goes inline.
                                    FileAtachmentList.Add(FileAttachment);
                                    nInlineBytes += emailAttachments.BinaryData.Length;
                                }
                                else
                                {
                                    // Set aside and added by UploadLargeEmailFile once the message
                                    // exists.
                                    remainingAttachmentlist.Add(FileAttachment);
                                }
                            }
                            else
                            {
                                // A nameless attachment is also set aside. UploadLargeEmailFile
                                // then reports it instead of adding it.
                                remainingAttachmentlist.Add(FileAttachment);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An attachment whose conversion throws lands in neither list, so it
                            // is neither sent nor reported by name.
                            string errorMessage = ex.Message;
                            CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                            objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Attachments: {errorMessage}: {DateTime.Now}");
                        }
                    }

                    // hasAttachments is set only when at least one attachment went inline. A
                    // message whose attachments were all set aside does not set it here.
                    if (FileAtachmentList.Count > 0)
                    {
                        emailRequestBody.attachments = FileAtachmentList;
                        emailRequestBody.hasAttachments = true;
                    }
                }
            }

            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While getting Email Attachments: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email conversation Id
        /// </summary>
        /// <param name="mapiMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetConverstionId(MapiMessage mapiMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // The value is kept as read. If it is a byte array, Newtonsoft writes it into the
                // JSON as a base64 string.
                object ConverstionId = new Object();
                if (mapiMessage.Properties.ContainsKey(0x30130102))
                {
                    var csId = mapiMessage.Properties[0x30130102].GetValue();
                    if (csId != null)
                    {
                        ConverstionId = csId;
                        emailRequestBody.conversationId = ConverstionId;
                    }

                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While Getting Email Conversation Id: {errorMessage}: {DateTime.Now}");
            }
        }

        /// <summary>
        /// To Get Email Single Extended Means Sent DateTime
        /// </summary>
        /// <param name="mapiMessage">Emial Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void setSingleExtendedProperty(MapiMessage mapiMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // Collects the extended properties sent with the message.
                List<SingleExtendedProperty> SingleMeanSent = new List<SingleExtendedProperty>();

                SingleExtendedProperty oSingleExtendedProperty = new SingleExtendedProperty();

                // The delivery time (0x0E06) goes in as an extended property only if GetMessageTime
                // has already set the received time. This is why GetMessageTime runs before this
                // step in CreateMailRequestBody.
                if (emailRequestBody.receivedDateTime != null)
                {
                    // Sends the formatted received time again as an extended property, in the same
                    // text form as receivedDateTime.
                    oSingleExtendedProperty.id = "SystemTime 0x0E06";
                    oSingleExtendedProperty.value = emailRequestBody.receivedDateTime;

                    SingleMeanSent.Add(oSingleExtendedProperty);
                }
                // This integer extended property, with the fixed value "4", is added to every
                // message whatever its state.
                SingleExtendedProperty oDraftProperty = new SingleExtendedProperty();
                oDraftProperty.id = "Integer 0x0E07";
                oDraftProperty.value = "4";

                SingleMeanSent.Add(oDraftProperty);

                // Writes the collected list to the request body.
                if (SingleMeanSent.Count > 0) emailRequestBody.singleValueExtendedProperties = SingleMeanSent;

            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While Getting Email Single Extended Property : {errorMessage}: {DateTime.Now}");
            }

        }

        /// <summary>
        /// To Get BCC,CC,TO From Email
        /// </summary>
        /// <param name="mapiMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Request Body</param>
        private void GetAllTypeReciepients(MapiMessage mapiMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // Empty lists are set first, so each recipient field holds [] when the message has
                // no recipients of that type.
                emailRequestBody.bccRecipients = new List<Recipient>();
                emailRequestBody.ccRecipients = new List<Recipient>();
                emailRequestBody.toRecipients = new List<Recipient>();

                if (mapiMessage.Recipients.Count > 0)
                {

                    List<Recipient> ToRecipient = new List<Recipient>();
                    List<Recipient> BCCRecipient = new List<Recipient>();
                    List<Recipient> CCRecipient = new List<Recipient>();
                    // Each recipient is sorted by RecipientType. Any type other than To, Cc or Bcc
                    // is dropped.
                    foreach (MapiRecipient recipient in mapiMessage.Recipients)
                    {
                        EmailAdddress oEmailAddress = new EmailAdddress();

                        // The address and display name are copied as they are, with no check for a
                        // missing address.
                        oEmailAddress.address = recipient.EmailAddress;
                        oEmailAddress.name = recipient.DisplayName;
                        Recipient oRecipient = new Recipient();
                        oRecipient.emailAddress = oEmailAddress;

                        if (recipient.RecipientType == MapiRecipientType.MAPI_TO)
                        {
                            ToRecipient.Add(oRecipient);
                        }
                        if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                        {
                            CCRecipient.Add(oRecipient);
                        }
                        if (recipient.RecipientType == MapiRecipientType.MAPI_BCC)
                        {
                            BCCRecipient.Add(oRecipient);
                        }

                    }

                    if (ToRecipient.Count > 0) emailRequestBody.toRecipients = ToRecipient;
                    if (BCCRecipient.Count > 0) emailRequestBody.bccRecipients = BCCRecipient;
                    if (CCRecipient.Count > 0) emailRequestBody.ccRecipients = CCRecipient;
                }
                // Sender and from are both set from SenderSmtpAddress and SenderName, so they
                // always hold the same values.
                emailRequestBody.sender = new Recipient();
                emailRequestBody.sender.emailAddress = new EmailAdddress();
                emailRequestBody.sender.emailAddress = new EmailAdddress
                {
                    address = mapiMessage.SenderSmtpAddress,
                    name = mapiMessage.SenderName
                };
                emailRequestBody.from = new Recipient();
                emailRequestBody.from.emailAddress = new EmailAdddress();

                emailRequestBody.from.emailAddress.address = mapiMessage.SenderSmtpAddress;
                emailRequestBody.from.emailAddress.name = mapiMessage.SenderName;
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While Getting Email All Type Recipients: {errorMessage}: {DateTime.Now}");
            }

        }

        /// <summary>
        /// To Get Email Delivery Receipt Request
        /// </summary>
        /// <param name="emailMessage">Email Message</param>
        /// <param name="emailRequestBody">Email Message Body</param>
        private void GetRemainingProperty(MapiMessage emailMessage, CEmailProperty emailRequestBody)
        {
            try
            {
                // This boolean property, when present, sets isDeliveryReceiptRequested, and a
                // missing property leaves it unset.
                if (emailMessage.Properties.ContainsKey(0x0023000b))
                {
                    var value = (bool)emailMessage.Properties[0x0023000b].GetValue();
                    bool IsDelivered = value;
                    emailRequestBody.isDeliveryReceiptRequested = IsDelivered;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                CGraphLogger objIntuneLogger = CGraphLogger.GetInstance();
                objIntuneLogger.WriteMigrationLog($"Error Occur While Getting Email Remaining Property: {errorMessage}: {DateTime.Now}");
            }

        }
        /// <summary>
        /// A failure's body as the service's error object {"error":{"code","message"}}. A body in
        /// another form, such as a gateway's error page or no body at all, gives the HTTP status
        /// as the code and the transport's error or the status text as the message, so that the
        /// callers' retry loops go on.
        /// </summary>
        internal static JObject ErrorBody(IRestResponse response)
        {
            JObject body = null;
            try
            {
                // A null body is parsed as an empty string, which throws JsonReaderException and
                // leaves body null.
                body = JObject.Parse(response.Content ?? "");
            }
            catch (JsonReaderException)
            {
            }
            // A parsed body is kept only if it has an "error" object; anything else is replaced. A
            // gateway page on a 502 becomes {"error":{"code":"BadGateway","message":...}}, with
            // the message taken from the transport error or else the status text.
            return body?["error"] is JObject ? body : new JObject { ["error"] = new JObject { ["code"] = response.StatusCode.ToString(), ["message"] = response.ErrorMessage ?? response.StatusDescription ?? "" } };
        }

        /// <summary>
        /// Names that GetDefaultFolderDetail puts in the URL in place of a folder id.
        /// GetMailFolderId checks them case-insensitively, and only for the first level of a path.
        /// </summary>
        private List<string> m_DefaultFolderList = new List<string>()
        {
            "archive",
        "clutter",
        "conflicts",
        "deleteditems",
        "drafts",
        "inbox",
        "junkemail",
        "localfailures",
        "msgfolderroot",
        "outbox",
        "scheduled",
        "searchfolders",
        "sentitems",
        "serverfailures",
        "syncissues",
        "conversationhistory",
        "recoverableitemsdeletions"

        };

    }
}
