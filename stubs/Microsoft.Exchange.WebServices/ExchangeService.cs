// Stand-in for Microsoft.Exchange.WebServices (EWS Managed API, not served): the called members, speaking EWS SOAP over HTTPS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ConnectingIdType { PrincipalName, SID, SmtpAddress }

    public enum SendInvitationsMode { SendToNone, SendOnlyToAll, SendToAllAndSaveCopy }

    public abstract class ExchangeCredentials
    {
        internal abstract void Apply(HttpWebRequest request);
    }

    /// <summary>An OAuth access token, sent as a bearer token.</summary>
    public sealed class OAuthCredentials : ExchangeCredentials
    {
        private readonly string m_strToken;

        public OAuthCredentials(string token) { m_strToken = token; }

        internal override void Apply(HttpWebRequest request) { request.Headers["Authorization"] = "Bearer " + m_strToken; }
    }

    public sealed class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType idType, string id) { IdType = idType; Id = id; }

        public ConnectingIdType IdType { get; set; }
        public string Id { get; set; }
    }

    public sealed class FolderId
    {
        public FolderId(string uniqueId) { UniqueId = uniqueId; }

        public string UniqueId { get; }
    }

    public sealed class MimeContent
    {
        public MimeContent(string characterSet, byte[] content) { CharacterSet = characterSet; Content = content; }

        public string CharacterSet { get; set; }
        public byte[] Content { get; set; }
    }

    /// <summary>An EWS response message whose ResponseClass is Error.</summary>
    public class ServiceResponseException : Exception
    {
        /// <summary>
        /// ErrorCode holds the response code as a string here, whereas in the EWS Managed API it is
        /// the ServiceError enum.
        /// </summary>
        public ServiceResponseException(string code, string message) : base(message + " (" + code + ")") { ErrorCode = code; }

        public string ErrorCode { get; }
    }

    public class ExchangeService
    {
        internal static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
        internal static readonly XNamespace M = "http://schemas.microsoft.com/exchange/services/2006/messages";
        internal static readonly XNamespace T = "http://schemas.microsoft.com/exchange/services/2006/types";

        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }
        public IDictionary<string, string> HttpHeaders { get; } = new Dictionary<string, string>();

        /// <summary>Posts one operation and returns its response message, throwing on an error.</summary>
        internal XElement Call(XElement operation)
        {
            // The requested version is always Exchange2013_SP1 here, while the library sends the
            // ExchangeVersion given to the ExchangeService constructor.
            XElement header = new XElement(S + "Header", new XElement(T + "RequestServerVersion", new XAttribute("Version", "Exchange2013_SP1")));
            if (ImpersonatedUserId != null)
                header.Add(new XElement(T + "ExchangeImpersonation", new XElement(T + "ConnectingSID", new XElement(T + ImpersonatedUserId.IdType.ToString(), ImpersonatedUserId.Id))));
            XElement envelope = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", S), new XAttribute(XNamespace.Xmlns + "m", M),
                new XAttribute(XNamespace.Xmlns + "t", T), header, new XElement(S + "Body", operation));

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            Credentials?.Apply(request);
            foreach (KeyValuePair<string, string> h in HttpHeaders)
                request.Headers[h.Key] = h.Value;
            byte[] data = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            using (Stream s = request.GetRequestStream())
                s.Write(data, 0, data.Length);
            XDocument response;
            // An HTTP failure such as a 401 surfaces as the WebException from GetResponse, while
            // the library wraps it in a ServiceRequestException.
            using (WebResponse r = request.GetResponse())
                response = XDocument.Load(r.GetResponseStream());
            // Only the first response message is checked, while the library examines every one.
            XElement message = response.Descendants(M + "ResponseMessages").Elements().First();
            if ((string)message.Attribute("ResponseClass") == "Error")
                throw new ServiceResponseException((string)message.Element(M + "ResponseCode"), (string)message.Element(M + "MessageText"));
            return message;
        }
    }

    public class Appointment
    {
        private readonly ExchangeService m_Service;

        public Appointment(ExchangeService service) { m_Service = service; }

        public MimeContent MimeContent { get; set; }

        /// <summary>Creates the appointment (from its MIME content) in the folder.</summary>
        public void Save(FolderId destinationFolderId, SendInvitationsMode sendInvitationsMode)
        {
            XNamespace m = ExchangeService.M, t = ExchangeService.T;
            // Only MimeContent is sent, while the library's Save also sends any other property set
            // on the appointment.
            XElement item = new XElement(t + "CalendarItem");
            if (MimeContent != null)
                item.Add(new XElement(t + "MimeContent", new XAttribute("CharacterSet", MimeContent.CharacterSet ?? "UTF-8"), Convert.ToBase64String(MimeContent.Content)));
            m_Service.Call(new XElement(m + "CreateItem", new XAttribute("SendMeetingInvitations", sendInvitationsMode.ToString()),
                new XElement(m + "SavedItemFolderId", new XElement(t + "FolderId", new XAttribute("Id", destinationFolderId.UniqueId))),
                new XElement(m + "Items", item)));
        }
    }
}
