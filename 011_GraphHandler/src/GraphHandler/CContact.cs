/*
 * Copies Aspose.Email MapiContact objects into a mailbox's contact folders through REST calls to
 * the Graph endpoint held in COffice365Settings.Graph. GetContactFolderId walks a folder path from
 * the top down, reusing folders that GetContactFolder lists and making missing ones with
 * CreateContactFolder, and yields the id of the deepest folder it resolved. CreateContact then has
 * GetRequestBody run a fixed series of set* helpers that fill one CContactProperty, serializes it
 * to JSON, and posts it into that folder, retrying on failure. Every method catches its own
 * exceptions rather than throwing, and errors reach callers through ref string parameters and the
 * CGraphLogger singleton's migration log.
 */
namespace GraphHandler
{
    using Aspose.Email.Mapi;
    using GraphTokenGenrator;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using RestSharp;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Declares no fields, and every call builds its own RestClient and request, so an instance
    /// carries nothing from one call to the next and callers may create it freely.
    /// </summary>
    public class CContact
    {
        /// <summary>
        /// Treats FolderNameList as a path from the top level down, e.g. ["Work", "Clients"] means
        /// a folder "Clients" inside a top-level folder "Work". Returns the id of the last folder
        /// it resolved, or the literal "contacts" when the path is only the default folder.
        /// strDestinationFolderName receives the matching display path joined with backslashes, and
        /// strErrorMessage receives the text of the last failed service call.
        /// </summary>
        public string GetContactFolderId(string AccessToken, string UserEmail, List<string> FolderNameList, ref string strDestinationFolderName, ref string strErrorMessage)
        {
            string strContactfolderId = string.Empty;
            try
            {
                // Counts resolved first-level names. It only advances in the branch for names
                // other than the default folder, so after a leading "contacts" the next name is
                // still handled as a first-level name, but with strContactfolderId already holding
                // the default folder's id.
                int i = 0;

                // Once any folder has been created, every later name is created directly under the
                // previous one without listing first, because a folder that has just been made
                // cannot yet hold children.
                bool isAnyFolderCreated = false;
                // A path of exactly one name that trims and lowercases to "contacts" returns the
                // literal "contacts" even when the default-folder lookup fails; CreateContact maps
                // that literal to the mailbox's /contacts collection. The id read into
                // strContactfolderId on this path is not what is returned.
                if (FolderNameList.Count == 1)
                {
                    if (FolderNameList[0].ToLower().Trim() == "contacts")
                    {
                        CMailFolderPropery objdefaultFolder = GetDefaultFolderDetail(AccessToken, UserEmail, ref strErrorMessage);

                        if (objdefaultFolder != null)
                        {
                            strContactfolderId = objdefaultFolder.id;
                            strDestinationFolderName = objdefaultFolder.displayName;
                        }
                        return "contacts";
                    }
                }
                // An exception for one name is caught inside the loop, so processing moves on to
                // the next name while strContactfolderId keeps the id resolved before the failure.
                foreach (string folder in FolderNameList)
                {

                    try
                    {
                        if (i == 0)
                        {
                            // A leading "contacts" in a longer path resolves to the default
                            // folder; if that lookup returns null the loop stops and the empty id
                            // is returned.
                            if (folder.Equals("contacts", StringComparison.OrdinalIgnoreCase))
                            {
                                CMailFolderPropery objdefaultFolder = GetDefaultFolderDetail(AccessToken, UserEmail, ref strErrorMessage);

                                if (objdefaultFolder != null)
                                {
                                    strContactfolderId = objdefaultFolder.id;
                                    strDestinationFolderName = objdefaultFolder.displayName;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                string ContactFolderId = string.Empty;
                                List<ContactFolderProperty> Contactfolderinfoslist = new List<ContactFolderProperty>();
                                // strContactfolderId is still empty for the first name of a path,
                                // so GetContactFolder lists the mailbox's top-level contact
                                // folders. After a leading "contacts" it holds the default
                                // folder's id, so the default folder's child folders are listed
                                // instead.
                                Contactfolderinfoslist = GetContactFolder(UserEmail, AccessToken, ref strContactfolderId, ref strErrorMessage);

                                // Matching ignores case and surrounding spaces on both sides, and
                                // FirstOrDefault takes the first listed folder when several share
                                // a name.
                                var folderListObj = Contactfolderinfoslist.Where(x => x.displayName.ToLower().Trim() == folder.ToLower().Trim()).FirstOrDefault();

                                if (folderListObj != null)
                                {
                                    ContactFolderId = folderListObj.id;
                                }
                                else if (folder.ToLower().Trim() == "contacts" && Contactfolderinfoslist.Count > 0)
                                {
                                    ContactFolderId = Contactfolderinfoslist[0].parentFolderId;
                                }
                                else
                                {
                                    // A new first-level folder is created beside the listed
                                    // folders by using the first one's parentFolderId as its
                                    // parent. When nothing was listed the parent stays empty, and
                                    // CreateContactFolder posts to the top-level /contactFolders
                                    // collection.
                                    string parentContactFolderId = string.Empty;
                                    if (Contactfolderinfoslist.Count > 0)
                                    {
                                        parentContactFolderId = Contactfolderinfoslist[0].parentFolderId;
                                    }
                                    CreateContactFolder(UserEmail, AccessToken, parentContactFolderId, ref ContactFolderId, folder, ref strErrorMessage);
                                    isAnyFolderCreated = true;
                                }
                                // ContactFolderId stays empty when the lookup and the creation
                                // both failed, because CreateContactFolder only writes the id on
                                // success; the loop then stops and returns whatever id was
                                // resolved earlier.
                                if (ContactFolderId != string.Empty)
                                {
                                    strContactfolderId = ContactFolderId;
                                    strDestinationFolderName = folder;
                                    // Moving i past zero sends all later names through the
                                    // nested-folder branch below.
                                    i++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Nested names are looked up or created under strContactfolderId,
                            // which always holds the folder resolved for the previous name.
                            string ContactFolderId = string.Empty;
                            CContact objCContact = new CContact();
                            if (isAnyFolderCreated)
                            {

                                // Skips the listing call, since the parent was created during this
                                // run and the name is made directly under it.
                                CreateContactFolder(UserEmail, AccessToken, strContactfolderId, ref ContactFolderId, folder, ref strErrorMessage);
                            }
                            else
                            {
                                List<ContactFolderProperty> Contactfolderinfoslist = new List<ContactFolderProperty>();
                                // strContactfolderId is non-empty here, so GetContactFolder lists
                                // the previous folder's child folders rather than the top level.
                                Contactfolderinfoslist = GetContactFolder(UserEmail, AccessToken, ref strContactfolderId, ref strErrorMessage);
                                var dtContactfolderinfoobj = Contactfolderinfoslist.Where(x => x.displayName.ToLower().Trim() == folder.ToLower().Trim()).FirstOrDefault();
                                if (dtContactfolderinfoobj != null)
                                {
                                    ContactFolderId = dtContactfolderinfoobj.id;
                                }
                                else
                                {
                                    CreateContactFolder(UserEmail, AccessToken, strContactfolderId, ref ContactFolderId, folder, ref strErrorMessage);
                                    isAnyFolderCreated = true;
                                }
                            }
                            if (ContactFolderId != string.Empty)
                            {
                                strContactfolderId = ContactFolderId;
                                // Builds the display path by appending, e.g. "Work" then "Clients"
                                // gives "Work\Clients".
                                strDestinationFolderName = strDestinationFolderName + "\\" + folder;
                            }
                            else
                            {
                                // Stopping here keeps strContactfolderId at the parent's id, so a
                                // failed name yields the deepest folder that did resolve rather
                                // than an empty id.
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string Message = ex.Message;
                        CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
                        // Logs the exception message, stack trace and local time for the failed
                        // name before the loop continues.
                        objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Getting Contact Folder Id:  {0} {1}  {2}", Message, ex.StackTrace, System.DateTime.Now));

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception outside the per-name handling is swallowed without logging, and
                // the id resolved so far is returned.
                string Message = ex.Message;
            }
            return strContactfolderId;
        }

        /// <summary>
        /// Reads the mailbox's default contact folder from the beta endpoint. On failure it
        /// returns null, and strErrorMessage holds the service's error code and message.
        /// </summary>
        public CMailFolderPropery GetDefaultFolderDetail(string AcessToken, string UserEmail, ref string strErrorMessage)
        {
            CMailFolderPropery MailFolderDetails = null;
            CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
            try
            {
               
                // Uses the beta path and the literal segment "contacts" in place of a folder id.
                string url = COffice365Settings.Graph + "/beta/users/" + UserEmail + "/contactFolders/contacts";
                var client = new RestClient(url);
              
                var request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AcessToken);
                var response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    // The caller reads only id and displayName from the deserialized
                    // CMailFolderPropery.
                    MailFolderDetails = JsonConvert.DeserializeObject<CMailFolderPropery>(response.Content);
                }
                else
                {
                    var ErrorResp = response.Content;
                    // Expects an error body of the form {"error": {"code": ..., "message": ...}}.
                    // A body that is not JSON makes JObject.Parse throw; the catch below then logs
                    // the message and strErrorMessage keeps its earlier value.
                    JObject graphError = JObject.Parse(ErrorResp);
                    string code = graphError["error"]["code"].ToString();
                    string Message = graphError["error"]["message"].ToString();
                    string statuscode = response.StatusCode.ToString();
                    string StatusDescription = response.StatusDescription?.ToString();
                    strErrorMessage ="Error Occur While Getting Email Folders \r\n Error_Code: " + code + "\r\nError_Message: " + Message + "StatusCode:" + statuscode + "\r\nStatusDescription:" + StatusDescription;
                    objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Getting Email Folders: {0}: {1}", strErrorMessage,System.DateTime.Now));
                }
            }
            catch (Exception Ex)
            {
                string Message = Ex.Message;
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Getting Email Folder Id: {0}: {1}", Message,System.DateTime.Now));

            }
            return MailFolderDetails;
        }

        public List<ContactFolderProperty> GetContactFolder(string UserEmail, string accessToken, ref string strContactfolderId, ref string Error)
        {
            List<ContactFolderProperty> contactfolderinfoslist = new List<ContactFolderProperty>();
            CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
            try
            {

                string query = COffice365Settings.Graph + "/v1.0/users/" + UserEmail + "/contactFolders?$top=999";
                if (!string.IsNullOrEmpty(strContactfolderId))
                {
                    query = COffice365Settings.Graph + "/v1.0/users/" + UserEmail + "/contactFolders/" + strContactfolderId + "/childfolders?$top=999";
                }
                string nextLink = string.Empty;
                // The loop runs while nextLink is non-empty; the nextLink URL is used unchanged as
                // the next request, so it carries its own paging parameters.
                do
                {
                    var client = new RestClient(query);
                    var request = new RestRequest();
                    request.Method = Method.GET;
                    request.AddHeader("Authorization", "Bearer " + accessToken);
                    var requestResponse = client.Execute(request);
                    if (requestResponse.IsSuccessful)
                    {
                        JObject response = JObject.Parse(requestResponse.Content);
                        // Reads only id, displayName and parentFolderId from each entry; a
                        // property missing from an entry becomes null through the explicit string
                        // conversion.
                        List<ContactFolderProperty> folderPropertyDetailsList = response["value"].Select(folderDetail => new ContactFolderProperty
                        {
                            id = (string)folderDetail["id"],
                            displayName = (string)folderDetail["displayName"],
                            parentFolderId = (string)folderDetail["parentFolderId"]
                        }).ToList();
                        // Appends this page's folders after those from earlier pages, keeping the
                        // service's order across pages.
                        folderPropertyDetailsList.ForEach((folderDetail) => contactfolderinfoslist.Add(folderDetail));
                        if (response.ContainsKey("@odata.nextLink"))
                        {
                            nextLink = response["@odata.nextLink"].ToString();
                            query = nextLink;
                        }
                        else
                        {
                            nextLink = string.Empty;
                            query = "";
                        }
                    }
                    else
                    {
                        // Clearing nextLink ends the paging loop after the first failed request,
                        // without retrying it.
                        nextLink = string.Empty;
                        query = "";
                        var ErrorResp = requestResponse.Content;
                        // Parses the same {"error": {"code", "message"}} shape as
                        // GetDefaultFolderDetail; an unparsable body throws into the catch below,
                        // which logs it and leaves Error unchanged.
                        JObject graphError = JObject.Parse(ErrorResp);
                        string code = graphError["error"]["code"].ToString();
                        string Message = graphError["error"]["message"].ToString();
                        string statuscode = requestResponse.StatusCode.ToString();
                        string StatusDescription = requestResponse.StatusDescription.ToString();
                        Error ="Error Occur While Getting Contact Folders \r\n ErrorCode: " + code + "\r\nErrorMessage: " + Message + "StatusCode:" + statuscode + "\r\nStatusDescription:" + StatusDescription;
                        objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Getting Contact Folders:  {0}  {1}", Error,System.DateTime.Now));
                    }

                } while (!(string.IsNullOrEmpty(nextLink)));
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Getting Contact Folders:  {0} {1}  {2}", Message, ex.StackTrace,System.DateTime.Now));
            }
            return contactfolderinfoslist;
        }

        /// <summary>
        /// Creates a folder named folderName, at the top level when strParentContactfolderId is
        /// empty, otherwise as a child of that folder. Returns true and writes the new id into
        /// strContactFolderId only on success; on failure strContactFolderId keeps its old value,
        /// which is how GetContactFolderId detects the failure.
        /// </summary>
        public bool CreateContactFolder(string UserEmail, string accessToken, string strParentContactfolderId, ref string strContactFolderId, string folderName, ref string Error)
        {
            bool result = false;
            CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
            try
            {
                string url = COffice365Settings.Graph + "/v1.0/Users/" + UserEmail + "/contactFolders";
                if (!string.IsNullOrEmpty(strParentContactfolderId))
                {
                    url = COffice365Settings.Graph + "/v1.0/Users/" + UserEmail + "/contactFolders/" + strParentContactfolderId + "/childFolders";
                }
                // Serializing the name escapes quotes and backslashes and turns null into "", so a
                // name such as He said "Hi" is sent as {"displayName": "He said \"Hi\""}.
                string requestBody = "{\"displayName\": " + JsonConvert.SerializeObject(folderName ?? string.Empty) + "}";
                var client = new RestClient(url);
                var request = new RestRequest(Method.POST);
                request.AddHeader("Authorization", "Bearer " + accessToken);
                request.AddParameter("Content-Type", "application/json");
                // RestSharp sends requestBody as the raw body, with the parameter name used as its
                // content type.
                request.AddParameter("application/json", requestBody, ParameterType.RequestBody);
                var response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    string Resp = response.Content;
                    JObject graph = JObject.Parse(Resp);
                    // Only the id property of the created folder is read from the response.
                    strContactFolderId = graph["id"].ToString();
                    result = true;
                }
                else
                {
                    result = false;
                    var ErrorResp = response.Content;
                    // Same error-body parsing as the other calls; if it throws, the catch logs it
                    // and the method still returns false.
                    JObject graphError = JObject.Parse(ErrorResp);
                    string code = graphError["error"]["code"].ToString();
                    string Message = graphError["error"]["message"].ToString();
                    string statuscode = response.StatusCode.ToString();
                    string StatusDescription = response.StatusDescription.ToString();
                    Error ="Error Occur While Creating Contact Folder \r\n ErrorCode: " + code + "\r\nErrorMessage: " + Message + "StatusCode:" + statuscode + "\r\nStatusDescription:" + StatusDescription;
                    objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Creating Contact Folder:  {0} {1}", Error,System.DateTime.Now));
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Creating Contact Folder:  {0} {1}  {2}", Message, ex.StackTrace,System.DateTime.Now));
            }
            return result;
        }

        /// <summary>
        /// Posts one contact into contactfolderId and returns whether the last attempt succeeded.
        /// The body is built once and then reused for every attempt. The folder id "contacts", as
        /// GetContactFolderId returns for the default folder, selects the mailbox's /contacts
        /// collection. An empty body returns false before any request is made.
        /// </summary>
        public bool CreateContact(string userEmail, string accessToken, string contactfolderId, MapiContact ContactMessage, int UploadingTime, ref string Error)
        {
            bool result = false;
            CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
            try
            {
                string requestBody = string.Empty;
                // i counts failed attempts, and retry keeps the loop going while the attempt limit
                // below has not been reached.
                int i = 0;
                bool retry = false;
                GetRequestBody(ContactMessage, ref requestBody);
                if (!string.IsNullOrEmpty(requestBody))
                {
                    do
                    {
                        // The URL is rebuilt inside the loop, but its inputs never change, so
                        // every attempt posts to the same address.
                        string url = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/contactFolders/" + contactfolderId + "/contacts";
                        if (contactfolderId == "contacts")
                        {
                            url = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/contacts";
                        }
                        var client = new RestClient(url);
                        var request = new RestRequest(Method.POST);
                        request.AddHeader("Authorization", "Bearer " + accessToken);
                        request.AddParameter("Content-Type", "application/json");
                        request.AddParameter("application/json", requestBody, ParameterType.RequestBody);
                        var response = client.Execute(request);
                        if (response.IsSuccessful)
                        {
                            // Success clears Error, so after the loop Error only holds text when
                            // the last attempt failed.
                            result = true;
                            retry=false;
                            Error = string.Empty;
                        }
                        else
                        {
                            result = false;
                            // The JObject returned by CEmail.ErrorBody is read for error.code and
                            // error.message, the same fields the other calls use.
                            JObject graphError = CEmail.ErrorBody(response);
                            string statuscode = response.StatusCode.ToString();
                            string StatusDescription =response.StatusDescription.ToString();
                            string code = graphError["error"]["code"].ToString();
                            string Message = graphError["error"]["message"].ToString();
                            Error ="Error Occur While Creating Contact \r\n ErrorCode: " + code + "\r\nErrorMessage: " + Message + "\r\nStatusCode: " + statuscode + "\r\nStatusDescription: " + StatusDescription;
                            
                            retry = true;
                            // Permits six attempts in all: failures with i from 0 to 4 set retry,
                            // and the failure with i equal to 5 clears it. Every failure sleeps 10
                            // seconds, the last one included, so a contact that never succeeds
                            // takes about 60 seconds of waiting.
                            if (i >= 5)
                            {
                                retry = false;
                            }
                            System.Threading.Thread.Sleep(10000);
                            objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Creating Contact Retrying {0}: {1}",i.ToString(),System.DateTime.Now));
                            i++;
                        }
                    }
                    while (retry);
                }
                else
                {
                    return false;
                }
                // Logs the final error only once, after the loop, because intermediate failures
                // are logged just as retry notices.
                if (!string.IsNullOrEmpty(Error))
                {
                    objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Creating Contact:  {0}  {1}", Error,System.DateTime.Now));
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Creating Contact:  {0} {1}  {2}", Message, ex.StackTrace,System.DateTime.Now));
            }
            return result;
        }

        /// <summary>
        /// Fills a fresh CContactProperty through the helpers in this order and serializes it into
        /// requestBody. Order matters because setPhoneNumbers, setfaxNumbers and the others share
        /// the fields they touch. setfaxNumbers appends to the extended-property list that
        /// setPhoneNumbers may have started, and setPersonalInfo replaces imAddresses. Each helper
        /// has its own catch, so one failing property group does not stop the rest. If an exception
        /// occurs before serialization, requestBody keeps the caller's value, which makes
        /// CreateContact return false.
        /// </summary>
        private void GetRequestBody(MapiContact mapiContactobj, ref string requestBody)
        {
            try
            {
                CContactProperty objCContactProperty = new CContactProperty();

                setPhoneNumbers(mapiContactobj, objCContactProperty);

                setEmail(mapiContactobj, objCContactProperty);

                setAllAddress(mapiContactobj, objCContactProperty);

                setCategories(mapiContactobj, objCContactProperty);

                SetNamedPersonalInfo(mapiContactobj, objCContactProperty);

                setPersonalInfo(mapiContactobj, objCContactProperty);

                setEvents(mapiContactobj, objCContactProperty);

                setProfessionalInfo(mapiContactobj, objCContactProperty);

                setfaxNumbers(mapiContactobj, objCContactProperty);

                setRemainingProperty(mapiContactobj, objCContactProperty);

                requestBody = JsonConvert.SerializeObject(objCContactProperty);
                JObject jsonObj = JObject.Parse(requestBody);
                // When the contact has no extended properties, the key is removed and the JSON is
                // written out again, so the request carries no empty extended-property array.
                if (!(objCContactProperty.singleValueExtendedProperties.Count > 0))
                {
                    jsonObj.Remove("singleValueExtendedProperties");
                    requestBody = JsonConvert.SerializeObject(jsonObj);
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Creating Contact Request body {0}: {1}", Message,System.DateTime.Now));
            }
        }

        /// <summary>
        /// Maps the three address slots to homeAddress, businessAddress and otherAddress, renaming
        /// Country to countryOrRegion and StateOrProvince to state. A slot that is null leaves its
        /// field at whatever CContactProperty already held.
        /// </summary>
        private void setAllAddress(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                if (mapiContactobj.PhysicalAddresses != null)
                {
                    if (mapiContactobj.PhysicalAddresses.HomeAddress != null)
                    {
                        physicalAddressProperty objhomephysicalAddressProperty = new physicalAddressProperty();
                        objhomephysicalAddressProperty.city = mapiContactobj.PhysicalAddresses.HomeAddress.City;
                        objhomephysicalAddressProperty.countryOrRegion = mapiContactobj.PhysicalAddresses.HomeAddress.Country;
                        objhomephysicalAddressProperty.postalCode = mapiContactobj.PhysicalAddresses.HomeAddress.PostalCode;
                        objhomephysicalAddressProperty.street = mapiContactobj.PhysicalAddresses.HomeAddress.Street;
                        objhomephysicalAddressProperty.state = mapiContactobj.PhysicalAddresses.HomeAddress.StateOrProvince;
                        cContactProperty.homeAddress = objhomephysicalAddressProperty;
                    }
                    if (mapiContactobj.PhysicalAddresses.WorkAddress != null)
                    {
                        physicalAddressProperty objWorkphysicalAddressProperty = new physicalAddressProperty();
                        objWorkphysicalAddressProperty.city = mapiContactobj.PhysicalAddresses.WorkAddress.City;
                        objWorkphysicalAddressProperty.countryOrRegion = mapiContactobj.PhysicalAddresses.WorkAddress.Country;
                        objWorkphysicalAddressProperty.postalCode = mapiContactobj.PhysicalAddresses.WorkAddress.PostalCode;
                        objWorkphysicalAddressProperty.street = mapiContactobj.PhysicalAddresses.WorkAddress.Street;
                        objWorkphysicalAddressProperty.state = mapiContactobj.PhysicalAddresses.WorkAddress.StateOrProvince;
                        cContactProperty.businessAddress = objWorkphysicalAddressProperty;
                    }
                    if (mapiContactobj.PhysicalAddresses.OtherAddress != null)
                    {
                        physicalAddressProperty objphysicalAddressProperty = new physicalAddressProperty();
                        objphysicalAddressProperty.city = mapiContactobj.PhysicalAddresses.OtherAddress.City;
                        objphysicalAddressProperty.countryOrRegion = mapiContactobj.PhysicalAddresses.OtherAddress.Country;
                        objphysicalAddressProperty.postalCode = mapiContactobj.PhysicalAddresses.OtherAddress.PostalCode;
                        objphysicalAddressProperty.street = mapiContactobj.PhysicalAddresses.OtherAddress.Street;
                        objphysicalAddressProperty.state = mapiContactobj.PhysicalAddresses.OtherAddress.StateOrProvince;
                        cContactProperty.otherAddress = objphysicalAddressProperty;
                    }

                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Contact Getting  All Address {0}: {1}", Message,System.DateTime.Now));
            }
        }

        /// <summary>
        /// Always assigns a list, so a contact without categories is sent with an empty array
        /// instead of the field's prior value.
        /// </summary>
        private void setCategories(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                List<string> Categories = new List<string>();
                if (mapiContactobj.Categories != null)
                {
                    foreach (string mapiContactCategory in mapiContactobj.Categories)
                    {
                        Categories.Add(mapiContactCategory);
                    }
                }
                cContactProperty.categories = Categories;
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Contact Getting  Categories {0}: {1}", Message,System.DateTime.Now));
            }
        }

        /// <summary>
        /// Collects up to three addresses in the order Email1, Email2, Email3, skipping any slot
        /// whose EmailAddress is null. emailAddresses is reset to an empty list first, so it is
        /// never left unset. If an Email slot object is itself null, the exception is caught before
        /// the assignment below, and the empty list stays.
        /// </summary>
        private void setEmail(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                List<EmailAdddress> ccontactEmailAdddressList = new List<EmailAdddress>();
                cContactProperty.emailAddresses = new List<EmailAdddress>();
                if (mapiContactobj.ElectronicAddresses != null)
                {
                    if (mapiContactobj.ElectronicAddresses.Email1.EmailAddress != null)
                    {
                        EmailAdddress objEmailAdddress = new EmailAdddress();
                        objEmailAdddress.address = mapiContactobj.ElectronicAddresses.Email1.EmailAddress?.ToString();
                        objEmailAdddress.name = mapiContactobj.ElectronicAddresses.Email1.DisplayName?.ToString();
                        ccontactEmailAdddressList.Add(objEmailAdddress);
                    }
                    if (mapiContactobj.ElectronicAddresses.Email2.EmailAddress != null)
                    {
                        EmailAdddress objEmailAdddress = new EmailAdddress();
                        objEmailAdddress.address = mapiContactobj.ElectronicAddresses.Email2.EmailAddress?.ToString();
                        objEmailAdddress.name = mapiContactobj.ElectronicAddresses.Email2.DisplayName?.ToString();
                        ccontactEmailAdddressList.Add(objEmailAdddress);
                    }
                    if (mapiContactobj.ElectronicAddresses.Email3.EmailAddress != null)
                    {
                        EmailAdddress objEmailAdddress = new EmailAdddress();
                        objEmailAdddress.address = mapiContactobj.ElectronicAddresses.Email3.EmailAddress?.ToString();
                        objEmailAdddress.name = mapiContactobj.ElectronicAddresses.Email3.DisplayName?.ToString();
                        ccontactEmailAdddressList.Add(objEmailAdddress);
                    }
                }
                if (ccontactEmailAdddressList.Count > 0)
                {
                    cContactProperty.emailAddresses = ccontactEmailAdddressList;
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Contact Getting  All Emails Address {0}: {1}", Message,System.DateTime.Now));
            }
        }

        /// <summary>
        /// Reads the contact's raw Properties dictionary by numeric tag and copies each non-empty
        /// value into the matching CContactProperty field; GetRequestBody does not call it. The
        /// (DateTime) casts below unbox the stored value, so a tag holding anything else throws
        /// InvalidCastException, and the catch then skips every tag after it.
        /// </summary>
        public void GetProperty(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {

                if (mapiContactobj.Properties != null)
                {
                    if (mapiContactobj.Properties.ContainsKey(805371935))
                    {
                        string displayName = mapiContactobj.Properties[805371935].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            cContactProperty.displayName = displayName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(973406239))
                    {
                        string generation = mapiContactobj.Properties[973406239].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(generation))
                        {
                            cContactProperty.generation = generation;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(973471775))
                    {
                        string GivenName = mapiContactobj.Properties[973471775].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(GivenName))
                        {
                            cContactProperty.givenName = GivenName;
                        }
                    }


                    // businessPhones is reset before the lookup, so any earlier value is dropped
                    // even when the tag is absent.
                    cContactProperty.businessPhones = new List<string>();
                    if (mapiContactobj.Properties.ContainsKey(973602847))
                    {
                        List<string> mobilePhone = new List<string>();
                        string businessPhone = mapiContactobj.Properties[973602847].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(businessPhone))
                        {

                            mobilePhone.Add(businessPhone);
                            // The second number is added only when the first is non-empty, and it
                            // is added even if its own value is null; two present tags give a
                            // two-element list.
                            if (mapiContactobj.Properties.ContainsKey(974848031))
                            {
                                businessPhone = mapiContactobj.Properties[974848031].GetValue()?.ToString();

                                mobilePhone.Add(businessPhone);
                            }
                            cContactProperty.businessPhones = mobilePhone;
                        }
                    }
                    // Same pattern as businessPhones: reset first, then at most two numbers, with
                    // the second read only when the first is non-empty.
                    cContactProperty.homePhones = new List<string>();
                    if (mapiContactobj.Properties.ContainsKey(973668383))
                    {
                        List<string> mobilePhone = new List<string>();
                        string businessPhone = mapiContactobj.Properties[973668383].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(businessPhone))
                        {

                            mobilePhone.Add(businessPhone);
                            if (mapiContactobj.Properties.ContainsKey(976158751))
                            {
                                businessPhone = mapiContactobj.Properties[976158751].GetValue()?.ToString();

                                mobilePhone.Add(businessPhone);
                            }
                            cContactProperty.homePhones = mobilePhone;
                        }
                    }

                    if (mapiContactobj.Properties.ContainsKey(974192671))
                    {
                        string secondName = mapiContactobj.Properties[974192671].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(secondName))
                        {
                            cContactProperty.surname = secondName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(978386975))
                    {
                        string homePage = mapiContactobj.Properties[978386975].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(homePage))
                        {
                            cContactProperty.businessHomePage = homePage;
                        }
                    }

                    if (mapiContactobj.Properties.ContainsKey(974520351))
                    {
                        string companyName = mapiContactobj.Properties[974520351].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(companyName))
                        {
                            cContactProperty.companyName = companyName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(977600543))
                    {
                        string Title = mapiContactobj.Properties[977600543].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(Title))
                        {
                            cContactProperty.title = Title;
                        }
                    }

                    if (mapiContactobj.Properties.ContainsKey(976224287))
                    {
                        string AssistantName = mapiContactobj.Properties[976224287].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(AssistantName))
                        {
                            cContactProperty.assistantName = AssistantName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(974913567))
                    {
                        string MobilePhone = mapiContactobj.Properties[974913567].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(MobilePhone))
                        {
                            cContactProperty.mobilePhone = MobilePhone;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(974716959))
                    {

                        string OfficeLocation = mapiContactobj.Properties[974716959].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(OfficeLocation))
                        {
                            cContactProperty.officeLocation = OfficeLocation;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(974651423))
                    {
                        string Department = mapiContactobj.Properties[974651423].GetValue()?.ToString();

                        if (!string.IsNullOrEmpty(Department))
                        {
                            cContactProperty.department = Department;
                        }
                    }

                    if (mapiContactobj.Properties.ContainsKey(977666079))
                    {
                        string Profession = mapiContactobj.Properties[977666079].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(Profession))
                        {
                            cContactProperty.profession = Profession;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(978190367))
                    {
                        string ManagerName = mapiContactobj.Properties[978190367].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(ManagerName))
                        {
                            cContactProperty.manager = ManagerName;
                        }
                    }

                    if (mapiContactobj.Properties.ContainsKey(977403968))
                    {
                        string BirthDate = string.Empty;
                        var date = (DateTime)mapiContactobj.Properties[977403968].GetValue();
                        var isUtc = true;
                        // The format's "Z" is copied as a literal, so the stored clock time is
                        // written unchanged, e.g. 1990-05-17 00:00 becomes "1990-05-17T00:00:00Z",
                        // whatever the DateTime's kind.
                        BirthDate = date.ToString("yyyy-MM-ddTHH:mm:ssZ");

                        cContactProperty.birthday = BirthDate;
                    }
                    if (mapiContactobj.Properties.ContainsKey(977338432))
                    {
                        var date = (DateTime)mapiContactobj.Properties[977338432].GetValue();
                        var isUtc = true;
                        var str = date.ToString("yyyy-MM-dd");
                    }
                    if (mapiContactobj.Properties.ContainsKey(977535007))
                    {
                        string MiddleName = mapiContactobj.Properties[977535007].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(MiddleName))
                        {
                            cContactProperty.middleName = MiddleName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(978255903))
                    {
                        string Nickname = mapiContactobj.Properties[978255903].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(Nickname))
                        {
                            cContactProperty.nickName = Nickname;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(977797151))
                    {
                        string SpouseName = mapiContactobj.Properties[977797151].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(SpouseName))
                        {
                            cContactProperty.spouseName = SpouseName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(974585887))
                    {
                        string Profession = mapiContactobj.Properties[974585887].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(Profession))
                        {
                            cContactProperty.jobTitle = Profession;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(2148401183))
                    {
                        string YomiGivenName = mapiContactobj.Properties[2148401183].GetValue()?.ToString();

                        if (!string.IsNullOrEmpty(YomiGivenName))
                        {
                            cContactProperty.yomiGivenName = YomiGivenName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(2148335647))
                    {
                        string YomiSurname = mapiContactobj.Properties[2148335647].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(YomiSurname))
                        {
                            cContactProperty.yomiSurname = YomiSurname;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(2148270111))
                    {
                        string YomiCompanyName = mapiContactobj.Properties[2148270111].GetValue()?.ToString();

                        string Data = YomiCompanyName;
                    }

                    // imAddresses is reset before the lookup; a present tag with a non-null value
                    // gives a one-element list.
                    cContactProperty.imAddresses = new List<string>();
                    if (mapiContactobj.Properties.ContainsKey(2149122079))
                    {
                        List<string> imAddresses = new List<string>();
                        var imAddress = mapiContactobj.Properties[2149122079].GetValue();

                        if (imAddress != null)
                        {
                            imAddresses.Add(imAddress.ToString());
                            cContactProperty.imAddresses = imAddresses;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(1709310210))
                    {

                        var abc = mapiContactobj.Properties[1709310210].GetValue();

                    }

                    if (mapiContactobj.Properties.ContainsKey(2147876895))
                    {
                        string FileAs = mapiContactobj.Properties[2147876895].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(FileAs))
                        {
                            cContactProperty.fileAs = FileAs;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(805765184))
                    {

                        // The creation time is formatted like the birthday, with a literal "Z" and
                        // no time-zone conversion.
                        var dt = (DateTime)mapiContactobj.Properties[805765184].GetValue();
                        var local = true;
                        var date = dt.ToString("yyyy-MM-ddTHH:mm:ssZ");
                        string CreationDate = date;
                        cContactProperty.createdDateTime = CreationDate;

                    }
                    if (mapiContactobj.Properties.ContainsKey(805830720))
                    {
                        var dt = (DateTime)mapiContactobj.Properties[805830720].GetValue();
                        var date = dt.ToString("yyyy-MM-ddTHH:mm:ssZ");
                        string LastModifiedDate = date;
                    }

                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
                CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Getting Contact Property {0}: {1}", Message,System.DateTime.Now));
            }
        }

        /// <summary>
        /// Overwrites the name fields from NameInfo, writing null wherever the source value is
        /// null. title takes DisplayNamePrefix. Exceptions are swallowed without logging, leaving
        /// any fields already set.
        /// </summary>
        private void SetNamedPersonalInfo(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                if (mapiContactobj.NameInfo != null)
                {
                    cContactProperty.displayName = mapiContactobj.NameInfo.DisplayName?.ToString();
                    cContactProperty.title = mapiContactobj.NameInfo.DisplayNamePrefix?.ToString();
                    cContactProperty.givenName = mapiContactobj.NameInfo.GivenName?.ToString();
                    cContactProperty.fileAs = mapiContactobj.NameInfo.FileUnder?.ToString();
                    cContactProperty.surname = mapiContactobj.NameInfo.Surname?.ToString();
                    cContactProperty.generation = mapiContactobj.NameInfo.Generation?.ToString();
                    cContactProperty.nickName = mapiContactobj.NameInfo.Nickname?.ToString();
                    cContactProperty.middleName = mapiContactobj.NameInfo.MiddleName?.ToString();

                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }
        }

        /// <summary>
        /// Sends standard numbers into homePhones, businessPhones and mobilePhone, and every other
        /// non-empty number as a single-value extended property with the fixed id string shown
        /// beside it. Empty strings are skipped.
        /// </summary>
        private void setPhoneNumbers(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                if (mapiContactobj.Telephones != null)
                {
                    List<SingleExtendedProperty> telePhoneList = new List<SingleExtendedProperty>();

                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.CallbackTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A02",
                            value = mapiContactobj.Telephones.CallbackTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }

                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.PrimaryTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A1A",
                            value = mapiContactobj.Telephones.PrimaryTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.OtherTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A1F",
                            value = mapiContactobj.Telephones.OtherTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }

                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.TtyTddPhoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A4B",
                            value = mapiContactobj.Telephones.TtyTddPhoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.RadioTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A1D",
                            value = mapiContactobj.Telephones.RadioTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }

                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.CompanyMainTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A57",
                            value = mapiContactobj.Telephones.CompanyMainTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.TelexNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A2C",
                            value = mapiContactobj.Telephones.TelexNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }

                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.PagerTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A21",
                            value = mapiContactobj.Telephones.PagerTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.IsdnNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A2D",
                            value = mapiContactobj.Telephones.IsdnNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.CarTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A1E",
                            value = mapiContactobj.Telephones.CarTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.AssistantTelephoneNumber))
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A2E",
                            value = mapiContactobj.Telephones.AssistantTelephoneNumber,
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    // homePhones is rebuilt here in the order Home then Home2, so both set gives
                    // [Home, Home2] and neither gives an empty list.
                    cContactProperty.homePhones = new List<string>();
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.HomeTelephoneNumber))
                    {
                        cContactProperty.homePhones.Add(mapiContactobj.Telephones.HomeTelephoneNumber);

                    }
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.Home2TelephoneNumber))
                    {
                        cContactProperty.homePhones.Add(mapiContactobj.Telephones.Home2TelephoneNumber);
                    }

                    cContactProperty.businessPhones = new List<string>();
                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.BusinessTelephoneNumber))
                    {
                        cContactProperty.businessPhones.Add(mapiContactobj.Telephones.BusinessTelephoneNumber);
                    }

                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.Business2TelephoneNumber))
                    {
                        cContactProperty.businessPhones.Add(mapiContactobj.Telephones.Business2TelephoneNumber);

                    }

                    if (!string.IsNullOrEmpty(mapiContactobj.Telephones.MobileTelephoneNumber))
                    {

                        cContactProperty.mobilePhone = mapiContactobj.Telephones.MobileTelephoneNumber;
                    }
                    // Appends to an existing list, or installs telePhoneList itself as the
                    // contact's list; later helpers such as setfaxNumbers then append into that
                    // same list object.
                    if (telePhoneList.Count > 0)
                    {
                        if (cContactProperty.singleValueExtendedProperties != null)
                        {
                            foreach (var phone in telePhoneList)
                            {
                                cContactProperty.singleValueExtendedProperties.Add(phone);
                            }
                        }
                        else
                        {
                            cContactProperty.singleValueExtendedProperties = new List<SingleExtendedProperty>();
                            cContactProperty.singleValueExtendedProperties = telePhoneList;
                        }
                    }
                }


            }
            catch (Exception Ex)
            {
                string Message = Ex.Message;
            }

        }

        /// <summary>
        /// Rebuilds singleValueExtendedProperties from raw property tags, each present tag adding
        /// one entry with the id string written beside it. The list is reset to empty first and
        /// replaced only when at least one tag is present. Unlike setPhoneNumbers, values are not
        /// checked for emptiness, so a present tag with a null value still yields an entry.
        /// </summary>
        private void GetSingleExtendedProperty(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                List<SingleExtendedProperty> telePhoneList = new List<SingleExtendedProperty>();
                cContactProperty.singleValueExtendedProperties = new List<SingleExtendedProperty>();
                if (mapiContactobj.Properties != null)
                {
                    if (mapiContactobj.Properties.ContainsKey(973209631))
                    {


                        string CallBackPhone = mapiContactobj.Properties[973209631].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A02";
                        telephone.value = CallBackPhone;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(975372319))
                    {
                        string CompanyMainTelephoneNumber = mapiContactobj.Properties[975372319].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A23";
                        telephone.value = CompanyMainTelephoneNumber;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(976093215))
                    {
                        string AssistantPhone = mapiContactobj.Properties[976093215].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A2E";
                        telephone.value = AssistantPhone;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(975437855))
                    {
                        string CarPhone = mapiContactobj.Properties[975437855].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A24";
                        telephone.value = CarPhone;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(975044639))
                    {
                        string BusinessPhone = mapiContactobj.Properties[975044639].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A1E";
                        telephone.value = BusinessPhone;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(975503391))
                    {
                        string ISDNNumber = mapiContactobj.Properties[975503391].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A25";
                        telephone.value = ISDNNumber;
                        telePhoneList.Add(telephone);
                    }

                    if (mapiContactobj.Properties.ContainsKey(976027679))
                    {
                        string HomePhone = mapiContactobj.Properties[976027679].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A2D";
                        telephone.value = HomePhone;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(975241247))
                    {
                        string PagerTelephoneNumber = mapiContactobj.Properties[975241247].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A21";
                        telephone.value = PagerTelephoneNumber;
                        telePhoneList.Add(telephone);
                    }

                    if (mapiContactobj.Properties.ContainsKey(974782495))
                    {
                        string PrimaryPhone = mapiContactobj.Properties[974782495].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A1A";
                        telephone.value = PrimaryPhone;
                        telePhoneList.Add(telephone);
                    }

                    if (mapiContactobj.Properties.ContainsKey(974979103))
                    {
                        string RadioPhone = mapiContactobj.Properties[974979103].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A1D";
                        telephone.value = RadioPhone;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(975962143))
                    {
                        string TelexNumber = mapiContactobj.Properties[975962143].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A2C";
                        telephone.value = TelexNumber;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(977993759))
                    {
                        string TtyTddPhoneNumber = mapiContactobj.Properties[977993759].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A4B";
                        telephone.value = TtyTddPhoneNumber;
                        telePhoneList.Add(telephone);
                    }
                    if (mapiContactobj.Properties.ContainsKey(975110175))
                    {
                        string OtherPhone = mapiContactobj.Properties[975110175].GetValue()?.ToString();

                        SingleExtendedProperty telephone = new SingleExtendedProperty();
                        telephone.id = "string 0x3A1F";
                        telephone.value = OtherPhone;
                        telePhoneList.Add(telephone);
                    }
                }
                if (telePhoneList.Count > 0)
                {
                    cContactProperty.singleValueExtendedProperties = telePhoneList;
                }
            }
            catch (Exception Ex)
            {
                string Message = Ex.Message;
                CGraphLogger objCGraphLogger = CGraphLogger.GetInstance();
                objCGraphLogger.WriteMigrationLog(string.Format("Error Occur While Getting Contact Single Extended Property {0}: {1}", Message, System.DateTime.Now));

            }
        }

        /// <summary>
        /// personalNotes is copied from Body even when PersonalInfo is null. spouseName and
        /// businessHomePage are overwritten with null when the source is null. imAddresses is reset
        /// only when PersonalInfo exists, and then holds at most one address.
        /// </summary>
        private void setPersonalInfo(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {

                cContactProperty.personalNotes = mapiContactobj.Body?.ToString();
                if (mapiContactobj.PersonalInfo != null)
                {
                    cContactProperty.spouseName = mapiContactobj.PersonalInfo.SpouseName?.ToString();
                    cContactProperty.businessHomePage = mapiContactobj.PersonalInfo.BusinessHomePage?.ToString();
                    cContactProperty.imAddresses = new List<string>();
                    if (!string.IsNullOrEmpty(mapiContactobj.PersonalInfo.InstantMessagingAddress))
                    {
                        cContactProperty.imAddresses.Add(mapiContactobj.PersonalInfo.InstantMessagingAddress);
                    }
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }

        }

        /// <summary>
        /// Overwrites the professional fields from ProfessionalInfo, null values included; jobTitle
        /// takes the source's Title. Exceptions are swallowed without logging.
        /// </summary>
        private void setProfessionalInfo(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                if (mapiContactobj.ProfessionalInfo != null)
                {
                    cContactProperty.assistantName = mapiContactobj.ProfessionalInfo.Assistant?.ToString();
                    cContactProperty.companyName = mapiContactobj.ProfessionalInfo.CompanyName?.ToString();
                    cContactProperty.department = mapiContactobj.ProfessionalInfo.DepartmentName?.ToString();
                    cContactProperty.profession = mapiContactobj.ProfessionalInfo.Profession?.ToString();
                    cContactProperty.manager = mapiContactobj.ProfessionalInfo.ManagerName?.ToString();
                    cContactProperty.officeLocation = mapiContactobj.ProfessionalInfo.OfficeLocation?.ToString();
                    cContactProperty.jobTitle = mapiContactobj.ProfessionalInfo.Title?.ToString();

                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }

        }

        /// <summary>
        /// Birthday is formatted as stored, with a literal "Z". The string
        /// "0001-01-01T00:00:00Z" is treated as no birthday, so the field is left unset.
        /// </summary>
        private void setEvents(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                // Birthday is a DateTime value, so an unset birthday is DateTime.MinValue, which
                // formats to exactly the sentinel string compared below.
                if (mapiContactobj.Events != null)
                {
                    string formattedDate;
                    DateTime dateTime = mapiContactobj.Events.Birthday;
                    formattedDate = dateTime.ToString("yyyy-MM-ddTHH:mm:ssZ");

                    if (formattedDate != "0001-01-01T00:00:00Z")
                    {
                        cContactProperty.birthday = formattedDate;
                    }
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }
        }

        /// <summary>
        /// Adds home, business and primary fax, in that order, as extended properties. Each is
        /// included whenever its fax object exists, even if its number is null, and is appended to
        /// the list setPhoneNumbers may have begun or becomes that list itself.
        /// </summary>
        private void setfaxNumbers(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                List<SingleExtendedProperty> telePhoneList = new List<SingleExtendedProperty>();
                if (mapiContactobj.ElectronicAddresses != null)
                {
                    if (mapiContactobj.ElectronicAddresses.HomeFax != null)
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A25",
                            value = mapiContactobj.ElectronicAddresses.HomeFax.FaxNumber?.ToString(),
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (mapiContactobj.ElectronicAddresses.BusinessFax != null)
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A24",
                            value = mapiContactobj.ElectronicAddresses.BusinessFax.FaxNumber?.ToString(),
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                    if (mapiContactobj.ElectronicAddresses.PrimaryFax != null)
                    {
                        SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                        {
                            id = "string 0x3A23",
                            value = mapiContactobj.ElectronicAddresses.PrimaryFax.FaxNumber?.ToString(),
                        };
                        telePhoneList.Add(objSingleExtendedPropertyCCT);
                    }
                }
                if (telePhoneList.Count > 0)
                {
                    if (cContactProperty.singleValueExtendedProperties != null)
                    {
                        foreach (var phone in telePhoneList)
                        {
                            cContactProperty.singleValueExtendedProperties.Add(phone);
                        }
                    }
                    else
                    {
                        cContactProperty.singleValueExtendedProperties = new List<SingleExtendedProperty>();
                        cContactProperty.singleValueExtendedProperties = telePhoneList;
                    }
                }

            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }
        }

        /// <summary>
        /// Runs last in GetRequestBody. It sets createdDateTime from a raw tag, formatted with a
        /// literal "Z", and then the yomi name fields. The given name and surname are copied only
        /// when non-empty, while yomiCompanyName is copied even when null. A non-DateTime value in
        /// the first tag throws from the cast, and the catch then skips all three yomi fields.
        /// </summary>
        private void setRemainingProperty(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {

                if (mapiContactobj.Properties != null)
                {
                    if (mapiContactobj.Properties.ContainsKey(805765184))
                    {
                        var dt = (DateTime)mapiContactobj.Properties[805765184].GetValue();
                        var local = true;
                        var date = dt.ToString("yyyy-MM-ddTHH:mm:ssZ");
                        string CreationDate = date;
                        cContactProperty.createdDateTime = CreationDate;
                    }
                    if (mapiContactobj.Properties.ContainsKey(2148401183))
                    {
                        string displayName = mapiContactobj.Properties[2148401183].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            cContactProperty.yomiGivenName = displayName;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(2148335647))
                    {
                        string generation = mapiContactobj.Properties[2148335647].GetValue()?.ToString();
                        if (!string.IsNullOrEmpty(generation))
                        {
                            cContactProperty.yomiSurname = generation;
                        }
                    }
                    if (mapiContactobj.Properties.ContainsKey(2148270111))
                    {
                        var YomiCompanyName = mapiContactobj.Properties[2148270111].GetValue()?.ToString();
                        string GivenName = YomiCompanyName;
                        cContactProperty.yomiCompanyName = GivenName;
                    }
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }
        }

        /// <summary>
        /// Adds the free/busy location as one named extended property, appended to the contact's
        /// list or becoming it. GetRequestBody does not call it. PersonalInfo is read without a
        /// null check, so a null PersonalInfo ends in the catch with nothing added.
        /// </summary>
        public void setFreeBusyLocation(MapiContact mapiContactobj, CContactProperty cContactProperty)
        {
            try
            {
                List<SingleExtendedProperty> telePhoneList = new List<SingleExtendedProperty>();
                if (!string.IsNullOrEmpty(mapiContactobj.PersonalInfo.FreeBusyLocation))
                {
                    SingleExtendedProperty objSingleExtendedPropertyCCT = new SingleExtendedProperty
                    {
                        id = "String {00020329-0000-0000-c000-000000000046} Name FreeBusyLocation",
                        value = mapiContactobj.PersonalInfo.FreeBusyLocation,
                    };
                    telePhoneList.Add(objSingleExtendedPropertyCCT);
                }
                if (telePhoneList.Count > 0)
                {
                    if (cContactProperty.singleValueExtendedProperties != null)
                    {
                        foreach (var phone in telePhoneList)
                        {
                            cContactProperty.singleValueExtendedProperties.Add(phone);
                        }
                    }
                    else
                    {
                        cContactProperty.singleValueExtendedProperties = new List<SingleExtendedProperty>();
                        cContactProperty.singleValueExtendedProperties = telePhoneList;
                    }
                }

            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }
        }
    }
}
