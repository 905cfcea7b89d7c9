using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCommonClass;
using ReadWriteXml;
using RensaTec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window (014) opened by RensaTec's Program.Main under Xvfb; each test's steps run
    /// inside its message loop, and the window is closed through its exit prompt.
    /// </summary>
    public class MainWindowTests
    {
        [ThreadStatic]
        static Exception s_error;

        internal static void WithMainWindow(Action<CMainPage> steps)
        {
            GuiDriver.RunSta(() =>
            {
                Exception error = s_error = null;
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    CMainPage main = Application.OpenForms.OfType<CMainPage>().Single();
                    try
                    {
                        steps(main);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    error = s_error ?? error;
                    GuiDriver.OnNextDialog(box => box.DialogResult = DialogResult.Yes);
                    main.Close();
                };
                timer.Start();
                typeof(CMainPage).Assembly.GetType("RensaTec.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                if (error != null)
                {
                    throw new Exception(error.Message, error);
                }
            });
        }

        /// <summary>GuiDriver.OnNextDialog, keeping what the handler throws for the end of the test
        /// (a throw inside the message loop would be lost) and closing the dialog then.</summary>
        internal static void OnNextDialog(Action<Form> handler) => GuiDriver.OnNextDialog(dialog =>
        {
            try
            {
                handler(dialog);
            }
            catch (Exception ex)
            {
                s_error = s_error ?? ex;
                dialog.GetType().GetField("bisClosed")?.SetValue(dialog, true);
                dialog.Close();
            }
        });

        /// <summary>PerformClick on a button or menu item of the form.</summary>
        internal static void Click(object owner, string strName)
        {
            object item = GuiDriver.Field<object>(owner, strName);
            item.GetType().GetMethod("PerformClick").Invoke(item, null);
        }

        internal static TreeNode ProjectNode(CMainPage main, string strName) =>
            GuiDriver.Field<TreeView>(main, "treeViewSideMenu").Nodes[1].Nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text.Trim() == strName);

        /// <summary>Answers the next message box with OK, keeping its text.</summary>
        internal static void Answer(List<string> messages) => OnNextDialog(box => { messages.Add(GuiDriver.MessageText(box)); box.DialogResult = DialogResult.OK; });

        [Fact]
        public void ProjectIsAddedAndRemoved_AnEmptyNameIsRefused()
        {
            string strName = "Project " + Guid.NewGuid().ToString("N").Substring(0, 8);
            List<string> messages = new List<string>();
            WithMainWindow(main =>
            {
                OnNextDialog(dialog =>
                {
                    Answer(messages);
                    Click(dialog, "btnOk");
                    Assert.True(dialog.Visible);
                    GuiDriver.Field<TextBox>(dialog, "textBoxProjectName").Text = strName;
                    Click(dialog, "btnOk");
                });
                Click(main, "AddProjectTool");
                Assert.Equal(new[] { "Please enter project name." }, messages);
                TreeNode node = ProjectNode(main, strName);
                Assert.Equal(node.Tag, new CReadWriteProjectInfo().GetRecentProject());

                GuiDriver.Field<TreeView>(main, "treeViewSideMenu").SelectedNode = node;
                Assert.IsType<CUserControlProjectJobList>(GuiDriver.Field<Panel>(main, "m_panelMainContent").Controls[0]);
                OnNextDialog(box => box.DialogResult = DialogResult.Yes);
                Click(main, "RemoveProjectTool");
                Assert.Null(ProjectNode(main, strName));
                Assert.Equal("Deleted", new CReadWriteProjectInfo().ReadProjectInfo().Single(p => p.ProjectGuid == (string)node.Tag).DeleteStatus);
            });
        }

        /// <summary>File > Add Job with each route picked on CFormAddJob, and a home-page tile that
        /// picks its own route, each reach their wizard with a new job of the recent project; Back on
        /// the wizard's first page closes it without asking.</summary>
        [Fact]
        public void AddJobOpensTheWizardOfEachRoute()
        {
            string strProjectId = Guid.NewGuid().ToString();
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Jobs " + strProjectId.Substring(0, 8), ProjectGuid = strProjectId, DeleteStatus = "" });
            List<string> wizards = new List<string>(), prompts = new List<string>();
            Action<Form> closeWizard = wizard =>
            {
                CProjectJobId id = GuiDriver.Field<CProjectJobId>(wizard, "m_projectJobId");
                Assert.Equal(strProjectId, id.m_strProjectId);
                wizards.Add(wizard.GetType().Name + " " + GuiDriver.Field<CModules>(wizard, "m_SelectedModule") + " " + id.m_strJobName);
                // A "Do you want to close?" prompt is kept and answered Yes.
                using (GuiDriver.OnNextDialog(box => { prompts.Add(GuiDriver.MessageText(box)); box.DialogResult = DialogResult.Yes; }))
                {
                    Click(wizard, "btnBack");
                }
            };
            WithMainWindow(main =>
            {
                foreach (int iRoute in new[] { 0, 2, 4 })
                {
                    OnNextDialog(dialog =>
                    {
                        GuiDriver.Field<TextBox>(dialog, "textBoxJobName").Text = "Job" + iRoute;
                        GuiDriver.Field<ComboBox>(dialog, "comboBoxRoute").SelectedIndex = iRoute;
                        OnNextDialog(closeWizard);
                        Click(dialog, "btnOk");
                    });
                    Click(main, "addJobToolStripMenuItem");
                }
                // The Zoho destination tile: Gmail to Zoho, an IMAP to IMAP route.
                OnNextDialog(dialog =>
                {
                    Assert.Equal("Gmail to Zoho", GuiDriver.Field<ComboBox>(dialog, "comboBoxRoute").Text);
                    GuiDriver.Field<TextBox>(dialog, "textBoxJobName").Text = "Tile";
                    OnNextDialog(wizard => { Assert.Equal(CTempModules.GMAIL_TO_ZOHO, GuiDriver.Field<CTempModules>(wizard, "m_tempModule")); closeWizard(wizard); });
                    Click(dialog, "btnOk");
                });
                CUserControlHomePage home = GuiDriver.Field<CUserControlHomePage>(main, "m_homePage");
                typeof(CUserControlHomePage).GetMethod("pbdeszoho_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(home, new object[] { null, EventArgs.Empty });
            });
            Assert.Equal(new[]
            {
                "OFfice365ParentWizard PSTOST_To_OFFICE365 Job0",
                "CParentWizard MSGEML_To_OFFICE365 Job2",
                "CImapParentWizard IMAP_TO_OFFICE365 Job4",
                "CImapParentWizard IMAP_TO_IMAP Tile",
            }, wizards);
            Assert.Empty(prompts);
        }

        /// <summary>The status bar shows the trial; the licence menus go to the licensing stand-in,
        /// which refuses the activation request.</summary>
        [Fact]
        public void LicenceMenusShowTheTrial()
        {
            List<string> messages = new List<string>();
            WithMainWindow(main =>
            {
                Assert.StartsWith("You are using Trial version of the software", GuiDriver.Field<Label>(main, "labelLicenseStatus").Text);
                Answer(messages);
                Click(main, "viewLicenseToolStripMenuItem");
                Answer(messages);
                Click(main, "generateLicenseCodeToolStripMenuItem");
            });
            Assert.Contains("trial", messages[0]);
            Assert.StartsWith("Error while Generating License Request file", messages[1]);
        }
    }
}
