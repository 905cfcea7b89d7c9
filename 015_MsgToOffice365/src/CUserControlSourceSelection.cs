/*
 * Lets the user pick MSG/EML sources either as a folder tree or as a list of single files, and
 * hands the chosen source objects to the caller. Two panels sit at the same location and size, and
 * the radio buttons switch between them by sending the other one to the back, clearing
 * m_SelectedObjectPathList on each switch. In folder mode a modal loading form enumerates folders
 * into a checkbox tree; subfolders are loaded on expand through '...' placeholder nodes and reset
 * to a placeholder on collapse, while each user check click starts a 500 ms timer that cascades
 * the new state to descendants. In file mode a file dialog adds file objects, skipping duplicates,
 * to the list that backs the grid. Callers use bValidate to confirm something is selected and
 * ReturnSelctedListObject to collect it, which in folder mode rebuilds the list from the checked
 * tree nodes.
 */
using CLoud_Interfaces;
using CCommonClass;
using MsgToOffice365Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using ProjectAttributes;

namespace MsgToOffice365
{
    public partial class CUserControlSourceSelection : UserControl
    {
        /// <summary>
        /// Passed to every loading form; replaced by a new folder enumerator each time folder mode
        /// is reselected.
        /// </summary>
        ISourceEnumerator m_sourceEnumerator;
        /// <summary>
        /// Folder object for the current path: ShowFolderDialog replaces it only on a confirmed
        /// pick, and AfterExpand reuses the same instance by overwriting its path with the expanded
        /// folder's path before each enumeration.
        /// </summary>
        ISourceObject m_sourceObject;

        string m_strMessageTitle;
        CProjectAttribute m_projectAttribute;

        /// <summary>
        /// Selection handed to callers. In file mode it holds the picked file objects and is what
        /// the grid shows; in folder mode it stays empty until getSelectedfolderPath rebuilds it
        /// from checked nodes. ReturnSelctedListObject hands out this same list instance.
        /// </summary>
        public List<ISourceObject> m_SelectedObjectPathList = new List<ISourceObject>();
        /// <summary>
        /// Root path stored as a string when a folder is chosen, since m_sourceObject's path is
        /// overwritten on every node expansion.
        /// </summary>
        private string m_RootFolderPath = string.Empty;

        public CUserControlSourceSelection(CProjectAttribute projectAttribute)
        {
            // The designer sets folderRb.Checked before it attaches folderRb_CheckedChanged, so
            // the folder-mode setup below is done here directly; projectAttribute is used at once
            // and must not be null.
            InitializeComponent();
            m_sourceEnumerator = new CSource_FolderObjectEnumrator();
            m_strMessageTitle = projectAttribute.GetMessageTitle();
            m_projectAttribute = projectAttribute;
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void folderRb_CheckedChanged(object sender, EventArgs e)
        {
            if (folderRb.Checked)
            {
                // Any files picked in file mode are discarded, and sending filepanel to the back
                // leaves folderPanel, which occupies the same area, on top.
                m_SelectedObjectPathList.Clear();
                sourcefiledg.Rows.Clear();
                m_sourceEnumerator = new CSource_FolderObjectEnumrator();
                filepanel.SendToBack();
            }
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // from this folder path the folder structure is enumerated and shown in the tree view.
                ISourceObject previousSourceObject = m_sourceObject;
                // ShowFolderDialog replaces m_sourceObject only on OK with a nonblank path, so an
                // unchanged reference means the dialog was cancelled and the steps below are
                // skipped.
                ShowFolderDialog();

                if (m_sourceObject != previousSourceObject && !string.IsNullOrEmpty(m_sourceObject.GetPath()?.ToString()))
                {
                    m_RootFolderPath = m_sourceObject.GetPath();
                    FolderPathTb.Text = m_RootFolderPath;

                    List<ISourceObject> sourceObjectList = new List<ISourceObject>();
                    string strErrorMessage = string.Empty;
                    // Root enumeration uses the true flag; node expansion passes false. Errors and
                    // results are read only after the modal ShowDialog returns.
                    CSourceLoadingform gifform = new CSourceLoadingform(m_sourceEnumerator, m_sourceObject, true, m_projectAttribute);
                    gifform.ShowDialog();
                    strErrorMessage = gifform.GetError();
                    // An error is reported but does not stop the flow; whatever was enumerated is
                    // still shown.
                    if (!string.IsNullOrEmpty(strErrorMessage))
                    {
                        MessageBox.Show(strErrorMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    gifform.GetEnumeratedList(sourceObjectList);// obj list
                    if (sourceObjectList.Count > 0)
                    {
                        ShowFolderInTreeView(sourceObjectList);
                    }
                    else
                    {
                        // Clearing here removes a tree left over from an earlier root, so the tree
                        // never shows a root different from FolderPathTb.
                        SourceFolderTreeview.Nodes.Clear();
                        MessageBox.Show($"There is no folder which contains MSG/EML files", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged with message, stack trace and time, never rethrown;
                // every method in this class follows the same pattern, so a failure leaves the UI
                // in whatever state it had reached.
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
        private void ShowFolderDialog()
        {
            try
            {
                // The using block disposes the dialog; m_sourceObject is left untouched on Cancel
                // or a blank path.
                using (var fbd = new FolderBrowserDialog())
                {
                    fbd.Description = "Select Root folder of MSG/EML";
                    DialogResult result = fbd.ShowDialog();

                    if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                    {
                        m_sourceObject = new CSource_FolderObject();
                        m_sourceObject.SetPath(fbd.SelectedPath);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        private void ShowFolderInTreeView(List<ISourceObject> SourceObjectList)
        {
            try
            {
                // Expects element 0 to be the chosen root and the rest its direct subfolders, all
                // of type CSource_FolderObject. The root node is added to the tree only at the
                // end, so a failing cast leaves the tree empty after the Clear.
                SourceFolderTreeview.Nodes.Clear();
                SourceFolderTreeview.CheckBoxes = true;

                TreeNode finalRootNode = new TreeNode();
                CSource_FolderObject rootobj = (CSource_FolderObject)SourceObjectList[0];
                // Root label is the full path followed by " [count]"; PadRight(5) pads only paths
                // shorter than five characters.
                finalRootNode.Text = SourceObjectList[0].GetPath().PadRight(5) + " [" + SourceObjectList[0].GetItemCount().ToString() + "]"; ;
                // Nodes are configured before they are added to the tree, so these Checked
                // assignments raise no AfterCheck.
                finalRootNode.Checked = true;
                finalRootNode.ImageIndex = 0;

                finalRootNode.Tag = rootobj;
                int count = 0;
                int maxlen = 0;

                // for loop to just get path length of biggest folder name 
                // so that item count will be aligned properly.
                foreach (ISourceObject sourceObj in SourceObjectList)
                {
                    CSource_FolderObject obj = (CSource_FolderObject)sourceObj;
                    // The widest folder name, root included, sets a common column for the counts.
                    if (Path.GetFileName(obj.GetPath()).Length > maxlen)
                    {
                        maxlen = Path.GetFileName(obj.GetPath()).Length;
                    }
                }
                // for loop to create child folder structure from enumerated list.
                foreach (ISourceObject sourceObj in SourceObjectList)
                {
                    // Element 0 is the root built above, so only the first pass is skipped.
                    if (count == 0)
                    {
                        count++;
                        continue;// escape root folder
                    }
                    CSource_FolderObject obj = (CSource_FolderObject)sourceObj;
                    TreeNode ChildNode = new TreeNode();
                    // Example: names "Inbox" (5) and "Archive" (7) give maxlen 7, so "Inbox" is
                    // padded to 12 characters and then "[3]" is appended; the designer's Courier
                    // New font lines the counts up in one column.
                    ChildNode.Text = Path.GetFileName(obj.GetPath()).PadRight(maxlen + 5) + "[" + obj.GetItemCount().ToString() + "]";
                    ChildNode.Tag = obj;
                    ChildNode.Checked = true;
                    ChildNode.ImageIndex = 0;

                    // The "..." placeholder gives the node an expand glyph; AfterExpand swaps it
                    // for the real subfolders when the user opens the node.
                    TreeNode ChildNode1 = new TreeNode();
                    ChildNode1.Text = "...";
                    ChildNode1.ImageIndex = 0;
                    ChildNode.Nodes.Add(ChildNode1);
                    finalRootNode.Nodes.Add(ChildNode);
                }

                SourceFolderTreeview.Nodes.Add(finalRootNode);
                // Expanding the root raises AfterExpand, which returns at once for a node without
                // a parent.
                finalRootNode.Expand();
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        /// <summary>
        /// EnumerateRootFolder-Method to enumerate all folders in the root folder which contain eml/msg.
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns> list of folders</returns>
        private List<string> EnumerateRootFolder(string strPath)
        {
            // Recursive: an immediate subfolder of strPath is kept when it holds .eml or .msg
            // files directly or when any folder beneath it qualifies, and only those immediate
            // subfolders are returned. Example: if Root\A holds no mail but Root\A\B holds .msg
            // files, the result for Root is [Root\A].
            List<string> finalPath = new List<string>();
            try
            {
                // It will enumerate all folders into the folder.
                List<string> directories = Directory.EnumerateDirectories(strPath, "*",
                    SearchOption.TopDirectoryOnly).ToList();


                if (directories.Count > 0)
                {
                    // It will enumerate all sub folders into all folders.
                    foreach (var item in directories)
                    {
                        if (Directory.GetFiles(item, "*.eml").Length != 0 || Directory.GetFiles(item, "*.msg").Length != 0)
                        {
                            finalPath.Add(item);
                        }
                        else
                        {
                            //it will return all folders into sub folders.
                            List<string> lstfoldr = EnumerateRootFolder(item);
                            // A failing recursive call logs its own exception and returns whatever
                            // it had collected, so an unreadable subtree counts as empty when it
                            // found nothing first.
                            if (lstfoldr.Count > 0)
                            {
                                finalPath.Add(item);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
            return finalPath;
        }

        private void filesrb_CheckedChanged(object sender, EventArgs e)
        {
            if (filesrb.Checked)
            {
                // Any folder selection built earlier is discarded, and sending folderPanel to the
                // back shows filepanel, which occupies the same area.
                m_SelectedObjectPathList.Clear();
                folderPanel.SendToBack();
            }
        }

        private void TimerEventProcessor(object myObject, EventArgs myEventArgs)
        {
            try
            {
                ((Timer)myObject).Stop();
                //it implemets after checking a treenode in treeview( this delay is 500 ms).
                TreeNode treenode = (TreeNode)((Timer)myObject).Tag;
                // The node comes from the timer's Tag, and the timer was stopped first so it fires
                // only once. Flipping Checked and restoring it leaves the user's state in place;
                // each assignment raises AfterCheck with action Unknown, which
                // SourceFolderTreeview_AfterCheck ignores, so no further timer starts.
                bool check = treenode.Checked;
                treenode.Checked = !check;
                treenode.Checked = check;
                CSource_FolderObject obj = (CSource_FolderObject)treenode.Tag;
                // Cascades run only over nodes currently loaded in the tree; folders still behind
                // a '...' placeholder take their parent's state later, when AfterExpand loads
                // them.
                if (!treenode.Checked)
                {
                    if (treenode.Parent == null)
                    {
                        //if root node unchecked then all child will be uncheked.
                        UnCheckChildNode(treenode);
                    }
                    else
                    {
                        // if selected node unchecked then all child nodes will be unchecked
                        // and the selected node stays unchecked.
                        UnCheckChildNode(treenode);
                        // For a non-root node the descendants are cleared first, then the node is
                        // set unchecked again.
                        treenode.Checked = false;
                    }
                }
                else
                {
                    //checking the parent node if checkbox is checked then all child will be checked automatically.
                    CheckTreeNode(treenode);
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        public int GetSelectedItemCount()
        {
            int count = 0;
            try
            {
                // In folder mode the list holds folder objects only after ReturnSelctedListObject
                // has rebuilt it, so before that the sum is 0. Example: two checked folders with
                // counts 4 and 6 give 10.
                if (folderRb.Checked)
                {
                    foreach (var sourceObject in m_SelectedObjectPathList)
                    {
                        CSource_FolderObject obj = (CSource_FolderObject)sourceObject;
                        int itemcount = obj.GetItemCount();
                        count += itemcount;
                    }
                }
                else if (filesrb.Checked)
                {
                    // In file mode each entry is one file, so the count equals the number of
                    // entries; with neither radio button checked the result is 0.
                    count = m_SelectedObjectPathList.Count;
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }

            return count;
        }
        #region Private Fuction to Check and Uncheck Node               
        private void UnCheckChildNode(TreeNode treeNode)
        {
            try
            {
                // The placeholder has no folder object behind it, so recursion stops here.
                if (treeNode.Text == "...")//to skip the placeholder node.
                {
                    return;
                }

                // Children are cleared before the node itself; the root returns after recursing,
                // so its own box keeps whatever state it had.
                foreach (TreeNode item in treeNode.Nodes)
                {
                    UnCheckChildNode(item);
                }
                if (treeNode.Parent == null)//to skip the root node.
                {
                    return;
                }
                CSource_FolderObject obj = (CSource_FolderObject)treeNode.Tag;
                // A programmatic change raises AfterCheck with action Unknown, which starts no
                // timer.
                treeNode.Checked = false;
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        private void CheckTreeNode(TreeNode treeNode)
        {
            try
            {
                // The root's own box is not set; only its descendants are checked.
                if (treeNode.Parent == null)
                {
                    foreach (TreeNode item in treeNode.Nodes)
                    {
                        CheckTreeNode(item);
                    }
                    return;
                }
                // Placeholder "..." nodes under collapsed folders get checked too;
                // GetSelectedChildNode stops at them, so they never reach the selection.
                treeNode.Checked = true;
                CSource_FolderObject obj = (CSource_FolderObject)treeNode.Tag;
                foreach (TreeNode item in treeNode.Nodes)
                {
                    CheckTreeNode(item);
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
        private void CheckParent(TreeNode treeNode)
        {
            try
            {
                // Walks Parent links up to the root and then returns; it changes no node's state.
                if (treeNode.Parent == null)
                {
                    return;
                }
                CSource_FolderObject obj = (CSource_FolderObject)treeNode.Tag;
                CheckParent(treeNode.Parent);
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
        #endregion Private Fuction 
        private void SourceFolderTreeview_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The root's children come from ShowFolderInTreeView, so expanding the root
                // enumerates nothing.
                if (e.Node.Parent == null)
                {
                    return;
                }
                CSource_FolderObject obj = (CSource_FolderObject)e.Node.Tag;
                // from this folder path the sub folder structure is enumerated and added to the expanded node.
                List<ISourceObject> sourceObjectList = new List<ISourceObject>();
                string strErrorMessage = string.Empty;
                // Overwrites the shared m_sourceObject's path with the expanded folder's path
                // before it is handed to the loading form.
                m_sourceObject.SetPath(obj.GetPath());//setfolder path for loading sub folders here.
                CSourceLoadingform gifform = new CSourceLoadingform(m_sourceEnumerator, m_sourceObject, false, m_projectAttribute);
                gifform.ShowDialog();
                strErrorMessage = gifform.GetError();
                if (!string.IsNullOrEmpty(strErrorMessage))
                {
                    MessageBox.Show(strErrorMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                gifform.GetEnumeratedList(sourceObjectList);// obj list

                // Removes the placeholder and any older children; if enumeration found nothing,
                // the node is left with no children and shows no expand glyph.
                e.Node.Nodes.Clear();

                if (sourceObjectList.Count > 0)
                {
                    int maxlen = 0;
                    foreach (ISourceObject sourceObj in sourceObjectList)
                    {
                        // Same alignment rule as in ShowFolderInTreeView, but the width is
                        // measured among this node's subfolders only.
                        if (Path.GetFileName(sourceObj.GetPath()).Length > maxlen) maxlen = Path.GetFileName(sourceObj.GetPath()).Length;
                    }
                    foreach (ISourceObject sourceObj in sourceObjectList)
                    {
                        TreeNode ChildNode = new TreeNode();
                        ChildNode.Text = Path.GetFileName(sourceObj.GetPath()).PadRight(maxlen + 5) + "[" + sourceObj.GetItemCount().ToString() + "]";
                        ChildNode.Tag = sourceObj;
                        ChildNode.ImageIndex = 0;
                        TreeNode ChildNode1 = new TreeNode();
                        ChildNode1.Text = "...";
                        ChildNode1.ImageIndex = 0;
                        ChildNode.Nodes.Add(ChildNode1);
                        //chcking the parent folder if checkbox is checked then subfolders will be added and all subfolder will be checked.
                        if (e.Node.Checked)
                        {
                            // New subfolders follow the parent's checked state; they are set
                            // before being added, so no AfterCheck is raised.
                            ChildNode.Checked = true;
                        }
                        e.Node.Nodes.Add(ChildNode);
                    }
                }
                e.Node.Expand();
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        private void SourceFolderTreeview_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                //to implement after checking a treenode in treeview.
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                {
                    // Only user clicks or keystrokes get here; each one creates its own timer, and
                    // the cascade in TimerEventProcessor runs on the UI thread 500 ms later,
                    // outside this handler.
                    Timer myTimer = new Timer();

                    // Tell the Timer what to do when it goes off.
                    myTimer.Tag = (TreeNode)e.Node;
                    myTimer.Tick += new EventHandler(TimerEventProcessor);
                    myTimer.Interval = 500;
                    myTimer.Start();
                }

            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        private void btnFilesBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                showFilesDialog();
                // The count box and grid are refreshed only when the list has entries after the
                // dialog.
                if (m_SelectedObjectPathList.Count > 0)
                {
                    tbSelecteditemcount.Text = m_SelectedObjectPathList.Count.ToString();
                    showAllSelctedfiles();
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
        private void showAllSelctedfiles()
        {
            try
            {
                // The grid is rebuilt in full from the list; the foreach casts each entry to
                // CSource_FileObject, so any other type throws and the grid stays partly filled.
                sourcefiledg.Rows.Clear();
                foreach (CSource_FileObject fileObj in m_SelectedObjectPathList)
                {
                    string filePath = fileObj.GetPath();
                    string extension = Path.GetExtension(filePath);
                    if (extension.ToLower() == ".msg")
                    {
                        // Image indices 1 and 2 are the designer's msg.png and eml.png keys; the
                        // row Tag keeps the file object for btnDelSrc_Click to look up by path.
                        // Extensions are compared in lower case, and any other extension gets no
                        // row.
                        int row = sourcefiledg.Rows.Add(imageList1.Images[1], fileObj.GetName(), filePath);
                        // storing tag so that later can convert to it.
                        sourcefiledg.Rows[row].Tag = fileObj;
                    }
                    else if (extension.ToLower() == ".eml")
                    {
                        int row2 = sourcefiledg.Rows.Add(imageList1.Images[2], fileObj.GetName(), filePath);
                        sourcefiledg.Rows[row2].Tag = fileObj;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
        private void showFilesDialog()
        {
            try
            {
                string Strfileext = string.Empty;
                // The filter has two entries; FilterIndex 2 (1-based) preselects "*.msg;*.eml",
                // but the first entry's pattern is *.*, so the extension check below is still
                // needed.
                OpenFileDialog openFileDialog3 = new OpenFileDialog
                {
                    Title = m_strMessageTitle,
                    InitialDirectory = "",
                    Filter = "* .msg|*.*|* .eml|*.msg;*.eml",
                    Multiselect = true,
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    DefaultExt = "msg"
                };
                if (openFileDialog3.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog3.FileNames.Count() > 0)
                    {
                        string errorstring = string.Empty;
                        foreach (string filePath in openFileDialog3.FileNames)
                        {
                            // Rejected paths are appended to one message that is shown once after
                            // the loop.
                            if (Path.GetExtension(filePath).ToLower() != ".eml" && Path.GetExtension(filePath).ToLower() != ".msg")
                            {
                                errorstring = "Unable to load file. extension is different " + filePath;
                                Strfileext += errorstring;
                            }
                            else
                            {
                                string fileName = Path.GetFileName(filePath);
                                // only adding if not exsists earlier.
                                if (!m_SelectedObjectPathList.Exists(x => x.GetPath() == filePath))
                                {
                                    CSource_FileObject fileObj = new CSource_FileObject();
                                    fileObj.SetName(fileName);
                                    fileObj.SetPath(filePath);
                                    m_SelectedObjectPathList.Add(fileObj);
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(Strfileext))
                    {
                        MessageBox.Show(Strfileext, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
        #region IneFileTReeView Button Handling
        private void btnDelSrc_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridViewSelectedRowCollection selectedRows = sourcefiledg.SelectedRows;

                // Removal happens only in the list while the selected rows are enumerated; the
                // grid is rebuilt afterwards. A row whose path is not found yields null from
                // FirstOrDefault, and Remove(null) leaves the list unchanged.
                foreach (DataGridViewRow row in selectedRows)
                {
                    CSource_FileObject fileObj = (CSource_FileObject)row.Tag;
                    ISourceObject devsrcObj = m_SelectedObjectPathList.Where(x => x.GetPath() == fileObj.GetPath()).FirstOrDefault();
                    m_SelectedObjectPathList.Remove(devsrcObj);
                }
                tbSelecteditemcount.Text = m_SelectedObjectPathList.Count.ToString();
                showAllSelctedfiles();
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        private void btnDelAllSrc_Click(object sender, EventArgs e)
        {
            try
            {

                // Clears both the list and the grid; the count box then shows 0.
                m_SelectedObjectPathList.Clear();
                sourcefiledg.Rows.Clear();
                tbSelecteditemcount.Text = m_SelectedObjectPathList.Count.ToString();
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
        #endregion IneFileTReeView Button Handling
        public bool bValidate()
        {
            bool bvalidate = false;
            try
            {
                // Folder mode passes when any loaded tree node is checked, file mode when at least
                // one file is listed; a failing check shows a message and returns false, and an
                // exception also returns false.
                if (folderRb.Checked)
                {
                    if (ReadTreeview())
                    {
                        return bvalidate = true;
                    }
                    else
                    {
                        MessageBox.Show($"Please select atleast one folder to migrate.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return bvalidate = false;
                    }
                }
                else
                {
                    if (m_SelectedObjectPathList.Count > 0)
                    {
                        return bvalidate = true;
                    }
                    else
                    {
                        MessageBox.Show($"Please select atleast one MSG/EML file to migrate.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return bvalidate = false;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }

            return bvalidate;
        }

        private bool ReadTreeview()
        {
            bool bvalidate = false;
            try
            {
                // Returns true at the first checked node found; an empty tree gives false. It
                // descends only into expanded nodes, since a collapsed node holds just a
                // placeholder.
                TreeNodeCollection nodes = SourceFolderTreeview.Nodes;
                foreach (TreeNode item in nodes)
                {
                    if (item.Checked)
                    {
                        return bvalidate = true;
                    }

                    if (item.IsExpanded)
                    {
                        if (EnumerateEchildNode(item))
                        {
                            return bvalidate = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
            return bvalidate;
        }

        public bool EnumerateEchildNode(TreeNode childnode)
        {
            bool bvalidate = false;
            try
            {
                // Same depth-first search as ReadTreeview, applied to one node's children and
                // recursing only into expanded ones.
                TreeNodeCollection childnodes = childnode.Nodes;
                foreach (TreeNode item2 in childnodes)
                {
                    if (item2.Checked)
                    {
                        return bvalidate = true;
                    }

                    if (item2.IsExpanded)
                    {
                        if (EnumerateEchildNode(item2))
                        {
                            return bvalidate = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
            return bvalidate;
        }

        private void SourceFolderTreeview_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The root is never reset, because its children come from the root enumeration and
                // are not reloaded on expand.
                if (e.Node.Parent == null)
                {
                    return;//to escape from root node.
                }
                // Resetting to a single placeholder makes the next expand read the folder from
                // disk again; check states of the discarded deeper nodes are lost.
                e.Node.Nodes.Clear();
                e.Node.Nodes.Add("...").ImageIndex = 0;
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        public void ReturnSelctedListObject(ref string rootFolderPath, ref List<ISourceObject> sourceObjectslist)
        {
            try
            {
                if (folderRb.Checked)
                {
                    // Both arguments are ref: in folder mode the root path is set and the list is
                    // rebuilt from checked nodes, while in file mode rootFolderPath is left as the
                    // caller passed it. In either mode the caller receives this control's list
                    // instance.
                    rootFolderPath = m_RootFolderPath;
                    getSelectedfolderPath();//added all checked folder objects into m_SelectedObjectPathList.
                    sourceObjectslist = m_SelectedObjectPathList;
                }
                else
                {
                    sourceObjectslist = m_SelectedObjectPathList;
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        private void getSelectedfolderPath()
        {
            try
            {
                // Clearing first keeps repeated calls from adding duplicates; the root is added
                // when checked, and its checked descendants follow.
                m_SelectedObjectPathList.Clear();

                TreeNodeCollection nodes = SourceFolderTreeview.Nodes;
                foreach (TreeNode item in nodes)
                {
                    if (item.Checked)
                    {
                        m_SelectedObjectPathList.Add((ISourceObject)item.Tag);
                    }

                    //this is for child node which has been expanded manually.
                    GetSelectedChildNode(m_SelectedObjectPathList, item);
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }

        private void GetSelectedChildNode(List<ISourceObject> m_SelectedObjectPathList, TreeNode childnode)
        {
            try
            {
                // Pre-order: a checked node is added before its children, and children of an
                // unchecked node are still visited. Example: checked root, checked child A with
                // checked A1, and unchecked B give [root, A, A1]. The parameter shares the field's
                // name and receives that same list.
                TreeNodeCollection childnodes = childnode.Nodes;
                foreach (TreeNode item2 in childnodes)
                {
                    if (item2.Text == "...")
                    {
                        // A placeholder is the only child of an unloaded node, so returning ends
                        // the scan of that node.
                        return;
                    }
                    if (item2.Checked)
                    {
                        m_SelectedObjectPathList.Add((ISourceObject)item2.Tag);
                    }

                    GetSelectedChildNode(m_SelectedObjectPathList, item2);
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog($" {ex.Message} {ex.StackTrace}  {DateTime.Now}");
            }
        }
    }
}
