// Stand-in for Aspose.Email (paid library, not served): MapiMessage and its parts, read from .msg with MsgReader (plus the raw property bag) and from MIME with MimeKit.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MsgStorage = MsgReader.Outlook.Storage;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        PlainText,
        Html,
        Rtf
    }

    [Flags]
    public enum MapiMessageFlags
    {
        MSGFLAG_READ = 0x1,
        MSGFLAG_UNMODIFIED = 0x2,
        MSGFLAG_SUBMIT = 0x4,
        MSGFLAG_UNSENT = 0x8,
        MSGFLAG_HASATTACH = 0x10,
        MSGFLAG_FROMME = 0x20,
        MSGFLAG_ASSOCIATED = 0x40,
        MSGFLAG_RESEND = 0x80,
        MSGFLAG_RN_PENDING = 0x100,
        MSGFLAG_NRN_PENDING = 0x200
    }

    public enum MapiRecipientType
    {
        MAPI_TO = 1,
        MAPI_CC = 2,
        MAPI_BCC = 3
    }

    public class MapiRecipient
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
    }

    public class MapiAttachment
    {
        internal MapiAttachment(string name, byte[] data, string mimeType, string contentId, bool bInline)
        {
            DisplayName = LongFileName = FileName = name;
            BinaryData = data;
            MimeTag = mimeType;
            Properties.Set(0x3712001F, contentId);
            Properties.Set(0x7FFE000B, bInline);
        }

        public byte[] BinaryData { get; set; }
        public string MimeTag { get; set; }
        public string DisplayName { get; set; }
        public string LongFileName { get; set; }
        public string FileName { get; set; }
        /// <summary>Holds the content id (0x3712001F) and the inline flag (0x7FFE000B).</summary>
        public MapiPropertyCollection Properties { get; } = new MapiPropertyCollection();
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }

    public class HeaderCollection : NameValueCollection
    {
    }

    /// <summary>What messages, contacts, appointments and tasks share; an item made from a message shares its property bag.</summary>
    public abstract class MapiMessageItemBase
    {
        public MapiPropertyCollection Properties { get; internal set; } = new MapiPropertyCollection();
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public BodyContentType BodyType { get; set; }
        public string[] Categories { get; set; }
        public MapiAttachmentCollection Attachments { get; internal set; } = new MapiAttachmentCollection();

        internal void CopyFrom(MapiMessageItemBase source)
        {
            Properties = source.Properties;
            Subject = source.Subject;
            Body = source.Body;
            BodyHtml = source.BodyHtml;
            BodyType = source.BodyType;
            Categories = source.Categories;
            Attachments = source.Attachments;
        }
    }

    public class MapiMessage : MapiMessageItemBase
    {
        const long PR_MESSAGE_FLAGS = 0x0E070003;
        MimeMessage m_Mime;
        MapiMessageItemBase m_Item;

        public MapiMessage()
        {
            MessageClass = "IPM.Note";
        }

        public string InternetMessageId { get; set; }
        public string MessageClass { get; set; }
        public string SenderName { get; set; }
        public string SenderSmtpAddress { get; set; }
        public string TransportMessageHeaders { get; set; }
        /// <summary>Local time: PR_MESSAGE_DELIVERY_TIME, else the submit time (the Date header for MIME).</summary>
        public DateTime DeliveryTime { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public HeaderCollection Headers { get; } = new HeaderCollection();
        public MapiRecipientCollection Recipients { get; } = new MapiRecipientCollection();

        /// <summary>PR_MESSAGE_FLAGS, cut to the named flags so that ToString lists names.</summary>
        public MapiMessageFlags Flags => (MapiMessageFlags)(Properties.Get<int>(PR_MESSAGE_FLAGS) & 0x3FF);

        public void SetMessageFlags(MapiMessageFlags flags)
        {
            Properties.Set(PR_MESSAGE_FLAGS, (int)flags);
        }

        public static MapiMessage Load(string path, LoadOptions options)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return options is EmlLoadOptions ? FromMime(MimeMessage.Load(stream), false) : FromMsg(stream);
            }
        }

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return FromMime(message.MimeMessage, message.IsDraft);
        }

        /// <summary>Returns a MapiContact, MapiCalendar or MapiTask by message class, else the message itself.</summary>
        public MapiMessageItemBase ToMapiMessageItem()
        {
            string strClass = (MessageClass ?? "").ToUpperInvariant();
            if (m_Item == null)
            {
                // Only contacts, appointments or meetings, and tasks get their own item type here;
                // any other class, such as a note or journal entry, comes back as the message
                // itself, unlike Aspose.Email, which returns item types like MapiNote and
                // MapiJournal for those classes.
                if (strClass.StartsWith("IPM.CONTACT"))
                    m_Item = new MapiContact(this, null);
                else if (strClass.StartsWith("IPM.APPOINTMENT") || strClass.StartsWith("IPM.SCHEDULE.MEETING"))
                    m_Item = new MapiCalendar(this);
                else if (strClass.StartsWith("IPM.TASK"))
                    m_Item = new MapiTask(this);
            }
            return m_Item ?? this;
        }

        /// <summary>A message read from MIME gives back that MIME; any other is written out with MimeKit.</summary>
        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            // In this stub the conversion options are never read, so every call converts the same
            // way, while in Aspose.Email these options change the result, for example by
            // preserving RTF content or converting as TNEF.
            MimeMessage mime = m_Mime;
            if (mime == null)
            {
                mime = new MimeMessage();
                if (!string.IsNullOrEmpty(SenderSmtpAddress))
                    mime.From.Add(new MailboxAddress(SenderName, SenderSmtpAddress));
                foreach (MapiRecipient recipient in Recipients)
                    (recipient.RecipientType == MapiRecipientType.MAPI_CC ? mime.Cc : recipient.RecipientType == MapiRecipientType.MAPI_BCC ? mime.Bcc : mime.To)
                        .Add(new MailboxAddress(recipient.DisplayName, recipient.EmailAddress ?? ""));
                mime.Subject = Subject ?? "";
                if (!string.IsNullOrEmpty(InternetMessageId))
                    mime.MessageId = InternetMessageId.Trim('<', '>');
                DateTime dtSent = Properties.Get<DateTime>(0x00390040);
                if (dtSent > DateTime.MinValue)
                    mime.Date = dtSent;
                int iImportance = Properties.Get<int>(MapiPropertyTag.PR_IMPORTANCE);
                mime.Importance = iImportance == 0 && Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE) ? MessageImportance.Low : iImportance == 2 ? MessageImportance.High : MessageImportance.Normal;
                if (Categories?.Length > 0)
                    mime.Headers.Add("Keywords", string.Join(", ", Categories));
                if ((Flags & MapiMessageFlags.MSGFLAG_UNSENT) != 0)
                    mime.Headers.Add("X-Unsent", "1");
                BodyBuilder builder = new BodyBuilder { TextBody = Body, HtmlBody = BodyHtml };
                foreach (MapiAttachment attachment in Attachments)
                {
                    string strContentId = attachment.Properties.Get<string>(0x3712001F);
                    AttachmentCollection target = string.IsNullOrEmpty(strContentId) ? builder.Attachments : builder.LinkedResources;
                    string strName = attachment.LongFileName ?? attachment.DisplayName ?? "attachment";
                    byte[] data = attachment.BinaryData ?? new byte[0];
                    MimeEntity entity = attachment.MimeTag != null && ContentType.TryParse(attachment.MimeTag, out ContentType contentType)
                        ? target.Add(strName, data, contentType) : target.Add(strName, data);
                    if (!string.IsNullOrEmpty(strContentId))
                        entity.ContentId = strContentId;
                }
                mime.Body = builder.ToMessageBody();
            }
            return new MailMessage(mime) { IsDraft = (Flags & MapiMessageFlags.MSGFLAG_UNSENT) != 0 };
        }

        /// <summary>Reads an Outlook .msg: the fields through MsgReader, the property bag through MsgPropertyReader.</summary>
        internal static MapiMessage FromMsg(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            MapiMessage message = new MapiMessage();
            using (MsgStorage.Message msg = new MsgStorage.Message(new MemoryStream(memory.ToArray()), FileAccess.Read, false))
            {
                memory.Position = 0;
                MapiPropertyCollection properties = MsgPropertyReader.Read(memory, msg.MessageCodePage);
                message.Properties = properties;
                message.MessageClass = properties.Get<string>(0x001A001F) ?? message.MessageClass;
                message.Subject = msg.Subject;
                message.Body = msg.BodyText;
                message.BodyHtml = msg.BodyHtml;
                // PR_NATIVE_BODY_INFO: 1 plain text, 2 RTF, 3 HTML; without it, the body streams present decide.
                int iNativeBody = properties.Get<int>(0x10160003);
                bool bHasHtml = properties.ContainsKey(0x10130102) || properties.ContainsKey(0x1013001F);
                message.BodyType = iNativeBody == 3 || (iNativeBody == 0 && bHasHtml) ? BodyContentType.Html
                                 : iNativeBody == 2 || (iNativeBody == 0 && properties.ContainsKey(0x10090102)) ? BodyContentType.Rtf
                                 : BodyContentType.PlainText;
                message.InternetMessageId = msg.Id;
                message.SenderName = msg.Sender?.DisplayName;
                message.SenderSmtpAddress = msg.Sender?.Email;
                message.TransportMessageHeaders = msg.TransportMessageHeaders;
                message.Categories = msg.Categories?.ToArray();
                message.ReadReceiptRequested = properties.Get<bool>(0x0029000B);
                DateTime dtDelivery = properties.Get<DateTime>(0x0E060040);
                message.DeliveryTime = (dtDelivery > DateTime.MinValue ? dtDelivery : properties.Get<DateTime>(0x00390040)).ToLocalTime();
                foreach (MsgStorage.Recipient recipient in msg.Recipients)
                {
                    MapiRecipientType type = recipient.Type == MsgReader.Outlook.RecipientType.Cc ? MapiRecipientType.MAPI_CC
                                           : recipient.Type == MsgReader.Outlook.RecipientType.To || recipient.Type == null || recipient.Type == MsgReader.Outlook.RecipientType.Unknown ? MapiRecipientType.MAPI_TO
                                           : MapiRecipientType.MAPI_BCC;
                    message.Recipients.Add(new MapiRecipient { EmailAddress = recipient.Email, DisplayName = recipient.DisplayName, RecipientType = type });
                }
                foreach (object item in msg.Attachments)
                {
                    if (item is MsgStorage.Attachment attachment)
                        message.Attachments.Add(new MapiAttachment(attachment.FileName, attachment.Data, attachment.MimeType, attachment.ContentId, attachment.IsInline));
                    else if (item is MsgStorage.Message embedded)
                        using (MemoryStream embeddedStream = new MemoryStream())
                        {
                            embedded.Save(embeddedStream);
                            message.Attachments.Add(new MapiAttachment(embedded.FileName ?? embedded.Subject + ".msg", embeddedStream.ToArray(), "application/vnd.ms-outlook", null, false));
                        }
                }
                if (!string.IsNullOrEmpty(message.TransportMessageHeaders))
                    foreach (Header header in HeaderList.Load(new MemoryStream(Encoding.UTF8.GetBytes(message.TransportMessageHeaders.TrimEnd() + "\r\n\r\n"))))
                        message.Headers.Add(header.Field, header.Value);
                if (message.MessageClass.ToUpperInvariant().StartsWith("IPM.CONTACT"))
                    message.m_Item = new MapiContact(message, msg.Contact);
            }
            return message;
        }

        static MapiMessage FromMime(MimeMessage mime, bool bIsDraft)
        {
            MapiMessage message = new MapiMessage { m_Mime = mime, MessageClass = ClassOf(mime) };
            message.Subject = mime.Subject;
            message.Body = mime.TextBody;
            message.BodyHtml = mime.HtmlBody;
            message.BodyType = mime.HtmlBody != null ? BodyContentType.Html : BodyContentType.PlainText;
            message.InternetMessageId = mime.MessageId != null ? "<" + mime.MessageId + ">" : null;
            MailboxAddress sender = mime.From.Mailboxes.FirstOrDefault() ?? mime.Sender;
            message.SenderName = sender?.Name;
            message.SenderSmtpAddress = sender?.Address;
            message.TransportMessageHeaders = string.Concat(mime.Headers.Select(x => x.Field + ": " + x.Value + "\r\n"));
            foreach (Header header in mime.Headers)
                message.Headers.Add(header.Field, header.Value);
            message.Categories = mime.Headers["Keywords"]?.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();
            message.ReadReceiptRequested = mime.Headers.Contains(HeaderId.DispositionNotificationTo);
            if (mime.Headers.Contains(HeaderId.Date))
            {
                message.DeliveryTime = mime.Date.LocalDateTime;
                message.Properties.Set(0x00390040, mime.Date.UtcDateTime);
                message.Properties.Set(0x0E060040, mime.Date.UtcDateTime);
            }
            message.Properties.Set(MapiPropertyTag.PR_IMPORTANCE, mime.Importance == MessageImportance.Low ? 0 : mime.Importance == MessageImportance.High ? 2 : 1);
            message.Properties.Set(0x0029000B, message.ReadReceiptRequested);
            // A message taken from a mail store counts as read unless it is a draft.
            message.SetMessageFlags(bIsDraft ? MapiMessageFlags.MSGFLAG_UNSENT : MapiMessageFlags.MSGFLAG_READ);
            AddRecipients(message, mime.To, MapiRecipientType.MAPI_TO);
            AddRecipients(message, mime.Cc, MapiRecipientType.MAPI_CC);
            AddRecipients(message, mime.Bcc, MapiRecipientType.MAPI_BCC);
            foreach (MimeEntity entity in mime.BodyParts)
            {
                if (entity is TextPart && !entity.IsAttachment)
                    continue;
                using (MemoryStream data = new MemoryStream())
                {
                    if (entity is MimePart part)
                        part.Content?.DecodeTo(data);
                    else if (entity is MessagePart messagePart)
                        messagePart.Message.WriteTo(data);
                    string strName = (entity as MimePart)?.FileName ?? ((entity as MessagePart)?.Message?.Subject + ".eml");
                    message.Attachments.Add(new MapiAttachment(strName, data.ToArray(), entity.ContentType.MimeType, entity.ContentId, !entity.IsAttachment));
                }
            }
            return message;
        }

        /// <summary>The message class MIME content maps to: delivery and read reports, meeting requests and
        /// cancellations, S/MIME; anything else is IPM.Note.</summary>
        static string ClassOf(MimeMessage mime)
        {
            if (mime.Body is MultipartReport report)
                return string.Equals(report.ReportType, "disposition-notification", StringComparison.OrdinalIgnoreCase) ? "REPORT.IPM.Note.IPNRN"
                     : mime.BodyParts.OfType<MessageDeliveryStatus>().Any(s => s.StatusGroups.Any(g => string.Equals(g["Action"]?.Trim(), "failed", StringComparison.OrdinalIgnoreCase))) ? "REPORT.IPM.Note.NDR"
                     : "REPORT.IPM.Note.DR";
            string strMethod = mime.BodyParts.FirstOrDefault(p => p.ContentType.IsMimeType("text", "calendar"))?.ContentType.Parameters["method"]?.ToUpperInvariant();
            if (strMethod == "REQUEST")
                return "IPM.Schedule.Meeting.Request";
            if (strMethod == "CANCEL")
                return "IPM.Schedule.Meeting.Canceled";
            return mime.Body is MimeKit.Cryptography.MultipartSigned ? "IPM.Note.SMIME.MultipartSigned" : mime.Body is MimeKit.Cryptography.ApplicationPkcs7Mime ? "IPM.Note.SMIME" : "IPM.Note";
        }

        static void AddRecipients(MapiMessage message, InternetAddressList addresses, MapiRecipientType type)
        {
            foreach (MailboxAddress mailbox in addresses.Mailboxes)
                message.Recipients.Add(new MapiRecipient { EmailAddress = mailbox.Address, DisplayName = string.IsNullOrEmpty(mailbox.Name) ? mailbox.Address : mailbox.Name, RecipientType = type });
        }
    }
}
