/*
 * This dialog tests an IMAP login and, if the test passes, builds the mailbox object for the
 * caller. The selected module and the destination flag decide which credential, connection and
 * object classes are used. Connect checks the fields first. It then fills a credential object and
 * hands it to a modal CImapLoadingBar for the connection test. An empty error from that bar is the
 * only sign of success. On success the form stores the object and closes with OK. On failure it
 * shows the error and stays open, so the user can correct the fields and try again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CLoud_Interfaces;
using CCommonClass;
using ProjectAttributes;
using ImapToImapImplementation;
using ImapToOffice365Implementation;

namespace DrabeRa
{
    /// <summary>
    /// IMAP login dialog for one source mailbox, or for one destination mailbox of IMAP to IMAP.
    /// Connect tests the login through CImapLoadingBar and closes with OK only when it succeeds;
    /// the caller then reads the object through GetSourceObject or GetDestinationObject.
    /// </summary>
    public class ImapConnectionFrm : Form
    {
        /// <summary>
        /// This decides which source classes are used; any value other than IMAP_TO_OFFICE365 gets
        /// the IMAP to IMAP classes.
        /// </summary>
        private CModules m_SelectedModule = CModules.NONE;
        private bool m_bDestType = false;
        /// <summary>
        /// These two fields stay null until a connection test succeeds, and only the one matching
        /// m_bDestType is ever set.
        /// </summary>
        private ISourceObject m_SourceObject = null;
        private IDestinationObject m_DestinationObject = null;
        private CProjectAttribute m_projectAttribute;
        private string m_strMessageTitle = string.Empty;

        private IContainer components = null;
        private Label labelHeading;
        private Label labelHostName;
        private Label labelPort;
        private Label labelUserName;
        private Label labelPassword;
        private TextBox tbHostName;
        private TextBox tbPort;
        private TextBox tbUserName;
        private TextBox tbPassword;
        private Button btnConnect;
        private Button btnCancel;

        public ImapConnectionFrm(CModules SelectedModule, bool bDestType)
        {
            InitializeComponent();
            m_SelectedModule = SelectedModule;
            m_bDestType = bDestType;
            m_projectAttribute = CProjectAttribute.GetObject();
            m_strMessageTitle = m_projectAttribute.GetMessageTitle();
            this.Text = m_projectAttribute.GetWizardTitle();
            // The heading is the only visible difference between source mode and destination mode.
            labelHeading.Text = bDestType ? "Destination IMAP Mailbox" : "Source IMAP Mailbox";
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                string strHostName = tbHostName.Text.Trim();
                string strPort = tbPort.Text.Trim();
                string strUserName = tbUserName.Text.Trim();
                // The password is the one field not trimmed, so leading and trailing spaces in it
                // are kept.
                string strPassword = tbPassword.Text;
                int iPort = 0;
                if (string.IsNullOrEmpty(strHostName) || string.IsNullOrEmpty(strUserName) || string.IsNullOrEmpty(strPassword))
                {
                    MessageBox.Show("Please enter host name, user name and password.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Any whole number passes this check, including zero or a negative value. The
                // trimmed text, not iPort, is what goes on to the credential objects.
                if (!int.TryParse(strPort, out iPort))
                {
                    MessageBox.Show("Please enter a valid port.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string strError = string.Empty;
                if (m_bDestType)
                {
                    // Only IMAP to IMAP has an IMAP destination.
                    IDestinationCredtionals destinationCredtionals = new CImapToImapDestinationCredtionals();
                    destinationCredtionals.SetHostName(strHostName);
                    destinationCredtionals.SetPort(strPort);
                    destinationCredtionals.SetUserEmail(strUserName);
                    destinationCredtionals.SetPassword(strPassword);

                    // The credential and connection go in the destination positions of the
                    // constructor, and "DestinationConnection" tells the bar which test to run.
                    // ShowDialog blocks until the test ends, and GetError then reports the
                    // outcome.
                    CImapLoadingBar imapLoadingBar = new CImapLoadingBar(null, null, null, new CImapToImapDestinationConnection(), destinationCredtionals, null, null, null, m_projectAttribute, "DestinationConnection");
                    imapLoadingBar.ShowDialog();
                    imapLoadingBar.GetError(ref strError);
                    if (string.IsNullOrEmpty(strError))
                    {
                        // The typed user name becomes the destination's email id, and the object
                        // is marked selected so it enters the caller's list already chosen.
                        m_DestinationObject = new CImapToImapDestinationObject();
                        m_DestinationObject.setUserEmailId(strUserName);
                        m_DestinationObject.SetSelected(true);
                        m_DestinationObject.SetDestinationCredtional(destinationCredtionals);
                    }
                }
                else
                {
                    ISourceCredtional sourceCredtional = null;
                    ISourceConnection sourceConnection = null;
                    ISourceObject sourceObject = null;
                    // Each module branch builds a credential, a connection and an object from the
                    // same family, so the three always match.
                    if (m_SelectedModule == CModules.IMAP_TO_OFFICE365)
                    {
                        sourceCredtional = new CImapToO365SourceCredtional();
                        sourceConnection = new CImapToO365SourceConnection();
                        sourceObject = new CImaptoO365SourceObject();
                    }
                    else
                    {
                        sourceCredtional = new CImapToImapSourceCredtional();
                        sourceConnection = new CImapToImapSourceConnection();
                        sourceObject = new CImaptoImapSourceObject();
                    }
                    sourceCredtional.SetHostName(strHostName);
                    sourceCredtional.SetPort(strPort);
                    sourceCredtional.SetUserEmail(strUserName);
                    sourceCredtional.SetPassword(strPassword);

                    // Only the source positions of the constructor are filled here, with
                    // "SourceConnection" as the mode.
                    CImapLoadingBar imapLoadingBar = new CImapLoadingBar(sourceCredtional, sourceConnection, null, null, null, null, null, null, m_projectAttribute, "SourceConnection");
                    imapLoadingBar.ShowDialog();
                    imapLoadingBar.GetError(ref strError);
                    if (string.IsNullOrEmpty(strError))
                    {
                        // The source object is named after the typed user name and keeps the
                        // tested credential for later use.
                        sourceObject.SetName(strUserName);
                        sourceObject.SetSourceCredtional(sourceCredtional);
                        m_SourceObject = sourceObject;
                    }
                }

                // After a failed test the stored object keeps its earlier value, and the dialog
                // stays open for another try.
                if (!string.IsNullOrEmpty(strError))
                {
                    MessageBox.Show(strError, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // DialogResult is set before Close, so ShowDialog in the caller returns OK.
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Appends the connected source, if any, to the caller's list.
        /// </summary>
        public void GetSourceObject(List<ISourceObject> sourceObjectList)
        {
            try
            {
                // The source is appended only when a test has succeeded; otherwise the caller's
                // list is left as it was.
                if (m_SourceObject != null)
                {
                    sourceObjectList.Add(m_SourceObject);
                }
            }
            catch (Exception ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Appends the connected destination, if any, to the caller's list.
        /// </summary>
        public void GetDestinationObject(List<IDestinationObject> destinationObjectList)
        {
            try
            {
                // The destination is appended only when a test has succeeded; otherwise the
                // caller's list is left as it was.
                if (m_DestinationObject != null)
                {
                    destinationObjectList.Add(m_DestinationObject);
                }
            }
            catch (Exception ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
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
        /// The port box starts at 993. Enter triggers Connect through AcceptButton. Cancel and Esc
        /// close the dialog with DialogResult.Cancel through the button's DialogResult and
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelHeading = new System.Windows.Forms.Label();
            this.labelHostName = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.tbHostName = new System.Windows.Forms.TextBox();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeading.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelHeading.Location = new System.Drawing.Point(12, 12);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(150, 16);
            this.labelHeading.TabIndex = 0;
            this.labelHeading.Text = "IMAP Mailbox";
            // 
            // labelHostName
            // 
            this.labelHostName.AutoSize = true;
            this.labelHostName.Location = new System.Drawing.Point(15, 48);
            this.labelHostName.Name = "labelHostName";
            this.labelHostName.Size = new System.Drawing.Size(60, 13);
            this.labelHostName.TabIndex = 1;
            this.labelHostName.Text = "Host Name";
            // 
            // tbHostName
            // 
            this.tbHostName.Location = new System.Drawing.Point(110, 45);
            this.tbHostName.Name = "tbHostName";
            this.tbHostName.Size = new System.Drawing.Size(250, 20);
            this.tbHostName.TabIndex = 2;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(15, 78);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.TabIndex = 3;
            this.labelPort.Text = "Port";
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(110, 75);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(80, 20);
            this.tbPort.TabIndex = 4;
            this.tbPort.Text = "993";
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(15, 108);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(60, 13);
            this.labelUserName.TabIndex = 5;
            this.labelUserName.Text = "User Name";
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(110, 105);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(250, 20);
            this.tbUserName.TabIndex = 6;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(15, 138);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(53, 13);
            this.labelPassword.TabIndex = 7;
            this.labelPassword.Text = "Password";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(110, 135);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(250, 20);
            this.tbPassword.TabIndex = 8;
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.White;
            this.btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnect.Location = new System.Drawing.Point(204, 175);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 9;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(285, 175);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // ImapConnectionFrm
            // 
            this.AcceptButton = this.btnConnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 212);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.labelHostName);
            this.Controls.Add(this.tbHostName);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImapConnectionFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Migrator";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
