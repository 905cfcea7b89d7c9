namespace PstToOffice365
{
    partial class CDestinationWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDestinationWizard));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbTenant = new System.Windows.Forms.TextBox();
            this.tbClientId = new System.Windows.Forms.TextBox();
            this.tbClientSecret = new System.Windows.Forms.TextBox();
            this.panelWebBrowser = new System.Windows.Forms.Panel();
            this.btnCreateConnection = new System.Windows.Forms.Button();
            this.rbSingleMailbox = new System.Windows.Forms.RadioButton();
            this.rblistAllMailbox = new System.Windows.Forms.RadioButton();
            this.MailBoxPanel = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.imageListCompanyIcon = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(19, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "Connect Destination:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(38, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Tenant ID:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(38, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Client ID:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(38, 114);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 16);
            this.label4.TabIndex = 3;
            this.label4.Text = "Client Secret Value:";
            // 
            // tbTenant
            // 
            this.tbTenant.Location = new System.Drawing.Point(173, 47);
            this.tbTenant.Name = "tbTenant";
            this.tbTenant.Size = new System.Drawing.Size(459, 20);
            this.tbTenant.TabIndex = 4;
            // 
            // tbClientId
            // 
            this.tbClientId.Location = new System.Drawing.Point(173, 79);
            this.tbClientId.Name = "tbClientId";
            this.tbClientId.Size = new System.Drawing.Size(459, 20);
            this.tbClientId.TabIndex = 4;
            // 
            // tbClientSecret
            // 
            this.tbClientSecret.Location = new System.Drawing.Point(173, 114);
            this.tbClientSecret.Name = "tbClientSecret";
            this.tbClientSecret.Size = new System.Drawing.Size(459, 20);
            this.tbClientSecret.TabIndex = 4;
            this.tbClientSecret.UseSystemPasswordChar = true;
            // 
            // panelWebBrowser
            // 
            this.panelWebBrowser.BackColor = System.Drawing.Color.White;
            this.panelWebBrowser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelWebBrowser.Location = new System.Drawing.Point(648, 0);
            this.panelWebBrowser.Name = "panelWebBrowser";
            this.panelWebBrowser.Size = new System.Drawing.Size(341, 531);
            this.panelWebBrowser.TabIndex = 5;
            // 
            // btnCreateConnection
            // 
            this.btnCreateConnection.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnCreateConnection.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnCreateConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateConnection.ForeColor = System.Drawing.Color.White;
            this.btnCreateConnection.Location = new System.Drawing.Point(557, 145);
            this.btnCreateConnection.Name = "btnCreateConnection";
            this.btnCreateConnection.Size = new System.Drawing.Size(75, 23);
            this.btnCreateConnection.TabIndex = 1;
            this.btnCreateConnection.Text = "Connect";
            this.btnCreateConnection.UseVisualStyleBackColor = false;
            this.btnCreateConnection.Click += new System.EventHandler(this.btnCreateConnection_Click);
            // 
            // rbSingleMailbox
            // 
            this.rbSingleMailbox.AutoSize = true;
            this.rbSingleMailbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbSingleMailbox.Location = new System.Drawing.Point(173, 200);
            this.rbSingleMailbox.Name = "rbSingleMailbox";
            this.rbSingleMailbox.Size = new System.Drawing.Size(114, 20);
            this.rbSingleMailbox.TabIndex = 3;
            this.rbSingleMailbox.Text = "Single Mailbox";
            this.rbSingleMailbox.UseVisualStyleBackColor = true;
            this.rbSingleMailbox.CheckedChanged += new System.EventHandler(this.Single_CheckedChanged);
            // 
            // rblistAllMailbox
            // 
            this.rblistAllMailbox.AutoSize = true;
            this.rblistAllMailbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rblistAllMailbox.Location = new System.Drawing.Point(24, 200);
            this.rblistAllMailbox.Name = "rblistAllMailbox";
            this.rblistAllMailbox.Size = new System.Drawing.Size(136, 20);
            this.rblistAllMailbox.TabIndex = 2;
            this.rblistAllMailbox.Text = "List all Mailbox(es)";
            this.rblistAllMailbox.UseVisualStyleBackColor = true;
            this.rblistAllMailbox.CheckedChanged += new System.EventHandler(this.ListAllMailbox_CheckedChanged);
            // 
            // MailBoxPanel
            // 
            this.MailBoxPanel.Location = new System.Drawing.Point(24, 245);
            this.MailBoxPanel.Name = "MailBoxPanel";
            this.MailBoxPanel.Size = new System.Drawing.Size(608, 243);
            this.MailBoxPanel.TabIndex = 10;
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnAdd.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(476, 494);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(557, 494);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // imageListCompanyIcon
            // 
            this.imageListCompanyIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCompanyIcon.ImageStream")));
            this.imageListCompanyIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCompanyIcon.Images.SetKeyName(0, "Kernel-favicon.ico");
            this.imageListCompanyIcon.Images.SetKeyName(1, "48x48.ico");
            // 
            // CDestinationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.ClientSize = new System.Drawing.Size(993, 533);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.MailBoxPanel);
            this.Controls.Add(this.rblistAllMailbox);
            this.Controls.Add(this.rbSingleMailbox);
            this.Controls.Add(this.btnCreateConnection);
            this.Controls.Add(this.panelWebBrowser);
            this.Controls.Add(this.tbClientSecret);
            this.Controls.Add(this.tbClientId);
            this.Controls.Add(this.tbTenant);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CDestinationWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Office 365 Login";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDestinationWizard_FormClosing);
            this.Load += new System.EventHandler(this.CDestinationUserControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbTenant;
        private System.Windows.Forms.TextBox tbClientId;
        private System.Windows.Forms.TextBox tbClientSecret;
        private System.Windows.Forms.Panel panelWebBrowser;
        private System.Windows.Forms.Button btnCreateConnection;
        private System.Windows.Forms.RadioButton rbSingleMailbox;
        private System.Windows.Forms.RadioButton rblistAllMailbox;
        private System.Windows.Forms.Panel MailBoxPanel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ImageList imageListCompanyIcon;
    }
}
