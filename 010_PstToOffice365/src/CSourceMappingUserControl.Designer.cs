namespace PstToOffice365
{
    partial class CSourceMappingUserControl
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
            this.showMappedListdg = new System.Windows.Forms.DataGridView();
            this.SourceFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.showMappedListdg)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(16, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Review Mapped PST/OST:";
            // 
            // showMappedListdg
            // 
            this.showMappedListdg.AllowUserToAddRows = false;
            this.showMappedListdg.AllowUserToDeleteRows = false;
            this.showMappedListdg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.showMappedListdg.BackgroundColor = System.Drawing.Color.White;
            this.showMappedListdg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.showMappedListdg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourceFile,
            this.DestinationMailbox,
            this.DestinationType});
            this.showMappedListdg.Location = new System.Drawing.Point(19, 40);
            this.showMappedListdg.Name = "showMappedListdg";
            this.showMappedListdg.ReadOnly = true;
            this.showMappedListdg.RowHeadersVisible = false;
            this.showMappedListdg.Size = new System.Drawing.Size(956, 430);
            this.showMappedListdg.TabIndex = 1;
            // 
            // SourceFile
            // 
            this.SourceFile.HeaderText = "Source PST/OST File";
            this.SourceFile.Name = "SourceFile";
            this.SourceFile.ReadOnly = true;
            // 
            // DestinationMailbox
            // 
            this.DestinationMailbox.HeaderText = "Office 365 Mailbox";
            this.DestinationMailbox.Name = "DestinationMailbox";
            this.DestinationMailbox.ReadOnly = true;
            // 
            // DestinationType
            // 
            this.DestinationType.HeaderText = "Type";
            this.DestinationType.Name = "DestinationType";
            this.DestinationType.ReadOnly = true;
            // 
            // CSourceMappingUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.Controls.Add(this.showMappedListdg);
            this.Controls.Add(this.label1);
            this.Name = "CSourceMappingUserControl";
            this.Size = new System.Drawing.Size(994, 488);
            ((System.ComponentModel.ISupportInitialize)(this.showMappedListdg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView showMappedListdg;
        private System.Windows.Forms.DataGridViewTextBoxColumn SourceFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationMailbox;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestinationType;
    }
}
