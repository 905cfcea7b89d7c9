using System;
using System.Windows.Forms;

namespace PstToOffice365
{
    /// <summary>
    /// The single-mailbox page of CDestinationWizard: one mail id and its type. The type strings
    /// are the ones the list page gives its entries ("UserMailbox", "Group").
    /// </summary>
    public partial class CSingleMailboxUserControl : UserControl
    {
        public CSingleMailboxUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands back the trimmed mail id and the chosen type. An empty mail id means nothing was
        /// entered.
        /// </summary>
        public void GetUserEmailId(ref string strMailId, ref string strType)
        {
            try
            {
                strMailId = tbMailId.Text.Trim();
                strType = ComboType.Text;
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
    }
}
