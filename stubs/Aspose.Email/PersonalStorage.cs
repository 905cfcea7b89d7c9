// Stand-in for Aspose.Email (paid library, not served): PersonalStorage reads no real PST. It opens a stand-in
// container: a zip file whose folders are the PST's folders; each folder holds a ".containerclass" text file with
// its container class (e.g. "IPF.Note", "IPF.Contact", "IPF.Appointment", "IPF.Task") and its items as Outlook
// .msg files, read through MsgReader. A folder's entry id is its path in the zip ("Inbox/Projects"; the root is "/").
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum StandardIpmFolder
    {
        Unspecified,
        Inbox,
        DeletedItems,
        Contacts,
        Appointments,
        Notes,
        Journal,
        SentItems,
        Tasks,
        Drafts,
        JunkEmail
    }

    public class MessageInfo
    {
        internal MessageInfo(string entryId)
        {
            EntryIdString = entryId;
        }

        public string EntryIdString { get; }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
    }

    public class FolderInfo
    {
        readonly PersonalStorage m_Storage;

        public FolderInfo()
        {
        }

        internal FolderInfo(PersonalStorage storage, string entryId)
        {
            m_Storage = storage;
            EntryIdString = entryId;
        }

        public string EntryIdString { get; }
        public string DisplayName => EntryIdString == PersonalStorage.RootId ? m_Storage.Name : EntryIdString.Split('/').Last();
        public string ContainerClass => m_Storage.ReadText(Prefix + PersonalStorage.ContainerClassFile)?.Trim() ?? "";
        public int ContentCount => GetContents().Count;
        public bool HasSubFolders => GetSubFolders().Count > 0;
        string Prefix => EntryIdString == PersonalStorage.RootId ? "" : EntryIdString + "/";

        public FolderInfoCollection GetSubFolders()
        {
            FolderInfoCollection folders = new FolderInfoCollection();
            folders.AddRange(m_Storage.FolderIds().Where(x => x.StartsWith(Prefix) && x.IndexOf('/', Prefix.Length) < 0).Select(x => new FolderInfo(m_Storage, x)));
            return folders;
        }

        public MessageInfoCollection GetContents()
        {
            MessageInfoCollection contents = new MessageInfoCollection();
            contents.AddRange(m_Storage.EntryNames().Where(x => x.StartsWith(Prefix) && x.IndexOf('/', Prefix.Length) < 0 && x.EndsWith(".msg", StringComparison.OrdinalIgnoreCase)).Select(x => new MessageInfo(x)));
            return contents;
        }
    }

    public class PersonalStorage : IDisposable
    {
        internal const string RootId = "/";
        internal const string ContainerClassFile = ".containerclass";

        /// <summary>Standard folders are found by their usual display names among the top-level folders.</summary>
        static readonly Dictionary<StandardIpmFolder, string> s_StandardNames = new Dictionary<StandardIpmFolder, string>
        {
            { StandardIpmFolder.Inbox, "Inbox" }, { StandardIpmFolder.DeletedItems, "Deleted Items" }, { StandardIpmFolder.Contacts, "Contacts" },
            { StandardIpmFolder.Appointments, "Calendar" }, { StandardIpmFolder.Notes, "Notes" }, { StandardIpmFolder.Journal, "Journal" },
            { StandardIpmFolder.SentItems, "Sent Items" }, { StandardIpmFolder.Tasks, "Tasks" }, { StandardIpmFolder.Drafts, "Drafts" },
            { StandardIpmFolder.JunkEmail, "Junk Email" }
        };

        ZipArchive m_Archive;
        Dictionary<string, ZipArchiveEntry> m_Entries = new Dictionary<string, ZipArchiveEntry>();
        /// <summary>Every folder the entries lie in, as "A", "A/B", ... (the root is not listed).</summary>
        SortedSet<string> m_FolderIds = new SortedSet<string>(StringComparer.Ordinal);

        internal string Name { get; private set; }

        public static PersonalStorage FromFile(string path)
        {
            FileStream stream = File.OpenRead(path);
            try
            {
                PersonalStorage storage = new PersonalStorage { Name = Path.GetFileNameWithoutExtension(path), m_Archive = new ZipArchive(stream, ZipArchiveMode.Read) };
                foreach (ZipArchiveEntry entry in storage.m_Archive.Entries.Where(x => x.Name != ""))
                {
                    string[] parts = entry.FullName.Replace('\\', '/').TrimStart('/').Split('/');
                    storage.m_Entries[string.Join("/", parts)] = entry;
                    for (int i = 1; i < parts.Length; i++)
                        storage.m_FolderIds.Add(string.Join("/", parts.Take(i)));
                }
                return storage;
            }
            catch (InvalidDataException)
            {
                stream.Dispose();
                throw new InvalidDataException(path + " is not a PST stand-in container (a zip of folders holding .msg items); real PST files are not read.");
            }
        }

        public FolderInfo RootFolder => new FolderInfo(this, RootId);

        public FolderInfo GetFolderById(string entryId)
        {
            // Entry ids here are paths inside the zip, so an entry id taken from a real PST
            // through Aspose.Email is never found and gives ArgumentException in this stub.
            if (entryId == RootId || FolderIds().Contains(entryId))
                return new FolderInfo(this, entryId);
            throw new ArgumentException("No folder with entry id '" + entryId + "'.");
        }

        /// <summary>Returns null when the container has no such folder.</summary>
        public FolderInfo GetPredefinedFolder(StandardIpmFolder folder)
        {
            return s_StandardNames.TryGetValue(folder, out string strName)
                ? RootFolder.GetSubFolders().FirstOrDefault(x => string.Equals(x.DisplayName, strName, StringComparison.OrdinalIgnoreCase))
                : null;
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            lock (m_Entries)
            {
                using (Stream stream = m_Entries[messageInfo.EntryIdString].Open())
                    return MapiMessage.FromMsg(stream);
            }
        }

        public void Dispose()
        {
            m_Archive?.Dispose();
            m_Archive = null;
        }

        internal IEnumerable<string> EntryNames()
        {
            return m_Entries.Keys;
        }

        internal IEnumerable<string> FolderIds()
        {
            return m_FolderIds;
        }

        internal string ReadText(string entryName)
        {
            lock (m_Entries)
            {
                if (!m_Entries.TryGetValue(entryName, out ZipArchiveEntry entry))
                    return null;
                using (StreamReader reader = new StreamReader(entry.Open()))
                    return reader.ReadToEnd();
            }
        }
    }
}
