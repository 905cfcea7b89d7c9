// Stand-in for Chilkat .NET (not served): Imap, Mailboxes, MessageSet and Email with only the members this suite calls, handing on to MailKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

namespace Chilkat
{
    /// <summary>IMAP client: methods return false or null on failure and leave the reason in LastErrorText.</summary>
    public class Imap
    {
        readonly MailKit.Net.Imap.ImapClient m_Client = new MailKit.Net.Imap.ImapClient();
        IMailFolder m_Folder;
        string m_Separator;

        /// <summary>True: TLS from the first byte (implicit, as on port 993); false: a plain connection.</summary>
        public bool Ssl { get; set; }
        /// <summary>0 keeps the default port for Ssl (993, else 143).</summary>
        public int Port { get; set; }
        /// <summary>The whole message is always fetched, attachments included.</summary>
        public bool AutoDownloadAttachments { get; set; }
        /// <summary>When false, fetching a message sets its \Seen flag.</summary>
        public bool PeekMode { get; set; }
        public string LastErrorText { get; private set; } = string.Empty;
        public string SelectedMailbox { get; private set; } = string.Empty;
        public int NumMessages { get { return m_Folder == null ? 0 : m_Folder.Count; } }

        /// <summary>The hierarchy separator of the last listing (or the server's), unless set.</summary>
        public string SeparatorChar
        {
            get { return m_Separator ?? (m_Client.IsAuthenticated && m_Client.PersonalNamespaces.Count > 0 ? m_Client.PersonalNamespaces[0].DirectorySeparator.ToString() : "/"); }
            set { m_Separator = value; }
        }

        /// <summary>The library itself unlocks any code for its trial; so does this stand-in.</summary>
        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }

        public bool Connect(string hostname)
        {
            return Run("Connect", () =>
            {
                if (m_Client.IsConnected)
                    m_Client.Disconnect(true);
                m_Folder = null;
                SelectedMailbox = string.Empty;
                m_Client.Connect(hostname, Port, Ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            });
        }

        /// <summary>One login attempt, as one call of the library makes: SASL PLAIN where offered, else LOGIN.</summary>
        public bool Login(string login, string password)
        {
            return Run("Login", () =>
            {
                if (m_Client.AuthenticationMechanisms.Contains("PLAIN"))
                    m_Client.Authenticate(new SaslMechanismPlain(login, password));
                else
                {
                    m_Client.AuthenticationMechanisms.Clear();
                    m_Client.Authenticate(login, password);
                }
            });
        }

        public bool IsConnected()
        {
            return m_Client.IsConnected;
        }

        public bool IsLoggedIn()
        {
            return m_Client.IsAuthenticated;
        }

        public bool Disconnect()
        {
            m_Folder = null;
            SelectedMailbox = string.Empty;
            return Run("Disconnect", () => { if (m_Client.IsConnected) m_Client.Disconnect(true); });
        }

        /// <summary>LIST reference pattern: '*' matches anything, '%' anything but the separator.</summary>
        public Mailboxes ListMailboxes(string reference, string wildcardedMailbox)
        {
            Mailboxes mailboxes = null;
            // This stub sends no LIST with the pattern: it fetches every folder of the first
            // personal namespace and matches names here by regex, so shared and other namespaces
            // are never listed, unlike Chilkat's LIST; the reference is joined to the pattern with
            // no separator added.
            Run("ListMailboxes", () =>
            {
                FolderNamespace personal = m_Client.PersonalNamespaces[0];
                string sep = personal.DirectorySeparator.ToString();
                Regex pattern = new Regex("^" + Regex.Escape(reference + wildcardedMailbox).Replace("\\*", ".*").Replace("%", "[^" + Regex.Escape(sep) + "]*") + "$", RegexOptions.IgnoreCase);
                List<string> names = m_Client.GetFolders(personal).Select(f => f.FullName).Where(n => pattern.IsMatch(n)).ToList();
                m_Separator = sep;
                mailboxes = new Mailboxes(names);
            });
            return mailboxes;
        }

        public bool SelectMailbox(string mailbox)
        {
            m_Folder = null;
            SelectedMailbox = string.Empty;
            return Run("SelectMailbox", () =>
            {
                IMailFolder folder = m_Client.GetFolder(mailbox);
                folder.Open(FolderAccess.ReadWrite);
                m_Folder = folder;
                SelectedMailbox = mailbox;
            });
        }

        public bool CreateMailbox(string mailbox)
        {
            return Run("CreateMailbox", () =>
            {
                // IMAP's CREATE refuses an existing name; MailKit would take it as done.
                if (m_Client.GetFolders(m_Client.PersonalNamespaces[0]).Any(f => string.Equals(f.FullName, mailbox, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("Mailbox already exists: " + mailbox);
                FolderNamespace personal = m_Client.PersonalNamespaces[0];
                int cut = mailbox.LastIndexOf(personal.DirectorySeparator);
                IMailFolder parent = cut < 0 ? m_Client.GetFolder(personal) : m_Client.GetFolder(mailbox.Substring(0, cut));
                parent.Create(mailbox.Substring(cut + 1), true);
            });
        }

        public MessageSet GetAllUids()
        {
            return Search("ALL", true);
        }

        /// <summary>Only the criteria "ALL" is understood.</summary>
        public MessageSet Search(string criteria, bool bUid)
        {
            MessageSet set = null;
            Run("Search", () =>
            {
                if (!string.Equals(criteria.Trim(), "ALL", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("Search criteria not supported: " + criteria);
                IMailFolder folder = SelectedFolder();
                set = new MessageSet(bUid ? folder.Search(SearchQuery.All).Select(u => u.Id).ToList() : Enumerable.Range(1, folder.Count).Select(i => (uint)i).ToList());
            });
            return set;
        }

        public Email FetchSingle(uint msgId, bool bUid)
        {
            Email email = null;
            Run("FetchSingle", () =>
            {
                IMailFolder folder = SelectedFolder();
                UniqueId uid = bUid ? new UniqueId(msgId) : folder.Fetch(new[] { (int)msgId - 1 }, MessageSummaryItems.UniqueId).Single().UniqueId;
                MimeMessage message = folder.GetMessage(uid);
                if (!PeekMode)
                    folder.AddFlags(uid, MessageFlags.Seen, true);
                email = new Email(message, uid.Id);
            });
            return email;
        }

        /// <summary>The message's flags as the server reports them, e.g. "\Seen \Flagged".</summary>
        public string FetchFlags(uint msgId, bool bUid)
        {
            string flags = null;
            Run("FetchFlags", () =>
            {
                IMailFolder folder = SelectedFolder();
                IMessageSummary summary = bUid
                    ? folder.Fetch(new[] { new UniqueId(msgId) }, MessageSummaryItems.Flags).Single()
                    : folder.Fetch(new[] { (int)msgId - 1 }, MessageSummaryItems.Flags).Single();
                List<string> names = new List<string>();
                // Flags come out in this fixed order, followed by keywords, not in the order of
                // the server's response as Chilkat gives it.
                foreach (MessageFlags flag in new[] { MessageFlags.Seen, MessageFlags.Answered, MessageFlags.Flagged, MessageFlags.Deleted, MessageFlags.Draft, MessageFlags.Recent })
                    if ((summary.Flags.GetValueOrDefault() & flag) != 0)
                        names.Add("\\" + flag);
                names.AddRange(summary.Keywords);
                flags = string.Join(" ", names);
            });
            return flags;
        }

        public bool AppendMail(string mailbox, Email email)
        {
            return Run("AppendMail", () => m_Client.GetFolder(mailbox).Append(email.Message));
        }

        public bool AppendMimeWithFlags(string mailbox, string mimeText, bool seen, bool flagged, bool answered, bool draft)
        {
            return Run("AppendMimeWithFlags", () =>
            {
                MessageFlags flags = (seen ? MessageFlags.Seen : 0) | (flagged ? MessageFlags.Flagged : 0) | (answered ? MessageFlags.Answered : 0) | (draft ? MessageFlags.Draft : 0);
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(mimeText)))
                    m_Client.GetFolder(mailbox).Append(MimeMessage.Load(stream), flags);
            });
        }

        /// <summary>The capabilities the server announced, as one CAPABILITY line (MailKit's names upper-cased).</summary>
        public string Capability()
        {
            string line = null;
            Run("Capability", () =>
            {
                // Names are MailKit's enum names upper-cased, so a capability whose enum name
                // differs from its wire name, such as QuickResync for QRESYNC, won't match in
                // HasCapability, unlike Chilkat, which returns the server's own response.
                IEnumerable<string> caps = Enum.GetValues(typeof(MailKit.Net.Imap.ImapCapabilities)).Cast<MailKit.Net.Imap.ImapCapabilities>()
                    .Where(c => c != 0 && (m_Client.Capabilities & c) == c).Select(c => c.ToString().ToUpperInvariant());
                line = "* CAPABILITY " + string.Join(" ", caps.Concat(m_Client.AuthenticationMechanisms.Select(m => "AUTH=" + m)));
            });
            return line;
        }

        public bool HasCapability(string name, string capabilityResponse)
        {
            return (capabilityResponse ?? string.Empty).Split(' ', '\r', '\n').Any(c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>GETQUOTAROOT as JSON: {"QUOTAROOT":{"mailbox":"..","root":".."}}; null where the server has no QUOTA.</summary>
        public string GetQuotaRoot(string mailbox)
        {
            string json = null;
            Run("GetQuotaRoot", () =>
            {
                FolderQuota quota = m_Client.GetFolder(mailbox).GetQuota();
                json = "{\"QUOTAROOT\":{\"mailbox\":\"" + JsonEscape(mailbox) + "\",\"root\":\"" + JsonEscape(quota.QuotaRoot == null ? string.Empty : quota.QuotaRoot.FullName) + "\"}}";
            });
            return json;
        }

        static string JsonEscape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
                sb.Append(c == '"' || c == '\\' ? "\\" + c : c < ' ' ? string.Format("\\u{0:x4}", (int)c) : c.ToString());
            return sb.ToString();
        }

        IMailFolder SelectedFolder()
        {
            if (m_Folder == null || !m_Folder.IsOpen)
                throw new InvalidOperationException("No mailbox is selected.");
            return m_Folder;
        }

        /// <summary>Calls on one object from several threads run one at a time, as the library's do
        /// (MailKit's client takes one command at a time).</summary>
        bool Run(string method, Action action)
        {
            lock (m_Client)
            {
                try
                {
                    action();
                    LastErrorText = string.Empty;
                    return true;
                }
                catch (Exception ex)
                {
                    LastErrorText = method + ": " + ex.Message;
                    return false;
                }
            }
        }
    }

    public class Mailboxes
    {
        readonly List<string> m_Names;

        internal Mailboxes(List<string> names)
        {
            m_Names = names;
        }

        public int Count { get { return m_Names.Count; } }

        public string GetName(int index)
        {
            return index >= 0 && index < m_Names.Count ? m_Names[index] : null;
        }
    }

    public class MessageSet
    {
        readonly List<uint> m_Ids;

        internal MessageSet(List<uint> ids)
        {
            m_Ids = ids;
        }

        public int Count { get { return m_Ids.Count; } }

        public uint GetId(int index)
        {
            return index >= 0 && index < m_Ids.Count ? m_Ids[index] : 0xFFFFFFFF;
        }
    }

    public class Email
    {
        readonly uint m_Uid;

        internal Email(MimeMessage message, uint uid)
        {
            Message = message;
            m_Uid = uid;
        }

        internal MimeMessage Message { get; }

        public string Subject { get { return Message.Subject ?? string.Empty; } }

        public DateTime LocalDate { get { return Message.Date.LocalDateTime; } }

        public uint GetImapUid()
        {
            return m_Uid;
        }

        public string GetMime()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Message.WriteTo(stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
