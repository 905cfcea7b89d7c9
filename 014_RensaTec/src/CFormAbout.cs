/*
 * Builds a fixed-size about dialog whose texts all come from the shared CProjectAttribute object
 * at construction. Only the version line is left to the caller, through SetSoftwareVersion, before
 * the dialog is shown. Its one button closes it with OK on a click, on Enter or on Esc.
 */
using System;
using System.Windows.Forms;
using CCommonClass;
using ProjectAttributes;

namespace RensaTec
{
    /// <summary>
    /// Help > About: the product's about texts from CProjectAttribute and the edition text the
    /// main window reads from the licence.
    /// </summary>
    public class CFormAbout : Form
    {
        private CProjectAttribute m_projectAttribute;

        public CFormAbout()
        {
            InitializeComponent();
            m_projectAttribute = CProjectAttribute.GetObject();
            Text = "About " + m_projectAttribute.GetProjectTitle();
            labelHeading.Text = m_projectAttribute.GetAboutHeading();
            labelCopyRight.Text = m_projectAttribute.GetCopyRight();
            labelWebsite.Text = "Website: " + m_projectAttribute.GetCompanyWebsiteLink();
            labelSales.Text = "Sales: " + m_projectAttribute.GetSalesEmail();
            labelSupport.Text = "Support: " + m_projectAttribute.GetSupportEmail();
        }

        /// <summary>
        /// labelVersion gets no text anywhere else, so without this call the version line stays
        /// blank. The string is shown as given, with no prefix.
        /// </summary>
        public void SetSoftwareVersion(string strSoftwareVersion)
        {
            labelVersion.Text = strSoftwareVersion;
        }

        private void InitializeComponent()
        {
            this.labelHeading = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyRight = new System.Windows.Forms.Label();
            this.labelWebsite = new System.Windows.Forms.Label();
            this.labelSales = new System.Windows.Forms.Label();
            this.labelSupport = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.labelHeading.Location = new System.Drawing.Point(12, 12);
            this.labelHeading.Name = "labelHeading";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(14, 44);
            this.labelVersion.Name = "labelVersion";
            // 
            // labelCopyRight
            // 
            this.labelCopyRight.AutoSize = true;
            this.labelCopyRight.Location = new System.Drawing.Point(14, 68);
            this.labelCopyRight.Name = "labelCopyRight";
            // 
            // labelWebsite
            // 
            this.labelWebsite.AutoSize = true;
            this.labelWebsite.Location = new System.Drawing.Point(14, 92);
            this.labelWebsite.Name = "labelWebsite";
            // 
            // labelSales
            // 
            this.labelSales.AutoSize = true;
            this.labelSales.Location = new System.Drawing.Point(14, 112);
            this.labelSales.Name = "labelSales";
            // 
            // labelSupport
            // 
            this.labelSupport.AutoSize = true;
            this.labelSupport.Location = new System.Drawing.Point(14, 132);
            this.labelSupport.Name = "labelSupport";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(347, 160);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            // 
            // CFormAbout
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(434, 196);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelCopyRight);
            this.Controls.Add(this.labelWebsite);
            this.Controls.Add(this.labelSales);
            this.Controls.Add(this.labelSupport);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFormAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCopyRight;
        private System.Windows.Forms.Label labelWebsite;
        private System.Windows.Forms.Label labelSales;
        private System.Windows.Forms.Label labelSupport;
        private System.Windows.Forms.Button btnOk;
    }
}
