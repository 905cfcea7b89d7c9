/*
 * Builds a small zip-based PST with two mail folders and a contacts folder, then drives the Office
 * 365 wizard through its pages: two source files, a login dialog answered twice, a license-limit
 * refusal, one file removed, a subfolder unticked and the contact filter cleared, then Finish.
 * Afterwards it reads back the job JSON the wizard wrote and checks the scheduled task's program
 * and arguments. It then polls the job history until the migration completes and inspects the JSON
 * messages the fixture stored for the mailbox. Each dialog handler is registered with OnNextDialog
 * before the click that raises its dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CCommonClass;
using Newtonsoft.Json.Linq;
using PstToOffice365;
using PstToOffice365Implementation;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>The PST/OST to Office 365 wizard (010) driven page by page as its host shows it: a PST
    /// stand-in mapped to a stand-in Office 365 user, its folders reviewed with a filter, Finish with
    /// Execute Immediate, and the task it registers running the job.</summary>
    public class PstToOffice365WizardTests : IClassFixture<Office365StandInFixture>
    {
        // Fixed paths: the trial's one PST member is the same file on every run.
        static readonly string s_strPst = Path.Combine(Path.GetTempPath(), "rensatec-010", "Mailbox010.pst");
        /// <summary>
        /// A byte-for-byte copy of the first PST, used only to push the source count past the
        /// trial's limit of one.
        /// </summary>
        static readonly string s_strSecondPst = Path.Combine(Path.GetTempPath(), "rensatec-010", "Second010.pst");
        /// <summary>
        /// Shared fixture; its DataFolder is where migrated items are read back at the end of the
        /// test.
        /// </summary>
        readonly Office365StandInFixture m_O365;

        public PstToOffice365WizardTests(Office365StandInFixture o365) { m_O365 = o365; }

        /// <summary>
        /// Saves a one-recipient message through MsgKit to a temp file and returns the bytes, so no
        /// temp file is left behind.
        /// </summary>
        static byte[] Msg(string strSubject)
        {
            string strPath = Path.GetTempFileName();
            using (MsgKit.Email email = new MsgKit.Email(new MsgKit.Sender("bob@contoso.test", "Bob"), strSubject))
            {
                email.Recipients.AddTo(Office365StandInFixture.Alice, "Alice");
                email.BodyText = "Body of " + strSubject;
                email.Save(strPath);
            }
            byte[] data = File.ReadAllBytes(strPath);
            File.Delete(strPath);
            return data;
        }

        /// <summary>
        /// Each zip entry path is a folder path; a .containerclass entry sets that folder's class,
        /// so Inbox/Old is a mail folder nested in Inbox and Contacts is an empty contact folder.
        /// </summary>
        static void MakePst(string strPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>
            {
                { "Inbox/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Inbox/Kept.msg", Msg("Kept by the wizard") },
                { "Inbox/Old/.containerclass", Encoding.UTF8.GetBytes("IPF.Note") },
                { "Inbox/Old/Unticked.msg", Msg("Unticked folder") },
                { "Contacts/.containerclass", Encoding.UTF8.GetBytes("IPF.Contact") }
            };
            // File.Create truncates any earlier file, so a rerun starts from the same contents.
            using (ZipArchive zip = new ZipArchive(File.Create(strPath), ZipArchiveMode.Create))
                foreach (KeyValuePair<string, byte[]> entry in entries)
                    using (Stream stream = zip.CreateEntry(entry.Key).Open())
                        stream.Write(entry.Value, 0, entry.Value.Length);
        }

        /// <summary>
        /// PerformClick runs the button's Click handlers on the calling thread, so the wizard's
        /// reaction has happened when this returns.
        /// </summary>
        static void Click(Control root, string strButton) => GuiDriver.Find<Button>(root, strButton).PerformClick();

        [Fact]
        public void WizardMapsAPstToAMailboxWritesTheJobAndItsTaskRunsIt()
        {
            MakePst(s_strPst);
            File.Copy(s_strPst, s_strSecondPst, true);
            // New GUIDs for project and job give each run its own job JSON path and its own task
            // name.
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Pst wizard job");
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Pst wizard project", ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            // Written inside the UI delegate and asserted only after RunSta returns.
            string strWrongSecret = null, strConnected = null, strLimit = null;
            DialogResult result = DialogResult.None;

            GuiDriver.RunSta(() =>
            {
                using (OFfice365ParentWizard wizard = new OFfice365ParentWizard(CPathHandle.GetLicensePath(), false, CModules.PSTOST_To_OFFICE365, id, Path.GetTempPath()))
                {
                    wizard.Show();
                    // Lets pending window messages run before the pages' controls are looked up.
                    Application.DoEvents();
                    CSourceUserControl source = (CSourceUserControl)wizard.m_formPages[0];
                    // The files the open-file dialog hands back.
                    typeof(CSourceUserControl).GetMethod("AddPstFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(source, new object[] { new[] { s_strPst, s_strSecondPst } });

                    // The Office 365 login: a wrong secret is reported, the right one connects (not saved), then one mailbox.
                    GuiDriver.OnNextDialog(login =>
                    {
                        GuiDriver.Find<TextBox>(login, "tbTenant").Text = Office365StandInFixture.Tenant;
                        GuiDriver.Find<TextBox>(login, "tbClientId").Text = Office365StandInFixture.ClientId;
                        GuiDriver.Find<TextBox>(login, "tbClientSecret").Text = "wrong-secret";
                        // Nested so that it is in place before the first connect attempt, whose
                        // error box it reads and closes.
                        GuiDriver.OnNextDialog(box => { strWrongSecret = GuiDriver.MessageText(box); box.Close(); });
                        Click(login, "btnCreateConnection");
                        GuiDriver.Find<TextBox>(login, "tbClientSecret").Text = Office365StandInFixture.Secret;
                        GuiDriver.OnNextDialog(box =>
                        {
                            strConnected = GuiDriver.MessageText(box);
                            // Armed only after the success box, so the prompt that follows it is
                            // answered No.
                            GuiDriver.OnNextDialog(save => save.DialogResult = DialogResult.No);
                            box.Close();
                        });
                        Click(login, "btnCreateConnection");
                        // Single-mailbox mode adds just the address typed into tbMailId.
                        GuiDriver.Find<RadioButton>(login, "rbSingleMailbox").Checked = true;
                        GuiDriver.Find<TextBox>(login, "tbMailId").Text = Office365StandInFixture.Alice;
                        Click(login, "btnAdd");
                    });
                    Click(source, "btnAddDestination");
                    DataGridView grid = GuiDriver.Find<DataGridView>(source, "showMappingdg");
                    // Both source rows get the same destination before Next is tried.
                    GuiDriver.PickInGrid(grid, 0, Office365StandInFixture.Alice);
                    GuiDriver.PickInGrid(grid, 1, Office365StandInFixture.Alice);

                    // Two PSTs are over the trial's one; the second is removed and the page advances.
                    GuiDriver.OnNextDialog(box => { strLimit = GuiDriver.MessageText(box); box.Close(); });
                    Click(wizard, "btnNext");
                    // The limit message keeps the wizard on the source page.
                    Assert.Equal(0, wizard.m_nPageIndex);
                    grid.ClearSelection();
                    // Row 1 is the second file, so s_strPst is the mapping that remains.
                    grid.Rows[1].Selected = true;
                    Click(source, "btnRemove");
                    Click(wizard, "btnNext");
                    Assert.Equal(1, wizard.m_nPageIndex);

                    // Enumeration (the loading form closes itself), then the review: Inbox\Old unticked, contacts off.
                    Click(wizard, "btnNext");
                    Assert.Equal(2, wizard.m_nPageIndex);
                    TreeView tree = GuiDriver.Find<TreeView>(wizard.m_formPages[2], "showEnumeratedTreeview");
                    // Folder names are backslash-joined paths below the root node; they are sorted
                    // because the tree's own order is not checked.
                    Assert.Equal(new[] { "Contacts", "Inbox", @"Inbox\Old" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => ((CfolderDetails)n.Tag).FolderName).OrderBy(n => n));
                    tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => ((CfolderDetails)n.Tag).FolderName == @"Inbox\Old").Checked = false;
                    GuiDriver.Find<CheckBox>(wizard.m_formPages[2], "cbContact").Checked = false;
                    Click(wizard, "btnNext");
                    Assert.Equal(3, wizard.m_nPageIndex);

                    // The schedule page opens on Execute Immediate; Finish.
                    Click(wizard, "btnNext");
                    result = wizard.DialogResult;
                }
            });

            // invalid_client is the OAuth error code for a rejected client secret.
            Assert.Contains("invalid_client", strWrongSecret);
            Assert.Equal("Connection created successfully", strConnected);
            Assert.Equal("Your license limit exceeded", strLimit);
            Assert.Equal(DialogResult.OK, result);
            CJobInfoDetail info = null;
            // ReadJobJson fills the null reference passed by ref.
            new CjobInfoWriter(null).ReadJobJson(ref info, CPathHandle.GetJobInfoJsonPath(id.m_strProjectId, id.m_strJobId));
            CMapping mapping = info.SelectedPstInfo.Single();
            Assert.Equal(s_strPst, mapping.SourceDetail.SourcePath);
            // Inbox\Old was unticked and Contacts is not listed, so Inbox is the only folder kept.
            Assert.Equal(new[] { "Inbox" }, mapping.SourceDetail.Folders.Select(f => f.FolderName));
            Assert.Equal(Office365StandInFixture.Alice, mapping.DestinationDetail.MailId);
            // Although the save prompt was answered No, the secret still reaches the job's
            // mapping.
            Assert.Equal(Office365StandInFixture.Secret, mapping.DestinationDetail.CredtionalInfo.ClientSecret);
            // Email stays on while Contact follows the cleared cbContact box.
            Assert.Equal(new[] { true, false }, new[] { info.Selectedfilter.ItemFilter.Email, info.Selectedfilter.ItemFilter.Contact });
            // The summary reads NA here.
            Assert.Equal("NA", info.jobSummary.JobSummary);

            // The task is looked up by the job id.
            var task = new Microsoft.Win32.TaskScheduler.TaskService().FindTask(id.m_strJobId);
            Assert.EndsWith("TrackerEXE.exe", task.Definition.Actions[0].Path);
            // Arguments are project id, job id and 0, comma-separated with no spaces.
            Assert.Equal($"{id.m_strProjectId},{id.m_strJobId},0", task.Definition.Actions[0].Arguments);
            // The task was started: TrackerEXE runs OMigrationBackend.exe, which migrates the kept folder only.
            List<CMigrationSession> sessions = new List<CMigrationSession>();
            // A five-minute deadline, checked once a second.
            DateTime end = DateTime.Now.AddMinutes(5);
            while (!sessions.Exists(s => s.MigrationStatus == "Completed") && DateTime.Now < end)
            {
                Thread.Sleep(1000);
                // Cleared before each read so that Single below sees one read's sessions only.
                sessions.Clear();
                new CReadWriteJobHistory().ReadJobHistory(sessions, id.m_strProjectId, id.m_strJobId);
            }
            // If the deadline passed first, this fails on the status or on there not being exactly
            // one session.
            Assert.Equal("Completed", sessions.Single().MigrationStatus);
            string strInbox = Path.Combine(m_O365.DataFolder, Office365StandInFixture.Alice, "mail", "Inbox");
            // Exactly one JSON item must exist in Inbox, and its subject must be the kept
            // message's.
            Assert.Equal("Kept by the wizard", (string)JObject.Parse(File.ReadAllText(Directory.GetFiles(strInbox, "*.json").Single()))["subject"]);
            // The unticked subfolder's message must not have been migrated.
            Assert.False(Directory.Exists(Path.Combine(strInbox, "Old")));
        }
    }
}
