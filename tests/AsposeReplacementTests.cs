/*
 * Checks the Aspose.Email types the migration engines call, on inputs built here. WriteMsg saves a
 * .msg with MsgKit, and the first test loads it through MapiMessage and checks the headers,
 * bodies, recipients, attachment and properties the engines read. The second test packs such .msg
 * files and .containerclass marker entries into a zip named mailbox.pst. It opens that zip with
 * PersonalStorage, walks the folder tree depth first, and then checks folder lookup, message
 * extraction and predefined folders. Each test writes under its own GUID-named temp directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace Tests
{
    /// <summary>The Aspose.Email stand-in as the engines use it: .msg items (written here with MsgKit)
    /// read through MapiMessage, and the PST stand-in container walked like CEnumeratingPst.</summary>
    public class AsposeReplacementTests
    {
        /// <summary>
        /// Fixed UTC receive time. WriteMsg sets it as ReceivedOn and sets SentOn five minutes
        /// earlier; the first test compares against it.
        /// </summary>
        static readonly DateTime s_Received = new DateTime(2023, 5, 4, 10, 30, 0, DateTimeKind.Utc);

        /// <summary>
        /// Creates a fresh directory under the temp path, named by a new GUID; nothing in these
        /// tests deletes it afterward.
        /// </summary>
        static string NewDir()
        {
            string strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strDir);
            return strDir;
        }

        /// <summary>
        /// Saves a message with one attachment into strDir, named after strSubject, and returns its
        /// path. The subject also forms the Message-ID, so a subject of Report gives the id checked
        /// in the first test. Two calls with the same subject in one directory write the same file.
        /// </summary>
        static string WriteMsg(string strDir, string strSubject)
        {
            string strPath = Path.Combine(strDir, strSubject + ".msg");
            using (MsgKit.Email email = new MsgKit.Email(new MsgKit.Sender("alice@example.com", "Alice"), strSubject))
            {
                email.Recipients.AddTo("bob@example.com", "Bob");
                email.Recipients.AddCc("carol@example.com", "Carol");
                email.BodyText = "See the figures.";
                email.BodyHtml = "<html><body><p>See the figures.</p></body></html>";
                email.InternetMessageId = "<" + strSubject + "@example.com>";
                email.SentOn = s_Received.AddMinutes(-5);
                email.ReceivedOn = s_Received;
                // The attachment content is UTF-8 text, so the first test can decode BinaryData
                // back to the same string.
                email.Attachments.Add(new MemoryStream(Encoding.UTF8.GetBytes("a,b\n1,2")), "figures.csv");
                email.Save(strPath);
            }
            return strPath;
        }

        [Fact]
        public void MsgIsReadWithTheFieldsTheEnginesUse()
        {
            // Loads the saved file back through MapiMessage with default load options.
            MapiMessage message = MapiMessage.Load(WriteMsg(NewDir(), "Report"), new MsgLoadOptions());

            Assert.Equal("Report", message.Subject);
            Assert.Equal("IPM.Note", message.MessageClass);
            Assert.Equal("<Report@example.com>", message.InternetMessageId);
            // DeliveryTime is converted to UTC before the comparison, so the machine's time zone
            // does not affect the result.
            Assert.Equal(s_Received, message.DeliveryTime.ToUniversalTime());
            // The same instant is also read through the raw property tag with GetValue.
            Assert.Equal(s_Received, (DateTime)message.Properties[0x0E060040].GetValue());
            Assert.Contains("See the figures.", message.Body);
            Assert.Contains("<p>See the figures.</p>", message.BodyHtml);
            // BodyHtml was set alongside BodyText, and the body type reports Html.
            Assert.Equal("Html", message.BodyType.ToString());
            Assert.Equal("alice@example.com", message.SenderSmtpAddress);
            Assert.Equal("Alice", message.SenderName);
            // Recipients come back in the order they were added, and each carries its To or Cc
            // kind as MAPI_TO or MAPI_CC.
            Assert.Equal(new[] { "bob@example.com/MAPI_TO", "carol@example.com/MAPI_CC" }, message.Recipients.Select(x => x.EmailAddress + "/" + x.RecipientType));
            MapiAttachment attachment = message.Attachments.Single();
            Assert.Equal("figures.csv", attachment.LongFileName);
            Assert.Equal("a,b\n1,2", Encoding.UTF8.GetString(attachment.BinaryData));

            // A flagged IMAP message gets importance 2 set as raw bytes, which CEmail reads back as an Int32.
            message.Properties[MapiPropertyTag.PR_IMPORTANCE] = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, BitConverter.GetBytes(2));
            Assert.Equal(2, (int)message.Properties[0x00170003].GetValue());
            // After the flags are set to MSGFLAG_UNMODIFIED alone, the read flag must be absent.
            // The flag text is split on commas so that each flag name is checked separately.
            message.SetMessageFlags(MapiMessageFlags.MSGFLAG_UNMODIFIED);
            Assert.DoesNotContain("MSGFLAG_READ", message.Flags.ToString().Split(',').Select(x => x.Trim()));
            // Round-trips the message through MailMessage and back, and checks that the subject
            // survives both conversions.
            Assert.Equal("Report", MapiMessage.FromMailMessage(message.ToMailMessage(new MailConversionOptions())).Subject);
        }

        [Fact]
        public void PstStandInIsWalkedLikeCEnumeratingPst()
        {
            // The container is a zip file with a .pst name. Entry paths give the folder tree, each
            // .containerclass entry holds its folder's class, and each .msg entry is a message in
            // that folder.
            string strDir = NewDir(), strPst = Path.Combine(strDir, "mailbox.pst");
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>
            {
                { "Inbox/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Inbox/First.msg", File.ReadAllBytes(WriteMsg(strDir, "First")) },
                { "Inbox/Projects/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Inbox/Projects/Second.msg", File.ReadAllBytes(WriteMsg(strDir, "Second")) },
                { "Contacts/.containerclass", Encoding.UTF8.GetBytes("IPF.Contact") }
            };
            // Disposing the archive at the end of the using finishes the zip file before
            // PersonalStorage opens it.
            using (ZipArchive zip = new ZipArchive(File.Create(strPst), ZipArchiveMode.Create))
                foreach (KeyValuePair<string, byte[]> entry in entries)
                    using (Stream stream = zip.CreateEntry(entry.Key).Open())
                        stream.Write(entry.Value, 0, entry.Value.Length);

            using (PersonalStorage pst = PersonalStorage.FromFile(strPst))
            {
                List<KeyValuePair<string, FolderInfo>> folders = new List<KeyValuePair<string, FolderInfo>>();
                // Walks depth first, recording each parent before its children. A folder's name is
                // its ancestors' names joined with a backslash, so Projects under Inbox is
                // recorded as Inbox\Projects.
                void Walk(FolderInfo folder, string strName)
                {
                    folders.Add(new KeyValuePair<string, FolderInfo>(strName, folder));
                    if (folder.HasSubFolders)
                        foreach (FolderInfo subFolder in folder.GetSubFolders())
                            Walk(subFolder, strName + "\\" + subFolder.DisplayName);
                }
                // The root itself is not recorded; the walk starts from its direct children.
                foreach (FolderInfo folder in pst.RootFolder.GetSubFolders())
                    Walk(folder, folder.DisplayName);

                // Folders do not come back in the order they were written: Contacts, written last,
                // comes first. ContentCount counts only a folder's own messages, so Inbox holds
                // First but not Second, which sits in Projects.
                Assert.Equal(new[] { "Contacts/IPF.Contact/0", "Inbox/IPF.Note/1", "Inbox\\Projects/IPF.Note/1" }, folders.Select(x => x.Key + "/" + x.Value.ContainerClass + "/" + x.Value.ContentCount));
                Assert.Equal(0, pst.RootFolder.ContentCount);
                // The EntryIdString of a walked folder is enough to find that folder again through
                // GetFolderById.
                FolderInfo projects = pst.GetFolderById(folders[2].Value.EntryIdString);
                Assert.Equal("Second", pst.ExtractMessage(projects.GetContents().Single()).Subject);
                // The Inbox predefined folder resolves to the same folder the walk recorded as
                // Inbox. JunkEmail, which the container lacks, resolves to null rather than
                // throwing.
                Assert.Equal(folders[1].Value.EntryIdString, pst.GetPredefinedFolder(StandardIpmFolder.Inbox).EntryIdString);
                Assert.Null(pst.GetPredefinedFolder(StandardIpmFolder.JunkEmail));
            }
            // Anything but the zip container, a real PST included, is refused.
            Assert.Throws<InvalidDataException>(() => PersonalStorage.FromFile(Path.Combine(strDir, "First.msg")));
        }
    }
}
