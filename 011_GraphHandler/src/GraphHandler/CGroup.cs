/*
 * This code lists group mailboxes as mail and displayName pairs by sending authenticated GET
 * requests with RestSharp and reading each reply through Json.NET's JObject. Every reply is parsed
 * as JSON before its status is checked, because both the group pages and the error replies are
 * JSON bodies. The caller always gets a list back, possibly partial or empty, and learns of
 * trouble only through the ref error string.
 */
using GraphTokenGenrator;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GraphHandler
{
    /// <summary>
    /// Microsoft 365 groups (the "Unified" kind, which have a group mailbox) for the PST wizard's
    /// mailbox list.
    /// </summary>
    public class CGroup
    {
        /// <summary>
        /// Follows the paging links like CUser.GetUsers. A failed page ends the paging, and the
        /// groups read so far are returned along with the error message.
        /// </summary>
        public List<CGroupProperty> GetGroupMailbox(string AccessToken, ref string strErorMessage)
        {
            List<CGroupProperty> lGroups = new List<CGroupProperty>();
            try
            {
                string uNextLink = string.Empty;
                // This fetches only Unified groups, asks for just the two fields that get copied,
                // and requests up to 999 groups per page.
                string uri = COffice365Settings.Graph + "/v1.0/groups?$filter=groupTypes/any(c:c+eq+'Unified')&$select=mail,displayName&$top=999";
                do
                {
                    var client = new RestClient(uri);
                    var request = new RestRequest();
                    request.Method = Method.GET;
                    request.AddHeader("Authorization", "Bearer " + AccessToken);
                    IRestResponse response = client.Execute(request);
                    // A body that is not JSON, such as an empty reply, throws here and ends in the
                    // catch with the groups gathered so far.
                    JObject o = JObject.Parse(response.Content);
                    if (response.IsSuccessful)
                    {
                        // A group with no mail value gets a null mail, because casting a null
                        // token to string gives null.
                        lGroups.AddRange(o["value"].Select(group => new CGroupProperty { mail = (string)group["mail"], displayName = (string)group["displayName"] }));
                        uNextLink = o.ContainsKey("@odata.nextLink") ? o["@odata.nextLink"].ToString() : string.Empty;
                        // The next link is a complete URL, so it replaces the whole URI for the
                        // next request.
                        uri = uNextLink;
                    }
                    else
                    {
                        uNextLink = string.Empty;
                        // Clearing the link stops the loop after the first failed page.
                        strErorMessage = "Error: " + o["error"]["code"] + "\r\nError description: " + o["error"]["message"];
                    }
                } while (!string.IsNullOrEmpty(uNextLink));
            }
            catch (Exception ex)
            {
                strErorMessage = ex.Message;
                string strmsg = ex.Message;
                // exc keeps the outer exception, so the stack trace logged comes from that one
                // even after ex has walked down to the innermost cause.
                var exc = ex;
                while (ex.InnerException != null)
                {
                    strmsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strmsg += "StackTrace" + exc.StackTrace;
                CGraphLogger.GetInstance().WriteMigrationLog(string.Format("Error Occur While Getting Group mailboxes: {0}: {1}", strmsg, DateTime.Now));
            }
            return lGroups;
        }
    }

    public class CGroupProperty
    {
        public string mail { get; set; }
        public string displayName { get; set; }
    }
}
