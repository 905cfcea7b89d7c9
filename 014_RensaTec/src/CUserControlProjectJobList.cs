/*
 * Shows the undeleted jobs of one project in a read-only grid and acts on the selected row.
 * SetProjectId sets the project and fills the grid through LoadJobs. LoadJobs reads the job list,
 * each job's session history and its job status, and keeps each row's CJobDetail in its Tag. Every
 * button but Refresh gets the job back through GetSelectedJob. It then runs the job's scheduled
 * task, writes a stop request, opens a details or report window, or marks the job deleted and
 * removes its task. Run, Stop and Delete reload the grid afterwards, and handler failures are
 * logged rather than shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCommonClass;
using Microsoft.Win32.TaskScheduler;
using ProjectAttributes;
using ReadWriteXml;

namespace RensaTec
{
    /// <summary>
    /// The jobs of the project selected in the tree, with their route and last state. A job is
    /// run now through its scheduled task (named by the job GUID, it starts TrackerEXE), stopped
    /// through the job status the engines poll, and deleted by marking its DeleteStatus, which is
    /// what lets the project be removed.
    /// </summary>
    public class CUserControlProjectJobList : UserControl
    {
        private TreeView m_treeViewSideMenu;
        /// <summary>
        /// Source of the title used on every message box this control shows.
        /// </summary>
        private CProjectAttribute m_projectAttribute;
        /// <summary>
        /// Every read and write below looks up job list, history and status by this project GUID
        /// together with a job GUID.
        /// </summary>
        private string m_strProjectGuid;
        private string m_strProjectName;
        private CLogSetting m_logSetting;
        private string m_strTempPath;

        public CUserControlProjectJobList(TreeView treeView)
        {
            InitializeComponent();
            m_treeViewSideMenu = treeView;
            m_projectAttribute = CProjectAttribute.GetObject();
        }

        /// <summary>
        /// Must be called before the buttons are used, since every read takes m_strProjectGuid;
        /// calling it again switches the control to another project and rebuilds the grid.
        /// </summary>
        public void SetProjectId(string strProjectGuid, string strProjectName, CLogSetting logSetting, string strTempPath)
        {
            m_strProjectGuid = strProjectGuid;
            m_strProjectName = strProjectName;
            m_logSetting = logSetting;
            m_strTempPath = strTempPath;
            labelProjectName.Text = strProjectName;
            LoadJobs();
        }

        /// <summary>
        /// One row per job not deleted: name, route, state and the last session's times. The state
        /// is the last session's status, or Stopping while a stop request waits.
        /// </summary>
        private void LoadJobs()
        {
            try
            {
                // Cleared first so that a reload replaces the rows rather than appending a second
                // copy of each job.
                dataGridViewJobs.Rows.Clear();
                foreach (CJobDetail jobDetail in new CReadWriteProjectJobs().ReadProjectJob(m_strProjectGuid))
                {
                    // Only an exactly empty DeleteStatus is listed; a null value also fails this
                    // test, so such a job is hidden as well.
                    if (jobDetail.DeleteStatus != "")
                    {
                        continue;
                    }
                    List<CMigrationSession> lstMigrationSession = new List<CMigrationSession>();
                    new CReadWriteJobHistory().ReadJobHistory(lstMigrationSession, m_strProjectGuid, jobDetail.JobGuid);
                    // With no history the row uses a fresh CMigrationSession, so its status and
                    // times come from that object's initial values.
                    CMigrationSession lastSession = lstMigrationSession.Count > 0 ? lstMigrationSession[lstMigrationSession.Count - 1] : new CMigrationSession();
                    // The ?? catches only null; a session whose status is an empty string shows an
                    // empty cell.
                    string strStatus = lastSession.MigrationStatus ?? "Not run yet";
                    // The engines leave the job status at Running after a run, so it tells only
                    // of a stop request not yet taken up.
                    if (new CReadWriteJobStatus().ReadJobStatus(m_strProjectGuid, jobDetail.JobGuid) == EnumJobState.Stopping)
                    {
                        strStatus = "Stopping";
                    }
                    // Values go in the column order set in InitializeComponent: name, CloudService
                    // (headed Migration), status, start, end; adding or moving a column means
                    // changing this call too.
                    int iRowIndex = dataGridViewJobs.Rows.Add(jobDetail.JobName, jobDetail.CloudService, strStatus, lastSession.StartDateTime, lastSession.EndDateTime);
                    // The handlers read the job back from this Tag instead of looking it up again,
                    // so each row and its CJobDetail must stay paired.
                    dataGridViewJobs.Rows[iRowIndex].Tag = jobDetail;
                }
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                // Each inner message is appended without a separator, e.g. outer "A" over inner
                // "B" gives "AB", and ex ends as the innermost exception, so the logged stack
                // trace is that one's.
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                // Errors are only logged: rows added before the failure stay in the grid and the
                // user sees no message.
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        /// <summary>
        /// The job of the selected row, or null (with a message) when no job is selected.
        /// </summary>
        private CJobDetail GetSelectedJob()
        {
            // MultiSelect is off and selection is by full row, so at most one row is selected and
            // index 0 is that row.
            if (dataGridViewJobs.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please select a job.", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            return (CJobDetail)dataGridViewJobs.SelectedRows[0].Tag;
        }

        private void btnRunNow_Click(object sender, EventArgs e)
        {
            try
            {
                CJobDetail jobDetail = GetSelectedJob();
                if (jobDetail == null)
                {
                    return;
                }
                // The wizards register the task under the job GUID; its action is
                // TrackerEXE.exe "project,job,0".
                using (TaskService taskService = new TaskService())
                {
                    // FindTask looks the task up by name and returns null when none matches, which
                    // the next check turns into a warning.
                    Task task = taskService.FindTask(jobDetail.JobGuid);
                    if (task == null)
                    {
                        MessageBox.Show("The scheduled task of job \"" + jobDetail.JobName + "\" was not found, so it cannot be run.",
                            m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Run starts the task and returns without waiting for it, so the reload below
                    // may still show the previous session; Refresh shows the new one later.
                    task.Run();
                }
                LoadJobs();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                CJobDetail jobDetail = GetSelectedJob();
                if (jobDetail == null)
                {
                    return;
                }
                // Stopping is the value every engine's poll compares with (under its own alias),
                // cancels on, and then resets.
                new CReadWriteJobStatus().WriteOrUpdateJobStatus(EnumJobState.Stopping, m_strProjectGuid, jobDetail.JobGuid);
                // The reload shows Stopping in the row because LoadJobs reads back the status just
                // written.
                LoadJobs();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            try
            {
                CJobDetail jobDetail = GetSelectedJob();
                if (jobDetail == null)
                {
                    return;
                }
                // The window is modal and the grid is not reloaded when it closes.
                new CJobDetailForm(m_strProjectGuid, jobDetail.JobGuid, jobDetail.CloudService).ShowDialog();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                CJobDetail jobDetail = GetSelectedJob();
                if (jobDetail == null)
                {
                    return;
                }
                new CFormJobSessionReport().ShowSessionDetails(m_strProjectGuid, jobDetail.JobGuid);
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                CJobDetail jobDetail = GetSelectedJob();
                if (jobDetail == null)
                {
                    return;
                }
                // Only No returns here; the dialog offers just Yes and No, so the other answer
                // goes on to delete.
                if (MessageBox.Show("Do you want to delete job \"" + jobDetail.JobName + "\"?", m_projectAttribute.GetMessageTitle(),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // The job stays in the file with DeleteStatus "Deleted", as CanProjectDelete and
                // the reports read it; its scheduled task goes, so it no longer runs.
                new CReadWriteProjectJobs().RemoveJob(m_strProjectGuid, jobDetail.JobGuid);
                // The file is marked before the task is removed; if removing the task throws, the
                // job is already hidden from the list but the grid waits for the next reload.
                using (TaskService taskService = new TaskService())
                {
                    // With false as second argument DeleteTask does not throw when no task has
                    // this name, so a job whose task is already gone can still be deleted.
                    taskService.RootFolder.DeleteTask(jobDetail.JobGuid, false);
                }
                LoadJobs();
            }
            catch (Exception ex)
            {
                string strErrorMsg = ex.Message;
                while (ex.InnerException != null)
                {
                    strErrorMsg += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(" " + strErrorMsg + " " + ex.StackTrace + "  " + System.DateTime.Now);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadJobs();
        }

        /// <summary>
        /// Docked controls are laid out from the last added to the first, so the label sits at the
        /// top, the button panel under it, and the grid fills the rest; changing the Add order at
        /// the end changes this stacking.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProjectName = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnRunNow = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnDetails = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.dataGridViewJobs = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            // 
            // labelProjectName
            // 
            this.labelProjectName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.labelProjectName.Name = "labelProjectName";
            this.labelProjectName.Padding = new System.Windows.Forms.Padding(6, 6, 0, 0);
            this.labelProjectName.Size = new System.Drawing.Size(800, 28);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnRunNow);
            this.panelButtons.Controls.Add(this.btnStop);
            this.panelButtons.Controls.Add(this.btnDetails);
            this.panelButtons.Controls.Add(this.btnReport);
            this.panelButtons.Controls.Add(this.btnDelete);
            this.panelButtons.Controls.Add(this.btnRefresh);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(800, 32);
            // 
            // btnRunNow
            // 
            this.btnRunNow.Name = "btnRunNow";
            this.btnRunNow.Size = new System.Drawing.Size(90, 23);
            this.btnRunNow.Text = "Run Now";
            this.btnRunNow.Click += new System.EventHandler(this.btnRunNow_Click);
            // 
            // btnStop
            // 
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(90, 23);
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(90, 23);
            this.btnDetails.Text = "Job Details";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // btnReport
            // 
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(90, 23);
            this.btnReport.Text = "Report";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 23);
            this.btnDelete.Text = "Delete Job";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(90, 23);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // dataGridViewJobs
            // 
            this.dataGridViewJobs.AllowUserToAddRows = false;
            this.dataGridViewJobs.AllowUserToDeleteRows = false;
            this.dataGridViewJobs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewJobs.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewJobs.Columns.Add("ColumnJobName", "Job Name");
            this.dataGridViewJobs.Columns.Add("ColumnCloudService", "Migration");
            this.dataGridViewJobs.Columns.Add("ColumnStatus", "Status");
            this.dataGridViewJobs.Columns.Add("ColumnStart", "Last Start Time");
            this.dataGridViewJobs.Columns.Add("ColumnEnd", "Last End Time");
            this.dataGridViewJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewJobs.MultiSelect = false;
            this.dataGridViewJobs.Name = "dataGridViewJobs";
            this.dataGridViewJobs.ReadOnly = true;
            this.dataGridViewJobs.RowHeadersVisible = false;
            this.dataGridViewJobs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // CUserControlProjectJobList
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dataGridViewJobs);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelProjectName);
            this.Name = "CUserControlProjectJobList";
            this.Size = new System.Drawing.Size(800, 500);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelProjectName;
        private System.Windows.Forms.FlowLayoutPanel panelButtons;
        private System.Windows.Forms.Button btnRunNow;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.DataGridView dataGridViewJobs;
    }
}
