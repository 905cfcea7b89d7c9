namespace MsgToOffice365
{
    partial class CUserControlSourceSelection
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUserControlSourceSelection));
            this.folderPanel = new System.Windows.Forms.Panel();
            this.btnBrowseFolder = new System.Windows.Forms.Button();
            this.FolderPathTb = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SourceFolderTreeview = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.filesrb = new System.Windows.Forms.RadioButton();
            this.folderRb = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.filepanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSelecteditemcount = new System.Windows.Forms.TextBox();
            this.btnDelAllSrc = new System.Windows.Forms.Button();
            this.btnDelSrc = new System.Windows.Forms.Button();
            this.sourcefiledg = new System.Windows.Forms.DataGridView();
            this.fileImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.MsgEmlFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Msgfiles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnFilesBrowse = new System.Windows.Forms.Button();
            this.folderPanel.SuspendLayout();
            this.filepanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sourcefiledg)).BeginInit();
            this.SuspendLayout();
            // 
            // folderPanel
            // 
            this.folderPanel.Controls.Add(this.btnBrowseFolder);
            this.folderPanel.Controls.Add(this.FolderPathTb);
            this.folderPanel.Controls.Add(this.label2);
            this.folderPanel.Controls.Add(this.SourceFolderTreeview);
            this.folderPanel.Location = new System.Drawing.Point(3, 72);
            this.folderPanel.Name = "folderPanel";
            this.folderPanel.Size = new System.Drawing.Size(988, 413);
            this.folderPanel.TabIndex = 0;
            // 
            // btnBrowseFolder
            // 
            this.btnBrowseFolder.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnBrowseFolder.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnBrowseFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseFolder.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnBrowseFolder.Location = new System.Drawing.Point(900, 17);
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            this.btnBrowseFolder.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseFolder.TabIndex = 6;
            this.btnBrowseFolder.Text = "Browse";
            this.btnBrowseFolder.UseVisualStyleBackColor = false;
            this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
            // 
            // FolderPathTb
            // 
            this.FolderPathTb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FolderPathTb.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FolderPathTb.Location = new System.Drawing.Point(101, 17);
            this.FolderPathTb.Name = "FolderPathTb";
            this.FolderPathTb.ReadOnly = true;
            this.FolderPathTb.Size = new System.Drawing.Size(793, 21);
            this.FolderPathTb.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(11, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Source Path:";
            // 
            // SourceFolderTreeview
            // 
            this.SourceFolderTreeview.CheckBoxes = true;
            this.SourceFolderTreeview.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SourceFolderTreeview.ImageIndex = 0;
            this.SourceFolderTreeview.ImageList = this.imageList1;
            this.SourceFolderTreeview.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.SourceFolderTreeview.Location = new System.Drawing.Point(14, 47);
            this.SourceFolderTreeview.Name = "SourceFolderTreeview";
            this.SourceFolderTreeview.SelectedImageKey = "folder-16x16.png";
            this.SourceFolderTreeview.Size = new System.Drawing.Size(961, 363);
            this.SourceFolderTreeview.TabIndex = 3;
            this.SourceFolderTreeview.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.SourceFolderTreeview_AfterCheck);
            this.SourceFolderTreeview.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.SourceFolderTreeview_AfterCollapse);
            this.SourceFolderTreeview.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.SourceFolderTreeview_AfterExpand);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder-16x16.png");
            this.imageList1.Images.SetKeyName(1, "msg.png");
            this.imageList1.Images.SetKeyName(2, "eml.png");
            // 
            // filesrb
            // 
            this.filesrb.AutoSize = true;
            this.filesrb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filesrb.ForeColor = System.Drawing.Color.Black;
            this.filesrb.Location = new System.Drawing.Point(223, 46);
            this.filesrb.Name = "filesrb";
            this.filesrb.Size = new System.Drawing.Size(188, 19);
            this.filesrb.TabIndex = 5;
            this.filesrb.Text = "Choose MSG/EML From Files";
            this.filesrb.UseVisualStyleBackColor = true;
            this.filesrb.CheckedChanged += new System.EventHandler(this.filesrb_CheckedChanged);
            // 
            // folderRb
            // 
            this.folderRb.AutoSize = true;
            this.folderRb.Checked = true;
            this.folderRb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.folderRb.ForeColor = System.Drawing.Color.Black;
            this.folderRb.Location = new System.Drawing.Point(17, 46);
            this.folderRb.Name = "folderRb";
            this.folderRb.Size = new System.Drawing.Size(197, 19);
            this.folderRb.TabIndex = 5;
            this.folderRb.TabStop = true;
            this.folderRb.Text = "Choose MSG/EML From Folder";
            this.folderRb.UseVisualStyleBackColor = true;
            this.folderRb.CheckedChanged += new System.EventHandler(this.folderRb_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select Source Type";
            // 
            // filepanel
            // 
            this.filepanel.Controls.Add(this.label3);
            this.filepanel.Controls.Add(this.tbSelecteditemcount);
            this.filepanel.Controls.Add(this.btnDelAllSrc);
            this.filepanel.Controls.Add(this.btnDelSrc);
            this.filepanel.Controls.Add(this.sourcefiledg);
            this.filepanel.Controls.Add(this.btnFilesBrowse);
            this.filepanel.Location = new System.Drawing.Point(3, 72);
            this.filepanel.Name = "filepanel";
            this.filepanel.Size = new System.Drawing.Size(988, 413);
            this.filepanel.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Item Count:";
            // 
            // tbSelecteditemcount
            // 
            this.tbSelecteditemcount.Location = new System.Drawing.Point(78, 21);
            this.tbSelecteditemcount.Name = "tbSelecteditemcount";
            this.tbSelecteditemcount.ReadOnly = true;
            this.tbSelecteditemcount.Size = new System.Drawing.Size(70, 20);
            this.tbSelecteditemcount.TabIndex = 9;
            // 
            // btnDelAllSrc
            // 
            this.btnDelAllSrc.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDelAllSrc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelAllSrc.Image = ((System.Drawing.Image)(resources.GetObject("btnDelAllSrc.Image")));
            this.btnDelAllSrc.Location = new System.Drawing.Point(944, 18);
            this.btnDelAllSrc.Name = "btnDelAllSrc";
            this.btnDelAllSrc.Size = new System.Drawing.Size(28, 23);
            this.btnDelAllSrc.TabIndex = 9;
            this.btnDelAllSrc.UseVisualStyleBackColor = false;
            this.btnDelAllSrc.Click += new System.EventHandler(this.btnDelAllSrc_Click);
            // 
            // btnDelSrc
            // 
            this.btnDelSrc.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnDelSrc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelSrc.Image = ((System.Drawing.Image)(resources.GetObject("btnDelSrc.Image")));
            this.btnDelSrc.Location = new System.Drawing.Point(912, 18);
            this.btnDelSrc.Name = "btnDelSrc";
            this.btnDelSrc.Size = new System.Drawing.Size(28, 23);
            this.btnDelSrc.TabIndex = 8;
            this.btnDelSrc.UseVisualStyleBackColor = false;
            this.btnDelSrc.Click += new System.EventHandler(this.btnDelSrc_Click);
            // 
            // sourcefiledg
            // 
            this.sourcefiledg.AllowUserToAddRows = false;
            this.sourcefiledg.AllowUserToDeleteRows = false;
            this.sourcefiledg.AllowUserToOrderColumns = true;
            this.sourcefiledg.AllowUserToResizeRows = false;
            this.sourcefiledg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sourcefiledg.BackgroundColor = System.Drawing.Color.White;
            this.sourcefiledg.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.sourcefiledg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sourcefiledg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fileImage,
            this.MsgEmlFileName,
            this.Msgfiles});
            this.sourcefiledg.GridColor = System.Drawing.Color.Black;
            this.sourcefiledg.Location = new System.Drawing.Point(14, 47);
            this.sourcefiledg.Name = "sourcefiledg";
            this.sourcefiledg.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.sourcefiledg.RowHeadersVisible = false;
            this.sourcefiledg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sourcefiledg.Size = new System.Drawing.Size(961, 363);
            this.sourcefiledg.TabIndex = 6;
            // 
            // fileImage
            // 
            this.fileImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.fileImage.FillWeight = 30F;
            this.fileImage.Frozen = true;
            this.fileImage.HeaderText = "";
            this.fileImage.Name = "fileImage";
            this.fileImage.ReadOnly = true;
            this.fileImage.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.fileImage.Width = 30;
            // 
            // MsgEmlFileName
            // 
            this.MsgEmlFileName.FillWeight = 40F;
            this.MsgEmlFileName.HeaderText = "MSG/EML File Name";
            this.MsgEmlFileName.Name = "MsgEmlFileName";
            this.MsgEmlFileName.ReadOnly = true;
            this.MsgEmlFileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Msgfiles
            // 
            this.Msgfiles.FillWeight = 90F;
            this.Msgfiles.HeaderText = "MSG/EML File Path";
            this.Msgfiles.Name = "Msgfiles";
            this.Msgfiles.ReadOnly = true;
            this.Msgfiles.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnFilesBrowse
            // 
            this.btnFilesBrowse.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnFilesBrowse.FlatAppearance.BorderColor = System.Drawing.SystemColors.Desktop;
            this.btnFilesBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilesBrowse.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnFilesBrowse.Location = new System.Drawing.Point(833, 18);
            this.btnFilesBrowse.Name = "btnFilesBrowse";
            this.btnFilesBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnFilesBrowse.TabIndex = 7;
            this.btnFilesBrowse.Text = "Browse";
            this.btnFilesBrowse.UseVisualStyleBackColor = false;
            this.btnFilesBrowse.Click += new System.EventHandler(this.btnFilesBrowse_Click);
            // 
            // CUserControlSourceSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.label1);
            this.Controls.Add(this.folderRb);
            this.Controls.Add(this.filesrb);
            this.Controls.Add(this.folderPanel);
            this.Controls.Add(this.filepanel);
            this.Name = "CUserControlSourceSelection";
            this.Size = new System.Drawing.Size(994, 488);
            this.folderPanel.ResumeLayout(false);
            this.folderPanel.PerformLayout();
            this.filepanel.ResumeLayout(false);
            this.filepanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sourcefiledg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel folderPanel;
        private System.Windows.Forms.RadioButton filesrb;
        private System.Windows.Forms.RadioButton folderRb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView SourceFolderTreeview;
        private System.Windows.Forms.Button btnBrowseFolder;
        private System.Windows.Forms.TextBox FolderPathTb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel filepanel;
        private System.Windows.Forms.Button btnFilesBrowse;
        private System.Windows.Forms.DataGridView sourcefiledg;
        private System.Windows.Forms.Button btnDelSrc;
        private System.Windows.Forms.Button btnDelAllSrc;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbSelecteditemcount;
        private System.Windows.Forms.DataGridViewImageColumn fileImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn MsgEmlFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Msgfiles;
    }
}
