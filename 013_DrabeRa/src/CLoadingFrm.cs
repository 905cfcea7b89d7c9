/*
 * This form runs the destination mailbox listing off the UI thread and blocks the caller for as
 * long as the listing runs. The constructor only stores the connection, the enumerator, the type
 * and the titles. Load then starts a worker thread that runs GetData. The worker fills
 * m_UserMailboxList and m_strError and always marshals a close back to the UI thread. ReturnError
 * and GetUserMailBoxList are meant to be read after ShowDialog returns, when the worker has
 * finished writing both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CLoud_Interfaces;
using CCommonClass;
using ProjectAttributes;

namespace DrabeRa
{
    /// <summary>
    /// Modal wait dialog that lists the destination mailboxes on a worker thread and closes itself
    /// when done. The caller reads the outcome through ReturnError and GetUserMailBoxList.
    /// </summary>
    public class CLoadingFrm : Form
    {
        private IDestinationConnection m_DestinationConnection;
        private IDestinationEnumerator m_DestinationEnumerator;
        /// <summary>
        /// The worker thread fills this list, and it is read only after the dialog has closed.
        /// </summary>
        private List<IDestinationObject> m_UserMailboxList = new List<IDestinationObject>();
        private string m_Type = string.Empty;
        /// <summary>
        /// This stays empty on success and also when GetData throws, because an exception is only
        /// logged.
        /// </summary>
        private string m_strError = string.Empty;
        bool m_bClosed = false;

        private IContainer components = null;
        private Panel panel1;
        private Label statuslabel;
        private Label toolHeadinglabel;

        public CLoadingFrm(IDestinationConnection DestinationConnection, IDestinationEnumerator DestinationEnumerator, string strType, CProjectAttribute projectAttribute)
        {
            InitializeComponent();
            m_DestinationConnection = DestinationConnection;
            m_DestinationEnumerator = DestinationEnumerator;
            m_Type = strType;
            toolHeadinglabel.Text = projectAttribute.GetMessageTitle();
            this.Text = projectAttribute.GetWizardTitle();
        }

        private void CLoadingFrm_Load(object sender, EventArgs e)
        {
            try
            {
                // Invoke from the worker needs the window handle, so the thread starts on Load.
                Thread thrDoWork = new Thread(new ThreadStart(GetData));
                thrDoWork.Start();
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void GetData()
        {
            try
            {
                // Only "UserMailbox" does any work. Any other type skips straight to the finally
                // block, so the dialog closes at once with an empty list and no error.
                if (m_Type == "UserMailbox")
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        statuslabel.Text = "Please wait while retrieving mailbox user";
                    }));
                    string strError = string.Empty;
                    // No filter argument is passed, and "User" selects the kind of object the
                    // enumerator lists.
                    bool bIsOK = m_DestinationEnumerator.EnumeratorObject(m_DestinationConnection, m_UserMailboxList, null, ref strError, "User");
                    if (bIsOK == false)
                    {
                        m_strError = strError;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            finally
            {
                // The finally block closes the dialog even after an exception. Invoke waits until
                // the UI thread has run the delegate.
                this.Invoke(new MethodInvoker(delegate
                {
                    // The flag must be set before Close, or FormClosing would cancel this close
                    // too.
                    m_bClosed = true;
                    Close();
                }));
            }
        }

        public void ReturnError(ref string strError)
        {
            strError = m_strError;
        }

        /// <summary>
        /// Appends the listed mailboxes whose address is not already in the caller's list,
        /// ignoring case.
        /// </summary>
        public void GetUserMailBoxList(List<IDestinationObject> destinationObjectList)
        {
            try
            {
                foreach (IDestinationObject destinationObject in m_UserMailboxList)
                {
                    // The comparison lowercases both addresses. A null address throws into the
                    // catch, which keeps the mailboxes added so far and drops the rest.
                    if (!destinationObjectList.Exists(x => x.GetUserEmailId().ToLower() == destinationObject.GetUserEmailId().ToLower()))
                    {
                        destinationObjectList.Add(destinationObject);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void CLoadingFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the worker closes the dialog.
            if (m_bClosed == false)
            {
                // Cancelling blocks every other kind of close, so the dialog stays up until the
                // worker finishes.
                e.Cancel = true;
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
        /// The form has no border or title bar, so there is no close box; it opens centred on its
        /// parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolHeadinglabel = new System.Windows.Forms.Label();
            this.statuslabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolHeadinglabel);
            this.panel1.Controls.Add(this.statuslabel);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(466, 141);
            this.panel1.TabIndex = 0;
            // 
            // toolHeadinglabel
            // 
            this.toolHeadinglabel.AutoSize = true;
            this.toolHeadinglabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolHeadinglabel.Location = new System.Drawing.Point(5, 6);
            this.toolHeadinglabel.Name = "toolHeadinglabel";
            this.toolHeadinglabel.Size = new System.Drawing.Size(127, 15);
            this.toolHeadinglabel.TabIndex = 1;
            this.toolHeadinglabel.Text = "Email Migrator";
            // 
            // statuslabel
            // 
            this.statuslabel.AutoSize = true;
            this.statuslabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statuslabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.statuslabel.Location = new System.Drawing.Point(129, 73);
            this.statuslabel.Name = "statuslabel";
            this.statuslabel.Size = new System.Drawing.Size(212, 15);
            this.statuslabel.TabIndex = 2;
            this.statuslabel.Text = "Please wait while retrieving mailbox user";
            // 
            // CLoadingFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(476, 151);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CLoadingFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Migrator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CLoadingFrm_FormClosing);
            this.Load += new System.EventHandler(this.CLoadingFrm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
