// Stand-in for Aspose.Email (paid, not served): the IMAP client members this suite calls, handing on to MailKit's ImapClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailKit;
using MailKit.Security;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions
    {
        /// <summary>TLS from the first byte on port 993, else STARTTLS where the server offers it.</summary>
        Auto
    }
}

namespace Aspose.Email.Clients.Imap
{
    /// <summary>Connects and logs in on first use; FetchMessage reads from the folder ListMessages last opened.</summary>
    public class ImapClient : IDisposable
    {
        readonly MailKit.Net.Imap.ImapClient m_Client = new MailKit.Net.Imap.ImapClient();
        readonly string m_Host, m_User, m_Password;
        readonly int m_Port;
        IMailFolder m_Folder;

        public ImapClient(string host, string username, string password) : this(host, 0, username, password)
        {
        }

        public ImapClient(string host, int port, string username, string password)
        {
            m_Host = host;
            m_Port = port;
            m_User = username;
            m_Password = password;
        }

        public SecurityOptions SecurityOptions { get; set; } = SecurityOptions.Auto;
        /// <summary>Milliseconds to wait for the connection and the server's greeting.</summary>
        public int GreetingTimeout { get; set; } = 100000;
        /// <summary>Milliseconds per operation.</summary>
        public int Timeout { get; set; } = 100000;

        public string Delimiter
        {
            get { return Connected().PersonalNamespaces[0].DirectorySeparator.ToString(); }
        }

        /// <summary>True when the server accepts the login; a network failure throws.</summary>
        public bool ValidateCredentials()
        {
            try
            {
                Connected();
                return true;
            }
            catch (AuthenticationException)
            {
                return false;
            }
        }

        public ImapFolderInfoCollection ListFolders(bool retrieveFolderInfo)
        {
            return Describe(Connected().GetFolder(m_Client.PersonalNamespaces[0]).GetSubfolders(false), retrieveFolderInfo);
        }

        public ImapFolderInfoCollection ListFolders(string parentFolder, bool retrieveFolderInfo)
        {
            return Describe(Connected().GetFolder(parentFolder).GetSubfolders(false), retrieveFolderInfo);
        }

        public ImapMessageInfoCollection ListMessages(string folderName)
        {
            IMailFolder folder = Connected().GetFolder(folderName);
            folder.Open(FolderAccess.ReadOnly);
            m_Folder = folder;
            ImapMessageInfoCollection messages = new ImapMessageInfoCollection();
            // Only UniqueId is filled in this stub, while Aspose's ImapMessageInfo also carries
            // header details such as the subject and the sender.
            messages.AddRange(folder.Search(MailKit.Search.SearchQuery.All).Select(u => new ImapMessageInfo { UniqueId = u.Id.ToString() }));
            return messages;
        }

        public MailMessage FetchMessage(string uniqueId)
        {
            if (m_Folder == null || !m_Folder.IsOpen)
                throw new InvalidOperationException("No folder is selected.");
            using (MemoryStream stream = new MemoryStream())
            {
                m_Folder.GetMessage(new UniqueId(uint.Parse(uniqueId))).WriteTo(stream);
                stream.Position = 0;
                return MailMessage.Load(stream);
            }
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                Connected().GetFolder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        public void CreateFolder(string folderName)
        {
            FolderNamespace personal = Connected().PersonalNamespaces[0];
            int cut = folderName.LastIndexOf(personal.DirectorySeparator);
            IMailFolder parent = cut < 0 ? m_Client.GetFolder(personal) : m_Client.GetFolder(folderName.Substring(0, cut));
            parent.Create(folderName.Substring(cut + 1), true);
        }

        public void Dispose()
        {
            if (m_Client.IsConnected)
                m_Client.Disconnect(true);
            m_Client.Dispose();
        }

        MailKit.Net.Imap.ImapClient Connected()
        {
            if (!m_Client.IsConnected)
            {
                m_Client.Timeout = GreetingTimeout;
                // The SecurityOptions property is never read here, so MailKit's
                // SecureSocketOptions.Auto is used whatever it holds, unlike Aspose's client,
                // which connects as that property says.
                m_Client.Connect(m_Host, m_Port, SecureSocketOptions.Auto);
            }
            m_Client.Timeout = Timeout;
            if (!m_Client.IsAuthenticated)
                m_Client.Authenticate(m_User, m_Password);
            return m_Client;
        }

        static ImapFolderInfoCollection Describe(IEnumerable<IMailFolder> folders, bool retrieveFolderInfo)
        {
            ImapFolderInfoCollection infos = new ImapFolderInfoCollection();
            foreach (IMailFolder folder in folders)
            {
                bool selectable = (folder.Attributes & (FolderAttributes.NoSelect | FolderAttributes.NonExistent)) == 0;
                if (retrieveFolderInfo && selectable)
                    folder.Status(StatusItems.Count);
                infos.Add(new ImapFolderInfo { Name = folder.FullName, Selectable = selectable, TotalMessageCount = folder.Count });
            }
            return infos;
        }
    }

    public class ImapFolderInfo
    {
        public string Name { get; internal set; }
        public bool Selectable { get; internal set; }
        public int TotalMessageCount { get; internal set; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo>
    {
    }

    public class ImapMessageInfo
    {
        public string UniqueId { get; internal set; }
    }

    public class ImapMessageInfoCollection : List<ImapMessageInfo>
    {
    }
}
