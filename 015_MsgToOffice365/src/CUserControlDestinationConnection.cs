/*
 * Hosts one credential sub-control inside a panel and forwards authentication, credential
 * retrieval and saving calls to it by dynamic dispatch. setModule must run first. Only the
 * MSGEML_To_OFFICE365 module creates the hosted control, and until then m_form is null, so each
 * forwarding method ends in its catch block. Exceptions in every method are written through the
 * CLogger singleton and are not passed on to the caller.
 */
using CLoud_Interfaces;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MsgToOffice365
{
    public class CUserControlDestinationConnection : UserControl
    {
        private IContainer components = null;
        CCommonClass.CModules m_SelectedModule;
        /// <summary>
        /// Hosted control that every forwarding method calls dynamically; null until setModule
        /// picks a module that creates one.
        /// </summary>
        UserControl m_form;
        private Panel ParentPanel;

        /// <summary>
        /// Title handed to the hosted control when credentials are saved.
        /// </summary>
        string m_strMessageTitle;
        public CUserControlDestinationConnection(string strMessageTitle)
        {
            InitializeComponent();
            m_strMessageTitle = strMessageTitle;
        }

        #region Changing Grid Based on Source
        /// <summary>
        /// Any other module value leaves m_form and the panel unchanged, so a control hosted
        /// earlier stays in place.
        /// </summary>
        public void setModule(CCommonClass.CModules SelectedModule)
        {
            try
            {
                m_SelectedModule = SelectedModule;
                if (m_SelectedModule == CCommonClass.CModules.MSGEML_To_OFFICE365)
                {
                    // Each matching call builds a fresh authentication control, so whatever was
                    // entered in an earlier instance is not carried over.
                    m_form = new CUserControlOffice365Authentication();
                    showform(m_form);
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlDestinationConnection.cs", "setModule", 45);
            }
        }

        /// <summary>
        /// Clearing before adding leaves exactly one child in ParentPanel, and Dock Fill makes that
        /// child take the panel's whole area.
        /// </summary>
        private void showform(UserControl form)
        {
            try
            {
                form.Dock = DockStyle.Fill;
                ParentPanel.Controls.Clear();
                ParentPanel.Controls.Add(form);
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlDestinationConnection.cs", "showform", 60);
            }

        }
        #endregion

        /// <summary>
        /// The call is bound at run time by member name, so the hosted control only needs a
        /// GetCredentialAuthenticate method with a matching signature, not a shared interface. If
        /// it fails, for example because m_form is null or the method is missing, rstrErr gets the
        /// exception message and the result is false.
        /// </summary>
        public bool GetAuthenticate(IDestinationConnection DestinationConnection, ref string rstrErr)
        {
            try
            {
                return ((dynamic)m_form).GetCredentialAuthenticate(DestinationConnection, ref rstrErr);
            }
            catch (Exception ex)
            {
                rstrErr = ex.Message;
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlDestinationConnection.cs", "GetAuthenticate", 76);
            }
            return false;
        }

        /// <summary>
        /// Returns the hosted control's credentials, or null when the dynamic call throws.
        /// </summary>
        public IDestinationCredtionals GetCredtional()
        {
            try
            {
                return ((dynamic)m_form).GetCretionals();
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlDestinationConnection.cs", "GetCredtional", 92);
                return null;
            }
        }

        /// <summary>
        /// Failures are only logged, so the caller gets no sign that saving did not happen.
        /// </summary>
        public void SaveCredtionals()
        {
            try
            {
                ((dynamic)m_form).SaveCredtionals(m_strMessageTitle);
            }
            catch(Exception ex)
            {
                CCommonClass.CLogger LoggerObj = CCommonClass.CLogger.GetInstance();
                LoggerObj.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "D:\\Projects\\ProjectAtSVN223\\srcOfCloudBackup\\OtherProjects\\TorriVio\\MsgToOffice365\\CUserControlDestinationConnection.cs", "SaveCredtionals", 108);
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
        /// ParentPanel sits 3 pixels inside the control and is sized to nearly fill it.
        /// </summary>
        private void InitializeComponent()
        {
            this.ParentPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ParentPanel
            // 
            this.ParentPanel.Location = new System.Drawing.Point(3, 3);
            this.ParentPanel.Name = "ParentPanel";
            this.ParentPanel.Size = new System.Drawing.Size(988, 482);
            this.ParentPanel.TabIndex = 0;
            // 
            // CUserControlDestinationConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.ParentPanel);
            this.Name = "CUserControlDestinationConnection";
            this.Size = new System.Drawing.Size(993, 488);
            this.ResumeLayout(false);
        }

    }
}
