// Stand-in for the Office 365 servers (login, Graph, EWS): the mailboxes, kept on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Office365StandIn
{
    /// <summary>
    /// DATA_FOLDER/UPN/KIND/FOLDER/SUBFOLDER/... holds one folder per mailbox folder, where KIND is
    /// mail, contacts, calendars, calendarGroups or todo. Each item is one file named by its id
    /// (ITEM.json as received from Graph, ITEM.xml as received from EWS); its attachments are the
    /// files ITEM.NAME beside it. A folder's or item's id is its path under UPN, base64url-encoded,
    /// so ids need no table and outlive a restart.
    /// </summary>
    static class Store
    {
        internal static string DataFolder;

        /// <summary>Well-known names (Graph's, which EWS shares) and the folder each one is.</summary>
        static readonly Dictionary<string, string> s_WellKnown = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["inbox"] = "mail/Inbox", ["sentitems"] = "mail/Sent Items", ["drafts"] = "mail/Drafts",
            ["deleteditems"] = "mail/Deleted Items", ["junkemail"] = "mail/Junk Email", ["outbox"] = "mail/Outbox",
            ["archive"] = "mail/Archive", ["contacts"] = "contacts/Contacts", ["calendar"] = "calendars/Calendar",
            ["tasks"] = "todo/Tasks", ["mycalendars"] = "calendarGroups/My Calendars",
        };

        internal static void EnsureMailbox(string strUpn)
        {
            foreach (string strRel in s_WellKnown.Values)
                Directory.CreateDirectory(PathOf(strUpn, strRel));
        }

        internal static string PathOf(string strUpn, string strRel) =>
            Path.Combine(new[] { DataFolder, Safe(strUpn) }.Concat(strRel.Split('/')).ToArray());

        internal static string Id(string strRel) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(strRel)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        internal static string Rel(string strId)
        {
            try
            {
                string s = strId.Replace('-', '+').Replace('_', '/');
                string strRel = Encoding.UTF8.GetString(Convert.FromBase64String(s + new string('=', (4 - s.Length % 4) % 4)));
                return strRel.Split('/').Any(p => p == "" || p == "." || p == "..") ? null : strRel;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>A name as a file name: characters no file system takes (and ".", "..") become '_'.</summary>
        internal static string Safe(string strName)
        {
            string strSafe = new string((strName ?? "").Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' || c == ':' ? '_' : c).ToArray()).Trim();
            return strSafe == "." || strSafe == ".." ? "_" : strSafe;
        }

        /// <summary>
        /// The folder a reference names: a well-known name, or a folder id of this kind (kind null:
        /// any kind). The id of KIND alone is the root that holds the top-level folders.
        /// </summary>
        internal static string ResolveFolder(string strUpn, string strKind, string strRef)
        {
            string strRel = s_WellKnown.TryGetValue(strRef, out string strKnown) ? strKnown : Rel(strRef);
            if (strRel == null || (strKind != null && strRel.Split('/')[0] != strKind)) return null;
            return Directory.Exists(PathOf(strUpn, strRel)) ? strRel : null;
        }

        internal static IEnumerable<string> ChildFolders(string strUpn, string strRel) =>
            Directory.GetDirectories(PathOf(strUpn, strRel)).OrderBy(d => d).Select(d => strRel + "/" + Path.GetFileName(d));

        /// <summary>Makes a child folder; null when one of that name is there already.</summary>
        internal static string CreateFolder(string strUpn, string strParentRel, string strName)
        {
            string strRel = strParentRel + "/" + Safe(strName);
            if (Safe(strName) == "" || Directory.Exists(PathOf(strUpn, strRel))) return null;
            Directory.CreateDirectory(PathOf(strUpn, strRel));
            return strRel;
        }

        /// <summary>Writes a new item as received; returns its path under the user.</summary>
        internal static string SaveItem(string strUpn, string strFolderRel, string strContent, string strExtension)
        {
            string strRel = strFolderRel + "/" + Guid.NewGuid().ToString("N");
            File.WriteAllText(PathOf(strUpn, strRel) + strExtension, strContent, Encoding.UTF8);
            return strRel;
        }

        /// <summary>The item an id names (with the file extension its file has), or null.</summary>
        internal static string ResolveItem(string strUpn, string strId, string strExtension)
        {
            string strRel = Rel(strId);
            return strRel != null && strRel.Contains("/") && File.Exists(PathOf(strUpn, strRel) + strExtension) ? strRel : null;
        }

        /// <summary>Writes data into the attachment file ITEM.NAME at the given offset.</summary>
        internal static void SaveAttachment(string strUpn, string strItemRel, string strName, byte[] data, long lOffset = 0)
        {
            using (FileStream fs = new FileStream(PathOf(strUpn, strItemRel) + "." + Safe(strName), FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
            {
                fs.Seek(lOffset, SeekOrigin.Begin);
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>Moves an item and its attachment files to another folder; returns its new path.</summary>
        internal static string MoveItem(string strUpn, string strItemRel, string strFolderRel)
        {
            string strName = strItemRel.Substring(strItemRel.LastIndexOf('/') + 1);
            string strSource = PathOf(strUpn, strItemRel);
            foreach (string strFile in Directory.GetFiles(Path.GetDirectoryName(strSource), strName + ".*"))
                File.Move(strFile, Path.Combine(PathOf(strUpn, strFolderRel), Path.GetFileName(strFile)));
            return strFolderRel + "/" + strName;
        }

        internal static string Name(string strRel) => strRel.Substring(strRel.LastIndexOf('/') + 1);

        internal static string Parent(string strRel) => strRel.Contains("/") ? strRel.Substring(0, strRel.LastIndexOf('/')) : strRel;
    }
}
