/*
 * Lists directory users through Microsoft Graph REST calls made with RestSharp and a bearer token
 * from the caller, and checks which users have a mailbox by requesting each user's
 * mailboxSettings. GetUsers pages through the whole user list, GetMailBoxUSer narrows that list to
 * users whose mailboxSettings request succeeds, and GetUserDetail fetches one user and then runs
 * ValidateUser for the same mailbox check. Each method wraps its work in a catch-all, reports
 * failures through the ref strErorMessage argument and writes exceptions to the CGraphLogger
 * instance. Every request builds its own RestClient, and no state is kept between calls.
 */
using Microsoft.Exchange.WebServices.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Task = System.Threading.Tasks.Task;
using GraphTokenGenrator;

namespace GraphHandler
{
    public class CUser
    {
        /// <summary>
        /// Returns only users that have a Mail value, a non-empty UserPrincipalName and a
        /// mailboxSettings request that succeeds. strErorMessage is set only by GetUsers or by an
        /// exception outside the per-user loop. Per-user failures are only logged, so a caller can
        /// get a short list with no error text.
        /// </summary>
        public List<CUserProperty> GetMailBoxUSer(string AccessToken, ref string strErorMessage)
        {
            List<CUserProperty> lUserDetails = new List<CUserProperty>();
            try
            {
                var UserList = GetUsers(AccessToken, ref strErorMessage);
                // If GetUsers returns an empty list, all checks are skipped and an empty list is
                // returned. That happens when there are no users, when the token is null or when
                // the first page fails.
                if (UserList.Count > 0)
                {
                    // GetUsers only skips a null token, so this test also stops an empty token
                    // before any per-user requests.
                    if (!string.IsNullOrEmpty(AccessToken))
                    {
                        var MyUserList = UserList.Where(x => x.Mail != null).ToList();
                        foreach (var user in MyUserList)
                        {
                            // The inner try keeps one bad user, such as a failed request whose
                            // body is not JSON, from ending the loop. The error is logged and the
                            // next user is checked.
                            try
                            {
                                if (!string.IsNullOrEmpty(user.UserPrincipalName))
                                {
                                    string uri = COffice365Settings.Graph + "/v1.0/users/" + user.UserPrincipalName + "/mailboxSettings";

                                    var client = new RestClient(uri);
                                    var request = new RestRequest();
                                    request.Method = Method.GET; request.AddHeader("Authorization", "Bearer " + AccessToken);
                                    var response = client.Execute(request);
                                    // Any success status counts as proof that the user has a
                                    // mailbox. The settings body itself is not read.
                                    if (response.IsSuccessful)
                                    {
                                        lUserDetails.Add(user);
                                    }
                                    else
                                    {
                                        // A failed response must carry an error object with code
                                        // and message. If it does not, the parse or the lookup
                                        // throws, and the inner catch logs it instead.
                                        JObject o = JObject.Parse(response.Content); string code = o["error"]["code"].ToString();
                                        string message = o["error"]["message"].ToString();
                                        // Both branches write the same log line, so these two
                                        // codes are logged the same way as any other failure.
                                        if (code == "MailboxNotEnabledForRESTAPI" || code == "Request_ResourceNotFound")
                                        {
                                            var logger = GraphHandler.CGraphLogger.GetInstance();
                                            logger.WriteMigrationLog("Error Occur While checking user have mailbox or not : " + message + " User: " + user.UserPrincipalName + DateTime.Now.ToString());
                                        }
                                        else
                                        {
                                            var logger = GraphHandler.CGraphLogger.GetInstance();
                                            logger.WriteMigrationLog("Error Occur While checking user have mailbox or not : " + message + " User: " + user.UserPrincipalName + DateTime.Now.ToString());
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                                // Builds one text from the exception message and each inner
                                // exception message in order. It then appends the stack trace of
                                // the outer exception, which is kept in exc because ex is moved
                                // down the chain.
                                string strmsg = ex.Message;
                                var exc = ex;
                                while (ex.InnerException != null)
                                {
                                    strmsg += ex.InnerException.Message;
                                    ex = ex.InnerException;
                                }
                                strmsg += "StackTrace" + exc.StackTrace;
                                var logger = GraphHandler.CGraphLogger.GetInstance();
                                logger.WriteMigrationLog(string.Format("Error Occur While checking user have mailbox or not : {0}: {1}", strmsg, DateTime.Now));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strErorMessage = ex.Message;
                string strmsg = ex.Message;
                var exc = ex;
                while (ex.InnerException != null)
                {
                    strmsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strmsg += "StackTrace" + exc.StackTrace;
                var logger = GraphHandler.CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Retrieving mailbox user: {0}: {1}", strmsg, DateTime.Now));
            }

            return lUserDetails;

        }
        public List<CUserProperty> GetUsers(string AccessToken, ref string strErorMessage)
        {
            List<CUserProperty> lUserDetails = new List<CUserProperty>();
            try
            {
                string uNextLink = string.Empty;
                string uri = COffice365Settings.Graph + "/v1.0/users?$top=999";
                do
                {
                    var client = new RestClient(uri);
                    var request = new RestRequest();
                    request.Method = Method.GET;
                    // With a null token no request is made, uNextLink stays empty, and the loop
                    // ends at once with an empty list.
                    if (AccessToken != null)
                    {
                        request.AddHeader("Authorization", "Bearer " + AccessToken);
                        IRestResponse response = client.Execute(request);
                        if (response.IsSuccessful)
                        {
                            JObject o = JObject.Parse(response.Content);
                            // Only these ten fields are copied from each user object, so
                            // lBussinessPhones stays null and Selected stays false. A missing key
                            // casts to null rather than failing.
                            var response1 = o["value"].Select((userDetail) => new CUserProperty
                            {
                                DisplayName = (string)userDetail["displayName"],
                                GivenName = (string)userDetail["givenName"],
                                JobTitle = (string)userDetail["jobTitle"],
                                Mail = (string)userDetail["mail"],
                                MobilePhone = (string)userDetail["mobilePhone"],
                                PreferredLanguage = (string)userDetail["preferredLanguage"],
                                OfficeLocation = (string)userDetail["officeLocation"],
                                UserPrincipalName = (string)userDetail["userPrincipalName"],
                                Surname = (string)userDetail["surname"],
                                id= (string)userDetail["id"]


                            }).ToList();
                            response1.ForEach((userDetail) => lUserDetails.Add(userDetail));
                            // The nextLink value replaces uri as it is, and it carries the paging
                            // position into the next pass.
                            if (o.ContainsKey("@odata.nextLink"))
                            {
                                uNextLink = o["@odata.nextLink"].ToString();
                                uri = uNextLink;
                            }
                            else
                            {
                                uNextLink = string.Empty;uri = "";
                            }
                        }
                        else
                        {
                            // Clearing uNextLink ends the loop after a failed page, so no retry is
                            // made.
                            uNextLink = string.Empty;
                            JObject o = JObject.Parse(response.Content);
                            string errorCode = o["error"]["code"].ToString();
                            string errorDescription = o["error"]["message"].ToString();

                            strErorMessage = "Error: " + errorCode + "\r\nError description: " + errorDescription;
                        }
                    }    
                } while (!string.IsNullOrEmpty(uNextLink));
            }
            catch (Exception ex)
            {
                // An exception during paging, such as a body that is not JSON, also keeps the
                // users gathered so far.
                strErorMessage = ex.Message;
                string strmsg = ex.Message;
                var exc = ex;
                while (ex.InnerException != null)
                {
                    strmsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strmsg += "StackTrace" + exc.StackTrace;
                var logger = GraphHandler.CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Getting Retrieving users: {0}: {1}", strmsg, DateTime.Now));

             
            }
            return lUserDetails;
        }
        /// <summary>
        /// Fetches one user and reports through IsMailboxEnabledUser whether a mailbox exists. The
        /// flag is set to false only when the user request fails. When the user is found but
        /// ValidateUser fails, the flag keeps the caller's value and strErorMessage holds the
        /// mailbox error. On a failed request or an exception, the empty CUserProperty created at
        /// the start is returned.
        /// </summary>
        public CUserProperty GetUserDetail(string UserId, string AccessToken, ref bool IsMailboxEnabledUser, ref string strErorMessage)
        {
            CUserProperty user = new CUserProperty();
            try
            {
                string uri = COffice365Settings.Graph + "/v1.0/users/"+ UserId;
                var client = new RestClient(uri);
                var request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " +AccessToken);
                IRestResponse response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    // Json.NET matches JSON keys to properties without regard to case, so
                    // displayName fills DisplayName. Keys with no matching property are ignored.
                    user = JsonConvert.DeserializeObject<CUserProperty>(response.Content);
                    // The mailbox check runs only after the user is found, and it adds a second
                    // request to mailboxSettings.
                    if (this.ValidateUser(UserId,AccessToken,ref strErorMessage))
                    {
                        IsMailboxEnabledUser = true;
                    }
                }
                else
                {
                    IsMailboxEnabledUser = false;
                    JObject o = JObject.Parse(response.Content);
                    string errorCode = o["error"]["code"].ToString();
                    string errorDescription = o["error"]["message"].ToString();

                    strErorMessage = "ErrorCode:" + errorCode + "\r\nError description: " + errorDescription; 
                }
            }
            catch (Exception ex)
            {
                strErorMessage = ex.Message;
                string strmsg = ex.Message;
                var exc = ex;
                while (ex.InnerException != null)
                {
                    strmsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strmsg += "StackTrace" + exc.StackTrace;
                var logger = GraphHandler.CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Validating user: {0}: {1}", strmsg, DateTime.Now));
            }
            return user;
        }
        /// <summary>
        /// Returns true only when the mailboxSettings request succeeds. For
        /// MailboxNotEnabledForRESTAPI and Request_ResourceNotFound, the message keeps the code.
        /// Other failures keep only the service message. An exception gives false, with its message
        /// in strErorMessage.
        /// </summary>
        private bool ValidateUser(string UserID, string AccessToken, ref string strErorMessage)
        {
            try
            {
                string uri = COffice365Settings.Graph + "/v1.0/users/"+ UserID + "/mailboxSettings";

                var client = new RestClient(uri);
                var request = new RestRequest();
                request.Method = Method.GET;
                request.AddHeader("Authorization", "Bearer " + AccessToken);
                var response = client.Execute(request);
                if (response.IsSuccessful)
                {
                    return true;
                }
                else
                {
                    JObject o = JObject.Parse(response.Content); string code = o["error"]["code"].ToString();
                    string message = o["error"]["message"].ToString();
                    if (code == "MailboxNotEnabledForRESTAPI" || code == "Request_ResourceNotFound")
                    {
                        strErorMessage = "Error_Code: " + code + "\r\nError_Message: " + message;
                    }
                    else
                    {
                        strErorMessage = "Error: Failed" + "\r\nError description: " + message;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                strErorMessage = ex.Message;
                string strmsg = ex.Message;
                var exc = ex;
                while (ex.InnerException != null)
                {
                    strmsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strmsg += "StackTrace" + exc.StackTrace;
                var logger = GraphHandler.CGraphLogger.GetInstance();
                logger.WriteMigrationLog(string.Format("Error Occur While Validating  MAILBOX user: {0}: {1}", strmsg, DateTime.Now));

            }
            return false;
        }
    }
    
}
