/*
 * Shows a dialog that lists the past sessions of one job in one project, and lets the user export
 * the list to CSV or open a summary for one session. ReloadProjects fills the project combo first.
 * Choosing a project fires its change handler, which stores the project GUID and reloads the job
 * combo. LoadSessionDetails then reads the job history, fills the grid with every session that is
 * not running, and records project and job facts in m_sessionInfoReport, which the view and save
 * buttons read later. Each loader and handler with a body catches its exceptions and writes them
 * to the error log instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ReadWriteXml;
using System.IO;
using CsvHelper;
using System.Security.Cryptography;

using CCommonClass;
using System.Net.Security;
using ProjectAttributes;
using System.Drawing;
using System.Globalization;


namespace RensaTec
{
    public partial class CFormJobSessionReport : Form
    {   
        /// <summary>
        /// Shared project settings object, used for the window title, the icon index and the
        /// message-box title.
        /// </summary>
        CProjectAttribute m_projectAttribute = null;
        /// <summary>
        /// Maps a project GUID to the exact text shown in the project combo, so a caller that knows
        /// only the GUID can select the item by setting the combo's Text.
        /// </summary>
        Dictionary<string, string> m_DProject = null;
        /// <summary>
        /// Maps a job GUID to the exact text shown in the job combo; it is rebuilt whenever the
        /// selected project changes.
        /// </summary>
        Dictionary<string, string> m_DJob = null;
        /// <summary>
        /// Set by the project combo's change handler, and read by btnGetDetails_Click and
        /// showSessionDetails to load the history.
        /// </summary>
        string m_strProjectId = null;
        string m_strJobId = null;

        /// <summary>
        /// One tooltip is shared by both combos: each hover creates a new one and each mouse-leave
        /// disposes it.
        /// </summary>
        ToolTip toolTipForCombobox;

        /// <summary>
        /// Holds the project, job and cloud-service facts of the current listing; a session id is
        /// added just before it is handed to the summary form.
        /// </summary>
        CSessionInfoForReport m_sessionInfoReport = null;

        public CFormJobSessionReport()
        {
            InitializeComponent();
            // The settings object must exist before the title and icon lines below read from it.
            m_projectAttribute = CProjectAttribute.GetObject();

            this.Text = m_projectAttribute.GetProjectTitle() + " ( Session Details )";

            m_DProject = new Dictionary<string, string>();
            m_DJob = new Dictionary<string, string>();

            // The icon index from the settings picks one image from the designer image list, which
            // is scaled to 48x48 and turned into a window icon handle.
            Bitmap iconBitmap = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr Hicon = iconBitmap.GetHicon();
            this.Icon = Icon.FromHandle(Hicon);

            m_sessionInfoReport = new CSessionInfoForReport();

        }

        /// <summary>
        /// Opens the dialog with a known project and job already selected, for callers that already
        /// hold both GUIDs.
        /// </summary>
        public void ShowSessionDetails(string strProjectId,string strJobId)
        {
            try
            {
                m_strProjectId = strProjectId;
                m_strJobId = strJobId;
                // Both lookups below depend on this reload: m_DProject has to be filled before the
                // project name can be found.
                ReloadProjects();
                // On a drop-down-list combo, setting Text selects the matching item. That raises
                // SelectedValueChanged, which fills m_DJob, so this line has to run before the job
                // lookup on the next line.
                comboBoxProject.Text = m_DProject[m_strProjectId];
                comboBoxJob.Text = m_DJob[m_strJobId];
                // A GUID missing from either dictionary throws before this point; the catch then
                // logs the error and the dialog is not shown.
                LoadSessionDetails(m_strProjectId, m_strJobId);

                ShowDialog();

            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Opens the dialog with no GUIDs given: it preselects the most recently used project if it
        /// still exists, and then the first job.
        /// </summary>
        public void showSessionDetails()
        {
            try
            {
                ReloadProjects();
                CReadWriteProjectInfo readWriteProject = new CReadWriteProjectInfo();
                string strProjectGuid = readWriteProject.GetRecentProject();

                // The recent project is selected only if its GUID is among the projects just
                // loaded. Otherwise no project change fires here, and m_strProjectId keeps
                // whatever value it had.
                if (!string.IsNullOrEmpty(strProjectGuid) && m_DProject.ContainsKey(strProjectGuid))
                {
                    comboBoxProject.Text = m_DProject[strProjectGuid];
                }
                comboBoxJob.SelectedIndex = (comboBoxJob.Items.Count > 0) ? 0 : -1;

                // With no projects or no jobs there is nothing to list, so the dialog opens with
                // an empty grid.
                if (comboBoxProject.Items.Count == 0 || comboBoxJob.Items.Count == 0)
                {
                    ShowDialog();
                    return;
                }
                // The Tag list is in the same order as the combo items, so the selected index also
                // picks the job's record in that list.
                List<CJobDetail> lstJobDetails = (List<CJobDetail>)comboBoxJob.Tag;

                m_strJobId = lstJobDetails[comboBoxJob.SelectedIndex].JobGuid;

                // The history is loaded only when a project was actually selected; otherwise the
                // grid stays empty.
                if (m_strProjectId != null && m_strProjectId != "" && m_strJobId != null && m_strJobId != "")
                {
                    LoadSessionDetails(m_strProjectId, m_strJobId);
                }

                ShowDialog();

            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Runs whenever the selected project changes, whether the user picks it or code sets Text
        /// or the index. It records the project GUID and rebuilds the job list for that project.
        /// </summary>
        private void comboBoxProject_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                comboBoxJob.Items.Clear();
                List<CProjectDetail> lstProjectDetails = (List<CProjectDetail>)comboBoxProject.Tag;

                // Items were added in the same order as the Tag list, so index i in the combo is
                // record i in the list.
                m_strProjectId = lstProjectDetails[comboBoxProject.SelectedIndex].ProjectGuid;

                ReloadJobs(m_strProjectId);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Rebuilds the project combo and m_DProject from the stored project list, and gives each
        /// deleted project a name that is not shared with another deleted one.
        /// </summary>
        private void ReloadProjects()
        {
            try
            {

                // Counts repeats of deleted names, keyed in lower case so the check ignores letter
                // case.
                Dictionary<string, int> dicArray = new Dictionary<string, int>();
                comboBoxProject.Items.Clear();
                m_DProject.Clear();

                CReadWriteProjectInfo readWriteProject = new CReadWriteProjectInfo();
                List<CProjectDetail> lstProjectDetails = readWriteProject.ReadProjectInfo();
                if (lstProjectDetails != null && lstProjectDetails.Count > 0)
                {
                    foreach (CProjectDetail projectDetail in lstProjectDetails)
                    {
                        string projectName = projectDetail.ProjectName;
                        // An empty DeleteStatus means the project is live, and its name is shown
                        // unchanged. Any other value marks it as deleted.
                        if (projectDetail.DeleteStatus != "")
                        {
                            projectName += " (Deleted)";

                            // Example: three deleted projects named "Alpha" show as "Alpha
                            // (Deleted)", "Alpha (Deleted) 1" and "Alpha (Deleted) 2". The
                            // right-hand side still uses the name before the suffix, so the
                            // counter key stays the same.
                            if (dicArray.ContainsKey(projectName.ToLower()))
                            {
                                dicArray[projectName.ToLower()] = dicArray[projectName.ToLower()] + 1;
                                projectName = projectName + " " + dicArray[projectName.ToLower()];
                            }
                            else
                            {
                                dicArray[projectName.ToLower()] = 0;
                            }

                        }
                        comboBoxProject.Items.Add(projectName);
                        // Dictionary.Add throws on a repeated GUID. The catch would then log it
                        // and stop the rest of the load.
                        m_DProject.Add(projectDetail.ProjectGuid, projectName);
                    }
                    // The list is stored only when it has entries, and the change handler reads it
                    // back by index.
                    comboBoxProject.Tag = lstProjectDetails;
                }
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }

        }

        /// <summary>
        /// Rebuilds the job combo and m_DJob for one project, using the same deleted-name numbering
        /// as ReloadProjects, and then selects the first job.
        /// </summary>
        private void ReloadJobs(string strProjectId)
        {
            try
            {
                Dictionary<string, int> dicArray = new Dictionary<string, int>();
                comboBoxJob.Items.Clear();
                m_DJob.Clear();

                CReadWriteProjectJobs readWriteJobs = new CReadWriteProjectJobs();
                List<CJobDetail> lstJobDetails = readWriteJobs.ReadProjectJob(strProjectId);
                comboBoxJob.Items.Clear();
                // With no jobs the method returns before Tag is set, so the combo is left empty.
                if (lstJobDetails == null || lstJobDetails.Count == 0)
                {
                    return;
                }
                foreach (CJobDetail jobDetail in lstJobDetails)
                {
                    string jobName = jobDetail.JobName;
                    // As with projects, a non-empty DeleteStatus marks a deleted job. Repeats get
                    // " 1", " 2" and so on after "(Deleted)".
                    if (jobDetail.DeleteStatus != "")
                    {
                        jobName += " (Deleted)";

                        if (dicArray.ContainsKey(jobName.ToLower()))
                        {
                            dicArray[jobName.ToLower()] = dicArray[jobName.ToLower()] + 1;
                            jobName = jobName + " " + dicArray[jobName.ToLower()];
                        }
                        else
                        {
                            dicArray[jobName.ToLower()] = 0;
                        }
                    }
                    comboBoxJob.Items.Add(jobName);
                    m_DJob.Add(jobDetail.JobGuid, jobName);
                }
                comboBoxJob.Tag = lstJobDetails;
                // Selecting index 0 means the Get Details button and showSessionDetails always
                // have a valid SelectedIndex whenever jobs exist.
                if (comboBoxJob.Items.Count > 0)
                {
                    comboBoxJob.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Fills the grid with one row per session that is not running, including an icon for its
        /// state. It then records the project and job in m_sessionInfoReport for the save and view
        /// actions.
        /// </summary>
        private void LoadSessionDetails(string strProjectId, string strJobId)
        {
            try
            {
                dataGridViewJobHistory.Rows.Clear();
                // Empty or missing GUIDs leave the grid cleared and m_sessionInfoReport unchanged.
                if (strProjectId == null || strJobId == null || strProjectId == "" || strJobId == "")
                {
                    return;
                }
                List<CMigrationSession> lstMigrationSession = new List<CMigrationSession>();
                CReadWriteJobHistory readWriteJobHistory = new CReadWriteJobHistory();
                // The reader fills the list passed in, rather than returning a new one.
                readWriteJobHistory.ReadJobHistory(lstMigrationSession, strProjectId, strJobId);
                foreach (CMigrationSession migrationSession in lstMigrationSession)
                {
                    // Sessions still running are left out of the grid.
                    if (migrationSession.MigrationStatus != "Running")
                    {
                        string Remark = GetRemark(migrationSession);

                        // The first value is null because column 0 is the image column; its
                        // picture is set below. The other five values follow the grid's column
                        // order.
                        string[] strSessionInfo = { null, migrationSession.MigrationSessionId, migrationSession.StartDateTime, migrationSession.EndDateTime, migrationSession.MigrationStatus , Remark};

                        int iRowIndex = dataGridViewJobHistory.Rows.Add(strSessionInfo);
                        // Because users cannot add rows, the last row is the one just added. Its
                        // Tag keeps the session id for btnViewDetails_Click.
                        dataGridViewJobHistory.Rows[dataGridViewJobHistory.Rows.Count - 1].Tag = migrationSession.MigrationSessionId;

                        // Each known state picks its image by index in imageListForSessionStatus.
                        // Any other state, such as "Paused", falls to the last branch and gets
                        // image 2, the same one used for "Failed".
                        if (migrationSession.MigrationStatus == "Completed")
                        {
                            ((DataGridViewImageCell)(dataGridViewJobHistory.Rows[iRowIndex].Cells[0])).Value = imageListForSessionStatus.Images[1];
                        }

                        else if (migrationSession.MigrationStatus == "Completed with warning")
                        {
                            ((DataGridViewImageCell)(dataGridViewJobHistory.Rows[iRowIndex].Cells[0])).Value = imageListForSessionStatus.Images[5];
                        }
                        else if (migrationSession.MigrationStatus == "Aborted By User")
                        {
                            ((DataGridViewImageCell)(dataGridViewJobHistory.Rows[iRowIndex].Cells[0])).Value = imageListForSessionStatus.Images[0];
                        }
                        else if (migrationSession.MigrationStatus == "Completed with error")
                        {
                            ((DataGridViewImageCell)(dataGridViewJobHistory.Rows[iRowIndex].Cells[0])).Value = imageListForSessionStatus.Images[4];
                        }
                        else if (migrationSession.MigrationStatus == "Failed")
                        {
                            ((DataGridViewImageCell)(dataGridViewJobHistory.Rows[iRowIndex].Cells[0])).Value = imageListForSessionStatus.Images[2];
                        }
                        else if (migrationSession.MigrationStatus == "Abnormally Terminated")// New state for abrupt termination
                        {
                            ((DataGridViewImageCell)(dataGridViewJobHistory.Rows[iRowIndex].Cells[0])).Value = imageListForSessionStatus.Images[3];
                        }
                        else
                        {
                            ((DataGridViewImageCell)(dataGridViewJobHistory.Rows[iRowIndex].Cells[0])).Value = imageListForSessionStatus.Images[2];
                        }
                    }
                }
                dataGridViewJobHistory.Tag = strJobId;

                // The names come from the combo texts, so a deleted item carries its "(Deleted)"
                // suffix into the report.
                m_sessionInfoReport.ProjectId = strProjectId;
                m_sessionInfoReport.ProjectName = comboBoxProject.Text;
                List<CJobDetail> lstJobDetails = (List<CJobDetail>)comboBoxJob.Tag;
                // The job record is taken from the combo's current selection, which callers set to
                // match strJobId before calling this method.
                CJobDetail jobDetails = lstJobDetails[comboBoxJob.SelectedIndex];
                m_sessionInfoReport.JobId = strJobId;
                m_sessionInfoReport.JobName = comboBoxJob.Text;
                m_sessionInfoReport.DeleteStatus = jobDetails.DeleteStatus;
                m_sessionInfoReport.CloudService = jobDetails.CloudService;
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Closing needs no code here, because the designer gives this button DialogResult.Cancel
        /// and makes it the form's CancelButton.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the summary form for the selected grid row. The session id comes from the row Tag
        /// that LoadSessionDetails set.
        /// </summary>
        private void btnViewDetails_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewJobHistory.RowCount == 0) return;

                CFormBackupSummary frmBackupSummary = new CFormBackupSummary();

                // The session id is written onto the shared report object before it is passed to
                // the summary form.
                m_sessionInfoReport.SessionId = dataGridViewJobHistory.SelectedRows[0].Tag.ToString();

                frmBackupSummary.ShowMigrationSummary(m_sessionInfoReport);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Reloads the grid for the job now selected, under the project recorded by the last
        /// project change.
        /// </summary>
        private void btnGetDetails_Click(object sender, EventArgs e)
        {
            try
            {
                dataGridViewJobHistory.Rows.Clear();

                // An empty job combo has no Tag list to index, so the method stops with the grid
                // cleared.
                if (comboBoxJob.Items.Count == 0)
                {
                    return;
                }
                List<CJobDetail> lstJobDetails = (List<CJobDetail>)comboBoxJob.Tag;

                m_strJobId = lstJobDetails[comboBoxJob.SelectedIndex].JobGuid;
                LoadSessionDetails(m_strProjectId, m_strJobId);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Writes the grid, without its image column, to a CSV file the user picks. The output is
        /// three heading lines (project, job, cloud storage), then the column headers, then one
        /// record per grid row.
        /// </summary>
        private void btnSaveReport_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewJobHistory.Rows.Count <= 0)
                {
                    return;
                }

                // Creating a file name and getting a directory to store a file.
                string fileName = "";
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = "csv";
                // The suggested name is "Session_Record_" followed by the current day, month,
                // year, hour, minute and second, separated by underscores.
                sfd.FileName = "Session_Record_" + DateTime.Now.ToString("dd_MM_yyyy_HH_mm_ss");
                sfd.Filter = "csv File (*.csv)|*.csv";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    fileName = sfd.FileName;
                }
                else
                {
                    return;
                }

                // FileMode.Append creates the file if it is missing. If the user picks an existing
                // file, the new report is added after its current content.
                FileStream fileStream = new FileStream(fileName, FileMode.Append);

                StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
                // The false argument leaves the writer free to close streamWriter when it is
                // disposed.
                CsvWriter csvWriter = new CsvWriter(streamWriter, CultureInfo.CurrentCulture, false);

                csvWriter.WriteField("Project: " + m_sessionInfoReport.ProjectName);
                csvWriter.NextRecord();
                csvWriter.WriteField("Job: " + m_sessionInfoReport.JobName);
                csvWriter.NextRecord();
                csvWriter.WriteField("Cloud Storage: " + m_sessionInfoReport.CloudService);
                csvWriter.NextRecord();
                // Header text is read from columns 1 to 5; column 0 is the status image, so it is
                // skipped here and in the row loop.
                csvWriter.WriteField(dataGridViewJobHistory.Columns[1].HeaderText);
                csvWriter.WriteField(dataGridViewJobHistory.Columns[2].HeaderText);
                csvWriter.WriteField(dataGridViewJobHistory.Columns[3].HeaderText);
                csvWriter.WriteField(dataGridViewJobHistory.Columns[4].HeaderText);
                csvWriter.WriteField(dataGridViewJobHistory.Columns[5].HeaderText);
                csvWriter.NextRecord();
                for (int rowIndex = 0; rowIndex < dataGridViewJobHistory.Rows.Count; rowIndex++)
                {
                    csvWriter.WriteField(dataGridViewJobHistory.Rows[rowIndex].Cells[1].Value);
                    csvWriter.WriteField(dataGridViewJobHistory.Rows[rowIndex].Cells[2].Value);
                    csvWriter.WriteField(dataGridViewJobHistory.Rows[rowIndex].Cells[3].Value);
                    csvWriter.WriteField(dataGridViewJobHistory.Rows[rowIndex].Cells[4].Value);
                    csvWriter.WriteField(dataGridViewJobHistory.Rows[rowIndex].Cells[5].Value);
                    csvWriter.NextRecord();
                }

                // Disposing the CSV writer first flushes its buffered fields before the stream is
                // closed.
                csvWriter.Dispose();
                streamWriter.Close();
                fileStream.Close();

                MessageBox.Show("CSV file saved successfully.", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The combo is only 150 pixels wide, so hovering shows its full text as a tooltip.
        /// </summary>
        private void comboBoxProject_MouseHover(object sender, EventArgs e)
        {
            try
            {
                //to show entire text of combobox as tooltip on mouse hover
                toolTipForCombobox = new ToolTip();
                // A new tooltip replaces the field each time. The mouse-leave handler disposes
                // whichever one was created last.
                toolTipForCombobox.SetToolTip(this.comboBoxProject, comboBoxProject.Text);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }
        private void comboBoxProject_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (toolTipForCombobox != null) { toolTipForCombobox.Dispose(); }
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// This is the same hover tooltip as for the project combo, using the same shared field.
        /// </summary>
        private void comboBoxJob_MouseHover(object sender, EventArgs e)
        {
            try
            {
                //to show entire text of combobox as tooltip on mouse hover
                toolTipForCombobox = new ToolTip();
                toolTipForCombobox.SetToolTip(this.comboBoxJob, comboBoxJob.Text);
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }
        private void comboBoxJob_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (toolTipForCombobox != null) { toolTipForCombobox.Dispose(); }
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Builds the Remark column text. A non-empty remark ends with ". " appended, so "Network
        /// error" becomes "Network error. ". A null remark, or a running or paused session, gives
        /// an empty string.
        /// </summary>
        private string GetRemark(CMigrationSession migrationSession)
        {
            try
            {
                string Remark = migrationSession.Remark != null ? migrationSession.Remark : "";
                if (Remark.Length > 0)
                    Remark += ". ";

                if (migrationSession.MigrationStatus == "Running" || migrationSession.MigrationStatus == "Paused")
                {
                    Remark = "";
                }
                return Remark;
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", strException, ex.StackTrace, DateTime.Now));
                // An error here gives an empty remark, so the row is still added to the grid.
                return "";
            }
        }
    }
}
