using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CCommonClass;
using PstToOffice365Implementation;

namespace PstToOffice365
{
    /// <summary>
    /// Third wizard page: the folders enumerated from each mapped file, as a tree to tick, and
    /// the item types and filters of the job. The IMAP wizard's CReviewSelectedfolder does the
    /// same for mailboxes.
    /// </summary>
    public partial class CReviewSelectedFolderUserControl : UserControl
    {
        private List<CMapping> m_MappedList = null;

        public CReviewSelectedFolderUserControl(List<CMapping> MappedList)
        {
            InitializeComponent();
            m_MappedList = MappedList;
            // The date pickers and the separate-folder box stay disabled until their check boxes
            // are ticked.
            dateTimePickerstart.Enabled = false;
            dateTimePickerEnd.Enabled = false;
            cbSkipIncremental.Checked = true;
            tbSepratefoldertext.Enabled = false;
            // Index 6 is "14 Minutes" in the designer list.
            dpDownloadingTime.SelectedIndex = 6;
            dateTimePickerstart.Value = DateTime.Now;
            dateTimePickerEnd.Value = DateTime.Now;
        }

        private void cbSelectSeparatefolder_CheckedChanged(object sender, EventArgs e)
        {
            tbSepratefoldertext.Enabled = cbSelectSeparatefolder.Checked;
        }

        private void CbDateTime_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePickerstart.Enabled = CbDateTime.Checked;
            dateTimePickerEnd.Enabled = CbDateTime.Checked;
        }

        /// <summary>
        /// One root node per mapped file (its image is the file's PST/OST index), one child per
        /// enumerated folder with its item count; everything starts ticked.
        /// </summary>
        public void showEnumeratedList()
        {
            try
            {
                showEnumeratedTreeview.Nodes.Clear();
                foreach (CMapping mapping in m_MappedList)
                {
                    try
                    {
                        int maxlen = 0;
                        foreach (CfolderDetails folder in mapping.SourceDetail.Folders)
                        {
                            if (folder.FolderName.Length > maxlen)
                                maxlen = folder.FolderName.Length;
                        }
                        TreeNode Node = new TreeNode
                        {
                            Text = Path.GetFileName(mapping.SourceDetail.SourcePath) + "  ->  " + mapping.DestinationDetail.MailId,
                            ForeColor = Color.Navy,
                            ImageIndex = mapping.SourceDetail.IImageIndex,
                            SelectedImageIndex = mapping.SourceDetail.IImageIndex,
                            ToolTipText = mapping.SourceDetail.SourcePath,
                            Checked = true
                        };
                        foreach (CfolderDetails folder in mapping.SourceDetail.Folders)
                        {
                            // Paths are padded so the counts line up in the Courier New tree.
                            string strFolder = folder.FolderName.PadRight(maxlen + 5);
                            TreeNode objSubFolder = new TreeNode
                            {
                                Text = strFolder + "[" + folder.itemCount.ToString() + "]",
                                Tag = folder,
                                Checked = true,
                                ImageIndex = folder.iImageIndex,
                                SelectedImageIndex = folder.iImageIndex,
                                ToolTipText = folder.FolderName + "[" + folder.itemCount.ToString() + "]"
                            };
                            Node.Nodes.Add(objSubFolder);
                        }
                        showEnumeratedTreeview.Nodes.Add(Node);
                    }
                    catch (Exception ex)
                    {
                        CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                    }
                }
                showEnumeratedTreeview.ExpandAll();
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void showEnumeratedTreeview_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Only a user's tick cascades to the folders of a file; the changes made here
                // come back as TreeViewAction.Unknown and stop.
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                {
                    foreach (TreeNode node in e.Node.Nodes)
                    {
                        node.Checked = e.Node.Checked;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// True when any folder of any file is ticked.
        /// </summary>
        public bool bValidate()
        {
            try
            {
                foreach (TreeNode rootNode in showEnumeratedTreeview.Nodes)
                {
                    foreach (TreeNode childNode in rootNode.Nodes)
                    {
                        if (childNode.Checked)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            return false;
        }

        /// <summary>
        /// Returns at the first failing rule with its message in strError.
        /// </summary>
        public bool ValidateFilter(ref string strError)
        {
            try
            {
                if (!cbEmail.Checked && !cbContact.Checked && !cbCalendar.Checked && !cbTask.Checked)
                {
                    strError = "Please select any item type.";
                    return false;
                }
                if (CbDateTime.Checked)
                {
                    // The end date counts up to 23:59:59 of its own day.
                    if (dateTimePickerstart.Value > dateTimePickerEnd.Value.Date + (new TimeSpan(23, 59, 59)))
                    {
                        strError = "End date must be equal or greater than Start date.";
                        return false;
                    }
                }
                if (cbSelectSeparatefolder.Checked)
                {
                    if (string.IsNullOrEmpty(tbSepratefoldertext.Text.Trim()))
                    {
                        strError = "Please enter separate folder name.";
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            return true;
        }

        /// <summary>
        /// Marks each enumerated folder included or not as its node is ticked.
        /// </summary>
        public void ReadTreeNode()
        {
            try
            {
                foreach (TreeNode rootNode in showEnumeratedTreeview.Nodes)
                {
                    foreach (TreeNode childNode in rootNode.Nodes)
                    {
                        ((CfolderDetails)childNode.Tag).bIncluded = childNode.Checked;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Fills the job's filters. The date filter is left null when it is not ticked, which the
        /// migration reads as no date limit.
        /// </summary>
        public void GetSelectedFilters(CFilters filters)
        {
            try
            {
                filters.ItemFilter = new Citems
                {
                    Email = cbEmail.Checked,
                    Contact = cbContact.Checked,
                    Calendar = cbCalendar.Checked,
                    Task = cbTask.Checked
                };
                filters.DateFilter = null;
                if (CbDateTime.Checked)
                {
                    filters.DateFilter = new CDate { StartDate = dateTimePickerstart.Value.Date, EndDate = dateTimePickerEnd.Value.Date + (new TimeSpan(23, 59, 59)) };
                }
                filters.SeparateFolder = cbSelectSeparatefolder.Checked ? tbSepratefoldertext.Text.Trim() : string.Empty;
                filters.ExcludeEmptyFolder = cbExcludeEmptyfolders.Checked;
                filters.ExcludeDeletedFolder = cbExcludeDeletedFolders.Checked;
                filters.SkipIncremental = cbSkipIncremental.Checked;
                // Items read like "14 Minutes"; the number before the space is the timeout.
                filters.UploadingTime = Convert.ToInt32(dpDownloadingTime.Text.Split(' ')[0]);
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
    }
}
