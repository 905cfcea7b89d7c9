/*
 * Shows a home page of clickable picture tiles arranged under "Source" and "Destination" headings,
 * where each tile starts an add-job flow for one module and job-kind pair. A tile click calls
 * AddJob, which opens a modal job dialog for the most recent project, passing the stored log
 * setting, temp path and license path. When the dialog closes, AddJob rebuilds the project nodes
 * under the second root of the side-menu tree handed to the constructor. SetIsLogSetting and
 * SetTempPath supply state that AddJob reads, so they belong before any tile is clicked, and
 * ChangeUi can move the tiles after construction. Every method that catches exceptions logs the
 * message chain, stack trace and time instead of rethrowing.
 */
namespace RensaTec
{
    using CCommonClass;
    using ProjectAttributes;
    using ReadWriteXml;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CUserControlHomePage : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label labelCloudStorage;
        private Label labelUnderLine;
        private Panel panelHome;
        private PictureBox pictureBoxPstMigration;
        private PictureBox pictureBoxOstMigration;
        private PictureBox pictureBoxEmlMigration;
        private PictureBox pictureBoxMsgMigration;
        private PictureBox pictureBox1;
        private Label label2;
        private Label label1;
        private PictureBox pictureBoxDestEmlMigration;
        private PictureBox pictureBoxImaplMigration;
        private PictureBox pbdesgmail;
        private PictureBox pbdeszoho;
        private PictureBox pbsrczoho;
        private PictureBox pbGodaddy;
        private PictureBox pbwebmail;
        private PictureBox Pbsrcgmail;
        /// <summary>
        /// Supplied through SetIsLogSetting; AddJob reads its IsLogSetting flag on every call and
        /// passes it to the job dialog.
        /// </summary>
        private CLogSetting m_logSetting;
        /// <summary>
        /// Supplied through SetTempPath and passed unchanged to each job dialog; it stays null
        /// until SetTempPath is called.
        /// </summary>
        private string m_strTempPath;
        /// <summary>
        /// Side-menu tree owned by the caller; ReloadProjectNode edits the children of its second
        /// root node, Nodes[1].
        /// </summary>
        private TreeView m_treeViewSideMenu;
        private CProjectAttribute m_projectAttribute;

        /// <summary>
        /// InitializeComponent runs first so that every tile exists and has its click handler wired
        /// before the tree and project attribute are stored.
        /// </summary>
        public CUserControlHomePage(TreeView treeView)
        {

            this.InitializeComponent();
            this.m_treeViewSideMenu = treeView;
            this.m_projectAttribute = CProjectAttribute.GetObject();
        }
        /// <summary>
        /// Only index 1 changes anything; any other value leaves the designer layout. Tiles step
        /// 182 px across (6, 188, 370, 552, 734), which is the 177 px tile width plus a 5 px gap.
        /// Row y 169 sits 131 px below row y 38, which is the 125 px tile height plus 6 px.
        /// </summary>
        public void ChangeUi(int iToolIndexIndex)
        {


            try
            {

                if (iToolIndexIndex == 1)
                {
                    // The designer places the four file tiles at the start of row y 38, with the
                    // IMAP tile at x 734 and the Gmail source tile at x 916. Here the five
                    // mail-service source tiles fill row y 38 from x 6.
                    pictureBoxImaplMigration.Location = new Point(6, 38);
                    Pbsrcgmail.Location = new Point(188, 38);
                    pbwebmail.Location = new Point(370, 38);
                    pbsrczoho.Location = new Point(552, 38);
                    pbGodaddy.Location = new Point(734, 38);

                    // The four tiles displaced from the top row move down to row y 169, where the
                    // designer had put the webmail, Zoho and GoDaddy tiles.
                    pictureBoxPstMigration.Location = new Point(6, 169); 
                    pictureBoxOstMigration.Location = new Point(188, 169);
                    pictureBoxMsgMigration.Location = new Point(370, 169);
                    pictureBoxEmlMigration.Location = new Point(552, 169);

                    // The destination row is reordered: pictureBoxDestEmlMigration and pictureBox1
                    // swap x positions (3 and 373), and pbdeszoho moves to 188. pbdesgmail keeps
                    // its designer position at x 558.
                    pictureBoxDestEmlMigration.Location = new Point(3, 382);
                    pbdeszoho.Location = new Point(188, 382);
                    pictureBox1.Location = new Point(373, 382);

                }
            }
            catch (Exception ex)
            {
                // Joins the messages of every nested exception without a separator. Because ex is
                // reassigned inside the loop, the stack trace that gets logged belongs to the
                // innermost exception, not the outer one.
                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Stores the reference only; the setting takes effect the next time a tile is clicked.
        /// </summary>
        public void SetIsLogSetting(CLogSetting logSetting)
        {
            try
            {
                this.m_logSetting = logSetting;
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Gathers the license path, the most recent project and the stored settings, then shows
        /// the job dialog modally. Any exception, including one from building the dialog, is logged
        /// here and not rethrown, so the click handlers' own catch blocks see only what escapes
        /// this method.
        /// </summary>
        private void AddJob(CCommonClass.CModules eModules, CCommonClass.CTempModules tempModules)
        {
            try
            {
                // The license path is looked up again on every call rather than cached, so a path
                // that changes while the program runs is picked up.
                string licenseFilePath = ReadWriteXml.CPathHandle.GetLicensePath();
                CReadWriteProjectInfo projectInfo = new CReadWriteProjectInfo();
                CFormAddJob ob = new CFormAddJob(projectInfo.GetRecentProject(), eModules, tempModules
                    , m_logSetting.IsLogSetting, m_strTempPath, licenseFilePath);
                // ShowDialog blocks until the user closes the dialog, so the tree refresh below
                // sees whatever the dialog wrote to the project store.
                ob.ShowDialog();
                ReloadProjectNode();

            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Syncs the children of Nodes[1] with the stored projects by position: it reuses existing
        /// nodes in order, appends nodes when there are more live projects than nodes, and removes
        /// any that are left over. Example: 4 stored entries, 2 of them live, and 3 existing nodes:
        /// nodes 0 and 1 are relabelled, i ends at 2, and node 2 is removed. A null or empty list
        /// leaves the tree untouched and unexpanded. A tree with fewer than two root nodes throws,
        /// and that exception is logged.
        /// </summary>
        private void ReloadProjectNode()
        {
            try
            {
                List<CProjectDetail> lstPro = new CReadWriteProjectInfo().ReadProjectInfo();
                if (lstPro != null && lstPro.Count > 0)
                {
                    int i = 0;
                    foreach (CProjectDetail temp in lstPro)
                    {
                        // Only entries whose DeleteStatus equals the empty string count as live; a
                        // null or any other value is skipped and does not advance i.
                        if (temp.DeleteStatus == "")
                        {
                            // There are more live projects than existing children, so a new node
                            // is created, tagged with the project GUID, and given image 0, or
                            // image 5 while selected.
                            if (i >= m_treeViewSideMenu.Nodes[1].Nodes.Count)
                            {
                                TreeNode temptreeNode = new TreeNode(temp.ProjectName);
                                temptreeNode.Tag = temp.ProjectGuid;
                                temptreeNode.ImageIndex = 0;
                                temptreeNode.SelectedImageIndex = 5;
                                m_treeViewSideMenu.Nodes[1].Nodes.Add(temptreeNode);
                            }
                            else
                            {
                                // Reuses the node at the same position and overwrites its label
                                // and GUID tag; its image indexes are left unchanged.
                                TreeNode node = m_treeViewSideMenu.Nodes[1].Nodes[i];
                                node.Name = temp.ProjectName;
                                node.Text = temp.ProjectName;
                                node.Tag = temp.ProjectGuid;
                            }
                            ++i;
                        }
                    }
                    // Removing the node at index i shifts the next one into that slot, so i stays
                    // fixed and the loop stops once the child count falls to i.
                    while (i < m_treeViewSideMenu.Nodes[1].Nodes.Count)
                    {
                        m_treeViewSideMenu.Nodes[1].Nodes[i].Remove();
                    }
                    m_treeViewSideMenu.Nodes[1].Expand();
                }
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Only stored; the value reaches the job dialog on the next AddJob call.
        /// </summary>
        public void SetTempPath(string strTempPath)
        {

            m_strTempPath = strTempPath;
        }

        /// <summary>
        /// This tile and pictureBox1 send the same TOOL and OFFICE365_MIGRATOR pair, so both open
        /// the same kind of job.
        /// </summary>
        private void pictureBoxPstMigration_Click(object sender, EventArgs e)
        {
            try
            {

                AddJob(CCommonClass.CModules.TOOL,CTempModules.ADD_JOB_FOR_OFFICE365_MIGRATOR);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pictureBoxOstMigration_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL, CTempModules.ADD_JOB_FOR_OST_TO_OFFICE365);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pictureBoxMsgMigration_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL, CTempModules.ADD_JOB_FOR_MSG_TO_OFFICE365);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pictureBoxEmlMigration_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL, CTempModules.ADD_JOB_FOR_EML_TO_OFFICE365);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL, CTempModules.ADD_JOB_FOR_OFFICE365_MIGRATOR);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pictureBoxDestEmlMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // Destination tiles pass TOOL_DEST as the module, whereas most source tiles pass
                // TOOL or TOOL_IMAP_PROGRESS_BAR.
                AddJob(CCommonClass.CModules.TOOL_DEST, CTempModules.ADD_JOB_FOR_IMAP_TO_OFFICE365);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pictureBoxImaplMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // Each IMAP-style source tile uses TOOL_IMAP_PROGRESS_BAR; only the job kind
                // differs between them: generic, Gmail, webmail, Zoho or GoDaddy.
                AddJob(CCommonClass.CModules.TOOL_IMAP_PROGRESS_BAR, CTempModules.ADD_JOB_FOR_IMAP_WITH_PROGRESS_BAR); ;
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void Pbsrcgmail_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL_IMAP_PROGRESS_BAR, CTempModules.ADD_JOB_FOR_IMAP_GMAIL ); ;
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pbwebmail_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL_IMAP_PROGRESS_BAR, CTempModules.ADD_JOB_FOR_IMAP_WEBMAIL); ;
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pbsrczoho_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL_IMAP_PROGRESS_BAR, CTempModules.ADD_JOB_FOR_IMAP_ZOHO); ;
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pbGodaddy_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL_IMAP_PROGRESS_BAR, CTempModules.ADD_JOB_FOR_IMAP_GODADDY); ;
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Uses the same TOOL_DEST module as the other destination tiles, with its own job kind.
        /// </summary>
        private void pbdesgmail_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL_DEST, CTempModules.ADD_JOB_FOR_IMAP_GMAIL_DEST);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        private void pbdeszoho_Click(object sender, EventArgs e)
        {
            try
            {
                AddJob(CCommonClass.CModules.TOOL_DEST, CTempModules.ADD_JOB_FOR_IMAP_ZOHO_DEST);
            }
            catch (Exception ex)
            {

                string str = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    str += ex.Message;
                    continue;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", str, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The components container is never created in InitializeComponent, so it stays null.
        /// base.Dispose disposes the panel and the tiles it contains.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel, docked to fill inside the control's 23 px left and right padding,
        /// together with its headings, tiles and click handlers. Tile images and label1's text are
        /// loaded from the control's resources. The two 5000 px by 2 px labels act as separator
        /// lines under each heading. The BeginInit and SuspendLayout calls are paired with EndInit
        /// and ResumeLayout at the end. Tile positions set here are the starting layout, and
        /// ChangeUi(1) overrides them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUserControlHomePage));
            this.labelCloudStorage = new System.Windows.Forms.Label();
            this.labelUnderLine = new System.Windows.Forms.Label();
            this.panelHome = new System.Windows.Forms.Panel();
            this.pbdesgmail = new System.Windows.Forms.PictureBox();
            this.pbdeszoho = new System.Windows.Forms.PictureBox();
            this.pictureBoxDestEmlMigration = new System.Windows.Forms.PictureBox();
            this.pbsrczoho = new System.Windows.Forms.PictureBox();
            this.pbGodaddy = new System.Windows.Forms.PictureBox();
            this.pbwebmail = new System.Windows.Forms.PictureBox();
            this.Pbsrcgmail = new System.Windows.Forms.PictureBox();
            this.pictureBoxImaplMigration = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxOstMigration = new System.Windows.Forms.PictureBox();
            this.pictureBoxPstMigration = new System.Windows.Forms.PictureBox();
            this.pictureBoxEmlMigration = new System.Windows.Forms.PictureBox();
            this.pictureBoxMsgMigration = new System.Windows.Forms.PictureBox();
            this.panelHome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbdesgmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbdeszoho)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDestEmlMigration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbsrczoho)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGodaddy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbwebmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pbsrcgmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImaplMigration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOstMigration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPstMigration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmlMigration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMsgMigration)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCloudStorage
            // 
            this.labelCloudStorage.AutoSize = true;
            this.labelCloudStorage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCloudStorage.Location = new System.Drawing.Point(0, 11);
            this.labelCloudStorage.Name = "labelCloudStorage";
            this.labelCloudStorage.Size = new System.Drawing.Size(59, 17);
            this.labelCloudStorage.TabIndex = 3;
            this.labelCloudStorage.Text = "Source";
            // 
            // labelUnderLine
            // 
            this.labelUnderLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelUnderLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnderLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(238)))), ((int)(((byte)(250)))));
            this.labelUnderLine.Location = new System.Drawing.Point(0, 31);
            this.labelUnderLine.Margin = new System.Windows.Forms.Padding(0);
            this.labelUnderLine.Name = "labelUnderLine";
            this.labelUnderLine.Size = new System.Drawing.Size(5000, 2);
            this.labelUnderLine.TabIndex = 4;
            this.labelUnderLine.Text = "                                                                        ";
            // 
            // panelHome
            // 
            this.panelHome.BackColor = System.Drawing.Color.Transparent;
            this.panelHome.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelHome.BackgroundImage")));
            this.panelHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelHome.Controls.Add(this.pbdesgmail);
            this.panelHome.Controls.Add(this.pbdeszoho);
            this.panelHome.Controls.Add(this.pictureBoxDestEmlMigration);
            this.panelHome.Controls.Add(this.pbsrczoho);
            this.panelHome.Controls.Add(this.pbGodaddy);
            this.panelHome.Controls.Add(this.pbwebmail);
            this.panelHome.Controls.Add(this.Pbsrcgmail);
            this.panelHome.Controls.Add(this.pictureBoxImaplMigration);
            this.panelHome.Controls.Add(this.pictureBox1);
            this.panelHome.Controls.Add(this.label2);
            this.panelHome.Controls.Add(this.label1);
            this.panelHome.Controls.Add(this.pictureBoxOstMigration);
            this.panelHome.Controls.Add(this.pictureBoxPstMigration);
            this.panelHome.Controls.Add(this.pictureBoxEmlMigration);
            this.panelHome.Controls.Add(this.labelUnderLine);
            this.panelHome.Controls.Add(this.pictureBoxMsgMigration);
            this.panelHome.Controls.Add(this.labelCloudStorage);
            this.panelHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHome.Location = new System.Drawing.Point(23, 0);
            this.panelHome.Name = "panelHome";
            this.panelHome.Size = new System.Drawing.Size(1194, 714);
            this.panelHome.TabIndex = 5;
            // 
            // pbdesgmail
            // 
            this.pbdesgmail.Image = ((System.Drawing.Image)(resources.GetObject("pbdesgmail.Image")));
            this.pbdesgmail.Location = new System.Drawing.Point(558, 382);
            this.pbdesgmail.Name = "pbdesgmail";
            this.pbdesgmail.Size = new System.Drawing.Size(179, 127);
            this.pbdesgmail.TabIndex = 10;
            this.pbdesgmail.TabStop = false;
            this.pbdesgmail.Click += new System.EventHandler(this.pbdesgmail_Click);
            // 
            // pbdeszoho
            // 
            this.pbdeszoho.Image = ((System.Drawing.Image)(resources.GetObject("pbdeszoho.Image")));
            this.pbdeszoho.Location = new System.Drawing.Point(373, 382);
            this.pbdeszoho.Name = "pbdeszoho";
            this.pbdeszoho.Size = new System.Drawing.Size(179, 127);
            this.pbdeszoho.TabIndex = 10;
            this.pbdeszoho.TabStop = false;
            this.pbdeszoho.Click += new System.EventHandler(this.pbdeszoho_Click);
            // 
            // pictureBoxDestEmlMigration
            // 
            this.pictureBoxDestEmlMigration.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDestEmlMigration.Image")));
            this.pictureBoxDestEmlMigration.Location = new System.Drawing.Point(188, 382);
            this.pictureBoxDestEmlMigration.Name = "pictureBoxDestEmlMigration";
            this.pictureBoxDestEmlMigration.Size = new System.Drawing.Size(179, 127);
            this.pictureBoxDestEmlMigration.TabIndex = 10;
            this.pictureBoxDestEmlMigration.TabStop = false;
            this.pictureBoxDestEmlMigration.Click += new System.EventHandler(this.pictureBoxDestEmlMigration_Click);
            // 
            // pbsrczoho
            // 
            this.pbsrczoho.Image = ((System.Drawing.Image)(resources.GetObject("pbsrczoho.Image")));
            this.pbsrczoho.Location = new System.Drawing.Point(188, 169);
            this.pbsrczoho.Name = "pbsrczoho";
            this.pbsrczoho.Size = new System.Drawing.Size(177, 125);
            this.pbsrczoho.TabIndex = 9;
            this.pbsrczoho.TabStop = false;
            this.pbsrczoho.Click += new System.EventHandler(this.pbsrczoho_Click);
            // 
            // pbGodaddy
            // 
            this.pbGodaddy.Image = ((System.Drawing.Image)(resources.GetObject("pbGodaddy.Image")));
            this.pbGodaddy.Location = new System.Drawing.Point(370, 169);
            this.pbGodaddy.Name = "pbGodaddy";
            this.pbGodaddy.Size = new System.Drawing.Size(177, 125);
            this.pbGodaddy.TabIndex = 9;
            this.pbGodaddy.TabStop = false;
            this.pbGodaddy.Click += new System.EventHandler(this.pbGodaddy_Click);
            // 
            // pbwebmail
            // 
            this.pbwebmail.Image = ((System.Drawing.Image)(resources.GetObject("pbwebmail.Image")));
            this.pbwebmail.Location = new System.Drawing.Point(6, 169);
            this.pbwebmail.Name = "pbwebmail";
            this.pbwebmail.Size = new System.Drawing.Size(177, 125);
            this.pbwebmail.TabIndex = 9;
            this.pbwebmail.TabStop = false;
            this.pbwebmail.Click += new System.EventHandler(this.pbwebmail_Click);
            // 
            // Pbsrcgmail
            // 
            this.Pbsrcgmail.Image = ((System.Drawing.Image)(resources.GetObject("Pbsrcgmail.Image")));
            this.Pbsrcgmail.Location = new System.Drawing.Point(916, 38);
            this.Pbsrcgmail.Name = "Pbsrcgmail";
            this.Pbsrcgmail.Size = new System.Drawing.Size(177, 125);
            this.Pbsrcgmail.TabIndex = 9;
            this.Pbsrcgmail.TabStop = false;
            this.Pbsrcgmail.Click += new System.EventHandler(this.Pbsrcgmail_Click);
            // 
            // pictureBoxImaplMigration
            // 
            this.pictureBoxImaplMigration.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxImaplMigration.Image")));
            this.pictureBoxImaplMigration.Location = new System.Drawing.Point(734, 38);
            this.pictureBoxImaplMigration.Name = "pictureBoxImaplMigration";
            this.pictureBoxImaplMigration.Size = new System.Drawing.Size(177, 125);
            this.pictureBoxImaplMigration.TabIndex = 9;
            this.pictureBoxImaplMigration.TabStop = false;
            this.pictureBoxImaplMigration.Click += new System.EventHandler(this.pictureBoxImaplMigration_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 382);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(179, 127);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 353);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "Destination";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(238)))), ((int)(((byte)(250)))));
            this.label1.Location = new System.Drawing.Point(0, 375);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(5000, 2);
            this.label1.TabIndex = 6;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // pictureBoxOstMigration
            // 
            this.pictureBoxOstMigration.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxOstMigration.Image")));
            this.pictureBoxOstMigration.Location = new System.Drawing.Point(188, 38);
            this.pictureBoxOstMigration.Name = "pictureBoxOstMigration";
            this.pictureBoxOstMigration.Size = new System.Drawing.Size(177, 125);
            this.pictureBoxOstMigration.TabIndex = 5;
            this.pictureBoxOstMigration.TabStop = false;
            this.pictureBoxOstMigration.Click += new System.EventHandler(this.pictureBoxOstMigration_Click);
            // 
            // pictureBoxPstMigration
            // 
            this.pictureBoxPstMigration.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPstMigration.Image")));
            this.pictureBoxPstMigration.Location = new System.Drawing.Point(6, 38);
            this.pictureBoxPstMigration.Name = "pictureBoxPstMigration";
            this.pictureBoxPstMigration.Size = new System.Drawing.Size(177, 125);
            this.pictureBoxPstMigration.TabIndex = 5;
            this.pictureBoxPstMigration.TabStop = false;
            this.pictureBoxPstMigration.Click += new System.EventHandler(this.pictureBoxPstMigration_Click);
            // 
            // pictureBoxEmlMigration
            // 
            this.pictureBoxEmlMigration.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxEmlMigration.Image")));
            this.pictureBoxEmlMigration.Location = new System.Drawing.Point(552, 38);
            this.pictureBoxEmlMigration.Name = "pictureBoxEmlMigration";
            this.pictureBoxEmlMigration.Size = new System.Drawing.Size(177, 125);
            this.pictureBoxEmlMigration.TabIndex = 5;
            this.pictureBoxEmlMigration.TabStop = false;
            this.pictureBoxEmlMigration.Click += new System.EventHandler(this.pictureBoxEmlMigration_Click);
            // 
            // pictureBoxMsgMigration
            // 
            this.pictureBoxMsgMigration.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxMsgMigration.Image")));
            this.pictureBoxMsgMigration.Location = new System.Drawing.Point(370, 38);
            this.pictureBoxMsgMigration.Name = "pictureBoxMsgMigration";
            this.pictureBoxMsgMigration.Size = new System.Drawing.Size(177, 125);
            this.pictureBoxMsgMigration.TabIndex = 5;
            this.pictureBoxMsgMigration.TabStop = false;
            this.pictureBoxMsgMigration.Click += new System.EventHandler(this.pictureBoxMsgMigration_Click);
            // 
            // CUserControlHomePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.panelHome);
            this.DoubleBuffered = true;
            this.Name = "CUserControlHomePage";
            this.Padding = new System.Windows.Forms.Padding(23, 0, 23, 0);
            this.Size = new System.Drawing.Size(1240, 714);
            this.panelHome.ResumeLayout(false);
            this.panelHome.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbdesgmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbdeszoho)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDestEmlMigration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbsrczoho)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGodaddy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbwebmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pbsrcgmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImaplMigration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOstMigration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPstMigration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEmlMigration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMsgMigration)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
