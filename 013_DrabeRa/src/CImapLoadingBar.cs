/*
 * A borderless wait dialog that runs one task on a background thread, picked by a type string:
 * connect the source, connect the destination, or enumerate the source mailbox of each mapping.
 * Load starts the worker thread, which runs GetData and passes status-label updates back to the UI
 * thread through Invoke. When the worker ends, its finally block sets m_bClosed and closes the
 * form; FormClosing refuses every close until then. The worker's error text is kept for GetError,
 * and the Stop button cancels the token that enumeration checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CLoud_Interfaces;
using CCommonClass;
using ProjectAttributes;

namespace DrabeRa
{
    public class CImapLoadingBar : Form
    {
        private ISourceCredtional m_sourceCredtional;
        private ISourceConnection m_sourceConnection;
        private ISourceObject m_sourceObject;
        private IDestinationConnection m_destinationConnection;
        private IDestinationCredtionals m_destinationCredtionals;
        private IDestinationObject m_destinationObject;
        private List<IMapping> m_Mapping;
        private ISourceEnumerator m_SourceEnumerator;
        /// <summary>
        /// Only "SourceConnection", "DestinationConnection" and "EnumerateMailboxes" start any
        /// work, matched exactly and case-sensitively; any other value runs nothing and the dialog
        /// closes as soon as it loads.
        /// </summary>
        private string m_ProcessType = string.Empty;
        string m_strMessageTitle = string.Empty;
        /// <summary>
        /// Written by the worker thread and read through GetError; it stays empty unless a connect
        /// call fails or enumeration records errors.
        /// </summary>
        private string m_strError = string.Empty;
        /// <summary>
        /// Shared by the Stop handler on the UI thread and the enumeration loop on the worker
        /// thread, and passed into EnumrateSourceObject so a running enumeration can also see the
        /// request.
        /// </summary>
        private volatile CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Gate for FormClosing; only GetData's finally block sets it, on the UI thread.
        /// </summary>
        bool m_bClosed = false;

        private IContainer components = null;
        private Panel panel1;
        private Button btnStopEnumeration;
        private Label statuslabel;
        private PictureBox pictureBox1;
        private Label toolHeadinglabel;
        private ImageList imageListCompanyIcon;

        /// <summary>
        /// Stores the collaborators for the worker, then takes the heading, caption and icon from
        /// the project attribute. InitializeComponent must run first, because the labels and image
        /// list used here are created there.
        /// </summary>
        public CImapLoadingBar(ISourceCredtional sourceCredtional, ISourceConnection sourceConnection, ISourceObject sourceObject, IDestinationConnection destinationConnection, IDestinationCredtionals destinationCredtionals, IDestinationObject destinationObject, List<IMapping> MappingList, ISourceEnumerator SourceEnumerator, CProjectAttribute m_projectAttribute, string strType)
        {
            InitializeComponent();
            m_sourceCredtional = sourceCredtional;
            m_sourceConnection = sourceConnection;
            m_sourceObject = sourceObject;
            m_destinationConnection = destinationConnection;
            m_destinationCredtionals = destinationCredtionals;
            m_destinationObject = destinationObject;
            m_Mapping = MappingList;
            m_SourceEnumerator = SourceEnumerator;
            m_ProcessType = strType;
            m_strMessageTitle = m_projectAttribute.GetMessageTitle();
            toolHeadinglabel.Text = m_strMessageTitle;
            this.Text = m_projectAttribute.GetWizardTitle();
            // The icon index selects from imageListCompanyIcon, which names two images (0 and 1);
            // an index outside the list makes the constructor throw.
            Bitmap iconBmp = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new System.Drawing.Size(48, 48));
            IntPtr iconHandle = iconBmp.GetHicon();
            this.Icon = Icon.FromHandle(iconHandle);
        }
        
        private void CImapLoadingBar_Load(object sender, EventArgs e)
        {
            try
            {
                // A separate thread keeps the UI thread free to repaint the status label and
                // respond to Stop. A new Thread is a foreground thread, so it keeps the process
                // alive until GetData returns.
                Thread m_thrDoWork = new Thread(new ThreadStart(GetData));
                m_thrDoWork.Start();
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
                if (m_ProcessType == "SourceConnection")
                {
                    string strError = string.Empty;
                    this.Invoke(new MethodInvoker(delegate
                    {
                        statuslabel.Text = "Please wait while creating connection";
                    }));                    
                    // On failure the connector's message becomes the dialog's error; success
                    // leaves m_strError empty.
                    bool bIsConnect = m_sourceConnection.Connect(m_sourceCredtional, ref strError, 10);
                    if (bIsConnect == false)
                    {
                        m_strError = strError;
                    }
                }
                else if (m_ProcessType == "DestinationConnection")
                {
                    string strError = string.Empty;
                    this.Invoke(new MethodInvoker(delegate
                    {
                        statuslabel.Text = "Please wait while creating connection";
                    }));
                    bool bIsConnect = m_destinationConnection.Connect(m_destinationCredtionals, ref strError, 10);
                    if (bIsConnect == false)
                    {
                        m_strError = strError;
                    }
                }
                else if (m_ProcessType == "EnumerateMailboxes")
                {
                    // Stop is shown only here, because the two connect tasks never read the token.
                    this.Invoke(new MethodInvoker(delegate
                    {
                        btnStopEnumeration.Visible = true;
                    }));
                    EnumerateMailboxes();
                }
            }
            catch (Exception exst)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", exst.Message, exst.StackTrace, DateTime.Now));
            }
            finally
            {
                // Runs after success, after a logged exception, and for an unknown type alike. The
                // flag is set before Close inside the same UI-thread delegate, so FormClosing sees
                // it and lets this close through.
                this.Invoke(new MethodInvoker(delegate
                {
                    m_bClosed = true;
                    Close();
                }));
            }
        }
        private void EnumerateMailboxes()
        {
            try
            {
                string strthrErrors = string.Empty;
                // Mappings run in list order. After cancellation the loop still walks the rest of
                // the list but skips each remaining item, so only the enumeration already in
                // progress has to notice the token.
                foreach (IMapping objMapping in m_Mapping)
                {
                    try
                    {
                        if (m_cancellationTokenSource.IsCancellationRequested == false)
                        {
                            string strError = string.Empty;
                            this.Invoke(new MethodInvoker(delegate
                            {
                                statuslabel.Text = "Please wait while Enumerating Mailbox(es)\r\n" + objMapping.GetSourceObject().GetName();
                            }));
                            bool bIsOK = m_SourceEnumerator.EnumrateSourceObject(null, null, null, objMapping, false, m_cancellationTokenSource, ref strError);
                            if (bIsOK == false)
                            {
                                // Errors add up across mappings. For example, if two of three
                                // mappings fail, both messages end up in the final text.
                                strthrErrors += "Error occured for " + objMapping.GetSourceObject().GetName() +
                                                "\r\nWhile Creating Connection or Enumerating Mailbox." + "\r\n" + strError;
                            }
                        }
                    }
                    catch (Exception exx)
                    {
                        // An exception for one mapping is logged and added to the text, and the
                        // loop goes on to the next mapping.
                        string strErr;
                        strErr = exx.Message;
                        strthrErrors += "Error occured while Enumerating Mailbox." + "\r\n" + strErr + "\r\n";
                        CLogger logger = CLogger.GetInstance();
                        logger.WriteErrorLog(String.Format(" {0} {1}  {2}", exx.Message, exx.StackTrace, DateTime.Now));
                    }
                }
                // Replaces the field instead of appending to it. A stopped run still reports
                // failures from mappings that ran before the stop.
                m_strError = strthrErrors;
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Meant to be read after the dialog closes. Exceptions outside the per-mailbox loop are only logged, never copied here,
        /// so an empty result does not prove the task ran.
        /// </summary>
        public void GetError(ref string strError)
        {
            strError = m_strError;
        }

        private void CImapLoadingBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks user-initiated closes such as Alt+F4 while the worker is still running.
            if (m_bClosed == false)
            {
                e.Cancel = true;
            }
        }

        private void btnStopEnumeration_Click_1(object sender, EventArgs e)
        {
            // The click already runs on the UI thread, so Invoke here runs the delegate at once.
            // Cancel only signals the token; the dialog stays open until the worker finishes and
            // closes it.
            this.Invoke(new MethodInvoker(delegate
            {
                DialogResult result = MessageBox.Show("Do you want to stop enumeration process?", m_strMessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    m_cancellationTokenSource.Cancel();
                    statuslabel.Text = "Please wait, it will take sometime\r\n to stop the enumeration process.";
                }
            }));
        }
        /// <summary>
        /// components owns the image list, so it is released here along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout, hides the Stop button and wires the Load and FormClosing
        /// handlers. The icon loaded here from resources is replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CImapLoadingBar));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolHeadinglabel = new System.Windows.Forms.Label();
            this.btnStopEnumeration = new System.Windows.Forms.Button();
            this.statuslabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageListCompanyIcon = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolHeadinglabel);
            this.panel1.Controls.Add(this.btnStopEnumeration);
            this.panel1.Controls.Add(this.statuslabel);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(466, 141);
            this.panel1.TabIndex = 7;
            // 
            // toolHeadinglabel
            // 
            this.toolHeadinglabel.AutoSize = true;
            this.toolHeadinglabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolHeadinglabel.Location = new System.Drawing.Point(5, 6);
            this.toolHeadinglabel.Name = "toolHeadinglabel";
            this.toolHeadinglabel.Size = new System.Drawing.Size(127, 15);
            this.toolHeadinglabel.TabIndex = 10;
            this.toolHeadinglabel.Text = "Email Migrator";
            // 
            // btnStopEnumeration
            // 
            this.btnStopEnumeration.BackColor = System.Drawing.Color.White;
            this.btnStopEnumeration.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this.btnStopEnumeration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStopEnumeration.Location = new System.Drawing.Point(382, 109);
            this.btnStopEnumeration.Name = "btnStopEnumeration";
            this.btnStopEnumeration.Size = new System.Drawing.Size(75, 23);
            this.btnStopEnumeration.TabIndex = 9;
            this.btnStopEnumeration.Text = "Stop";
            this.btnStopEnumeration.UseVisualStyleBackColor = false;
            this.btnStopEnumeration.Visible = false;
            this.btnStopEnumeration.Click += new System.EventHandler(this.btnStopEnumeration_Click_1);
            // 
            // statuslabel
            // 
            this.statuslabel.AutoSize = true;
            this.statuslabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statuslabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.statuslabel.Location = new System.Drawing.Point(106, 76);
            this.statuslabel.Name = "statuslabel";
            this.statuslabel.Size = new System.Drawing.Size(212, 15);
            this.statuslabel.TabIndex = 8;
            this.statuslabel.Text = "Please wait while creating connection";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(201, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(60, 53);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // imageListCompanyIcon
            // 
            this.imageListCompanyIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCompanyIcon.ImageStream")));
            this.imageListCompanyIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCompanyIcon.Images.SetKeyName(0, "Kernel-favicon.ico");
            this.imageListCompanyIcon.Images.SetKeyName(1, "48x48.ico");
            // 
            // CImapLoadingBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(476, 151);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CImapLoadingBar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Migrator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CImapLoadingBar_FormClosing);
            this.Load += new System.EventHandler(this.CImapLoadingBar_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
