/*
 * A borderless status window that runs the sign-in and the user listing for its caller. Its Load
 * handler starts a worker thread running GetData, which passes label changes and the final Close
 * to the UI thread through Invoke. GetData leaves its outcome in m_ErrorMessage and
 * MailboxUserlist. The caller reads them through ReturnError and ReturnUserMailbox once the form
 * has closed; read earlier, they may still be changing on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CLoud_Interfaces;

namespace MsgToOffice365
{
    /// <summary>
    /// Discription : Loading form that connects to Office 365 with the values of the sign-in page
    /// and lists the tenant's mailbox users, off the UI thread, then closes itself.
    /// </summary>
    public partial class Cloadingform : Form
    {
        private IDestinationConnection m_destinationConnection;
        private IDestinationEnumerator m_destinationEnumerator;
        private CUserControlDestinationConnection m_userConnection;
        private string m_ErrorMessage = "";
        /// <summary>
        /// Passed to the enumerator in GetData to be filled, and handed out by reference in
        /// ReturnUserMailbox.
        /// </summary>
        private List<IDestinationObject> MailboxUserlist = new List<IDestinationObject>();
        private string m_strMessageTitle = string.Empty;

        public Cloadingform(IDestinationConnection destinationConnection, IDestinationEnumerator destinationEnumerator, CUserControlDestinationConnection userConnection, ProjectAttributes.CProjectAttribute m_projectAttribute)
        {
            InitializeComponent();
            m_destinationConnection = destinationConnection;
            m_destinationEnumerator = destinationEnumerator;
            m_userConnection = userConnection;
            m_strMessageTitle = m_projectAttribute.GetMessageTitle();
            toolHeadinglabel.Text = m_strMessageTitle;
            Text = m_projectAttribute.GetWizardTitle();
            // The project attribute's icon index picks one of the designer's two image-list
            // entries (0 or 1), which is scaled to 48 by 48 pixels for the window icon.
            Bitmap icon = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr intPtr = icon.GetHicon();
            this.Icon = System.Drawing.Icon.FromHandle(intPtr);
        }

        private void Cloadingform_Load(object sender, EventArgs e)
        {
            // Started from Load rather than from the constructor, so the window handle exists
            // before GetData calls Invoke.
            Thread tr = new Thread(GetData);
            tr.Start();
        }

        /// <summary>
        /// Discription : Connects, then fills the user list. An empty m_ErrorMessage afterwards
        /// means the connection succeeded.
        /// </summary>
        public void GetData()
        {
            try
            {
                string strErrorMsg = "";
                // Labels belong to the UI thread, so the worker thread changes the text through
                // Invoke.
                Invoke((MethodInvoker)delegate {
                    statuslabel.Text = "Please wait while creating connection";
                });
                if (!m_userConnection.GetAuthenticate(m_destinationConnection, ref strErrorMsg))
                {
                    // An authentication failure that sets no message still leaves a non-empty
                    // text, so the caller cannot read it as success.
                    m_ErrorMessage = string.IsNullOrEmpty(strErrorMsg) ? "Unable to create connection." : strErrorMsg;
                }
                else
                {
                    Invoke((MethodInvoker)delegate {
                        statuslabel.Text = "Please wait while retrieving mailbox user";
                    });
                    // MailboxUserlist is handed to the enumerator to fill, so the caller later
                    // reads the list this call worked on.
                    if (!m_destinationEnumerator.EnumeratorObject(m_destinationConnection, MailboxUserlist, null, ref strErrorMsg))
                    {
                        m_ErrorMessage = strErrorMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by the Invoke calls above, becomes the error
                // text and is logged with its stack trace and the time.
                m_ErrorMessage = ex.Message;
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
            finally
            {
                // Runs on every path, whether the calls succeed, fail or throw, so the form closes
                // after each outcome.
                this.Invoke((MethodInvoker)delegate
                {
                    // Release the window.
                    Close();
                });
            }
        }

        /// <summary>
        /// Discription : Return error message if any.
        /// </summary>
        public void ReturnError(ref string strErrorMessage)
        {
            strErrorMessage = m_ErrorMessage;
        }

        /// <summary>
        /// Discription : Return user mailbox list.
        /// </summary>
        public void ReturnUserMailbox(ref List<IDestinationObject> LMailboxUserlist)
        {
            // The caller receives a reference to this form's own list, not a copy.
            LMailboxUserlist = MailboxUserlist;
        }
    }
}
