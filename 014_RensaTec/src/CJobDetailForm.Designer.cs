namespace RensaTec
{
    partial class CJobDetailForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CJobDetailForm));
            this.datagridviewMapping = new System.Windows.Forms.DataGridView();
            this.SourcePst = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectedFolders = new System.Windows.Forms.DataGridViewButtonColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSkipIncremental = new System.Windows.Forms.CheckBox();
            this.tbSepratefoldertext = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerstart = new System.Windows.Forms.DateTimePicker();
            this.cbSelectSeparatefolder = new System.Windows.Forms.CheckBox();
            this.cbExcludeEmptyfolders = new System.Windows.Forms.CheckBox();
            this.cbExcludeDeletedFolders = new System.Windows.Forms.CheckBox();
            this.cbTask = new System.Windows.Forms.CheckBox();
            this.cbcontact = new System.Windows.Forms.CheckBox();
            this.cbcalendar = new System.Windows.Forms.CheckBox();
            this.cbemail = new System.Windows.Forms.CheckBox();
            this.cbItemFilter = new System.Windows.Forms.CheckBox();
            this.CbDateTime = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dpDownloadingTime = new System.Windows.Forms.ComboBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.tbWithouthire = new System.Windows.Forms.TextBox();
            this.cbWithouthir = new System.Windows.Forms.CheckBox();
            this.tballmailsepfolder = new System.Windows.Forms.TextBox();
            this.cballmailseparatefolder = new System.Windows.Forms.CheckBox();
            this.folderpanelmsgeml = new System.Windows.Forms.Panel();
            this.itemtypepanel = new System.Windows.Forms.Panel();
            this.increpanel = new System.Windows.Forms.Panel();
            this.imageListCompanyIcon = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.datagridviewMapping)).BeginInit();
            this.folderpanelmsgeml.SuspendLayout();
            this.itemtypepanel.SuspendLayout();
            this.increpanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // datagridviewMapping
            // 
            this.datagridviewMapping.AllowUserToAddRows = false;
            this.datagridviewMapping.AllowUserToDeleteRows = false;
            this.datagridviewMapping.AllowUserToResizeRows = false;
            this.datagridviewMapping.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.datagridviewMapping.BackgroundColor = System.Drawing.Color.White;
            this.datagridviewMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagridviewMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourcePst,
            this.DestinationUser,
            this.DestinationType,
            this.SelectedFolders});
            this.datagridviewMapping.Location = new System.Drawing.Point(12, 38);
            this.datagridviewMapping.Name = "datagridviewMapping";
            this.datagridviewMapping.RowHeadersVisible = false;
            this.datagridviewMapping.Size = new System.Drawing.Size(758, 192);
            this.datagridviewMapping.TabIndex = 0;
            this.datagridviewMapping.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewMapping_CellClick);
            // 
            // SourcePst
            // 
            this.SourcePst.FillWeight = 150F;
            this.SourcePst.HeaderText = "Source PST/OST";
            this.SourcePst.Name = "SourcePst";
            this.SourcePst.ReadOnly = true;
            // 
            // DestinationUser
            // 
            this.DestinationUser.FillWeight = 140F;
            this.DestinationUser.HeaderText = "Destination User";
            this.DestinationUser.Name = "DestinationUser";
            this.DestinationUser.ReadOnly = true;
            // 
            // DestinationType
            // 
            this.DestinationType.FillWeight = 60F;
            this.DestinationType.HeaderText = "Destination Type";
            this.DestinationType.Name = "DestinationType";
            this.DestinationType.ReadOnly = true;
            // 
            // SelectedFolders
            // 
            this.SelectedFolders.FillWeight = 50F;
            this.SelectedFolders.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SelectedFolders.HeaderText = "Selected Folders";
            this.SelectedFolders.Name = "SelectedFolders";
            this.SelectedFolders.ReadOnly = true;
            this.SelectedFolders.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SelectedFolders.Text = "Selected folders";
            this.SelectedFolders.UseColumnTextForButtonValue = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = " Mapping:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(12, 237);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Filters:";
            // 
            // cbSkipIncremental
            // 
            this.cbSkipIncremental.AutoSize = true;
            this.cbSkipIncremental.Enabled = false;
            this.cbSkipIncremental.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSkipIncremental.ForeColor = System.Drawing.Color.Black;
            this.cbSkipIncremental.Location = new System.Drawing.Point(3, 3);
            this.cbSkipIncremental.Name = "cbSkipIncremental";
            this.cbSkipIncremental.Size = new System.Drawing.Size(231, 17);
            this.cbSkipIncremental.TabIndex = 40;
            this.cbSkipIncremental.Text = "Skip previously migrated items (Incremental)";
            this.cbSkipIncremental.UseVisualStyleBackColor = true;
            // 
            // tbSepratefoldertext
            // 
            this.tbSepratefoldertext.Enabled = false;
            this.tbSepratefoldertext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSepratefoldertext.Location = new System.Drawing.Point(359, 357);
            this.tbSepratefoldertext.Name = "tbSepratefoldertext";
            this.tbSepratefoldertext.Size = new System.Drawing.Size(300, 20);
            this.tbSepratefoldertext.TabIndex = 39;
            this.tbSepratefoldertext.TextChanged += new System.EventHandler(this.tbSepratefoldertext_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(206, 324);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 38;
            this.label3.Text = "To";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 324);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 37;
            this.label4.Text = "From";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "dd MMMM yyyy";
            this.dateTimePickerEnd.Enabled = false;
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(240, 317);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(136, 20);
            this.dateTimePickerEnd.TabIndex = 36;
            // 
            // dateTimePickerstart
            // 
            this.dateTimePickerstart.CustomFormat = "dd MMMM yyyy";
            this.dateTimePickerstart.Enabled = false;
            this.dateTimePickerstart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerstart.Location = new System.Drawing.Point(56, 317);
            this.dateTimePickerstart.Name = "dateTimePickerstart";
            this.dateTimePickerstart.Size = new System.Drawing.Size(136, 20);
            this.dateTimePickerstart.TabIndex = 35;
            // 
            // cbSelectSeparatefolder
            // 
            this.cbSelectSeparatefolder.AutoSize = true;
            this.cbSelectSeparatefolder.Enabled = false;
            this.cbSelectSeparatefolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSelectSeparatefolder.Location = new System.Drawing.Point(15, 360);
            this.cbSelectSeparatefolder.Name = "cbSelectSeparatefolder";
            this.cbSelectSeparatefolder.Size = new System.Drawing.Size(329, 17);
            this.cbSelectSeparatefolder.TabIndex = 33;
            this.cbSelectSeparatefolder.Text = "Select If You Want To Save All Your Data Into Separate Folders";
            this.cbSelectSeparatefolder.UseVisualStyleBackColor = true;
            this.cbSelectSeparatefolder.CheckedChanged += new System.EventHandler(this.cbSelectSeparatefolder_CheckedChanged);
            // 
            // cbExcludeEmptyfolders
            // 
            this.cbExcludeEmptyfolders.AutoSize = true;
            this.cbExcludeEmptyfolders.Enabled = false;
            this.cbExcludeEmptyfolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExcludeEmptyfolders.Location = new System.Drawing.Point(15, 261);
            this.cbExcludeEmptyfolders.Name = "cbExcludeEmptyfolders";
            this.cbExcludeEmptyfolders.Size = new System.Drawing.Size(133, 17);
            this.cbExcludeEmptyfolders.TabIndex = 34;
            this.cbExcludeEmptyfolders.Text = "Exclude Empty Folders";
            this.cbExcludeEmptyfolders.UseVisualStyleBackColor = true;
            // 
            // cbExcludeDeletedFolders
            // 
            this.cbExcludeDeletedFolders.AutoSize = true;
            this.cbExcludeDeletedFolders.Enabled = false;
            this.cbExcludeDeletedFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExcludeDeletedFolders.Location = new System.Drawing.Point(167, 261);
            this.cbExcludeDeletedFolders.Name = "cbExcludeDeletedFolders";
            this.cbExcludeDeletedFolders.Size = new System.Drawing.Size(141, 17);
            this.cbExcludeDeletedFolders.TabIndex = 32;
            this.cbExcludeDeletedFolders.Text = "Exclude Deleted Folders";
            this.cbExcludeDeletedFolders.UseVisualStyleBackColor = true;
            // 
            // cbTask
            // 
            this.cbTask.AutoSize = true;
            this.cbTask.Enabled = false;
            this.cbTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTask.Location = new System.Drawing.Point(129, 28);
            this.cbTask.Name = "cbTask";
            this.cbTask.Size = new System.Drawing.Size(55, 17);
            this.cbTask.TabIndex = 31;
            this.cbTask.Text = "Tasks";
            this.cbTask.UseVisualStyleBackColor = true;
            // 
            // cbcontact
            // 
            this.cbcontact.AutoSize = true;
            this.cbcontact.Enabled = false;
            this.cbcontact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbcontact.Location = new System.Drawing.Point(344, 28);
            this.cbcontact.Name = "cbcontact";
            this.cbcontact.Size = new System.Drawing.Size(68, 17);
            this.cbcontact.TabIndex = 30;
            this.cbcontact.Text = "Contacts";
            this.cbcontact.UseVisualStyleBackColor = true;
            // 
            // cbcalendar
            // 
            this.cbcalendar.AutoSize = true;
            this.cbcalendar.Enabled = false;
            this.cbcalendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbcalendar.Location = new System.Drawing.Point(230, 28);
            this.cbcalendar.Name = "cbcalendar";
            this.cbcalendar.Size = new System.Drawing.Size(68, 17);
            this.cbcalendar.TabIndex = 29;
            this.cbcalendar.Text = "Calendar";
            this.cbcalendar.UseVisualStyleBackColor = true;
            // 
            // cbemail
            // 
            this.cbemail.AutoSize = true;
            this.cbemail.Enabled = false;
            this.cbemail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbemail.Location = new System.Drawing.Point(32, 28);
            this.cbemail.Name = "cbemail";
            this.cbemail.Size = new System.Drawing.Size(51, 17);
            this.cbemail.TabIndex = 28;
            this.cbemail.Text = "Email";
            this.cbemail.UseVisualStyleBackColor = true;
            // 
            // cbItemFilter
            // 
            this.cbItemFilter.AutoSize = true;
            this.cbItemFilter.Enabled = false;
            this.cbItemFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbItemFilter.Location = new System.Drawing.Point(0, 5);
            this.cbItemFilter.Name = "cbItemFilter";
            this.cbItemFilter.Size = new System.Drawing.Size(98, 17);
            this.cbItemFilter.TabIndex = 27;
            this.cbItemFilter.Text = "Item Type Filter";
            this.cbItemFilter.UseVisualStyleBackColor = true;
            // 
            // CbDateTime
            // 
            this.CbDateTime.AutoSize = true;
            this.CbDateTime.Enabled = false;
            this.CbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CbDateTime.Location = new System.Drawing.Point(15, 290);
            this.CbDateTime.Name = "CbDateTime";
            this.CbDateTime.Size = new System.Drawing.Size(74, 17);
            this.CbDateTime.TabIndex = 26;
            this.CbDateTime.Text = "Date Filter";
            this.CbDateTime.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Enabled = false;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(342, 13);
            this.label5.TabIndex = 25;
            this.label5.Text = "Set Operation Timeout For Larger Mails While Uploading/Downloading.";
            // 
            // dpDownloadingTime
            // 
            this.dpDownloadingTime.Enabled = false;
            this.dpDownloadingTime.FormattingEnabled = true;
            this.dpDownloadingTime.Location = new System.Drawing.Point(351, 26);
            this.dpDownloadingTime.Name = "dpDownloadingTime";
            this.dpDownloadingTime.Size = new System.Drawing.Size(95, 21);
            this.dpDownloadingTime.TabIndex = 41;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(702, 594);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(68, 21);
            this.btnClose.TabIndex = 42;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tbWithouthire
            // 
            this.tbWithouthire.Enabled = false;
            this.tbWithouthire.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbWithouthire.Location = new System.Drawing.Point(379, 26);
            this.tbWithouthire.Name = "tbWithouthire";
            this.tbWithouthire.Size = new System.Drawing.Size(300, 20);
            this.tbWithouthire.TabIndex = 44;
            // 
            // cbWithouthir
            // 
            this.cbWithouthir.AutoSize = true;
            this.cbWithouthir.Enabled = false;
            this.cbWithouthir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbWithouthir.Location = new System.Drawing.Point(366, 3);
            this.cbWithouthir.Name = "cbWithouthir";
            this.cbWithouthir.Size = new System.Drawing.Size(228, 17);
            this.cbWithouthir.TabIndex = 43;
            this.cbWithouthir.Text = "Migrate without hirerachy in separate folder";
            this.cbWithouthir.UseVisualStyleBackColor = true;
            // 
            // tballmailsepfolder
            // 
            this.tballmailsepfolder.Enabled = false;
            this.tballmailsepfolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tballmailsepfolder.Location = new System.Drawing.Point(29, 26);
            this.tballmailsepfolder.Name = "tballmailsepfolder";
            this.tballmailsepfolder.Size = new System.Drawing.Size(300, 20);
            this.tballmailsepfolder.TabIndex = 46;
            // 
            // cballmailseparatefolder
            // 
            this.cballmailseparatefolder.AutoSize = true;
            this.cballmailseparatefolder.Enabled = false;
            this.cballmailseparatefolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cballmailseparatefolder.Location = new System.Drawing.Point(6, 3);
            this.cballmailseparatefolder.Name = "cballmailseparatefolder";
            this.cballmailseparatefolder.Size = new System.Drawing.Size(218, 17);
            this.cballmailseparatefolder.TabIndex = 45;
            this.cballmailseparatefolder.Text = "Migrate all folders mails in separate folder\r\n";
            this.cballmailseparatefolder.UseVisualStyleBackColor = true;
            // 
            // folderpanelmsgeml
            // 
            this.folderpanelmsgeml.BackColor = System.Drawing.Color.Transparent;
            this.folderpanelmsgeml.Controls.Add(this.cbWithouthir);
            this.folderpanelmsgeml.Controls.Add(this.tbWithouthire);
            this.folderpanelmsgeml.Controls.Add(this.cballmailseparatefolder);
            this.folderpanelmsgeml.Controls.Add(this.tballmailsepfolder);
            this.folderpanelmsgeml.Location = new System.Drawing.Point(15, 395);
            this.folderpanelmsgeml.Name = "folderpanelmsgeml";
            this.folderpanelmsgeml.Size = new System.Drawing.Size(755, 56);
            this.folderpanelmsgeml.TabIndex = 47;
            this.folderpanelmsgeml.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // itemtypepanel
            // 
            this.itemtypepanel.BackColor = System.Drawing.Color.Transparent;
            this.itemtypepanel.Controls.Add(this.cbItemFilter);
            this.itemtypepanel.Controls.Add(this.cbemail);
            this.itemtypepanel.Controls.Add(this.cbcalendar);
            this.itemtypepanel.Controls.Add(this.cbcontact);
            this.itemtypepanel.Controls.Add(this.cbTask);
            this.itemtypepanel.Location = new System.Drawing.Point(15, 464);
            this.itemtypepanel.Name = "itemtypepanel";
            this.itemtypepanel.Size = new System.Drawing.Size(755, 56);
            this.itemtypepanel.TabIndex = 48;
            // 
            // increpanel
            // 
            this.increpanel.BackColor = System.Drawing.Color.Transparent;
            this.increpanel.Controls.Add(this.cbSkipIncremental);
            this.increpanel.Controls.Add(this.label5);
            this.increpanel.Controls.Add(this.dpDownloadingTime);
            this.increpanel.Location = new System.Drawing.Point(15, 532);
            this.increpanel.Name = "increpanel";
            this.increpanel.Size = new System.Drawing.Size(755, 56);
            this.increpanel.TabIndex = 49;
            // 
            // imageListCompanyIcon
            // 
            this.imageListCompanyIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCompanyIcon.ImageStream")));
            this.imageListCompanyIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCompanyIcon.Images.SetKeyName(0, "Kernel-favicon.ico");
            this.imageListCompanyIcon.Images.SetKeyName(1, "48x48.ico");
            // 
            // CJobDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(782, 619);
            this.Controls.Add(this.cbSelectSeparatefolder);
            this.Controls.Add(this.tbSepratefoldertext);
            this.Controls.Add(this.increpanel);
            this.Controls.Add(this.itemtypepanel);
            this.Controls.Add(this.folderpanelmsgeml);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dateTimePickerEnd);
            this.Controls.Add(this.dateTimePickerstart);
            this.Controls.Add(this.cbExcludeEmptyfolders);
            this.Controls.Add(this.cbExcludeDeletedFolders);
            this.Controls.Add(this.CbDateTime);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.datagridviewMapping);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CJobDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Job Detail";
            this.Load += new System.EventHandler(this.CJobDetailForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datagridviewMapping)).EndInit();
            this.folderpanelmsgeml.ResumeLayout(false);
            this.folderpanelmsgeml.PerformLayout();
            this.itemtypepanel.ResumeLayout(false);
            this.itemtypepanel.PerformLayout();
            this.increpanel.ResumeLayout(false);
            this.increpanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView datagridviewMapping;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbSkipIncremental;
        private System.Windows.Forms.TextBox tbSepratefoldertext;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerstart;
        private System.Windows.Forms.CheckBox cbSelectSeparatefolder;
        private System.Windows.Forms.CheckBox cbExcludeEmptyfolders;
        private System.Windows.Forms.CheckBox cbExcludeDeletedFolders;
        private System.Windows.Forms.CheckBox cbTask;
        private System.Windows.Forms.CheckBox cbcontact;
        private System.Windows.Forms.CheckBox cbcalendar;
        private System.Windows.Forms.CheckBox cbemail;
        private System.Windows.Forms.CheckBox cbItemFilter;
        private System.Windows.Forms.CheckBox CbDateTime;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox dpDownloadingTime;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox tbWithouthire;
        private System.Windows.Forms.CheckBox cbWithouthir;
        private System.Windows.Forms.TextBox tballmailsepfolder;
        private System.Windows.Forms.CheckBox cballmailseparatefolder;
        private System.Windows.Forms.Panel folderpanelmsgeml;
        private System.Windows.Forms.Panel itemtypepanel;
        private System.Windows.Forms.Panel increpanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourcePst;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationType;
        private System.Windows.Forms.DataGridViewButtonColumn SelectedFolders;
        private System.Windows.Forms.ImageList imageListCompanyIcon;
    }
}
