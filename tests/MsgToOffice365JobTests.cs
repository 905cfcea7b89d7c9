/*
 * Builds MSG files with MsgKit and EML files with MimeKit under a fresh temp root, writes a
 * project, a job and its job-info XML with the suite's own writers, then runs MigrationBackend.exe
 * under mono and checks what it left. Each test follows the same order: write the sources,
 * MakeJob, Run with a session number ("1", "2"), then assert. Results are read three ways: the
 * message JSON files the fixture keeps per mailbox and folder path, the session records in the job
 * history, and the per-folder entries of the session's migrated-summary XML. New GUIDs and temp
 * roots in every test keep the tests apart, since they share one fixture and one mailbox.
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
using MimeKit;
using MsgToOffice365Implementation;
using Newtonsoft.Json.Linq;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>MSG/EML to Office 365 jobs made with the suite's own writer (as 015's wizard fills it) and
    /// run as TrackerEXE runs them: MigrationBackend.exe "project,job,session,0" against the Office 365 stand-in.</summary>
    public class MsgToOffice365JobTests : IClassFixture<Office365StandInFixture>
    {
        /// <summary>
        /// xunit makes one fixture for the whole class and hands it to every test instance, so all
        /// tests deliver into the same DataFolder and mailbox.
        /// </summary>
        readonly Office365StandInFixture m_O365;

        public MsgToOffice365JobTests(Office365StandInFixture o365) { m_O365 = o365; }

        /// <summary>
        /// The subject is also the file name, so subjects must be valid file names and unique
        /// within a folder; the returned path lets callers rename or list the file.
        /// </summary>
        static string WriteMsg(string strDir, string strSubject)
        {
            Directory.CreateDirectory(strDir);
            string strPath = Path.Combine(strDir, strSubject + ".msg");
            using (MsgKit.Email email = new MsgKit.Email(new MsgKit.Sender("bob@contoso.test", "Bob"), strSubject))
            {
                email.Recipients.AddTo(Office365StandInFixture.Alice, "Alice");
                email.BodyText = "Body of " + strSubject;
                email.InternetMessageId = $"<{Guid.NewGuid()}@test>";
                email.SentOn = email.ReceivedOn = DateTime.Now;
                email.Save(strPath);
            }
            return strPath;
        }

        /// <summary>
        /// dtSent only sets the Date header; the date-filter test passes an old date here to put
        /// one message outside its window.
        /// </summary>
        static string WriteEml(string strDir, string strSubject, DateTime dtSent)
        {
            Directory.CreateDirectory(strDir);
            MimeMessage mime = new MimeMessage { Subject = strSubject, Date = dtSent, MessageId = Guid.NewGuid() + "@test", Body = new TextPart("plain") { Text = "Body of " + strSubject } };
            mime.From.Add(new MailboxAddress("Bob", "bob@contoso.test"));
            mime.To.Add(new MailboxAddress("Alice", Office365StandInFixture.Alice));
            string strPath = Path.Combine(strDir, strSubject + ".eml");
            mime.WriteTo(strPath);
            return strPath;
        }

        /// <summary>The folders the wizard's tree gives with every node expanded and checked: the root and
        /// its subfolders from CSource_FolderObjectEnumrator, then each subfolder's own on expanding.</summary>
        static List<ISourceObject> SelectFolders(string strRoot)
        {
            string strError = string.Empty;
            CSource_FolderObject root = new CSource_FolderObject();
            root.SetPath(strRoot);
            List<ISourceObject> selected = new List<ISourceObject>();
            // The first call, with the flag set, fills selected with the root and its direct
            // subfolders; strError is shared by reference across every call and not checked.
            new CSource_FolderObjectEnumrator().EnumrateSourceObject(null, root, selected, null, true, new CancellationTokenSource(), ref strError);
            // The loop starts after the root and reads Count on each pass, so children inserted
            // right after an entry are expanded in turn, giving depth-first order. Example: root R
            // with Work/Deep gives [R, Work], then Work inserts Deep at index 2, Deep adds
            // nothing, and the list ends as [R, Work, Deep].
            for (int i = 1; i < selected.Count; i++)
            {
                List<ISourceObject> children = new List<ISourceObject>();
                new CSource_FolderObjectEnumrator().EnumrateSourceObject(null, selected[i], children, null, false, new CancellationTokenSource(), ref strError);
                selected.InsertRange(i + 1, children);
            }
            return selected;
        }

        static CSource_FilterObject Filter(bool bSkipIncremental = false)
        {
            CSource_FilterObject filter = new CSource_FilterObject();
            filter.SetTimeOut(10);
            filter.SetSkipIncrementalCheck(bSkipIncremental);
            return filter;
        }

        /// <summary>Writes the project, the job and its JobInfo.xml as 015's CParentWizard does (SetJobDetails, writeXml).</summary>
        static CProjectJobId MakeJob(List<ISourceObject> sources, string strSourceType, ISourceFilter filter, string strSecret = Office365StandInFixture.Secret)
        {
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Msg job");
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Msg project", ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            // CloudService must be the module's enum name, as the wizard stores it.
            new CReadWriteProjectJobs().WriteProjectJob(id.m_strProjectId, new CJobDetail { JobName = id.m_strJobName, JobGuid = id.m_strJobId, DeleteStatus = "", CloudService = CModules.MSGEML_To_OFFICE365.ToString() });

            CDestination_CredtionalObject credentials = new CDestination_CredtionalObject();
            credentials.SetTenantId(Office365StandInFixture.Tenant);
            credentials.SetClientId(Office365StandInFixture.ClientId);
            credentials.SetClientSecret(Office365StandInFixture.Secret);
            string strError = string.Empty;
            IDestinationConnection connection = new CDestination_ConnectionObject();
            // The connection always uses the correct secret, so enumerating users works whatever
            // strSecret is.
            Assert.True(connection.Connect(credentials, ref strError), strError);
            List<IDestinationObject> users = new List<IDestinationObject>();
            new CDestinaton_EnumeratorObject().EnumeratorObject(connection, users, null, ref strError);

            CMsgToOffice365MappingDetails details = new CMsgToOffice365MappingDetails();
            // Single throws if the enumeration finds Alice zero or several times, which fails
            // setup before the job is written.
            details.setDestinationObject(users.Single(u => u.GetUserEmailId() == Office365StandInFixture.Alice));
            details.setSourceObjectList(sources);
            // The secret is swapped only after Connect and enumeration, so a wrong value reaches
            // just the written job, not the setup.
            credentials.SetClientSecret(strSecret);
            details.SetDestinationCredtionals(credentials);
            // writeXml produces the JobInfo.xml that the backend reads for this project and job
            // id.
            new CMsgToOfficeJobInfoWriter().writeXml(new CjobInformationDetails
            {
                jobType = CModules.MSGEML_To_OFFICE365, SourceType = strSourceType, DestinationType = "Office365", TempModuleName = CTempModules.MSG_To_OFFICE365.ToString(),
                mappingDetails = details, sourceFilter = filter,
                jobScheduleInfo = new CJobScheduleInfo { DeleteStatus = "", CreationDate = DateTime.Now.ToString("d, MMMM, yyyy hh:mm:ss tt"), JobSummary = "" },
            }, id);
            return id;
        }

        static void Run(CProjectJobId id, string strSession)
        {
            // The relative exe name works only because WorkingDirectory is the test binary's
            // folder; project, job, session and 0 go as one quoted, comma-joined argument, as
            // TrackerEXE passes them.
            using (Process backend = Process.Start(new ProcessStartInfo("mono", $"MigrationBackend.exe \"{id.m_strProjectId},{id.m_strJobId},{strSession},0\"") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                // A backend that runs past 300000 ms, five minutes, fails the test instead of
                // hanging it.
                Assert.True(backend.WaitForExit(300000));
                // Exit code 0 is required even when the session itself fails, as in the
                // wrong-secret test.
                Assert.Equal(0, backend.ExitCode);
            }
        }

        static List<CMigrationSession> Sessions(CProjectJobId id)
        {
            List<CMigrationSession> sessions = new List<CMigrationSession>();
            new CReadWriteJobHistory().ReadJobHistory(sessions, id.m_strProjectId, id.m_strJobId);
            return sessions;
        }

        static XElement Folder(CProjectJobId id, string strSession, string strSourceFolder)
        {
            // Loads the summary of one session and picks the element whose SourceFolder equals the
            // path exactly; Single throws when the folder has no entry or more than one. The
            // element names are spelled as the summary writes them.
            return XDocument.Load(CPathHandle.GetMigratedSummaryPath(id.m_strProjectId, id.m_strJobId, strSession)).Descendants("SelctedFolder").Single(f => f.Element("SourceFolder").Value == strSourceFolder);
        }

        /// <summary>Subjects of the messages the stand-in holds in one of Alice's mail folders.</summary>
        string[] Subjects(params string[] path)
        {
            // The folder is DataFolder/Alice/mail followed by the given path parts.
            string strFolder = Path.Combine(new[] { m_O365.DataFolder, Office365StandInFixture.Alice, "mail" }.Concat(path).ToArray());
            // A missing folder gives an empty array rather than throwing, so a test can assert
            // that nothing arrived; subjects are sorted so the expected arrays have a fixed order.
            return Directory.Exists(strFolder) ? Directory.GetFiles(strFolder, "*.json").Select(f => (string)JObject.Parse(File.ReadAllText(f))["subject"]).OrderBy(s => s).ToArray() : new string[0];
        }

        /// <summary>A new source root "{temp}/msgjob-{id}/Mails" and the folder names it stands under once its root ("/") is cut.</summary>
        static string NewRoot(out string[] under)
        {
            string strRoot = Path.Combine(Path.GetTempPath(), "msgjob-" + Guid.NewGuid().ToString("N").Substring(0, 8), "Mails");
            // Example: "/tmp/msgjob-1a2b3c4d/Mails" loses its root "/" and splits into ["tmp",
            // "msgjob-1a2b3c4d", "Mails"], the folder path the messages keep in the mailbox.
            under = strRoot.Substring(Path.GetPathRoot(strRoot).Length).Split(Path.DirectorySeparatorChar);
            return strRoot;
        }

        [Fact]
        public void FolderJobBringsNestedFoldersOverAndListsTheUnreadableFile()
        {
            string strRoot = NewRoot(out string[] under);
            WriteMsg(strRoot, "TopMsg");
            WriteEml(strRoot, "TopEml", DateTime.Now);
            // Renaming to an upper-case .EML extension checks that the extension is matched
            // without regard to case.
            File.Move(WriteEml(strRoot, "TopUpper", DateTime.Now), Path.Combine(strRoot, "TopUpper.EML"));
            WriteMsg(Path.Combine(strRoot, "Work"), "WorkMsg");
            // A text file with a .msg name is the unreadable file; with WorkMsg it makes two files
            // in Work, one of them processed.
            File.WriteAllText(Path.Combine(strRoot, "Work", "Broken.msg"), "not a message");
            WriteEml(Path.Combine(strRoot, "Work", "Deep"), "DeepEml", DateTime.Now);
            CProjectJobId id = MakeJob(SelectFolders(strRoot), "Folder", Filter());

            Run(id, "1");

            Assert.Equal(new[] { "TopEml", "TopMsg", "TopUpper" }, Subjects(under));
            Assert.Equal(new[] { "WorkMsg" }, Subjects(under.Concat(new[] { "Work" }).ToArray()));
            Assert.Equal(new[] { "DeepEml" }, Subjects(under.Concat(new[] { "Work", "Deep" }).ToArray()));
            Assert.Equal("Completed", Sessions(id).Single().MigrationStatus);
            Assert.Equal("Success", Folder(id, "1", strRoot).Element("Status").Value);
            XElement work = Folder(id, "1", Path.Combine(strRoot, "Work"));
            // Two files counted, one processed, so Work is Partially Success while the root, with
            // all three read, is Success.
            Assert.Equal(new[] { "2", "1", "Partially Success" }, new[] { "TotalFilesCount", "ProcessedFileCount", "Status" }.Select(x => work.Element(x).Value));
            Assert.StartsWith("Error occured while reading file", work.Element("Remark").Value);
        }

        [Fact]
        public void SelectedFilesGoToTheirFoldersAndAnUnreadableOneFails()
        {
            string strRoot = NewRoot(out string[] under);
            Directory.CreateDirectory(Path.Combine(strRoot, "Bad"));
            // A zero-byte EML in its own folder lets that folder's summary entry show Failed apart
            // from the root's.
            File.WriteAllBytes(Path.Combine(strRoot, "Bad", "Broken.eml"), new byte[0]);
            List<ISourceObject> files = new[] { WriteEml(strRoot, "OneEml", DateTime.Now), WriteMsg(strRoot, "OneMsg"), Path.Combine(strRoot, "Bad", "Broken.eml") }.Select(f =>
            {
                CSource_FileObject file = new CSource_FileObject();
                file.SetName(Path.GetFileName(f));
                file.SetPath(f);
                return (ISourceObject)file;
            }).ToList();
            CProjectJobId id = MakeJob(files, "File", Filter());

            Run(id, "1");

            Assert.Equal(new[] { "OneEml", "OneMsg" }, Subjects(under));
            Assert.Equal("Completed", Sessions(id).Single().MigrationStatus);
            // Only the two readable files are counted for the root; the broken one is reported
            // under its Bad folder.
            Assert.Equal(new[] { "2", "2", "Success" }, new[] { "TotalFilesCount", "ProcessedFileCount", "Status" }.Select(x => Folder(id, "1", strRoot).Element(x).Value));
            Assert.Equal("Failed", Folder(id, "1", Path.Combine(strRoot, "Bad")).Element("Status").Value);
        }

        /// <summary>The review page's folder options: the whole source path under a separate folder, only the
        /// last folder under it, or every message in it.</summary>
        [Theory]
        [InlineData("BSfwhx")]
        [InlineData("BSfwohx")]
        [InlineData("BSfamx")]
        public void FolderOptionsPlaceTheMessages(string strOption)
        {
            string strRoot = NewRoot(out string[] under), strSeparate = "Sep" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // One message two levels down makes the three options give three different destination
            // paths.
            WriteMsg(Path.Combine(strRoot, "Work", "Deep"), "DeepMsg");
            CSource_FilterObject filter = Filter();
            if (strOption == "BSfwhx") { filter.SetwithfolderSeparateCheckCheck(true); filter.SetFullHirerachySepratefolder(strSeparate); }
            if (strOption == "BSfwohx") { filter.SetwithoutfolderSeparateCheckCheck(true); filter.SetWithoutFullHirerachySepratefolder(strSeparate); }
            if (strOption == "BSfamx") { filter.SetIsAllMailSeprateFolderCheck(true); filter.GetIsAllMailSeprateFolderName(strSeparate); }
            CProjectJobId id = MakeJob(SelectFolders(strRoot), "Folder", filter);

            Run(id, "1");

            // Example with root tmp/msgjob-x/Mails: the first option gives [Sep, tmp, msgjob-x,
            // Mails, Work, Deep], the second [Sep, Deep] and the third [Sep].
            string[] expected = strOption == "BSfwhx" ? new[] { strSeparate }.Concat(under).Concat(new[] { "Work", "Deep" }).ToArray()
                              : strOption == "BSfwohx" ? new[] { strSeparate, "Deep" } : new[] { strSeparate };
            Assert.Equal(new[] { "DeepMsg" }, Subjects(expected));
            // The summary joins destination folders with backslashes on every platform.
            Assert.Equal(string.Join("\\", expected), Folder(id, "1", Path.Combine(strRoot, "Work", "Deep")).Element("DestinationFolder").Value);
        }

        [Fact]
        public void DateAndClassFiltersAndSkipIncrementalFromTheSecondSession()
        {
            string strRoot = NewRoot(out string[] under);
            // New has today's date, Old a 2001 date, and Meeting is an appointment rather than a
            // mail, so each file meets a different rule.
            WriteMsg(strRoot, "New");
            WriteEml(strRoot, "Old", new DateTime(2001, 1, 1));
            using (MsgKit.Appointment meeting = new MsgKit.Appointment(new MsgKit.Sender("bob@contoso.test", "Bob"), "Meeting"))
            {
                meeting.MeetingStart = DateTime.Now;
                meeting.MeetingEnd = DateTime.Now.AddHours(1);
                meeting.Save(Path.Combine(strRoot, "Meeting.msg"));
            }
            // Skip-incremental is set on the same filter as the date window of yesterday to
            // tomorrow.
            CSource_FilterObject filter = Filter(bSkipIncremental: true);
            filter.SetDateModificationCheck(true);
            filter.SetStartDate(DateTime.Today.AddDays(-1));
            filter.SetEndDate(DateTime.Today.AddDays(1));
            CProjectJobId id = MakeJob(SelectFolders(strRoot), "Folder", filter);

            // Both sessions run the same job in order; session 2 must see what session 1 already
            // moved.
            Run(id, "1");
            Run(id, "2");

            Assert.Equal(new[] { "New" }, Subjects(under));
            XElement first = Folder(id, "1", strRoot), second = Folder(id, "2", strRoot);
            // Of the three files, New is processed, Old is filtered by date and the appointment is
            // counted only in the Remark.
            Assert.Equal(new[] { "3", "1", "1" }, new[] { "TotalFilesCount", "ProcessedFileCount", "FilteredFileCount" }.Select(x => first.Element(x).Value));
            Assert.Equal("Type of MSG | EML is different: IPM.Appointment", first.Element("Remark").Value);
            // In session 2 nothing is processed and two files are filtered, so New is not
            // delivered again.
            Assert.Equal(new[] { "0", "2" }, new[] { "ProcessedFileCount", "FilteredFileCount" }.Select(x => second.Element(x).Value));
            Assert.Equal(new[] { "Completed", "Completed" }, Sessions(id).Select(s => s.MigrationStatus));
        }

        [Fact]
        public void AWrongClientSecretFailsTheSessionAndNothingArrives()
        {
            string strRoot = NewRoot(out string[] under);
            WriteMsg(strRoot, "Never");
            // Only the stored job gets the wrong secret; MakeJob's own connection still succeeds.
            CProjectJobId id = MakeJob(SelectFolders(strRoot), "Folder", Filter(), "wrong");

            Run(id, "1");

            Assert.Empty(Subjects(under));
            CMigrationSession session = Sessions(id).Single();
            Assert.Equal("Failed", session.MigrationStatus);
            // invalid_client is the OAuth error code for a rejected client credential; the backend
            // still exits with 0 while the session is marked Failed.
            Assert.Contains("invalid_client", session.Remark);
        }
    }
}
