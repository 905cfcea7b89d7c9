/*
 * Drives the IMAP job wizard on an STA thread through GuiDriver, clicking buttons and filling text
 * boxes by control name. Modal dialogs are answered by handlers registered with OnNextDialog
 * before the click that opens them; a handler registered after the click would never run, because
 * the click blocks until the dialog closes. Once the wizard closes with OK, each test reads the
 * job back through its route's job factory. AssertRegisteredAndRun then checks the scheduled task
 * and polls the job history until the run started by Finish has ended. The IMAP to IMAP route also
 * exports and re-imports its mapping as CSV. The Office 365 route first fails a login and then
 * retries it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using CCommonClass;
using CLoud_Interfaces;
using DrabeRa;
using ImapToImapImplementation;
using ImapToOffice365Implementation;
using Microsoft.Win32.TaskScheduler;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The IMAP wizard (013) worked page by page through GuiDriver, once per route, from each route's
    /// trial mailbox on dovecot (user1 for IMAP to IMAP, as ImapToImapJobTests; user7 for IMAP to
    /// Office 365, as ImapToOffice365JobTests). Finish (Execute Immediate) writes the job and runs its task: TrackerEXE.exe,
    /// then MigrationBackend.exe, from tests/bin.
    /// </summary>
    public class ImapWizardTests : IClassFixture<Office365StandInFixture>
    {
        /// <summary>
        /// IMAP to IMAP uses user1 to user9, and IMAP to Office 365 uses user7; all of them share
        /// one password.
        /// </summary>
        const string strImapSource = "user1", strO365Source = "user7", strImapDestination = "user9", strPassword = "pass1234";
        readonly Office365StandInFixture m_O365;

        public ImapWizardTests(Office365StandInFixture o365) { m_O365 = o365; }

        /// <summary>
        /// PerformClick raises Click synchronously, so a button that opens a modal dialog returns
        /// only after that dialog has closed.
        /// </summary>
        static void Click(Control root, string strButton) => GuiDriver.Find<Button>(root, strButton).PerformClick();

        /// <summary>
        /// Arguments come in name, text pairs, so an odd count indexes past the end and throws.
        /// </summary>
        static void Type(Control root, params string[] namesAndTexts)
        {
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                GuiDriver.Find<Control>(root, namesAndTexts[i]).Text = namesAndTexts[i + 1];
        }

        /// <summary>The next dialog the user answers; the wait dialogs close themselves.</summary>
        static void OnNextDialog(Action<Form> handler) => GuiDriver.OnNextDialog(dialog => { if (dialog is CImapLoadingBar || dialog is CLoadingFrm) OnNextDialog(handler); else handler(dialog); });

        /// <summary>Mono's file dialogs: the file typed and Open, or the folder chosen and OK.</summary>
        static void OpenFile(Form dialog, string strFile)
        {
            // Mono's file dialog form keeps its FileDialog in a private "owner" field, and its
            // controls are private fields too. These names tie the helper to Mono's WinForms
            // internals.
            FileDialog fileDialog = GuiDriver.Field<FileDialog>(dialog, "owner");
            GuiDriver.Field<ComboBox>(fileDialog, "fileNameComboBox").Text = strFile;
            GuiDriver.Field<Button>(fileDialog, "openSaveButton").PerformClick();
        }

        static void ChooseFolder(Form dialog, string strFolder)
        {
            // The private selectedPath field is set directly, and the dialog is then closed with
            // OK, as if the user had picked the folder.
            typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GuiDriver.Field<FolderBrowserDialog>(dialog, "owner"), strFolder);
            dialog.DialogResult = DialogResult.OK;
        }

        static void Next(CImapParentWizard wizard, int iPage)
        {
            // The page index is checked before every Next, so a page that was skipped or did not
            // advance fails at that step.
            Assert.Equal(iPage, wizard.m_nPageIndex);
            Click(wizard, "btnNext");
        }

        /// <summary>Shows a new wizard for the route, lets the user work it, and returns how it closed.</summary>
        static DialogResult Wizard(CModules module, CTempModules tempModule, CProjectJobId id, Action<CImapParentWizard, CSourceUserControl> user)
        {
            DialogResult result = DialogResult.None;
            GuiDriver.RunSta(() =>
            {
                // The wizard is disposed when the user action returns, so DialogResult is read
                // inside the using block.
                using (CImapParentWizard wizard = new CImapParentWizard(CPathHandle.GetLicensePath(), false, module, tempModule, id, Path.GetTempPath()))
                {
                    wizard.Show();
                    // DoEvents lets the shown form process its pending messages before the user
                    // action starts clicking.
                    Application.DoEvents();
                    // Page 0 is the source and destination page, cast so the actions can find its
                    // buttons and grid.
                    user(wizard, (CSourceUserControl)wizard.m_formPages[0]);
                    result = wizard.DialogResult;
                }
            });
            return result;
        }

        static CProjectJobId NewJob(string strName)
        {
            CProjectJobId id = new CProjectJobId(Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), strName);
            // Only the project is written here; the job row, its JobInfo.xml and the task come
            // from the wizard's Finish.
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Project " + strName, ProjectGuid = id.m_strProjectId, DeleteStatus = "" });
            return id;
        }

        /// <summary>The project job, the task Finish registered, and the session its run left.</summary>
        static void AssertRegisteredAndRun(CProjectJobId id, CModules module, string strSource)
        {
            // Finish must have written the job row with the route as its CloudService.
            Assert.Equal(module.ToString(), new CReadWriteProjectJobs().ReadProjectJob(id.m_strProjectId).Single(j => j.JobGuid == id.m_strJobId).CloudService);
            using (TaskService taskService = new TaskService())
            {
                // The task is looked up by the job GUID and must have exactly one action.
                ExecAction action = taskService.FindTask(id.m_strJobId).Definition.Actions.Single();
                Assert.EndsWith("TrackerEXE.exe", action.Path);
                // TrackerEXE gets "project,job,0", which has one field fewer than the backend's
                // "project,job,session,0".
                Assert.Equal(id.m_strProjectId + "," + id.m_strJobId + ",0", action.Arguments);
            }
            List<CMigrationSession> sessions = new List<CMigrationSession>();
            // Polls up to 1200 times, 250 ms apart, which is 300 seconds, until some session has
            // an end time. The list is cleared each round because ReadJobHistory adds to it.
            for (int i = 0; i < 1200 && !sessions.Any(s => !string.IsNullOrEmpty(s.EndDateTime)); i++)
            {
                Thread.Sleep(250);
                sessions.Clear();
                new CReadWriteJobHistory().ReadJobHistory(sessions, id.m_strProjectId, id.m_strJobId);
            }
            CMigrationSession session = sessions.Single();
            // The session id read from history picks the Session_<id> folder, unlike the fixed
            // Session_1 used in the job tests.
            string strSummary = Path.Combine(Path.GetDirectoryName(CPathHandle.GetJobHistoryPath(id.m_strProjectId, id.m_strJobId)), "SessionHistory", "Session_" + session.MigrationSessionId, "MigrationSummary.xml");
            XElement mailbox = XDocument.Load(strSummary).Descendants("MigratedPst").Single();
            // The mailbox row records the source user in SelectedPstPath.
            Assert.Equal(strSource, mailbox.Element("SelectedPstPath").Value);
            Assert.Equal("Completed", mailbox.Element("Status").Value);
        }

        /// <summary>The IMAP dialog of the button: dovecot's strUser, Connect; false (and the dialog
        /// cancelled) when Connect does not close it with OK.</summary>
        static bool ConnectImap(Control page, string strButton, string strUser)
        {
            bool bConnected = false;
            // The handler is registered before the click below, because the click only returns
            // once the dialog has closed.
            OnNextDialog(imap =>
            {
                Type(imap, "tbHostName", "127.0.0.1", "tbPort", "10993", "tbUserName", strUser, "tbPassword", strPassword);
                Click(imap, "btnConnect");
                // Connect closing the dialog with OK is the sign of success. Otherwise Cancel is
                // clicked so the modal loop ends and the outer click can return.
                bConnected = imap.DialogResult == DialogResult.OK;
                if (!bConnected)
                    Click(imap, "btnCancel");
            });
            Click(page, strButton);
            return bConnected;
        }

        [Fact]
        public void ImapToImapJobFromTheImapDialogsIsExportedImportedWrittenRegisteredAndRun()
        {
            // A fresh temp folder holds the export, so the single-file lookups below see only this
            // test's CSV.
            string strFolder = Path.Combine(Path.GetTempPath(), "wizard13-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            // The exact lines the export must write: the header and one row with both sides' host,
            // user, password and port.
            string[] csv =
            {
                "Source Server Name / IP,Source UserEmail / Login Id,Source Password,Source Port Number,Destination Server Name / IP,Destination UserEmail / Login Id,Destination Password,Destination Port Number",
                $"127.0.0.1,{strImapSource},{strPassword},10993,127.0.0.1,{strImapDestination},{strPassword},10993",
            };
            CProjectJobId id = NewJob("Wizard IMAP to IMAP");
            List<string> messages = new List<string>();

            DialogResult result = Wizard(CModules.IMAP_TO_IMAP, CTempModules.IMAP_TO_IMAP, id, (wizard, page) =>
            {
                Assert.True(ConnectImap(page, "btnAddSource", strImapSource));
                Assert.True(ConnectImap(page, "btnAddDestination", strImapDestination));
                DataGridView mapping = GuiDriver.Find<DataGridView>(page, "showMappingdg");
                // Row 0 of the mapping grid gets the destination user from its picker.
                GuiDriver.PickInGrid(mapping, 0, strImapDestination);
                // Opening the mapped cell's editor again, and leaving it, keeps its destination.
                mapping.BeginEdit(false);
                mapping.EndEdit();
                Assert.Equal(strImapDestination, mapping.Rows[0].Cells["DestinationAccount"].Value);
                // The message-box handler is registered inside the folder handler, before
                // ChooseFolder returns. The export's confirmation box then opens after the browser
                // closes, and its text is recorded.
                OnNextDialog(browse => { OnNextDialog(box => { messages.Add(GuiDriver.MessageText(box)); box.Close(); }); ChooseFolder(browse, strFolder); });
                Click(page, "btnExportlisttoCsv");
                // The exported list, imported again, keeps the same mapping.
                OnNextDialog(open => { OnNextDialog(box => { messages.Add(GuiDriver.MessageText(box)); box.Close(); }); OpenFile(open, Directory.GetFiles(strFolder).Single()); });
                // The import button opens the file dialog that the handler above answers with the
                // exported file.
                Click(page, "button3");
                // IMAP to IMAP has no type page: the folders are enumerated and reviewed.
                Next(wizard, 0);
                // The index jumps from 0 to 2 because this route skips page 1.
                Next(wizard, 2);
                Next(wizard, 3);
            });

            Assert.Equal(DialogResult.OK, result);
            // The last message recorded is the import's confirmation; the export's message comes
            // before it.
            Assert.Equal("CSV Imported successfully.", messages.Last());
            // The export file name starts with "Exported_ImaptoImap_Csv_", and its lines must
            // equal csv exactly.
            Assert.Equal(csv, File.ReadAllLines(Directory.GetFiles(strFolder, "Exported_ImaptoImap_Csv_*.csv").Single()));
            string strError = string.Empty;
            IMapping mapping = new CImapToImapJobfactory(id).GetMappings(ref strError).Single();
            Assert.Equal(strImapSource, mapping.GetSourceObject().GetName());
            // The enumerated folders saved with the job include INBOX.
            Assert.Contains(mapping.GetSourceObject().GetFolderInfo(), f => f.getFolderPath() == "INBOX");
            Assert.Equal(strImapDestination, mapping.GetDestinationObject().GetDestinationCredtional().GetUserEmail());
            AssertRegisteredAndRun(id, CModules.IMAP_TO_IMAP, strImapSource);
            // The temp folder is removed only when every assertion above has passed.
            Directory.Delete(strFolder, true);
        }

        [Fact]
        public void ImapToOffice365JobFromTheConnectionDialogsIsWrittenRegisteredAndRun()
        {
            CProjectJobId id = NewJob("Wizard IMAP to Office 365");
            List<string> messages = new List<string>();

            DialogResult result = Wizard(CModules.IMAP_TO_OFFICE365, CTempModules.IMAP_TO_OFFICE365, id, (wizard, page) =>
            {
                OnNextDialog(imap =>
                {
                    // A wrong password first, so the first Connect fails.
                    Type(imap, "tbHostName", "127.0.0.1", "tbPort", "10993", "tbUserName", strO365Source, "tbPassword", "wrong");
                    // Registered before the failing Connect, so the failure message box is
                    // recorded and closed and the dialog stays open for the retry.
                    OnNextDialog(box => { messages.Add(GuiDriver.MessageText(box)); box.Close(); });
                    Click(imap, "btnConnect");
                    // The right password is typed into the same dialog; this Connect closes it.
                    Type(imap, "tbPassword", strPassword);
                    Click(imap, "btnConnect");
                });
                Click(page, "btnAddSource");
                OnNextDialog(office365 =>
                {
                    // The tenant, client id and secret from the fixture fill the Office 365
                    // connection dialog.
                    Type(office365, "tbTenant", Office365StandInFixture.Tenant, "tbClientId", Office365StandInFixture.ClientId, "tbClientSecret", Office365StandInFixture.Secret);
                    Click(office365, "btnConnect");
                    // Listing the tenant's mailboxes fills the destination choices, and OK adds
                    // them to the page.
                    Click(office365, "btnlistMailbox");
                    Click(office365, "btnOk");
                });
                Click(page, "btnAddDestination");
                // The fixture's Alice user is chosen as the destination for row 0.
                GuiDriver.PickInGrid(GuiDriver.Find<DataGridView>(page, "showMappingdg"), 0, Office365StandInFixture.Alice);
                // This route walks every page from 0 to 3, including the type page that IMAP to
                // IMAP skips.
                Next(wizard, 0);
                Next(wizard, 1);
                Next(wizard, 2);
                Next(wizard, 3);
            });

            Assert.Equal(DialogResult.OK, result);
            // The failed login is the only message shown in the whole flow.
            Assert.Single(messages);
            Assert.Contains("Authentication failed", messages[0]);
            string strError = string.Empty;
            IMapping mapping = new CImapToO365Jobfactory(id).GetMappings(ref strError).Single();
            Assert.Equal(strO365Source, mapping.GetSourceObject().GetName());
            Assert.Equal(Office365StandInFixture.Alice, mapping.GetDestinationObject().GetUserEmailId());
            IDestinationCredtionals destination = mapping.GetDestinationObject().GetDestinationCredtional();
            // The saved destination keeps the tenant, client id and secret in its host name, port
            // and password slots.
            Assert.Equal(new[] { Office365StandInFixture.Tenant, Office365StandInFixture.ClientId, Office365StandInFixture.Secret }, new[] { destination.GetHostName(), destination.GetPort(), destination.GetPassword() });
            AssertRegisteredAndRun(id, CModules.IMAP_TO_OFFICE365, strO365Source);
        }
    }
}
