// Stand-in for the Office 365 servers (login, Graph, EWS): the EWS SOAP operations (folders, items).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Office365StandIn
{
    /// <summary>
    /// POST /EWS/Exchange.asmx: GetFolder, FindFolder, CreateFolder, CreateItem and MoveItem, on the
    /// mailbox named by the ExchangeImpersonation header or else by X-AnchorMailbox. Folder and item
    /// ids are the store's; a created item is kept as its XML element as received.
    /// </summary>
    static class Ews
    {
        static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace M = "http://schemas.microsoft.com/exchange/services/2006/messages";
        static readonly XNamespace T = "http://schemas.microsoft.com/exchange/services/2006/types";

        static readonly Dictionary<string, string> s_FolderElement = new Dictionary<string, string>
        {
            ["mail"] = "Folder", ["contacts"] = "ContactsFolder", ["calendars"] = "CalendarFolder", ["todo"] = "TasksFolder", ["calendarGroups"] = "Folder",
        };
        static readonly Dictionary<string, string> s_FolderClass = new Dictionary<string, string>
        {
            ["mail"] = "IPF.Note", ["contacts"] = "IPF.Contact", ["calendars"] = "IPF.Appointment", ["todo"] = "IPF.Task", ["calendarGroups"] = "IPF.Appointment",
        };

        internal static void Handle(HttpListenerContext ctx, string strBody)
        {
            if (!Program.Authorised(ctx, "outlook.office365.com"))
            {
                Program.Reply(ctx, 401, "", "text/plain");
                return;
            }
            XDocument request = XDocument.Parse(strBody);
            XElement operation = request.Root.Element(S + "Body").Elements().First();
            string strOperation = operation.Name.LocalName;
            // Only an SmtpAddress in the impersonation header is read, while Exchange Online also
            // accepts PrincipalName, SID and PrimarySmtpAddress there. For an app-only token,
            // Exchange Online requires that header and does not accept X-AnchorMailbox alone.
            string strUser = (string)request.Root.Element(S + "Header")?.Descendants(T + "SmtpAddress").FirstOrDefault() ?? ctx.Request.Headers["X-AnchorMailbox"];
            string strUpn = strUser == null ? null : Program.FindUser(strUser);
            List<XElement> messages = new List<XElement>();
            if (strUpn == null || !Program.HasMailbox(strUpn))
                messages.Add(Fail(strOperation, "ErrorNonExistentMailbox", "The SMTP address has no mailbox associated with it."));
            else
            {
                Store.EnsureMailbox(strUpn);
                messages.AddRange(Operation(strUpn, operation));
            }
            // No SOAP header is returned, while Exchange puts ServerVersionInfo there.
            XElement response = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body",
                new XElement(M + (strOperation + "Response"), new XAttribute(XNamespace.Xmlns + "m", M), new XAttribute(XNamespace.Xmlns + "t", T),
                    new XElement(M + "ResponseMessages", messages))));
            Program.Reply(ctx, 200, new XDocument(new XDeclaration("1.0", "utf-8", null), response).ToString(), "text/xml");
        }

        static IEnumerable<XElement> Operation(string strUpn, XElement op)
        {
            string strOp = op.Name.LocalName;
            switch (strOp)
            {
                case "GetFolder":
                    foreach (XElement id in op.Element(M + "FolderIds").Elements())
                        yield return FolderResult(strOp, strUpn, FolderOf(strUpn, id), rel => new XElement(M + "Folders", FolderElement(rel, true)));
                    break;
                case "FindFolder":
                    foreach (XElement id in op.Element(M + "ParentFolderIds").Elements())
                        yield return FolderResult(strOp, strUpn, FolderOf(strUpn, id), rel =>
                        {
                            List<string> children = Store.ChildFolders(strUpn, rel).ToList();
                            return new XElement(M + "RootFolder", new XAttribute("TotalItemsInView", children.Count), new XAttribute("IncludesLastItemInRange", "true"),
                                new XElement(T + "Folders", children.Select(c => FolderElement(c, true))));
                        });
                    break;
                case "CreateFolder":
                    string strParent = FolderOf(strUpn, op.Element(M + "ParentFolderId").Elements().First());
                    foreach (XElement folder in op.Element(M + "Folders").Elements())
                    {
                        string strRel = strParent == null ? null : Store.CreateFolder(strUpn, strParent, (string)folder.Element(T + "DisplayName"));
                        yield return strParent == null ? Fail(strOp, "ErrorFolderNotFound", "The specified folder could not be found in the store.")
                            : strRel == null ? Fail(strOp, "ErrorFolderExists", "A folder with the specified name already exists.")
                            : Ok(strOp, new XElement(M + "Folders", FolderElement(strRel, false)));
                    }
                    break;
                case "CreateItem":
                    // Without SavedItemFolderId, EWS saves a created item in Drafts.
                    XElement target = op.Element(M + "SavedItemFolderId")?.Elements().First();
                    string strFolder = target == null ? "mail/Drafts" : FolderOf(strUpn, target);
                    foreach (XElement item in op.Element(M + "Items").Elements())
                        yield return FolderResult(strOp, strUpn, strFolder, rel =>
                            new XElement(M + "Items", ItemElement(item.Name.LocalName, Store.SaveItem(strUpn, rel, item.ToString(), ".xml"))));
                    break;
                case "MoveItem":
                    string strTo = FolderOf(strUpn, op.Element(M + "ToFolderId").Elements().First());
                    foreach (XElement id in op.Element(M + "ItemIds").Elements())
                    {
                        string strItem = Store.ResolveItem(strUpn, (string)id.Attribute("Id"), ".xml");
                        yield return strItem == null ? Fail(strOp, "ErrorItemNotFound", "The specified object was not found in the store.")
                            : FolderResult(strOp, strUpn, strTo, rel => new XElement(M + "Items", ItemElement("Item", Store.MoveItem(strUpn, strItem, rel))));
                    }
                    break;
                default:
                    yield return Fail(strOp, "ErrorInvalidOperation", "The stand-in does not serve " + strOp + ".");
                    break;
            }
        }

        /// <summary>A t:FolderId or t:DistinguishedFolderId as the store's folder, or null.</summary>
        static string FolderOf(string strUpn, XElement id) => Store.ResolveFolder(strUpn, null, (string)id.Attribute("Id") ?? "");

        static XElement FolderResult(string strOp, string strUpn, string strRel, Func<string, XElement> result) =>
            strRel == null ? Fail(strOp, "ErrorFolderNotFound", "The specified folder could not be found in the store.") : Ok(strOp, result(strRel));

        static XElement FolderElement(string strRel, bool bFull)
        {
            string strKind = strRel.Split('/')[0];
            // The ChangeKey here and in ItemElement is a fixed value, so it never changes when the
            // folder or item does, unlike in Exchange.
            XElement folder = new XElement(T + s_FolderElement[strKind], new XElement(T + "FolderId", new XAttribute("Id", Store.Id(strRel)), new XAttribute("ChangeKey", "AQAAAA==")));
            if (bFull)
                folder.Add(new XElement(T + "ParentFolderId", new XAttribute("Id", Store.Id(Store.Parent(strRel)))),
                    new XElement(T + "FolderClass", s_FolderClass[strKind]), new XElement(T + "DisplayName", Store.Name(strRel)));
            return folder;
        }

        static XElement ItemElement(string strType, string strRel) =>
            new XElement(T + strType, new XElement(T + "ItemId", new XAttribute("Id", Store.Id(strRel)), new XAttribute("ChangeKey", "AQAAAA==")));

        static XElement Ok(string strOp, XElement result) =>
            new XElement(M + (strOp + "ResponseMessage"), new XAttribute("ResponseClass", "Success"), new XElement(M + "ResponseCode", "NoError"), result);

        static XElement Fail(string strOp, string strCode, string strText) =>
            new XElement(M + (strOp + "ResponseMessage"), new XAttribute("ResponseClass", "Error"),
                new XElement(M + "MessageText", strText), new XElement(M + "ResponseCode", strCode));
    }
}
