/*
 * Drives ImapHandler's Chilkat-based connection and mailbox helpers against a local IMAP server on
 * port 10993, logged in as user1. A static constructor installs a certificate callback before any
 * test runs. Each test then connects, works in a folder with a random 8-character suffix so that
 * it misses data left by earlier runs, and disconnects. The tests cover folder creation and
 * listing, reading back an appended message with its flags, and the error text of a failed login.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using ImapHandler;
using Xunit;

namespace Tests
{
    /// <summary>012 ImapHandler against the dovecot that tests/dovecot.sh starts. The code always
    /// connects with Ssl, so the tests use its TLS port and trust exactly its certificate.</summary>
    public class ImapTests
    {
        /// <summary>
        /// The certificate path comes from RENSATEC_DOVECOT_DIR, or from a fixed directory under
        /// /tmp when that variable is unset.
        /// </summary>
        static readonly string s_CertPath = Path.Combine(Environment.GetEnvironmentVariable("RENSATEC_DOVECOT_DIR") ?? "/tmp/rensatec-dovecot", "cert.pem");

        static ImapTests()
        {
            // Read once here; its hash is then compared during every TLS handshake.
            X509Certificate dovecotCert = X509Certificate.CreateFromCertFile(s_CertPath);
            // Any callback installed earlier is kept and consulted last, so it still gets a say.
            var previous = ServicePointManager.ServerCertificateValidationCallback;
            // Accepts a certificate that passes normal validation, has the same hash as the
            // server's certificate file, or is accepted by the previous callback; anything else is
            // refused.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
                errors == System.Net.Security.SslPolicyErrors.None || (cert != null && cert.GetCertHashString() == dovecotCert.GetCertHashString())
                || (previous != null && previous(sender, cert, chain, errors));
        }

        /// <summary>
        /// Every test logs in to the same host, port and user; only the password varies, so the
        /// wrong-password test can reuse this.
        /// </summary>
        static CImapCredtional Credential(string strPassword)
        {
            return new CImapCredtional { HostName = "127.0.0.1", Port = 10993, UserName = "user1", Password = strPassword };
        }

        static Chilkat.Imap Connect()
        {
            string strError = string.Empty;
            // strError carries the failure text and becomes the assert message, so a failed login
            // shows its reason.
            Chilkat.Imap imap = new CImapConnection().CreateConnectionUsingChilkat(Credential("pass1234"), ref strError);
            Assert.True(imap != null, strError);
            return imap;
        }

        [Fact]
        public void FoldersAreCreatedAndListedWithBackslashPaths()
        {
            // Taking the first 8 characters of an N-format GUID gives 8 hex digits, so a root
            // looks like Run3f2a9c1b and is new on each run.
            string strRoot = "Run" + Guid.NewGuid().ToString("N").Substring(0, 8), strError = string.Empty;
            Chilkat.Imap imap = Connect();
            CMailBoxReadingWriting readingWriting = new CMailBoxReadingWriting();
            Assert.True(readingWriting.CreateFolderUsingChilkat(new CImapFolderInfo { FolderName = strRoot }, imap, ref strError), strError);
            // The child name is built with the server's own separator character.
            Assert.True(readingWriting.CreateFolderUsingChilkat(new CImapFolderInfo { FolderName = strRoot + imap.SeparatorChar + "Sub" }, imap, ref strError), strError);
            // Creating it again fails and says why.
            Assert.False(readingWriting.CreateFolderUsingChilkat(new CImapFolderInfo { FolderName = strRoot }, imap, ref strError));
            Assert.NotEmpty(strError);

            // strError is reset because the failed create above left text in it, and the listing
            // is judged by strError staying empty.
            strError = string.Empty;
            var folders = readingWriting.GetMailboxFoldersUsingChilkat(imap, new CancellationTokenSource(), ref strError);
            Assert.Equal(string.Empty, strError);
            Assert.Contains(folders, f => f.FolderName == "INBOX");
            // FolderId keeps the server's slash separator, while FolderPath is rebuilt with
            // backslashes.
            CImapFolderInfo sub = folders.Single(f => f.FolderId == strRoot + "/Sub");
            Assert.Equal(strRoot + "\\Sub", sub.FolderPath);
            // A newly created folder reports zero items.
            Assert.Equal(0, sub.ItemCount);
            imap.Disconnect();
        }

        [Fact]
        public void AppendedMessageIsReadBackWithSubjectAndFlags()
        {
            string strFolder = "Flags" + Guid.NewGuid().ToString("N").Substring(0, 8), strError = string.Empty;
            Chilkat.Imap imap = Connect();
            Assert.True(imap.CreateMailbox(strFolder), imap.LastErrorText);
            string strMime = "From: a@example.com\r\nTo: b@example.com\r\nSubject: Hello " + strFolder + "\r\nDate: Mon, 1 Jan 2024 10:00:00 +0000\r\n\r\nBody\r\n";
            // The arguments set Seen and Flagged and leave Answered and Draft unset, which the
            // flag checks below match.
            Assert.True(imap.AppendMimeWithFlags(strFolder, strMime, true, true, false, false), imap.LastErrorText);

            var emails = new CMailBoxReadingWriting().GetFolderMessagesUsingChilkat(new CImapFolderInfo { FolderName = strFolder }, imap, ref strError);
            Chilkat.Email email = emails.Single();
            Assert.Equal("Hello " + strFolder, email.Subject);
            // The Date header uses +0000, so the expected LocalDate is that UTC instant shown in
            // the machine's local zone.
            Assert.Equal(new DateTime(2024, 1, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), email.LocalDate);
            // Flags are fetched by UID and lowercased, so the checks ignore how the server
            // capitalises them.
            string strFlags = imap.FetchFlags(email.GetImapUid(), true).ToLower();
            Assert.Contains(@"\seen", strFlags);
            Assert.Contains(@"\flagged", strFlags);
            Assert.DoesNotContain(@"\answered", strFlags);
            Assert.Contains("Body", email.GetMime());
            imap.Disconnect();
        }

        [Fact]
        public void WrongPasswordGivesNoConnectionAndTheServerReason()
        {
            string strError = string.Empty;
            // A refused login returns null instead of a connection, and strError holds the
            // server's reason, which mentions Login.
            Assert.Null(new CImapConnection().CreateConnectionUsingChilkat(Credential("wrong"), ref strError));
            Assert.Contains("Login", strError);
        }
    }
}
