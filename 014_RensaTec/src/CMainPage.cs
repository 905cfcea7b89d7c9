/*
 * Builds and runs the application's main window. It has a side tree with a Home node and a
 * projects node whose children are the stored projects, a content panel that switches between one
 * home page and one job list, menus, a toolbar and a bottom status panel. The constructor uses the
 * project attribute's icon index, kept in nIndex, to choose between two image and colour sets,
 * then reads the license state for the status label and fills in the project nodes. Tree events
 * store the last selected, the bold and the right-clicked node in separate fields, and the menu
 * and context-menu handlers act on those fields. After any project or job dialog,
 * ReloadProjectNode brings the tree back in line with the stored project list, and most methods
 * catch and log their own exceptions instead of passing them on.
 */
using CCommonClass;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LicensingInterface;
using ProjectAttributes;
using ReadWriteXml;
using RensaTec.Properties;
using System.IO;
using System.Reflection;


namespace RensaTec
{
   
    /// <summary>
    /// The form keeps one home page control and one job-list control for its whole life and shows
    /// them again each time the tree selection changes, so their state carries over between visits.
    /// </summary>
    public class CMainPage : Form
    {
        private int nLastSelctedNodeIndex = -1;

        /// <summary>
        /// InitializeComponent must run first because every later line reads or restyles a control
        /// it creates. The steps after it also depend on each other: nIndex has to be set before
        /// the restyling calls, and the home page has to exist before it is shown.
        /// </summary>
        public CMainPage()
        {
            InitializeComponent();

            m_logSetting = new CLogSetting();
            m_projectAttribute = CProjectAttribute.GetObject();
            Text = m_projectAttribute.GetProjectTitle();
            labelSizeMenu.Text = m_projectAttribute.GetProjectTitle();
            aboutToolStripMenuItem.Text = "About " + m_projectAttribute.GetProjectTitle();
            m_AddtempPath = new CAddTempPath();
            m_strTempPath = Path.GetDirectoryName(Application.ExecutablePath);
            m_Licensing = new CObveZaLicensing();
            // The icon chosen by GetIconIndex is scaled to 48 by 48 pixels and becomes the window
            // icon through an icon handle made from that bitmap.
            Bitmap iconBmp = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            System.IntPtr pIcon = iconBmp.GetHicon();
            Icon = Icon.FromHandle(pIcon);
            // Slot 2 of imageList (designer key "final-favicon-16x16.png") is replaced by the same
            // chosen image at 16 by 16 pixels. The Home root node is then moved from its designer
            // image 4 to slot 2.
            imageList.Images[2] = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(16, 16));
            treeViewSideMenu.Nodes[0].ImageIndex = 2;
            treeViewSideMenu.Nodes[0].SelectedImageIndex =2;
            // nIndex is read by ChangeToolStripImage, ChangeMenuImagesList, ChangeContextMenuStrip
            // and ChangePanelColour, so it must be set before those calls. Only values 0 and 1
            // create the home page; any other value leaves m_homePage null and no content control
            // is shown.
            nIndex = (int)m_projectAttribute.GetIconIndex();
            if (nIndex == 0)
            {
                treeViewSideMenu.ImageList = imageList;
                m_homePage = new CUserControlHomePage(treeViewSideMenu);
                m_homePage.SetIsLogSetting(m_logSetting);
                m_homePage.SetTempPath(m_strTempPath);
            }
            else if (nIndex == 1)
            {

                treeViewSideMenu.ImageList = imageList;
                m_homePage = new CUserControlHomePage(treeViewSideMenu);
                m_homePage.SetIsLogSetting(m_logSetting);
                m_homePage.SetTempPath(m_strTempPath);
            }
            // These four calls swap images and colours for the chosen set. Each one logs its own
            // failure and does not stop the constructor.
            ChangeToolStripImage();
            ChangeMenuImagesList();
            ChangeContextMenuStrip();
            ChangePanelColour();
            m_AddBackupProject = new CFormAddBackupProject();
            // The job list gets the tree control too. It stays empty until LoadJobsDetails gives
            // it a project when a project node is selected.
            m_ProjectJobList = new CUserControlProjectJobList(treeViewSideMenu);
            // Logging starts switched on, which matches the tick image that ChangeMenuImagesList
            // placed on the Log Settings item. logSettingsToolStripMenuItem_Click later flips both
            // of them together.
            m_logSetting.IsLogSetting = true;
            if (nIndex == 0)
            {
                // The home page is given the same 0 or 1 that picked the form's image set before
                // it goes into the content panel.
                m_homePage.ChangeUi(0);
                ShowUserControl(m_homePage);
            }
            else if (nIndex == 1)
            {
                m_homePage.ChangeUi(1);
                ShowUserControl(m_homePage);

            }
            // The license status is read once here, at start-up. After activation the application
            // restarts instead of updating this label, so the label shows the state found when the
            // form was built.
            labelLicenseStatus.Text = GetSoftwareVersion();
            WindowState = FormWindowState.Maximized;
            // Runs last, after the home page is shown, to add a child node under the second root
            // for each stored project not marked as deleted.
            ReloadProjectNode();
        }
        /// <summary>
        /// DoubleBuffered is not a public property on TreeView, so reflection with NonPublic,
        /// Instance and SetProperty flags sets it to true on treeViewSideMenu only. If reflection
        /// fails, the error is logged and the tree stays as it was.
        /// </summary>
        public void treeviewDoublebuff()
        {
            try
            {
                
                typeof(TreeView).InvokeMember("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.SetProperty,
                null, this.treeViewSideMenu, new object[] { true });
                
            }
            catch (Exception ex)
            {
                // The catch blocks throughout this class follow this pattern: follow the
                // InnerException links down to the innermost exception, then write the collected
                // message text, that exception's stack trace and the local time to the error log.
                // Nothing is rethrown, so the caller goes on as if the call had returned normally.
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Set 1 gives the side header, the content header and the status panel a fixed RGB
        /// background, switches their text from the designer's white to dark colours, and hides the
        /// title label so only the pbcomImage picture appears in the side header. Every other
        /// nIndex value hides the picture and keeps the title label that the constructor filled.
        /// </summary>
        private void ChangePanelColour()
        {
            try
            {
                if (nIndex == 1)
                {
                    panel4.BackColor = Color.FromArgb(230, 239, 251);
                    panel5.BackColor = Color.FromArgb(230, 239, 251);
                    panelTool.BackColor = Color.FromArgb(230, 239, 251);
                    labelSizeMenu.ForeColor = Color.Black;
                    labelMainSection.ForeColor = Color.Black;
                    linkLabelVisitSoftwareHomePage.LinkColor = Color.Navy;
                    labelLicenseStatus.ForeColor = Color.Black;
                    labelSizeMenu.Visible = false;
                }
                else
                {
                    pbcomImage.Visible = false;
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Value 0 uses KContextMenuStripImagelist and value 1 uses RContextMenustripImagelist; in
        /// both lists, indexes 0, 1 and 2 are keyed add-project, add-job and remove-project. For
        /// any other value the new empty ImageList has no images, so Images[0] throws, the context
        /// menus keep their designer images, and the error is logged.
        /// </summary>
        private void ChangeContextMenuStrip()
        {
            try
            {
                ImageList imageListContextMenu = new ImageList();
                if (nIndex == 0)
                {
                    imageListContextMenu = KContextMenuStripImagelist;
                }

                else if (nIndex == 1)
                {
                    imageListContextMenu = RContextMenustripImagelist;
                }

                addProjectToolStripMenuItem1.Image = imageListContextMenu.Images[0];
                addJobToolStripMenuItem1.Image = imageListContextMenu.Images[1];
                removeProjectToolStripMenuItem.Image = imageListContextMenu.Images[2];
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Toolbar item i takes image i from the chosen list. The toolbar's designer order (add
        /// project, remove project, add job, generate, activate, purchase, help) therefore has to
        /// match the key order of both KToolStripImageList and RtoolStripImageList. Adding or
        /// moving a button means making the same change in both lists.
        /// </summary>
        private void ChangeToolStripImage()
        {
            try
            {
                ImageList imageListToolStrip = new ImageList();
                if (nIndex == 0)
                {
                   
                    imageListToolStrip = KToolStripImageList;
                }

                else if (nIndex == 1)
                {
                    imageListToolStrip = RtoolStripImageList;
                }

                // The assignments run one by one. If one throws, for example because a list is
                // shorter than seven images, the items before it have their new images and the
                // rest keep their designer images.
                toolStrip.Items[0].Image = imageListToolStrip.Images[0];
                toolStrip.Items[1].Image = imageListToolStrip.Images[1];
                toolStrip.Items[2].Image = imageListToolStrip.Images[2];
                toolStrip.Items[3].Image = imageListToolStrip.Images[3];
                toolStrip.Items[4].Image = imageListToolStrip.Images[4];
                toolStrip.Items[5].Image = imageListToolStrip.Images[5];
                toolStrip.Items[6].Image = imageListToolStrip.Images[6];
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Both KMenuStripImageList and RMenuStripimageList hold twelve images with the same key
        /// order, and each menu item takes a fixed index from the chosen list. Index 3 (tick.png)
        /// is the check mark, and index 9 (home.png) goes to the item that visits the home page.
        /// </summary>
        private void ChangeMenuImagesList()
        {
            try
            {
                ImageList imageListMenuStrip = new ImageList();
                if (nIndex == 0)
                {
                   
                    imageListMenuStrip = KMenuStripImageList;
                }
                else if (nIndex == 1)
                {
                    imageListMenuStrip = RMenuStripimageList;
                }

                addProjectToolStripMenuItem.Image = imageListMenuStrip.Images[0];
                addJobToolStripMenuItem.Image = imageListMenuStrip.Images[1];
                exitToolStripMenuItem.Image = imageListMenuStrip.Images[2];
                statusBarToolStripMenuItem.Image = imageListMenuStrip.Images[3];
                reportsToolStripMenuItem.Image = imageListMenuStrip.Images[4];
                helpToolStripMenuItem.Image = imageListMenuStrip.Images[5];
                // Log Settings also gets the tick image at index 3.
                // logSettingsToolStripMenuItem_Click removes this check mark when logging is
                // switched off and puts it back when logging is switched on.
                logSettingsToolStripMenuItem.Image = imageListMenuStrip.Images[3];
                generateLicenseCodeToolStripMenuItem.Image = imageListMenuStrip.Images[6];
                activateLicenseToolStripMenuItem.Image = imageListMenuStrip.Images[7];
                viewLicenseToolStripMenuItem.Image = imageListMenuStrip.Images[8];
                visitSoftwareHomepageToolStripMenuItem.Image = imageListMenuStrip.Images[9];
               aboutToolStripMenuItem.Image = imageListMenuStrip.Images[10];
              purchaseNowToolStripMenuItem.Image = imageListMenuStrip.Images[11];
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void addJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // File > Add Job goes through CreateJob, which adds the job to the most recent
                // project and not to the node selected in the tree.
                CreateJob();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The help link from the project attribute is opened through the shell. If that
                // fails, for example because no handler is registered, the error is logged and not
                // shown to the user.
                System.Diagnostics.Process.Start(m_projectAttribute.GetHelpLink());
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CFormAbout about = new CFormAbout();
                // GetSoftwareVersion runs again here, so the About dialog shows a fresh reading of
                // the license file, which may differ from the start-up text in the status label.
                about.SetSoftwareVersion(GetSoftwareVersion());
                about.ShowDialog();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void AddJobTool_Click(object sender, EventArgs e)
        {
            try
            {
                // This toolbar button shares CreateJob with the File menu item, so both add to the
                // recent project.
                CreateJob();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void HelpTool_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(m_projectAttribute.GetHelpLink());
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void ActivateLicenseTool_Click(object sender, EventArgs e)
        {
            try
            {
                // The toolbar is disabled while the license dialog is open so another toolbar
                // action cannot start meanwhile. ActivateLicense catches its own exceptions, so
                // the line that enables the toolbar again runs unless the application restarts
                // first.
                toolStrip.Enabled = false;
                ActivateLicense();
                toolStrip.Enabled = true;
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void GenerateLicenseTool_Click(object sender, EventArgs e)
        {
            try
            {
                // GenerateLicense also logs its own failures, so the toolbar is always enabled
                // again after it returns.
                toolStrip.Enabled = false;
                GenerateLicense();
                toolStrip.Enabled = true;
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Both root nodes show the home page, and any node whose parent is the projects root is
        /// treated as a project. The root names are checked before e.Node.Parent is read because
        /// root nodes have a null Parent.
        /// </summary>
        private void treeViewSideMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // lastSelectedNode is recorded before branching, so the focus handlers can restyle
                // whichever node was chosen last, root nodes included.
                lastSelectedNode = e.Node;
                if (e.Node.Name == "NodeHome")
                {
                  
                    if (m_CurrentSelectedNode != null)
                    {
                        // Only the previously bold project node goes back to regular weight, and
                        // the new project node is made bold below. At most one project node is
                        // bold at any time.
                        m_CurrentSelectedNode.NodeFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
                        
                    }
                    
                    // The log-setting object is handed to the home page again on every Home
                    // selection, just before it is shown.
                    m_homePage.SetIsLogSetting(m_logSetting);
                    ShowUserControl(m_homePage);
                   
                }
              
               
                else if (e.Node.Name == "NodeMigrationProjects")
                {
                    if (m_CurrentSelectedNode != null)
                    {
                        m_CurrentSelectedNode.NodeFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
                       
                    }
                    
                    m_homePage.SetIsLogSetting(m_logSetting);
                    ShowUserControl(m_homePage);
                
                }
                else if (e.Node.Parent.Name == "NodeMigrationProjects")
                {
                   
                    if (m_CurrentSelectedNode != null)
                    {
                        m_CurrentSelectedNode.NodeFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
                      
                    }
                    
                    e.Node.NodeFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);
                    // Each selection adds one more trailing space to the node text, and
                    // LoadJobsDetails receives that padded text as the project name.
                    // ReloadProjectNode sets a reused node's text back to the stored name.
                    e.Node.Text = e.Node.Text + " ";
                    // Remembered so that the next selection can return this node to a regular
                    // font.
                    m_CurrentSelectedNode = e.Node;
                    // Tag holds the project GUID string set by ReloadProjectNode. The job list has
                    // to be loaded before it is shown so that it displays this project's jobs.
                    LoadJobsDetails(e.Node.Tag.ToString(), e.Node.Text);
                   ShowUserControl(m_ProjectJobList);
                    
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// When the tree loses focus, a selected project node's selected image becomes index 0
        /// (project-normal.bmp), the same as its normal image, so it no longer looks active.
        /// GotFocus sets index 5 (project-active.bmp) back. The projects root keeps index 1 in both
        /// handlers, and Home is left unchanged.
        /// </summary>
        private void treeViewSideMenu_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (lastSelectedNode == null)
                {
                    return;
                }
                if (lastSelectedNode.Name == "NodeHome")
                {
                }
                else if (lastSelectedNode.Name == "NodeMigrationProjects")
                {
                    // The projects root uses image 1 whether the tree has focus or not; this
                    // assignment keeps it that way.
                    lastSelectedNode.SelectedImageIndex = 1;
                }
                else if (lastSelectedNode.Parent.Name == "NodeMigrationProjects")
                {
                    lastSelectedNode.SelectedImageIndex = 0;
                }
                
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void treeViewSideMenu_GotFocus(object sender, EventArgs e)
        {
            try
            {
                if (lastSelectedNode == null)
                {
                    return;
                }
                if (lastSelectedNode.Name == "NodeHome")
                {
                }
                else if (lastSelectedNode.Name == "NodeMigrationProjects")
                {
                    lastSelectedNode.SelectedImageIndex = 1;
                }
                else if (lastSelectedNode.Parent.Name == "NodeMigrationProjects")
                {
                    // Index 5 matches the selected image that ReloadProjectNode gives to new
                    // project nodes.
                    lastSelectedNode.SelectedImageIndex = 5;
                }
            
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }
          
        /// <summary>
        /// Collects ten module names from the project attribute and passes them to WriteLicenseXML
        /// together with the message title and the license index. GetSoftwareVersion calls this
        /// before it reads the license file.
        /// </summary>
        private void writeInFile()
        {
            List<string> lstModule = new List<string>();
            lstModule.Add(m_projectAttribute.GetPst_OFfice365ModuleName());
            lstModule.Add(m_projectAttribute.GetMsg_Office365ModuleName());
            lstModule.Add(m_projectAttribute.GetImap_Office365ModuleName());
            lstModule.Add(m_projectAttribute.GetImap_ImapModuleName());
            lstModule.Add(m_projectAttribute.GetZoho_GmailModuleName());
            lstModule.Add(m_projectAttribute.GetGmail_ZohoModuleName());
            lstModule.Add(m_projectAttribute.GetGmail_Office365ModuleName());
            lstModule.Add(m_projectAttribute.GetZoho_Office365ModuleName());
            lstModule.Add(m_projectAttribute.GetWebmail_Office365ModuleName());
            lstModule.Add(m_projectAttribute.GetGoddady_Office365ModuleName());
            m_Licensing.WriteLicenseXML(lstModule, m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetLicenseIndex());
        }

    
        /// <summary>
        /// Passes the project GUID, the displayed name, the log-setting object and the current temp
        /// path to the job list. The temp path is read on every call, so a change made in the Temp
        /// Path dialog reaches the job list at the next project selection.
        /// </summary>
        private void LoadJobsDetails(string strProjectGuid, string strProjectName)
        {
            try
            {
                m_ProjectJobList.SetProjectId(strProjectGuid, strProjectName, m_logSetting, m_strTempPath);
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// The content panel holds one control at a time. Controls.Clear removes the previous
        /// control without disposing it, so the same home page and job-list objects can be added
        /// again later. DockStyle.Fill makes the control fill the padded panel.
        /// </summary>
        private void ShowUserControl(UserControl userControl)
        {
            try
            {
                userControl.Dock = DockStyle.Fill;
                m_panelMainContent.Controls.Clear();
                m_panelMainContent.Controls.Add(userControl);
                userControl.Show();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// The home page link in the status panel opens the same address as the Help menu item for
        /// the software home page, and a failure is only logged.
        /// </summary>
        private void linkLabelVisitSoftwareHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(m_projectAttribute.GetHomePageLink());
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Both the Exit menu item and the window's close button come through this handler.
        /// Answering No cancels the close. Answering Yes sets b_isClosed before calling Close, and
        /// the nested Close runs this handler again, where the flag returns at once without a
        /// second prompt.
        /// </summary>
        private void CMainPage_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (b_isClosed)
                {
                    return;
                }

                // The question is shown only while b_isClosed is false, so each confirmed close or
                // restart shows it at most once.
                if (MessageBox.Show("Do you want to exit?", 
                                    m_projectAttribute.GetMessageTitle(),
                                    MessageBoxButtons.YesNo, 
                                    MessageBoxIcon.Question) == 
                                    DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                b_isClosed = true;
                Close();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Exit only calls Close; the "Do you want to exit?" confirmation happens in
                // CMainPage_FormClosing.
                Close();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Shows or hides the bottom panel that holds the home page link and the license status.
        /// imageList index 3 (tick.png) serves as the check mark while the panel is visible, and
        /// the item has no image while it is hidden.
        /// </summary>
        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (panelTool.Visible)
                {
                    panelTool.Hide();
                    statusBarToolStripMenuItem.Image = null;
                }
                else
                {
                    panelTool.Show();
                    statusBarToolStripMenuItem.Image = imageList.Images[3];
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void visitSoftwareHomepagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same action as the status-panel link: opens the home page address from the
                // project attribute.
                System.Diagnostics.Process.Start(m_projectAttribute.GetHomePageLink());
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void reportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CFormJobSessionReport report = new CFormJobSessionReport();
          
                report.showSessionDetails();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Switches m_logSetting.IsLogSetting and the check mark together. The home page is given
        /// this object on each Home selection and the job list in LoadJobsDetails. Job dialogs
        /// receive only the bool value when they are created, so an open job dialog keeps the value
        /// it started with.
        /// </summary>
        private void logSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_logSetting.IsLogSetting)
                {
                    logSettingsToolStripMenuItem.Image = null;
                    m_logSetting.IsLogSetting = false;
                }
                else
                {
                    logSettingsToolStripMenuItem.Image = imageList.Images[3];
                    m_logSetting.IsLogSetting = true;
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void viewLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the licensing library's license details using the message title as the
                // caption.
                m_Licensing.ShowLicense(m_projectAttribute.GetMessageTitle());
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void generateLicenseCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same guarded call as the Generate License toolbar button: the toolbar stays
                // disabled only while the request is built.
                toolStrip.Enabled = false;
                GenerateLicense();
                toolStrip.Enabled = true;
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void activateLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the toolbar button: the toolbar is disabled until activation returns or
                // the application restarts.
                toolStrip.Enabled = false;
                ActivateLicense();
                toolStrip.Enabled = true;
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// The request code is passed by reference to the licensing call. After the call returns,
        /// the application restarts whatever the outcome. b_isClosed is set first so that the
        /// closing form does not ask "Do you want to exit?". If activation throws, the restart is
        /// skipped and the error is logged.
        /// </summary>
        private void ActivateLicense()
        {
            try
            {
                string requestCode = "";
                m_Licensing.ActivateLicense(m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetLicenseIndex(), ref requestCode);
                b_isClosed = true;
                Application.Restart();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Builds the request from the same ten module names as writeInFile, in a different order.
        /// The licensing call reports the request file name, or an error text, by reference.
        /// </summary>
        private void GenerateLicense()
        {
            try
            {
                List<string> lstModule = new List<string>();
                lstModule.Add(m_projectAttribute.GetPst_OFfice365ModuleName());
                lstModule.Add(m_projectAttribute.GetMsg_Office365ModuleName());
                lstModule.Add(m_projectAttribute.GetImap_Office365ModuleName());
                lstModule.Add(m_projectAttribute.GetGmail_Office365ModuleName());
                lstModule.Add(m_projectAttribute.GetZoho_Office365ModuleName());
                lstModule.Add(m_projectAttribute.GetWebmail_Office365ModuleName());
                lstModule.Add(m_projectAttribute.GetGoddady_Office365ModuleName());
                lstModule.Add(m_projectAttribute.GetImap_ImapModuleName());
                lstModule.Add(m_projectAttribute.GetGmail_ZohoModuleName());
                lstModule.Add(m_projectAttribute.GetZoho_GmailModuleName());
                string requestFileName = "";
                bool flag = m_Licensing.CreateLicenseActivationRequestFile(lstModule,
                                                                   m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetRequestFileName(),
                                                                   m_projectAttribute.GetLicenseIndex(), ref requestFileName);
                // A message box appears only when the call returns false and the reported string
                // is not "Failed"; that string is then shown as the error. A false result with
                // "Failed" shows nothing here.
                if (!flag && requestFileName != "Failed")
                {
                    MessageBox.Show("Error while Generating License Request file" + "\nError:" + requestFileName +
                                  "", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Acts on m_currentNode, the project node last right-clicked, whose Tag is the project
        /// GUID. The tree is reloaded after the dialog closes, whatever its result.
        /// </summary>
        private void addJobToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                string strLicFile = CPathHandle.GetLicensePath();
                CFormAddJob addJob = new CFormAddJob(m_currentNode.Tag.ToString(),
                                                     CModules.NONE, CTempModules.NONE,
                                                      m_logSetting.IsLogSetting,
                                                      m_strTempPath,strLicFile);
                addJob.ShowDialog();
                ReloadProjectNode();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// A right-click stores the node in m_currentNode and then opens a menu at the cursor: the
        /// Add Project menu for the projects root, or the Add Job and Remove Project menu for a
        /// project node. A right-click does not change the tree selection, so m_currentNode can
        /// differ from SelectedNode. A right-click on Home reaches the Parent check with a null
        /// Parent; the exception is logged and no menu opens.
        /// </summary>
        private void treeViewSideMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (e.Node.Name == "NodeMigrationProjects")
                    {
                        m_currentNode = e.Node;
                        contextMenuStripBackupProjects.Show(Cursor.Position);
                    }
                    else if (e.Node.Parent.Name == "NodeMigrationProjects")
                    {
                        m_currentNode = e.Node;
                        contextMenuStripProject.Show(Cursor.Position);
                    }
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Writes the license XML with writeInFile, reads module details from the license path,
        /// deletes the file, and turns the first entry's m_iSoftwareVersion into status text. For
        /// example, a trial entry with m_iExpiryDaysRemaining 12 gives "You are using Trial version
        /// of the software (12 days remaining)". A null or empty list throws at licDetails[0],
        /// which is logged, and the method returns "".
        /// </summary>
        private string  GetSoftwareVersion()
        {
            try
            {
                string softwarType = "";
                writeInFile();
                ReadWriteLicenseInfo readWriteLic = new ReadWriteLicenseInfo();
                string requestFileName = "";
                List<ModuleWiseLicenseDetails> licDetails = readWriteLic.ReadLicenseInfoFromXMLFile(CPathHandle.GetLicensePath(), ref requestFileName);
                // The file is deleted right after reading, before the list is checked. File.Delete
                // does nothing if the file does not exist.
                System.IO.File.Delete(CPathHandle.GetLicensePath());


                // Only the first module entry decides the text, and any version value other than
                // professional or trial gives the expired-demo text.
                if (licDetails[0].m_iSoftwareVersion == (int)ECloudSoftwareVersion.CLOUD_PROFESSIONAL)
                {
                    softwarType = "Professional Edition.";
                }
                else if (licDetails[0].m_iSoftwareVersion == (int)ECloudSoftwareVersion.CLOUD_TRIAL)
                {
                    softwarType = "You are using Trial version of the software ("+licDetails[0].m_iExpiryDaysRemaining+" days remaining)";
                }
                else
                {
                    softwarType = "Demo Version Expired.";

                }

                return softwarType;
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
                return "";
            }
        }

        /// <summary>
        /// m_AddtempPath is a single dialog kept for the form's life. It is given the executable's
        /// folder only while its own path is empty. Only OK copies its path into m_strTempPath,
        /// which LoadJobsDetails and the job dialogs read later; the home page keeps the path it
        /// received in the constructor.
        /// </summary>
        private void tempPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_AddtempPath.GetTempPath() == "")
                {
                    m_AddtempPath.SetTempPath(m_strTempPath);
                }
                if (m_AddtempPath.ShowDialog() == DialogResult.OK)
                {
                    m_strTempPath = m_AddtempPath.GetTempPath();
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Opens the add-job dialog for the project that CReadWriteProjectInfo reports as most
        /// recent, not the tree selection. It passes no preselected module, the current logging
        /// flag, the temp path and the license path. The tree is reloaded after the dialog closes,
        /// whatever its result.
        /// </summary>
        public void CreateJob()
        {
            try
            {
                string strLicFile = CPathHandle.GetLicensePath();
                CFormAddJob addJob = new CFormAddJob(new CReadWriteProjectInfo().GetRecentProject(),
                                                         CModules.NONE, CTempModules.NONE,
                                                          m_logSetting.IsLogSetting,
                                                          m_strTempPath,strLicFile);
                addJob.ShowDialog();
                ReloadProjectNode();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void AddProjectTool_Click(object sender, EventArgs e)
        {
            try
            {
                CreateProject();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void RemoveProjectTool_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the tree's current selection. A null selection or a root node (which has no
                // Parent) is ignored, so only project nodes reach RemoveProject.
                TreeNode selectedNode = treeViewSideMenu.SelectedNode;
                if (selectedNode == null || selectedNode.Parent == null)
                {
                    return;
                }
                RemoveProject(selectedNode);
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void addProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CreateProject();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void addProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                CreateProject();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void removeProjectToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                // The context menu removes m_currentNode, the node that was right-clicked, not the
                // tree's selected node.
                RemoveProject(m_currentNode);
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// m_AddBackupProject is one dialog reused for every Add Project. The tree is reloaded only
        /// when the dialog closes with OK.
        /// </summary>
        private void CreateProject()
        {
            try
            {
                if (m_AddBackupProject.ShowDialog() == DialogResult.OK)
                {
                    ReloadProjectNode();
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Brings the children of the second root node in line with the stored project list,
        /// reusing nodes by position instead of rebuilding them. Reusing nodes keeps the tree's
        /// expansion and scroll state, while nodes' text, Name and Tag are refreshed from storage.
        /// </summary>
        private void ReloadProjectNode()
        {
            try
            {
                List<CProjectDetail> lstProjectDetails = new CReadWriteProjectInfo().ReadProjectInfo();
                // If the list is null or empty, the existing child nodes are left as they are.
                if (lstProjectDetails != null)
                {
                    if (lstProjectDetails.Count > 0)
                    {
                        int i = 0;
                        foreach (CProjectDetail projectDetail in lstProjectDetails)
                        {
                            // A project with any non-empty DeleteStatus is skipped and takes no
                            // tree position, so i counts only projects that are not marked as
                            // deleted.
                            if (projectDetail.DeleteStatus != "")
                            {
                                continue;
                            }
                            // i is both the count of live projects and a position among the
                            // existing children. Positions that already exist are reused by
                            // rewriting Name, Text and Tag, and only extra projects get new nodes.
                            // New nodes get image 0 and selected image 5 but no Name.
                            if (i >= treeViewSideMenu.Nodes[1].Nodes.Count)
                            {
                                TreeNode projectNode = new TreeNode(projectDetail.ProjectName);
                                projectNode.Tag = projectDetail.ProjectGuid;

                                projectNode.ImageIndex = 0;
                                projectNode.SelectedImageIndex = 5;
                                treeViewSideMenu.Nodes[1].Nodes.Add(projectNode);
                            }
                            else
                            {
                                TreeNode projectNode = treeViewSideMenu.Nodes[1].Nodes[i];
                                projectNode.Name = projectDetail.ProjectName;
                                projectNode.Text = projectDetail.ProjectName;
                                projectNode.Tag = projectDetail.ProjectGuid;
                            }
                            i++;
                        }
                        // Leftover nodes after the last live project are removed. The loop has no
                        // increment because Remove shifts later nodes down into position i.
                        // Example: four existing children and two live projects leave i = 2; node
                        // 2 is removed twice, and two children remain.
                        for (; i < treeViewSideMenu.Nodes[1].Nodes.Count; )
                        {
                            treeViewSideMenu.Nodes[1].Nodes[i].Remove();
                        }
                        treeViewSideMenu.Nodes[1].Expand();
                    }
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Asks for confirmation, reads the project's jobs using the GUID in Tag, and refuses while
        /// any job is not marked "Deleted". Otherwise it removes the stored project, reloads the
        /// tree and selects Home. A null job list counts as having no jobs.
        /// </summary>
        private void RemoveProject(TreeNode projectNode)
        {
            try
            {
                if (MessageBox.Show("Do you want to remove project?", m_projectAttribute.GetMessageTitle(),
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                       DialogResult.No)
                {
                    return;
                }

                CReadWriteProjectJobs readWriteProjectJobs = new CReadWriteProjectJobs();
                CReadWriteProjectInfo readWriteProject = new CReadWriteProjectInfo();
                List<CJobDetail> lstJobs = readWriteProjectJobs.ReadProjectJob(projectNode.Tag.ToString());
                if (lstJobs != null && !CanProjectDelete(lstJobs))
                {
                    MessageBox.Show("Please remove all jobs first", m_projectAttribute.GetMessageTitle(),
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                readWriteProject.RemoveProject(projectNode.Tag.ToString());
                ReloadProjectNode();
                // If Home is not already selected, this raises AfterSelect, which shows the home
                // page in place of the removed project's job list.
                treeViewSideMenu.SelectedNode = treeViewSideMenu.Nodes[0];
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// Returns true only when every job's DeleteStatus is exactly "Deleted", compared
        /// case-sensitively; an empty list gives true. An exception, such as a null entry in the
        /// list, is logged and gives false, which blocks removal.
        /// </summary>
        private bool CanProjectDelete(List<CJobDetail> Jobs)
        {
            try
            {
                foreach (CJobDetail jobDetail in Jobs)
                {
                    if (jobDetail.DeleteStatus != "Deleted")
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
                return false;
            }
        }

        private void AddProjectTool_MouseHover(object sender, EventArgs e)
        {
        }

        private void treeViewSideMenu_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void buyNowtoolstripbtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the purchase link from the project attribute; the Purchase menu item below
                // does the same.
                System.Diagnostics.Process.Start(m_projectAttribute.GetBuyLink());
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void purchaseNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(m_projectAttribute.GetBuyLink());
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }
        /// <summary>
        /// Disposes the designer container, which holds the image lists and context menus created
        /// with it, before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: menu and toolbar at the top, status panel at the bottom, and a split
        /// container with the 220-pixel side tree and the content panel that ShowUserControl fills.
        /// The root nodes are named "NodeHome" and "NodeMigrationProjects", which the tree handlers
        /// match on, and ReloadProjectNode relies on the second being Nodes[1]. The key order of
        /// the image lists sets the indexes used by the restyling methods and the focus handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMainPage));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Home", 4, 4);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Migration Projects ", 1, 1);
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.AddProjectTool = new System.Windows.Forms.ToolStripButton();
            this.RemoveProjectTool = new System.Windows.Forms.ToolStripButton();
            this.AddJobTool = new System.Windows.Forms.ToolStripButton();
            this.GenerateLicenseTool = new System.Windows.Forms.ToolStripButton();
            this.ActivateLicenseTool = new System.Windows.Forms.ToolStripButton();
            this.buyNowtoolstripbtn = new System.Windows.Forms.ToolStripButton();
            this.HelpTool = new System.Windows.Forms.ToolStripButton();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.File = new System.Windows.Forms.ToolStripMenuItem();
            this.addProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.View = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Tools = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tempPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Help = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purchaseNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateLicenseCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitSoftwareHomepageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelTool = new System.Windows.Forms.Panel();
            this.labelLicenseStatus = new System.Windows.Forms.Label();
            this.linkLabelVisitSoftwareHomePage = new System.Windows.Forms.LinkLabel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.treeViewSideMenu = new System.Windows.Forms.TreeView();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pbcomImage = new System.Windows.Forms.PictureBox();
            this.labelSizeMenu = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_panelMainContent = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelMainSection = new System.Windows.Forms.Label();
            this.contextMenuStripProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addJobToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripBackupProjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addProjectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListCompanyIcon = new System.Windows.Forms.ImageList(this.components);
            this.RfTreeNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.KToolStripImageList = new System.Windows.Forms.ImageList(this.components);
            this.KMenuStripImageList = new System.Windows.Forms.ImageList(this.components);
            this.RMenuStripimageList = new System.Windows.Forms.ImageList(this.components);
            this.RtoolStripImageList = new System.Windows.Forms.ImageList(this.components);
            this.RContextMenustripImagelist = new System.Windows.Forms.ImageList(this.components);
            this.KContextMenuStripImagelist = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.panelTool.SuspendLayout();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbcomImage)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.contextMenuStripProject.SuspendLayout();
            this.contextMenuStripBackupProjects.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip);
            this.panel1.Controls.Add(this.menuStrip);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1455, 51);
            this.panel1.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.BackColor = System.Drawing.Color.White;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddProjectTool,
            this.RemoveProjectTool,
            this.AddJobTool,
            this.GenerateLicenseTool,
            this.ActivateLicenseTool,
            this.buyNowtoolstripbtn,
            this.HelpTool});
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.MaximumSize = new System.Drawing.Size(0, 25);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1455, 25);
            this.toolStrip.Stretch = true;
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            // 
            // AddProjectTool
            // 
            this.AddProjectTool.Image = ((System.Drawing.Image)(resources.GetObject("AddProjectTool.Image")));
            this.AddProjectTool.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AddProjectTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddProjectTool.Name = "AddProjectTool";
            this.AddProjectTool.Size = new System.Drawing.Size(89, 22);
            this.AddProjectTool.Text = "Add Project";
            this.AddProjectTool.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.AddProjectTool.Click += new System.EventHandler(this.AddProjectTool_Click);
            this.AddProjectTool.MouseHover += new System.EventHandler(this.AddProjectTool_MouseHover);
            // 
            // RemoveProjectTool
            // 
            this.RemoveProjectTool.Image = ((System.Drawing.Image)(resources.GetObject("RemoveProjectTool.Image")));
            this.RemoveProjectTool.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RemoveProjectTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RemoveProjectTool.Name = "RemoveProjectTool";
            this.RemoveProjectTool.Size = new System.Drawing.Size(110, 22);
            this.RemoveProjectTool.Text = "Remove Project";
            this.RemoveProjectTool.Click += new System.EventHandler(this.RemoveProjectTool_Click);
            // 
            // AddJobTool
            // 
            this.AddJobTool.Image = ((System.Drawing.Image)(resources.GetObject("AddJobTool.Image")));
            this.AddJobTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddJobTool.Name = "AddJobTool";
            this.AddJobTool.Size = new System.Drawing.Size(70, 22);
            this.AddJobTool.Text = "Add Job";
            this.AddJobTool.Click += new System.EventHandler(this.AddJobTool_Click);
            // 
            // GenerateLicenseTool
            // 
            this.GenerateLicenseTool.Image = ((System.Drawing.Image)(resources.GetObject("GenerateLicenseTool.Image")));
            this.GenerateLicenseTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GenerateLicenseTool.Name = "GenerateLicenseTool";
            this.GenerateLicenseTool.Size = new System.Drawing.Size(156, 22);
            this.GenerateLicenseTool.Text = "Generate License Code...";
            this.GenerateLicenseTool.Click += new System.EventHandler(this.GenerateLicenseTool_Click);
            // 
            // ActivateLicenseTool
            // 
            this.ActivateLicenseTool.Image = ((System.Drawing.Image)(resources.GetObject("ActivateLicenseTool.Image")));
            this.ActivateLicenseTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ActivateLicenseTool.Name = "ActivateLicenseTool";
            this.ActivateLicenseTool.Size = new System.Drawing.Size(121, 22);
            this.ActivateLicenseTool.Text = "Activate License...";
            this.ActivateLicenseTool.Click += new System.EventHandler(this.ActivateLicenseTool_Click);
            // 
            // buyNowtoolstripbtn
            // 
            this.buyNowtoolstripbtn.Image = ((System.Drawing.Image)(resources.GetObject("buyNowtoolstripbtn.Image")));
            this.buyNowtoolstripbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buyNowtoolstripbtn.Name = "buyNowtoolstripbtn";
            this.buyNowtoolstripbtn.Size = new System.Drawing.Size(75, 22);
            this.buyNowtoolstripbtn.Text = "Purchase";
            this.buyNowtoolstripbtn.Click += new System.EventHandler(this.buyNowtoolstripbtn_Click);
            // 
            // HelpTool
            // 
            this.HelpTool.Image = ((System.Drawing.Image)(resources.GetObject("HelpTool.Image")));
            this.HelpTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpTool.Name = "HelpTool";
            this.HelpTool.Size = new System.Drawing.Size(52, 22);
            this.HelpTool.Text = "Help";
            this.HelpTool.Click += new System.EventHandler(this.HelpTool_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.AutoSize = false;
            this.menuStrip.BackColor = System.Drawing.SystemColors.Menu;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.File,
            this.View,
            this.Tools,
            this.Help});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1455, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // File
            // 
            this.File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addProjectToolStripMenuItem,
            this.addJobToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.File.Name = "File";
            this.File.Size = new System.Drawing.Size(37, 20);
            this.File.Text = "File";
            // 
            // addProjectToolStripMenuItem
            // 
            this.addProjectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addProjectToolStripMenuItem.Image")));
            this.addProjectToolStripMenuItem.Name = "addProjectToolStripMenuItem";
            this.addProjectToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.addProjectToolStripMenuItem.Text = "Add Project";
            this.addProjectToolStripMenuItem.Click += new System.EventHandler(this.addProjectToolStripMenuItem_Click);
            // 
            // addJobToolStripMenuItem
            // 
            this.addJobToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addJobToolStripMenuItem.Image")));
            this.addJobToolStripMenuItem.Name = "addJobToolStripMenuItem";
            this.addJobToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.addJobToolStripMenuItem.Text = "Add Job";
            this.addJobToolStripMenuItem.Click += new System.EventHandler(this.addJobToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // View
            // 
            this.View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarToolStripMenuItem});
            this.View.Name = "View";
            this.View.Size = new System.Drawing.Size(44, 20);
            this.View.Text = "View";
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.Image = global::RensaTec.Properties.Resources.tick;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            this.statusBarToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.statusBarToolStripMenuItem.Text = "Status Bar";
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.statusBarToolStripMenuItem_Click);
            // 
            // Tools
            // 
            this.Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reportsToolStripMenuItem,
            this.logSettingsToolStripMenuItem,
            this.tempPathToolStripMenuItem});
            this.Tools.Name = "Tools";
            this.Tools.Size = new System.Drawing.Size(46, 20);
            this.Tools.Text = "Tools";
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("reportsToolStripMenuItem.Image")));
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.reportsToolStripMenuItem.Text = "Reports";
            this.reportsToolStripMenuItem.Click += new System.EventHandler(this.reportsToolStripMenuItem_Click);
            // 
            // logSettingsToolStripMenuItem
            // 
            this.logSettingsToolStripMenuItem.Image = global::RensaTec.Properties.Resources.tick;
            this.logSettingsToolStripMenuItem.Name = "logSettingsToolStripMenuItem";
            this.logSettingsToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.logSettingsToolStripMenuItem.Text = "Log Settings";
            this.logSettingsToolStripMenuItem.Click += new System.EventHandler(this.logSettingsToolStripMenuItem_Click);
            // 
            // tempPathToolStripMenuItem
            // 
            this.tempPathToolStripMenuItem.Image = global::RensaTec.Properties.Resources.folder_icon;
            this.tempPathToolStripMenuItem.Name = "tempPathToolStripMenuItem";
            this.tempPathToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.tempPathToolStripMenuItem.Text = "Temp Path";
            this.tempPathToolStripMenuItem.Click += new System.EventHandler(this.tempPathToolStripMenuItem_Click);
            // 
            // Help
            // 
            this.Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.purchaseNowToolStripMenuItem,
            this.activateLicenseToolStripMenuItem,
            this.generateLicenseCodeToolStripMenuItem,
            this.viewLicenseToolStripMenuItem,
            this.visitSoftwareHomepageToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(44, 20);
            this.Help.Text = "Help";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem.Image")));
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // purchaseNowToolStripMenuItem
            // 
            this.purchaseNowToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("purchaseNowToolStripMenuItem.Image")));
            this.purchaseNowToolStripMenuItem.Name = "purchaseNowToolStripMenuItem";
            this.purchaseNowToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.purchaseNowToolStripMenuItem.Text = "Purchase";
            this.purchaseNowToolStripMenuItem.Click += new System.EventHandler(this.purchaseNowToolStripMenuItem_Click);
            // 
            // activateLicenseToolStripMenuItem
            // 
            this.activateLicenseToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("activateLicenseToolStripMenuItem.Image")));
            this.activateLicenseToolStripMenuItem.Name = "activateLicenseToolStripMenuItem";
            this.activateLicenseToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.activateLicenseToolStripMenuItem.Text = "Activate License";
            this.activateLicenseToolStripMenuItem.Click += new System.EventHandler(this.activateLicenseToolStripMenuItem_Click);
            // 
            // generateLicenseCodeToolStripMenuItem
            // 
            this.generateLicenseCodeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("generateLicenseCodeToolStripMenuItem.Image")));
            this.generateLicenseCodeToolStripMenuItem.Name = "generateLicenseCodeToolStripMenuItem";
            this.generateLicenseCodeToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.generateLicenseCodeToolStripMenuItem.Text = "Generate License Code";
            this.generateLicenseCodeToolStripMenuItem.Click += new System.EventHandler(this.generateLicenseCodeToolStripMenuItem_Click);
            // 
            // viewLicenseToolStripMenuItem
            // 
            this.viewLicenseToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("viewLicenseToolStripMenuItem.Image")));
            this.viewLicenseToolStripMenuItem.Name = "viewLicenseToolStripMenuItem";
            this.viewLicenseToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.viewLicenseToolStripMenuItem.Text = "View License Details";
            this.viewLicenseToolStripMenuItem.Click += new System.EventHandler(this.viewLicenseToolStripMenuItem_Click);
            // 
            // visitSoftwareHomepageToolStripMenuItem
            // 
            this.visitSoftwareHomepageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("visitSoftwareHomepageToolStripMenuItem.Image")));
            this.visitSoftwareHomepageToolStripMenuItem.Name = "visitSoftwareHomepageToolStripMenuItem";
            this.visitSoftwareHomepageToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.visitSoftwareHomepageToolStripMenuItem.Text = "Visit Software Home Page";
            this.visitSoftwareHomepageToolStripMenuItem.Click += new System.EventHandler(this.visitSoftwareHomepagesToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripMenuItem.Image")));
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.aboutToolStripMenuItem.Text = "Northwind Office 365";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "project-normal.bmp");
            this.imageList.Images.SetKeyName(1, "new-projects 2.png");
            this.imageList.Images.SetKeyName(2, "final-favicon-16x16.png");
            this.imageList.Images.SetKeyName(3, "tick.png");
            this.imageList.Images.SetKeyName(4, "home.png");
            this.imageList.Images.SetKeyName(5, "project-active.bmp");
            this.imageList.Images.SetKeyName(6, "email-active.bmp");
            this.imageList.Images.SetKeyName(7, "nucleus.ico");
            this.imageList.Images.SetKeyName(8, "email-normal.bmp");
            // 
            // panelTool
            // 
            this.panelTool.BackColor = System.Drawing.Color.FromArgb(127, 143, 166);
            this.panelTool.Controls.Add(this.labelLicenseStatus);
            this.panelTool.Controls.Add(this.linkLabelVisitSoftwareHomePage);
            this.panelTool.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelTool.Location = new System.Drawing.Point(0, 793);
            this.panelTool.Name = "panelTool";
            this.panelTool.Size = new System.Drawing.Size(1455, 20);
            this.panelTool.TabIndex = 1;
            // 
            // labelLicenseStatus
            // 
            this.labelLicenseStatus.AutoSize = true;
            this.labelLicenseStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelLicenseStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelLicenseStatus.ForeColor = System.Drawing.Color.White;
            this.labelLicenseStatus.Location = new System.Drawing.Point(217, 4);
            this.labelLicenseStatus.Name = "labelLicenseStatus";
            this.labelLicenseStatus.Size = new System.Drawing.Size(74, 13);
            this.labelLicenseStatus.TabIndex = 1;
            this.labelLicenseStatus.Text = "LicenseStatus";
            // 
            // linkLabelVisitSoftwareHomePage
            // 
            this.linkLabelVisitSoftwareHomePage.AutoSize = true;
            this.linkLabelVisitSoftwareHomePage.LinkColor = System.Drawing.Color.White;
            this.linkLabelVisitSoftwareHomePage.Location = new System.Drawing.Point(7, 4);
            this.linkLabelVisitSoftwareHomePage.Name = "linkLabelVisitSoftwareHomePage";
            this.linkLabelVisitSoftwareHomePage.Size = new System.Drawing.Size(130, 13);
            this.linkLabelVisitSoftwareHomePage.TabIndex = 0;
            this.linkLabelVisitSoftwareHomePage.TabStop = true;
            this.linkLabelVisitSoftwareHomePage.Text = "Visit Software Home Page";
            this.linkLabelVisitSoftwareHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVisitSoftwareHomePage_LinkClicked);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.White;
            this.panel9.Controls.Add(this.splitContainerMain);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(0, 51);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(1455, 742);
            this.panel9.TabIndex = 2;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.BackColor = System.Drawing.Color.White;
            this.splitContainerMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainerMain.Panel1.Controls.Add(this.panel2);
            this.splitContainerMain.Panel1MinSize = 220;
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.panel3);
            this.splitContainerMain.Size = new System.Drawing.Size(1455, 742);
            this.splitContainerMain.SplitterDistance = 220;
            this.splitContainerMain.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.panel6);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.MinimumSize = new System.Drawing.Size(220, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(220, 740);
            this.panel2.TabIndex = 3;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.treeViewSideMenu);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 26);
            this.panel6.MinimumSize = new System.Drawing.Size(220, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(220, 714);
            this.panel6.TabIndex = 1;
            // 
            // treeViewSideMenu
            // 
            this.treeViewSideMenu.BackColor = System.Drawing.Color.White;
            this.treeViewSideMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewSideMenu.FullRowSelect = true;
            this.treeViewSideMenu.HideSelection = false;
            this.treeViewSideMenu.ImageIndex = 0;
            this.treeViewSideMenu.ImageList = this.imageList;
            this.treeViewSideMenu.Indent = 19;
            this.treeViewSideMenu.ItemHeight = 30;
            this.treeViewSideMenu.Location = new System.Drawing.Point(0, 0);
            this.treeViewSideMenu.MinimumSize = new System.Drawing.Size(220, 26);
            this.treeViewSideMenu.Name = "treeViewSideMenu";
            treeNode1.ImageIndex = 4;
            treeNode1.Name = "NodeHome";
            treeNode1.SelectedImageIndex = 4;
            treeNode1.Text = "Home";
            treeNode2.ImageIndex = 1;
            treeNode2.Name = "NodeMigrationProjects";
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = "Migration Projects ";
            this.treeViewSideMenu.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.treeViewSideMenu.SelectedImageIndex = 0;
            this.treeViewSideMenu.ShowLines = false;
            this.treeViewSideMenu.ShowNodeToolTips = true;
            this.treeViewSideMenu.ShowPlusMinus = false;
            this.treeViewSideMenu.ShowRootLines = false;
            this.treeViewSideMenu.Size = new System.Drawing.Size(220, 714);
            this.treeViewSideMenu.TabIndex = 3;
            this.treeViewSideMenu.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewSideMenu_BeforeSelect);
            this.treeViewSideMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSideMenu_AfterSelect);
            this.treeViewSideMenu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewSideMenu_NodeMouseClick);
            this.treeViewSideMenu.GotFocus += new System.EventHandler(this.treeViewSideMenu_GotFocus);
            this.treeViewSideMenu.LostFocus += new System.EventHandler(this.treeViewSideMenu_LostFocus);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(127, 143, 166);
            this.panel4.Controls.Add(this.pbcomImage);
            this.panel4.Controls.Add(this.labelSizeMenu);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.MinimumSize = new System.Drawing.Size(220, 26);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(220, 26);
            this.panel4.TabIndex = 0;
            // 
            // pbcomImage
            // 
            this.pbcomImage.BackColor = System.Drawing.Color.Transparent;
            this.pbcomImage.Image = ((System.Drawing.Image)(resources.GetObject("pbcomImage.Image")));
            this.pbcomImage.Location = new System.Drawing.Point(2, 1);
            this.pbcomImage.Name = "pbcomImage";
            this.pbcomImage.Size = new System.Drawing.Size(159, 24);
            this.pbcomImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbcomImage.TabIndex = 3;
            this.pbcomImage.TabStop = false;
            // 
            // labelSizeMenu
            // 
            this.labelSizeMenu.AutoSize = true;
            this.labelSizeMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelSizeMenu.ForeColor = System.Drawing.Color.White;
            this.labelSizeMenu.Location = new System.Drawing.Point(3, 6);
            this.labelSizeMenu.Name = "labelSizeMenu";
            this.labelSizeMenu.Size = new System.Drawing.Size(143, 17);
            this.labelSizeMenu.TabIndex = 2;
            this.labelSizeMenu.Text = "Northwind Email Migrator";
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel3.Controls.Add(this.m_panelMainContent);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.MinimumSize = new System.Drawing.Size(720, 500);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1229, 740);
            this.panel3.TabIndex = 4;
            // 
            // m_panelMainContent
            // 
            this.m_panelMainContent.BackColor = System.Drawing.Color.White;
            this.m_panelMainContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMainContent.Location = new System.Drawing.Point(0, 26);
            this.m_panelMainContent.Name = "m_panelMainContent";
            this.m_panelMainContent.Padding = new System.Windows.Forms.Padding(8, 4, 8, 8);
            this.m_panelMainContent.Size = new System.Drawing.Size(1229, 714);
            this.m_panelMainContent.TabIndex = 5;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(127, 143, 166);
            this.panel5.Controls.Add(this.labelMainSection);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1229, 26);
            this.panel5.TabIndex = 1;
            // 
            // labelMainSection
            // 
            this.labelMainSection.AutoSize = true;
            this.labelMainSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labelMainSection.ForeColor = System.Drawing.Color.White;
            this.labelMainSection.Location = new System.Drawing.Point(5, 3);
            this.labelMainSection.Name = "labelMainSection";
            this.labelMainSection.Size = new System.Drawing.Size(60, 17);
            this.labelMainSection.TabIndex = 4;
            this.labelMainSection.Text = "Platform";
            // 
            // contextMenuStripProject
            // 
            this.contextMenuStripProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addJobToolStripMenuItem1,
            this.removeProjectToolStripMenuItem});
            this.contextMenuStripProject.Name = "contextMenuStripProject";
            this.contextMenuStripProject.Size = new System.Drawing.Size(158, 48);
            // 
            // addJobToolStripMenuItem1
            // 
            this.addJobToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("addJobToolStripMenuItem1.Image")));
            this.addJobToolStripMenuItem1.Name = "addJobToolStripMenuItem1";
            this.addJobToolStripMenuItem1.Size = new System.Drawing.Size(157, 22);
            this.addJobToolStripMenuItem1.Text = "Add Job";
            this.addJobToolStripMenuItem1.Click += new System.EventHandler(this.addJobToolStripMenuItem1_Click);
            // 
            // removeProjectToolStripMenuItem
            // 
            this.removeProjectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("removeProjectToolStripMenuItem.Image")));
            this.removeProjectToolStripMenuItem.Name = "removeProjectToolStripMenuItem";
            this.removeProjectToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.removeProjectToolStripMenuItem.Text = "Remove Project";
            this.removeProjectToolStripMenuItem.Click += new System.EventHandler(this.removeProjectToolStripMenuItem_Click_1);
            // 
            // contextMenuStripBackupProjects
            // 
            this.contextMenuStripBackupProjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addProjectToolStripMenuItem1});
            this.contextMenuStripBackupProjects.Name = "contextMenuStripBackupProjects";
            this.contextMenuStripBackupProjects.Size = new System.Drawing.Size(137, 26);
            // 
            // addProjectToolStripMenuItem1
            // 
            this.addProjectToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("addProjectToolStripMenuItem1.Image")));
            this.addProjectToolStripMenuItem1.Name = "addProjectToolStripMenuItem1";
            this.addProjectToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.addProjectToolStripMenuItem1.Text = "Add Project";
            this.addProjectToolStripMenuItem1.Click += new System.EventHandler(this.addProjectToolStripMenuItem1_Click);
            // 
            // imageListCompanyIcon
            // 
            this.imageListCompanyIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCompanyIcon.ImageStream")));
            this.imageListCompanyIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCompanyIcon.Images.SetKeyName(0, "Kernel-favicon.ico");
            this.imageListCompanyIcon.Images.SetKeyName(1, "favicon-ico.ico");
            // 
            // RfTreeNodeImageList
            // 
            this.RfTreeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RfTreeNodeImageList.ImageStream")));
            this.RfTreeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.RfTreeNodeImageList.Images.SetKeyName(0, "project.png");
            this.RfTreeNodeImageList.Images.SetKeyName(1, "backup.png");
            this.RfTreeNodeImageList.Images.SetKeyName(2, "final-favicon-16x16.png");
            this.RfTreeNodeImageList.Images.SetKeyName(3, "tick.png");
            this.RfTreeNodeImageList.Images.SetKeyName(4, "restore.png");
            this.RfTreeNodeImageList.Images.SetKeyName(5, "project-white.png");
            this.RfTreeNodeImageList.Images.SetKeyName(6, "backup-white.png");
            this.RfTreeNodeImageList.Images.SetKeyName(7, "restore-white.png");
            // 
            // KToolStripImageList
            // 
            this.KToolStripImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("KToolStripImageList.ImageStream")));
            this.KToolStripImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.KToolStripImageList.Images.SetKeyName(0, "Kadd-project.png");
            this.KToolStripImageList.Images.SetKeyName(1, "Kremove-project.png");
            this.KToolStripImageList.Images.SetKeyName(2, "Kadd-job.png");
            this.KToolStripImageList.Images.SetKeyName(3, "Kgenerate-license.png");
            this.KToolStripImageList.Images.SetKeyName(4, "Kactivate-license.png");
            this.KToolStripImageList.Images.SetKeyName(5, "blue-buy.png");
            this.KToolStripImageList.Images.SetKeyName(6, "Khelp.png");
            // 
            // KMenuStripImageList
            // 
            this.KMenuStripImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("KMenuStripImageList.ImageStream")));
            this.KMenuStripImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.KMenuStripImageList.Images.SetKeyName(0, "add-project.png");
            this.KMenuStripImageList.Images.SetKeyName(1, "add-job.png");
            this.KMenuStripImageList.Images.SetKeyName(2, "exit.png");
            this.KMenuStripImageList.Images.SetKeyName(3, "tick.png");
            this.KMenuStripImageList.Images.SetKeyName(4, "report.png");
            this.KMenuStripImageList.Images.SetKeyName(5, "help.png");
            this.KMenuStripImageList.Images.SetKeyName(6, "generate-license.png");
            this.KMenuStripImageList.Images.SetKeyName(7, "activate-license.png");
            this.KMenuStripImageList.Images.SetKeyName(8, "view-license.png");
            this.KMenuStripImageList.Images.SetKeyName(9, "home.png");
            this.KMenuStripImageList.Images.SetKeyName(10, "about.png");
            this.KMenuStripImageList.Images.SetKeyName(11, "blue-buy.png");
            // 
            // RMenuStripimageList
            // 
            this.RMenuStripimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RMenuStripimageList.ImageStream")));
            this.RMenuStripimageList.TransparentColor = System.Drawing.Color.Transparent;
            this.RMenuStripimageList.Images.SetKeyName(0, "add-project.png");
            this.RMenuStripimageList.Images.SetKeyName(1, "add-job.png");
            this.RMenuStripimageList.Images.SetKeyName(2, "exit.png");
            this.RMenuStripimageList.Images.SetKeyName(3, "tick.png");
            this.RMenuStripimageList.Images.SetKeyName(4, "report.png");
            this.RMenuStripimageList.Images.SetKeyName(5, "help.png");
            this.RMenuStripimageList.Images.SetKeyName(6, "generate-license.png");
            this.RMenuStripimageList.Images.SetKeyName(7, "activate-license.png");
            this.RMenuStripimageList.Images.SetKeyName(8, "view-license.png");
            this.RMenuStripimageList.Images.SetKeyName(9, "home.png");
            this.RMenuStripimageList.Images.SetKeyName(10, "about.png");
            this.RMenuStripimageList.Images.SetKeyName(11, "buy-green.png");
            // 
            // RtoolStripImageList
            // 
            this.RtoolStripImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RtoolStripImageList.ImageStream")));
            this.RtoolStripImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.RtoolStripImageList.Images.SetKeyName(0, "add-project.png");
            this.RtoolStripImageList.Images.SetKeyName(1, "remove-project.png");
            this.RtoolStripImageList.Images.SetKeyName(2, "add-job.png");
            this.RtoolStripImageList.Images.SetKeyName(3, "generate-license.png");
            this.RtoolStripImageList.Images.SetKeyName(4, "activate-license.png");
            this.RtoolStripImageList.Images.SetKeyName(5, "buy-green.png");
            this.RtoolStripImageList.Images.SetKeyName(6, "help.png");
            // 
            // RContextMenustripImagelist
            // 
            this.RContextMenustripImagelist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RContextMenustripImagelist.ImageStream")));
            this.RContextMenustripImagelist.TransparentColor = System.Drawing.Color.Transparent;
            this.RContextMenustripImagelist.Images.SetKeyName(0, "add-project.png");
            this.RContextMenustripImagelist.Images.SetKeyName(1, "add-job.png");
            this.RContextMenustripImagelist.Images.SetKeyName(2, "remove-project.png");
            // 
            // KContextMenuStripImagelist
            // 
            this.KContextMenuStripImagelist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("KContextMenuStripImagelist.ImageStream")));
            this.KContextMenuStripImagelist.TransparentColor = System.Drawing.Color.Transparent;
            this.KContextMenuStripImagelist.Images.SetKeyName(0, "add-project.png");
            this.KContextMenuStripImagelist.Images.SetKeyName(1, "add-job.png");
            this.KContextMenuStripImagelist.Images.SetKeyName(2, "remove-project.png");
            // 
            // CMainPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1455, 813);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.panelTool);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CMainPage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "northwind Office 365";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CMainPage_FormClosing);
            this.panel1.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.panelTool.ResumeLayout(false);
            this.panelTool.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel1.PerformLayout();
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbcomImage)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.contextMenuStripProject.ResumeLayout(false);
            this.contextMenuStripBackupProjects.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Created in the constructor and shown again on each root-node selection; it stays null
        /// when the icon index is neither 0 nor 1.
        /// </summary>
        private CUserControlHomePage m_homePage;
        private CFormAddBackupProject m_AddBackupProject;
        private CUserControlProjectJobList m_ProjectJobList;
        private CLogSetting m_logSetting;
        /// <summary>
        /// Starts as the executable's folder and changes only when the Temp Path dialog closes with
        /// OK. It is read by LoadJobsDetails and by the job dialogs.
        /// </summary>
        private string m_strTempPath;
        /// <summary>
        /// The node last right-clicked, used by the context-menu Add Job and Remove Project
        /// handlers.
        /// </summary>
        private System.Windows.Forms.TreeNode m_currentNode;
        /// <summary>
        /// The project node currently shown in bold, set in AfterSelect so that the next selection
        /// can reset its font.
        /// </summary>
        private TreeNode m_CurrentSelectedNode;
        private CProjectAttribute m_projectAttribute;
        private CAddTempPath m_AddtempPath;
        private string m_TempPath;
        /// <summary>
        /// The node last selected by any means; the focus handlers read it to swap its selected
        /// image.
        /// </summary>
        private TreeNode lastSelectedNode;
        /// <summary>
        /// Icon index from the project attribute that chooses the image and colour set. Values 0
        /// and 1 have their own branches.
        /// </summary>
        private int nIndex;
        private IObveZaLicensing m_Licensing;
        /// <summary>
        /// Set to true before a confirmed close or a restart, so that CMainPage_FormClosing lets
        /// the form close without asking again.
        /// </summary>
        private bool b_isClosed;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private MenuStrip menuStrip;
        private ToolStripMenuItem File;
        private ToolStripMenuItem View;
        private ToolStripMenuItem Tools;
        private ToolStripMenuItem Help;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStrip toolStrip;
        private ToolStripButton AddProjectTool;
        private ToolStripButton RemoveProjectTool;
        private ToolStripButton HelpTool;
        private ToolStripButton ActivateLicenseTool;
        private ToolStripButton GenerateLicenseTool;
        private Panel panelTool;
        private Panel panel9;
        private LinkLabel linkLabelVisitSoftwareHomePage;
        private ToolStripButton AddJobTool;
        private ImageList imageList;
        private SplitContainer splitContainerMain;
        private Panel panel2;
        private Panel panel6;
        private TreeView treeViewSideMenu;
        private Panel panel4;
        private Label labelSizeMenu;
        private Panel panel3;
        private Panel m_panelMainContent;
        private Panel panel5;
        private Label labelMainSection;
        private ToolStripMenuItem addProjectToolStripMenuItem;
        private ToolStripMenuItem addJobToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem reportsToolStripMenuItem;
        private ToolStripMenuItem logSettingsToolStripMenuItem;
        private ToolStripMenuItem visitSoftwareHomepageToolStripMenuItem;
        private ToolStripMenuItem viewLicenseToolStripMenuItem;
        private ToolStripMenuItem generateLicenseCodeToolStripMenuItem;
        private ToolStripMenuItem activateLicenseToolStripMenuItem;
        private ContextMenuStrip contextMenuStripProject;
        private ToolStripMenuItem addJobToolStripMenuItem1;
        private ToolStripMenuItem removeProjectToolStripMenuItem;
        private ContextMenuStrip contextMenuStripBackupProjects;
        private ToolStripMenuItem addProjectToolStripMenuItem1;
        private ImageList imageListCompanyIcon;
        private Label labelLicenseStatus;
        private ImageList RfTreeNodeImageList;
        private ImageList KToolStripImageList;
        private ImageList KMenuStripImageList;
        private ImageList RMenuStripimageList;
        private ImageList RtoolStripImageList;
        private ImageList RContextMenustripImagelist;
        private ImageList KContextMenuStripImagelist;
        private ToolStripMenuItem tempPathToolStripMenuItem;
        private ToolStripButton buyNowtoolstripbtn;
        private ToolStripMenuItem purchaseNowToolStripMenuItem;
        private ToolStripMenuItem statusBarToolStripMenuItem;
        private PictureBox pbcomImage;
    }
}
