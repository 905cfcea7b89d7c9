/*
 * Collects the Office 365 tenant id, client id and client secret, checks and connects with them,
 * and keeps them in an encrypted XML settings file for later runs. The constructor fills the three
 * boxes from that file. GetCredentialAuthenticate validates the trimmed box values, stores them in
 * m_destinationCredtionals and connects. GetCretionals and SaveCredtionals then work from that
 * stored object rather than from the boxes, so they reflect the last values that passed
 * validation.
 */
using CLoud_Interfaces;
using CCommonClass;
using GraphTokenGenrator;
using MsgToOffice365Implementation;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace MsgToOffice365
{
    /// <summary>
    /// Office 365 sign-in page (tenant id, client id, client secret) that
    /// CUserControlDestinationConnection hosts and calls at run time. The values saved by an
    /// earlier connection are loaded into the boxes when the page is created.
    /// </summary>
    public class CUserControlOffice365Authentication : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Holds an empty credential object until validation passes; GetCretionals returns it as
        /// is, so a caller asking before a successful check gets the empty one.
        /// </summary>
        private CDestination_CredtionalObject m_destinationCredtionals = new CDestination_CredtionalObject();
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox tbTenant;
        private TextBox tbClientId;
        private TextBox tbClientSecret;

        public CUserControlOffice365Authentication()
        {
            InitializeComponent();
            loadCredtionals();
        }

        /// <summary>
        /// Called on every load and save; it creates the folder when absent, so even a read has
        /// that side effect.
        /// </summary>
        private string GetSettingPath()
        {
            // Settings live beside the executable under Setting\MsgToOffice365.
            string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Setting", "MsgToOffice365");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return Path.Combine(path, "Setting.xml");
        }

        void loadCredtionals()
        {
            try
            {
                ReadWriteLicenseInfo rwInfo = new ReadWriteLicenseInfo();
                string path = GetSettingPath();
                if (File.Exists(path))
                {
                    XDocument xDoc = XDocument.Load(path);
                    // A missing element throws here and the catch only logs it; any box filled
                    // before the failure keeps its value.
                    this.tbTenant.Text = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Tix")).Value, true);
                    this.tbClientId.Text = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Cix")).Value, true);
                    this.tbClientSecret.Text = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Csx")).Value, true);
                }
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Checks that all three values are given, then connects with them. On failure the reason
        /// is in rstrErr and false is returned.
        /// </summary>
        public bool GetCredentialAuthenticate(IDestinationConnection DestinationConnection, ref string rstrErr)
        {
            try
            {
                string strTenantId = tbTenant.Text.Trim();
                string strClientId = tbClientId.Text.Trim();
                string strClientSecret = tbClientSecret.Text.Trim();
                bool bValid = false;
                CValidateCredtionals validateCredtionals = new CValidateCredtionals();
                validateCredtionals.ValidateCredtionals(strTenantId, strClientId, strClientSecret, ref rstrErr, ref bValid);
                // When validation fails the method returns before touching the stored credentials,
                // which keep their earlier values.
                if (!bValid)
                {
                    return false;
                }
                // A new object each time, so even when Connect fails these values stay stored, are
                // returned by GetCretionals and are offered by SaveCredtionals.
                m_destinationCredtionals = new CDestination_CredtionalObject();
                m_destinationCredtionals.SetTenantId(strTenantId);
                m_destinationCredtionals.SetClientId(strClientId);
                m_destinationCredtionals.SetClientSecret(strClientSecret);
                return DestinationConnection.Connect(m_destinationCredtionals, ref rstrErr);
            }
            catch (Exception ex)
            {
                rstrErr = ex.Message;
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            // Reached only after an exception, with its message in rstrErr.
            return false;
        }

        public IDestinationCredtionals GetCretionals()
        {
            return m_destinationCredtionals;
        }

        /// <summary>
        /// Offers to keep the connected values for the next job, unless they are already the saved
        /// ones.
        /// </summary>
        public void SaveCredtionals(string strMessageTitle)
        {
            try
            {
                ReadWriteLicenseInfo rwInfo = new ReadWriteLicenseInfo();
                string path = GetSettingPath();
                // Compares and saves the last validated values, not what is now in the boxes.
                string strTenantId = m_destinationCredtionals.GetTenantId();
                string strClientId = m_destinationCredtionals.GetClientId();
                string strClientSecret = m_destinationCredtionals.GetClientSecret();

                if (File.Exists(path))
                {
                    XDocument xDoc = XDocument.Load(path);
                    string strTenantId1 = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Tix")).Value, true);
                    string strClientId1 = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Cix")).Value, true);
                    string strClientSecret1 = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Csx")).Value, true);
                    // All three must match exactly, case-sensitively, for the question to be
                    // skipped; a difference in any one asks again.
                    if ((strTenantId == strTenantId1) && (strClientId == strClientId1) && (strClientSecret == strClientSecret1))
                    {
                        return;
                    }
                }

                DialogResult dlgRes = MessageBox.Show("Do you want to save connection \r\n detail for future migration?", strMessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgRes == DialogResult.No)
                {
                    return;
                }
                // Save overwrites the whole file; the Tix, Cix and Csx element names must stay in
                // step with loadCredtionals and the comparison above.
                XElement xml = new XElement("DestinationCredential",
                    new XElement("Tix", rwInfo.Encrypt(strTenantId, true)),
                    new XElement("Cix", rwInfo.Encrypt(strClientId, true)),
                    new XElement("Csx", rwInfo.Encrypt(strClientSecret, true)));
                xml.Save(path);
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The secret box shows mask characters instead of its text.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbTenant = new System.Windows.Forms.TextBox();
            this.tbClientId = new System.Windows.Forms.TextBox();
            this.tbClientSecret = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Connect Destination:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Tenant ID:";
            // 
            // tbTenant
            // 
            this.tbTenant.Location = new System.Drawing.Point(173, 47);
            this.tbTenant.Name = "tbTenant";
            this.tbTenant.Size = new System.Drawing.Size(459, 20);
            this.tbTenant.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Client ID:";
            // 
            // tbClientId
            // 
            this.tbClientId.Location = new System.Drawing.Point(173, 79);
            this.tbClientId.Name = "tbClientId";
            this.tbClientId.Size = new System.Drawing.Size(459, 20);
            this.tbClientId.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Client Secret Value:";
            // 
            // tbClientSecret
            // 
            this.tbClientSecret.Location = new System.Drawing.Point(173, 114);
            this.tbClientSecret.Name = "tbClientSecret";
            this.tbClientSecret.Size = new System.Drawing.Size(459, 20);
            this.tbClientSecret.TabIndex = 6;
            this.tbClientSecret.UseSystemPasswordChar = true;
            // 
            // CUserControlOffice365Authentication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbTenant);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbClientId);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbClientSecret);
            this.Name = "CUserControlOffice365Authentication";
            this.Size = new System.Drawing.Size(988, 482);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
