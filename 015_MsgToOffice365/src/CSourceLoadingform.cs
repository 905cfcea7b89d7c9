using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CLoud_Interfaces;

namespace MsgToOffice365
{
    /// <summary>
    /// Discription : Loading form that enumerates the MSG/EML folders of the selected source
    /// folder off the UI thread, then closes itself. bIsParent is true for the root folder, which
    /// is listed itself ahead of its subfolders.
    /// </summary>
    public partial class CSourceLoadingform : Form
    {
        private ISourceEnumerator m_sourceEnumerator;
        private ISourceObject m_sourceObject;
        private bool m_bIsParent;
        private string m_strError = string.Empty;
        private List<ISourceObject> m_EnumeratedList = new List<ISourceObject>();
        private CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();

        public CSourceLoadingform(ISourceEnumerator sourceEnumerator, ISourceObject sourceObject, bool bIsParent, ProjectAttributes.CProjectAttribute m_projectAttribute)
        {
            InitializeComponent();
            m_sourceEnumerator = sourceEnumerator;
            m_sourceObject = sourceObject;
            m_bIsParent = bIsParent;
            toolHeadinglabel.Text = m_projectAttribute.GetMessageTitle();
            Text = m_projectAttribute.GetWizardTitle();
            Bitmap icon = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr intPtr = icon.GetHicon();
            this.Icon = System.Drawing.Icon.FromHandle(intPtr);
        }

        private void CSourceLoadingform_Load(object sender, EventArgs e)
        {
            Thread tr = new Thread(GetData);
            tr.Start();
        }

        private void GetData()
        {
            try
            {
                string strError = string.Empty;
                // A false return with no message (a subfolder without subfolders) is no error.
                m_sourceEnumerator.EnumrateSourceObject(null, m_sourceObject, m_EnumeratedList, null, m_bIsParent, m_cancellationTokenSource, ref strError);
                m_strError = strError;
            }
            catch (Exception ex)
            {
                m_strError = ex.Message;
                CCommonClass.CLogger objLogWriter = CCommonClass.CLogger.GetInstance();
                objLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
            finally
            {
                this.Invoke((MethodInvoker)delegate
                {
                    // Release the window.
                    Close();
                });
            }
        }

        public string GetError()
        {
            return m_strError;
        }

        /// <summary>
        /// Adds the enumerated folders to the caller's list.
        /// </summary>
        public void GetEnumeratedList(List<ISourceObject> sourceObjectList)
        {
            sourceObjectList.AddRange(m_EnumeratedList);
        }
    }
}
