namespace PstToOffice365
{
    partial class CSourceUserControl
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
            this.label1 = new System.Windows.Forms.Label();
            this.btnAddPst = new System.Windows.Forms.Button();
            this.btnAddDestination = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.showMappingdg = new System.Windows.Forms.DataGridView();
            this.SourceFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationAccount = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.showMappingdg)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(16, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(330, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select PST/OST file(s) and map each to a mailbox:";
            // 
            // btnAddPst
            // 
            this.btnAddPst.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnAddPst.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAddPst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddPst.ForeColor = System.Drawing.Color.White;
            this.btnAddPst.Location = new System.Drawing.Point(19, 40);
            this.btnAddPst.Name = "btnAddPst";
            this.btnAddPst.Size = new System.Drawing.Size(130, 25);
            this.btnAddPst.TabIndex = 1;
            this.btnAddPst.Text = "Add PST/OST File(s)";
            this.btnAddPst.UseVisualStyleBackColor = false;
            this.btnAddPst.Click += new System.EventHandler(this.btnAddPst_Click);
            // 
            // btnAddDestination
            // 
            this.btnAddDestination.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnAddDestination.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAddDestination.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddDestination.ForeColor = System.Drawing.Color.White;
            this.btnAddDestination.Location = new System.Drawing.Point(155, 40);
            this.btnAddDestination.Name = "btnAddDestination";
            this.btnAddDestination.Size = new System.Drawing.Size(160, 25);
            this.btnAddDestination.TabIndex = 2;
            this.btnAddDestination.Text = "Add Office 365 Mailbox(es)";
            this.btnAddDestination.UseVisualStyleBackColor = false;
            this.btnAddDestination.Click += new System.EventHandler(this.btnAddDestination_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemove.Location = new System.Drawing.Point(321, 40);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(100, 25);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // showMappingdg
            // 
            this.showMappingdg.AllowUserToAddRows = false;
            this.showMappingdg.AllowUserToDeleteRows = false;
            this.showMappingdg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showMappingdg.BackgroundColor = System.Drawing.Color.White;
            this.showMappingdg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showMappingdg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourceFile,
            this.DestinationAccount});
            this.showMappingdg.Location = new System.Drawing.Point(19, 75);
            this.showMappingdg.Name = "showMappingdg";
            this.showMappingdg.RowHeadersVisible = false;
            this.showMappingdg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.showMappingdg.Size = new System.Drawing.Size(956, 395);
            this.showMappingdg.TabIndex = 4;
            this.showMappingdg.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.showMappingdg_CellValueChanged);
            this.showMappingdg.CurrentCellDirtyStateChanged += new System.EventHandler(this.showMappingdg_CurrentCellDirtyStateChanged);
            // 
            // SourceFile
            // 
            this.SourceFile.HeaderText = "Source PST/OST File";
            this.SourceFile.Name = "SourceFile";
            this.SourceFile.ReadOnly = true;
            // 
            // DestinationAccount
            // 
            this.DestinationAccount.HeaderText = "Office 365 Mailbox";
            this.DestinationAccount.Name = "DestinationAccount";
            // 
            // CSourceUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.Controls.Add(this.showMappingdg);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddDestination);
            this.Controls.Add(this.btnAddPst);
            this.Controls.Add(this.label1);
            this.Name = "CSourceUserControl";
            this.Size = new System.Drawing.Size(994, 488);
            ((System.ComponentModel.ISupportInitialize)(this.showMappingdg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAddPst;
        private System.Windows.Forms.Button btnAddDestination;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.DataGridView showMappingdg;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourceFile;
        private System.Windows.Forms.DataGridViewComboBoxColumn DestinationAccount;
    }
}
