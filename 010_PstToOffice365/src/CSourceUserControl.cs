using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CCommonClass;
using PstToOffice365Implementation;
using ProjectAttributes;

namespace PstToOffice365
{
    /// <summary>
    /// First wizard page: the PST/OST files and the Office 365 mailbox each one goes to. The
    /// mailboxes come from CDestinationWizard, each with the credentials it was listed with.
    /// </summary>
    public partial class CSourceUserControl : UserControl
    {
        private CProjectAttribute m_projectAttribute;
        private string m_strMessageTitle = string.Empty;
        /// <summary>
        /// One entry per added file, in grid order. A removed file is only marked bDeleted, so the
        /// grid rows match the entries that are not deleted.
        /// </summary>
        private List<CTempMapping> m_TempMappingList = new List<CTempMapping>();
        /// <summary>
        /// Every mailbox taken from the login dialog. The combo column offers their mail ids.
        /// </summary>
        private List<CDestination> m_DestinationList = new List<CDestination>();
        private const string m_strSelect = "--Select--";

        public CSourceUserControl(CProjectAttribute projectAttribute)
        {
            InitializeComponent();
            m_projectAttribute = projectAttribute;
            m_strMessageTitle = m_projectAttribute.GetMessageTitle();
        }

        private void btnAddPst_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    Title = m_strMessageTitle,
                    Filter = @"PST/OST files|*.pst;*.ost",
                    Multiselect = true,
                    RestoreDirectory = true
                };
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    AddPstFiles(openFileDialog.FileNames);
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Adds the files not listed yet (compared ignoring case) and redraws the grid.
        /// </summary>
        private void AddPstFiles(string[] files)
        {
            try
            {
                foreach (string strFile in files)
                {
                    if (!m_TempMappingList.Exists(x => !x.bDeleted && x.filepath.ToLower() == strFile.ToLower()))
                    {
                        m_TempMappingList.Add(new CTempMapping() { filepath = strFile });
                    }
                }
                showMapping();
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void btnAddDestination_Click(object sender, EventArgs e)
        {
            try
            {
                using (CDestinationWizard destinationWizard = new CDestinationWizard(m_projectAttribute))
                {
                    if (destinationWizard.ShowDialog() == DialogResult.OK)
                    {
                        // List mode hands back only the ticked entries; single mode its one entry.
                        bool bListMode = false;
                        List<CDestination> lstDestination = new List<CDestination>();
                        destinationWizard.GetSelectedType(ref bListMode);
                        if (bListMode)
                        {
                            destinationWizard.GetUserGroupList(ref lstDestination);
                        }
                        else
                        {
                            destinationWizard.GetSingleUserGroup(ref lstDestination);
                        }
                        foreach (CDestination destination in lstDestination)
                        {
                            // A mailbox listed again replaces the earlier entry, so it carries the
                            // latest credentials.
                            m_DestinationList.RemoveAll(x => x.MailId.ToLower() == destination.MailId.ToLower());
                            m_DestinationList.Add(destination);
                        }
                        showMapping();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                List<CTempMapping> lstActive = m_TempMappingList.Where(x => !x.bDeleted).ToList();
                foreach (DataGridViewRow row in showMappingdg.SelectedRows)
                {
                    lstActive[row.Index].bDeleted = true;
                }
                showMapping();
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Rebuilds the grid: one row per file not deleted, its mailbox shown when that mailbox is
        /// still offered, else "--Select--".
        /// </summary>
        private void showMapping()
        {
            try
            {
                showMappingdg.Rows.Clear();
                DataGridViewComboBoxColumn cb = (DataGridViewComboBoxColumn)showMappingdg.Columns["DestinationAccount"];
                cb.Items.Clear();
                cb.Items.Add(m_strSelect);
                foreach (CDestination destination in m_DestinationList)
                {
                    cb.Items.Add(destination.MailId);
                }
                foreach (CTempMapping tempMapping in m_TempMappingList.Where(x => !x.bDeleted))
                {
                    if (string.IsNullOrEmpty(tempMapping.DestinationAccount) || cb.Items.IndexOf(tempMapping.DestinationAccount) == -1)
                    {
                        tempMapping.DestinationAccount = null;
                        showMappingdg.Rows.Add(tempMapping.filepath, m_strSelect);
                    }
                    else
                    {
                        showMappingdg.Rows.Add(tempMapping.filepath, tempMapping.DestinationAccount);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void showMappingdg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The combo cell keeps its value in edit mode until committed, so it is committed
                // at once and CellValueChanged stores the choice.
                if (showMappingdg.IsCurrentCellDirty)
                {
                    showMappingdg.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void showMappingdg_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == showMappingdg.Columns["DestinationAccount"].Index)
                {
                    string strValue = Convert.ToString(showMappingdg.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    CTempMapping tempMapping = m_TempMappingList.Where(x => !x.bDeleted).ElementAt(e.RowIndex);
                    tempMapping.DestinationAccount = strValue == m_strSelect ? null : strValue;
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// bValid comes back true only when at least one file is listed and every listed file has
        /// a mailbox; otherwise the user is told what is missing.
        /// </summary>
        public void ValidateMapping(string strMessageTitle, ref bool bValid)
        {
            bValid = false;
            try
            {
                List<CTempMapping> lstActive = m_TempMappingList.Where(x => !x.bDeleted).ToList();
                if (lstActive.Count == 0)
                {
                    MessageBox.Show("Please add PST/OST file(s).", strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (lstActive.Exists(x => string.IsNullOrEmpty(x.DestinationAccount)))
                {
                    MessageBox.Show("Please map every PST/OST file to an Office 365 mailbox.", strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    bValid = true;
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Appends one mapping per listed file to the caller's list, which the other pages share,
        /// so it is filled in place. The file path is the source id the licence counts.
        /// </summary>
        public void GetMappedList(ref List<CMapping> lstMapping)
        {
            try
            {
                foreach (CTempMapping tempMapping in m_TempMappingList.Where(x => !x.bDeleted))
                {
                    CMapping mapping = new CMapping();
                    mapping.SourceDetail = new CSource() { SourcePath = tempMapping.filepath, SourcePstId = tempMapping.filepath };
                    mapping.DestinationDetail = m_DestinationList.Where(x => x.MailId == tempMapping.DestinationAccount).FirstOrDefault();
                    lstMapping.Add(mapping);
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
    }
}
