// Stand-in for Aspose.Email (paid library, not served): licence, MailMessage and options, handing MIME on to MimeKit.
using System;
using System.IO;
using MimeKit;

namespace Aspose.Email
{
    public class License
    {
        /// <summary>
        /// Always refuses: this stand-in holds no vendor key, so no licence signature (the embedded
        /// ones are placeholders) can be verified, and the library stays unlicensed.
        /// </summary>
        public void SetLicense(Stream stream)
        {
            string strLicense = new StreamReader(stream).ReadToEnd();
            bool bHasSignature = strLicense.Contains("<Signature>");
            throw new InvalidOperationException(bHasSignature
                ? "The licence signature cannot be verified; the licence is refused."
                : "The licence has no signature; the licence is refused.");
        }
    }

    public abstract class LoadOptions
    {
    }

    public class MsgLoadOptions : LoadOptions
    {
    }

    public class EmlLoadOptions : LoadOptions
    {
        /// <summary>A winmail.dat part is kept as a plain attachment (MimeKit does not expand it here).</summary>
        public bool PreserveTnefAttachments { get; set; }
    }

    public class MailConversionOptions
    {
        /// <summary>Accepted for the callers; the message is always written as plain MIME, not TNEF.</summary>
        public bool ConvertAsTnef { get; set; }
    }

    /// <summary>
    /// A MIME message held as a MimeKit MimeMessage. Other parts of this stand-in reach the MIME
    /// through the internal MimeMessage property and build one with the internal constructor.
    /// </summary>
    public class MailMessage
    {
        internal MimeMessage MimeMessage { get; }

        internal MailMessage(MimeMessage mimeMessage)
        {
            MimeMessage = mimeMessage;
            IsDraft = mimeMessage.Headers["X-Unsent"]?.Trim() == "1";
        }

        public bool IsDraft { get; set; }

        public static MailMessage Load(Stream stream)
        {
            return new MailMessage(MimeMessage.Load(stream));
        }
    }
}

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Ics
    }
}

// Namespaces the callers import without using a type from them (Aspose.Email.Storage exists through .Pst).
namespace Aspose.Email.Mime
{
    internal static class NamespacePlaceholder { }
}

namespace Aspose.Email.Clients.Pop3
{
    internal static class NamespacePlaceholder { }
}
