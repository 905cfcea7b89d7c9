// Stand-in for Aspose.Email (paid, not served): its Exchange Web Services client, speaking EWS SOAP to the given address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Mapi;

namespace Aspose.Email.Clients
{
    /// <summary>A mailbox user with an OAuth access token, which is sent as a bearer token.</summary>
    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string username, string accessToken) : base(username, "")
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; }
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public enum ExchangeFolderType { Calendar, Task }

    /// <summary>Uri is "LENGTH:ID", the form callers cut the EWS folder id out of.</summary>
    public class ExchangeFolderInfo
    {
        public string DisplayName { get; internal set; }
        public string Uri { get; internal set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public class ExchangeMailboxInfo
    {
        public string CalendarUri { get; internal set; }
        public string TasksUri { get; internal set; }
    }

    public interface IEWSClient
    {
        ExchangeMailboxInfo MailboxInfo { get; }
        void AddHeader(string name, string value);
        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType);
        string AppendMessage(string folderUri, MailMessage message);
        string AppendMessage(MailMessage message);
        string MoveItem(string itemUri, string destinationFolderUri);
        string CreateItem(string folderUri, MapiTask task);
    }

    public static class EWSClient
    {
        /// <summary>Connects to the EWS address as the credential's mailbox and reads its mailbox info.</summary>
        public static IEWSClient GetEWSClient(string mailboxUri, NetworkCredential credentials)
        {
            return new EwsSoapClient(mailboxUri, credentials);
        }
    }

    internal class EwsSoapClient : IEWSClient
    {
        static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace M = "http://schemas.microsoft.com/exchange/services/2006/messages";
        static readonly XNamespace T = "http://schemas.microsoft.com/exchange/services/2006/types";

        private readonly string m_strUrl;
        private readonly NetworkCredential m_Credential;
        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();

        internal EwsSoapClient(string strUrl, NetworkCredential credential)
        {
            m_strUrl = strUrl;
            m_Credential = credential;
            MailboxInfo = GetMailboxInfo(credential.UserName);
        }

        public ExchangeMailboxInfo MailboxInfo { get; }

        public void AddHeader(string name, string value) { m_Headers[name] = value; }

        public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
        {
            return new ExchangeMailboxInfo { CalendarUri = GetFolder(Distinguished("calendar", mailboxAddress)).Uri, TasksUri = GetFolder(Distinguished("tasks", mailboxAddress)).Uri };
        }

        public ExchangeFolderInfo GetFolderInfo(string folderUri) => GetFolder(FolderId(folderUri));

        public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo)
        {
            XElement result = Call(new XElement(M + "FindFolder", new XAttribute("Traversal", "Shallow"),
                new XElement(M + "FolderShape", new XElement(T + "BaseShape", "Default")), new XElement(M + "ParentFolderIds", FolderId(parentFolderUri))));
            folderInfo = result.Descendants(T + "Folders").Elements().Select(Folder)
                .FirstOrDefault(f => string.Equals(f.DisplayName, folderName, StringComparison.OrdinalIgnoreCase));
            return folderInfo != null;
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType)
        {
            XElement result = Call(new XElement(M + "CreateFolder", new XElement(M + "ParentFolderId", FolderId(parentFolderUri)),
                new XElement(M + "Folders", new XElement(T + (folderType == ExchangeFolderType.Calendar ? "CalendarFolder" : "TasksFolder"),
                    new XElement(T + "DisplayName", folderName)))));
            return new ExchangeFolderInfo { DisplayName = folderName, Uri = ToUri((string)result.Descendants(T + "FolderId").First().Attribute("Id")) };
        }

        public string AppendMessage(string folderUri, MailMessage message) => CreateItem(FolderId(folderUri), Message(message));

        /// <summary>Without a folder the message goes to the Inbox.</summary>
        public string AppendMessage(MailMessage message) => CreateItem(Distinguished("inbox", m_Credential.UserName), Message(message));

        public string MoveItem(string itemUri, string destinationFolderUri)
        {
            XElement result = Call(new XElement(M + "MoveItem", new XElement(M + "ToFolderId", FolderId(destinationFolderUri)),
                new XElement(M + "ItemIds", new XElement(T + "ItemId", new XAttribute("Id", IdOf(itemUri))))));
            return ToUri((string)result.Descendants(T + "ItemId").First().Attribute("Id"));
        }

        /// <summary>The task as an EWS Task item (elements in the schema's order; unset dates left out).</summary>
        public string CreateItem(string folderUri, MapiTask task)
        {
            XElement item = new XElement(T + "Task", new XElement(T + "Subject", task.Subject),
                new XElement(T + "Body", new XAttribute("BodyType", "Text"), task.Body ?? ""));
            if (task.DateCompleted > DateTime.MinValue) item.Add(new XElement(T + "CompleteDate", task.DateCompleted.ToString("o")));
            if (task.DueDate > DateTime.MinValue) item.Add(new XElement(T + "DueDate", task.DueDate.ToString("o")));
            if (task.StartDate > DateTime.MinValue) item.Add(new XElement(T + "StartDate", task.StartDate.ToString("o")));
            string strStatus = task.Status.ToString();
            item.Add(new XElement(T + "Status", strStatus == "Complete" ? "Completed" : strStatus == "Waiting" ? "WaitingOnOthers" : strStatus));
            return CreateItem(FolderId(folderUri), item);
        }

        private string CreateItem(XElement folderId, XElement item)
        {
            XElement result = Call(new XElement(M + "CreateItem", new XAttribute("MessageDisposition", "SaveOnly"),
                new XElement(M + "SavedItemFolderId", folderId), new XElement(M + "Items", item)));
            return ToUri((string)result.Descendants(T + "ItemId").First().Attribute("Id"));
        }

        private static XElement Message(MailMessage message)
        {
            MemoryStream ms = new MemoryStream();
            message.MimeMessage.WriteTo(ms);
            return new XElement(T + "Message", new XElement(T + "MimeContent", new XAttribute("CharacterSet", "UTF-8"), Convert.ToBase64String(ms.ToArray())));
        }

        private ExchangeFolderInfo GetFolder(XElement folderId)
        {
            XElement result = Call(new XElement(M + "GetFolder", new XElement(M + "FolderShape", new XElement(T + "BaseShape", "Default")),
                new XElement(M + "FolderIds", folderId)));
            return Folder(result.Descendants(M + "Folders").Elements().First());
        }

        private static ExchangeFolderInfo Folder(XElement folder) =>
            new ExchangeFolderInfo { DisplayName = (string)folder.Element(T + "DisplayName"), Uri = ToUri((string)folder.Element(T + "FolderId").Attribute("Id")) };

        private static XElement Distinguished(string strName, string strMailbox) =>
            new XElement(T + "DistinguishedFolderId", new XAttribute("Id", strName), new XElement(T + "Mailbox", new XElement(T + "EmailAddress", strMailbox)));

        private static XElement FolderId(string strUri) => new XElement(T + "FolderId", new XAttribute("Id", IdOf(strUri)));

        private static string ToUri(string strId) => strId.Length + ":" + strId;

        private static string IdOf(string strUri)
        {
            int iColon = strUri.IndexOf(':');
            return strUri.Substring(iColon + 1, Convert.ToInt32(strUri.Substring(0, iColon)));
        }

        /// <summary>Posts one operation as the credential's mailbox; returns its response message or throws its error.</summary>
        private XElement Call(XElement operation)
        {
            // Every request carries an ExchangeImpersonation header naming the credential's own
            // address, and this stub never leaves it out, unlike Aspose's EWS client, which sends
            // no impersonation header until ImpersonateUser is called.
            XElement envelope = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", S), new XAttribute(XNamespace.Xmlns + "m", M), new XAttribute(XNamespace.Xmlns + "t", T),
                new XElement(S + "Header", new XElement(T + "RequestServerVersion", new XAttribute("Version", "Exchange2013_SP1")),
                    new XElement(T + "ExchangeImpersonation", new XElement(T + "ConnectingSID", new XElement(T + "SmtpAddress", m_Credential.UserName)))),
                new XElement(S + "Body", operation));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_strUrl);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            if (m_Credential is OAuthNetworkCredential oauth)
                request.Headers["Authorization"] = "Bearer " + oauth.AccessToken;
            else
                request.Credentials = m_Credential;
            foreach (KeyValuePair<string, string> header in m_Headers)
                request.Headers[header.Key] = header.Value;
            byte[] data = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            using (Stream s = request.GetRequestStream())
                s.Write(data, 0, data.Length);
            XDocument response;
            using (WebResponse r = request.GetResponse())
                response = XDocument.Load(r.GetResponseStream());
            XElement message = response.Descendants(M + "ResponseMessages").Elements().First();
            if ((string)message.Attribute("ResponseClass") == "Error")
                throw new InvalidOperationException((string)message.Element(M + "ResponseCode") + ": " + (string)message.Element(M + "MessageText"));
            return message;
        }
    }
}
