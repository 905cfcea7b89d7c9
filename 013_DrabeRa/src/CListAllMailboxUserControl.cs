/*
 * Shows the connected destination's mailbox users in a grid with tick boxes, where the user can
 * filter them by text, export them to CSV or add more from a CSV. m_destinationObjectslist is the
 * single shared store: the loading form or a CSV import fills it, the grid is redrawn from it, and
 * each object's selected flag is kept in step with its row's tick and with the Select All box.
 * bChecked is raised around every change the code itself makes to cbSelectAll, so that its
 * CheckedChanged handler does not retick rows. Listing works only after the host sets
 * m_IsConnected, and the host collects the objects through GetSelectedMailbocUser.
 */
using CLoud_Interfaces;
using ProjectAttributes;
using CCommonClass;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CsvHelper;
using CsvHelper.Configuration;
using System.Globalization;

namespace DrabeRa
{
    public partial class CListAllMailboxUserControl : UserControl
    {
        IDestinationConnection m_DestinationConnection;
        IDestinationEnumerator m_DestinationEnumerator;
        /// <summary>
        /// Every grid row, search result, export line and object handed to the host comes from this
        /// list; rows are matched back to entries by user principal name, compared
        /// case-insensitively.
        /// </summary>
        List<IDestinationObject> m_destinationObjectslist = new List<IDestinationObject>();
        /// <summary>
        /// Public so the host can set it after connecting; nothing in this class sets it to true,
        /// and the list button refuses to fetch while it is false.
        /// </summary>
        public bool m_IsConnected = false;
        CModules m_SelectedModule;
        /// <summary>
        /// True only while the code itself sets cbSelectAll.Checked; cbSelectAll_CheckedChanged
        /// does nothing while it is raised.
        /// </summary>
        bool bChecked = false;

        int iLastSearchLength;
        /// <summary>
        /// Last filter text typed; the search lambda reads this field rather than the text box.
        /// </summary>
        string strLastSearch = "";
        string m_strMessageTitle = string.Empty;
        CProjectAttribute m_projectAttribute;

        /// <summary>
        /// The message title is read once here and used as the caption for every message box and
        /// for the import dialog.
        /// </summary>
        public CListAllMailboxUserControl(IDestinationConnection DestinationConnection, IDestinationEnumerator DestinationEnumerator, CModules SelectedModule, CProjectAttribute projectAttribute)
        {
            InitializeComponent();
            this.m_DestinationConnection = DestinationConnection;
            this.m_projectAttribute = projectAttribute;
            m_strMessageTitle = projectAttribute.GetMessageTitle();
            m_DestinationEnumerator = DestinationEnumerator;
            m_SelectedModule = SelectedModule;
        }

        #region "Private"
        /// <summary>
        /// Writes the whole list, ticked or not and filtered or not, so a search or untick does not
        /// shorten the export; with an empty list only a message is shown.
        /// </summary>
        private void btnExportUser_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_destinationObjectslist.Count > 0)
                {
                    using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    {
                        DialogResult result = dialog.ShowDialog();
                        if ((result == DialogResult.OK) && !string.IsNullOrWhiteSpace(dialog.SelectedPath))
                        {
                            string saveFilePath = dialog.SelectedPath;
                            // The stamp has second resolution, so two exports into one folder in
                            // the same second use the same name, and StreamWriter replaces the
                            // earlier file.
                            string saveFileName = "Migrator_MailboxUserExported_Csv_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".csv";
                            var internalcsvPath = Path.Combine(saveFilePath, saveFileName);
                            using (StreamWriter textWriter = new StreamWriter(internalcsvPath))
                            {
                                using (var csv = new CsvWriter(textWriter, System.Globalization.CultureInfo.InvariantCulture, false))
                                {
                                    // The header is written first and NextRecord ends that line,
                                    // so the records start on their own row; the import later
                                    // checks that first row for the texts user name and user
                                    // principal name, ignoring case.
                                    csv.WriteHeader<CO365ImportHelper>();
                                    csv.NextRecord();
                                    List<CO365ImportHelper> CO365ImportHelperlist = new List<CO365ImportHelper>();

                                    foreach (var destinationObject in m_destinationObjectslist)
                                    {
                                        CO365ImportHelper CO365ImportHelper = new CO365ImportHelper()
                                        {
                                            UserName = destinationObject.GetUserName(),
                                            UserMailId = destinationObject.GetUserEmailId(),
                                        };
                                        CO365ImportHelperlist.Add(CO365ImportHelper);
                                    }
                                    csv.WriteRecords(CO365ImportHelperlist);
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
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }

        /// <summary>
        /// ShowDialog blocks until the loading form closes, so ReturnError and GetUserMailBoxList
        /// read results the form gathered while it was open; the list is handed over and redrawn
        /// only when no error text came back.
        /// </summary>
        private void btnlistMailbox_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_IsConnected)
                {
                    string strError = string.Empty;
                    // "UserMailbox" tells the loading form which kind of object to fetch.
                    CLoadingFrm oCLoadingFrm = new CLoadingFrm(m_DestinationConnection, m_DestinationEnumerator, "UserMailbox", m_projectAttribute);
                    oCLoadingFrm.ShowDialog();
                    oCLoadingFrm.ReturnError(ref strError);
                    if (string.IsNullOrEmpty(strError))
                    {
                        oCLoadingFrm.GetUserMailBoxList(m_destinationObjectslist);
                        showMailboxUserList();
                    }
                    else
                    {
                        MessageBox.Show(strError, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Please Connect first to Office 365.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }
        /// <summary>
        /// Redraws the grid from the full list with every row ticked and every object marked
        /// selected, so earlier unticks are lost after a new listing.
        /// </summary>
        private void showMailboxUserList()
        {
            try
            {
                showmbUserGroupDg.Rows.Clear();
                // Raising bChecked here keeps the handler from walking the rows that are about to
                // be cleared and rebuilt.
                bChecked = true;
                cbSelectAll.Checked = true;
                bChecked = false;
                // Column 1 is the user name column.
                showmbUserGroupDg.Columns[1].Visible = true;
                foreach (var destinationObject in m_destinationObjectslist)
                {
                    destinationObject.SetSelected(true);
                    showmbUserGroupDg.Rows.Add(true, destinationObject.GetUserName(), destinationObject.GetUserEmailId());
                }
            }
            catch (Exception ex)
            {
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }

        private void CListAllMailboxUserControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Acts only on a click by the user; it changes the rows now in the grid, so with a filter
        /// active only the shown users change and hidden ones keep their flags.
        /// </summary>
        private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {           
            try
            {
                if (!bChecked)
                {
                    foreach (DataGridViewRow row in showmbUserGroupDg.Rows)
                    {
                        DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells["SelectUser"];
                        if (!cell.ReadOnly)
                            cell.Value = cbSelectAll.Checked;

                        // Column 2 holds the user principal name, which is the key used to find
                        // the matching object.
                        string tempUserEmail = row.Cells[2]?.Value.ToString();
                        if (tempUserEmail != null)
                        {
                            var destObject = m_destinationObjectslist.Where(x => x.GetUserEmailId().ToLower() == tempUserEmail.ToLower()).FirstOrDefault();
                            destObject.SetSelected(cbSelectAll.Checked);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }

        /// <summary>
        /// Rebuilds the grid from the objects whose user principal name or user name contains the
        /// typed text, ignoring case, and gives each row its object's stored selected flag.
        /// Example: typing ann shows both Joanne and ann@domain rows, and an empty text matches
        /// every object, so clearing the box shows the full list again.
        /// </summary>
        private void Searchboxtb_TextChanged(object sender, EventArgs e)
        {
            try
            {
                showmbUserGroupDg.SuspendLayout();
                // Setting the placeholder text also raises TextChanged; this check skips it, so
                // the grid keeps its last filter when the box loses focus.
                if (Searchboxtb.Text != "Search by Username or User Principal Name")
                {
                    iLastSearchLength = Searchboxtb.Text.Length;
                    strLastSearch = Searchboxtb.Text;
                    var SearchList = m_destinationObjectslist.Where(x => x.GetUserEmailId().ToLower().Contains(strLastSearch.ToLower()) ||
                    x.GetUserName().ToLower().Contains(strLastSearch.ToLower())
                    ).ToList();
                    if (SearchList.Count > 0)
                    {
                        showmbUserGroupDg.Rows.Clear();
                        foreach (var ConDetails in SearchList)
                        {
                            showmbUserGroupDg.Rows.Add(ConDetails.GetSelected(), ConDetails.GetUserName(), ConDetails.GetUserEmailId());
                        }
                    }
                    else
                    {
                        showmbUserGroupDg.Rows.Clear();
                    }
                    // Select All is ticked only when every object in the full list is selected,
                    // not just the shown ones; with 3 objects, 2 selected, and a filter showing
                    // only those 2, the box stays unticked.
                    var customers = m_destinationObjectslist.Where(x => x.GetSelected()).ToList();
                    if (m_destinationObjectslist.Count() == 0)
                    {
                        bChecked = true;
                        cbSelectAll.Checked = false;
                        bChecked = false;
                    }
                    else if (customers.Count() == m_destinationObjectslist.Count())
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
                showmbUserGroupDg.ResumeLayout();
            }
            catch (Exception ex)
            {
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }

        private void Searchboxtb_Enter(object sender, EventArgs e)
        {
            // Grey text marks the placeholder; Text is emptied before the colour changes, and the
            // resulting TextChanged with empty text brings back every row.
            if (Searchboxtb.ForeColor == Color.Gray)
            {
                Searchboxtb.Text = "";
                Searchboxtb.ForeColor = Color.Black;
            }
        }

        private void Searchboxtb_Click(object sender, EventArgs e)
        {
            // Same placeholder clearing as on Enter, for a click that lands in the box.
            if (Searchboxtb.ForeColor == Color.Gray)
            {
                Searchboxtb.Text = "";
                Searchboxtb.ForeColor = Color.Black;
            }
        }

        private void Searchboxtb_Leave(object sender, EventArgs e)
        {
            // Put back only when the box is left empty, so a real filter stays visible after focus
            // moves.
            if (string.IsNullOrEmpty(Searchboxtb.Text))
            {
                Searchboxtb.ForeColor = Color.Gray;
                Searchboxtb.Text = "Search by Username or User Principal Name";
            }
        }

        #endregion "Private"
        #region "Public"
        /// <summary>
        /// Adds every object to the caller's list, ticked or not; which ones the user chose is
        /// carried only by each object's selected flag.
        /// </summary>
        public void GetSelectedMailbocUser(List<IDestinationObject> destinationObjectslist)
        {
            try
            {
                foreach (var destinationObject in m_destinationObjectslist)
                {
                    destinationObjectslist.Add(destinationObject);
                }
            }
            catch (Exception ex)
            {
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }


        }
        #endregion "Public"

        /// <summary>
        /// A tick box change is normally held until the cell loses focus; committing it here means
        /// Value already holds the new tick, so the object and Select All update on the click
        /// itself.
        /// </summary>
        private void showmbUserGroupDg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (showmbUserGroupDg.CurrentCell.ColumnIndex == 0) //your checkbox column index
                {
                    showmbUserGroupDg.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    bool bbSelected = (bool)showmbUserGroupDg.CurrentCell.Value;
                    int grdRowIndex = showmbUserGroupDg.CurrentCell.RowIndex;
                    // The row is matched to its object through column 2, the user principal name,
                    // compared ignoring case.
                    string strTemp = showmbUserGroupDg.Rows[grdRowIndex].Cells[2]?.Value.ToString();
                    var destObject = m_destinationObjectslist.Where(x => x.GetUserEmailId().ToLower() == strTemp.ToLower()).FirstOrDefault();
                    destObject.SetSelected(bbSelected);
                    var selectedCount = m_destinationObjectslist.Where(x => x.GetSelected()).ToList();
                    // Compared against the full list, so unticking one hidden-by-filter user also
                    // leaves Select All unticked.
                    if (selectedCount.Count() == m_destinationObjectslist.Count())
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
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }

        private void btnImportCsv_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog myDialog = new OpenFileDialog();
                myDialog.Title = m_strMessageTitle;
                myDialog.InitialDirectory = "";
                // FilterIndex 2 picks the csv entry of this filter, so CSV files are offered first
                // while All files stays available.
                myDialog.Filter = "All files|*.*|csv(*.csv);|*.csv";
                myDialog.FilterIndex = 2;
                myDialog.RestoreDirectory = true;
                myDialog.DefaultExt = "csv";
                if (myDialog.ShowDialog() == DialogResult.OK)
                {
                    if (myDialog.FileNames.Count() > 0)
                    {
                        // Only the extension is checked; a file with another extension is refused
                        // before it is opened.
                        if (Path.GetExtension(myDialog.FileName).ToLower() != ".csv")
                        {
                            MessageBox.Show("Only (.csv) extension is accepted.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }                      
                        List<CO365ImportHelper> CO365ImportHelperlist = new List<CO365ImportHelper>();
                        // With no header record the file's first row comes back as an ordinary
                        // record, which the loop below checks as the header; MissingFieldFound set
                        // to null lets short rows be read instead of throwing.
                        var config = new CsvConfiguration(CultureInfo.InvariantCulture)
                        {
                            HasHeaderRecord = false,
                            MissingFieldFound = null
                        };
                        using (StreamReader reader = new StreamReader(myDialog.FileName))
                        {
                            using (var csv = new CsvReader(reader, config, false))
                            {
                                // CsvHelper 15 binds [Name] members by header name even when there is no header
                                // record, and then throws; the columns are bound by position instead.
                                foreach (var memberMap in csv.Configuration.AutoMap<CO365ImportHelper>().MemberMaps)
                                {
                                    memberMap.Data.IsNameSet = false;
                                }
                                CO365ImportHelperlist = csv.GetRecords<CO365ImportHelper>().ToList();
                            }
                        }
                        if (CO365ImportHelperlist.Count > 0)
                        {
                            int iCnt = 0;
                            foreach (CO365ImportHelper CO365ImportHelper in CO365ImportHelperlist)
                            {
                                // iCnt is 0 only for the first record, so that record alone goes
                                // through the header check and every later one is treated as a
                                // user.
                                if (iCnt > 0)
                                {
                                    // New objects are made only for the IMAP to Office 365 module;
                                    // for any other module the data rows are read but nothing is
                                    // added.
                                    if (m_SelectedModule == CModules.IMAP_TO_OFFICE365)
                                    {
                                        IDestinationObject destinationObject = new ImapToOffice365Implementation.CImapToO365DestinationObject();
                                        destinationObject.SetSelected(true);
                                        destinationObject.setUserEmailId(CO365ImportHelper.UserMailId);
                                        // A user whose principal name is already in the list,
                                        // ignoring case, is not added again, whether it came from
                                        // a listing or an earlier row of this file; for example an
                                        // existing a@x blocks a row with A@X.
                                        bool isAlreadyRead = m_destinationObjectslist.Exists(x => x.GetUserEmailId().ToLower() == destinationObject.GetUserEmailId().ToLower());
                                        if (!isAlreadyRead)
                                        {
                                            m_destinationObjectslist.Add(destinationObject);
                                        }
                                        // The name is set after the duplicate check, so for a
                                        // skipped row it goes onto the new unused object and the
                                        // existing entry keeps its name.
                                        destinationObject.SetUserName(CO365ImportHelper.UserName);
                                    }
                                }
                                else
                                {
                                    // A first row that does not read user principal name and user
                                    // name, ignoring case, stops the import with a message before
                                    // any user is added.
                                    if (CO365ImportHelper.UserMailId.ToLower() != "user principal name")
                                    {
                                        MessageBox.Show("CSV file is not in proper format.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        break;
                                    }
                                    if (CO365ImportHelper.UserName.ToLower() != "user name")
                                    {
                                        MessageBox.Show("CSV file is not in proper format.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        break;
                                    }
                                }
                                iCnt = 1;
                            }
                            // Runs also after a failed header check, redrawing the list already
                            // held.
                            if (m_destinationObjectslist.Count > 0)
                            {
                                showImportedUser();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Used after an import; unlike showMailboxUserList it leaves the user name column's
        /// visibility as it is.
        /// </summary>
        private void showImportedUser()
        {
            try
            {
                showmbUserGroupDg.Rows.Clear();
                bChecked = true;
                // Every row is shown ticked, and every object is selected to match, also one
                // that was already in the list and had been unticked.
                cbSelectAll.Checked = true;
                bChecked = false;

                // Walks the whole list, so users from an earlier listing are shown and reselected
                // along with the imported ones.
                foreach (var destinationObject in m_destinationObjectslist)
                {
                    destinationObject.SetSelected(true);
                    showmbUserGroupDg.Rows.Add(true, destinationObject.GetUserName(), destinationObject.GetUserEmailId());
                }
            }
            catch (Exception ex)
            {
                CLogger oCLogger = CLogger.GetInstance();
                oCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }
    }
}
