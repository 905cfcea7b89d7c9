/*
 * Checks a trimmed project name, then writes a project record with a fresh GUID through
 * CReadWriteProjectInfo and closes with OK. An empty name keeps the dialog open with a prompt, and
 * Cancel closes it with Cancel and writes nothing. A failure while writing is logged and leaves
 * the dialog open, because DialogResult is set only after a successful write.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCommonClass;
using ProjectAttributes;
using ReadWriteXml;

namespace RensaTec
{
    /// <summary>
    /// Asks for a project name and writes the new project, which becomes the recent project that
    /// Add Job and the reports start from. The main window keeps one instance and shows it again
    /// for every project.
    /// </summary>
    public class CFormAddBackupProject : Form
    {
        private CProjectAttribute m_projectAttribute;

        public CFormAddBackupProject()
        {
            InitializeComponent();
            m_projectAttribute = CProjectAttribute.GetObject();
            Text = m_projectAttribute.GetProjectTitle() + " ( Add Project )";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Because the name is trimmed, a name made only of spaces counts as empty and is
                // refused. The text box caps names at 100 characters.
                string strProjectName = textBoxProjectName.Text.Trim();
                if (strProjectName == "")
                {
                    MessageBox.Show("Please enter project name.", m_projectAttribute.GetMessageTitle(),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBoxProjectName.Focus();
                    return;
                }
                // WriteProjectInfo also makes it the recent project. An empty DeleteStatus marks a
                // live project, as the tree and the reports read it.
                new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail
                {
                    ProjectName = strProjectName,
                    ProjectGuid = Guid.NewGuid().ToString(),
                    DeleteStatus = ""
                });
                // The same instance is shown for the next project, so it opens empty.
                textBoxProjectName.Text = "";
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The messages of the whole inner chain are joined with no separator, so an outer
                // "A" and an inner "B" give "AB". The stack trace that is logged belongs to the
                // innermost exception, because ex is moved down the chain.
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
            this.labelProjectName = new System.Windows.Forms.Label();
            this.textBoxProjectName = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProjectName
            // 
            this.labelProjectName.AutoSize = true;
            this.labelProjectName.Location = new System.Drawing.Point(12, 22);
            this.labelProjectName.Name = "labelProjectName";
            this.labelProjectName.Text = "Project Name:";
            // 
            // textBoxProjectName
            // 
            this.textBoxProjectName.Location = new System.Drawing.Point(100, 19);
            this.textBoxProjectName.MaxLength = 100;
            this.textBoxProjectName.Name = "textBoxProjectName";
            this.textBoxProjectName.Size = new System.Drawing.Size(250, 20);
            this.textBoxProjectName.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(194, 56);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(275, 56);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // CFormAddBackupProject
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(364, 92);
            this.Controls.Add(this.labelProjectName);
            this.Controls.Add(this.textBoxProjectName);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFormAddBackupProject";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelProjectName;
        private System.Windows.Forms.TextBox textBoxProjectName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
