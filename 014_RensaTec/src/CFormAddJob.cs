/*
 * Collects a job name and one of twelve routes for a given project, then hands a new CProjectJobId
 * (project GUID, new job GUID, name) to one of three wizard forms, chosen by the route's parent
 * module. The route list and the display names are parallel arrays indexed by the combo box
 * position. At construction, GetRouteIndex turns the caller's CTempModules value into that
 * position. The log setting, temp path and licence file are only stored and passed on to whichever
 * wizard opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCommonClass;
using ProjectAttributes;
using ReadWriteXml;

namespace RensaTec
{
    /// <summary>
    /// Names a new job of a project and picks its route, then opens the route's wizard with a new
    /// CProjectJobId; the wizard writes the job. A home-page tile passes its CTempModules value,
    /// which preselects the route; the menus pass NONE and the user picks it here.
    /// </summary>
    public class CFormAddJob : Form
    {
        /// <summary>
        /// Empty when the caller has no project; btnOk_Click then refuses to open a wizard.
        /// </summary>
        private string m_strProjectGuid;
        /// <summary>
        /// This field and the next two are read only when they are passed unchanged to the wizard
        /// constructors.
        /// </summary>
        private bool m_bIsLogSetting;
        private string m_strTempPath;
        private string m_strLicenseFile;
        private CProjectAttribute m_projectAttribute;

        /// <summary>
        /// The routes in the order of comboBoxRoute: the wizard route (ParentModule) with the
        /// module the licence is checked against (ChildModule).
        /// </summary>
        private List<CSelectedModule> m_lstRoutes = new List<CSelectedModule>
        {
            new CSelectedModule { ParentModule = CModules.PSTOST_To_OFFICE365, ChildModule = CTempModules.PST_To_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.PSTOST_To_OFFICE365, ChildModule = CTempModules.OST_To_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.MSGEML_To_OFFICE365, ChildModule = CTempModules.MSG_To_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.MSGEML_To_OFFICE365, ChildModule = CTempModules.EML_To_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_OFFICE365, ChildModule = CTempModules.IMAP_TO_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_OFFICE365, ChildModule = CTempModules.GMAIL_To_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_OFFICE365, ChildModule = CTempModules.ZOHO_TO_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_OFFICE365, ChildModule = CTempModules.WEBMAIL_TO_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_OFFICE365, ChildModule = CTempModules.GODADDY_To_OFFICE365 },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_IMAP, ChildModule = CTempModules.IMAP_TO_IMAP },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_IMAP, ChildModule = CTempModules.GMAIL_TO_ZOHO },
            new CSelectedModule { ParentModule = CModules.IMAP_TO_IMAP, ChildModule = CTempModules.ZOHO_TO_GMAIL },
        };

        /// <summary>
        /// These display names must stay in the same order and count as m_lstRoutes, because the
        /// combo box's selected index is used directly as an index into that list. Adding, removing
        /// or reordering a route means changing both lists together.
        /// </summary>
        private string[] m_strRouteNames =
        {
            "PST to Office 365", "OST to Office 365", "MSG to Office 365", "EML to Office 365",
            "IMAP to Office 365", "Gmail to Office 365", "Zoho to Office 365", "Webmail to Office 365",
            "GoDaddy to Office 365", "IMAP to IMAP", "Gmail to Zoho", "Zoho to Gmail"
        };

        public CFormAddJob(string strProjectGuid, CModules eModules, CTempModules eTempModules, bool bIsLogSetting, string strTempPath, string strLicenseFile)
        {
            InitializeComponent();
            m_projectAttribute = CProjectAttribute.GetObject();
            Text = m_projectAttribute.GetProjectTitle() + " ( Add Job )";
            m_strProjectGuid = strProjectGuid;
            m_bIsLogSetting = bIsLogSetting;
            m_strTempPath = strTempPath;
            m_strLicenseFile = strLicenseFile;
            try
            {
                // The project name is only looked up by GUID for display. With no match the label
                // stays empty; with more than one match the last one wins.
                foreach (CProjectDetail projectDetail in new CReadWriteProjectInfo().ReadProjectInfo())
                {
                    if (projectDetail.ProjectGuid == strProjectGuid)
                    {
                        labelProjectNameValue.Text = projectDetail.ProjectName;
                    }
                }
                // Items must be added before SelectedIndex is set, or any index other than -1
                // would be out of range.
                comboBoxRoute.Items.AddRange(m_strRouteNames);
                comboBoxRoute.SelectedIndex = GetRouteIndex(eTempModules);
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// The route a home-page tile stands for; NONE (the menus) starts on the first route.
        /// </summary>
        private int GetRouteIndex(CTempModules eTempModules)
        {
            // Any value not listed below, including NONE and the plain route values themselves,
            // falls back to the first route, PST. Every target of the switch is a ChildModule in
            // m_lstRoutes, so the result is always between 0 and 11. For example,
            // ADD_JOB_FOR_IMAP_WITH_PROGRESS_BAR maps to IMAP_TO_IMAP, the tenth row, which is
            // index 9.
            CTempModules eRoute = CTempModules.PST_To_OFFICE365;
            switch (eTempModules)
            {
                case CTempModules.ADD_JOB_FOR_OST_TO_OFFICE365: eRoute = CTempModules.OST_To_OFFICE365; break;
                case CTempModules.ADD_JOB_FOR_MSG_TO_OFFICE365: eRoute = CTempModules.MSG_To_OFFICE365; break;
                case CTempModules.ADD_JOB_FOR_EML_TO_OFFICE365: eRoute = CTempModules.EML_To_OFFICE365; break;
                case CTempModules.ADD_JOB_FOR_IMAP_TO_OFFICE365: eRoute = CTempModules.IMAP_TO_OFFICE365; break;
                case CTempModules.ADD_JOB_FOR_IMAP_WITH_PROGRESS_BAR: eRoute = CTempModules.IMAP_TO_IMAP; break;
                case CTempModules.ADD_JOB_FOR_IMAP_GMAIL: eRoute = CTempModules.GMAIL_To_OFFICE365; break;
                case CTempModules.ADD_JOB_FOR_IMAP_WEBMAIL: eRoute = CTempModules.WEBMAIL_TO_OFFICE365; break;
                case CTempModules.ADD_JOB_FOR_IMAP_ZOHO: eRoute = CTempModules.ZOHO_TO_OFFICE365; break;
                case CTempModules.ADD_JOB_FOR_IMAP_GODADDY: eRoute = CTempModules.GODADDY_To_OFFICE365; break;
                // The destination tiles: Gmail is reached from Zoho, Zoho from Gmail.
                case CTempModules.ADD_JOB_FOR_IMAP_GMAIL_DEST: eRoute = CTempModules.ZOHO_TO_GMAIL; break;
                case CTempModules.ADD_JOB_FOR_IMAP_ZOHO_DEST: eRoute = CTempModules.GMAIL_TO_ZOHO; break;
            }
            // Rows are matched on ChildModule only, since parent modules repeat across rows. Each
            // child module appears once, so the first match is the only one.
            return m_lstRoutes.FindIndex(x => x.ChildModule == eRoute);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(m_strProjectGuid))
                {
                    MessageBox.Show("Please add a project first.", m_projectAttribute.GetMessageTitle(),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Only emptiness is checked; a duplicate job name is accepted, because each job
                // gets its own GUID.
                string strJobName = textBoxJobName.Text.Trim();
                if (strJobName == "")
                {
                    MessageBox.Show("Please enter job name.", m_projectAttribute.GetMessageTitle(),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBoxJobName.Focus();
                    return;
                }
                // The position in the combo box picks the route. The route's ParentModule decides
                // which wizard opens, and its ChildModule, where it is passed, tells that wizard
                // which variant was chosen.
                CSelectedModule selectedModule = m_lstRoutes[comboBoxRoute.SelectedIndex];
                CProjectJobId projectJobId = new CProjectJobId(m_strProjectGuid, Guid.NewGuid().ToString(), strJobName);
                Form wizard = null;
                if (selectedModule.ParentModule == CModules.PSTOST_To_OFFICE365)
                {
                    // This wizard takes no child module, so the PST and OST rows open it with the
                    // same arguments.
                    wizard = new PstToOffice365.OFfice365ParentWizard(m_strLicenseFile, m_bIsLogSetting, selectedModule.ParentModule, projectJobId, m_strTempPath);
                }
                else if (selectedModule.ParentModule == CModules.MSGEML_To_OFFICE365)
                {
                    wizard = new MsgToOffice365.CParentWizard(m_strLicenseFile, m_bIsLogSetting, selectedModule.ParentModule, selectedModule.ChildModule, projectJobId, m_strTempPath);
                }
                else
                {
                    // Every remaining row has the parent IMAP_TO_OFFICE365 or IMAP_TO_IMAP, and
                    // both open this wizard, which is given the parent and child modules.
                    wizard = new DrabeRa.CImapParentWizard(m_strLicenseFile, m_bIsLogSetting, selectedModule.ParentModule, selectedModule.ChildModule, projectJobId, m_strTempPath);
                }
                // This dialog makes way for the wizard, which runs to its end before the caller
                // reloads the tree.
                Hide();
                wizard.ShowDialog();
                // This is set once the wizard closes, whatever the wizard returned, so the caller
                // sees OK whenever the wizard returns normally. Setting it also ends this hidden
                // dialog's modal loop.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Logged as in the other forms, with the inner messages joined and the innermost
                // stack trace. A failure leaves DialogResult unset.
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void InitializeComponent()
        {
            this.labelProject = new System.Windows.Forms.Label();
            this.labelProjectNameValue = new System.Windows.Forms.Label();
            this.labelJobName = new System.Windows.Forms.Label();
            this.textBoxJobName = new System.Windows.Forms.TextBox();
            this.labelRoute = new System.Windows.Forms.Label();
            this.comboBoxRoute = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProject
            // 
            this.labelProject.AutoSize = true;
            this.labelProject.Location = new System.Drawing.Point(12, 18);
            this.labelProject.Name = "labelProject";
            this.labelProject.Text = "Project:";
            // 
            // labelProjectNameValue
            // 
            this.labelProjectNameValue.AutoSize = true;
            this.labelProjectNameValue.Location = new System.Drawing.Point(100, 18);
            this.labelProjectNameValue.Name = "labelProjectNameValue";
            this.labelProjectNameValue.Text = "";
            // 
            // labelJobName
            // 
            this.labelJobName.AutoSize = true;
            this.labelJobName.Location = new System.Drawing.Point(12, 48);
            this.labelJobName.Name = "labelJobName";
            this.labelJobName.Text = "Job Name:";
            // 
            // textBoxJobName
            // 
            this.textBoxJobName.Location = new System.Drawing.Point(100, 45);
            this.textBoxJobName.MaxLength = 100;
            this.textBoxJobName.Name = "textBoxJobName";
            this.textBoxJobName.Size = new System.Drawing.Size(250, 20);
            this.textBoxJobName.TabIndex = 0;
            // 
            // labelRoute
            // 
            this.labelRoute.AutoSize = true;
            this.labelRoute.Location = new System.Drawing.Point(12, 78);
            this.labelRoute.Name = "labelRoute";
            this.labelRoute.Text = "Migration:";
            // 
            // comboBoxRoute
            // 
            this.comboBoxRoute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRoute.Location = new System.Drawing.Point(100, 75);
            this.comboBoxRoute.Name = "comboBoxRoute";
            this.comboBoxRoute.Size = new System.Drawing.Size(250, 21);
            this.comboBoxRoute.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(194, 112);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(275, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // CFormAddJob
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(364, 148);
            this.Controls.Add(this.labelProject);
            this.Controls.Add(this.labelProjectNameValue);
            this.Controls.Add(this.labelJobName);
            this.Controls.Add(this.textBoxJobName);
            this.Controls.Add(this.labelRoute);
            this.Controls.Add(this.comboBoxRoute);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFormAddJob";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelProject;
        private System.Windows.Forms.Label labelProjectNameValue;
        private System.Windows.Forms.Label labelJobName;
        private System.Windows.Forms.TextBox textBoxJobName;
        private System.Windows.Forms.Label labelRoute;
        private System.Windows.Forms.ComboBox comboBoxRoute;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
