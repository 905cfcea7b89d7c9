/*
 * Shows the folders of each mapped source as a two-level checkable tree and collects migration
 * filter options: date range, separate target folder, timeout, skip-incremental and exclude empty
 * or deleted folders. The constructor stores the mapping list and sets defaults, and showMailboxes
 * builds the tree from that list. A user check or uncheck starts a one-shot 500 ms timer, whose
 * handler pushes the new state onto the IFolderInfo objects held in node tags. ValidateFilters and
 * ValidateSelectedFolder check the input, and GetSourceFilter copies the control state into an
 * ISourceFilter. Most methods catch exceptions and log them through CLogger instead of rethrowing,
 * so a failure returns the method's current default.
 */
using CCommonClass;
using CLoud_Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrabeRa
{
    public partial class CReviewSelectedfolder : UserControl
    {
        /// <summary>
        /// Source-to-destination mappings whose source folder lists showMailboxes turns into tree
        /// nodes.
        /// </summary>
        List<IMapping> m_SourceDestinationMapping = null;
        string m_MessageTitle = string.Empty;

        public CReviewSelectedfolder(string MessageTitle, List<IMapping> SourceDestinationMapping)
        {
            InitializeComponent();
            m_SourceDestinationMapping = SourceDestinationMapping;
            m_MessageTitle = MessageTitle;
            // The date pickers stay disabled until the date filter box is checked, and the folder
            // text box until the separate-folder box is checked.
            dateTimePickerstart.Enabled = false;
            dateTimePickerEnd.Enabled = false;
            cbSkipIncremental.Checked = true;
            tbSepratefoldertext.Enabled = false;
            // Index 6 of the ten items "2 Minutes" to "20 Minutes" is "14 Minutes", which
            // GetSourceFilter later turns into a timeout of 14.
            dpDownloadingTime.SelectedIndex = 6;
            // Both pickers start at the current date and time. The start value keeps that time
            // part, which ValidateFilters compares against.
            dateTimePickerstart.Value = DateTime.Now;
            dateTimePickerEnd.Value = DateTime.Now;
        }

        /// <summary>
        /// Keeps the separate-folder text box enabled exactly while its checkbox is checked.
        /// </summary>
        private void cbSelectSeparatefolder_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (cbSelectSeparatefolder.Checked)
                {
                    tbSepratefoldertext.Enabled = true;
                }
                else
                {
                    tbSepratefoldertext.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }

        /// <summary>
        /// Enables both date pickers together while the date filter box is checked and disables
        /// them otherwise.
        /// </summary>
        private void CbDateTime_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (CbDateTime.Checked)
                {
                    dateTimePickerstart.Enabled = true;
                    dateTimePickerEnd.Enabled = true;
                }
                else
                {
                    dateTimePickerstart.Enabled = false;
                    dateTimePickerEnd.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }

        /// <summary>
        /// Returns false at the first failing rule and puts the message in strError. strError is
        /// left untouched when everything passes. If an exception is thrown, it is logged and the
        /// method returns true.
        /// </summary>
        public bool ValidateFilters(ref string strError)
        {
            bool isValid = true;
            try
            {
                if (CbDateTime.Checked)
                {
                    // The end value is moved to 23:59:59 on its own day, so any start time on or
                    // before the end day passes. For example, start 5 Mar 10:00 and end 5 Mar
                    // 08:00 compares 10:00 with 23:59:59 and is valid, while a start on 6 Mar
                    // fails.
                    if (dateTimePickerstart.Value > dateTimePickerEnd.Value.Date + (new TimeSpan(23, 59, 59)))
                    {
                        strError = "End date must be equal or greater than Start date.";
                        isValid = false;
                        return isValid;
                    }
                }
                if (cbSelectSeparatefolder.Checked)
                {
                    // Trimming means a name made only of spaces counts as empty.
                    string strFolder = tbSepratefoldertext.Text.Trim();
                    if (string.IsNullOrEmpty(strFolder))
                    {
                        strError = "Please enter separate folder name.";
                        isValid = false;
                        return isValid;
                    }
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
            return isValid;
        }

        /// <summary>
        /// Each setter runs only when its option is on. An unchecked date filter or separate folder
        /// leaves whatever those settings already held on the filter object.
        /// </summary>
        public void GetSourceFilter(ISourceFilter m_SourceFilterObject)
        {
            try
            {
                if (CbDateTime.Checked)
                {
                    m_SourceFilterObject.SetDateModificationCheck(CbDateTime.Checked);
                    m_SourceFilterObject.SetStartDate(dateTimePickerstart.Value);
                    m_SourceFilterObject.SetEndDate(dateTimePickerEnd.Value);
                }
                if (cbSelectSeparatefolder.Checked)
                {
                    m_SourceFilterObject.SetwithfolderSeparateCheckCheck(cbSelectSeparatefolder.Checked);
                    m_SourceFilterObject.SetFullHirerachySepratefolder(tbSepratefoldertext.Text.Trim());
                }
                // The combo text, such as "14 Minutes", is split on the space and the first part,
                // "14", is parsed to an int. If parsing throws, the three setters after it are
                // skipped and the error is logged.
                string strTime = this.dpDownloadingTime.Text;
                string[] arr = strTime.Split(' ');
                m_SourceFilterObject.SetTimeOut(Convert.ToInt32(arr[0]));
                m_SourceFilterObject.SetSkipIncrementalCheck(cbSkipIncremental.Checked);
                m_SourceFilterObject.SetEmptyFolder(cbExcludeEmptyfolders.Checked);
                m_SourceFilterObject.SetDeletdFolder(cbExcludeDeletedFolders.Checked);
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch: one root per mapping whose source has a non-null,
        /// non-empty folder list, holding one child per folder. Mappings without folders get no
        /// node.
        /// </summary>
        public void showMailboxes()
        {
            try
            {
                this.showEnumeratedTreeview.Nodes.Clear();
                showEnumeratedTreeview.CheckBoxes = true;
                if (m_SourceDestinationMapping.Count > 0)
                {
                    foreach (IMapping objMapping in m_SourceDestinationMapping)
                    {
                        // A mapping that throws is logged and skipped, and the loop carries on
                        // with the remaining mappings.
                        try
                        {
                            // maxlen is the longest folder path of this source. It is used to pad
                            // paths so the item counts line up in the tree's monospaced Courier
                            // New font.
                            int maxlen = 0;
                            if (objMapping.GetSourceObject().GetFolderInfo()!=null)
                            {
                                if (objMapping.GetSourceObject().GetFolderInfo().Count > 0)
                                {
                                    foreach (IFolderInfo objFolder in objMapping.GetSourceObject().GetFolderInfo())
                                    {
                                        if (objFolder.getFolderPath().Length > maxlen)
                                            maxlen = objFolder.getFolderPath().Length;
                                    }
                                    // Roots are created checked and carry no Tag. The check
                                    // handlers rely on Parent being null to recognise them.
                                    TreeNode Node = new TreeNode
                                    {
                                        Text = objMapping.GetSourceObject().GetName(),
                                        ForeColor = Color.Navy,
                                        ImageIndex = 0,
                                        Checked = true
                                    };
                                    foreach (IFolderInfo objFolder in objMapping.GetSourceObject().GetFolderInfo())
                                    {
                                        TreeNode objSubFolder = new TreeNode();
                                        string strFolder = objFolder.getFolderPath();
                                        // The path is padded to maxlen + 5 characters. With paths
                                        // "Inbox" and "Sent Items", maxlen is 10, so both are
                                        // padded to 15 and "[count]" starts in the same column.
                                        strFolder = strFolder.PadRight(maxlen + 5);
                                        objSubFolder.Text = strFolder + "[" + objFolder.getFolderItemCount().ToString() + "]";
                                        // The IFolderInfo in Tag is what the check handlers mark
                                        // with setselected.
                                        objSubFolder.Tag = objFolder;
                                        objSubFolder.Checked = true;
                                        objSubFolder.ImageIndex = 1;
                                        objSubFolder.SelectedImageIndex = 1;
                                        // The tooltip trims the padding off again, leaving just
                                        // the path and the count.
                                        objSubFolder.ToolTipText = strFolder.Trim() + "[" + objFolder.getFolderItemCount().ToString() + "]";
                                        Node.Nodes.Add(objSubFolder);
                                    }
                                    this.showEnumeratedTreeview.Nodes.Add(Node);
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            CLogger objLogger = CLogger.GetInstance();
                            objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                            
                        }
                    }
                    this.showEnumeratedTreeview.ExpandAll();
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }

        /// <summary>
        /// Returns true as soon as any child folder under any root is checked. A checked root with
        /// no checked children does not count, and an empty tree gives false.
        /// </summary>
        public bool ValidateSelectedFolder()
        {
            bool blnSelected = false;
            try
            {
                if (showEnumeratedTreeview.Nodes.Count > 0)
                {
                    foreach (TreeNode rootNode in showEnumeratedTreeview.Nodes)
                    {
                        // Both branches run the same scan of the children, so the root's own check
                        // state does not change the result.
                        if (rootNode.Checked)
                        {
                            foreach (TreeNode childNode in rootNode.Nodes)
                            {
                                if (childNode.Checked)
                                {
                                    blnSelected = true;
                                    return blnSelected;
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                if (rootNode.Nodes.Count > 0)
                                {
                                    foreach (TreeNode childNode in rootNode.Nodes)
                                    {
                                        if (childNode.Checked)
                                        {
                                            blnSelected = true;
                                            return blnSelected;
                                        }
                                    }
                                }
                            }
                            catch (Exception Ex)
                            {
                                // An exception while scanning an unchecked root is swallowed
                                // without logging, and the loop moves on to the next root.
                                string strMessage = Ex.Message;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
            return blnSelected;
        }

        /// <summary>
        /// Only mouse or keyboard changes start a timer. Checked values set in code raise
        /// AfterCheck with an Unknown action, so the propagation in TimerEventProcessor does not
        /// schedule more timers.
        /// </summary>
        private void showEnumeratedTreeview_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                {
                    // A new Windows Forms timer is made for each user click and carries the
                    // clicked node in its Tag. It ticks on the UI thread, so the tree can be
                    // changed safely in its handler.
                    Timer newTimer = new Timer();
                    newTimer.Tag = e.Node;
                    newTimer.Tick += new EventHandler(TimerEventProcessor);
                    newTimer.Interval = 500;
                    newTimer.Start();
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }

        /// <summary>
        /// Stops the timer first so each timer fires only once. It then applies the clicked node's
        /// final check state.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                ((Timer)myObject).Stop();
                TreeNode treeNode = (TreeNode)((Timer)myObject).Tag;
                // Toggling Checked and setting it back leaves the state as the user left it. Each
                // assignment raises AfterCheck with a non-user action.
                bool ischecked = treeNode.Checked;
                treeNode.Checked = !ischecked;
                treeNode.Checked = ischecked;
                // An unchecked root clears all of its children. An unchecked child deselects only
                // its own folder. A checked node of either kind goes to CheckTreeNode. Changing a
                // child never updates its root's checkbox.
                if (!treeNode.Checked)
                {
                    if (treeNode.Parent == null)
                    {
                        UnCheckChildNode(treeNode);
                    }
                    else
                    {
                        IFolderInfo objUser = (IFolderInfo)treeNode.Tag;
                        objUser.setselected(false);
                        treeNode.Checked = false;
                    }
                }
                else
                {
                    CheckTreeNode(treeNode);
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }

        /// <summary>
        /// Works depth-first, so descendants are cleared before the node itself. A root is left as
        /// the user set it, because it has no IFolderInfo tag to update.
        /// </summary>
        private void UnCheckChildNode(TreeNode treeNode)
        {
            try
            {
                foreach (TreeNode node in treeNode.Nodes)
                {
                    UnCheckChildNode(node);
                }
                if (treeNode.Parent == null)
                {
                    return;
                }
                IFolderInfo objFolder = (IFolderInfo)treeNode.Tag;
                objFolder.setselected(false);
                treeNode.Checked = false;
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }
        /// <summary>
        /// A root is only walked through to reach its children. Every non-root node is checked,
        /// marked selected on its IFolderInfo and then has its own children walked. The tree built
        /// by showMailboxes is two levels deep, so the children have nothing further to walk.
        /// </summary>
        private void CheckTreeNode(TreeNode treeNode)
        {
            try
            {
                if (treeNode.Parent == null)
                {
                    foreach (TreeNode node in treeNode.Nodes)
                    {
                        CheckTreeNode(node);
                    }
                    return;
                }
                treeNode.Checked = true;
                IFolderInfo objFolder = (IFolderInfo)treeNode.Tag;
                objFolder.setselected(true);
                foreach (TreeNode node in treeNode.Nodes)
                {
                    CheckTreeNode(node);
                }
            }
            catch (Exception Ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(@" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now));
                
            }
        }
    }
}
