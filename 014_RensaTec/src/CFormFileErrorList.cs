/*
 * Shows an error text in a read-only dialog: the constructor stores the text and sets the title
 * and icon from the project attribute object, and the Load event copies the text into the rich
 * text box through ShowError.
 */
using System;
using System.Windows.Forms;
using CCommonClass;
using ProjectAttributes;
using System.Drawing;

namespace RensaTec
{
    public partial class CFormFileErrorList : Form
    {
        private string m_strError = string.Empty;
        CProjectAttribute m_projectAttribute = null;

        public CFormFileErrorList(string strErrror)
        {
            this.InitializeComponent();
            m_projectAttribute = CProjectAttribute.GetObject();
            this.Text = m_projectAttribute.GetProjectTitle();
            m_strError = strErrror;
            // GetIconIndex picks one of the image list's two images, which is scaled to 48 by 48
            // pixels for the window icon.
            Bitmap largeIcon = new Bitmap(this.imageListCompanyIcon.Images[(int)(m_projectAttribute.GetIconIndex())],new Size(48,48));
            IntPtr Hicon = largeIcon.GetHicon();
            this.Icon = System.Drawing.Icon.FromHandle(Hicon);
        }
        /// <summary>
        /// Errors are logged, not thrown.
        /// </summary>
        public void ShowError()
        {
            try
            {
                m_richTextBoxErrorDetail.Text = m_strError;
            }
            catch (Exception excep)
            {
                string strException = excep.Message;
                // Joins the messages down the inner-exception chain; the stack trace that gets
                // logged is the innermost exception's.
                while (excep.InnerException != null)
                {
                    excep = excep.InnerException;
                    strException += excep.Message;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, excep.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Escape also closes the dialog, since this button is the form's CancelButton.
        /// </summary>
        private void m_CloseBtn_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception excep)
            {
                string strException = excep.Message;
                while (excep.InnerException != null)
                {
                    excep = excep.InnerException;
                    strException += excep.Message;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, excep.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The text is filled in on load rather than in the constructor.
        /// </summary>
        private void CFormFileErrorList_Load(object sender, EventArgs e)
        {
            
            ShowError();
        }
    }
}
