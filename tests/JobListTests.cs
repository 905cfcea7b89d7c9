/*
 * Builds one project holding two IMAP to IMAP jobs. One has a source folder, JobInfo.xml and a
 * scheduled TrackerEXE task; the other has only its job row. The test then drives the main
 * window's job list through run, refresh, stop, the details and folder dialogs, the report, its
 * summary and CSV save, running the job without a task, and deletion. Dialog handlers are
 * registered with MainWindowTests.OnNextDialog or Answer before the click that opens each dialog.
 * Dialog names and message texts are collected in lists and checked after the main window has
 * closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CCommonClass;
using CLoud_Interfaces;
using ImapHandler;
using ImapToImapImplementation;
using Microsoft.Win32.TaskScheduler;
using ReadWriteXml;
using RensaTec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The job list of a project in the main window, with an IMAP to IMAP job (user3 to user4 on
    /// dovecot, the trial module Zoho to Gmail, which no other test uses, so user3 stays its member)
    /// registered as its wizard registers it.
    /// </summary>
    public class JobListTests
    {
        /// <summary>Project, job and JobInfo.xml of the folder strRoot of user3 (two messages), and,
        /// unless bWithTask is false, the task named by the job GUID that runs TrackerEXE.</summary>
        static CProjectJobId MakeJob(string strProjectId, string strRoot, bool bWithTask)
        {
            // The job joins the given project, so both jobs made by the test appear in the same
            // list.
            CProjectJobId id = new CProjectJobId(strProjectId, Guid.NewGuid().ToString(), "Job " + strRoot);
            new CReadWriteProjectJobs().WriteProjectJob(id.m_strProjectId, new CJobDetail { JobName = id.m_strJobName, JobGuid = id.m_strJobId, DeleteStatus = "", CloudService = CModules.IMAP_TO_IMAP.ToString() });
            // Without a task the job stops here, with only its job row: no messages, no
            // JobInfo.xml and no task.
            if (!bWithTask)
            {
                return id;
            }
            string strError = string.Empty;
            // The job's source folder gets two messages, whose subjects end in 0 and 1; the append
            // results are not checked.
            Chilkat.Imap imap = new CImapConnection().CreateConnectionUsingChilkat(new CImapCredtional { HostName = "127.0.0.1", Port = 10993, UserName = "user3", Password = "pass1234" }, ref strError);
            imap.CreateMailbox(strRoot);
            for (int i = 0; i < 2; i++)
                imap.AppendMimeWithFlags(strRoot, $"Message-ID: <{Guid.NewGuid()}@test>\r\nFrom: a@test\r\nTo: b@test\r\nSubject: {strRoot} {i}\r\nDate: {DateTime.Now:R}\r\n\r\nBody\r\n", false, false, false, false);
            ISourceCredtional source = new CImapToImapSourceCredtional();
            source.SetHostName("127.0.0.1"); source.SetPort("10993"); source.SetUserEmail("user3"); source.SetPassword("pass1234");
            ISourceObject sourceObject = new CImaptoImapSourceObject();
            sourceObject.SetName("user3");
            sourceObject.SetSourceCredtional(source);
            IDestinationCredtionals destination = new CImapToImapDestinationCredtionals();
            destination.SetHostName("127.0.0.1"); destination.SetPort("10993"); destination.SetUserEmail("user4"); destination.SetPassword("pass1234");
            IDestinationObject destinationObject = new CImapToImapDestinationObject();
            destinationObject.setUserEmailId("user4");
            destinationObject.SetDestinationCredtional(destination);
            IMapping mapping = new CImapToImapMapping();
            mapping.SetSourceObject(sourceObject);
            mapping.SetDestinationObject(destinationObject);
            // The enumeration fills sourceObject's folder list from the server.
            new CImapToImapSourceEnumeration().EnumrateSourceObject(null, sourceObject, null, mapping, true, new CancellationTokenSource(), ref strError);
            // Only the folder whose id equals strRoot is kept, so nothing beneath it is migrated.
            sourceObject.SetFolderInfo(sourceObject.GetFolderInfo().Where(f => f.getFolderId() == strRoot).ToList());
            IMappingDetails details = new CImaptoImapMappingDetails();
            details.SetMappingList(new List<IMapping> { mapping });
            ISourceFilter filter = new CImapToImapFilter();
            // A timeout of 10 is what the details dialog later shows as "10minutes".
            filter.SetTimeOut(10);
            new CImapToImapJobInfoWriter().writeXml(new CjobInformationDetails
            {
                jobType = CModules.IMAP_TO_IMAP, SourceType = "IMAP", DestinationType = "IMAP", TempModuleName = CTempModules.ZOHO_TO_GMAIL.ToString(),
                mappingDetails = details, sourceFilter = filter,
                jobScheduleInfo = new CJobScheduleInfo { DeleteStatus = "", CreationDate = DateTime.Now.ToString(), JobSummary = "NA" },
            }, id);
            using (TaskService taskService = new TaskService())
            {
                TaskDefinition taskDefinition = taskService.NewTask();
                // The action points at TrackerEXE.exe beside the running executable and passes
                // "project,job,0".
                taskDefinition.Actions.Add(Path.GetDirectoryName(Application.ExecutablePath) + @"\TrackerEXE.exe", id.m_strProjectId + "," + id.m_strJobId + ",0");
                // The task is registered under the job GUID in the root folder, which is the name
                // the deletion check later looks up.
                taskService.RootFolder.RegisterTaskDefinition(id.m_strJobId, taskDefinition);
            }
            return id;
        }

        static List<CMigrationSession> Sessions(CProjectJobId id)
        {
            List<CMigrationSession> sessions = new List<CMigrationSession>();
            new CReadWriteJobHistory().ReadJobHistory(sessions, id.m_strProjectId, id.m_strJobId);
            return sessions;
        }

        static bool Running(string strProc, string strJobId)
        {
            try
            {
                // /proc/<pid>/cmdline holds the process arguments, which include the job GUID for
                // TrackerEXE and the backend.
                return File.ReadAllText(Path.Combine(strProc, "cmdline")).Contains(strJobId);
            }
            catch (Exception)
            {
                // Entries that cannot be read, such as non-process entries or processes that exit
                // mid-read, count as not running.
                return false;
            }
        }

        [Fact]
        public void JobIsRunStoppedShownReportedAndDeleted()
        {
            string strRoot = "JL" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string strProjectId = Guid.NewGuid().ToString();
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Project " + strRoot, ProjectGuid = strProjectId, DeleteStatus = "" });
            CProjectJobId id = MakeJob(strProjectId, strRoot, true);
            // The second job has a task-less entry only; its name ends in "b" so the two rows are
            // told apart.
            CProjectJobId noTask = MakeJob(strProjectId, strRoot + "b", false);
            string strCsv = Path.Combine(Path.GetTempPath(), strRoot + ".csv");
            List<string> messages = new List<string>(), shown = new List<string>();
            MainWindowTests.WithMainWindow(main =>
            {
                GuiDriver.Field<TreeView>(main, "treeViewSideMenu").SelectedNode = MainWindowTests.ProjectNode(main, "Project " + strRoot);
                CUserControlProjectJobList jobList = GuiDriver.Field<CUserControlProjectJobList>(main, "m_ProjectJobList");
                DataGridView grid = GuiDriver.Field<DataGridView>(jobList, "dataGridViewJobs");
                // Rows are matched by the CJobDetail in their Tag, and the selection is cleared
                // first so the buttons act on only that row.
                Func<CProjectJobId, DataGridViewRow> select = job =>
                {
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((CJobDetail)r.Tag).JobGuid == job.m_strJobId);
                    grid.ClearSelection();
                    row.Selected = true;
                    return row;
                };
                // A new job shows its name, its module and "Not run yet" in the first three cells.
                Assert.Equal(new object[] { id.m_strJobName, "IMAP_TO_IMAP", "Not run yet" }, select(id).Cells.Cast<DataGridViewCell>().Take(3).Select(c => c.Value));

                MainWindowTests.Click(jobList, "btnRunNow");
                // Until TrackerEXE and the back end of the job have ended.
                Assert.True(GuiDriver.WaitFor(() => Sessions(id).Any(s => s.MigrationStatus == "Completed") && !Directory.GetDirectories("/proc").Any(d => Running(d, id.m_strJobId)), 120000));
                // The grid only shows the new status after a refresh.
                MainWindowTests.Click(jobList, "btnRefresh");
                Assert.Equal("Completed", select(id).Cells[2].Value);

                // Stop writes the Closed state to the job status and shows "Stopping" in the row.
                MainWindowTests.Click(jobList, "btnStop");
                Assert.Equal(EnumJobState.Closed, new CReadWriteJobStatus().ReadJobStatus(id.m_strProjectId, id.m_strJobId));
                Assert.Equal("Stopping", select(id).Cells[2].Value);

                MainWindowTests.OnNextDialog(details =>
                {
                    DataGridView mapping = GuiDriver.Field<DataGridView>(details, "datagridviewMapping");
                    Assert.Equal(new object[] { "user3", "user4" }, mapping.Rows[0].Cells.Cast<DataGridViewCell>().Take(2).Select(c => c.Value));
                    // The job's saved timeout is shown as "10minutes".
                    Assert.Equal("10minutes", GuiDriver.Field<ComboBox>(details, "dpDownloadingTime").Text);
                    MainWindowTests.OnNextDialog(folders =>
                    {
                        Assert.Equal(strRoot, GuiDriver.Field<DataGridView>(folders, "dataGridViewFolders").Rows[0].Cells[1].Value);
                        shown.Add(folders.Name);
                        folders.Close();
                    });
                    // The private cell-click handler is invoked for column 3 of row 0, which opens
                    // the folder dialog answered by the handler registered above.
                    details.GetType().GetMethod("datagridviewMapping_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(details, new object[] { null, new DataGridViewCellEventArgs(3, 0) });
                    // The details name is added after the folder dialog's name, because that inner
                    // dialog closes first.
                    shown.Add(details.Name);
                    details.Close();
                });
                MainWindowTests.Click(jobList, "btnDetails");

                MainWindowTests.OnNextDialog(report =>
                {
                    DataGridView sessions = GuiDriver.Field<DataGridView>(report, "dataGridViewJobHistory");
                    // The first history row shows session "1" in cell 1 and "Completed" in cell 4.
                    Assert.Equal(new object[] { "1", "Completed" }, new[] { sessions.Rows[0].Cells[1].Value, sessions.Rows[0].Cells[4].Value });
                    sessions.Rows[0].Selected = true;
                    MainWindowTests.OnNextDialog(summary =>
                    {
                        DataGridView mailboxes = GuiDriver.Field<DataGridView>(summary, "dataGridViewMigrationSummary");
                        Assert.Equal("user3", mailboxes.Rows[0].Cells[0].Value);
                        // Clicking the mailbox row fills the details grid with that mailbox's
                        // folders.
                        summary.GetType().GetMethod("dataGridViewMigrationSummary_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(summary, new object[] { null, new DataGridViewCellEventArgs(0, 0) });
                        Assert.Equal(strRoot, GuiDriver.Field<DataGridView>(summary, "dataGridViewMigrationSummaryDetails").Rows[0].Cells[1].Value);
                        shown.Add(summary.Name);
                        summary.Close();
                    });
                    MainWindowTests.Click(report, "btnViewDetails");
                    MainWindowTests.OnNextDialog(save =>
                    {
                        // As in the wizard tests, Mono's save dialog is reached through the
                        // private "owner" field of the shown form.
                        object dialog = GuiDriver.Field<object>(save, "owner");
                        GuiDriver.Field<Control>(dialog, "fileNameComboBox").Text = strCsv;
                        // The message-box capture is registered before Save, so the confirmation
                        // text becomes messages[0].
                        MainWindowTests.Answer(messages);
                        MainWindowTests.Click(dialog, "openSaveButton");
                    });
                    MainWindowTests.Click(report, "btnSaveReport");
                    report.Close();
                });
                MainWindowTests.Click(jobList, "btnReport");

                // Running the job without a task records a message containing "was not found" as
                // messages[1].
                select(noTask);
                MainWindowTests.Answer(messages);
                MainWindowTests.Click(jobList, "btnRunNow");

                select(id);
                // The delete confirmation is answered Yes before the click that shows it.
                MainWindowTests.OnNextDialog(box => box.DialogResult = DialogResult.Yes);
                MainWindowTests.Click(jobList, "btnDelete");
                // Only the task-less job's row is left in the grid.
                Assert.Single(grid.Rows);
            });
            // The dialogs were shown in this order: the folder dialog inside details, then
            // details, then the summary inside the report.
            Assert.Equal(new[] { "CSelectedFolderForm", "CJobDetailForm", "CFormBackupSummary" }, shown);
            Assert.Equal("CSV file saved successfully.", messages[0]);
            Assert.StartsWith("1,", File.ReadAllLines(strCsv)[4]);
            Assert.Contains("was not found", messages[1]);
            // The deleted job's row stays in the project's jobs file with DeleteStatus "Deleted".
            Assert.Equal("Deleted", new CReadWriteProjectJobs().ReadProjectJob(strProjectId).Single(j => j.JobGuid == id.m_strJobId).DeleteStatus);
            using (TaskService taskService = new TaskService())
            {
                // Deletion also removed the scheduled task named by the job GUID.
                Assert.Null(taskService.FindTask(id.m_strJobId));
            }
        }
    }
}
