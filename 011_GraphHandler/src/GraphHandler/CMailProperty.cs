/*
 * These classes hold no logic; they carry message and folder values between C# objects and JSON. A
 * message nests ContentBody, Flag with three DTime values, Recipient lists, headers, inline
 * Attachments and SingleExtendedProperty entries. LargeAttachments and LargeAttachmentsProperty
 * form a separate, smaller body. That body describes a file's name, size and inline status before
 * the content is sent, so it carries no content bytes. DTime, ContentBody, Recipient,
 * EmailAdddress and SingleExtendedProperty are shared with the event classes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GraphHandler
{
    /// <summary>
    /// Graph JSON bodies of mail folders and messages. Property names are the JSON names; the few
    /// that Graph spells with "@odata." carry a JsonProperty attribute.
    /// </summary>
    public class CMailFolderPropery
    {
        public string id { get; set; }
        public string displayName { get; set; }
    }

    public class CEmailProperty
    {
        public string[] categories { get; set; }
        public string lastModifiedDateTime { get; set; }
        public string createdDateTime { get; set; }
        public string sentDateTime { get; set; }
        public string receivedDateTime { get; set; }
        public ContentBody body { get; set; }
        public string importance { get; set; }
        public List<InternetMessageHeaders> internetMessageHeaders { get; set; }
        public bool isDraft { get; set; }
        public string subject { get; set; }
        public string internetMessageId { get; set; }
        public bool isReadReceiptRequested { get; set; }
        public bool isRead { get; set; }
        public Flag flag { get; set; }
        public List<Attachments> attachments { get; set; }
        public bool hasAttachments { get; set; }
        /// <summary>
        /// This is typed object, so whatever JSON value arrives is kept as the deserializer builds
        /// it rather than forced to a string.
        /// </summary>
        public object conversationId { get; set; }
        public List<SingleExtendedProperty> singleValueExtendedProperties { get; set; }
        public List<Recipient> toRecipients { get; set; }
        public List<Recipient> ccRecipients { get; set; }
        public List<Recipient> bccRecipients { get; set; }
        public Recipient sender { get; set; }
        public Recipient from { get; set; }
        public bool isDeliveryReceiptRequested { get; set; }
    }

    public class Flag
    {
        public string flagStatus { get; set; }
        /// <summary>
        /// The flag's start, due and completed times each carry their own time zone.
        /// </summary>
        public DTime startDateTime { get; set; }
        public DTime dueDateTime { get; set; }
        public DTime completedDateTime { get; set; }
    }

    /// <summary>dateTime is given a DateTime or an already formatted string.</summary>
    public class DTime
    {
        public object dateTime { get; set; }
        public string timeZone { get; set; }
    }

    public class ContentBody
    {
        public string contentType { get; set; }
        public string content { get; set; }
    }

    /// <summary>A file attachment sent inline in a message or event body.</summary>
    public class Attachments
    {
        [JsonProperty("@odata.type")]
        public string odataType { get; set; }
        [JsonProperty("@odata.mediaContentType")]
        public string odatamediaContentType { get; set; }
        public string name { get; set; }
        public string contentType { get; set; }
        /// <summary>
        /// The file content travels as a string inside the JSON, so the whole file is held in
        /// memory with the message.
        /// </summary>
        public string contentBytes { get; set; }
        /// <summary>
        /// contentId and isInline together mark an attachment that the body shows in place rather
        /// than as a separate file.
        /// </summary>
        public string contentId { get; set; }
        public bool isInline { get; set; }
    }

    /// <summary>Body of createUploadSession for an attachment too large to send inline.</summary>
    public class LargeAttachments
    {
        /// <summary>
        /// This serializes under the name as spelled here, with a capital A, since it has no
        /// JsonProperty attribute.
        /// </summary>
        public LargeAttachmentsProperty AttachmentItem { get; set; }
    }

    public class LargeAttachmentsProperty
    {
        /// <summary>
        /// Every new instance starts as a file item unless the caller changes it.
        /// </summary>
        public string attachmentType { get; set; } = "file";
        public string name { get; set; }
        /// <summary>
        /// This is a long, so the declared size can exceed what an int holds.
        /// </summary>
        public long size { get; set; }
        public string contentId { get; set; }
        public bool isInline { get; set; }
    }

    public class InternetMessageHeaders
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    public class SingleExtendedProperty
    {
        public string id { get; set; }
        /// <summary>
        /// The value is typed object, so both strings and other JSON values fit the same entry.
        /// </summary>
        public object value { get; set; }
    }

    public class Recipient
    {
        public EmailAdddress emailAddress { get; set; }
    }

    public class EmailAdddress
    {
        public string address { get; set; }
        public string name { get; set; }
    }
}
