/*
 * Collects Office 365 tenant, client and secret values, validates them and asks for a Graph token,
 * then lets the user pick either one mailbox or a set from a list, and closes with OK once a
 * destination list is built. On load it fills the text boxes from an encrypted settings file and
 * shows a help page in a browser on the right-hand panel. m_CredtionalInfo is one shared object:
 * Connect writes into it, the list control is created with it, and every CDestination added gets
 * the same instance. Connect must succeed before Add will proceed. After the dialog returns, the
 * caller reads results through the internal Get methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PstToOffice365Implementation;
using GraphTokenGenrator;
using ProjectAttributes;
using CCommonClass;


namespace PstToOffice365
{
    public partial class CDestinationWizard : Form
    {
        /// <summary>
        /// Each mailbox control is created once and then reused. Clearing MailBoxPanel only
        /// detaches a control without disposing it, so whatever the user typed or selected survives
        /// switching between the two modes.
        /// </summary>
        CSingleMailboxUserControl M_SingleMailboxUserControl = null;
        CListMailboxUserControl m_ListMailboxUserControl = null;
        CCredtionalInfo m_CredtionalInfo = new CCredtionalInfo();
        /// <summary>
        /// This list is the result the dialog hands back. Single-mailbox Adds append to it, while
        /// the list branch lets the list control fill it by ref.
        /// </summary>
        List<CDestination>m_SelectedMailBoxes = new List<CDestination>();
        /// <summary>
        /// These fields receive the mail ID and type from the single-mailbox control by ref on each
        /// Add.
        /// </summary>
        String SingleMailBox = "";
        string strType = "";

        private string m_strMessageTitle;

        /// <summary>
        /// This flag is true once the help page has shown a non-empty title. The title-changed
        /// handler uses it to reload the page only once after the title is lost.
        /// </summary>
        bool m_bStopBrowserRefresh = false;
        bool m_bServiceChanged = true;
        string m_htmlPath;
        WebBrowser webBrowserHelpGuide = null;

        CProjectAttribute m_projectAttribute;

        public CDestinationWizard(CProjectAttribute projectAttribute)
        {
            InitializeComponent();
            this.m_projectAttribute = projectAttribute;
            m_strMessageTitle = m_projectAttribute.GetMessageTitle();
            this.Text = m_projectAttribute.GetMessageTitle() + "( Office 365 Login )";
            // The icon is taken from the designer image list at the index the project attributes
            // give, scaled to 48x48 and turned into a window icon through an HICON handle.
            Bitmap CompanyIcon = new Bitmap(this.imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr Hicon = CompanyIcon.GetHicon();
            this.Icon = Icon.FromHandle(Hicon);
        }

        private void CDestinationUserControl_Load(object sender, EventArgs e)
        {
            // The designer leaves both radio buttons unchecked, so checking this one raises
            // CheckedChanged. That builds the list control before the saved credentials are read.
            rblistAllMailbox.Checked = true;
            loadCredtionals();
            SetModule();
        }

        /// <summary>
        /// Reads Setting\PstToOffice365\Setting.xml beside the executable, creating the folder if
        /// it is missing. It decrypts the Tix, Cix and Csx elements into the tenant, client ID and
        /// secret boxes. When the file does not exist, the boxes stay empty. If an element is
        /// missing, the exception is logged and any boxes already filled keep their values; for
        /// example, a good Tix but a missing Cix fills only the tenant box.
        /// </summary>
        void loadCredtionals()
        {
            try
            {
                ReadWriteLicenseInfo rwInfo = new ReadWriteLicenseInfo();
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                path = Path.Combine(path, "Setting", "PstToOffice365");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                path = Path.Combine(path, "Setting.xml");
                if (File.Exists(path))
                {
                    XDocument xDoc = XDocument.Load(path);
                    this.tbTenant.Text = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Tix")).Value,true);
                    this.tbClientId.Text = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Cix")).Value,true);
                    this.tbClientSecret.Text = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Csx")).Value,true);
                }
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Saves the connection details only when they differ from what is stored and the user
        /// answers Yes. The old file is deleted and the three values are written back encrypted
        /// under the same element names that loadCredtionals reads.
        /// </summary>
        public void SaveCredtionals()
        {
            try
            {
                ReadWriteLicenseInfo rwInfo = new ReadWriteLicenseInfo();
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                path = Path.Combine(path, "Setting","PstToOffice365");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                path = Path.Combine(path, "Setting.xml");

                // The untrimmed text is used here, although GenerateToken trims it. A trailing
                // space after an otherwise saved value counts as a change and prompts again.
                string strTenantId = tbTenant.Text;
                string strClientId = tbClientId.Text;
                string strClientSecret = tbClientSecret.Text;
                
                if (File.Exists(path))
                {
                    XDocument xDoc = XDocument.Load(path);
                    string strTenantId1 = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Tix")).Value,true);
                    string strClientId1 = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Cix")).Value,true);
                    string strClientSecret1 = rwInfo.Decrypt(((XElement)xDoc.Root.Element("Csx")).Value,true);
                    // All three values must match the stored ones for the save to be skipped
                    // silently. Any single difference leads to the prompt.
                    if ((strTenantId == strTenantId1) && (strClientId == strClientId1) && (strClientSecret == strClientSecret1))
                    {
                        return;
                    }
                }
                

                DialogResult dlgRes = MessageBox.Show("Do you want to save connection \r\n detail for future migration?", this.m_strMessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgRes == DialogResult.No)
                {
                    return;
                }

                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                XElement xml = new XElement("DestinationCredential",
                    new XElement("Tix", rwInfo.Encrypt(strTenantId,true)),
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

        void loadSingleMailBox()
        {
            try
            {
                if (M_SingleMailboxUserControl == null)
                {
                    M_SingleMailboxUserControl = new CSingleMailboxUserControl();
                }
                M_SingleMailboxUserControl.Dock = DockStyle.Fill;
                // The type combo goes back to its first entry every time this view is shown, while
                // the mail ID the user typed is kept.
                M_SingleMailboxUserControl.ComboType.SelectedIndex = 0;
                this.MailBoxPanel.Controls.Clear();
                this.MailBoxPanel.Controls.Add(M_SingleMailboxUserControl);
                M_SingleMailboxUserControl.Show();
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Copies the five credential fields from the last Connect into the caller's object rather
        /// than handing out the shared instance.
        /// </summary>
        internal void GetCredtionals(CCredtionalInfo cCredtionalInfo)
        {
            try
            {
                cCredtionalInfo.TenantId = m_CredtionalInfo.TenantId;
                cCredtionalInfo.ClientId = m_CredtionalInfo.ClientId;
                cCredtionalInfo.ClientSecret = m_CredtionalInfo.ClientSecret;
                cCredtionalInfo.AccessToken = m_CredtionalInfo.AccessToken;
                cCredtionalInfo.ExpireTime = m_CredtionalInfo.ExpireTime;
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            
        }

        /// <summary>
        /// Passes back the same list reference, without a copy or a filter, so every entry is
        /// included, selected or not.
        /// </summary>
        internal void GetSingleUserGroup(ref List<CDestination> destinations)
        {
            try
            {
                destinations = m_SelectedMailBoxes;
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Unlike GetSingleUserGroup, this returns a new list holding only the entries whose
        /// IsSelected is true.
        /// </summary>
        internal void GetUserGroupList(ref List<CDestination>SelectedMailboxList)
        {
            try
            {
               SelectedMailboxList = m_SelectedMailBoxes.Where(x => x.IsSelected == true).ToList();
            }
            catch(Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// true means list mode and false means single-mailbox mode.
        /// </summary>
        internal void GetSelectedType(ref bool bselected)
        {
            try
            {
                if (rblistAllMailbox.Checked)
                    bselected = true;
                else
                    bselected = false;
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        void LoadAllMailPage()
        {
            try
            {
                if (m_ListMailboxUserControl == null)
                {
                    // The control receives the same m_CredtionalInfo instance that GenerateToken
                    // later fills, not a snapshot of it.
                    m_ListMailboxUserControl = new CListMailboxUserControl(m_CredtionalInfo, this.m_projectAttribute);
                }
                m_ListMailboxUserControl.Dock = DockStyle.Fill;
                this.MailBoxPanel.Controls.Clear();
                this.MailBoxPanel.Controls.Add(this.m_ListMailboxUserControl);
                m_ListMailboxUserControl.Show();
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// CheckedChanged fires when a radio button is unchecked as well as when it is checked.
        /// This handler does not look at Checked, so it rebuilds the panel either way.
        /// </summary>
        private void Single_CheckedChanged(object sender, EventArgs e)
        {
            loadSingleMailBox();
        }

        private void ListAllMailbox_CheckedChanged(object sender, EventArgs e)
        {
            LoadAllMailPage();
        }

        private void btnCreateConnection_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateToken();
            }
            catch(Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Trims the three inputs and validates them. It stores them on the shared credential
        /// object and then asks CCreateConnection for a Graph token. An empty error message after
        /// that call is taken as success, which leads on to the save prompt.
        /// </summary>
        void GenerateToken()
        {
            try
            {
                string strTenantId = tbTenant.Text.Trim();
                string strClientId = tbClientId.Text.Trim();
                string strClientSecret = tbClientSecret.Text.Trim();
                string strErrorMessage = "";
                bool bValid = false;
                Validate(strTenantId, strClientId, strClientSecret, ref strErrorMessage, ref bValid);
                if (bValid)
                {
                    // The fields are overwritten before the token call, so they hold the new
                    // values even when the token request reports an error.
                    m_CredtionalInfo.TenantId = strTenantId;
                    m_CredtionalInfo.ClientId = strClientId;
                    m_CredtionalInfo.ClientSecret = strClientSecret;
                    CCreateConnection generateToken = new CCreateConnection();
                    generateToken.GenrateGraphToken(m_CredtionalInfo, ref strErrorMessage);
                    if (!string.IsNullOrEmpty(strErrorMessage))
                    {
                        MessageBox.Show(strErrorMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Connection created successfully", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        SaveCredtionals();
                    }
                }
                else
                {
                    MessageBox.Show(strErrorMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch(Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
            }
            catch(Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Add re-validates the text boxes as they are now, yet it requires a non-null AccessToken
        /// on the shared object, which this form never sets itself. Only a prior Connect can get
        /// past that check. The destinations take m_CredtionalInfo as it stood at that Connect,
        /// even if the boxes were edited afterwards.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                string strTenantId = tbTenant.Text.Trim();
                string strClientId = tbClientId.Text.Trim();
                string strClientSecret = tbClientSecret.Text.Trim();
                string strErrorMessage = "";
                bool bValid = false;
                Validate(strTenantId, strClientId, strClientSecret, ref strErrorMessage, ref bValid);
                if (bValid)
                {
                    if (m_CredtionalInfo.AccessToken != null)
                    {
                        if (rbSingleMailbox.Checked)
                        {
                            if (M_SingleMailboxUserControl == null)
                            {
                                M_SingleMailboxUserControl = new CSingleMailboxUserControl();
                            }
                            // The mail ID and type arrive through the SingleMailBox and strType
                            // fields by ref. Only emptiness is checked before the destination is
                            // built.
                            M_SingleMailboxUserControl.GetUserEmailId(ref SingleMailBox,ref strType);
                            if (string.IsNullOrEmpty(SingleMailBox))
                            {
                                MessageBox.Show("Please provide Mailbox Mail ID.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                CDestination destination = new CDestination();
                                destination.MailId = SingleMailBox;
                                destination.Type = strType;
                                destination.CredtionalInfo = this.m_CredtionalInfo;
                                // Each successful single Add appends an entry, and setting
                                // DialogResult then closes the modal form.
                                m_SelectedMailBoxes.Add(destination);
                                this.DialogResult = DialogResult.OK;
                            }
                        }
                        else if (rblistAllMailbox.Checked)
                        {
                            if (m_ListMailboxUserControl == null)
                            {

                                // This branch is reached only if the list control was never
                                // created. A control built with null arguments is stored, and the
                                // user is asked for a list instead of the dialog closing.
                                m_ListMailboxUserControl = new CListMailboxUserControl(null, null);
                                MessageBox.Show("Please provide list of Mailbox(es) UsersMail ID.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }
                            else
                            {
                                // Passed by ref, so the list control may replace
                                // m_SelectedMailBoxes itself. The count checks below apply to
                                // whatever list comes back.
                                m_ListMailboxUserControl.GetSelectedlist(ref m_SelectedMailBoxes);
                                // There are two checks: an empty list gets one message, and a list
                                // with entries but none ticked gets another. For example, five
                                // entries with zero IsSelected stop at the second check.
                                if (m_SelectedMailBoxes.Count == 0)
                                {
                                    MessageBox.Show("Please provide list of Mailbox(es) Users  Mail ID.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    var selectedMailBoxes = m_SelectedMailBoxes.Where(x => x.IsSelected == true).ToList();
                                    if (selectedMailBoxes.Count == 0)
                                    {
                                        MessageBox.Show("Please Select any Mailbox User.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                    }
                                    else
                                    {
                                        // The credential object is attached to every entry,
                                        // including unticked ones. Each entry shares the same
                                        // m_CredtionalInfo instance.
                                        m_SelectedMailBoxes.AsParallel().ForAll(x => x.CredtionalInfo = m_CredtionalInfo);
                                        this.DialogResult = DialogResult.OK;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please create connection first", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show(strErrorMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch(Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        void VerifyMailId(string singleMailBox)
        {
            try
            {
                if (!singleMailBox.Contains('@'))
                {
                    MessageBox.Show("Please provide valid Mailbox Mail Id.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }
                else
                {
                    int specCharIndex = singleMailBox.IndexOf('@');
                    if (specCharIndex == 0)
                    {
                        MessageBox.Show("Please provide valid Mailbox Mail Id.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        string[] parts = singleMailBox.Split('@');
                    }
                }
            }
            catch(Exception ex)
            {
                string strErrr = ex.Message;
            }
        }

        /// <summary>
        /// Delegates to CValidateCredtionals, which fills the message and flag by ref. Both callers
        /// start bValid at false, so an exception here leaves the input treated as invalid.
        /// </summary>
        public void Validate(string strTenantId,string strClientId,string strClientSecret,ref string strErrorMessage,ref bool bValid)
        {
            try
            {
                CValidateCredtionals validateCredtionals = new CValidateCredtionals();
                validateCredtionals.ValidateCredtionals(strTenantId, strClientId, strClientSecret,ref strErrorMessage,ref bValid);
            }
            catch(Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void CDestinationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Once the help page has shown a title, the flag is set. If the title later becomes empty
        /// while the flag is set, the help file is read from disk again into DocumentStream and the
        /// flag is cleared. This gives one reload for each time the title is lost.
        /// </summary>
        private void WebBrowserHelpText_DocumentTitleChanged(object sender, EventArgs e)
        {
            try
            {
                // m_htmlPath is relative, so it is resolved against the executable's folder in the
                // same way SetModule does.
                string HelpFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), this.m_htmlPath);
                if (string.IsNullOrEmpty(webBrowserHelpGuide.DocumentTitle) && this.m_bStopBrowserRefresh)
                {
                    this.m_bStopBrowserRefresh = false;
                    Stream stream = new MemoryStream(File.ReadAllBytes(HelpFilePath));
                    webBrowserHelpGuide.DocumentStream = stream;
                }
                else if (!string.IsNullOrEmpty(webBrowserHelpGuide.DocumentTitle))
                {
                    this.m_bStopBrowserRefresh = true;
                }
            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Replaces any existing help browser with a new one in panelWebBrowser. It loads
        /// Office365HelpGuide.html from the executable's folder as a memory stream and then hooks
        /// the title handler. If the file is missing, the exception is logged after the empty
        /// browser has already been added.
        /// </summary>
        public void SetModule()
        {
            try
            {
                this.m_htmlPath = "Office365HelpGuide.html";
                if ((this.webBrowserHelpGuide != null) && !this.webBrowserHelpGuide.IsDisposed)
                {
                    // The old browser is disposed before a new one is created, so repeated calls
                    // leave only one live browser. The refresh flag is reset with it.
                    this.webBrowserHelpGuide.Dispose();
                }
                this.m_bStopBrowserRefresh = false;

                webBrowserHelpGuide = new WebBrowser();
                // Because Dock is Fill, the panel sizes the browser. The Location and Size set
                // just after this line do not determine its final bounds.
                this.webBrowserHelpGuide.Dock = DockStyle.Fill;
                webBrowserHelpGuide.Location = new System.Drawing.Point(42, 261);
                webBrowserHelpGuide.Size = new System.Drawing.Size(716, 130);
                this.panelWebBrowser.Controls.Add(this.webBrowserHelpGuide);
                // The whole file is read into memory and given to the browser as a stream rather
                // than opened by navigating to it.
                Stream stream = new MemoryStream(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), this.m_htmlPath)));
                webBrowserHelpGuide.DocumentStream = stream;
                webBrowserHelpGuide.DocumentTitleChanged += new System.EventHandler(this.WebBrowserHelpText_DocumentTitleChanged);


            }
            catch (Exception ex)
            {
                CLogger log = CLogger.GetInstance();
                log.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            
        }



    }
}
