namespace MsgToOffice365
{
    partial class CUserControlReviewAndFilter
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
            this.showmappingdg = new System.Windows.Forms.DataGridView();
            this.SourceFolderfiles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dpDownloadingTime = new System.Windows.Forms.ComboBox();
            this.tbfullhirSepratefoldertext = new System.Windows.Forms.TextBox();
            this.cbSelectSeparatefolder = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerstart = new System.Windows.Forms.DateTimePicker();
            this.CbDateTime = new System.Windows.Forms.CheckBox();
            this.cbSkipIncremental = new System.Windows.Forms.CheckBox();
            this.cbmigrateWthoutHirerachy = new System.Windows.Forms.CheckBox();
            this.tbWithoutfullhireachtext = new System.Windows.Forms.TextBox();
            this.cbAllMailSeprate = new System.Windows.Forms.CheckBox();
            this.tbAllMailSeparate = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.showmappingdg)).BeginInit();
            this.SuspendLayout();
            // 
            // showmappingdg
            // 
            this.showmappingdg.AllowUserToAddRows = false;
            this.showmappingdg.AllowUserToDeleteRows = false;
            this.showmappingdg.AllowUserToResizeRows = false;
            this.showmappingdg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showmappingdg.BackgroundColor = System.Drawing.Color.White;
            this.showmappingdg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showmappingdg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourceFolderfiles,
            this.DestinationUser});
            this.showmappingdg.GridColor = System.Drawing.Color.Black;
            this.showmappingdg.Location = new System.Drawing.Point(19, 45);
            this.showmappingdg.Name = "showmappingdg";
            this.showmappingdg.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.showmappingdg.RowHeadersVisible = false;
            this.showmappingdg.Size = new System.Drawing.Size(961, 194);
            this.showmappingdg.TabIndex = 0;
            // 
            // SourceFolderfiles
            // 
            this.SourceFolderfiles.HeaderText = "Source Folder / Files";
            this.SourceFolderfiles.Name = "SourceFolderfiles";
            this.SourceFolderfiles.ReadOnly = true;
            // 
            // DestinationUser
            // 
            this.DestinationUser.HeaderText = "Destination User";
            this.DestinationUser.Name = "DestinationUser";
            this.DestinationUser.ReadOnly = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(225, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Review Source Destination Mapping";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(14, 256);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Filters";
            // 
            // dpDownloadingTime
            // 
            this.dpDownloadingTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dpDownloadingTime.FormattingEnabled = true;
            this.dpDownloadingTime.ItemHeight = 13;
            this.dpDownloadingTime.Items.AddRange(new object[] {
            "2 Minutes",
            "4 Minutes",
            "6 Minutes",
            "8 Minutes",
            "10 Minutes",
            "12 Minutes",
            "14 Minutes",
            "16 Minutes",
            "18 Minutes",
            "20 Minutes"});
            this.dpDownloadingTime.Location = new System.Drawing.Point(309, 445);
            this.dpDownloadingTime.Name = "dpDownloadingTime";
            this.dpDownloadingTime.Size = new System.Drawing.Size(96, 21);
            this.dpDownloadingTime.TabIndex = 27;
            // 
            // tbfullhirSepratefoldertext
            // 
            this.tbfullhirSepratefoldertext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbfullhirSepratefoldertext.Location = new System.Drawing.Point(271, 340);
            this.tbfullhirSepratefoldertext.Name = "tbfullhirSepratefoldertext";
            this.tbfullhirSepratefoldertext.Size = new System.Drawing.Size(382, 21);
            this.tbfullhirSepratefoldertext.TabIndex = 8;
            // 
            // cbSelectSeparatefolder
            // 
            this.cbSelectSeparatefolder.AutoSize = true;
            this.cbSelectSeparatefolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSelectSeparatefolder.Location = new System.Drawing.Point(31, 344);
            this.cbSelectSeparatefolder.Name = "cbSelectSeparatefolder";
            this.cbSelectSeparatefolder.Size = new System.Drawing.Size(229, 17);
            this.cbSelectSeparatefolder.TabIndex = 7;
            this.cbSelectSeparatefolder.Text = "Migrate with full hirerachy in separate folder\r\n";
            this.cbSelectSeparatefolder.UseVisualStyleBackColor = true;
            this.cbSelectSeparatefolder.CheckedChanged += new System.EventHandler(this.cbSelectSeparatefolder_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(28, 448);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(275, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Set Operation Timeout For Larger Mails While Uploading.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(256, 313);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 32;
            this.label3.Text = "To";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(56, 313);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "From";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "dd MMMM yyyy";
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(293, 309);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(136, 20);
            this.dateTimePickerEnd.TabIndex = 6;
            // 
            // dateTimePickerstart
            // 
            this.dateTimePickerstart.CustomFormat = "dd MMMM yyyy";
            this.dateTimePickerstart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerstart.Location = new System.Drawing.Point(103, 309);
            this.dateTimePickerstart.Name = "dateTimePickerstart";
            this.dateTimePickerstart.Size = new System.Drawing.Size(136, 20);
            this.dateTimePickerstart.TabIndex = 5;
            // 
            // CbDateTime
            // 
            this.CbDateTime.AutoSize = true;
            this.CbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CbDateTime.Location = new System.Drawing.Point(31, 285);
            this.CbDateTime.Name = "CbDateTime";
            this.CbDateTime.Size = new System.Drawing.Size(74, 17);
            this.CbDateTime.TabIndex = 4;
            this.CbDateTime.Text = "Date Filter";
            this.CbDateTime.UseVisualStyleBackColor = true;
            this.CbDateTime.CheckedChanged += new System.EventHandler(this.CbDateTime_CheckedChanged);
            // 
            // cbSkipIncremental
            // 
            this.cbSkipIncremental.AutoSize = true;
            this.cbSkipIncremental.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSkipIncremental.ForeColor = System.Drawing.Color.OrangeRed;
            this.cbSkipIncremental.Location = new System.Drawing.Point(31, 419);
            this.cbSkipIncremental.Name = "cbSkipIncremental";
            this.cbSkipIncremental.Size = new System.Drawing.Size(231, 17);
            this.cbSkipIncremental.TabIndex = 13;
            this.cbSkipIncremental.Text = "Skip previously migrated items (Incremental)";
            this.cbSkipIncremental.UseVisualStyleBackColor = true;
            // 
            // cbmigrateWthoutHirerachy
            // 
            this.cbmigrateWthoutHirerachy.AutoSize = true;
            this.cbmigrateWthoutHirerachy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbmigrateWthoutHirerachy.Location = new System.Drawing.Point(31, 369);
            this.cbmigrateWthoutHirerachy.Name = "cbmigrateWthoutHirerachy";
            this.cbmigrateWthoutHirerachy.Size = new System.Drawing.Size(228, 17);
            this.cbmigrateWthoutHirerachy.TabIndex = 9;
            this.cbmigrateWthoutHirerachy.Text = "Migrate without hirerachy in separate folder";
            this.cbmigrateWthoutHirerachy.UseVisualStyleBackColor = true;
            this.cbmigrateWthoutHirerachy.CheckedChanged += new System.EventHandler(this.cbmigrateWthoutHirerachy_CheckedChanged);
            // 
            // tbWithoutfullhireachtext
            // 
            this.tbWithoutfullhireachtext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbWithoutfullhireachtext.Location = new System.Drawing.Point(271, 367);
            this.tbWithoutfullhireachtext.Name = "tbWithoutfullhireachtext";
            this.tbWithoutfullhireachtext.Size = new System.Drawing.Size(382, 21);
            this.tbWithoutfullhireachtext.TabIndex = 10;
            // 
            // cbAllMailSeprate
            // 
            this.cbAllMailSeprate.AutoSize = true;
            this.cbAllMailSeprate.Location = new System.Drawing.Point(31, 394);
            this.cbAllMailSeprate.Name = "cbAllMailSeprate";
            this.cbAllMailSeprate.Size = new System.Drawing.Size(223, 17);
            this.cbAllMailSeprate.TabIndex = 11;
            this.cbAllMailSeprate.Text = "Migrate All folder mails into separate folder";
            this.cbAllMailSeprate.UseVisualStyleBackColor = true;
            this.cbAllMailSeprate.CheckedChanged += new System.EventHandler(this.cbAllMailSeprate_CheckedChanged);
            // 
            // tbAllMailSeparate
            // 
            this.tbAllMailSeparate.Location = new System.Drawing.Point(271, 394);
            this.tbAllMailSeparate.Name = "tbAllMailSeparate";
            this.tbAllMailSeparate.Size = new System.Drawing.Size(382, 20);
            this.tbAllMailSeparate.TabIndex = 12;
            // 
            // CUserControlReviewAndFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.tbAllMailSeparate);
            this.Controls.Add(this.cbAllMailSeprate);
            this.Controls.Add(this.cbSkipIncremental);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dateTimePickerEnd);
            this.Controls.Add(this.dateTimePickerstart);
            this.Controls.Add(this.CbDateTime);
            this.Controls.Add(this.dpDownloadingTime);
            this.Controls.Add(this.tbWithoutfullhireachtext);
            this.Controls.Add(this.tbfullhirSepratefoldertext);
            this.Controls.Add(this.cbmigrateWthoutHirerachy);
            this.Controls.Add(this.cbSelectSeparatefolder);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.showmappingdg);
            this.Name = "CUserControlReviewAndFilter";
            this.Size = new System.Drawing.Size(993, 488);
            this.Load += new System.EventHandler(this.CUserControlReviewAndFilter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.showmappingdg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView showmappingdg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox dpDownloadingTime;
        private System.Windows.Forms.TextBox tbfullhirSepratefoldertext;
        private System.Windows.Forms.CheckBox cbSelectSeparatefolder;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerstart;
        private System.Windows.Forms.CheckBox CbDateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourceFolderfiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationUser;
        private System.Windows.Forms.CheckBox cbSkipIncremental;
        private System.Windows.Forms.CheckBox cbmigrateWthoutHirerachy;
        private System.Windows.Forms.TextBox tbWithoutfullhireachtext;
        private System.Windows.Forms.CheckBox cbAllMailSeprate;
        private System.Windows.Forms.TextBox tbAllMailSeparate;
    }
}
