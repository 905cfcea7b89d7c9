/*
 * Builds PST to Office 365 jobs on disk with the suite's own writers, runs TrackerEXE.exe under
 * mono, and reads the results back from the fixture's DataFolder and the job's session history
 * XML. The static constructor writes one PST container (a zip of .msg entries and .containerclass
 * markers) before the class is first used. MakeJob wraps that file in a project, a job-list entry
 * and a JobInfo.json carrying a CFilters from Filter. Tracker blocks until the process exits.
 * Sessions, Pst, Folder and Items read back what the run recorded and delivered. The last test
 * instead writes an IMAP to IMAP job with MakeImapJob against a local IMAP server, to check how
 * TrackerEXE handles its argument and a stale session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using CCommonClass;
using CLoud_Interfaces;
using GraphTokenGenrator;
using ImapHandler;
using ImapToImapImplementation;
using PstToOffice365Implementation;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>A PST job made with the suite's own writers (as the PST wizard writes it) and run as the
    /// scheduled task runs it: TrackerEXE.exe "project,job,0", which starts OMigrationBackend.exe; the
    /// items land in the Office 365 stand-in.</summary>
    public class PstToOffice365JobTests : IClassFixture<Office365StandInFixture>
    {
        // One PST path every run: the trial allows one PST per module and remembers it.
        static readonly string s_strPst = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PstToOffice365JobTests", "mailbox.pst");
        /// <summary>
        /// One hour before today's midnight, which is 23:00 yesterday. It falls inside the filter
        /// window from yesterday to tomorrow, while Old.msg, dated 2001, falls outside it.
        /// </summary>
        static readonly DateTime s_Received = DateTime.Today.AddHours(-1);
        readonly Office365StandInFixture m_O365;

        /// <summary>
        /// A static constructor runs once, before the class is first used, so every test here reads
        /// the same freshly written PST.
        /// </summary>
        static PstToOffice365JobTests() { WritePst(); }

        public PstToOffice365JobTests(Office365StandInFixture o365) { m_O365 = o365; }

        /// <summary>
        /// Returns the item it was given, so it can be chained inside the dictionary initializer.
        /// The generic type keeps Contact, Appointment and Task as their own types, so the Save
        /// bound afterwards is theirs rather than Email's.
        /// </summary>
        static T Stamp<T>(T item, DateTime received, bool bAttachment = false) where T : MsgKit.Email
        {
            // New message ids every run, so the skip-incremental database of an earlier run skips none.
            item.InternetMessageId = "<" + Guid.NewGuid() + "@pst.test>";
            item.SentOn = received;
            item.ReceivedOn = received;
            item.BodyText = "Body of " + item.Subject;
            if (bAttachment)
                item.Attachments.Add(new MemoryStream(Encoding.UTF8.GetBytes("a,b\n1,2")), "figures.csv");
            return item;
        }

        /// <summary>Contact, Appointment and Task hide Email.Save with their own, so each is saved through its own type.</summary>
        static byte[] Msg(Action<Stream> save)
        {
            // The caller's Save writes into the memory stream; ToArray copies the bytes out before
            // the stream is disposed.
            using (MemoryStream stream = new MemoryStream())
            {
                save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>The PST stand-in container: nested mail folders, a folder over the trial's 50, contacts, a calendar and tasks.</summary>
        static void WritePst()
        {
            MsgKit.Sender sender = new MsgKit.Sender("carol@example.com", "Carol");
            // Keys are zip entry paths: the folder path, then either ".containerclass" holding the
            // folder's class (IPF.Note, IPF.Contact and so on) or an item. Old Mail holds only its
            // marker and the Big subfolder.
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>
            {
                { "Inbox/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Inbox/New.msg", Msg(Stamp(new MsgKit.Email(sender, "New"), s_Received, true).Save) },
                { "Inbox/Old.msg", Msg(Stamp(new MsgKit.Email(sender, "Old"), new DateTime(2001, 1, 1, 10, 0, 0), true).Save) },
                { "Inbox/Projects/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Inbox/Projects/Plan.msg", Msg(Stamp(new MsgKit.Email(sender, "Plan"), s_Received).Save) },
                { "Sent Items/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Sent Items/Reply.msg", Msg(Stamp(new MsgKit.Email(sender, "Reply"), s_Received).Save) },
                { "Old Mail/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Old Mail/Big/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Contacts/.containerclass", Encoding.UTF8.GetBytes("IPF.Contact") },
                { "Contacts/Dave.msg", Msg(Stamp(new MsgKit.Contact(sender, "Dave Jones") { GivenName = "Dave", SurName = "Jones" }, s_Received).Save) },
                { "Calendar/.containerclass", Encoding.UTF8.GetBytes("IPF.Appointment") },
                { "Calendar/Review.msg", Msg(Stamp(new MsgKit.Appointment(sender, "Review") { Location = "Room 1", MeetingStart = s_Received.AddDays(1), MeetingEnd = s_Received.AddDays(1).AddHours(1) }, s_Received).Save) },
                { "Tasks/.containerclass", Encoding.UTF8.GetBytes("IPF.Task") },
                { "Tasks/Report.msg", Msg(Stamp(new MsgKit.Task(sender, "Report") { StartDate = s_Received, DueDate = s_Received.AddDays(2) }, s_Received).Save) },
            };
            // 55 messages in one folder, 5 over the per-folder limit of 50; the first test expects
            // TotalItems 55 and ProcessedItems 50.
            for (int i = 0; i < 55; i++)
                entries.Add($"Old Mail/Big/{i}.msg", Msg(Stamp(new MsgKit.Email(sender, "Big " + i), s_Received).Save));
            Directory.CreateDirectory(Path.GetDirectoryName(s_strPst));
            // File.Create overwrites an earlier run's file. The ZipArchive takes over the file
            // stream and disposes it when the archive is disposed, which completes the zip.
            using (ZipArchive zip = new ZipArchive(File.Create(s_strPst), ZipArchiveMode.Create))
                foreach (KeyValuePair<string, byte[]> entry in entries)
                    using (Stream stream = zip.CreateEntry(entry.Key).Open())
                        stream.Write(entry.Value, 0, entry.Value.Length);
        }

        static CFilters Filter(bool bEmailOnly = false, CDate dates = null, string strSeparateFolder = null)
        {
            // Email is always selected; bEmailOnly turns off contacts, calendars and tasks.
            // SkipIncremental makes a second session skip items already migrated.
            return new CFilters { ItemFilter = new Citems { Email = true, Contact = !bEmailOnly, Calendar = !bEmailOnly, Task = !bEmailOnly }, DateFilter = dates, SkipIncremental = true, SeparateFolder = strSeparateFolder, UploadingTime = 10 };
        }

        /// <summary>The project, the job in its list and its JobInfo.json, with every folder CEnumeratingPst lists.</summary>
        static CProjectJobId MakeJob(string strName, string strUser, string strSecret, CFilters filter)
        {
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), strName);
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Project " + strName, ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            new CReadWriteProjectJobs().WriteProjectJob(id.m_strProjectId, new CJobDetail { JobName = strName, JobGuid = id.m_strJobId, DeleteStatus = "", CloudService = CModules.PSTOST_To_OFFICE365.ToString() });
            // Source path and PST id are both the shared PST path; the destination carries the
            // fixture's tenant and client id with whichever secret the test passes.
            CMapping mapping = new CMapping
            {
                SourceDetail = new CSource { SourcePath = s_strPst, SourcePstId = s_strPst },
                DestinationDetail = new CDestination { MailId = strUser, DestinationType = "Office365", CredtionalInfo = new CCredtionalInfo { TenantId = Office365StandInFixture.Tenant, ClientId = Office365StandInFixture.ClientId, ClientSecret = strSecret } },
            };
            // Enumeration fills the mapping before it is written, so the JobInfo.json written next
            // carries the enumerated folder list.
            new CEnumeratingPst().EnumeratePst(new List<CMapping> { mapping });
            new CjobInfoWriter().WriteJobJson(new CJobInfoDetail
            {
                SourceName = "Pst/Ost", DestinationName = "Office365", SelectedPstInfo = new List<CMapping> { mapping }, Selectedfilter = filter,
                jobSummary = new CJobScheduleInfo { DeleteStatus = "", CreationDate = DateTime.Now.ToString(), JobSummary = "" },
            }, id);
            return id;
        }

        static int Tracker(string strArgument)
        {
            // Started under mono with the base directory as working directory, so the relative
            // TrackerEXE.exe resolves there. The quotes keep "project,job,0" as one argument.
            using (Process tracker = Process.Start(new ProcessStartInfo("mono", $"TrackerEXE.exe \"{strArgument}\"") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                // Waits up to 300000 ms (five minutes) and fails the test if the process has not
                // exited; ExitCode is read only after the exit.
                Assert.True(tracker.WaitForExit(300000));
                return tracker.ExitCode;
            }
        }

        static List<CMigrationSession> Sessions(CProjectJobId id)
        {
            List<CMigrationSession> sessions = new List<CMigrationSession>();
            // ReadJobHistory fills the list it is passed rather than returning one.
            new CReadWriteJobHistory().ReadJobHistory(sessions, id.m_strProjectId, id.m_strJobId);
            return sessions;
        }

        /// <summary>
        /// Session folders sit beside the job history file as SessionHistory/Session_N, numbered
        /// from 1 as the tests read them.
        /// </summary>
        static string SessionFolder(CProjectJobId id, int iSession) =>
            Path.Combine(Path.GetDirectoryName(CPathHandle.GetJobHistoryPath(id.m_strProjectId, id.m_strJobId)), "SessionHistory", "Session_" + iSession);

        /// <summary>
        /// Single throws unless the summary holds exactly one MigratedPst element.
        /// </summary>
        static XElement Pst(CProjectJobId id, int iSession) =>
            XDocument.Load(Path.Combine(SessionFolder(id, iSession), "MigrationSummary.xml")).Descendants("MigratedPst").Single();

        /// <summary>
        /// Reads the per-mailbox file mailbox_&lt;user&gt;.xml. Single throws
        /// InvalidOperationException when no folder has that SourceFolder, and the filter test
        /// relies on this.
        /// </summary>
        static XElement Folder(CProjectJobId id, int iSession, string strUser, string strSourceFolder) =>
            XDocument.Load(Path.Combine(SessionFolder(id, iSession), "MigratedSummaryDetails", "mailbox_" + strUser + ".xml"))
                .Descendants("Migratedfolder").Single(f => f.Element("SourceFolder").Value == strSourceFolder);

        /// <summary>
        /// Counts only .json or .xml files directly inside DataFolder/user/path, not in subfolders,
        /// so Inbox and Inbox/Projects are counted apart. A missing folder counts as 0 rather than
        /// throwing.
        /// </summary>
        int Items(string strUser, params string[] path)
        {
            string strFolder = Path.Combine(new[] { m_O365.DataFolder, strUser }.Concat(path).ToArray());
            return Directory.Exists(strFolder) ? Directory.GetFiles(strFolder).Count(f => f.EndsWith(".json") || f.EndsWith(".xml")) : 0;
        }

        [Fact]
        public void PstJobRunByTrackerReachesOffice365BehindTheTrialCap()
        {
            string strUser = Office365StandInFixture.Alice;
            CProjectJobId id = MakeJob("Pst job", strUser, Office365StandInFixture.Secret, Filter());

            // A finished run exits with code 1, the value every run in these tests expects.
            Assert.Equal(1, Tracker($"{id.m_strProjectId},{id.m_strJobId},0"));

            // New and Old both arrive, since this filter has no date window.
            Assert.Equal(2, Items(strUser, "mail", "Inbox"));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(m_O365.DataFolder, strUser, "mail", "Inbox"), "*.figures.csv").Length);
            Assert.Equal(1, Items(strUser, "mail", "Inbox", "Projects"));
            Assert.Equal(1, Items(strUser, "mail", "Sent Items"));
            // 50 of the folder's 55 items arrive, capped by the per-folder limit.
            Assert.Equal(50, Items(strUser, "mail", "Old Mail", "Big"));
            Assert.Equal(1, Items(strUser, "contacts", "Contacts"));
            Assert.Equal(1, Items(strUser, "calendars", "Calendar"));
            Assert.Equal(1, Items(strUser, "todo", "Tasks"));
            Assert.Equal("Completed", Sessions(id).Single().MigrationStatus);
            Assert.Equal("Completed", Pst(id, 1).Element("Status").Value);
            XElement big = Folder(id, 1, strUser, "Old Mail\\Big");
            Assert.Equal(new[] { "55", "50" }, new[] { big.Element("TotalItems").Value, big.Element("ProcessedItems").Value });
            Assert.Contains("limit of 50 items per folder", big.Element("Remark").Value);

            // The second session skips what the first migrated.
            Assert.Equal(1, Tracker($"{id.m_strProjectId},{id.m_strJobId},0"));

            Assert.Equal(new[] { "Completed", "Completed" }, Sessions(id).Select(s => s.MigrationStatus));
            // The counts stay at 2 after the second session, so nothing was uploaded twice.
            Assert.Equal(2, Items(strUser, "mail", "Inbox"));
            Assert.Equal(1, Items(strUser, "contacts", "Contacts"));
            Assert.Contains("Dave", File.ReadAllText(Directory.GetFiles(Path.Combine(m_O365.DataFolder, strUser, "contacts", "Contacts")).Single()));
            // In session 2, Inbox has ProcessedItems 0 and FilteredItems 2: both items were
            // already migrated and were skipped.
            Assert.Equal(new[] { "0", "2" }, new[] { "ProcessedItems", "FilteredItems" }.Select(x => Folder(id, 2, strUser, "Inbox").Element(x).Value));
        }

        [Fact]
        public void ItemTypeAndDateFiltersLeaveOutWhatTheyExclude()
        {
            // A different mailbox from the first test, so its folder counts start from nothing.
            string strUser = "bob@contoso.test";
            // Email only, with dates from yesterday to tomorrow.
            CProjectJobId id = MakeJob("Pst filters", strUser, Office365StandInFixture.Secret, Filter(bEmailOnly: true, dates: new CDate { StartDate = DateTime.Today.AddDays(-1), EndDate = DateTime.Today.AddDays(1) }));

            Assert.Equal(1, Tracker($"{id.m_strProjectId},{id.m_strJobId},0"));

            // Only New, stamped 23:00 yesterday, is in the window; Old is left out and counted as
            // FilteredItems 1.
            Assert.Equal(1, Items(strUser, "mail", "Inbox"));
            Assert.Equal("1", Folder(id, 1, strUser, "Inbox").Element("FilteredItems").Value);
            Assert.Equal("Success", Folder(id, 1, strUser, "Inbox").Element("Status").Value);
            Assert.Equal(0, Items(strUser, "contacts", "Contacts") + Items(strUser, "calendars", "Calendar") + Items(strUser, "todo", "Tasks"));
            // Contacts were never selected, so the summary has no entry for them and Folder's
            // Single throws.
            Assert.Throws<InvalidOperationException>(() => Folder(id, 1, strUser, "Contacts"));
        }

        [Fact]
        public void WrongClientSecretFailsThePstAndNothingArrives()
        {
            // SeparateFolder names the destination folder the items would have gone to, which is
            // why the last check is for mail/WrongSecret.
            CProjectJobId id = MakeJob("Pst wrong secret", Office365StandInFixture.Alice, "wrong-secret", Filter(bEmailOnly: true, strSeparateFolder: "WrongSecret"));

            Assert.Equal(1, Tracker($"{id.m_strProjectId},{id.m_strJobId},0"));

            // The session still ends Completed; only the PST's own status records the failure.
            Assert.Equal("Completed", Sessions(id).Single().MigrationStatus);
            Assert.Equal("Failed", Pst(id, 1).Element("Status").Value);
            Assert.Contains("secret", Pst(id, 1).Element("Remark").Value, StringComparison.OrdinalIgnoreCase);
            Assert.False(Directory.Exists(Path.Combine(m_O365.DataFolder, Office365StandInFixture.Alice, "mail", "WrongSecret")));
        }

        /// <summary>TrackerEXE refuses input with an empty or missing field before it touches the job; given
        /// "p,j,0" it marks the session a killed run left Running (CLastExe) and starts the back end of the
        /// job's CloudService, here MigrationBackend.exe for an IMAP to IMAP job (dovecot, user5 to user6).</summary>
        [Fact]
        public void TrackerChecksItsInputClosesAStaleSessionAndStartsTheImapBackend()
        {
            // A fresh folder name per run, so the destination holds only this run's message.
            string strFolder = "Trk" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string strError = string.Empty;
            Chilkat.Imap source = new CImapConnection().CreateConnectionUsingChilkat(new CImapCredtional { HostName = "127.0.0.1", Port = 10993, UserName = "user5", Password = "pass1234" }, ref strError);
            source.CreateMailbox(strFolder);
            // Puts exactly one message in the source folder, the count later expected at the
            // destination.
            source.AppendMimeWithFlags(strFolder, $"Message-ID: <{Guid.NewGuid()}@test>\r\nFrom: a@test\r\nSubject: tracked\r\nDate: {DateTime.Now:R}\r\n\r\nBody\r\n", true, false, false, false);
            CProjectJobId id = MakeImapJob(strFolder);
            // A run killed mid-way: its session is still Running.
            new CReadWriteJobHistory().GetSessionId(id.m_strProjectId, id.m_strJobId);
            // Writes session 1 as Running with an empty end time, the state a run killed mid-way
            // leaves behind.
            new CReadWriteJobHistory().WriteJobHistory(new CMigrationSession { StartDateTime = DateTime.Now.ToString(), EndDateTime = "", MigrationSessionId = "1", MigrationStatus = "Running" }, id.m_strProjectId, id.m_strJobId, 1);

            // The job field is empty here and the third field is missing in the next call; neither
            // run touches the session, as the following assertion shows.
            Tracker($"{id.m_strProjectId},,0");
            Tracker($"{id.m_strProjectId},{id.m_strJobId}");
            Assert.Equal("Running", Sessions(id).Single().MigrationStatus);

            Assert.Equal(1, Tracker($"{id.m_strProjectId},{id.m_strJobId},0"));

            // The valid run marks session 1 "Abnormally Terminated", then records and completes
            // its own session 2.
            Assert.Equal(new[] { "Abnormally Terminated", "Completed" }, Sessions(id).Select(s => s.MigrationStatus));
            // For an IMAP job the summary's SelectedPstPath holds the source name.
            Assert.Equal("user5", Pst(id, 2).Element("SelectedPstPath").Value);
            Chilkat.Imap destination = new CImapConnection().CreateConnectionUsingChilkat(new CImapCredtional { HostName = "127.0.0.1", Port = 10993, UserName = "user6", Password = "pass1234" }, ref strError);
            // The message arrives in a folder of the same name in the destination account.
            Assert.True(destination.SelectMailbox(strFolder));
            Assert.Equal(1, destination.NumMessages);
        }

        /// <summary>An IMAP to IMAP job of the Gmail to Zoho route (its own trial member, so user5 takes no
        /// other test's), with the source's folder strFolder.</summary>
        static CProjectJobId MakeImapJob(string strFolder)
        {
            // Fresh GUIDs keep this job apart from every other job in the shared project store.
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Imap " + strFolder);
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Project " + strFolder, ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            // CloudService IMAP_TO_IMAP is what decides which back end TrackerEXE starts for this
            // job.
            new CReadWriteProjectJobs().WriteProjectJob(id.m_strProjectId, new CJobDetail { JobName = id.m_strJobName, JobGuid = id.m_strJobId, DeleteStatus = "", CloudService = CModules.IMAP_TO_IMAP.ToString() });
            ISourceCredtional source = new CImapToImapSourceCredtional();
            source.SetHostName("127.0.0.1"); source.SetPort("10993"); source.SetUserEmail("user5"); source.SetPassword("pass1234");
            ISourceObject sourceObject = new CImaptoImapSourceObject();
            sourceObject.SetName("user5");
            sourceObject.SetSourceCredtional(source);
            IDestinationCredtionals destination = new CImapToImapDestinationCredtionals();
            destination.SetHostName("127.0.0.1"); destination.SetPort("10993"); destination.SetUserEmail("user6"); destination.SetPassword("pass1234");
            IDestinationObject destinationObject = new CImapToImapDestinationObject();
            destinationObject.setUserEmailId("user6");
            destinationObject.SetDestinationCredtional(destination);
            IMapping mapping = new CImapToImapMapping();
            mapping.SetSourceObject(sourceObject);
            mapping.SetDestinationObject(destinationObject);
            string strError = string.Empty;
            // Enumeration loads the source account's folders into sourceObject.
            new CImapToImapSourceEnumeration().EnumrateSourceObject(null, sourceObject, null, mapping, true, new CancellationTokenSource(), ref strError);
            // Keeps only the folder created for this run, so the job migrates nothing else from
            // user5.
            sourceObject.SetFolderInfo(sourceObject.GetFolderInfo().Where(f => f.getFolderId() == strFolder).ToList());
            IMappingDetails details = new CImaptoImapMappingDetails();
            details.SetMappingList(new List<IMapping> { mapping });
            ISourceFilter filter = new CImapToImapFilter();
            filter.SetTimeOut(10);
            // TempModuleName marks the job as the Gmail to Zoho route.
            new CImapToImapJobInfoWriter().writeXml(new CjobInformationDetails
            {
                jobType = CModules.IMAP_TO_IMAP, SourceType = "IMAP", DestinationType = "IMAP", TempModuleName = CTempModules.GMAIL_TO_ZOHO.ToString(),
                mappingDetails = details, sourceFilter = filter,
                jobScheduleInfo = new CJobScheduleInfo { DeleteStatus = "", CreationDate = DateTime.Now.ToString(), JobSummary = "" },
            }, id);
            return id;
        }
    }
}
