namespace RensaTec
{
    partial class CFormBackupSummary
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFormBackupSummary));
            this.btnExit = new System.Windows.Forms.Button();
            this.btnSaveReport = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridViewMigrationSummary = new System.Windows.Forms.DataGridView();
            this.SourceSelectedPst = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalFolders = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SummaryRemark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewMigrationSummaryDetails = new System.Windows.Forms.DataGridView();
            this.SourcePst = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SourceSelectedFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalItems = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProcessedItems = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FilteredItems = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.strStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Remark1 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.imageListCompanyIcon = new System.Windows.Forms.ImageList(this.components);
            this.imageListForBackupStatus = new System.Windows.Forms.ImageList(this.components);
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMigrationSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMigrationSummaryDetails)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Location = new System.Drawing.Point(714, 6);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Close";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSaveReport
            // 
            this.btnSaveReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveReport.Location = new System.Drawing.Point(592, 6);
            this.btnSaveReport.Name = "btnSaveReport";
            this.btnSaveReport.Size = new System.Drawing.Size(116, 23);
            this.btnSaveReport.TabIndex = 1;
            this.btnSaveReport.Text = "Save Report to CSV";
            this.btnSaveReport.UseVisualStyleBackColor = true;
            this.btnSaveReport.Click += new System.EventHandler(this.btnSaveReport_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.btnExit);
            this.panel3.Controls.Add(this.btnSaveReport);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(5, 385);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(790, 34);
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(5, 5);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(790, 380);
            this.panel4.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewMigrationSummary);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewMigrationSummaryDetails);
            this.splitContainer1.Size = new System.Drawing.Size(790, 380);
            this.splitContainer1.SplitterDistance = 190;
            this.splitContainer1.TabIndex = 1;
            // 
            // dataGridViewMigrationSummary
            // 
            this.dataGridViewMigrationSummary.AllowUserToAddRows = false;
            this.dataGridViewMigrationSummary.AllowUserToDeleteRows = false;
            this.dataGridViewMigrationSummary.AllowUserToResizeRows = false;
            this.dataGridViewMigrationSummary.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewMigrationSummary.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 2);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Menu;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMigrationSummary.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewMigrationSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMigrationSummary.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourceSelectedPst,
            this.DestinationUser,
            this.TotalFolders,
            this.StartDate,
            this.EndDate,
            this.Status,
            this.SummaryRemark});
            this.dataGridViewMigrationSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMigrationSummary.EnableHeadersVisualStyles = false;
            this.dataGridViewMigrationSummary.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMigrationSummary.MultiSelect = false;
            this.dataGridViewMigrationSummary.Name = "dataGridViewMigrationSummary";
            this.dataGridViewMigrationSummary.ReadOnly = true;
            this.dataGridViewMigrationSummary.RowHeadersVisible = false;
            this.dataGridViewMigrationSummary.RowHeadersWidth = 62;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(220)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewMigrationSummary.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewMigrationSummary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMigrationSummary.Size = new System.Drawing.Size(790, 190);
            this.dataGridViewMigrationSummary.TabIndex = 1;
            this.dataGridViewMigrationSummary.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMigrationSummary_CellClick);
            // 
            // SourceSelectedPst
            // 
            this.SourceSelectedPst.FillWeight = 80F;
            this.SourceSelectedPst.HeaderText = "Source Selected PST/OST";
            this.SourceSelectedPst.MinimumWidth = 8;
            this.SourceSelectedPst.Name = "SourceSelectedPst";
            this.SourceSelectedPst.ReadOnly = true;
            this.SourceSelectedPst.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DestinationUser
            // 
            this.DestinationUser.FillWeight = 80F;
            this.DestinationUser.HeaderText = "Destination User";
            this.DestinationUser.MinimumWidth = 8;
            this.DestinationUser.Name = "DestinationUser";
            this.DestinationUser.ReadOnly = true;
            this.DestinationUser.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TotalFolders
            // 
            this.TotalFolders.FillWeight = 60F;
            this.TotalFolders.HeaderText = "Total Selected Folder";
            this.TotalFolders.MinimumWidth = 8;
            this.TotalFolders.Name = "TotalFolders";
            this.TotalFolders.ReadOnly = true;
            this.TotalFolders.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StartDate
            // 
            this.StartDate.FillWeight = 40F;
            this.StartDate.HeaderText = "Start Date";
            this.StartDate.MinimumWidth = 8;
            this.StartDate.Name = "StartDate";
            this.StartDate.ReadOnly = true;
            this.StartDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // EndDate
            // 
            this.EndDate.FillWeight = 40F;
            this.EndDate.HeaderText = "End Date";
            this.EndDate.MinimumWidth = 8;
            this.EndDate.Name = "EndDate";
            this.EndDate.ReadOnly = true;
            this.EndDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Status
            // 
            this.Status.FillWeight = 35F;
            this.Status.HeaderText = "Status";
            this.Status.MinimumWidth = 8;
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SummaryRemark
            // 
            this.SummaryRemark.FillWeight = 45F;
            this.SummaryRemark.HeaderText = "Remark";
            this.SummaryRemark.MinimumWidth = 8;
            this.SummaryRemark.Name = "SummaryRemark";
            this.SummaryRemark.ReadOnly = true;
            this.SummaryRemark.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SummaryRemark.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewMigrationSummaryDetails
            // 
            this.dataGridViewMigrationSummaryDetails.AllowUserToAddRows = false;
            this.dataGridViewMigrationSummaryDetails.AllowUserToDeleteRows = false;
            this.dataGridViewMigrationSummaryDetails.AllowUserToResizeRows = false;
            this.dataGridViewMigrationSummaryDetails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewMigrationSummaryDetails.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewMigrationSummaryDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMigrationSummaryDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourcePst,
            this.SourceSelectedFolder,
            this.DestinationFolder,
            this.TotalItems,
            this.ProcessedItems,
            this.FilteredItems,
            this.strStatus,
            this.Remark1});
            this.dataGridViewMigrationSummaryDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMigrationSummaryDetails.EnableHeadersVisualStyles = false;
            this.dataGridViewMigrationSummaryDetails.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMigrationSummaryDetails.Name = "dataGridViewMigrationSummaryDetails";
            this.dataGridViewMigrationSummaryDetails.RowHeadersVisible = false;
            this.dataGridViewMigrationSummaryDetails.RowHeadersWidth = 62;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(220)))), ((int)(((byte)(244)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewMigrationSummaryDetails.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewMigrationSummaryDetails.Size = new System.Drawing.Size(790, 186);
            this.dataGridViewMigrationSummaryDetails.TabIndex = 0;
            this.dataGridViewMigrationSummaryDetails.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMigrationSummaryDetails_CellContentClick);
            // 
            // SourcePst
            // 
            this.SourcePst.FillWeight = 115F;
            this.SourcePst.HeaderText = "Source Selected PST/OST";
            this.SourcePst.MinimumWidth = 8;
            this.SourcePst.Name = "SourcePst";
            this.SourcePst.ReadOnly = true;
            // 
            // SourceSelectedFolder
            // 
            this.SourceSelectedFolder.FillWeight = 110F;
            this.SourceSelectedFolder.HeaderText = "Source Selected Folder";
            this.SourceSelectedFolder.MinimumWidth = 8;
            this.SourceSelectedFolder.Name = "SourceSelectedFolder";
            this.SourceSelectedFolder.ReadOnly = true;
            // 
            // DestinationFolder
            // 
            this.DestinationFolder.FillWeight = 110F;
            this.DestinationFolder.HeaderText = "Destination Folder";
            this.DestinationFolder.MinimumWidth = 8;
            this.DestinationFolder.Name = "DestinationFolder";
            this.DestinationFolder.ReadOnly = true;
            // 
            // TotalItems
            // 
            this.TotalItems.FillWeight = 90F;
            this.TotalItems.HeaderText = "Total Items";
            this.TotalItems.MinimumWidth = 8;
            this.TotalItems.Name = "TotalItems";
            this.TotalItems.ReadOnly = true;
            // 
            // ProcessedItems
            // 
            this.ProcessedItems.FillWeight = 95F;
            this.ProcessedItems.HeaderText = "Processed Items";
            this.ProcessedItems.MinimumWidth = 8;
            this.ProcessedItems.Name = "ProcessedItems";
            this.ProcessedItems.ReadOnly = true;
            // 
            // FilteredItems
            // 
            this.FilteredItems.FillWeight = 80F;
            this.FilteredItems.HeaderText = "Filtered Items";
            this.FilteredItems.MinimumWidth = 8;
            this.FilteredItems.Name = "FilteredItems";
            this.FilteredItems.ReadOnly = true;
            // 
            // strStatus
            // 
            this.strStatus.FillWeight = 80F;
            this.strStatus.HeaderText = "Status";
            this.strStatus.MinimumWidth = 8;
            this.strStatus.Name = "strStatus";
            this.strStatus.ReadOnly = true;
            // 
            // Remark1
            // 
            this.Remark1.HeaderText = "Remark";
            this.Remark1.MinimumWidth = 8;
            this.Remark1.Name = "Remark1";
            this.Remark1.ReadOnly = true;
            this.Remark1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Remark1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(800, 424);
            this.panel2.TabIndex = 8;
            // 
            // imageListCompanyIcon
            // 
            this.imageListCompanyIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCompanyIcon.ImageStream")));
            this.imageListCompanyIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCompanyIcon.Images.SetKeyName(0, "Kernel-favicon.ico");
            this.imageListCompanyIcon.Images.SetKeyName(1, "48x48.ico");
            // 
            // imageListForBackupStatus
            // 
            this.imageListForBackupStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListForBackupStatus.ImageStream")));
            this.imageListForBackupStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListForBackupStatus.Images.SetKeyName(0, "complete.png");
            this.imageListForBackupStatus.Images.SetKeyName(1, "failed.png");
            this.imageListForBackupStatus.Images.SetKeyName(2, "abort.png");
            this.imageListForBackupStatus.Images.SetKeyName(3, "processing.png");
            this.imageListForBackupStatus.Images.SetKeyName(4, "pause.png");
            this.imageListForBackupStatus.Images.SetKeyName(5, "license-limit-exceed.png");
            this.imageListForBackupStatus.Images.SetKeyName(6, "abnormal-terminate.png");
            // 
            // CFormBackupSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(800, 424);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "CFormBackupSummary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Obveza Pst/Ost To Office365";
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMigrationSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMigrationSummaryDetails)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnSaveReport;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList imageListCompanyIcon;
        private System.Windows.Forms.ImageList imageListForBackupStatus;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dataGridViewMigrationSummary;
        private System.Windows.Forms.DataGridView dataGridViewMigrationSummaryDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourcePst;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourceSelectedFolder;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationFolder;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotalItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProcessedItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilteredItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn strStatus;
        private System.Windows.Forms.DataGridViewLinkColumn Remark1;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourceSelectedPst;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotalFolders;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn SummaryRemark;
    }
}
