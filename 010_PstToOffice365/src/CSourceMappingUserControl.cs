using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CCommonClass;
using PstToOffice365Implementation;

namespace PstToOffice365
{
    /// <summary>
    /// Second wizard page: shows the mapping the first page made, read-only, before the files are
    /// enumerated. It holds the wizard's own list, which the wizard refills in place.
    /// </summary>
    public partial class CSourceMappingUserControl : UserControl
    {
        private List<CMapping> m_MappedList = null;

        public CSourceMappingUserControl(List<CMapping> MappedList)
        {
            InitializeComponent();
            m_MappedList = MappedList;
        }

        public void ShowMappedList()
        {
            try
            {
                showMappedListdg.Rows.Clear();
                foreach (CMapping mapping in m_MappedList)
                {
                    showMappedListdg.Rows.Add(mapping.SourceDetail.SourcePath, mapping.DestinationDetail.MailId, mapping.DestinationDetail.Type);
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
    }
}
