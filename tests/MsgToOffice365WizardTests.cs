/*
 * Drives the MSG/EML to Office 365 wizard (CParentWizard) page by page on an STA thread and checks
 * what it leaves behind. SourceFolder builds a temporary folder of .eml files and, if asked, one
 * .msg. OpenWizard registers a project, shows the wizard and answers its folder browser with that
 * folder. Next presses the wizard's Next button, and OnNextMessage answers the next real message
 * box. The first test follows a finished job through its job file, its scheduled task and the
 * items in the fixture's DataFolder; the second checks that 51 items keep the wizard on its first
 * page. Each test deletes its source folder in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CCommonClass;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using MsgToOffice365;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>015's MSG/EML wizard driven page by page under Xvfb as CFormAddJob will show it, against the Office 365 stand-in.</summary>
    public class MsgToOffice365WizardTests : IClassFixture<Office365StandInFixture>
    {
        /// <summary>
        /// The one fixture instance xUnit shares across this class; its DataFolder is where
        /// delivered items are checked.
        /// </summary>
        readonly Office365StandInFixture m_O365;

        public MsgToOffice365WizardTests(Office365StandInFixture o365) { m_O365 = o365; }

        /// <summary>A folder holding one .msg (when asked) and nEml .eml files.</summary>
        static string SourceFolder(int nEml, bool bMsg)
        {
            // A GUID in "N" form gives every call its own folder, so repeated runs never see each
            // other's files.
            string strDir = Path.Combine(Path.GetTempPath(), "msgwizard-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            for (int i = 0; i < nEml; i++)
            {
                // Each .eml is a minimal header block ending in an empty CRLF line, then a body; a
                // fresh Message-ID per file keeps every item distinct.
                File.WriteAllText(Path.Combine(strDir, $"mail{i}.eml"), $"From: bob@contoso.test\r\nTo: {Office365StandInFixture.Alice}\r\nSubject: Eml {i}\r\nDate: Mon, 2 Jan 2023 10:00:00 +0000\r\nMessage-ID: <{Guid.NewGuid()}@test>\r\n\r\nBody {i}\r\n");
            }
            if (bMsg)
            {
                // MsgKit builds an Outlook .msg in memory; Save writes it to disk, and the using
                // block disposes the builder afterwards.
                using (MsgKit.Email email = new MsgKit.Email(new MsgKit.Sender("bob@contoso.test", "Bob"), "Msg 1"))
                {
                    email.Recipients.AddTo(Office365StandInFixture.Alice, "Alice");
                    email.BodyText = "Body of msg";
                    email.SentOn = email.ReceivedOn = new DateTime(2023, 1, 2, 11, 0, 0);
                    email.Save(Path.Combine(strDir, "mail.msg"));
                }
            }
            return strDir;
        }

        /// <summary>Answers the next message box; the loading forms close themselves and are let pass.</summary>
        static void OnNextMessage(Action<Form> handler)
        {
            // Loading forms are let through by calling OnNextMessage again, which registers the
            // same handler for the dialog after them; without this the handler would be spent on a
            // loading form and the real message box would stay unanswered.
            GuiDriver.OnNextDialog(dlg =>
            {
                if (dlg is Cloadingform || dlg is CSourceLoadingform)
                    OnNextMessage(handler);
                else
                    handler(dlg);
            });
        }

        /// <summary>Shows the wizard for a new job of a new project and picks strSource on the first page.</summary>
        static CParentWizard OpenWizard(CProjectJobId id, string strSource)
        {
            // The project must exist before the wizard is built, because the new job is attached
            // to id.m_strProjectId.
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Msg wizard project", ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            CParentWizard wizard = new CParentWizard(CPathHandle.GetLicensePath(), false, CModules.MSGEML_To_OFFICE365, CTempModules.ADD_JOB_FOR_MSG_TO_OFFICE365, id, Path.GetTempPath());
            wizard.Show();
            // DoEvents lets the newly shown form handle its pending messages before its controls
            // are driven.
            Application.DoEvents();
            // The handler is registered before Browse is clicked because the folder dialog is
            // modal: PerformClick returns only after the dialog closes. The dialog form keeps the
            // FolderBrowserDialog in its "owner" field, and that is where SelectedPath is set.
            GuiDriver.OnNextDialog(dlg =>
            {
                ((FolderBrowserDialog)GuiDriver.Field<CommonDialog>(dlg, "owner")).SelectedPath = strSource;
                dlg.DialogResult = DialogResult.OK;
            });
            GuiDriver.Find<Button>(wizard, "btnBrowseFolder").PerformClick();
            return wizard;
        }

        /// <summary>
        /// On the last page the same button acts as Finish (see the call after page index 4 is
        /// reached).
        /// </summary>
        static void Next(CParentWizard wizard) => GuiDriver.Find<Button>(wizard, "btnNext").PerformClick();

        [Fact]
        public void JobIsWrittenRegisteredAndRunAtOnceAfterAWrongSecretIsRefused()
        {
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Msg wizard job");
            // One .eml plus one .msg gives exactly the 2 items the final wait counts in the
            // destination mailbox.
            string strSource = SourceFolder(1, true);
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setting", "MsgToOffice365", "Setting.xml"));
            // The trial's 50 MSG/EML items are counted for good on this machine: each run uses 2.
            try
            {
                // RunSta runs the block on a single-threaded apartment thread, which Windows Forms
                // controls need.
                GuiDriver.RunSta(() =>
                {
                    using (CParentWizard wizard = OpenWizard(id, strSource))
                    {
                        Next(wizard);
                        Assert.Equal(1, wizard.m_nPageIndex);

                        GuiDriver.Find<TextBox>(wizard, "tbTenant").Text = Office365StandInFixture.Tenant;
                        GuiDriver.Find<TextBox>(wizard, "tbClientId").Text = Office365StandInFixture.ClientId;
                        GuiDriver.Find<TextBox>(wizard, "tbClientSecret").Text = "wrong";
                        string strMessage = null;
                        // The box is closed without a DialogResult and only its text is kept; the
                        // assertions that follow show the wizard stays on page 1.
                        OnNextMessage(mb => { strMessage = GuiDriver.MessageText(mb); mb.Close(); });
                        Next(wizard);
                        Assert.Contains("invalid_client", strMessage);
                        Assert.Equal(1, wizard.m_nPageIndex);

                        GuiDriver.Find<TextBox>(wizard, "tbClientSecret").Text = Office365StandInFixture.Secret;
                        OnNextMessage(mb => mb.DialogResult = DialogResult.No);   // keep the connection details? no
                        Next(wizard);
                        Assert.Equal(2, wizard.m_nPageIndex);
                        DataGridView users = GuiDriver.Find<DataGridView>(wizard, "showUserMailboxdg");
                        // Column 1 holds each mailbox address, and selecting that row picks the
                        // destination user.
                        users.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == Office365StandInFixture.Alice).Selected = true;
                        Next(wizard);
                        // Two presses move from page 2 through page 3 to page 4.
                        Next(wizard);
                        Assert.Equal(4, wizard.m_nPageIndex);
                        Next(wizard);   // Finish, with the page's default "Execute Immediate"
                        Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    }
                });

                // Finishing writes the job's info file at the path CPathHandle derives from the
                // project and job GUIDs.
                Assert.True(File.Exists(CPathHandle.GetJobInfoPath(id.m_strProjectId, id.m_strJobId)));
                Assert.Equal(CModules.MSGEML_To_OFFICE365.ToString(), new CReadWriteProjectJobs().ReadProjectJob(id.m_strProjectId).Single(j => j.JobGuid == id.m_strJobId).CloudService);
                // The scheduled task is named by the job GUID. Its one action runs TrackerEXE.exe
                // with "project,job,0", and an empty trigger list means it runs only when it is
                // started.
                Task task = new TaskService().FindTask(id.m_strJobId);
                Assert.EndsWith(@"\TrackerEXE.exe", task.Definition.Actions[0].Path);
                Assert.Equal($"{id.m_strProjectId},{id.m_strJobId},0", task.Definition.Actions[0].Arguments);
                Assert.Empty(task.Definition.Triggers);
                // Run started TrackerEXE, which started the back end: both items reach Alice's mailbox.
                string strMail = Path.Combine(m_O365.DataFolder, Office365StandInFixture.Alice, "mail");
                // SpinUntil polls for up to 180000 ms (three minutes) until exactly 2 .json files
                // appear anywhere under the user's mail folder.
                Assert.True(SpinWait.SpinUntil(() => Directory.Exists(strMail) && Directory.GetFiles(strMail, "*.json", SearchOption.AllDirectories).Length == 2, 180000));
                // Then waits up to two minutes until no /proc/<pid>/cmdline mentions the job GUID,
                // so every process started for this job has exited. Entries that cannot be read
                // count as no match.
                Assert.True(SpinWait.SpinUntil(() => !Directory.GetDirectories("/proc").Any(p => { try { return File.ReadAllText(p + "/cmdline").Contains(id.m_strJobId); } catch { return false; } }), 120000));
            }
            finally
            {
                // Runs even when an assertion fails, so the temporary source folder is always
                // removed.
                Directory.Delete(strSource, true);
            }
        }

        [Fact]
        public void MoreItemsThanTheTrialAllowsStayOnTheSourcePage()
        {
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "Msg wizard job");
            // 51 .eml files are one more than the trial's 50 items.
            string strSource = SourceFolder(51, false);
            try
            {
                GuiDriver.RunSta(() =>
                {
                    using (CParentWizard wizard = OpenWizard(id, strSource))
                    {
                        string strMessage = null;
                        OnNextMessage(mb => { strMessage = GuiDriver.MessageText(mb); mb.Close(); });
                        Next(wizard);
                        Assert.Equal("Your license limit exceeded", strMessage);
                        Assert.Equal(0, wizard.m_nPageIndex);
                        wizard.bisClosed = true;
                    }
                });
            }
            finally
            {
                Directory.Delete(strSource, true);
            }
        }
    }
}
