/*
 * Migrates calendar items from Aspose MapiCalendar objects into Microsoft Graph calendars over
 * REST. GetCalenderFolderId joins a folder path into one calendar name, looks it up among the
 * calendars that GetCalendar pages through, and calls CreateCalendar when no calendar matches.
 * CreateAppointment has GetRequestBody build the event JSON: its Get* helpers each fill part of
 * one shared CEventProperty, and GetAttachments fills an attachment list. CreateAppointment then
 * posts the event with retries and hands the new event id and that list to AttachFiles. Most
 * failures are caught, logged through CGraphLogger and reported through ref strings or a false
 * result rather than thrown.
 */
using Aspose.Email.Mapi;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GraphHandler;
using System.Globalization;
using GraphTokenGenrator;

namespace GraphHandler
{
    /// <summary>
    /// Holds no fields, so every method works only on its arguments and Graph; the only shared
    /// state is the CEventProperty and attachment list that pass between GetRequestBody and its
    /// helpers.
    /// </summary>
    public class CCalendar
    {

        /// <summary>
        /// Returns the id of the calendar for a folder path, creating it under the user's calendars
        /// if none matches, or an empty string if lookup and creation both fail.
        /// strDestinationFolderName is written only when an id is found, and strErrorMessage
        /// receives whatever GetCalendar or CreateCalendar report.
        /// </summary>
        public string GetCalenderFolderId(List<string> folderNameList, string AcessToken, string UserEmail,ref string  strDestinationFolderName,ref string  strErrorMessage)
        {
            string strfolderCalendarId = string.Empty;
            try
            {
                string FolderName = string.Empty;
                // Builds the calendar name from the path: the first entry is used bare and each
                // later entry is wrapped in parentheses. For example, {"Calendar", "Team", "2019"}
                // becomes "Calendar (Team) (2019)". An empty list leaves the name empty, and a
                // null list throws into the catch, so the method returns an empty id.
                for (int i = 0; i < folderNameList.Count; i++)
                {
                    if (i == 0)
                    {
                        FolderName = folderNameList[i];
                    }
                    else
                    {
                        FolderName = FolderName + " (" + folderNameList[i] + ")";
                    }
                }

                bool bCreated = false;
                List<CCalendarProperty> calendarlist = new List<CCalendarProperty>();
                calendarlist = GetCalendar(UserEmail, AcessToken, ref strErrorMessage);
                // The match ignores case and surrounding spaces on both sides, so an existing "
                // calendar (team)" is reused for "Calendar (Team)". When several calendars match,
                // the first one in Graph's returned order wins.
                CCalendarProperty cal = calendarlist.Where(x => x.name.ToLower().Trim() == FolderName.ToLower().Trim()).FirstOrDefault();

                if (cal != null)
                {
                  strfolderCalendarId = cal.id;
                }
                else
                {
                  
                    // Type "User" makes CreateCalendar post to the calendars collection. On
                    // success it writes the new id into strfolderCalendarId through the ref
                    // argument; on failure the id stays empty.
                    CreateCalendar(UserEmail, AcessToken, FolderName.ToString(), ref bCreated, ref strfolderCalendarId, "User", ref strErrorMessage);

                }
                // The destination name is set only when an id exists, so a caller that finds it
                // unchanged can tell the lookup and creation both failed.
                if (!string.IsNullOrEmpty(strfolderCalendarId))
                {
                    strDestinationFolderName = FolderName;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with message, stack trace and time, and the method still
                // returns the id found so far, usually empty.
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Calendar Id:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
            return strfolderCalendarId;
        }


        /// <summary>
        /// Reads every calendar of the user by following Graph's paging links and maps each JSON
        /// entry into a CCalendarProperty. Pages already read stay in the list even when a later
        /// request fails or throws, so a partial list can come back; only a non-success response
        /// writes strErrorMessage.
        /// </summary>
        public List<CCalendarProperty> GetCalendar(string UserId, string AcessToken,ref string strErrorMessage)
        {
            List<CCalendarProperty> Calendarlist = new List<CCalendarProperty>();

            try
            {
                string URIKW = "";
                // $top=999 asks for large pages so fewer round trips are needed; any remainder is
                // fetched through @odata.nextLink below.
                URIKW = COffice365Settings.Graph + "/v1.0/users/" + UserId + "/calendars?$top=999";
                string nextlink = string.Empty;
                do
                {
                    // A new RestClient is built for each page because the URL changes to the next
                    // link on every pass.
                    var Claclient = new RestClient(URIKW);
                    var Calrequest = new RestRequest();
                    Calrequest.Method = Method.GET;
                    Calrequest.AddHeader("Authorization", "Bearer " + AcessToken);
                    IRestResponse CalresponseDocument = Claclient.Execute(Calrequest);
                    if (CalresponseDocument.IsSuccessful)
                    {
                        JObject resultsCalendarResult = JObject.Parse(CalresponseDocument.Content);
                        // Each field is cast straight from the JSON entry; the owner and
                        // allowedOnlineMeetingProviders reads index into nested objects. A cast or
                        // index that fails throws, which ends paging through the outer catch and
                        // returns the pages mapped before that point.
                        List<CCalendarProperty> CalendarDisplayresults = resultsCalendarResult["value"].Select(userDetail => new CCalendarProperty
                        {
                            id = (string)userDetail["id"],
                            name = (string)userDetail["name"],
                            color = (string)userDetail["color"],
                            hexColor = (string)userDetail["hexColor"],
                            isDefaultCalendar = (bool)userDetail["isDefaultCalendar"],
                            changeKey = (string)userDetail["changeKey"],
                            canShare = (bool)userDetail["canShare"],
                            canViewPrivateItems = (bool)userDetail["canViewPrivateItems"],
                            canEdit = (bool)userDetail["canEdit"],
                            isTallyingResponses = (bool)userDetail["isTallyingResponses"],
                            isRemovable = (bool)userDetail["isRemovable"],
                            defaultOnlineMeetingProvider = (string)userDetail["defaultOnlineMeetingProvider"],
                            owner = new OwnerProperty { name = (string)userDetail["owner"]["name"], address = (string)userDetail["owner"]["address"] },
                            allowedOnlineMeetingProviders = userDetail["allowedOnlineMeetingProviders"].Value<JArray>().ToObject<List<string>>()
                        }).ToList();
                        CalendarDisplayresults.ForEach(CalDetail => Calendarlist.Add(CalDetail));
                        // The loop continues only while a next link is present; its value is a
                        // full URL, so it replaces URIKW whole rather than being appended to the
                        // base.
                        if (resultsCalendarResult.ContainsKey("@odata.nextLink"))
                        {
                            nextlink = resultsCalendarResult["@odata.nextLink"].ToString();
                            URIKW = nextlink;
                        }
                        else
                        {
                            nextlink = string.Empty;
                            URIKW = "";
                        }
                    }
                    else
                    {
                        // The raw response body becomes the error text, and clearing nextlink ends
                        // the loop after this one failed page.
                        strErrorMessage= CalresponseDocument.Content;
                        nextlink = string.Empty;
                        URIKW = "";
                    }
                }
                while (!string.IsNullOrEmpty(nextlink));
            }
            catch (Exception ex)
            {
                // The catch logs and falls through, so callers get whatever calendars were
                // collected before the exception.
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Calendars List:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }

            return Calendarlist;
        }


        /// <summary>
        /// Pages through the user's calendar groups the same way GetCalendar pages through
        /// calendars, but keeps only id, name and changeKey of each entry. A failed response simply
        /// stops paging, and an exception is caught without being reported, so the caller sees only
        /// a shorter or empty list.
        /// </summary>
        public List<CCalendarProperty> GetGroupCalendar(string UserId, string AcessToken)
        {
            List<CCalendarProperty> Calendarlist = new List<CCalendarProperty>();

            try
            {
                string URIKW = "";
                // Same paging scheme as GetCalendar: large first page, then @odata.nextLink until
                // it is absent.
                URIKW = COffice365Settings.Graph + "/v1.0/users/" + UserId + "/calendarGroups?$top=999";
                string nextlink = string.Empty;
                do
                {
                    var Claclient = new RestClient(URIKW);
                    var Calrequest = new RestRequest();
                    Calrequest.Method = Method.GET;
                    Calrequest.AddHeader("Authorization", "Bearer " + AcessToken);
                    IRestResponse CalresponseDocument = Claclient.Execute(Calrequest);
                    if (CalresponseDocument.IsSuccessful)
                    {
                        JObject resultsCalendarResult = JObject.Parse(CalresponseDocument.Content);
                        List<CCalendarProperty> CalendarDisplayresults = resultsCalendarResult["value"].Select(userDetail => new CCalendarProperty
                        {
                            id = (string)userDetail["id"],
                            name = (string)userDetail["name"],
                            changeKey = (string)userDetail["changeKey"],

                        }).ToList();
                        CalendarDisplayresults.ForEach(CalDetail => Calendarlist.Add(CalDetail));
                        if (resultsCalendarResult.ContainsKey("@odata.nextLink"))
                        {
                            nextlink = resultsCalendarResult["@odata.nextLink"].ToString();
                            URIKW = nextlink;
                        }
                        else
                        {
                            nextlink = string.Empty;
                            URIKW = "";
                        }
                    }
                    else
                    {
                        // A non-success status ends paging with no error text passed back, since
                        // this method takes no error argument.
                        nextlink = string.Empty;
                        URIKW = "";
                    }
                }
                while (!string.IsNullOrEmpty(nextlink));
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
            }

            return Calendarlist;
        }

       

        /// <summary>
        /// Posts a new calendar, or a calendar group when Type is anything other than "User", with
        /// the given name as the only field. On success the new id goes to CalendarId and bCreated
        /// becomes true; on an error response the Graph error code, message and HTTP status are
        /// joined into strErrorMessage and logged.
        /// </summary>
        public void CreateCalendar(string userEmail, string AccessToken, string CalendarName, ref bool bCreated, ref string CalendarId,string Type, ref string strErrorMessage)
        {
            CGraphLogger objlog = CGraphLogger.GetInstance();
            try
            {
                string baseUrl = "";
                // The comparison is exact and case-sensitive, so "user" or null selects the
                // calendarGroups endpoint.
                if (Type == "User")
                    baseUrl = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/calendars";
                else
                    baseUrl = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/calendarGroups";
                // An anonymous object serializes to {"name": "..."}, which is the whole request
                // body.
                string jsoncalendar = JsonConvert.SerializeObject(new { name = CalendarName });

                var client = new RestClient(baseUrl);
                var request = new RestRequest(Method.POST);
                request.AddHeader("Authorization", "Bearer " + AccessToken);
                request.AddParameter("Content-Type", "application/json");
                request.AddParameter("application/json", jsoncalendar, ParameterType.RequestBody);

                IRestResponse iCreateCalresponse = client.Execute(request);
                if (iCreateCalresponse.IsSuccessful)
                {
                    string strmessage = iCreateCalresponse.Content;
                    JObject results = JObject.Parse(strmessage);
                    // The id is read from the created resource returned by Graph; a success body
                    // without an id throws into the catch, leaving bCreated false.
                    CalendarId = results["id"].ToString();
                    bCreated = true;
                }
                else
                {
                    string strmessage = iCreateCalresponse.Content;
                    // The failure body is parsed as Graph's JSON error object. A body that is not
                    // JSON, or lacks error.code or error.message, throws into the catch, which
                    // logs the exception but leaves strErrorMessage unchanged.
                    JObject jresults = JObject.Parse(strmessage);
                  
                    string statuscode= iCreateCalresponse.StatusCode.ToString();
                    string statusdesc = iCreateCalresponse.StatusDescription.ToString();
                    string errorcode = jresults["error"]["code"].ToString();
                    string errormessage = jresults["error"]["message"].ToString();
                    // The four parts are joined with CRLF, giving text like "ErrorCode:
                    // X\r\nErrorMessage: Y\r\nStatusCode: Z\r\nStatusDescription: W".
                    strErrorMessage = "ErrorCode: " + errorcode + "\r\nErrorMessage: " + errormessage + "\r\nStatusCode: " + statuscode + "\r\nStatusDescription: " + statusdesc;
                    objlog.WriteMigrationLog(String.Format("Error Occur While Creating Calendar:  {0} {1}", strErrorMessage, DateTime.Now));
                }
            }
            catch (Exception Ex)
            {
                string strError = Ex.Message;
                objlog.WriteMigrationLog(String.Format("Error Occur While Creating Calendar:  {0} {1}  {2}", strError, Ex.StackTrace, DateTime.Now));
            }
        }




        /// <summary>
        /// Converts one MapiCalendar into a Graph event in the given calendar and returns true once
        /// the event post succeeds. Attachments are uploaded after that, and their failures only
        /// add text to Error without changing the result. A request body that comes back empty
        /// returns false without any request.
        /// </summary>
        public bool CreateAppointment(string userEmail, string accessToken, string calendarfolderId, Aspose.Email.Mapi.MapiCalendar calendarMessage, int UploadingTime, ref string Error)
        {
            bool status = false;
            CGraphLogger objlog = CGraphLogger.GetInstance();
            try
            {
                string requestbody = string.Empty;
                // Filled by GetRequestBody through GetAttachments, this list is kept apart from
                // the event JSON because attachments go up in separate calls once the event id is
                // known.
                List<Attachments> attchmentList = new List<Attachments>();
                GetRequestBody(calendarMessage, ref requestbody,attchmentList, ref Error);
                int i = 0;
                bool bRetry = false;
                // GetRequestBody leaves requestbody empty when it fails before serializing, so
                // nothing is posted for an item that could not be converted.
                if (requestbody != string.Empty)
                {
                    do
                    {
                        // The URL and request are rebuilt on every attempt; the body string stays
                        // the same, so a retry re-sends identical JSON.
                        string baseurl = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/calendars/" + calendarfolderId + "/events";
                        var client = new RestClient(baseurl);
                        var request = new RestRequest(Method.POST);
                        request.AddHeader("Authorization", "Bearer " + accessToken);
                        request.AddParameter("Content-Type", "application/json");
                        request.AddParameter("application/json", requestbody, ParameterType.RequestBody);



                        IRestResponse iCreateCalresponse = client.Execute(request);
                        if (iCreateCalresponse.IsSuccessful)
                        {
                            status = true;
                            bRetry = false;
                            // Error is cleared on success so earlier retry messages do not linger;
                            // AttachFiles then appends to this empty string, so any text left
                            // afterwards comes from attachment uploads only.
                            Error = string.Empty;
                            if (attchmentList.Count > 0)
                            {
                                string calmessagestring = iCreateCalresponse.Content;
                                JObject results = JObject.Parse(calmessagestring);
                                // The created event's id from the response body is what
                                // AttachFiles posts under, so attachments cannot be sent before
                                // this point.
                                string strCalendarmessageId = results["id"].ToString();
                                AttachFiles(userEmail, accessToken, calendarfolderId, strCalendarmessageId, attchmentList, UploadingTime, ref Error);
                            }
                        }
                        else
                        {
                            status = false;
                           
                            // The failure body is read as a JSON error object. An empty or
                            // non-JSON body gives the HTTP status as the code, and is retried too.
                            JObject jresults = CEmail.ErrorBody(iCreateCalresponse);
                            string statuscode = iCreateCalresponse.StatusCode.ToString();
                            string statusdesc = iCreateCalresponse.StatusDescription.ToString();
                            string errorcode = jresults["error"]["code"].ToString();
                            string errormessage = jresults["error"]["message"].ToString();
                            Error = "ErrorCode: " + errorcode + "\r\nErrorMessage: " + errormessage + "\r\nStatusCode: " + statuscode + "\r\nStatusDescription: " + statusdesc;
                      
                            objlog.WriteMigrationLog(String.Format("Error Occur While Creating Calendar Appointment:  {0}   {1}", Error, DateTime.Now));
                            // Retry count trace: i starts at 0 and is raised after each failure,
                            // and retrying stops once a failure happens with i already at 5. That
                            // allows six posts in all, each failure followed by a ten-second
                            // pause, including the last one.
                            bRetry = true;
                            if (i >= 5)
                            {
                                bRetry = false;
                            }
                            Thread.Sleep(10000);
                            objlog.WriteMigrationLog(String.Format("Error Occur While Creating Contact Retrying " + i.ToString() + ": {0}", DateTime.Now));
                            i++;
                           
                        }
                    }
                    while (bRetry);

                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // An exception here leaves status as it was last set, so a throw after a
                // successful post still returns true.
                string strError = ex.Message;
                objlog.WriteMigrationLog(String.Format("Error Occur While Creating Calendar Appointment:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }

            return status;
        }

        /// <summary>
        /// Posts each collected attachment to the event's attachments collection, one request per
        /// attachment. A failed attachment appends a CRLF-prefixed line to Error and the loop goes
        /// on with the next one; the joined text is logged once at the end.
        /// </summary>
        private void AttachFiles(string userEmail, string accessToken, string calendarfolderId, string appointmentId, List<Attachments> attachmentsList, int uploadingTime, ref string Error)
        {
            CGraphLogger objlog = CGraphLogger.GetInstance();
            try
            {
                foreach (Attachments attachment in attachmentsList)
                {
                    // The per-attachment try keeps one bad upload from stopping the rest; its
                    // exception is logged here and does not reach Error.
                    try
                    {
                        string sError = string.Empty;
                        // The whole Attachments object becomes the JSON body, so its field names
                        // decide what Graph receives.
                        string jsonbody = JsonConvert.SerializeObject(attachment);
                        string baseUrl = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/calendars/" + calendarfolderId + "/events/" + appointmentId + "/attachments";
                        var client = new RestClient(baseUrl);
                        var request = new RestRequest(Method.POST);
                        request.AddHeader("Authorization", "Bearer " + accessToken);
                        request.AddParameter("Content-Type", "application/json");
                        // uploadingTime is in minutes and RestSharp's Timeout is in milliseconds:
                        // 5 gives 5 * 60 * 1000 = 300000 ms. A value of 0 yields a timeout of 0.
                        request.Timeout = uploadingTime * 60 * 1000;
                        request.AddParameter("application/json", jsonbody, ParameterType.RequestBody);



                        IRestResponse iCreateCalresponse = client.Execute(request);
                        if (iCreateCalresponse.IsSuccessful)
                        {

                        }
                        else
                        {
                            // A non-empty failure body is read as Graph's JSON error; a body that
                            // does not parse throws into the per-attachment catch. An empty body,
                            // such as after a timeout, adds a fixed message instead.
                            if (!string.IsNullOrEmpty(iCreateCalresponse.Content))
                            {
                                string strmessage = iCreateCalresponse.Content;
                                JObject jresults = JObject.Parse(strmessage);
                                string errorcode = jresults["error"]["code"].ToString();
                                string errormessage = jresults["error"]["message"].ToString();
                                sError = "ErrorCode: " + errorcode + "\r\nErrorMessage: " + errormessage;
                                Error = Error + "\r\n" + sError;
                            }
                            else
                            {
                                Error = Error + "\r\n Unknown Error Occured While Attaching file with Appintmnets.";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string strError = ex.Message;
                        objlog.WriteMigrationLog(String.Format("Error Occur While Attaching file with  Appointment:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
                    }


                }
                // Logs once with all collected messages rather than once per attachment, and only
                // when at least one upload left text in Error.
                if (!string.IsNullOrEmpty(Error))
                {
                    objlog.WriteMigrationLog(String.Format("Error Occur While Attaching file with Appointment: {0} {1}", Error, DateTime.Now));
                }

            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                objlog.WriteMigrationLog(String.Format("Error Occur While Attaching file with Appointment:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Builds the Graph event JSON for one item and fills attachmentsList for the caller. Each
        /// helper catches and logs its own errors, so a failing helper leaves only its own fields
        /// unset while the others still run. The object is serialized, then some keys are dropped
        /// from a parsed copy before the final text is written back.
        /// </summary>
        private void GetRequestBody(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, ref string requestBody, List<Attachments> attachmentsList, ref string strerrorMessage)
        {
            CGraphLogger objlog = CGraphLogger.GetInstance();
            try
            {
                CEventProperty calEventProperty1 = new CEventProperty();

                // Every event is sent with isDraft set to true.
                calEventProperty1.isDraft = true;
                calEventProperty1.subject = mapiCalendarobjtobj.Subject;
                calEventProperty1.isReminderOn = mapiCalendarobjtobj.ReminderSet;
                calEventProperty1.allowNewTimeProposals = mapiCalendarobjtobj.AppointmentCounterProposal;




                // The helpers all write into the same calEventProperty1. GetAllTime runs first and
                // sets the start, end and time stamp fields, which the removal checks below depend
                // on.
                GetAllTime(mapiCalendarobjtobj, calEventProperty1);
                GetProperty(mapiCalendarobjtobj, calEventProperty1);
                GetOrganizar(mapiCalendarobjtobj, calEventProperty1);
                GetAttendees(mapiCalendarobjtobj, calEventProperty1);
                GetLocations(mapiCalendarobjtobj, calEventProperty1);
                GetShowStatus(mapiCalendarobjtobj, calEventProperty1);
                GetImportance(mapiCalendarobjtobj, calEventProperty1);
                GetRecurrence(mapiCalendarobjtobj, calEventProperty1);
                GetCalendarBody(mapiCalendarobjtobj, calEventProperty1);
                GetResposneStatus(mapiCalendarobjtobj, calEventProperty1);
                GetSingleExtendedProperty(mapiCalendarobjtobj, calEventProperty1);
                // GetAttachments takes the list rather than the event object, so attachment data
                // never goes into the event JSON itself.
                GetAttachments(attachmentsList, mapiCalendarobjtobj);
                GetCategories(mapiCalendarobjtobj, calEventProperty1);

                requestBody = JsonConvert.SerializeObject(calEventProperty1);
                JObject jResult = JObject.Parse(requestBody);
                // When either time stamp is missing, both keys are removed from the parsed copy so
                // that null values are not posted.
                if (calEventProperty1.lastModifiedDateTime == null || calEventProperty1.createdDateTime == null)
                {
                    jResult.Remove("lastModifiedDateTime");
                    jResult.Remove("createdDateTime");

                }
                // GetSingleExtendedProperty assigns a list even when nothing matches, so an empty
                // list means no extended properties. The key is then dropped and the body is
                // rebuilt from the trimmed JSON.
                if (calEventProperty1.singleValueExtendedProperties.Count<=0)
                {
                    jResult.Remove("singleValueExtendedProperties");
                    requestBody = JsonConvert.SerializeObject(jResult);

                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                objlog.WriteMigrationLog(String.Format("Error Occur While Creating Appointment RequestBody:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }

        }

        /// <summary>
        /// Copies the item's categories. A null array becomes an empty one, so the event JSON
        /// carries [] rather than null.
        /// </summary>
        private void GetCategories(MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                if (mapiCalendarobjtobj.Categories != null)
                {

                    eventPropertyobj.categories = new string[mapiCalendarobjtobj.Categories.Length];
                    eventPropertyobj.categories = mapiCalendarobjtobj.Categories;
                }
                else
                    eventPropertyobj.categories = new string[0];
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Categories:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Fills the created and modified time stamps, the original time zone names, and the start,
        /// end and all-day fields. Each property key is checked before it is read, so items lacking
        /// it keep those fields null, which GetRequestBody relies on to drop them.
        /// </summary>
        private void GetAllTime(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                if (mapiCalendarobjtobj.Properties.ContainsKey(805830720))
                {
                    // The property value is cast to DateTime and formatted as it is. The Z in the
                    // pattern is literal text, so for example 2020-05-01 14:30:00 becomes
                    // "2020-05-01T14:30:00Z" with no conversion.
                    DateTime dtMessageLstmod = (DateTime)mapiCalendarobjtobj.Properties[805830720].GetValue();
                    string strlastmodifiedDate = dtMessageLstmod.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    eventPropertyobj.lastModifiedDateTime = strlastmodifiedDate;
                }
                if (mapiCalendarobjtobj.Properties.ContainsKey(805765184))
                {
                    DateTime dtMessageCreateTime = (DateTime)mapiCalendarobjtobj.Properties[805765184].GetValue();

                    string strcreationDate = dtMessageCreateTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    eventPropertyobj.createdDateTime = strcreationDate;
                }
                DateTime dtStartTime = mapiCalendarobjtobj.StartDate;
                // Time zone names are copied only when both the zone object and its KeyName exist;
                // otherwise the original zone fields stay unset.
                if (mapiCalendarobjtobj.StartDateTimeZone != null)
                {
                    if (mapiCalendarobjtobj.StartDateTimeZone.KeyName != null)
                    {
                        string strstartTimezone = "";
                        strstartTimezone = mapiCalendarobjtobj.StartDateTimeZone.KeyName;
                        eventPropertyobj.originalStartTimeZone = strstartTimezone;
                    }
                }
                if (mapiCalendarobjtobj.EndDateTimeZone != null)
                {
                    if (mapiCalendarobjtobj.EndDateTimeZone.KeyName != null)
                    {
                        string strendTimezone = "";
                        strendTimezone = mapiCalendarobjtobj.EndDateTimeZone.KeyName;
                        eventPropertyobj.originalEndTimeZone = strendTimezone;
                    }
                }

                if (!mapiCalendarobjtobj.IsAllDay)
                {
                    DTime start = new DTime();
                    DTime end = new DTime();
                    // Timed items send local-clock values with the local time zone id as the time
                    // zone label.
                    start.dateTime = mapiCalendarobjtobj.StartDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss");
                    start.timeZone = TimeZoneInfo.Local.Id;
                    dtStartTime = mapiCalendarobjtobj.EndDate.ToLocalTime();
                    // dtStartTime is reused here to hold the end time; the start value has already
                    // been written above.
                    end.dateTime = dtStartTime.ToString("yyyy-MM-ddTHH:mm:ss");
                    end.timeZone = TimeZoneInfo.Local.Id;
                    eventPropertyobj.start = start;
                    eventPropertyobj.end = end;
                }
                else
                {
                    DTime start = new DTime();
                    DTime end = new DTime();
                    // All-day items keep only the local date and force midnight, so a start on
                    // 2020-05-01 at any hour becomes "2020-05-01T00:00:00". The end is cut to
                    // midnight the same way.
                    start.dateTime = dtStartTime.ToLocalTime().ToString("yyyy-MM-ddT00:00:00");
                    start.timeZone = TimeZoneInfo.Local.Id;
                    dtStartTime = mapiCalendarobjtobj.EndDate;
                    end.dateTime = dtStartTime.ToLocalTime().ToString("yyyy-MM-ddT00:00:00");
                    // The start and end labels both use the local time zone id.
                    end.timeZone = TimeZoneInfo.Local.Id;
                    eventPropertyobj.start = start;
                    eventPropertyobj.end = end;
                    eventPropertyobj.isAllDay = true;
                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Times:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Maps the item body onto Graph's body with a content type label. Plain text keeps the
        /// text body under the label "Text". Html and every other body type send the HTML body, and
        /// the label "Rtf" is rewritten to "Html".
        /// </summary>
        private void GetCalendarBody(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                ContentBody body = new ContentBody();
                body.contentType = mapiCalendarobjtobj.BodyType.ToString();
                // contentType starts as the enum's name, so these tests compare against names such
                // as "PlainText" and "Html". Any other name is kept as the label except "Rtf",
                // which is rewritten below.
                if (body.contentType == "PlainText")
                {
                    body.contentType = "Text";
                    body.content = mapiCalendarobjtobj.Body;
                }
                else if (body.contentType == "Html")
                    body.content = mapiCalendarobjtobj.BodyHtml;
                else
                    body.content = mapiCalendarobjtobj.BodyHtml;


                if (body.contentType == "Rtf")
                {
                    body.contentType = "Html";
                }

                eventPropertyobj.body = body;
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Body:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Maps an integer property to importance. Values 0, 1 and 2 give "low", "normal" and
        /// "high"; an absent property gives "normal"; any other value leaves an empty string. A
        /// value that is not an Int32 throws on the cast, is logged, and leaves importance unset.
        /// </summary>
        private void GetImportance(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                string strimportance = string.Empty;
                if (mapiCalendarobjtobj.Properties.ContainsKey(1507331))
                {
                    Int32 iImportanceValue = (Int32)mapiCalendarobjtobj.Properties[1507331].GetValue();
                    if (iImportanceValue == 0)
                        strimportance = "low";
                    else if (iImportanceValue == 1)
                        strimportance = "normal";
                    else if (iImportanceValue == 2)
                        strimportance = "high";
                }
                else
                {
                    strimportance = "normal";
                }
                eventPropertyobj.importance = strimportance;
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Importance:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }

        }

        /// <summary>
        /// Always sets an organizer object. Its email address is filled only when the item has an
        /// organizer, so an item without one still sends an empty organizer.
        /// </summary>
        private void GetOrganizar(MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                Recipient organizer = new Recipient();
                if (mapiCalendarobjtobj.Organizer != null)
                {
                    EmailAdddress orgEmailAddress = new EmailAdddress();
                    orgEmailAddress.address = mapiCalendarobjtobj.Organizer.EmailAddress;
                    orgEmailAddress.name = mapiCalendarobjtobj.Organizer.DisplayName;
                    organizer.emailAddress = orgEmailAddress;
                }
                eventPropertyobj.organizer = organizer;
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Oragnizer:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Builds the attendee list from the appointment recipients. The recipient type's enum name
        /// decides the Graph type: MAPI_TO gives "required", MAPI_CC "optional" and MAPI_BCC
        /// "resource". Any other type leaves type unset but still adds the attendee, and null
        /// Attendees yields an empty list.
        /// </summary>
        private void GetAttendees(MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                List<AttendeesProperty> lstAttendee = new List<AttendeesProperty>();
                if (mapiCalendarobjtobj.Attendees != null)
                {
                    foreach (MapiRecipient lstRecipient in mapiCalendarobjtobj.Attendees.AppointmentRecipients)
                    {
                        EmailAdddress sEmailAddress = new EmailAdddress();
                        sEmailAddress.address = lstRecipient.EmailAddress;
                        sEmailAddress.name = lstRecipient.DisplayName;
                        AttendeesProperty sAttendeeProperty = new AttendeesProperty();
                        if (lstRecipient.RecipientType.ToString() == "MAPI_TO")
                            sAttendeeProperty.type = "required";
                        else if (lstRecipient.RecipientType.ToString() == "MAPI_CC")
                            sAttendeeProperty.type = "optional";
                        else if (lstRecipient.RecipientType.ToString() == "MAPI_BCC")
                            sAttendeeProperty.type = "resource";
                        sAttendeeProperty.emailAddress = sEmailAddress;
                        lstAttendee.Add(sAttendeeProperty);
                    }
                }
                eventPropertyobj.attendees = lstAttendee;
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Attendees:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Maps BusyStatus names to Graph showAs values, with "unknown" for anything unmatched. The
        /// "4" case matches because an enum value with no named member prints as its digits.
        /// </summary>
        private void GetShowStatus(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                string strStatusValue = string.Empty;
                string strStatus = mapiCalendarobjtobj.BusyStatus.ToString();
                if (strStatus == "Free")
                    strStatusValue = "free";
                else if (strStatus == "Tentative")
                    strStatusValue = "tentative";
                else if (strStatus == "Busy")
                    strStatusValue = "busy";
                else if (strStatus == "OutOfOffice")
                    strStatusValue = "oof";
                else if (strStatus == "4")
                    strStatusValue = "workingElsewhere";
                else
                    strStatusValue = "unknown";
                eventPropertyobj.showAs = strStatusValue;
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Status:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }


        }

        /// <summary>
        /// Reads response request, attachment flag, sensitivity and a few named properties from the
        /// raw MAPI property bag. Each keyed read is guarded by ContainsKey, so missing properties
        /// leave their fields untouched, except sensitivity, which falls back to "normal".
        /// </summary>
        private void GetProperty(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                string strsensitivity = string.Empty;

                if (mapiCalendarobjtobj.Properties.ContainsKey(6488075))
                {
                    bool bStrisResponseRequested = (bool)mapiCalendarobjtobj.Properties[6488075].GetBoolean();
                    eventPropertyobj.responseRequested = bStrisResponseRequested;

                }
                if (mapiCalendarobjtobj.Properties.ContainsKey(236650507))
                {
                    bool bStrHasAttachments = (bool)mapiCalendarobjtobj.Properties[236650507].GetBoolean();
                    eventPropertyobj.hasAttachments = bStrHasAttachments;
                }
                if (mapiCalendarobjtobj.Properties.ContainsKey(3538947))
                {
                    // The value is compared as text, so "0" to "3" map to normal, personal,
                    // private and confidential. Any other value writes an empty sensitivity rather
                    // than the default.
                    string iSensitiveValue = mapiCalendarobjtobj.Properties[3538947].GetValue().ToString();
                    if (iSensitiveValue == "0")
                        strsensitivity = "normal";
                    else if (iSensitiveValue == "1")
                        strsensitivity = "personal";
                    else if (iSensitiveValue == "2")
                        strsensitivity = "private";
                    else if (iSensitiveValue == "3")
                        strsensitivity = "confidential";
                    eventPropertyobj.sensitivity = strsensitivity;
                }
                else
                {
                    strsensitivity = "normal";
                    eventPropertyobj.sensitivity = strsensitivity;
                }
                // Every property is scanned by descriptor name. If a name appears more than once,
                // the last match wins for hideAttendees, transactionId and changeKey.
                foreach (var prop in mapiCalendarobjtobj.Properties)
                {
                    if (prop.Value.Descriptor.Name == "HideAttendeeList")
                    {
                        bool bHideAttendeeList = prop.Value.GetBoolean();
                        eventPropertyobj.hideAttendees = bHideAttendeeList;
                    }

                    // Only HideAttendeeList is read regardless of canonical name; the remaining
                    // checks run only for descriptors that have one, and changeKey matches on the
                    // canonical name rather than the display name.
                    if (prop.Value.Descriptor.CanonicalName != null)
                    {
                        if (prop.Value.Descriptor.Name == "SkypeTeamsMeetingUrl")
                        {
                            onlineMeetingInfo meeting = new onlineMeetingInfo();
                            meeting.joinUrl = (prop.Value.GetValue()).ToString();


                        }
                        if (prop.Value.Descriptor.Name == "EventClientId")
                        {
                            // The null-conditional call lets a property with no value write null
                            // rather than throw.
                            string strEventClientID = (prop.Value.GetValue())?.ToString();
                            eventPropertyobj.transactionId = strEventClientID;
                        }
                        if (prop.Value.Descriptor.CanonicalName == "PidTagChangeKey")
                        {
                            String strMessagechangekey = (prop.Value.GetValue())?.ToString();
                            eventPropertyobj.changeKey = strMessagechangekey;
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Property:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Translates the item's recurrence pattern and range into Graph's recurrence shape. When
        /// the item has no recurrence, or no pattern, eventPropertyobj.recurrence is never assigned
        /// and the event is sent as a single occurrence.
        /// </summary>
        private void GetRecurrence(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                RecurrenceProperty Recurrence = new RecurrenceProperty();
                if (mapiCalendarobjtobj.Recurrence != null)
                {
                    if (mapiCalendarobjtobj.Recurrence.RecurrencePattern != null)
                    {
                        recurrencePattern pattern = new recurrencePattern();
                        pattern.firstDayOfWeek = mapiCalendarobjtobj.Recurrence.RecurrencePattern.WeekStartDay.ToString();
                        pattern.type = mapiCalendarobjtobj.Recurrence.RecurrencePattern.PatternType.ToString();
                        string pattrenfreq = mapiCalendarobjtobj.Recurrence.RecurrencePattern.Frequency.ToString();
                        // Pattern names are mapped in two steps: Day and Week are renamed
                        // directly, while Month and MonthNth need the frequency to choose between
                        // monthly and yearly. For example, MonthNth with Frequency Yearly becomes
                        // "relativeYearly". Unmatched names are kept as the enum's own text.
                        if (pattern.type == "Day")
                            pattern.type = "daily";
                        else if (pattern.type == "Week")
                            pattern.type = "weekly";
                        if (pattrenfreq == "Monthly")
                        {
                            if (pattern.type == "Month")
                                pattern.type = "absoluteMonthly";
                            else if (pattern.type == "MonthNth")
                                pattern.type = "relativeMonthly";

                        }
                        else if (pattrenfreq == "Yearly")
                        {
                            if (pattern.type == "Month")
                                pattern.type = "absoluteYearly";
                            else if (pattern.type == "MonthNth")
                                pattern.type = "relativeYearly";
                        }
                        // The concrete pattern class varies, so each optional member is first
                        // looked up by reflection on the runtime type and only then read through
                        // dynamic. A missing member skips its field instead of throwing.
                        dynamic recurrenceValue = mapiCalendarobjtobj.Recurrence.RecurrencePattern;
                        PropertyInfo prop = mapiCalendarobjtobj.Recurrence.RecurrencePattern.GetType().GetProperty("Position");
                        if (prop != null)
                        {
                            var positionValue = recurrenceValue.Position.ToString();
                            // Both None and First map to "first", so a pattern without a position
                            // still sends a valid index.
                            if (positionValue == "None")
                                pattern.index = "first";
                            else if (positionValue == "First")
                                pattern.index = "first";
                            else if (positionValue == "Second")
                                pattern.index = "second";
                            else if (positionValue == "Third")
                                pattern.index = "third";
                            else if (positionValue == "Fourth")
                                pattern.index = "fourth";
                            else if (positionValue == "Fifth")
                                pattern.index = "fifth";
                            else if (positionValue == "Last")
                                pattern.index = "last";
                        }

                        prop = mapiCalendarobjtobj.Recurrence.RecurrencePattern.GetType().GetProperty("Period");
                        if (prop != null)
                            pattern.interval = (int)recurrenceValue.Period;
                        // The month is always taken from the pattern's start date, whatever the
                        // pattern type.
                        pattern.month = mapiCalendarobjtobj.Recurrence.RecurrencePattern.StartDate.Month;
                        prop = mapiCalendarobjtobj.Recurrence.RecurrencePattern.GetType().GetProperty("Day");
                        if (prop != null)
                            pattern.dayOfMonth = (int)recurrenceValue.Day;
                        prop = mapiCalendarobjtobj.Recurrence.RecurrencePattern.GetType().GetProperty("DayOfWeek");
                        if (prop != null)
                        {
                            // Flag-enum text is comma-separated, so it is split into separate day
                            // names, each trimmed of the space after its comma.
                            string dayofweek = (recurrenceValue.DayOfWeek.ToString());
                            // For example, "Monday, Wednesday" becomes {"Monday", "Wednesday"}.
                            string[] daysofweeks = dayofweek.Split(',').Select(d => d.Trim()).ToArray();
                            pattern.daysOfWeek = daysofweeks;
                        }
                        Recurrence.pattern = pattern;
                        recurrenceRange range = new recurrenceRange();
                        // The start date is cut to its date part and both dates use yyyy-MM-dd, as
                        // Graph's range fields expect, so 2020-05-01 09:00 gives "2020-05-01".
                        range.startDate = mapiCalendarobjtobj.Recurrence.RecurrencePattern.StartDate.Date.ToString("yyyy-MM-dd");
                        range.endDate = mapiCalendarobjtobj.Recurrence.RecurrencePattern.EndDate.ToString("yyyy-MM-dd");
                        if (mapiCalendarobjtobj.Recurrence.AppointmentTimeZoneDefinitionRecur != null)
                        {
                            range.recurrenceTimeZone = mapiCalendarobjtobj.Recurrence.AppointmentTimeZoneDefinitionRecur.KeyName;
                        }
                        string strrangetype = mapiCalendarobjtobj.Recurrence.RecurrencePattern.EndType.ToString();
                        // End types map to noEnd, endDate and numbered; an unmatched type leaves
                        // range.type unset.
                        if (strrangetype == "NeverEnd")
                            range.type = "noEnd";
                        else if (strrangetype == "EndAfterDate")
                            range.type = "endDate";
                        else if (strrangetype == "EndAfterNOccurrences")
                            range.type = "numbered";
                        // The occurrence count is copied for every range type, not only numbered
                        // ones.
                        range.numberOfOccurrences = (int)mapiCalendarobjtobj.Recurrence.RecurrencePattern.OccurrenceCount;
                        Recurrence.range = range;
                        eventPropertyobj.recurrence = Recurrence;


                    }
                    else
                    {
                        Recurrence = null;
                    }
                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Recurrence:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Prefers the structured location list stored in the item's "Locations" property, which is
        /// JSON text deserialized into DesrializeLoc entries. When that yields nothing, it falls
        /// back to the plain Location string as a single display-name-only entry.
        /// </summary>
        private void GetLocations(Aspose.Email.Mapi.MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                List<Location> lstLocations = new List<Location>();
                // Starting with an empty list makes the Count test below safe, whether or not a
                // Locations property is found.
                eventPropertyobj.locations = new List<Location>();
                foreach (var item in mapiCalendarobjtobj.Properties)
                {
                    if (item.Value.Descriptor.Name == "Locations")
                    {
                        object value = item.Value.GetValue();
                        // The property value is parsed as JSON; text that does not parse throws,
                        // is logged, and skips the plain-location fallback as well.
                        List<DesrializeLoc> deserilize = JsonConvert.DeserializeObject<List<DesrializeLoc>>(value.ToString());
                        if (deserilize.Count > 0)
                        {
                            foreach (DesrializeLoc objloc in deserilize)
                            {
                                Location location = new Location();
                                location.displayName = objloc.DisplayName;
                                location.address = new LocAddress();
                                location.address.city = objloc.LocationCity;
                                location.address.countryOrRegion = objloc.LocationCountry;
                                location.address.postalCode = objloc.LocationPostalCode;
                                location.address.state = objloc.LocationState;
                                location.address.street = objloc.LocationStreet;
                                location.coordinates = new locCordinates();
                                // Latitude and longitude are converted to double for each entry; a
                                // value Convert cannot read throws and aborts the whole location
                                // step.
                                location.coordinates.latitude = Convert.ToDouble(objloc.Latitude);
                                location.coordinates.longitude = Convert.ToDouble(objloc.Longitude);
                                location.locationUri = objloc.LocationUri;
                                lstLocations.Add(location);
                            }
                            eventPropertyobj.locations = lstLocations;
                        }
                        // Only the first property named Locations is used, whether or not its list
                        // had entries.
                        break;
                    }
                }
                if (eventPropertyobj.locations.Count == 0)
                {
                    string strLocation = string.Empty;
                    strLocation = mapiCalendarobjtobj.Location;
                    // The plain location is skipped only when it equals the empty string.
                    if (strLocation != string.Empty)
                    {
                        Location location = new Location();
                        location.displayName = strLocation;
                        lstLocations.Add(location);
                        eventPropertyobj.locations = lstLocations;
                    }

                }

            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Locations:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Maps an integer tracking property to Graph's response values: 0 gives none, 1 organizer,
        /// 2 tentativelyAccepted, 3 accepted, 4 declined and 5 notResponded. The response object is
        /// attached whenever the item has any properties, so an absent or out-of-range value sends
        /// an empty response status.
        /// </summary>
        private void GetResposneStatus(Aspose.Email.Mapi.MapiCalendar mapiCalc, CEventProperty eventPropertyobj)
        {
            try
            {
                ResposneStatus Responsestatus = new ResposneStatus();
                if (mapiCalc.Properties.Count > 0)
                {
                    if (mapiCalc.Properties.ContainsKey(2150760451))
                    {
                        int iTracking = mapiCalc.Properties[2150760451].GetInt32();
                        if (iTracking == 0)
                            Responsestatus.response = "none";
                        if (iTracking == 1)
                            Responsestatus.response = "organizer";
                        if (iTracking == 2)
                            Responsestatus.response = "tentativelyAccepted";
                        if (iTracking == 3)
                            Responsestatus.response = "accepted";
                        if (iTracking == 4)
                            Responsestatus.response = "declined";
                        if (iTracking == 5)
                            Responsestatus.response = "notResponded";
                    }
                    eventPropertyobj.responseStatus = Responsestatus;
                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Response Status:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Copies six named meeting properties into single-value extended properties, matched by
        /// descriptor name. Each id string holds the value type, a property-set GUID and the
        /// property name, and the value is sent as read.
        /// </summary>
        private void GetSingleExtendedProperty(MapiCalendar mapiCalendarobjtobj, CEventProperty eventPropertyobj)
        {
            try
            {
                List<SingleExtendedProperty> lstSingleExtendedProperties = new List<SingleExtendedProperty>();
                foreach (var prop in mapiCalendarobjtobj.Properties)
                {
                    // The per-property try means one unreadable value is logged and skipped while
                    // the others are still collected.
                    try
                    {
                        if (prop.Value.Descriptor.Name == "SkypeTeamsMeetingUrl")
                        {
                            SingleExtendedProperty singExtendedProperty = new SingleExtendedProperty();
                            singExtendedProperty.id = "String {00020329-0000-0000-c000-000000000046} Name SkypeTeamsMeetingUrl";
                            singExtendedProperty.value = prop.Value.GetValue();
                            lstSingleExtendedProperties.Add(singExtendedProperty);

                        }
                        if (prop.Value.Descriptor.Name == "OnlineMeetingConfLink")
                        {
                            SingleExtendedProperty singExtendedProperty = new SingleExtendedProperty();
                            singExtendedProperty.id = "String {00020329-0000-0000-c000-000000000046} Name OnlineMeetingConfLink";
                            singExtendedProperty.value = prop.Value.GetValue();
                            lstSingleExtendedProperties.Add(singExtendedProperty);

                        }
                        if (prop.Value.Descriptor.Name == "SkypeTeamsMeetingETag")
                        {
                            SingleExtendedProperty singExtendedProperty = new SingleExtendedProperty();
                            singExtendedProperty.id = "String {00020329-0000-0000-c000-000000000046} Name SkypeTeamsMeetingETag";
                            singExtendedProperty.value = prop.Value.GetValue();
                            lstSingleExtendedProperties.Add(singExtendedProperty);

                        }
                        if (prop.Value.Descriptor.Name == "SchedulingServiceUpdateUrl")
                        {
                            SingleExtendedProperty singExtendedProperty = new SingleExtendedProperty();
                            singExtendedProperty.id = "String {00020329-0000-0000-c000-000000000046} Name SchedulingServiceUpdateUrl";
                            singExtendedProperty.value = prop.Value.GetValue();
                            lstSingleExtendedProperties.Add(singExtendedProperty);

                        }
                        if (prop.Value.Descriptor.Name == "SchedulingServiceMeetingOptionsUrl")
                        {
                            SingleExtendedProperty singExtendedProperty = new SingleExtendedProperty();
                            singExtendedProperty.id = "String {00020329-0000-0000-c000-000000000046} Name SchedulingServiceMeetingOptionsUrl";
                            singExtendedProperty.value = prop.Value.GetValue();
                            lstSingleExtendedProperties.Add(singExtendedProperty);

                        }
                        if (prop.Value.Descriptor.Name == "SkypeTeamsProperties")
                        {
                            SingleExtendedProperty singExtendedProperty = new SingleExtendedProperty();
                            singExtendedProperty.id = "String {00020329-0000-0000-c000-000000000046} Name SkypeTeamsProperties";
                            singExtendedProperty.value = prop.Value.GetValue();
                            lstSingleExtendedProperties.Add(singExtendedProperty);

                        }
                    }
                    catch (Exception ex)
                    {
                        string strError = ex.Message;
                        CGraphLogger objlog = CGraphLogger.GetInstance();
                        objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Single Extended Property::  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
                    }
                }
                // The list is assigned even when empty, because GetRequestBody tests its Count to
                // decide whether to drop the key.
                eventPropertyobj.singleValueExtendedProperties = lstSingleExtendedProperties;
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Single Extended Property:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }

        }

        /// <summary>
        /// Turns each MAPI attachment into a Graph file attachment with base64 content and appends
        /// it to the caller's list. Attachments that throw, such as ones without binary data, are
        /// logged and left out, while the rest are still added.
        /// </summary>
        private void GetAttachments(List<Attachments> attachments, MapiCalendar mapiCalendarobjtobj)
        {
            try
            {
                if (mapiCalendarobjtobj.Attachments.Count > 0)
                {
                    foreach (MapiAttachment att in mapiCalendarobjtobj.Attachments)
                    {
                        try
                        {
                            Attachments attachment = new Attachments
                            {
                                contentBytes = System.Convert.ToBase64String(att.BinaryData),
                                name = att.DisplayName,
                                odataType = "#microsoft.graph.fileAttachment"
                            };
                            // A missing MIME tag becomes an empty string in both content type
                            // fields rather than null.
                            if (att.MimeTag != null)
                            {
                                attachment.odatamediaContentType = att.MimeTag;
                                attachment.contentType = att.MimeTag;
                            }
                            else
                            {
                                attachment.odatamediaContentType = "";
                                attachment.contentType = "";
                            }
                            attachments.Add(attachment);

                        }
                        catch (Exception ex)
                        {
                            string strError = ex.Message;
                            CGraphLogger objlog = CGraphLogger.GetInstance();
                            objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Attachments:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
                CGraphLogger objlog = CGraphLogger.GetInstance();
                objlog.WriteMigrationLog(String.Format("Error Occur While Getting Appointment Attachments:  {0} {1}  {2}", strError, ex.StackTrace, DateTime.Now));
            }
        }
    }
}
