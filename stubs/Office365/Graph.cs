// Stand-in for the Office 365 servers (login, Graph, EWS): the Graph calls (users, mail, contacts, calendars, To Do).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Office365StandIn
{
    static class Graph
    {
        /// <summary>The URL segment of each folder collection, its kind in the store and its items' segment.</summary>
        static readonly Dictionary<string, string[]> s_Kinds = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["mailFolders"] = new[] { "mail", "messages" }, ["contactFolders"] = new[] { "contacts", "contacts" },
            ["calendars"] = new[] { "calendars", "events" }, ["calendarGroups"] = new[] { "calendarGroups", "calendars" },
            ["lists"] = new[] { "todo", "tasks" },
        };

        /// <summary>seg: the path after /v1.0 or /beta, e.g. users/{u}/mailFolders/{id}/messages.</summary>
        internal static void Handle(HttpListenerContext ctx, List<string> seg, string strBody)
        {
            // Only POST is told apart from other methods, so a PATCH or DELETE is handled like a
            // GET here: on a folder it returns the folder unchanged, where Graph would update or
            // delete it.
            bool bPost = ctx.Request.HttpMethod == "POST";
            if (!Program.Authorised(ctx, "graph.microsoft.com"))
            {
                Program.Error(ctx, 401, "InvalidAuthenticationToken", "Access token validation failure. Invalid audience.");
                return;
            }
            // Graph takes requests of up to 4 MB; larger content goes through upload sessions.
            if (strBody.Length > 4 * 1024 * 1024)
            {
                Program.Error(ctx, 413, "RequestEntityTooLarge", "The request exceeds the 4 MB limit.");
                return;
            }
            // The users file's "groups" are all Microsoft 365 (Unified) groups, the ones with a mailbox.
            if (seg.Count == 1 && seg[0].Equals("groups", StringComparison.OrdinalIgnoreCase))
            {
                Program.Reply(ctx, 200, new JObject { ["value"] = new JArray((Program.Users["groups"]?.Values<string>() ?? Enumerable.Empty<string>()).Select(g =>
                    new JObject { ["id"] = Program.UserId(g), ["displayName"] = g.Split('@')[0], ["mail"] = g, ["groupTypes"] = new JArray("Unified") })) }.ToString());
                return;
            }
            if (!seg[0].Equals("users", StringComparison.OrdinalIgnoreCase))
            {
                Program.Error(ctx, 400, "BadRequest", "Resource not found for the segment '" + seg[0] + "'.");
                return;
            }
            if (seg.Count == 1)
            {
                Program.Reply(ctx, 200, new JObject { ["value"] = new JArray(Program.AllUsers().Select(User)) }.ToString());
                return;
            }
            string strUpn = Program.FindUser(seg[1]);
            if (strUpn == null)
            {
                Program.Error(ctx, 404, "Request_ResourceNotFound", $"Resource '{seg[1]}' does not exist or one of its queried reference-property objects are not present.");
                return;
            }
            if (seg.Count == 2)
            {
                Program.Reply(ctx, 200, User(strUpn).ToString());
                return;
            }
            if (!Program.HasMailbox(strUpn))
            {
                Program.Error(ctx, 404, "MailboxNotEnabledForRESTAPI", "The mailbox is either inactive, soft-deleted, or is hosted on-premise.");
                return;
            }
            Store.EnsureMailbox(strUpn);
            if (seg.Count == 3 && seg[2].Equals("mailboxSettings", StringComparison.OrdinalIgnoreCase))
            {
                // Every mailbox gets the same fixed settings, UTC and en-US, whereas Graph returns
                // each user's own mailbox settings.
                Program.Reply(ctx, 200, new JObject { ["timeZone"] = "UTC", ["language"] = new JObject { ["locale"] = "en-US" } }.ToString());
                return;
            }
            // /users/{u}/contacts is the default contact folder's item collection.
            if (seg.Count == 3 && bPost && seg[2].Equals("contacts", StringComparison.OrdinalIgnoreCase))
            {
                CreateItem(ctx, strUpn, "contacts/Contacts", strBody);
                return;
            }
            int iKind = seg[2].Equals("todo", StringComparison.OrdinalIgnoreCase) ? 3 : 2;
            if (seg.Count <= iKind || !s_Kinds.TryGetValue(seg[iKind], out string[] kind))
            {
                Program.Error(ctx, 400, "BadRequest", "Unsupported request: " + string.Join("/", seg));
                return;
            }
            List<string> rest = seg.Skip(iKind + 1).ToList();
            if (rest.Count == 0 || rest[0] == "delta()")
            {
                Folders(ctx, strUpn, kind[0], bPost, strBody, rest.Count > 0);
                return;
            }
            string strFolder = Store.ResolveFolder(strUpn, kind[0], rest[0]);
            if (strFolder == null)
            {
                Program.Error(ctx, 404, "ErrorItemNotFound", "The specified object was not found in the store.");
                return;
            }
            // A GET of an item collection, such as a folder's messages, falls through to the 400
            // below, where Graph would list the items.
            if (rest.Count == 1 && !bPost)
                Program.Reply(ctx, 200, Folder(strUpn, strFolder).ToString());
            else if (rest.Count == 2 && rest[1].Equals("childFolders", StringComparison.OrdinalIgnoreCase))
                Folders(ctx, strUpn, strFolder, bPost, strBody, false);
            else if (rest.Count == 2 && bPost && rest[1].Equals(kind[1], StringComparison.OrdinalIgnoreCase))
                CreateItem(ctx, strUpn, strFolder, strBody);
            else if (rest.Count >= 4 && bPost && rest[1].Equals(kind[1], StringComparison.OrdinalIgnoreCase) && rest[3] == "attachments")
                Attachment(ctx, strUpn, strFolder, rest[2], rest.Count == 5 && rest[4] == "createUploadSession", JObject.Parse(strBody));
            else
                Program.Error(ctx, 400, "BadRequest", "Unsupported request: " + string.Join("/", seg));
        }

        static JObject User(string strUpn)
        {
            string strName = strUpn.Split('@')[0];
            return new JObject
            {
                ["id"] = Program.UserId(strUpn), ["displayName"] = strName, ["givenName"] = strName, ["surname"] = null,
                ["jobTitle"] = null, ["mail"] = strUpn, ["mobilePhone"] = null, ["officeLocation"] = null,
                ["preferredLanguage"] = "en-US", ["userPrincipalName"] = strUpn, ["businessPhones"] = new JArray(),
            };
        }

        static JObject Folder(string strUpn, string strRel)
        {
            string strName = Store.Name(strRel);
            JObject o = new JObject { ["id"] = Store.Id(strRel), ["displayName"] = strName, ["parentFolderId"] = Store.Id(Store.Parent(strRel)) };
            if (strRel.StartsWith("calendar"))
            {
                o["name"] = strName;
                o["changeKey"] = Store.Id(strRel);
                if (strRel.StartsWith("calendars/"))
                {
                    foreach (string strFlag in new[] { "canShare", "canViewPrivateItems", "canEdit", "isTallyingResponses" })
                        o[strFlag] = true;
                    o["isDefaultCalendar"] = strRel == "calendars/Calendar";
                    o["isRemovable"] = strRel != "calendars/Calendar";
                    o["color"] = "auto";
                    o["hexColor"] = "";
                    o["defaultOnlineMeetingProvider"] = "teamsForBusiness";
                    o["allowedOnlineMeetingProviders"] = new JArray("teamsForBusiness");
                    o["owner"] = new JObject { ["name"] = strUpn.Split('@')[0], ["address"] = strUpn };
                }
            }
            if (strRel.StartsWith("todo/"))
                o["wellknownListName"] = strRel == "todo/Tasks" ? "defaultList" : "none";
            return o;
        }

        /// <summary>GET lists the child folders of strParent (a kind alone: the top level); POST makes one.</summary>
        static void Folders(HttpListenerContext ctx, string strUpn, string strParent, bool bPost, string strBody, bool bDelta)
        {
            if (!bPost)
            {
                JObject list = new JObject { ["value"] = new JArray(Store.ChildFolders(strUpn, strParent).Select(f => Folder(strUpn, f))) };
                // The delta token is never read back, so a later delta() call lists every folder
                // again, where Graph returns only the changes since the token.
                if (bDelta) list["@odata.deltaLink"] = ctx.Request.Url.GetLeftPart(UriPartial.Path) + "?$deltatoken=" + Store.Id(DateTime.UtcNow.ToString("o"));
                Program.Reply(ctx, 200, list.ToString());
                return;
            }
            JObject body = JObject.Parse(strBody);
            string strName = (string)(body["displayName"] ?? body["name"]);
            if (string.IsNullOrWhiteSpace(strName))
            {
                Program.Error(ctx, 400, "ErrorInvalidRequest", "The folder name is missing.");
                return;
            }
            string strRel = Store.CreateFolder(strUpn, strParent, strName);
            if (strRel == null)
                Program.Error(ctx, 409, "ErrorFolderExists", "A folder with the specified name already exists.");
            else
                Program.Reply(ctx, 201, Folder(strUpn, strRel).ToString());
        }

        /// <summary>Keeps the body as received; its inline attachments (contentBytes) also become files.</summary>
        static void CreateItem(HttpListenerContext ctx, string strUpn, string strFolder, string strBody)
        {
            JObject item = JObject.Parse(strBody);
            string strRel = Store.SaveItem(strUpn, strFolder, strBody, ".json");
            foreach (JToken attachment in (item["attachments"] as JArray) ?? new JArray())
                if (attachment["contentBytes"] != null)
                    Store.SaveAttachment(strUpn, strRel, (string)attachment["name"], Convert.FromBase64String((string)attachment["contentBytes"]));
            item["id"] = Store.Id(strRel);
            item["parentFolderId"] = Store.Id(strFolder);
            // The reply is the posted body with id and parentFolderId added; Graph also fills in
            // server-set properties such as createdDateTime.
            Program.Reply(ctx, 201, item.ToString());
        }

        /// <summary>An attachment posted whole, or an upload session for one sent in ranges (Upload).</summary>
        static void Attachment(HttpListenerContext ctx, string strUpn, string strFolder, string strItemId, bool bSession, JObject body)
        {
            string strItem = Store.ResolveItem(strUpn, strItemId, ".json");
            if (strItem == null || Store.Parent(strItem) != strFolder)
            {
                Program.Error(ctx, 404, "ErrorItemNotFound", "The specified object was not found in the store.");
                return;
            }
            if (bSession)
            {
                JToken att = body["AttachmentItem"] ?? body["attachmentItem"];
                // The session id only encodes the user, item, name and size, and Upload never
                // checks the expiry given here, unlike Graph, whose upload sessions lapse.
                string strSession = Store.Id(strUpn + "\n" + strItem + "\n" + (string)att["name"] + "\n" + (long)att["size"]);
                Program.Reply(ctx, 201, new JObject
                {
                    ["uploadUrl"] = Program.BaseUrl + "/upload/" + strSession,
                    ["expirationDateTime"] = DateTime.UtcNow.AddHours(1).ToString("o"),
                    ["nextExpectedRanges"] = new JArray("0-"),
                }.ToString());
                return;
            }
            Store.SaveAttachment(strUpn, strItem, (string)body["name"], Convert.FromBase64String((string)body["contentBytes"] ?? ""));
            Program.Reply(ctx, 201, new JObject { ["id"] = Store.Id(strItem + "." + (string)body["name"]), ["name"] = body["name"] }.ToString());
        }

        /// <summary>PUT to an upload URL: one "Content-Range: bytes FROM-TO/SIZE" part of the attachment.</summary>
        internal static void Upload(HttpListenerContext ctx, string strSession)
        {
            string[] session = (Store.Rel(strSession) ?? "").Split('\n');
            string strRange = ctx.Request.Headers["Content-Range"] ?? "";
            string[] range = strRange.Replace("bytes ", "").Split('-', '/');
            if (session.Length != 4 || range.Length != 3 || range[2] != session[3])
            {
                Program.Error(ctx, 400, "InvalidRequest", "Bad upload session or Content-Range '" + strRange + "'.");
                return;
            }
            MemoryStream ms = new MemoryStream();
            ctx.Request.InputStream.CopyTo(ms);
            long lFrom = long.Parse(range[0]), lTo = long.Parse(range[1]), lSize = long.Parse(range[2]);
            if (ms.Length != lTo - lFrom + 1)
            {
                Program.Error(ctx, 400, "InvalidRequest", "The body does not match Content-Range '" + strRange + "'.");
                return;
            }
            Store.SaveAttachment(session[0], session[1], session[2], ms.ToArray(), lFrom);
            if (lTo + 1 >= lSize)
                Program.Reply(ctx, 201, "");
            else
                Program.Reply(ctx, 200, new JObject { ["expirationDateTime"] = DateTime.UtcNow.AddHours(1).ToString("o"), ["nextExpectedRanges"] = new JArray((lTo + 1) + "-") }.ToString());
        }
    }
}
