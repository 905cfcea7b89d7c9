using System;
using System.IO;
using System.Windows.Forms;
using CCommonClass;
using ProjectAttributes;

namespace RensaTec
{
    /// <summary>
    /// Tools > Temp Path: the folder the wizards are given for their temporary files. The path
    /// is kept in the dialog; the main window reads it back on OK.
    /// </summary>
    public class CAddTempPath : Form
    {
        private CProjectAttribute m_projectAttribute;

        public CAddTempPath()
        {
            InitializeComponent();
            m_projectAttribute = CProjectAttribute.GetObject();
            Text = m_projectAttribute.GetProjectTitle() + " ( Temp Path )";
        }

        public string GetTempPath()
        {
            return textBoxTempPath.Text;
        }

        public void SetTempPath(string strTempPath)
        {
            textBoxTempPath.Text = strTempPath;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.SelectedPath = textBoxTempPath.Text;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    textBoxTempPath.Text = folderBrowserDialog.SelectedPath;
                }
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

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Directory.Exists(textBoxTempPath.Text))
                {
                    MessageBox.Show("Please select an existing folder.", m_projectAttribute.GetMessageTitle(),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                DialogResult = DialogResult.OK;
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

        private void InitializeComponent()
        {
            this.labelTempPath = new System.Windows.Forms.Label();
            this.textBoxTempPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTempPath
            // 
            this.labelTempPath.AutoSize = true;
            this.labelTempPath.Location = new System.Drawing.Point(12, 22);
            this.labelTempPath.Name = "labelTempPath";
            this.labelTempPath.Text = "Temp Path:";
            // 
            // textBoxTempPath
            // 
            this.textBoxTempPath.Location = new System.Drawing.Point(90, 19);
            this.textBoxTempPath.Name = "textBoxTempPath";
            this.textBoxTempPath.Size = new System.Drawing.Size(300, 20);
            this.textBoxTempPath.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(396, 17);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(315, 56);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(396, 56);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // CAddTempPath
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(484, 92);
            this.Controls.Add(this.labelTempPath);
            this.Controls.Add(this.textBoxTempPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CAddTempPath";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelTempPath;
        private System.Windows.Forms.TextBox textBoxTempPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
