namespace PstToOffice365
{
    partial class CReviewSelectedFolderUserControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CReviewSelectedFolderUserControl));
            this.cbEmail = new System.Windows.Forms.CheckBox();
            this.cbContact = new System.Windows.Forms.CheckBox();
            this.cbCalendar = new System.Windows.Forms.CheckBox();
            this.cbTask = new System.Windows.Forms.CheckBox();
            this.CbDateTime = new System.Windows.Forms.CheckBox();
            this.cbExcludeEmptyfolders = new System.Windows.Forms.CheckBox();
            this.cbExcludeDeletedFolders = new System.Windows.Forms.CheckBox();
            this.cbSelectSeparatefolder = new System.Windows.Forms.CheckBox();
            this.cbSkipIncremental = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dpDownloadingTime = new System.Windows.Forms.ComboBox();
            this.tbSepratefoldertext = new System.Windows.Forms.TextBox();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerstart = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.showEnumeratedTreeview = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbEmail
            // 
            this.cbEmail.AutoSize = true;
            this.cbEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbEmail.Checked = true;
            this.cbEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEmail.Location = new System.Drawing.Point(110, 228);
            this.cbEmail.Name = "cbEmail";
            this.cbEmail.Size = new System.Drawing.Size(50, 17);
            this.cbEmail.TabIndex = 1;
            this.cbEmail.Text = "Email";
            this.cbEmail.UseVisualStyleBackColor = true;
            // 
            // cbContact
            // 
            this.cbContact.AutoSize = true;
            this.cbContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbContact.Checked = true;
            this.cbContact.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbContact.Location = new System.Drawing.Point(180, 228);
            this.cbContact.Name = "cbContact";
            this.cbContact.Size = new System.Drawing.Size(68, 17);
            this.cbContact.TabIndex = 2;
            this.cbContact.Text = "Contacts";
            this.cbContact.UseVisualStyleBackColor = true;
            // 
            // cbCalendar
            // 
            this.cbCalendar.AutoSize = true;
            this.cbCalendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCalendar.Checked = true;
            this.cbCalendar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCalendar.Location = new System.Drawing.Point(265, 228);
            this.cbCalendar.Name = "cbCalendar";
            this.cbCalendar.Size = new System.Drawing.Size(68, 17);
            this.cbCalendar.TabIndex = 3;
            this.cbCalendar.Text = "Calendar";
            this.cbCalendar.UseVisualStyleBackColor = true;
            // 
            // cbTask
            // 
            this.cbTask.AutoSize = true;
            this.cbTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTask.Checked = true;
            this.cbTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTask.Location = new System.Drawing.Point(350, 228);
            this.cbTask.Name = "cbTask";
            this.cbTask.Size = new System.Drawing.Size(55, 17);
            this.cbTask.TabIndex = 4;
            this.cbTask.Text = "Tasks";
            this.cbTask.UseVisualStyleBackColor = true;
            // 
            // CbDateTime
            // 
            this.CbDateTime.AutoSize = true;
            this.CbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CbDateTime.Location = new System.Drawing.Point(29, 258);
            this.CbDateTime.Name = "CbDateTime";
            this.CbDateTime.Size = new System.Drawing.Size(74, 17);
            this.CbDateTime.TabIndex = 5;
            this.CbDateTime.Text = "Date Filter";
            this.CbDateTime.UseVisualStyleBackColor = true;
            this.CbDateTime.CheckedChanged += new System.EventHandler(this.CbDateTime_CheckedChanged);
            // 
            // cbExcludeEmptyfolders
            // 
            this.cbExcludeEmptyfolders.AutoSize = true;
            this.cbExcludeEmptyfolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExcludeEmptyfolders.Location = new System.Drawing.Point(29, 291);
            this.cbExcludeEmptyfolders.Name = "cbExcludeEmptyfolders";
            this.cbExcludeEmptyfolders.Size = new System.Drawing.Size(133, 17);
            this.cbExcludeEmptyfolders.TabIndex = 8;
            this.cbExcludeEmptyfolders.Text = "Exclude Empty Folders";
            this.cbExcludeEmptyfolders.UseVisualStyleBackColor = true;
            // 
            // cbExcludeDeletedFolders
            // 
            this.cbExcludeDeletedFolders.AutoSize = true;
            this.cbExcludeDeletedFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExcludeDeletedFolders.Location = new System.Drawing.Point(29, 325);
            this.cbExcludeDeletedFolders.Name = "cbExcludeDeletedFolders";
            this.cbExcludeDeletedFolders.Size = new System.Drawing.Size(141, 17);
            this.cbExcludeDeletedFolders.TabIndex = 9;
            this.cbExcludeDeletedFolders.Text = "Exclude Deleted Folders";
            this.cbExcludeDeletedFolders.UseVisualStyleBackColor = true;
            // 
            // cbSelectSeparatefolder
            // 
            this.cbSelectSeparatefolder.AutoSize = true;
            this.cbSelectSeparatefolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSelectSeparatefolder.Location = new System.Drawing.Point(29, 359);
            this.cbSelectSeparatefolder.Name = "cbSelectSeparatefolder";
            this.cbSelectSeparatefolder.Size = new System.Drawing.Size(346, 17);
            this.cbSelectSeparatefolder.TabIndex = 10;
            this.cbSelectSeparatefolder.Text = "Select If You Want To Save All Your Mail Data Into Separate Folder";
            this.cbSelectSeparatefolder.UseVisualStyleBackColor = true;
            this.cbSelectSeparatefolder.CheckedChanged += new System.EventHandler(this.cbSelectSeparatefolder_CheckedChanged);
            // 
            // cbSkipIncremental
            // 
            this.cbSkipIncremental.AutoSize = true;
            this.cbSkipIncremental.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSkipIncremental.Location = new System.Drawing.Point(29, 393);
            this.cbSkipIncremental.Name = "cbSkipIncremental";
            this.cbSkipIncremental.Size = new System.Drawing.Size(231, 17);
            this.cbSkipIncremental.TabIndex = 12;
            this.cbSkipIncremental.Text = "Skip previously migrated items (Incremental)";
            this.cbSkipIncremental.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(16, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Review PST/OST folder:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(29, 229);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "Item Types:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(120, 260);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "From";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(325, 260);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "To";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(26, 429);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(270, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Set Operation Timeout For Larger Mails While Migrating.";
            // 
            // dpDownloadingTime
            // 
            this.dpDownloadingTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dpDownloadingTime.FormattingEnabled = true;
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
            this.dpDownloadingTime.Location = new System.Drawing.Point(302, 426);
            this.dpDownloadingTime.Name = "dpDownloadingTime";
            this.dpDownloadingTime.Size = new System.Drawing.Size(93, 21);
            this.dpDownloadingTime.TabIndex = 13;
            // 
            // tbSepratefoldertext
            // 
            this.tbSepratefoldertext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSepratefoldertext.Location = new System.Drawing.Point(381, 357);
            this.tbSepratefoldertext.Name = "tbSepratefoldertext";
            this.tbSepratefoldertext.Size = new System.Drawing.Size(396, 20);
            this.tbSepratefoldertext.TabIndex = 11;
            // 
            // dateTimePickerstart
            // 
            this.dateTimePickerstart.CustomFormat = "dd MMMM yyyy";
            this.dateTimePickerstart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerstart.Location = new System.Drawing.Point(160, 256);
            this.dateTimePickerstart.Name = "dateTimePickerstart";
            this.dateTimePickerstart.Size = new System.Drawing.Size(147, 20);
            this.dateTimePickerstart.TabIndex = 6;
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "dd MMMM yyyy";
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(353, 256);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(147, 20);
            this.dateTimePickerEnd.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.showEnumeratedTreeview);
            this.panel1.Location = new System.Drawing.Point(18, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(961, 187);
            this.panel1.TabIndex = 0;
            // 
            // showEnumeratedTreeview
            // 
            this.showEnumeratedTreeview.CheckBoxes = true;
            this.showEnumeratedTreeview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.showEnumeratedTreeview.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showEnumeratedTreeview.ImageIndex = 0;
            this.showEnumeratedTreeview.ImageList = this.imageList1;
            this.showEnumeratedTreeview.Location = new System.Drawing.Point(0, 0);
            this.showEnumeratedTreeview.Name = "showEnumeratedTreeview";
            this.showEnumeratedTreeview.SelectedImageIndex = 0;
            this.showEnumeratedTreeview.ShowNodeToolTips = true;
            this.showEnumeratedTreeview.Size = new System.Drawing.Size(961, 187);
            this.showEnumeratedTreeview.TabIndex = 0;
            this.showEnumeratedTreeview.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.showEnumeratedTreeview_AfterCheck);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "pst.png");
            this.imageList1.Images.SetKeyName(1, "ost.png");
            this.imageList1.Images.SetKeyName(2, "inbox.png");
            this.imageList1.Images.SetKeyName(3, "sentitems.png");
            this.imageList1.Images.SetKeyName(4, "deleteditems.png");
            this.imageList1.Images.SetKeyName(5, "spam.png");
            this.imageList1.Images.SetKeyName(6, "outbox.png");
            this.imageList1.Images.SetKeyName(7, "drafts.png");
            this.imageList1.Images.SetKeyName(8, "folder.png");
            this.imageList1.Images.SetKeyName(9, "calendar.png");
            this.imageList1.Images.SetKeyName(10, "contacts.png");
            this.imageList1.Images.SetKeyName(11, "tasks.png");
            // 
            // CReviewSelectedFolderUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbEmail);
            this.Controls.Add(this.cbContact);
            this.Controls.Add(this.cbCalendar);
            this.Controls.Add(this.cbTask);
            this.Controls.Add(this.CbDateTime);
            this.Controls.Add(this.cbExcludeEmptyfolders);
            this.Controls.Add(this.cbExcludeDeletedFolders);
            this.Controls.Add(this.cbSelectSeparatefolder);
            this.Controls.Add(this.cbSkipIncremental);
            this.Controls.Add(this.dpDownloadingTime);
            this.Controls.Add(this.tbSepratefoldertext);
            this.Controls.Add(this.dateTimePickerEnd);
            this.Controls.Add(this.dateTimePickerstart);
            this.Name = "CReviewSelectedFolderUserControl";
            this.Size = new System.Drawing.Size(994, 488);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox cbEmail;
        private System.Windows.Forms.CheckBox cbContact;
        private System.Windows.Forms.CheckBox cbCalendar;
        private System.Windows.Forms.CheckBox cbTask;
        private System.Windows.Forms.CheckBox CbDateTime;
        private System.Windows.Forms.CheckBox cbExcludeEmptyfolders;
        private System.Windows.Forms.CheckBox cbExcludeDeletedFolders;
        private System.Windows.Forms.CheckBox cbSelectSeparatefolder;
        private System.Windows.Forms.CheckBox cbSkipIncremental;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox dpDownloadingTime;
        private System.Windows.Forms.TextBox tbSepratefoldertext;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerstart;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView showEnumeratedTreeview;
        private System.Windows.Forms.ImageList imageList1;
    }
}
