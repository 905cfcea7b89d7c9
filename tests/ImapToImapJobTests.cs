/*
 * Builds IMAP to IMAP jobs with the suite's own project, job and JobInfo writers and runs
 * MigrationBackend.exe under mono as a separate process. It then judges the outcome from two
 * sides: what arrived on the destination server, and the history and summary XML the back end
 * wrote. Source data is appended to accounts on the local server under a root folder with a random
 * suffix. MakeJob keeps only that root, its subfolders and Trash in each mapping, so other folders
 * in the shared accounts stay out of the run. The caller chooses each session number and passes it
 * on the command line, and one test runs the same job twice.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using CCommonClass;
using CLoud_Interfaces;
using ImapHandler;
using ImapToImapImplementation;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>An IMAP to IMAP job made with the suite's own writers and run as TrackerEXE runs it:
    /// MigrationBackend.exe "project,job,session,0" against the dovecot of tests/dovecot.sh.</summary>
    public class ImapToImapJobTests
    {
        /// <summary>
        /// The local server's TLS port, used on both sides of every mapping.
        /// </summary>
        const int iPort = 10993;

        /// <summary>
        /// Logs in with the shared test password and returns null when the login fails.
        /// </summary>
        static Chilkat.Imap Connect(string strUser)
        {
            string strError = string.Empty;
            return new CImapConnection().CreateConnectionUsingChilkat(new CImapCredtional { HostName = "127.0.0.1", Port = iPort, UserName = strUser, Password = "pass1234" }, ref strError);
        }

        /// <summary>
        /// CreateMailbox's result is ignored, so the folder may already exist. Each appended
        /// message gets its own GUID Message-ID and a numbered subject. bSeen sets both Seen and
        /// Flagged.
        /// </summary>
        static void Append(Chilkat.Imap imap, string strFolder, int iCount, bool bSeen)
        {
            imap.CreateMailbox(strFolder);
            for (int i = 0; i < iCount; i++)
                imap.AppendMimeWithFlags(strFolder, $"Message-ID: <{Guid.NewGuid()}@test>\r\nFrom: a@test\r\nTo: b@test\r\nSubject: {strFolder} {i}\r\nDate: {DateTime.Now:R}\r\n\r\nBody {i}\r\n", bSeen, bSeen, false, false);
        }

        /// <summary>Writes the project, the job and its JobInfo.xml for the given mailbox pairs;
        /// each source's folders are enumerated from the server and those under strRoot, and Trash, kept.</summary>
        static CProjectJobId MakeJob(string strRoot, ISourceFilter filter, params string[] users)
        {
            // The job name comes from strRoot and both GUIDs are new, so each test's project and
            // job stand alone.
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Job " + strRoot);
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Project " + strRoot, ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            new CReadWriteProjectJobs().WriteProjectJob(id.m_strProjectId, new CJobDetail { JobName = id.m_strJobName, JobGuid = id.m_strJobId, DeleteStatus = "", CloudService = CModules.IMAP_TO_IMAP.ToString() });
            List<IMapping> mappings = new List<IMapping>();
            // users is read in triples: source user, source password, destination user. The
            // destination password is always the shared one, so six names give two mappings.
            for (int i = 0; i < users.Length; i += 3)
            {
                ISourceCredtional source = new CImapToImapSourceCredtional();
                source.SetHostName("127.0.0.1"); source.SetPort(iPort.ToString()); source.SetUserEmail(users[i]); source.SetPassword(users[i + 1]);
                ISourceObject sourceObject = new CImaptoImapSourceObject();
                sourceObject.SetName(users[i]);
                sourceObject.SetSourceCredtional(source);
                IDestinationCredtionals destination = new CImapToImapDestinationCredtionals();
                destination.SetHostName("127.0.0.1"); destination.SetPort(iPort.ToString()); destination.SetUserEmail(users[i + 2]); destination.SetPassword("pass1234");
                IDestinationObject destinationObject = new CImapToImapDestinationObject();
                destinationObject.setUserEmailId(users[i + 2]);
                destinationObject.SetDestinationCredtional(destination);
                IMapping mapping = new CImapToImapMapping();
                mapping.SetSourceObject(sourceObject);
                mapping.SetDestinationObject(destinationObject);
                string strError = string.Empty;
                // Fills sourceObject's folder list from the live server.
                new CImapToImapSourceEnumeration().EnumrateSourceObject(null, sourceObject, null, mapping, true, new CancellationTokenSource(), ref strError);
                // A source that cannot log in keeps one blank folder, like a job whose password changed later.
                sourceObject.SetFolderInfo((sourceObject.GetFolderInfo() ?? new List<IFolderInfo> { new CfolderInfo() }).Where(f => f.getFolderId() == null || f.getFolderId().StartsWith(strRoot) || f.getFolderId() == "Trash").ToList());
                mappings.Add(mapping);
            }
            IMappingDetails details = new CImaptoImapMappingDetails();
            details.SetMappingList(mappings);
            // The job file records IMAP on both sides, along with the mappings and the filter; the
            // empty DeleteStatus keeps the job live.
            new CImapToImapJobInfoWriter().writeXml(new CjobInformationDetails
            {
                jobType = CModules.IMAP_TO_IMAP, SourceType = "IMAP", DestinationType = "IMAP", TempModuleName = CTempModules.IMAP_TO_IMAP.ToString(),
                mappingDetails = details, sourceFilter = filter,
                jobScheduleInfo = new CJobScheduleInfo { DeleteStatus = "", CreationDate = DateTime.Now.ToString(), JobSummary = "" },
            }, id);
            return id;
        }

        /// <summary>
        /// The date window runs from yesterday to tomorrow, so messages appended during the test
        /// fall inside it and an old Date header falls outside. The window only applies when bDates
        /// is true.
        /// </summary>
        static ISourceFilter Filter(bool bDates = false, bool bSkipIncremental = false)
        {
            ISourceFilter filter = new CImapToImapFilter();
            filter.SetDateModificationCheck(bDates);
            filter.SetStartDate(DateTime.Today.AddDays(-1));
            filter.SetEndDate(DateTime.Today.AddDays(1));
            filter.SetTimeOut(10);
            filter.SetSkipIncrementalCheck(bSkipIncremental);
            return filter;
        }

        /// <summary>
        /// Passes project, job, session and a trailing 0 as one comma-separated argument. It runs
        /// from the test output directory, where the relative executable path resolves, and
        /// requires exit code 0 within five minutes.
        /// </summary>
        static void Run(CProjectJobId id, string strSession)
        {
            using (Process backend = Process.Start(new ProcessStartInfo("mono", $"MigrationBackend.exe \"{id.m_strProjectId},{id.m_strJobId},{strSession},0\"") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                Assert.True(backend.WaitForExit(300000));
                Assert.Equal(0, backend.ExitCode);
            }
        }

        /// <summary>
        /// Reads the job history the back end appends to; the tests find one entry per run.
        /// </summary>
        static List<CMigrationSession> Sessions(CProjectJobId id)
        {
            List<CMigrationSession> sessions = new List<CMigrationSession>();
            new CReadWriteJobHistory().ReadJobHistory(sessions, id.m_strProjectId, id.m_strJobId);
            return sessions;
        }

        /// <summary>
        /// A session's MigrationSummary.xml sits in SessionHistory/Session_N, next to the job
        /// history file.
        /// </summary>
        static XDocument Summary(CProjectJobId id, string strSession)
        {
            return XDocument.Load(Path.Combine(Path.GetDirectoryName(CPathHandle.GetJobHistoryPath(id.m_strProjectId, id.m_strJobId)), "SessionHistory", "Session_" + strSession, "MigrationSummary.xml"));
        }

        [Fact]
        public void FoldersAndFlagsReachTheDestinationBehindTheTrialLimits()
        {
            string strRoot = "Job" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Chilkat.Imap source = Connect("user1");
            // Two read, flagged messages go in the root.
            Append(source, strRoot, 2, true);
            // 105 unread messages go in a child folder, five more than the 100-item limit checked
            // below.
            Append(source, strRoot + "/Big", 105, false);
            // Gives user3 a folder under the root, so that its mapping keeps a folder after
            // MakeJob's filter.
            Connect("user3").CreateMailbox(strRoot);
            // Two mappings, user1 to user2 and user3 to user4; only the first is migrated.
            CProjectJobId id = MakeJob(strRoot, Filter(), "user1", "pass1234", "user2", "user3", "pass1234", "user4");

            Run(id, "1");

            Chilkat.Imap destination = Connect("user2");
            Assert.True(destination.SelectMailbox(strRoot));
            Assert.Equal(2, destination.NumMessages);
            // The root copies both messages with their Seen and Flagged flags.
            MessageSetFlags(destination, flags => { Assert.Contains("\\Seen", flags, StringComparison.OrdinalIgnoreCase); Assert.Contains("\\Flagged", flags, StringComparison.OrdinalIgnoreCase); });
            Assert.True(destination.SelectMailbox(strRoot + "/Big"));
            // Only 100 of the 105 reach the destination. The folder summary records 105 total and
            // 100 processed, with a remark naming the limit.
            Assert.Equal(100, destination.NumMessages);

            CMigrationSession session = Sessions(id).Single();
            Assert.Equal("Completed", session.MigrationStatus);
            Assert.Equal("105", Folder(id, "1", strRoot + "/Big").Element("TotalItems").Value);
            Assert.Equal("100", Folder(id, "1", strRoot + "/Big").Element("ProcessedItems").Value);
            Assert.Contains("100 items per folder", Folder(id, "1", strRoot + "/Big").Element("Remark").Value);
            // The second mailbox is listed under its source user as Failed with the licence
            // remark, and user4 gets no folder.
            XElement refused = Summary(id, "1").Descendants("MigratedPst").Single(m => m.Element("SelectedPstPath").Value == "user3");
            Assert.Equal("Failed", refused.Element("Status").Value);
            Assert.Equal("Your license limit exceeded", refused.Element("Remark").Value);
            Assert.False(Connect("user4").SelectMailbox(strRoot));
        }

        /// <summary>
        /// Folder rows come from MigratedSummaryDetails/user1_user2.xml, so this helper only reads
        /// the user1 to user2 mapping.
        /// </summary>
        static XElement Folder(CProjectJobId id, string strSession, string strSourceFolder)
        {
            string strFile = Path.Combine(Path.GetDirectoryName(CPathHandle.GetJobHistoryPath(id.m_strProjectId, id.m_strJobId)), "SessionHistory", "Session_" + strSession, "MigratedSummaryDetails", "user1_user2.xml");
            return XDocument.Load(strFile).Descendants("Migratedfolder").Single(f => f.Element("SourceFolder").Value == strSourceFolder);
        }

        [Fact]
        public void FiltersSeparateRootAndSkipIncrementalShapeWhatIsCopied()
        {
            string strRoot = "Flt" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Chilkat.Imap source = Connect("user1");
            Append(source, strRoot, 2, false);
            // A third message with an old Date falls outside the window; it is the one item
            // counted as filtered.
            source.AppendMimeWithFlags(strRoot, "From: a@test\r\nSubject: old\r\nDate: Mon, 1 Jan 2001 10:00:00 +0000\r\n\r\nold\r\n", false, false, false, false);
            // An empty child folder and a Trash folder, both of which this filter excludes.
            source.CreateMailbox(strRoot + "/Empty");
            source.CreateMailbox("Trash");
            ISourceFilter filter = Filter(bDates: true, bSkipIncremental: true);
            // Empty and deleted folders are excluded, and everything is placed under a separate
            // top folder named Migrated plus the root name.
            filter.SetEmptyFolder(true);
            filter.SetDeletdFolder(true);
            filter.SetwithfolderSeparateCheckCheck(true);
            filter.SetFullHirerachySepratefolder("Migrated" + strRoot);
            CProjectJobId id = MakeJob(strRoot, filter, "user1", "pass1234", "user2");

            // The job runs twice, as sessions 1 and 2; the last assert checks that the second run
            // processes nothing in the root.
            Run(id, "1");
            Run(id, "2");

            Chilkat.Imap destination = Connect("user2");
            // The root appears below the separate top folder, and only the two messages inside the
            // window were copied.
            Assert.True(destination.SelectMailbox("Migrated" + strRoot + "/" + strRoot));
            Assert.Equal(2, destination.NumMessages);
            // The empty child was not created on the destination.
            Assert.False(destination.SelectMailbox("Migrated" + strRoot + "/" + strRoot + "/Empty"));
            Assert.Equal("Exclude Empty folder.", Folder(id, "1", strRoot + "/Empty").Element("Remark").Value);
            Assert.Equal("Exclude Deleted folder.", Folder(id, "1", "Trash").Element("Remark").Value);
            Assert.Equal("1", Folder(id, "1", strRoot).Element("FilteredItems").Value);
            Assert.Equal(new[] { "Completed", "Completed" }, Sessions(id).Select(s => s.MigrationStatus));
            Assert.Equal("0", Folder(id, "2", strRoot).Element("ProcessedItems").Value);
        }

        [Fact]
        public void WrongSourcePasswordFailsTheMailbox()
        {
            // With a wrong password, enumeration finds nothing, so MakeJob's fallback gives the
            // mapping a single blank folder.
            CProjectJobId id = MakeJob("Bad", Filter(), "user1", "wrong", "user2");

            Run(id, "1");

            // The session still completes; only the mailbox row fails, with an authentication
            // remark.
            Assert.Equal("Completed", Sessions(id).Single().MigrationStatus);
            XElement mailbox = Summary(id, "1").Descendants("MigratedPst").Single();
            Assert.Equal("Failed", mailbox.Element("Status").Value);
            Assert.Contains("Authentication failed", mailbox.Element("Remark").Value);
        }

        /// <summary>
        /// Calls check with the flag string of each message in the selected folder; an empty folder
        /// never calls it.
        /// </summary>
        static void MessageSetFlags(Chilkat.Imap imap, Action<string> check)
        {
            Chilkat.MessageSet set = imap.GetAllUids();
            for (int i = 0; i < set.Count; i++)
                check(imap.FetchFlags(set.GetId(i), true));
        }
    }
}
