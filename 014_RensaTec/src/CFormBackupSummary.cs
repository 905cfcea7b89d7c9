/*
 * Shows the results of one migration session in a modal dialog and exports them to CSV.
 * ShowMigrationSummary looks up the job's cloud service, relabels the grids for it and fills them:
 * PST/OST and IMAP jobs get one summary row per source in the upper grid, and clicking a row loads
 * that source's folder rows into the lower grid; MSG/EML jobs skip the upper grid and fill the
 * lower one directly. The session passed to ShowMigrationSummary is kept in a field that the click
 * and save handlers read later. Every method catches its own exceptions and logs them instead of
 * letting them reach the caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CCommonClass;
using CsvHelper;
using ProjectAttributes;
using ReadWriteXml;

namespace RensaTec
{
    public partial class CFormBackupSummary : Form
    {
        /// <summary>
        /// Source of the window title, the icon index and the message-box title; set once in the
        /// constructor.
        /// </summary>
        private CProjectAttribute m_projectAttribute;
        /// <summary>
        /// Set by ShowMigrationSummary before ShowDialog, so the grid and button handlers, which
        /// can only fire while the dialog is open, always see the session being displayed.
        /// </summary>
        private CSessionInfoForReport m_sessionInfoForReport;
        public CFormBackupSummary()
        {
            InitializeComponent();
            m_projectAttribute = CProjectAttribute.GetObject();
            // The caption is the project title with " ( Summary Details )" appended, so the
            // caption set in the designer never appears at run time.
            Text = m_projectAttribute.GetProjectTitle() + " ( Summary Details )";
            // The project attribute's icon index selects an image from imageListCompanyIcon, and
            // that image is scaled to 48 by 48 pixels before being turned into the form icon.
            Bitmap bitmapIcon = new Bitmap(this.imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr Hicon = bitmapIcon.GetHicon();
            // Icon.FromHandle wraps the native icon handle that GetHicon produced from the scaled
            // bitmap.
            Icon = Icon.FromHandle(Hicon);
        }

        public void ShowMigrationSummary(CSessionInfoForReport sessionInfoForReport)
        {
            try
            {
                m_sessionInfoForReport = sessionInfoForReport;
                // Both grids are emptied first so that rows from an earlier session never mix with
                // this one.
                dataGridViewMigrationSummary.Rows.Clear();
                dataGridViewMigrationSummaryDetails.Rows.Clear();
                string cloudService = GetCloudService(sessionInfoForReport.ProjectId, sessionInfoForReport.JobId);
                // Headers are changed before any rows are added; the CSV export later reuses these
                // header texts as its column titles.
                ChangeDetailGridHeaderText(cloudService);
                // Both sides are lowercased, so a stored value such as "IMAP_TO_OFFICE365" still
                // matches "Imap_To_OFFICE365" in this branch.
                if (cloudService.ToLower() == "PSTOST_To_OFFICE365".ToLower() || cloudService.ToLower() == "Imap_To_OFFICE365".ToLower() ||
                    cloudService.ToLower() == "Imap_To_IMAP".ToLower())
                {
                    List<CMigrationSummary> migrationSummaryList = new List<CMigrationSummary>();
                    CReadWriteMigrationSummary migrationSummary = new CReadWriteMigrationSummary();
                    // The reader fills the list passed to it; SessionId is a string here, and a
                    // non-numeric value makes Convert.ToInt32 throw, which the catch below logs,
                    // and the dialog is then never shown.
                    migrationSummary.ReadMigrationSummary(migrationSummaryList, sessionInfoForReport.ProjectId,
                        sessionInfoForReport.JobId, Convert.ToInt32(sessionInfoForReport.SessionId));
                    if (migrationSummaryList.Count > 0)
                    {
                        foreach (CMigrationSummary migrationPstDetails in migrationSummaryList)
                        {
                            // The array order must match the upper grid's column order: source,
                            // destination user, folder count, start, end, status, remark.
                            string[] Summaries = new string[]
                            {
                                migrationPstDetails.SelectedPstPath,
                                migrationPstDetails.DestinationUser,
                                migrationPstDetails.SelectedFolderCount,
                                migrationPstDetails.StartDateTime,
                                migrationPstDetails.EndDateTime,
                                migrationPstDetails.Status,
                                migrationPstDetails.Remark
                            };
                            int i = dataGridViewMigrationSummary.Rows.Add(Summaries);
                            // The row's Tag keeps the whole summary object, because the cell-click
                            // handler needs its MigrationPstDetailPath, which has no visible
                            // column.
                            dataGridViewMigrationSummary.Rows[i].Tag = migrationPstDetails;
                        }
                    }
                    // With nothing selected, the lower grid stays empty and Save stays disabled
                    // until the user clicks a summary row and folder details are found for it.
                    dataGridViewMigrationSummary.ClearSelection();
                    btnSaveReport.Enabled = false;
                }
                else if (cloudService.ToLower() == "MSGEML_To_OFFICE365".ToLower())
                {
                    var migratingFolderDetailsList = new List<CMigratingFolderDetail>();
                    var lstMgDt = new CReadWriteFolderMigrationSummary().ReadMigrationDeatil(sessionInfoForReport.ProjectId,
                        sessionInfoForReport.JobId, Convert.ToInt32(sessionInfoForReport.SessionId));
                    foreach (var migratingFolderDetail in lstMgDt)
                    {
                        // Here the second and third cells hold the destination folder and
                        // destination user, which matches the headers that
                        // ChangeDetailGridHeaderText sets for this service. The remark goes in
                        // unchanged, unlike in showMigrationSummaryDetails.
                        string[] summary = new string[]
                        {
                            migratingFolderDetail.SourceFolder,
                            migratingFolderDetail.destinationFolder,
                            migratingFolderDetail.destinationUser,
                            migratingFolderDetail.TotalItems,
                            migratingFolderDetail.ProcessedItems,
                            migratingFolderDetail.FilteredItems,
                            migratingFolderDetail.status,
                            migratingFolderDetail.Remark
                        };
                        int i = dataGridViewMigrationSummaryDetails.Rows.Add(summary);
                        // The Tag holds the folder detail object, which is the type that both the
                        // CSV export and the remark-link handler cast it back to.
                        dataGridViewMigrationSummaryDetails.Rows[i].Tag = migratingFolderDetail;
                    }
                }
                // ShowDialog blocks here until the user closes the form, so all later work happens
                // in the event handlers.
                ShowDialog();
            }
            catch (Exception ex)
            {
                // The messages of the whole exception chain are joined with no separator, so outer
                // "A." and inner "B." are logged as "A.B.". Because ex is reassigned in the loop,
                // the stack trace logged is that of the innermost exception, followed by the
                // current time.
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }

        private void ChangeDetailGridHeaderText(string cloudService)
        {
            try
            {
                // These comparisons are exact and case-sensitive; any cloud-service value that
                // matches none of the branches leaves the designer headers and the split layout as
                // they were.
                if (cloudService == "PSTOST_To_OFFICE365")
                {
                    // The upper summary grid is shown because this service fills it with one row
                    // per selected PST/OST.
                    splitContainer1.Panel1Collapsed = false;
                    dataGridViewMigrationSummary.Columns[0].HeaderText = "Selected PST/OST";
                    dataGridViewMigrationSummary.Columns[1].HeaderText = "Destination Mailbox";
                    dataGridViewMigrationSummaryDetails.Columns[0].HeaderText = "Selected PST/OST";
                    dataGridViewMigrationSummaryDetails.Columns[1].HeaderText = "Source Selected folder";
                    dataGridViewMigrationSummaryDetails.Columns[2].HeaderText = "Destination folder";
                }
                else if (cloudService == "IMAP_TO_OFFICE365" || cloudService == "IMAP_TO_IMAP")
                {
                    splitContainer1.Panel1Collapsed = false;
                    dataGridViewMigrationSummary.Columns[0].HeaderText = "Selected Mailbox";
                    dataGridViewMigrationSummary.Columns[1].HeaderText = "Destination Mailbox";
                    dataGridViewMigrationSummaryDetails.Columns[0].HeaderText = "Selected Mailbox";
                    dataGridViewMigrationSummaryDetails.Columns[1].HeaderText = "Source Selected folder";
                    dataGridViewMigrationSummaryDetails.Columns[2].HeaderText = "Destination folder";
                }
                else if (cloudService == "MSGEML_To_OFFICE365")
                {
                    // The upper grid is collapsed because the MSG/EML branch never adds summary
                    // rows. The three relabelled detail columns match the order in which that
                    // branch fills them: source folder, destination folder, destination user.
                    splitContainer1.Panel1Collapsed = true;
                    dataGridViewMigrationSummaryDetails.Columns[0].HeaderText = "Source MSG/EML folder";
                    dataGridViewMigrationSummaryDetails.Columns[1].HeaderText = "Destination folder";
                    dataGridViewMigrationSummaryDetails.Columns[2].HeaderText = "Destination User";
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }

        private string GetCloudService(string projectId, string jobId)
        {
            try
            {
                // Reads every job of the project and scans them in order; the first job whose
                // JobGuid equals jobId gives the service name.
                CReadWriteProjectJobs projJob = new CReadWriteProjectJobs();
                List<CJobDetail> jobs = projJob.ReadProjectJob(projectId);
                foreach (CJobDetail jobDetail in jobs)
                {
                    if (jobDetail.JobGuid == jobId)
                    {
                        return jobDetail.CloudService;
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
            // Reached when no job matches or when reading the project's jobs throws, so callers
            // get null in both cases.
            return null;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing also ends the ShowDialog call in ShowMigrationSummary. The designer sets
                // this button as the form's CancelButton, so pressing Esc has the same effect.
                Close();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }

        private void dataGridViewMigrationSummary_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1)
                {
                    return;
                }

                if (e.ColumnIndex == 7)
                {
                    var val = dataGridViewMigrationSummary[e.ColumnIndex, e.RowIndex].Value?.ToString();
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }

        private void btnSaveReport_Click(object sender, EventArgs e)
        {
            try
            {
                // The service is looked up again rather than stored, and it picks the file-name
                // prefix below by exact, case-sensitive match; for any other value the name is
                // just the timestamp.
                var cloudService = GetCloudService(m_sessionInfoForReport.ProjectId, m_sessionInfoForReport.JobId);
                string pstPath = string.Empty;
                string userId = string.Empty;
                string fileName = string.Empty;
                if (cloudService == "PSTOST_To_OFFICE365")
                {
                    // This needs a selected row in the upper grid. Save is enabled only after a
                    // cell click, and FullRowSelect makes that click select the row.
                    pstPath = dataGridViewMigrationSummary.SelectedRows[0].Cells[0].Value.ToString();
                    userId = dataGridViewMigrationSummary.SelectedRows[0].Cells[1].Value.ToString();
                    // Path.GetFileName keeps only the part after the last directory separator; for
                    // "C:\data\mail.pst" and user "u1" the name starts
                    // "PST_OST_Migration_Record_mail.pst_u1".
                    fileName = "PST_OST_Migration_Record_" + Path.GetFileName(pstPath) + "_" + userId;
                }
                else if (cloudService == "IMAP_TO_OFFICE365")
                {
                    pstPath = dataGridViewMigrationSummary.SelectedRows[0].Cells[0].Value.ToString();
                    userId = dataGridViewMigrationSummary.SelectedRows[0].Cells[1].Value.ToString();
                    fileName = "IMAP_TO_OFFICE365_Migration_Record_" + Path.GetFileName(pstPath) + "_" + userId;
                }
                else if (cloudService == "IMAP_TO_IMAP")
                {
                    pstPath = dataGridViewMigrationSummary.SelectedRows[0].Cells[0].Value.ToString();
                    userId = dataGridViewMigrationSummary.SelectedRows[0].Cells[1].Value.ToString();
                    fileName = "IMAP_TO_IMAP_Migration_Record_" + Path.GetFileName(pstPath) + "_" + userId;
                }
                else if (cloudService == "MSGEML_To_OFFICE365")
                {
                    // For MSG/EML the name carries no source or user part, only this prefix
                    // followed by the timestamp.
                    fileName = "MSG_EML_Migration_Record_";
                }

                string fileNameWithPath = "";
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.DefaultExt = "csv";
                // The suggested name gets a dd_MM_yyyy_HH_mm_ss timestamp, so exports made at
                // different seconds get different names.
                fileDialog.FileName = fileName + DateTime.Now.ToString("dd_MM_yyyy_HH_mm_ss");
                fileDialog.Filter = "csv File (*.csv)|*.csv";
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileNameWithPath = fileDialog.FileName;
                }
                else
                {
                    // Cancelling the dialog leaves without creating any file.
                    return;
                }

                // FileMode.Create overwrites a file that already exists at the chosen path.
                FileStream fileStream = new FileStream(fileNameWithPath, FileMode.Create);
                StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
                // CsvHelper formats values according to the user's current culture instead of a
                // fixed one.
                var csv = new CsvWriter(streamWriter, System.Globalization.CultureInfo.CurrentCulture);

                // Four metadata lines of one field each come before the table, so the column-title
                // row is the fifth record.
                csv.WriteField("Project: " + m_sessionInfoForReport.ProjectName);
                csv.NextRecord();
                csv.WriteField("Job: " + m_sessionInfoForReport.JobName);
                csv.NextRecord();
                csv.WriteField("Cloud Storage: " + m_sessionInfoForReport.CloudService);
                csv.NextRecord();
                csv.WriteField("Session Id: " + m_sessionInfoForReport.SessionId);
                csv.NextRecord();
                // The column titles come from the detail grid, so they carry whatever per-service
                // text ChangeDetailGridHeaderText applied.
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[0].HeaderText);
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[1].HeaderText);
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[2].HeaderText);
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[3].HeaderText);
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[4].HeaderText);
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[5].HeaderText);
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[6].HeaderText);
                csv.WriteField(this.dataGridViewMigrationSummaryDetails.Columns[7].HeaderText);
                csv.NextRecord();

                // AllowUserToAddRows is false, so Rows.Count covers only real data rows and every
                // row has a folder-detail Tag.
                for (int i = 0; i < this.dataGridViewMigrationSummaryDetails.Rows.Count; i++)
                {
                    csv.WriteField(dataGridViewMigrationSummaryDetails.Rows[i].Cells[0].Value);
                    csv.WriteField(dataGridViewMigrationSummaryDetails.Rows[i].Cells[1].Value);
                    csv.WriteField(dataGridViewMigrationSummaryDetails.Rows[i].Cells[2].Value);
                    csv.WriteField(dataGridViewMigrationSummaryDetails.Rows[i].Cells[3].Value);
                    csv.WriteField(dataGridViewMigrationSummaryDetails.Rows[i].Cells[4].Value);
                    csv.WriteField(dataGridViewMigrationSummaryDetails.Rows[i].Cells[5].Value);
                    csv.WriteField(dataGridViewMigrationSummaryDetails.Rows[i].Cells[6].Value);
                    // The eighth field is the full stored remark from the Tag, not the shortened
                    // "Error" shown in the grid. A row with an empty remark ends after seven
                    // fields.
                    CMigratingFolderDetail migratingFolderDetail = (CMigratingFolderDetail)this.dataGridViewMigrationSummaryDetails.Rows[i].Tag;
                    if (!string.IsNullOrEmpty(migratingFolderDetail.Remark))
                    {
                        csv.WriteField(migratingFolderDetail.Remark);
                    }

                    csv.NextRecord();
                }

                // The CsvWriter is disposed first so its buffered output reaches the stream writer
                // before the writer and the file are closed.
                csv.Dispose();
                streamWriter.Close();
                fileStream.Close();
                MessageBox.Show("CSV file saved successfully.", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }

                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }

        private void dataGridViewMigrationSummary_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The Tag set in ShowMigrationSummary supplies the path of this source's
                // folder-detail record, which the reader uses together with the session keys.
                string migrationPstDetailsPath = ((CMigrationSummary)dataGridViewMigrationSummary.Rows[e.RowIndex].Tag).MigrationPstDetailPath;
                var readWriteMigrationSummaryDetail = new CReadWriteMigrationSummaryDetail();
                var migratingFolderDetailsList = new List<CMigratingFolderDetail>();
                readWriteMigrationSummaryDetail.ReadMigrationSummaryDetail(migratingFolderDetailsList,
                    m_sessionInfoForReport.ProjectId, m_sessionInfoForReport.JobId,
                    Convert.ToInt32(m_sessionInfoForReport.SessionId),
                    migrationPstDetailsPath);
                // Save becomes available only once there are folder rows to export. An empty
                // result clears the lower grid but leaves the button as it was.
                if (migratingFolderDetailsList.Count > 0)
                {
                    btnSaveReport.Enabled = true;
                    showMigrationSummaryDetails(migratingFolderDetailsList);
                }
                else
                {
                    dataGridViewMigrationSummaryDetails.Rows.Clear();
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }

        private void showMigrationSummaryDetails(List<CMigratingFolderDetail> migratingFolderDetailsList)
        {
            try
            {
                // The grid is cleared first because each click replaces the rows shown for the
                // previously clicked source.
                dataGridViewMigrationSummaryDetails.Rows.Clear();
                foreach (CMigratingFolderDetail migratingFolderDetail in migratingFolderDetailsList)
                {
                    string remarkStatusVal = string.Empty;
                    // Remark display rule: an empty remark stays blank, the two exclusion notes
                    // (matched without regard to case) are shown as stored, and any other text
                    // shows as "Error". For example, "Access denied" appears as "Error", and its
                    // full text stays in the Tag.
                    if (!string.IsNullOrEmpty(migratingFolderDetail.Remark))
                    {
                        if (migratingFolderDetail.Remark.ToLower() == "exclude empty folder.")
                        {
                            remarkStatusVal = migratingFolderDetail.Remark;
                        }
                        else if (migratingFolderDetail.Remark.ToLower() == "exclude deleted folder.")
                        {
                            remarkStatusVal = migratingFolderDetail.Remark;
                        }
                        else
                        {
                            remarkStatusVal = "Error";
                        }
                    }
                    // Order matches the eight detail columns; the last cell lands in the Remark1
                    // link column.
                    string[] summary = new string[]
                    {
                        migratingFolderDetail.SourcePstPath,
                        migratingFolderDetail.SourceFolder,
                        migratingFolderDetail.destinationFolder,
                        migratingFolderDetail.TotalItems,
                        migratingFolderDetail.ProcessedItems,
                        migratingFolderDetail.FilteredItems,
                        migratingFolderDetail.status,
                        remarkStatusVal
                    };
                    int i = dataGridViewMigrationSummaryDetails.Rows.Add(summary);
                    // The Tag keeps the full remark that the link handler and the CSV export read,
                    // since the cell may show only "Error".
                    dataGridViewMigrationSummaryDetails.Rows[i].Tag = migratingFolderDetail;
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }

        private void dataGridViewMigrationSummaryDetails_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1)
                {
                    return;
                }

                // Column 7 is the Remark1 link column; clicks on any other cell do nothing.
                if (e.ColumnIndex == 7)
                {
                    CMigratingFolderDetail migratingFolderDetail = (CMigratingFolderDetail)this.dataGridViewMigrationSummaryDetails.Rows[e.RowIndex].Tag;
                    if (!string.IsNullOrEmpty(migratingFolderDetail.Remark))
                    {
                        // The exclusion notes are informational, so clicking them opens no dialog.
                        if (migratingFolderDetail.Remark.ToLower() == "exclude empty folder." ||
                            migratingFolderDetail.Remark.ToLower() == "exclude deleted folder.")
                        {
                            return;
                        }
                        // The error-list dialog receives the full remark text from the Tag, not
                        // the "Error" shown in the cell, and opens modally over this form.
                        CFormFileErrorList lstErrorList = new CFormFileErrorList(migratingFolderDetail.Remark);
                        lstErrorList.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ex.Message;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", message, ex.StackTrace, DateTime.Now));
            }
        }
    }
}
