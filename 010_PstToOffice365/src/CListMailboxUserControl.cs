/*
 * Builds a list of destination mailboxes and shows it in a checkbox grid. The list is filled from
 * user or group mailboxes, fetched through a modal Cloadingform, or from an imported CSV.
 * m_SelectedMailboxes is the master list and the grid is a view of it, possibly filtered by the
 * search box; grid rows are linked back to entries by the mail ID in column 2, compared ignoring
 * case. Every load clears the master list and then refills it, and each entry keeps its own
 * selection in IsSelected. The bChecked flag stops the select-all handler from running while code
 * sets that checkbox. GetSelectedlist passes the list on to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CsvHelper;
using CsvHelper.Configuration;
using GraphHandler;
using GraphTokenGenrator;
using PstToOffice365Implementation;
using ProjectAttributes;

namespace PstToOffice365
{
    public partial class CListMailboxUserControl : UserControl
    {
        private int iLastSearchLength = 0;
        /// <summary>
        /// Credentials passed to every loading request and copied onto each CDestination built
        /// here; the list buttons require a non-empty AccessToken on it.
        /// </summary>
        private CCredtionalInfo m_CredtionalInfo = null;
        /// <summary>
        /// Master list behind the grid, holding every loaded or imported entry whether selected or
        /// not; it is never reassigned, only cleared and refilled.
        /// </summary>
        private List<CDestination> m_SelectedMailboxes = new List<CDestination>();
        /// <summary>
        /// Caption for every message box; stays null when no project attribute is given.
        /// </summary>
        private string m_strMessageTitle;
        private CProjectAttribute m_projectAttribute;
        /// <summary>
        /// Guard set true around each code-driven change of cbSelectAll.Checked, so
        /// cbSelectAll_CheckedChanged skips its row loop, which would otherwise overwrite the
        /// selection of every visible row.
        /// </summary>
        private bool bChecked = false;
        /// <summary>
        /// Last search text applied to the grid filter.
        /// </summary>
        private string strLastSearch = "";
        /// <summary>
        /// Both arguments are optional; without a project attribute the message title and the
        /// attribute passed to the loading form both remain null.
        /// </summary>
        public CListMailboxUserControl(CCredtionalInfo CredtionalInfo = null, CProjectAttribute projectAttribute = null)
        {
            InitializeComponent();
            m_CredtionalInfo = CredtionalInfo;
            if (projectAttribute != null)
            {
                m_strMessageTitle = projectAttribute.GetMessageTitle();
                m_projectAttribute = projectAttribute;
            }
        }
        
        /// <summary>
        /// Lists user mailboxes: the modal Cloadingform runs the "UserMailbox" request, and its
        /// error and results are read only after ShowDialog returns. A non-empty result replaces
        /// the master list and grid, while an empty result leaves both as they were.
        /// </summary>
        private void btnlistMailbox_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty access token means no connection has been made, so the user is asked to
                // connect instead.
                if (!string.IsNullOrEmpty(m_CredtionalInfo.AccessToken))
                {
                    string strProcessRequest = "UserMailbox";
                    string strError = "";
                    Cloadingform cloadingform = new Cloadingform(strProcessRequest, m_CredtionalInfo, null, m_projectAttribute);
                    cloadingform.ShowDialog();
                    cloadingform.ReturnError(ref strError);

                    if (string.IsNullOrEmpty(strError))
                    {
                        List<CUserProperty> listofUserMailbox = new List<CUserProperty>();
                        cloadingform.ReturnUserMailbox(ref listofUserMailbox);
                        if (listofUserMailbox.Count > 0)
                        {
                            // Cleared here because showMailboxUser only appends; without this the
                            // old entries would stay alongside the new ones.
                            m_SelectedMailboxes.Clear();
                            showMailboxUser(listofUserMailbox);
                        }
                    }
                    else
                    {
                        MessageBox.Show(strError, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Please Connect first", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Rebuilds the grid from fetched users and appends one selected CDestination per user, so
        /// rows and master-list entries start in the same order with every box ticked.
        /// </summary>
        private void showMailboxUser(List<CUserProperty> mailboxUserlist)
        {
            try
            {
                showmbUserGroupDg.Rows.Clear();
                // Select-all is ticked under the bChecked guard so its handler does not loop over
                // rows being replaced; the new rows are added already ticked to match.
                bChecked = true;
                cbSelectAll.Checked = true;
                bChecked = false;
                // Headers are set back to user wording because showGroupMailBox renames the same
                // columns.
                showmbUserGroupDg.Columns[1].Visible = true;
                showmbUserGroupDg.Columns[1].HeaderText = "User Name";
                showmbUserGroupDg.Columns[2].HeaderText = "User Principal Name";
                foreach (CUserProperty user in mailboxUserlist)
                {
                    CDestination destination = new CDestination();
                    destination.MailId = user.UserPrincipalName;
                    destination.DisplayName = user.DisplayName;
                    destination.Type = "UserMailbox";
                    destination.CredtionalInfo = m_CredtionalInfo;
                    destination.IsSelected = true;
                    m_SelectedMailboxes.Add(destination);

                    showmbUserGroupDg.Rows.Add(true, user.DisplayName, user.UserPrincipalName);

                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Same flow as btnlistMailbox_Click, but runs the "GroupMailbox" request, reads results
        /// through ReturnGroupMailbox and fills the grid with showGroupMailBox.
        /// </summary>
        private void btnGroupList_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(m_CredtionalInfo.AccessToken))
                {
                    string strProcessRequest = "GroupMailbox";
                    string strError = "";
                    Cloadingform cloadingform = new Cloadingform(strProcessRequest, m_CredtionalInfo, null, m_projectAttribute);
                    cloadingform.ShowDialog();
                    cloadingform.ReturnError(ref strError);

                    if (string.IsNullOrEmpty(strError))
                    {
                        List<CGroupProperty> listofGroupMailbox = new List<CGroupProperty>();
                        cloadingform.ReturnGroupMailbox(ref listofGroupMailbox);
                        if (listofGroupMailbox.Count > 0)
                        {
                            m_SelectedMailboxes.Clear();
                            showGroupMailBox(listofGroupMailbox);
                        }
                    }
                    else
                    {
                        MessageBox.Show(strError, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Please Connect first", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Fills the grid and master list from groups, using each group's mail as the key column
        /// and tagging entries with Type "Group".
        /// </summary>
        private void showGroupMailBox(List<CGroupProperty> mailboxGrouprlist)
        {
            try
            {
                showmbUserGroupDg.Rows.Clear();
                bChecked = true;
                cbSelectAll.Checked = true;
                bChecked = false;
                showmbUserGroupDg.Columns[1].Visible = true;
                showmbUserGroupDg.Columns[1].HeaderText = "group name";
                showmbUserGroupDg.Columns[2].HeaderText = "group mail ID";
                foreach (CGroupProperty group in mailboxGrouprlist)
                {
                    CDestination destination = new CDestination();
                    destination.MailId = group.mail;
                    destination.DisplayName = group.displayName;
                    destination.Type = "Group";
                    destination.CredtionalInfo = m_CredtionalInfo;
                    destination.IsSelected = true;
                    m_SelectedMailboxes.Add(destination);
                    showmbUserGroupDg.Rows.Add(true, group.displayName, group.mail);
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Pushes the select-all state to the rows now shown and to their master-list entries. When
        /// a search hides rows, only the shown ones change: with 5 entries and 2 shown, unticking
        /// select-all deselects those 2 and leaves the other 3 as they were.
        /// </summary>
        private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while code is setting the checkbox, so a programmatic tick does not
                // rewrite the row selections.
                if (!bChecked)
                {
                    foreach (DataGridViewRow row in showmbUserGroupDg.Rows)
                    {
                        var chk = (DataGridViewCheckBoxCell)row.Cells["SelectUser"];
                        if (!chk.ReadOnly)
                        {
                            chk.Value = cbSelectAll.Checked;
                        }

                        // Column 2 holds the mail ID, the key that links a row back to its
                        // CDestination.
                        var strTempMail = row.Cells[2]?.Value.ToString();
                        if (strTempMail != null)
                        {
                            // Matched ignoring case; when two entries share a mail ID, only the
                            // first one is updated.
                            CDestination destinationData = m_SelectedMailboxes.Where(x =>
               x.MailId.ToLower() == strTempMail.ToLower()).FirstOrDefault();
                            destinationData.IsSelected = cbSelectAll.Checked;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Hands the caller the master list itself, not a copy, with unselected entries included.
        /// The caller must check IsSelected, and later loads in this control clear and refill that
        /// same list object.
        /// </summary>
        public void GetSelectedlist(ref List<CDestination> SelectedMailboxList)
        {
            try
            {
                SelectedMailboxList = m_SelectedMailboxes;
            }
            catch (Exception e)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", e.Message, e.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Filters the grid to entries whose mail ID or display name contains the search text,
        /// ignoring case, and redraws them with their stored IsSelected state. For example, "ann"
        /// matches a display name "Anna" or a mail ID starting "joann". Empty text, as left when
        /// Enter clears the placeholder, matches every entry and shows the full list.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.showmbUserGroupDg.SuspendLayout();
                // Setting the placeholder text, at load and on Leave, also raises TextChanged;
                // that text is ignored so the grid is never filtered by it.
                if (Searchboxtb.Text != "Search by Username or User Principal Name")
                {
                    iLastSearchLength = Searchboxtb.Text.Length;


                    strLastSearch = Searchboxtb.Text;
                    List<CDestination> searchResults = m_SelectedMailboxes.Where(x =>
                 x.MailId.ToLower().Contains(strLastSearch.ToLower()) ||
                 x.DisplayName.ToLower().Contains(strLastSearch.ToLower())
                ).ToList();
                    if (searchResults.Count > 0)
                    {
                        showmbUserGroupDg.Rows.Clear();
                        foreach (var row in searchResults)
                        {
                            showmbUserGroupDg.Rows.Add(row.IsSelected, row.DisplayName, row.MailId);
                        }
                    }
                    else
                    {
                        showmbUserGroupDg.Rows.Clear();
                    }
                    // Select-all reflects the whole master list, not only the shown rows. It is
                    // ticked only when every entry is selected, which also holds for an empty
                    // list, since 0 equals 0.
                    var SelectedUser = m_SelectedMailboxes.Where(x => x.IsSelected).ToList();
                    if (SelectedUser.Count() == m_SelectedMailboxes.Count())
                    {
                        bChecked = true;
                        cbSelectAll.Checked = true;
                        bChecked = false;
                    }
                    else
                    {
                        bChecked = true;
                        cbSelectAll.Checked = false;
                        bChecked = false;
                    }
                }
                this.showmbUserGroupDg.ResumeLayout();

            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        private void Searchboxtb_Enter(object sender, EventArgs e)
        {
            // The gray fore colour marks the placeholder. Clearing it raises TextChanged with
            // empty text, which shows all rows.
            if (Searchboxtb.ForeColor == Color.Gray)
            {
                Searchboxtb.Text = "";
                Searchboxtb.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// Same placeholder clearing as Enter; whichever runs first turns the text black, so the
        /// other one then does nothing.
        /// </summary>
        private void Searchboxtb_Click(object sender, EventArgs e)
        {
            if (Searchboxtb.ForeColor == Color.Gray)
            {
                Searchboxtb.Text = "";
                Searchboxtb.ForeColor = Color.Black;
            }
        }

        private void CListMailboxUserControl_VisibleChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Restores the placeholder when the box is left empty, setting it gray so Enter and Click
        /// can recognise it later.
        /// </summary>
        private void Searchboxtb_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Searchboxtb.Text))
            {
                Searchboxtb.ForeColor = Color.Gray;
                Searchboxtb.Text = "Search by Username or User Principal Name";
            }
        }

        /// <summary>
        /// Commits a checkbox click at once so the new value can be copied to the matching
        /// master-list entry. The event fires while the cell is still being edited, and without
        /// CommitEdit the cell's Value would still hold the old state.
        /// </summary>
        private void showmbUserGroupDg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the Select column, index 0, is editable; the two text columns are
                // read-only.
                if (showmbUserGroupDg.CurrentCell.ColumnIndex == 0)
                {
                    showmbUserGroupDg.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    bool isSel = (bool)showmbUserGroupDg.CurrentCell.Value;
                    int iRowNo = showmbUserGroupDg.CurrentCell.RowIndex;
                    string strTemp = showmbUserGroupDg.Rows[iRowNo].Cells[2]?.Value.ToString();
                    var destinationData = m_SelectedMailboxes.Where(x =>
                x.MailId.ToLower() == strTemp.ToLower()).FirstOrDefault();
                    destinationData.IsSelected = isSel;

                    // Recomputes select-all over the full master list under the bChecked guard, so
                    // setting it here does not rerun the row loop. For example, unticking one of 4
                    // entries leaves 3 selected and clears select-all.
                    List<CDestination> SelectedUser = m_SelectedMailboxes.Where(x => x.IsSelected).ToList();
                    if (SelectedUser.Count() == m_SelectedMailboxes.Count())
                    {
                        bChecked = true;
                        cbSelectAll.Checked = true;
                        bChecked = false;
                    }
                    else
                    {
                        bChecked = true;
                        cbSelectAll.Checked = false;
                        bChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Writes a template CSV into a chosen folder: one record holding the texts "User Name" and
        /// "User Principal Name", which btnImportCsv_Click expects as the first row. The file name
        /// carries a UTC stamp in yyyy_MM_dd_HH_mm_ss form, and the column order follows
        /// CImportHelper's member mapping.
        /// </summary>
        private void btnDownloadSampleCsv_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                {
                    DialogResult result = folderBrowserDialog.ShowDialog();

                    if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                    {
                        string filepath = folderBrowserDialog.SelectedPath;
                        string strCsvName = "SampleCsv_" + DateTime.UtcNow.ToString("yyyy_MM_dd_HH_mm_ss").ToString() + ".csv";
                        string strFilePath = Path.Combine(filepath, strCsvName);
                        var csvConfiguration = new CsvConfiguration(CultureInfo.InvariantCulture) { Delimiter = "," };
                        // Passing false overwrites any existing file with the same name.
                        using (var stream = new StreamWriter(strFilePath, false))
                        {
                            using (var csvWriter = new CsvWriter(stream, csvConfiguration, false))
                            {
                                CImportHelper iHeader = new CImportHelper();
                                iHeader.UserName = "User Name";
                                iHeader.UserMailId = "User Principal Name";
                                csvWriter.WriteRecord(iHeader);
                                csvWriter.NextRecord();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Imports mailboxes from a CSV whose first row must hold the header texts, in any case,
        /// and whose later rows hold one user each. The file is read with no header record, so that
        /// first row arrives as data and is checked by hand. MissingFieldFound set to null lets
        /// short rows load with their missing fields unset instead of throwing.
        /// </summary>
        private void btnImportCsv_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so 2 opens the dialog on the csv entry; the user can
                // still switch to All files, which is why the extension is checked below.
                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    Title = m_strMessageTitle,
                    InitialDirectory = "",
                    Filter = @"All files|*.*|csv(*.csv);|*.csv",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    DefaultExt = "csv"
                };

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileNames.Count() > 0)
                    {
                        if (Path.GetExtension(openFileDialog.FileName).ToLower() != ".csv")
                        {
                            MessageBox.Show("Only (.csv) extension is accepted.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            List<CImportHelper> lisImportHelper = new List<CImportHelper>();
                            var csvConfiguration = new CsvConfiguration(CultureInfo.InvariantCulture) { HasHeaderRecord = false, MissingFieldFound = null };
                            using (var stream = new StreamReader(openFileDialog.FileName))
                            {
                                using (var csvReader = new CsvReader(stream, csvConfiguration, false))
                                {
                                    // CsvHelper 15 binds [Name] members by header name even when there is no header
                                    // record, and then throws; the columns are bound by position instead.
                                    foreach (var memberMap in csvReader.Configuration.AutoMap<CImportHelper>().MemberMaps)
                                    {
                                        memberMap.Data.IsNameSet = false;
                                    }
                                    lisImportHelper = csvReader.GetRecords<CImportHelper>().ToList();
                                }
                            }
                            if (lisImportHelper.Count > 0)
                            {
                                List<CImportUser> lisImportUser = new List<CImportUser>();
                                int iStarIndex = 0;
                                // The first record goes through the header check and every later
                                // record becomes a selected CImportUser. A wrong header shows a
                                // message and stops at once, leaving lisImportUser empty, so the
                                // current list and grid stay unchanged. A header followed by three
                                // rows yields three users; a file holding only the header changes
                                // nothing.
                                foreach (CImportHelper iImportHelper in lisImportHelper)
                                {
                                    if (iStarIndex > 0)
                                    {
                                        CImportUser iImportUser = new CImportUser();
                                        iImportUser.bSelected = true;
                                        iImportUser.UserMailId = iImportHelper.UserMailId;
                                        iImportUser.UserName = iImportHelper.UserName;
                                        lisImportUser.Add(iImportUser);
                                    }
                                    else
                                    {
                                        if (iImportHelper.UserMailId.ToLower() != "user principal name")
                                        {
                                            MessageBox.Show("CSV file is not in proper format.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            break;
                                        }
                                        else if (iImportHelper.UserName.ToLower() != "user name")
                                        {
                                            MessageBox.Show("CSV file is not in proper format.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            break;
                                        }
                                    }
                                    // Set after the first pass so that later records skip the
                                    // header check.
                                    iStarIndex = 1;
                                }
                                if (lisImportUser.Count > 0)
                                {
                                    // The master list is replaced only when at least one user was
                                    // read.
                                    m_SelectedMailboxes.Clear();
                                    showImportedUser(lisImportUser);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Adds imported users as selected "UserMailbox" destinations exactly as read from the
        /// file; it only appends, so the caller clears the master list first.
        /// </summary>
        private void showImportedUser(List<CImportUser> m_ImportedMailboxUser)
        {
            try
            {
                showmbUserGroupDg.Rows.Clear();
                bChecked = true;
                cbSelectAll.Checked = true;
                bChecked = false;
                foreach (CImportUser user in m_ImportedMailboxUser)
                {
                    CDestination destination = new CDestination();
                    destination.MailId = user.UserMailId;
                    destination.DisplayName = user.UserName;
                    destination.Type = "UserMailbox";
                    destination.CredtionalInfo = m_CredtionalInfo;
                    destination.IsSelected = true;
                    m_SelectedMailboxes.Add(destination);
                    showmbUserGroupDg.Rows.Add(true, user.UserName, user.UserMailId);
                }
            }
            catch (Exception ex)
            {
                var log = CCommonClass.CLogger.GetInstance();
                log.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Exports every master-list entry, selected or not, as display name and mail ID records
        /// under a header written from CImportHelper's mapping. The file name uses local time,
        /// unlike the UTC stamp on the sample CSV.
        /// </summary>
        private void btnExportUser_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty list means nothing has been loaded or imported yet.
                if (m_SelectedMailboxes.Count > 0)
                {
                    using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                    {
                        DialogResult result = folderBrowserDialog.ShowDialog();

                        if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                        {
                            string filepath = folderBrowserDialog.SelectedPath;


                            string strCsvName = "Zentrix_MailboxUserExported_Csv_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss").ToString() + ".csv";
                            string strFilePath = Path.Combine(filepath, strCsvName);
                            using (var stream = new StreamWriter(strFilePath, false))
                            {
                                using (var csvWriter = new CsvWriter(stream, CultureInfo.InvariantCulture, false))
                                {
                                    csvWriter.WriteHeader<CImportHelper>();
                                    csvWriter.NextRecord();
                                    List<CImportHelper> lisImportHelper = new List<CImportHelper>();
                                    foreach (CDestination Cdestination in m_SelectedMailboxes)
                                    {
                                        CImportHelper iImportHelper = new CImportHelper();
                                        iImportHelper.UserName = Cdestination.DisplayName;
                                        iImportHelper.UserMailId = Cdestination.MailId;
                                        lisImportHelper.Add(iImportHelper);
                                    }
                                    csvWriter.WriteRecords<CImportHelper>(lisImportHelper);
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please list all Mailbox(es) to export CSV.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
            }
        }
    }
}
