namespace PstToOffice365
{
    partial class CListMailboxUserControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.showmbUserGroupDg = new System.Windows.Forms.DataGridView();
            this.Searchboxtb = new System.Windows.Forms.TextBox();
            this.cbSelectAll = new System.Windows.Forms.CheckBox();
            this.btnlistMailbox = new System.Windows.Forms.Button();
            this.btnImportCsv = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExportUser = new System.Windows.Forms.Button();
            this.SelectUser = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserEmailId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.showmbUserGroupDg)).BeginInit();
            this.SuspendLayout();
            // 
            // showmbUserGroupDg
            // 
            this.showmbUserGroupDg.AllowUserToAddRows = false;
            this.showmbUserGroupDg.AllowUserToDeleteRows = false;
            this.showmbUserGroupDg.AllowUserToResizeRows = false;
            this.showmbUserGroupDg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showmbUserGroupDg.BackgroundColor = System.Drawing.Color.White;
            this.showmbUserGroupDg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showmbUserGroupDg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectUser,
            this.UserName,
            this.UserEmailId});
            this.showmbUserGroupDg.Location = new System.Drawing.Point(14, 57);
            this.showmbUserGroupDg.Name = "showmbUserGroupDg";
            this.showmbUserGroupDg.RowHeadersVisible = false;
            this.showmbUserGroupDg.Size = new System.Drawing.Size(581, 153);
            this.showmbUserGroupDg.TabIndex = 11;
            this.showmbUserGroupDg.CurrentCellDirtyStateChanged += new System.EventHandler(this.showmbUserGroupDg_CurrentCellDirtyStateChanged);
            // 
            // Searchboxtb
            // 
            this.Searchboxtb.ForeColor = System.Drawing.Color.Gray;
            this.Searchboxtb.Location = new System.Drawing.Point(92, 32);
            this.Searchboxtb.Name = "Searchboxtb";
            this.Searchboxtb.Size = new System.Drawing.Size(296, 20);
            this.Searchboxtb.TabIndex = 7;
            this.Searchboxtb.Text = "Search by Username or User Principal Name";
            this.Searchboxtb.Click += new System.EventHandler(this.Searchboxtb_Click);
            this.Searchboxtb.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.Searchboxtb.Enter += new System.EventHandler(this.Searchboxtb_Enter);
            this.Searchboxtb.Leave += new System.EventHandler(this.Searchboxtb_Leave);
            // 
            // cbSelectAll
            // 
            this.cbSelectAll.AutoSize = true;
            this.cbSelectAll.Location = new System.Drawing.Point(16, 34);
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.Size = new System.Drawing.Size(70, 17);
            this.cbSelectAll.TabIndex = 6;
            this.cbSelectAll.Text = "Select All";
            this.cbSelectAll.UseVisualStyleBackColor = true;
            this.cbSelectAll.CheckedChanged += new System.EventHandler(this.cbSelectAll_CheckedChanged);
            // 
            // btnlistMailbox
            // 
            this.btnlistMailbox.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnlistMailbox.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnlistMailbox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnlistMailbox.ForeColor = System.Drawing.Color.White;
            this.btnlistMailbox.Location = new System.Drawing.Point(495, 28);
            this.btnlistMailbox.Name = "btnlistMailbox";
            this.btnlistMailbox.Size = new System.Drawing.Size(100, 23);
            this.btnlistMailbox.TabIndex = 8;
            this.btnlistMailbox.Text = "Get User Mailbox";
            this.btnlistMailbox.UseVisualStyleBackColor = false;
            this.btnlistMailbox.Click += new System.EventHandler(this.btnlistMailbox_Click);
            // 
            // btnImportCsv
            // 
            this.btnImportCsv.BackColor = System.Drawing.Color.White;
            this.btnImportCsv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportCsv.Location = new System.Drawing.Point(511, 214);
            this.btnImportCsv.Name = "btnImportCsv";
            this.btnImportCsv.Size = new System.Drawing.Size(84, 23);
            this.btnImportCsv.TabIndex = 9;
            this.btnImportCsv.Text = "Import CSV";
            this.btnImportCsv.UseVisualStyleBackColor = false;
            this.btnImportCsv.Click += new System.EventHandler(this.btnImportCsv_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(13, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(154, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Select Mailbox/Shared Mailbox";
            // 
            // btnExportUser
            // 
            this.btnExportUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportUser.Location = new System.Drawing.Point(426, 214);
            this.btnExportUser.Name = "btnExportUser";
            this.btnExportUser.Size = new System.Drawing.Size(81, 23);
            this.btnExportUser.TabIndex = 10;
            this.btnExportUser.Text = "Export CSV";
            this.btnExportUser.UseVisualStyleBackColor = true;
            this.btnExportUser.Click += new System.EventHandler(this.btnExportUser_Click);
            // 
            // SelectUser
            // 
            this.SelectUser.FillWeight = 50F;
            this.SelectUser.HeaderText = "Select";
            this.SelectUser.Name = "SelectUser";
            // 
            // UserName
            // 
            this.UserName.FillWeight = 150F;
            this.UserName.HeaderText = "User Name";
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            // 
            // UserEmailId
            // 
            this.UserEmailId.FillWeight = 300F;
            this.UserEmailId.HeaderText = "User Principal Name";
            this.UserEmailId.Name = "UserEmailId";
            this.UserEmailId.ReadOnly = true;
            // 
            // CListMailboxUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnExportUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnImportCsv);
            this.Controls.Add(this.btnlistMailbox);
            this.Controls.Add(this.cbSelectAll);
            this.Controls.Add(this.Searchboxtb);
            this.Controls.Add(this.showmbUserGroupDg);
            this.Name = "CListMailboxUserControl";
            this.Size = new System.Drawing.Size(608, 243);
            this.VisibleChanged += new System.EventHandler(this.CListMailboxUserControl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.showmbUserGroupDg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.DataGridView showmbUserGroupDg;
        private System.Windows.Forms.TextBox Searchboxtb;
        private System.Windows.Forms.CheckBox cbSelectAll;
        private System.Windows.Forms.Button btnlistMailbox;
        private System.Windows.Forms.Button btnImportCsv;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnExportUser;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserEmailId;
    }
}
