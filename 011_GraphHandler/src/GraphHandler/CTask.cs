/*
 * Copies tasks held as Aspose MapiTask objects into Microsoft To Do lists through Microsoft Graph
 * REST calls made with RestSharp. GetListFolderId turns a folder path into one list name, reads
 * every existing list page by page and reuses the one with that name, or creates it. CreateTask
 * builds the JSON task body through a chain of private Get* helpers, each filling one part of a
 * shared CTaskProperty. It then posts the body with retries and uploads any attachments one by one
 * to the new task's id. Failures are reported through ref error strings, return values and the
 * migration log; exceptions are caught and logged rather than thrown, so callers must check what
 * comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Aspose.Email.Mapi;
using GraphTokenGenrator;

namespace GraphHandler
{
    /// <summary>
    /// Has no fields, so an instance keeps no state between calls; every method is given the access
    /// token and the user it works on.
    /// </summary>
    public class CTask
    {
        #region GET TASK LIST FOLDER UNIQUE ID
        /// <summary>
        /// Returns the id of the To Do list named after folderNameList, or an empty string if no
        /// list could be found or created. The caller's strErrorMessage is passed on to the fetch
        /// and create calls, and strDestinationFolderName is only written on success.
        /// </summary>
        public string GetListFolderId(List<string> folderNameList, string AcessToken, string UserEmail, ref string strDestinationFolderName, ref string strErrorMessage)
        {
            string strFolderId = string.Empty;
            try
            {
                bool bIsSuccess = false;

                string FolderName = string.Empty;
                // Joins the path as the first name followed by each further name in brackets, e.g.
                // ["Tasks", "Work", "Old"] gives "Tasks (Work) (Old)"; an empty list leaves the
                // name empty.
                for (int index = 0; index < folderNameList.Count; index++)
                {
                    if (index == 0)
                    {
                        FolderName = folderNameList[index];
                    }
                    else
                    {
                        FolderName = FolderName + " (" + folderNameList[index] + ")";
                    }
                }

                List<TodoListProperty> ToDoListProperties = new List<TodoListProperty>();
                // The fetch runs on a second instance; since the class has no fields this gives
                // the same result as calling it on this one.
                CTask Task = new CTask();

                // If the fetch fails, the list stays empty or holds only the pages read so far, so
                // a missing match falls through to creating a new list.
                Task.GetTodoList(AcessToken, ref strErrorMessage, UserEmail, ToDoListProperties);

                // Names are compared after lower-casing and trimming both sides, so "Tasks (Work)
                // " matches "tasks (work)"; with duplicate names the first returned list wins.
                TodoListProperty TList = ToDoListProperties.Where(x => x.displayName.ToLower().Trim() == FolderName.ToLower().Trim()).FirstOrDefault();
                if (TList != null)
                {
                    strFolderId = TList.id;
                }
                else
                {
                    // The created list's id comes back through strFolderId; bIsSuccess is only
                    // local and does not reach the caller.
                    CreateToDoList(AcessToken, UserEmail, FolderName, ref bIsSuccess, ref strErrorMessage, ref strFolderId);
                }

                // The destination name is only reported when a usable id was obtained from either
                // path.
                if (!string.IsNullOrEmpty(strFolderId))
                {
                    strDestinationFolderName = FolderName;
                }
            }
            catch (Exception exception)
            {
                // Any exception, such as a list with a null displayName during the match, ends
                // here and the method returns whatever id was set so far, usually empty.
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task List folder Id: {0}: {1}", message, DateTime.Now));
            }
            return strFolderId;
        }

        #endregion

        #region GET TODO LIST 
        /// <summary>
        /// Appends every To Do list of UserId to the caller-owned listProperty, following paging
        /// links until none is left. Nothing is written to strError here; failures stop the paging
        /// and are logged.
        /// </summary>
        public void GetTodoList(string AcessToken, ref string strError, string UserId, List<TodoListProperty> listProperty)
        {
            try
            {
                // The delta() form of the list endpoint returns the lists in pages linked by an
                // @odata.nextLink value.
                string Url = COffice365Settings.Graph + "/v1.0/Users/" + UserId + "/todo/lists/delta()";
                string NextLink = string.Empty;
                do
                {
                    // A new client is built for each page because the URL changes to the next link
                    // after the first page.
                    var client = new RestClient(Url);
                    RestRequest request = new RestRequest(Method.GET);
                    request.AddHeader("Authorization", "Bearer " + AcessToken);
                    request.AddParameter("Content-Type", "application/json");
                    IRestResponse response = client.Execute(request);
                    if (response.IsSuccessful)
                    {
                        TodoList todo = JsonConvert.DeserializeObject<TodoList>(response.Content);

                        // Storing the link both ends the loop condition check and sets the next
                        // request URL; without a link the loop stops after this page.
                        if (todo.odatanextLink != null)
                        {
                            NextLink = todo.odatanextLink;
                            Url = NextLink;
                        }
                        else
                        {
                            NextLink = string.Empty;
                        }
                        // Lists are added without checking for ones already in listProperty, so
                        // calling twice with the same list object holds each entry twice.
                        foreach (TodoListProperty List in todo.value)
                            listProperty.Add(List);

                    }
                    else
                    {
                        // A failed page ends the loop, keeping the lists already added from
                        // earlier pages.
                        NextLink = string.Empty;
                    }

                } while (!string.IsNullOrEmpty(NextLink));

            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task List folder: {0}: {1}", message, DateTime.Now));
            }
        }
        #endregion

        #region CREATE TODO LIST 
        /// <summary>
        /// Creates a To Do list named DisplayName for UserId; on success ListId gets the new id and
        /// bCreated is true, otherwise bCreated is false and strError may hold the Graph error.
        /// </summary>
        public void CreateToDoList(string AcessToken, string UserId, string DisplayName, ref bool bCreated, ref string strError, ref string ListId)
        {
            CGraphLogger logger = CGraphLogger.GetInstance();
            try
            {
                string Url = COffice365Settings.Graph + "/v1.0/Users/" + UserId + "/todo/lists";
                // JsonConvert.ToString quotes and escapes the name, so a name such as My "A" list
                // becomes a valid JSON string value.
                string jsonTitle = "{\"displayName\": " + JsonConvert.ToString(DisplayName) + "}";
                var client = new RestClient(Url);
                RestRequest request = new RestRequest(Method.POST);
                request.AddHeader("Authorization", "Bearer " + AcessToken);
                request.AddParameter("Content-Type", "application/json");
                request.AddParameter("application/json", jsonTitle, ParameterType.RequestBody);
                IRestResponse response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    // Only the id of the created list is taken from the response.
                    TodoListProperty TList = JsonConvert.DeserializeObject<TodoListProperty>(response.Content);

                    ListId = TList.id;
                    bCreated = true;
                }
                else
                {
                    // bCreated is cleared before parsing, so it stays false even if the error body
                    // is not JSON and the parse throws into the catch below, which leaves strError
                    // unchanged.
                    bCreated = false;
                    JObject joResponse = JObject.Parse(response.Content);                    
                    string ErrorCode = ((JValue)joResponse["error"]["code"]).ToString();
                    string ErrorMessage = ((JValue)joResponse["error"]["message"]).ToString();
                    string StatusCode = response.StatusCode.ToString();
                    string StatusDescription = response.StatusDescription.ToString();
                    // Joins the Graph error code and message with the HTTP status into one text
                    // that is both returned and logged.
                    strError = "ErrorCode: " + ErrorCode + "\r\nErrorMessage: " + ErrorMessage + "StatusCode:" + StatusCode + "\r\nStatusDescription:" + StatusDescription;                    
                    logger.WriteMigrationLog(string.Format("Error Occur WHile Creating Task List folder {0} :{1}", strError, DateTime.Now));
                }
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                logger.WriteMigrationLog(string.Format("Error Occur While Creating Task List folder: {0}: {1}", message, DateTime.Now));
            }
        }

        #endregion

        #region CREATE TASK
        /// <summary>
        /// Creates one task in taskListId from TaskMessage and returns true once the task itself is
        /// created, even if some attachments fail; attachment errors are still appended to Error.
        /// UploadingTime is the per-attachment timeout in minutes.
        /// </summary>
        public bool CreateTask(string userEmail, string accessToken, string taskListId, MapiTask TaskMessage, int UploadingTime, ref string Error)
        {
            bool bRetVal = false;
            CGraphLogger logger = CGraphLogger.GetInstance();
            try
            {
                string strRequestbody = "";
                int RetryCount = 0;
                bool IsRetry = false;
                List<TodoAttachments> attachments = new List<TodoAttachments>();
                // An empty body means building it failed, and the method returns false at once
                // without a request or an extra log entry.
                GetRequestBody(TaskMessage, ref strRequestbody, attachments);
                if (!(string.IsNullOrEmpty(strRequestbody)))
                {
                    do
                    {
                        // The request is rebuilt on each attempt, so each retry sends the same
                        // body to the same list.
                        string Url = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/todo/lists/" + taskListId + "/tasks";
                        var client = new RestClient(Url);
                        RestRequest request = new RestRequest(Method.POST);
                        request.AddHeader("Authorization", "Bearer " + accessToken);
                        request.AddParameter("Content-Type", "application/json");
                        request.AddParameter("application/json", strRequestbody, ParameterType.RequestBody);
                        IRestResponse response = client.Execute(request);
                        // On success Error is cleared first, so only attachment errors from this
                        // attempt can be left in it afterwards.
                        if (response.IsSuccessful)
                        {
                            bRetVal = true;
                            Error = string.Empty;
                            IsRetry = false;
                            string TaskId = "";
                            JObject joResponse = JObject.Parse(response.Content);
                            // The new task's id is needed because attachments are posted to a path
                            // under the task.
                            TaskId = ((JValue)joResponse["id"]).ToString();

                            // Attachments are uploaded only after the task exists; their failures
                            // do not change bRetVal.
                            if (attachments.Count > 0)
                                AttachFiles(attachments, userEmail, taskListId, TaskId, accessToken, UploadingTime, ref Error);
                            
                        }
                        else
                        {
                            bRetVal = false;
                            // A failure body that is not Graph error JSON gives the HTTP status
                            // as the code, and is retried too.
                            JObject joResponse = CEmail.ErrorBody(response);
                            string StatusCode = response.StatusCode.ToString();
                            string StatusDescription = response.StatusDescription.ToString();
                            string ErrorCode = ((JValue)joResponse["error"]["code"]).ToString();
                            string ErrorMessage = ((JValue)joResponse["error"]["message"]).ToString();
                            Error = "ErrorCode: " + ErrorCode + "\r\nErrorMessage: " + ErrorMessage + "\r\nStatusCode: "+StatusCode + "\r\nStatusDescription: "+StatusDescription;

                            // RetryCount goes 0, 1, 2 over failures, and retrying stops once a
                            // failure happens at count 2, so there are at most three attempts in
                            // all.
                            IsRetry = true;
                            if (RetryCount >= 2)
                            {
                                IsRetry = false;
                            }
                            logger.WriteMigrationLog(string.Format("Error Occur While Creating Task Retrying: {0}: {1}", RetryCount.ToString(), DateTime.Now));

                            // The 10 second wait also runs after the last failed attempt, so three
                            // failures take about 30 seconds before returning.
                            System.Threading.Thread.Sleep(10000);
                            RetryCount++;
                        }
                    } while (IsRetry);
                }
                else
                {
                    return false;
                }

                // One log entry covers either the last request error or the attachment errors
                // added after a successful create.
                if (!string.IsNullOrEmpty(Error))
                {
                    logger.WriteMigrationLog(string.Format("Error Occur While Creating Task : {0}: {1}", Error, DateTime.Now));
                }

            }
            catch (Exception exception)
            {
                var message = exception.Message;
                logger.WriteMigrationLog(string.Format("Error Occur While Creating Task : {0}: {1}", message, DateTime.Now));
            }
            return bRetVal;
        }
        /// <summary>
        /// Posts each attachment separately to the task's attachments endpoint and appends Graph
        /// error codes and messages to error; one attachment failing does not stop the rest.
        /// </summary>
        private void AttachFiles(List<TodoAttachments> attachments, string userEmail, string taskListId, string taskId, string accessToken, int uploadingTime,ref string error)
        {
            try
            {
                CGraphLogger logger = CGraphLogger.GetInstance();
                foreach (TodoAttachments attachment in attachments)
                {
                    try
                    {
                        string responseError = string.Empty;                      
                        string string_json_attachment_content = Newtonsoft.Json.JsonConvert.SerializeObject(attachment);

                        string requestURL = COffice365Settings.Graph + "/v1.0/Users/" + userEmail + "/todo/lists/"+ taskListId +"/tasks/"+taskId+"/attachments";
                        var client2 = new RestClient(requestURL);
                        RestRequest request2 = new RestRequest(Method.POST);
                        request2.AddHeader("Authorization", "Bearer " + accessToken);
                        request2.AddParameter("Content-Type", "application/json");
                        // Minutes are converted to milliseconds, e.g. 5 gives 300000; the product
                        // is an int, so values above 35791 minutes overflow.
                        request2.Timeout = uploadingTime * 60 * 1000;
                        request2.AddParameter("application/json", string_json_attachment_content, ParameterType.RequestBody);
                        IRestResponse response2 = client2.Execute(request2);
                        // A successful upload needs no further handling; only failures change
                        // error.
                        if (response2.IsSuccessful)
                        {

                        }
                        else
                        {
                            // A failure body that is not JSON makes this parse throw; that case is
                            // logged by the inner catch and nothing is added to error.
                            JObject joResponse = JObject.Parse(response2.Content);
                            string ErrorCode = ((JValue)joResponse["error"]["code"]).ToString();
                            string ErrorMessage = ((JValue)joResponse["error"]["message"]).ToString();
                            responseError = responseError + "Error_Code: " + ErrorCode + "\r\nError_Message: " + ErrorMessage;
                            // Each failure is put on a new line after any earlier text in error.
                            error = error + "\r\n" + responseError;
                        }

                    }
                    catch (Exception exception)
                    {
                        var message = exception.Message;
                        logger.WriteMigrationLog(string.Format("Error Occur While Attaching file With Task: {0}: {1}", message, DateTime.Now));
                    }
                }

            }
            catch (Exception exception)
            {
                var message = exception.Message;
            }
        }
        /// <summary>
        /// Builds the JSON body for a new task and fills attachments with the task's files;
        /// strRequestbody stays as it was if an exception happens before the first serialization.
        /// </summary>
        private void GetRequestBody(MapiTask Mapitaskobj, ref string strRequestbody,List<TodoAttachments> attachments)
        {
            CGraphLogger logger = CGraphLogger.GetInstance();
            try
            {
                CTaskProperty taskPropertyobj = new CTaskProperty();

                taskPropertyobj.title = Mapitaskobj.Subject;

                taskPropertyobj.isReminderOn = Mapitaskobj.ReminderSet;

                // The recurrence object is replaced by null before serialization.
                RecurrenceProperty recurrence = new RecurrenceProperty();
                recurrence = null;
                taskPropertyobj.recurrence = recurrence;

                // GetAllTime and GetExternalProperty must run before the check below, since they
                // create the date objects and checklist list that it reads.
                GetAllTime(Mapitaskobj, taskPropertyobj);

                GetStatus(Mapitaskobj, taskPropertyobj);

                GetCategory(Mapitaskobj, taskPropertyobj);

                GetImportance(Mapitaskobj, taskPropertyobj);

                // Attachments go into the caller's list and are sent later through AttachFiles.
                GetAttachments(Mapitaskobj, attachments);

                GetContentBody(Mapitaskobj, taskPropertyobj);

                GetExternalProperty(Mapitaskobj, taskPropertyobj);

                // This first serialization is kept as the body if the pruning below throws.
                strRequestbody = JsonConvert.SerializeObject(taskPropertyobj);

                JObject requestbody = JObject.Parse(strRequestbody);
                // When every optional part is filled, the body is kept as serialized; otherwise
                // each empty part is removed so that it is not sent.
                if (taskPropertyobj.checklistItems.Count > 0 && taskPropertyobj.reminderDateTime.dateTime != null && taskPropertyobj.dueDateTime.dateTime != null && taskPropertyobj.startDateTime.dateTime != null && taskPropertyobj.completedDateTime.dateTime != null)
                {

                }
                else
                {
                    // An empty checklist is dropped, so a task without subtasks sends no
                    // checklistItems key.
                    if (!(taskPropertyobj.checklistItems.Count > 0))
                        requestbody.Remove("checklistItems");
                    // Each date key is dropped when its DTime has no dateTime, which is what
                    // GetAllTime leaves for unset dates.
                    if (taskPropertyobj.reminderDateTime.dateTime == null)
                        requestbody.Remove("reminderDateTime");
                    if (taskPropertyobj.dueDateTime.dateTime == null)
                        requestbody.Remove("dueDateTime");
                    if (taskPropertyobj.startDateTime.dateTime == null)
                        requestbody.Remove("startDateTime");
                    if (taskPropertyobj.completedDateTime.dateTime == null)
                        requestbody.Remove("completedDateTime");

                    // The pruned JObject is serialized again and replaces the first body.
                    strRequestbody = JsonConvert.SerializeObject(requestbody);
                }

            }
            catch (Exception exception)
            {
                var message = exception.Message;
                logger.WriteMigrationLog(string.Format("Error Occur While Creating Task RequestBody: {0}: {1}", message, DateTime.Now));
            }
        }

        /// <summary>
        /// Fills start, due, completed and reminder dates as UTC DTime values, leaving an empty
        /// DTime for each one that is unset, and copies two further time properties when present.
        /// </summary>
        private void GetAllTime(MapiTask mapitaskobj, CTaskProperty taskPropertyobj)
        {
            try
            {
                // An empty DTime is set first so that the later presence check in GetRequestBody
                // always finds an object.
                taskPropertyobj.startDateTime = new DTime();
                if (mapitaskobj.StartDate != null)
                {
                    // The "Z" in the format is a literal letter, not a conversion, so each sent
                    // value is first converted to UTC (an Unspecified time is taken as local) and
                    // timeZone is "UTC".
                    string StartDate = mapitaskobj.StartDate.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    // A date that formats as the default DateTime value counts as unset, so it
                    // keeps the empty DTime.
                    if (StartDate != "0001-01-01T00:00:00Z")
                    {
                        DTime startDateTime = new DTime();
                        startDateTime.dateTime = mapitaskobj.StartDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                        startDateTime.timeZone = "UTC";
                        taskPropertyobj.startDateTime = startDateTime;
                    }
                }

                taskPropertyobj.dueDateTime = new DTime();
                if (mapitaskobj.DueDate != null)
                {
                    string DueDate = mapitaskobj.DueDate.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    if (DueDate != "0001-01-01T00:00:00Z")
                    {
                        DTime dueDateTime = new DTime();
                        dueDateTime.dateTime = mapitaskobj.DueDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                        dueDateTime.timeZone = "UTC";
                        taskPropertyobj.dueDateTime = dueDateTime;
                    }
                }

                taskPropertyobj.completedDateTime = new DTime();
                if (mapitaskobj.DateCompleted != null)
                {                    
                    string CompletedDate = mapitaskobj.DateCompleted.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    if (CompletedDate != "0001-01-01T00:00:00Z")
                    {
                        DTime completedDateTime = new DTime();
                        completedDateTime.dateTime = mapitaskobj.DateCompleted.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                        completedDateTime.timeZone = "UTC";
                        taskPropertyobj.completedDateTime = completedDateTime;
                    }
                }

                // The reminder time is only copied when ReminderSet is true; otherwise
                // reminderDateTime stays empty and is dropped from the body.
                taskPropertyobj.reminderDateTime = new DTime();
                if (mapitaskobj.ReminderTime != null)
                {
                    if (mapitaskobj.ReminderSet)
                    {
                        string ReminderTime = mapitaskobj.ReminderTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                        if (ReminderTime != "0001-01-01T00:00:00Z")
                        {
                            DTime reminderDateTime = new DTime();
                            reminderDateTime.dateTime = mapitaskobj.ReminderTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                            reminderDateTime.timeZone = "UTC";
                            taskPropertyobj.reminderDateTime = reminderDateTime;
                        }
                    }
                }
                // When the property with this tag is present, its value is cast to DateTime and
                // formatted as stored, without ToUniversalTime and without a timeZone.
                if (mapitaskobj.Properties.ContainsKey(805830720))
                {
                    DateTime lastmodifieddatetime = (DateTime)mapitaskobj.Properties[805830720].GetValue();
                    string lastModifiedDate = lastmodifieddatetime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    taskPropertyobj.lastModifiedDateTime = lastModifiedDate;
                }
                // Same handling as above for the second tagged time, which fills createdDateTime.
                if (mapitaskobj.Properties.ContainsKey(805765184))
                {
                    DateTime createddatetime = (DateTime)mapitaskobj.Properties[805765184].GetValue();
                    string createdDate = createddatetime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    taskPropertyobj.createdDateTime = createdDate;
                }
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Time: {0}: {1}", message, DateTime.Now));
            }
        }

        /// <summary>
        /// Maps the MapiTask status name to the To Do status text, e.g. "Waiting" becomes
        /// "waitingOnOthers"; any other name becomes "notStarted".
        /// </summary>
        private void GetStatus(MapiTask mapitaskobj, CTaskProperty taskPropertyobj)
        {
            try
            {
                string status = string.Empty;
                string StatusValue = mapitaskobj.Status.ToString();
                if (StatusValue == "NotStarted")
                    status = "notStarted";
                else if (StatusValue == "InProgress")
                    status = "inProgress";
                else if (StatusValue == "Complete")
                    status = "completed";
                else if (StatusValue == "Waiting")
                    status = "waitingOnOthers";
                else if (StatusValue == "Deferred")
                    status = "deferred";
                else
                    status = "notStarted";

                taskPropertyobj.status = status;
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Status: {0}: {1}", message, DateTime.Now));
            }
        }

        /// <summary>
        /// Copies the task's categories into a new list; a null category collection leaves an empty
        /// list.
        /// </summary>
        private void GetCategory(MapiTask mapitaskobj, CTaskProperty taskPropertyobj)
        {
            try
            {
                List<string> lCategory = new List<string>();
                taskPropertyobj.categories = new List<string>();
                if (mapitaskobj.Categories != null)
                {
                    foreach (var obj in mapitaskobj.Categories)
                    {
                        lCategory.Add(obj);
                    }
                    taskPropertyobj.categories = lCategory;
                }
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Category: {0}: {1}", message, DateTime.Now));
            }
        }
        /// <summary>
        /// Maps the tagged importance value to "low", "normal" or "high"; a missing property gives
        /// "normal".
        /// </summary>
        private void GetImportance(MapiTask mapitaskobj, CTaskProperty taskPropertyobj)
        {
            try
            {
                string Importance = string.Empty;

                if (mapitaskobj.Properties.ContainsKey(1507331))
                {
                    int ImportanceValue = (int)mapitaskobj.Properties[1507331].GetValue();
                    // Values 0, 1 and 2 map in order; any other value leaves an empty string, and
                    // a value that is not an int throws and leaves importance unset.
                    if (ImportanceValue == 0)
                        Importance = "low";
                    else if (ImportanceValue == 1)
                        Importance = "normal";
                    else if (ImportanceValue == 2)
                        Importance = "high";
                }
                else
                {
                    Importance = "normal";
                }
                taskPropertyobj.importance = Importance;
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Importance: {0}: {1}", message, DateTime.Now));
            }
        }
        private void GetAttachments(MapiTask mapitaskobj, List<TodoAttachments> attachments)
        {
            try
            {               
                if (mapitaskobj.Attachments.Count > 0)
                {
                    foreach (var a in mapitaskobj.Attachments)
                    {
                        try
                        {
                            // An attachment whose data cannot be converted, such as null
                            // BinaryData, throws here and is logged and skipped while the loop
                            // goes on.
                            TodoAttachments attachement = new TodoAttachments { contentBytes = Convert.ToBase64String(a.BinaryData), name = a.DisplayName, contentType = a.MimeTag };
                            attachments.Add(attachement);
                        }
                        catch(Exception ex)
                        {
                            var message = ex.Message;
                            CGraphLogger logger = CGraphLogger.GetInstance();
                            logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Attachments: {0}: {1}", message, DateTime.Now));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Attachments: {0}: {1}", message, DateTime.Now));
            }
        }
        /// <summary>
        /// Builds the Graph recurrence pattern and range from the MapiTask recurrence and stores it
        /// in taskPropertyobj; a null recurrence leaves taskPropertyobj unchanged.
        /// </summary>
        private void GetRecurrence(MapiTask mapitaskobj, CTaskProperty taskPropertyobj)
        {
            try
            {
                RecurrenceProperty recurrence = new RecurrenceProperty();
                if (mapitaskobj.Recurrence != null)
                {                    
                    if (recurrence != null && mapitaskobj.Recurrence != null)
                    {
                        recurrencePattern pattern = new recurrencePattern();
                        pattern.daysOfWeek = new string[0];
                        pattern.firstDayOfWeek = "sunday";
                        // The recurrence is also used as dynamic, and each optional member such as
                        // DayOfWeek, Day, Position or Period is checked by reflection on its
                        // runtime type before it is read.
                        dynamic rec = mapitaskobj.Recurrence;
                        // Starts from the library's pattern type name; types not matched below
                        // keep that name, e.g. "Month" stays "Month" when the frequency is neither
                        // monthly nor yearly.
                        pattern.type = mapitaskobj.Recurrence.PatternType.ToString();
                        string freqvalue = mapitaskobj.Recurrence.Frequency.ToString();
                        if (pattern.type == "Day")
                        {
                            pattern.type = "daily";
                        }
                        else if(pattern.type == "Week")
                        {
                            pattern.type = "weekly";
                            pattern.firstDayOfWeek = mapitaskobj.Recurrence.WeekStartDay.ToString().ToLower();
                            // The weekday flags text is lower-cased and split at commas to give
                            // the list of days.
                            PropertyInfo myPropInfoDOW = ((object)mapitaskobj.Recurrence).GetType().GetProperty("DayOfWeek");
                            if (myPropInfoDOW != null)
                            {
                                string day = rec.DayOfWeek.ToString();
                                string[] values = day.ToLower().Split(',');
                                pattern.daysOfWeek = values;                            
                            }
                        }
                        // Month and MonthNth become absolute or relative patterns depending on
                        // whether the frequency is monthly or yearly.
                        if (freqvalue == "Monthly")
                        {
                            if (pattern.type == "Month")
                            {
                                pattern.type = "absoluteMonthly";
                                PropertyInfo DayPropInfo = ((object)mapitaskobj.Recurrence).GetType().GetProperty("Day");
                                if (DayPropInfo != null)
                                {
                                    pattern.dayOfMonth = (int)rec.Day;
                                }
                            }
                            else if (pattern.type == "MonthNth")
                            {
                                pattern.type = "relativeMonthly";
                                PropertyInfo myPropInfoDOW = ((object)mapitaskobj.Recurrence).GetType().GetProperty("DayOfWeek");
                                if (myPropInfoDOW != null)
                                {
                                    string day = rec.DayOfWeek.ToString();
                                    string[] values = day.ToLower().Split(',');
                                    pattern.daysOfWeek = values;
                                }
                            }
                        }
                        else if (freqvalue == "Yearly")
                        {
                            if (pattern.type == "Month")
                            {
                                pattern.type = "absoluteYearly";
                                PropertyInfo DayPropInfo = ((object)mapitaskobj.Recurrence).GetType().GetProperty("Day");
                                if (DayPropInfo != null)
                                {
                                    pattern.dayOfMonth = (int)rec.Day;
                                }
                            }
                            else if (pattern.type == "MonthNth")
                            {
                                pattern.type = "relativeYearly";
                                PropertyInfo myPropInfoDOW = ((object)mapitaskobj.Recurrence).GetType().GetProperty("DayOfWeek");
                                if (myPropInfoDOW != null)
                                {
                                    string day = rec.DayOfWeek.ToString();
                                    string[] values = day.ToLower().Split(',');
                                    pattern.daysOfWeek = values;
                                }
                            }
                            // Yearly patterns take their month number from the recurrence start
                            // date, e.g. a start in March gives 3.
                            pattern.month = mapitaskobj.Recurrence.StartDate.Month;
                        }

                        // Position maps to the week index; "None" and a type without Position both
                        // give "first".
                        PropertyInfo myPropInfoIN = ((object)mapitaskobj.Recurrence).GetType().GetProperty("Position");

                        if (myPropInfoIN != null)
                        {
                            if (rec.Position.ToString() == "None")
                                pattern.index = "first";
                            else if (rec.Position.ToString() == "First")
                                pattern.index = "first";
                            else if (rec.Position.ToString() == "Second")
                                pattern.index = "second";
                            else if (rec.Position.ToString() == "Third")
                                pattern.index = "third";
                            else if (rec.Position.ToString() == "Fourth")
                                pattern.index = "fourth";
                            else if (rec.Position.ToString() == "Fifth")
                                pattern.index = "fifth";
                            else if (rec.Position.ToString() == "Last")
                                pattern.index = "last";
                        }
                        else
                        {
                            pattern.index = "first";
                        }

                        // Period becomes the interval only when the runtime type has that
                        // property; otherwise interval keeps its default.
                        PropertyInfo myPropInfo = ((object)mapitaskobj.Recurrence).GetType().GetProperty("Period");
                        if (myPropInfo != null)
                        {
                            pattern.interval = (int)rec.Period;
                        } 

                        recurrenceRange range = new recurrenceRange();
                        string endType = mapitaskobj.Recurrence.EndType.ToString();
                        // A never-ending or counted range still gets an endDate, written as the
                        // default DateTime date.
                        if (endType == "NeverEnd")
                        {
                            range.type = "noEnd";
                            range.endDate = default(System.DateTime).ToString("yyyy-MM-dd");
                        }
                        else if (endType == "EndAfterDate")
                        {
                            range.type = "endDate";
                            range.endDate = mapitaskobj.Recurrence.EndDate.ToString("yyyy-MM-dd");
                        }
                        else if (endType == "EndAfterNOccurrences")
                        {
                            range.type = "numbered";
                            range.numberOfOccurrences = (int)mapitaskobj.Recurrence.OccurrenceCount;
                            range.endDate = default(System.DateTime).ToString("yyyy-MM-dd");
                        }
                        // Only the date part of the start is sent, as yyyy-MM-dd.
                        range.startDate = mapitaskobj.Recurrence.StartDate.Date.ToString("yyyy-MM-dd");

                        recurrence.pattern = pattern;
                        recurrence.range = range;
                        taskPropertyobj.recurrence = recurrence;
                    }
                    else
                    {
                        recurrence = null;
                        taskPropertyobj.recurrence = recurrence;
                    }
                }
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Recurrence: {0}: {1}", message, DateTime.Now));
            }
        }

        /// <summary>
        /// Reads subtasks from a task property whose descriptor name matches the To Do subtasks
        /// facet and turns them into checklist items; taskPropertyobj always gets a list, empty
        /// when none are found.
        /// </summary>
        private void GetExternalProperty(MapiTask MapiTaskobj, CTaskProperty taskPropertyobj)
        {
            try
            {
                List<CheckListProperty> ChecklistItems = new List<CheckListProperty>();
                taskPropertyobj.checklistItems = new List<CheckListProperty>();
                
                if (MapiTaskobj.Properties != null)
                {
                    foreach (var prop in MapiTaskobj.Properties)
                    {
                        try
                        {
                            // The property value is expected to be JSON text holding a value array
                            // of subtasks.
                            if (prop.Value.Descriptor.Name == "IOpenTypedFacet.Com_Microsoft_Todo_Subtasks")
                            {
                                var str = prop.Value.GetValue()?.ToString();
                                if (str != null)
                                {
                                    // A body without a value array makes data.value null, which
                                    // throws, and that property is logged and skipped.
                                    checkProperty data = JsonConvert.DeserializeObject<checkProperty>(str);
                                    if (data.value.Count > 0)
                                    {
                                        foreach (var value in data.value)
                                        {
                                            CheckListProperty checkList = new CheckListProperty();
                                            checkList.displayName = value.Subject;
                                            checkList.isChecked = value.IsCompleted;
                                            // The completed time is stored as its default ToString
                                            // text.
                                            checkList.checkedDateTime = value.CompletedDateTime.ToString();

                                            ChecklistItems.Add(checkList);
                                        };
                                        // Scanning stops at the first matching property that holds
                                        // at least one subtask.
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            var message = exception.Message;
                            CGraphLogger logger = CGraphLogger.GetInstance();
                            logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Extended Property: {0}: {1}", message, DateTime.Now));
                        }
                    }
                    // The collected items replace the empty list only when at least one was found.
                    if (ChecklistItems.Count > 0)
                    {
                        taskPropertyobj.checklistItems = ChecklistItems;
                    }
                }
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Extented Property: {0}: {1}", message, DateTime.Now));
            }

        }

        /// <summary>
        /// Chooses the task body: plain text is sent as "text" from Body, and every other body
        /// type, Rtf included, is sent as "html" from BodyHtml.
        /// </summary>
        private void GetContentBody(MapiTask mapitaskobj, CTaskProperty taskPropertyobj)
        {
            try
            {
                ContentBody Body = new ContentBody();
                Body.contentType = mapitaskobj.BodyType.ToString();
                if (Body.contentType == "PlainText")
                {
                    Body.contentType = "text";
                    Body.content = mapitaskobj.Body;
                }
                else if (Body.contentType == "Html")
                {
                    Body.contentType = "html";
                    Body.content = mapitaskobj.BodyHtml;
                }
                else if (Body.contentType == "Rtf")
                {
                    Body.content = mapitaskobj.BodyHtml;
                    Body.contentType = "html";
                }
                else
                {
                    Body.content = mapitaskobj.BodyHtml;
                    Body.contentType = "html";
                }
                taskPropertyobj.body = Body;
            }
            catch (Exception exception)
            {
                var message = exception.Message;
                CGraphLogger logger = CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Task Body: {0}: {1}",message, DateTime.Now));
            }
        }
    }
    #endregion
}
