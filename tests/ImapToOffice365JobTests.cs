/*
 * Runs IMAP to Office 365 migrations end to end against a local IMAP account and the tenant served
 * by Office365StandInFixture. Each test appends messages over Chilkat, builds the project, job and
 * JobInfo.xml with MakeJob, and starts MigrationBackend.exe under mono for session 1. It then
 * checks two things: the JSON items written under the fixture's data folder, and the session's
 * summary XML. Received, Folder, Mailbox and SessionsOf find their files from the job's GUIDs, so
 * they only mean something after Run has returned. Every test works under a fresh GUID-suffixed
 * root folder, so tests sharing the single source account do not see each other's messages. The
 * token test drives the destination connection in process instead.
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
using ImapToOffice365Implementation;
using Newtonsoft.Json.Linq;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>An IMAP to Office 365 job made with the suite's own writers, as the IMAP wizard (013)
    /// makes it, and run as TrackerEXE runs it: MigrationBackend.exe "project,job,session,0", from
    /// dovecot's user7 to the Office 365 stand-in.</summary>
    public class ImapToOffice365JobTests : IClassFixture<Office365StandInFixture>
    {
        /// <summary>
        /// Port of the local IMAP server; Connect and MakeJob both read it, so the source session
        /// and the job's saved credentials always agree.
        /// </summary>
        const int iPort = 10993;
        // The trial keeps one mailbox per module: every job here migrates this one.
        const string strSource = "user7";
        /// <summary>
        /// Shared by xUnit across every test in the class through IClassFixture; its DataFolder is
        /// where the migrated items land as files.
        /// </summary>
        readonly Office365StandInFixture m_O365;

        public ImapToOffice365JobTests(Office365StandInFixture o365) { m_O365 = o365; }

        static Chilkat.Imap Connect()
        {
            // The error text from the connection call is dropped here, so a failed login only
            // surfaces later, when an append fails.
            string strError = string.Empty;
            return new CImapConnection().CreateConnectionUsingChilkat(new CImapCredtional { HostName = "127.0.0.1", Port = iPort, UserName = strSource, Password = "pass1234" }, ref strError);
        }

        static void Append(Chilkat.Imap imap, string strFolder, string strSubject, bool bSeen, bool bFlagged, string strBody = "Body\r\n", string strHeaders = "")
        {
            // The folder is created before every append, so callers can append straight into a new
            // nested path such as strRoot + "/Sub/Deep".
            imap.CreateMailbox(strFolder);
            // A fresh Message-ID keeps each append distinct. strHeaders goes just before the blank
            // line that ends the header, which is how multipart callers give their body a
            // Content-Type. bSeen and bFlagged become the IMAP Seen and Flagged flags, which later
            // show up as isRead and importance.
            Assert.True(imap.AppendMimeWithFlags(strFolder, $"Message-ID: <{Guid.NewGuid()}@test>\r\nFrom: a@test\r\nTo: b@test\r\nSubject: {strSubject}\r\nDate: {DateTime.Now:R}\r\n{strHeaders}\r\n{strBody}", bSeen, bFlagged, false, false));
        }

        /// <summary>Writes the project, the job and its JobInfo.xml for one mapping, as 013's wizard does:
        /// the source's folders enumerated from the server, those outside strRoot (and Trash) unselected and dropped.</summary>
        CProjectJobId MakeJob(string strRoot, ISourceFilter filter, string strDestination)
        {
            // Project and job get fresh GUIDs, so each job has its own history folder and
            // SessionFolder never mixes runs.
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Job " + strRoot);
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Project " + strRoot, ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            // CloudService must carry the module name, because the job list and the back end read
            // the route from it.
            new CReadWriteProjectJobs().WriteProjectJob(id.m_strProjectId, new CJobDetail { JobName = id.m_strJobName, JobGuid = id.m_strJobId, DeleteStatus = "", CloudService = CModules.IMAP_TO_OFFICE365.ToString() });
            ISourceCredtional source = new CImapToO365SourceCredtional();
            source.SetHostName("127.0.0.1"); source.SetPort(iPort.ToString()); source.SetUserEmail(strSource); source.SetPassword("pass1234");
            ISourceObject sourceObject = new CImaptoO365SourceObject();
            sourceObject.SetName(strSource);
            sourceObject.SetSourceCredtional(source);
            IDestinationCredtionals destination = new CImapToO365DestinationCredtionals();
            // The destination credentials hold the tenant in the host name, the client id in the
            // port and the secret in the password; the wizard test reads these same three slots
            // back.
            destination.SetHostName(Office365StandInFixture.Tenant); destination.SetPort(Office365StandInFixture.ClientId);
            destination.SetPassword(Office365StandInFixture.Secret); destination.SetUserEmail(strDestination);
            IDestinationObject destinationObject = new CImapToO365DestinationObject();
            destinationObject.setUserEmailId(strDestination);
            destinationObject.SetDestinationCredtional(destination);
            IMapping mapping = new CImapToO365Mapping();
            mapping.SetSourceObject(sourceObject);
            mapping.SetDestinationObject(destinationObject);
            string strError = string.Empty;
            // Enumeration fills the source object's folder list from the live server. It therefore
            // needs the credentials set above, and it must run before the selection below.
            Assert.True(new CImapToO365SourceEnumeration().EnumrateSourceObject(null, null, null, mapping, false, new CancellationTokenSource(), ref strError), strError);
            // Prefix matching selects strRoot and every folder beneath it, such as strRoot/Big and
            // strRoot/Sub/Deep; Trash is selected by exact name.
            foreach (IFolderInfo folder in sourceObject.GetFolderInfo())
                folder.setselected(folder.getFolderId().StartsWith(strRoot) || folder.getFolderId() == "Trash");
            // Unselected folders are dropped from the list rather than just flagged, so the
            // written job names only the chosen folders.
            sourceObject.SetFolderInfo(sourceObject.GetFolderInfo().Where(f => f.getselected()).ToList());
            IMappingDetails details = new CImapToO365MappingDetails();
            details.SetMappingList(new List<IMapping> { mapping });
            // The JobInfo.xml is written under the job id, which is what MigrationBackend.exe
            // later loads.
            new CImapToO365JobInfoWriter().writeXml(new CjobInformationDetails
            {
                jobType = CModules.IMAP_TO_OFFICE365, SourceType = CModules.IMAP_TO_OFFICE365.ToString(), DestinationType = CModules.IMAP_TO_OFFICE365.ToString(),
                TempModuleName = CTempModules.IMAP_TO_OFFICE365.ToString(), mappingDetails = details, sourceFilter = filter,
                jobScheduleInfo = new CJobScheduleInfo { DeleteStatus = "", CreationDate = DateTime.Now.ToString("d, MMMM, yyyy hh:mm:ss tt"), JobSummary = "" },
            }, id);
            return id;
        }

        static ISourceFilter Filter()
        {
            ISourceFilter filter = new CImapToO365Filter();
            // The window runs from yesterday to tomorrow, so messages appended now with Date set
            // to the current time pass the date filter.
            filter.SetStartDate(DateTime.Today.AddDays(-1));
            filter.SetEndDate(DateTime.Today.AddDays(1));
            filter.SetTimeOut(10);
            return filter;
        }

        static void Run(CProjectJobId id)
        {
            // The argument "project,job,1,0" asks for session 1, the same Session_1 folder that
            // SessionFolder reads. The base directory is used as the working directory so the
            // relative MigrationBackend.exe resolves next to the tests.
            using (Process backend = Process.Start(new ProcessStartInfo("mono", $"MigrationBackend.exe \"{id.m_strProjectId},{id.m_strJobId},1,0\"") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                // The run may take up to 300000 ms, which is five minutes; a timeout or a nonzero
                // exit code fails the test before any output is read.
                Assert.True(backend.WaitForExit(300000));
                Assert.Equal(0, backend.ExitCode);
            }
        }

        /// <summary>
        /// Session folders sit beside the job history file, under SessionHistory/Session_&lt;n&gt;.
        /// </summary>
        static string SessionFolder(CProjectJobId id) =>
            Path.Combine(Path.GetDirectoryName(CPathHandle.GetJobHistoryPath(id.m_strProjectId, id.m_strJobId)), "SessionHistory", "Session_1");

        /// <summary>
        /// Single() holds because each job made here has exactly one mapping, so one mailbox row.
        /// </summary>
        static XElement Mailbox(CProjectJobId id) =>
            XDocument.Load(Path.Combine(SessionFolder(id), "MigrationSummary.xml")).Descendants("MigratedPst").Single();

        /// <summary>
        /// The per-mailbox details file is named source_destination.xml; the folder is picked by
        /// its source path, for example strRoot + "/Big".
        /// </summary>
        static XElement Folder(CProjectJobId id, string strDestination, string strSourceFolder) =>
            XDocument.Load(Path.Combine(SessionFolder(id), "MigratedSummaryDetails", strSource + "_" + strDestination + ".xml"))
                .Descendants("Migratedfolder").Single(f => f.Element("SourceFolder").Value == strSourceFolder);

        /// <summary>The messages the stand-in received for Alice in a folder, by subject.</summary>
        Dictionary<string, JObject> Received(params string[] path)
        {
            // Path segments are appended under DataFolder/<Alice>/mail, so Received(strRoot,
            // "Sub", "Deep") reads the nested folder.
            string strFolder = Path.Combine(new[] { m_O365.DataFolder, Office365StandInFixture.Alice, "mail" }.Concat(path).ToArray());
            // Items are keyed by subject, and ToDictionary throws on a repeated subject, so every
            // message a test appends needs its own subject.
            return Directory.GetFiles(strFolder, "*.json").Select(f => JObject.Parse(File.ReadAllText(f))).ToDictionary(o => (string)o["subject"]);
        }

        [Fact]
        public void FoldersReadStateImportanceAndAttachmentsReachTheTenantBehindTheTrialLimits()
        {
            // Eight hex digits of a GUID keep the root folder unique in the shared source account.
            string strRoot = "O365" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Chilkat.Imap source = Connect();
            // A multipart/mixed message with a text part and a notes.txt attachment, marked Seen
            // and not Flagged.
            Append(source, strRoot, "read with attachment", true, false, "--b1\r\nContent-Type: text/plain\r\n\r\nSee attached.\r\n--b1\r\n" +
                "Content-Type: text/plain; name=\"notes.txt\"\r\nContent-Disposition: attachment; filename=\"notes.txt\"\r\n\r\nfigures\r\n--b1--\r\n",
                "MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n");
            Append(source, strRoot, "unread flagged", false, true);
            // Sub is created empty, so only Sub/Deep holds a message and the hierarchy must still
            // be rebuilt two levels down.
            source.CreateMailbox(strRoot + "/Sub");
            Append(source, strRoot + "/Sub/Deep", "nested", true, false);
            // The folder gets 105 messages, five more than the 100 items per folder named in the
            // remark below.
            for (int i = 0; i < 105; i++)
                Append(source, strRoot + "/Big", "big " + i, false, false);
            CProjectJobId id = MakeJob(strRoot, Filter(), Office365StandInFixture.Alice);

            Run(id);

            Dictionary<string, JObject> root = Received(strRoot);
            // Only the two top-level messages count here; the nested and Big messages land in
            // their own folders.
            Assert.Equal(2, root.Count);
            // Seen maps to isRead true, and not Flagged maps to importance "normal"; unseen and
            // Flagged below map to false and "high".
            Assert.True((bool)root["read with attachment"]["isRead"]);
            Assert.Equal("normal", (string)root["read with attachment"]["importance"]);
            Assert.False((bool)root["unread flagged"]["isRead"]);
            Assert.Equal("high", (string)root["unread flagged"]["importance"]);
            // The attachment is stored as its own file whose name ends in .notes.txt, and its
            // content is the part body "figures".
            string strItem = Directory.GetFiles(Path.Combine(m_O365.DataFolder, Office365StandInFixture.Alice, "mail", strRoot), "*.notes.txt").Single();
            Assert.Equal("figures", File.ReadAllText(strItem).Trim());
            Assert.Equal(new[] { "nested" }, Received(strRoot, "Sub", "Deep").Keys);
            // Of 105 source messages, 100 arrive, matching ProcessedItems below.
            Assert.Equal(100, Received(strRoot, "Big").Count);

            // The session still ends Completed even though one folder was cut short.
            Assert.Equal("Completed", SessionsOf(id).Single().MigrationStatus);
            Assert.Equal("Completed", Mailbox(id).Element("Status").Value);
            XElement big = Folder(id, Office365StandInFixture.Alice, strRoot + "/Big");
            Assert.Equal("105", big.Element("TotalItems").Value);
            Assert.Equal("100", big.Element("ProcessedItems").Value);
            Assert.Contains("100 items per folder", big.Element("Remark").Value);
        }

        /// <summary>
        /// Reads every session recorded in the job's history; the tests expect exactly one per job.
        /// </summary>
        static List<CMigrationSession> SessionsOf(CProjectJobId id)
        {
            List<CMigrationSession> sessions = new List<CMigrationSession>();
            new CReadWriteJobHistory().ReadJobHistory(sessions, id.m_strProjectId, id.m_strJobId);
            return sessions;
        }

        [Fact]
        public void OnlyMailMessageClassesAreCreatedUnderTheSeparateRootAndTrashIsLeftOut()
        {
            // The "O365C" prefix keeps this root apart from the other tests' roots.
            string strRoot = "O365C" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Chilkat.Imap source = Connect();
            Append(source, strRoot, "note", true, false);
            // Two report messages: a delivery-status bounce and a disposition-notification read
            // receipt, each built with Report's boundary "r".
            Append(source, strRoot, "bounce", true, false, "--r\r\nContent-Type: text/plain\r\n\r\nDelivery failed.\r\n--r\r\nContent-Type: message/delivery-status\r\n\r\n" +
                "Reporting-MTA: dns; mx.test\r\n\r\nFinal-Recipient: rfc822; x@test\r\nAction: failed\r\nStatus: 5.1.1\r\n--r--\r\n", Report("delivery-status"));
            Append(source, strRoot, "read receipt", true, false, "--r\r\nContent-Type: text/plain\r\n\r\nDisplayed.\r\n--r\r\nContent-Type: message/disposition-notification\r\n\r\n" +
                "Final-Recipient: rfc822; b@test\r\nDisposition: manual-action/MDN-sent-manually; displayed\r\n--r--\r\n", Report("disposition-notification"));
            // Two calendar messages, one with method REQUEST and one with method CANCEL, which
            // makes five messages in the folder.
            foreach (string strMethod in new[] { "REQUEST", "CANCEL" })
                Append(source, strRoot, "meeting " + strMethod, true, false, $"BEGIN:VCALENDAR\r\nMETHOD:{strMethod}\r\nEND:VCALENDAR\r\n", $"MIME-Version: 1.0\r\nContent-Type: text/calendar; method={strMethod}\r\n");
            // Trash is created so that MakeJob selects it by name, which lets the deleted-folder
            // option be seen in its folder row.
            source.CreateMailbox("Trash");
            ISourceFilter filter = Filter();
            // With this set, the assertion below expects Trash to be recorded with the remark
            // "Exclude Deleted folder." instead of being migrated.
            filter.SetDeletdFolder(true);
            // Together with the next call, migrated folders go under an "Imported" root, so items
            // arrive at Imported/strRoot.
            filter.SetwithfolderSeparateCheckCheck(true);
            filter.SetFullHirerachySepratefolder("Imported");
            CProjectJobId id = MakeJob(strRoot, filter, Office365StandInFixture.Alice);

            Run(id);

            // Three of the five arrive: the note, the bounce and the REQUEST; the read receipt and
            // the CANCEL do not.
            Assert.Equal(new[] { "bounce", "meeting REQUEST", "note" }, Received("Imported", strRoot).Keys.OrderBy(k => k));
            XElement folder = Folder(id, Office365StandInFixture.Alice, strRoot);
            // 5 total and 3 processed give the folder the status "Partially Success".
            Assert.Equal("5", folder.Element("TotalItems").Value);
            Assert.Equal("3", folder.Element("ProcessedItems").Value);
            Assert.Equal("Partially Success", folder.Element("Status").Value);
            Assert.Equal("Exclude Deleted folder.", Folder(id, Office365StandInFixture.Alice, "Trash").Element("Remark").Value);
            // The session has exactly one log file, and it names the message classes of the two
            // items that were not created.
            string strLog = File.ReadAllText(Directory.GetFiles(Path.Combine(SessionFolder(id), "MigrationLogs")).Single());
            Assert.Contains("report.ipm.note.ipnrn", strLog);
            Assert.Contains("ipm.schedule.meeting.canceled", strLog);
        }

        /// <summary>
        /// The boundary "r" must match the "--r" delimiters in the bodies passed with it.
        /// </summary>
        static string Report(string strType) => $"MIME-Version: 1.0\r\nContent-Type: multipart/report; report-type={strType}; boundary=\"r\"\r\n";

        /// <summary>The destination connection renews its token once the old one has expired, and a
        /// revoked secret then leaves the user listing with no token.</summary>
        [Fact]
        public void AnExpiredTokenIsRenewedBeforeTheUsersAreListed()
        {
            IDestinationCredtionals credentials = new CImapToO365DestinationCredtionals();
            // Only the tenant, client id and secret are set, because listing users needs no
            // mailbox address.
            credentials.SetHostName(Office365StandInFixture.Tenant); credentials.SetPort(Office365StandInFixture.ClientId); credentials.SetPassword(Office365StandInFixture.Secret);
            CImapToO365DestinationConnection connection = new CImapToO365DestinationConnection();
            string strError = string.Empty;
            Assert.True(connection.Connect(credentials, ref strError), strError);
            string strFirst = connection.GetAccessToken(ref strError);
            // A second call before expiry returns the same token, so the token is cached.
            Assert.Equal(strFirst, connection.GetAccessToken(ref strError));

            // Reflection reaches the private m_ExpireTime field; renaming that field breaks this
            // test.
            System.Reflection.FieldInfo expiry = typeof(CImapToO365DestinationConnection).GetField("m_ExpireTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Moving the expiry one minute into the past forces the next token use to renew.
            expiry.SetValue(connection, DateTime.Now.AddMinutes(-1));
            List<IDestinationObject> users = new List<IDestinationObject>();
            Assert.True(new CImapToO365DestinationEnumeration().EnumeratorObject(connection, users, null, ref strError), strError);
            // Both tenant users come back, sorted so the comparison does not depend on listing
            // order.
            Assert.Equal(new[] { Office365StandInFixture.Alice, "bob@contoso.test" }, users.Select(u => u.GetUserEmailId()).OrderBy(u => u));
            Assert.NotEqual(strFirst, connection.GetAccessToken(ref strError));

            // The secret is changed on the same credentials object the connection was built from;
            // the test expects the next renewal to read it from there.
            credentials.SetPassword("revoked");
            expiry.SetValue(connection, DateTime.Now.AddMinutes(-1));
            // With the expiry pushed back again, renewal fails, the listing returns false, and the
            // token endpoint's invalid_client error ends up in strError.
            Assert.False(new CImapToO365DestinationEnumeration().EnumeratorObject(connection, new List<IDestinationObject>(), null, ref strError));
            Assert.Contains("invalid_client", strError);
        }

        [Fact]
        public void ADestinationUserTheTenantLacksFailsTheMailbox()
        {
            string strRoot = "O365U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // One message in a fresh root, so the job has something to move.
            Append(Connect(), strRoot, "kept at source", true, false);
            // The destination address is one the fixture's tenant does not have.
            CProjectJobId id = MakeJob(strRoot, Filter(), "nobody@contoso.test");

            Run(id);

            // A failed mailbox does not fail the session: the session is Completed while the
            // mailbox row is Failed.
            Assert.Equal("Completed", SessionsOf(id).Single().MigrationStatus);
            XElement mailbox = Mailbox(id);
            Assert.Equal("Failed", mailbox.Element("Status").Value);
            Assert.Contains("Request_ResourceNotFound", mailbox.Element("Remark").Value);
            // No data folder is created for the missing user, so nothing was written on its
            // behalf.
            Assert.False(Directory.Exists(Path.Combine(m_O365.DataFolder, "nobody@contoso.test")));
        }
    }
}
