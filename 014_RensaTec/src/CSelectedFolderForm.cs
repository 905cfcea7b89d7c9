/*
 * Fills a read-only two-column grid with one row per CTempfolderInfo, giving the source name and
 * the folder, so a source with several folders repeats on each of its rows. The first column
 * header reads Mailbox unless the cloud service names the PST/OST route, compared without regard
 * to case. Errors are logged and leave the grid as it was filled up to that point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CCommonClass;
using ProjectAttributes;

namespace RensaTec
{
    /// <summary>
    /// Lists the folders selected for one source of a job (job details, Selected Folders): the
    /// source, a PST/OST file or a mailbox, and each of its folders.
    /// </summary>
    public class CSelectedFolderForm : Form
    {
        public CSelectedFolderForm(List<CTempfolderInfo> lstTempfolderInfo, string strCloudService)
        {
            InitializeComponent();
            try
            {
                Text = CProjectAttribute.GetObject().GetProjectTitle() + " ( Selected Folders )";
                // The title is set first, so a null service name, which throws here, keeps the
                // title but adds no rows.
                if (strCloudService.ToLower() == CConstant.Service.PSTOST_To_OFFICE365.ToLower())
                {
                    dataGridViewFolders.Columns[0].HeaderText = "PST/OST File";
                }
                foreach (CTempfolderInfo tempfolderInfo in lstTempfolderInfo)
                {
                    dataGridViewFolders.Rows.Add(tempfolderInfo.sourceName, tempfolderInfo.sourcefolder);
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

        private void InitializeComponent()
        {
            this.dataGridViewFolders = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dataGridViewFolders
            // 
            this.dataGridViewFolders.AllowUserToAddRows = false;
            this.dataGridViewFolders.AllowUserToDeleteRows = false;
            this.dataGridViewFolders.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewFolders.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewFolders.Columns.Add("ColumnSource", "Mailbox");
            this.dataGridViewFolders.Columns.Add("ColumnFolder", "Folder");
            this.dataGridViewFolders.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewFolders.Name = "dataGridViewFolders";
            this.dataGridViewFolders.ReadOnly = true;
            this.dataGridViewFolders.RowHeadersVisible = false;
            this.dataGridViewFolders.Size = new System.Drawing.Size(460, 300);
            this.dataGridViewFolders.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(397, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            // 
            // CSelectedFolderForm
            // 
            this.CancelButton = this.btnClose;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(484, 354);
            this.Controls.Add(this.dataGridViewFolders);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSelectedFolderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridViewFolders;
        private System.Windows.Forms.Button btnClose;
    }
}
