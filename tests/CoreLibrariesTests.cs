/*
 * Runs the shared XML readers and writers, job-state helpers, licence crypto and duplicate
 * databases against real files. Each test uses fresh GUID project and job ids, so no test sees
 * another's records. Data is written with one helper instance and read back with a new instance,
 * so every value comes from storage and not from the writer object. One test leaves a Running
 * session and summary behind and lets CLastExe turn them into an abnormal end. Another test
 * abandons the named status mutex from a thread that exits while holding it, then checks that the
 * next write and read still finish.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using CCommonClass;
using ReadWriteXml;
using Xunit;

namespace Tests
{
    /// <summary>The shared libraries as the programs use them: project and job files, sessions,
    /// job status, the licence crypto and the duplicate-tracking stores.</summary>
    public class CoreLibrariesTests
    {
        /// <summary>
        /// Returns a new GUID string on each call, giving each test its own project and job
        /// records.
        /// </summary>
        static string NewId() { return Guid.NewGuid().ToString(); }

        [Fact]
        public void ProjectAndJobAreWrittenAndReadBack()
        {
            string strProjectId = NewId(), strJobId = NewId();
            // An empty DeleteStatus marks the record as live; the check after RemoveJob relies on
            // that.
            new CReadWriteProjectInfo().WriteProjectInfo(new CProjectDetail { ProjectName = "Project A", ProjectGuid = strProjectId, DeleteStatus = "" });
            // CloudService stores the module enum's name, which the read below compares as a plain
            // string.
            new CReadWriteProjectJobs().WriteProjectJob(strProjectId, new CJobDetail { JobName = "Job A", JobGuid = strJobId, DeleteStatus = "", CloudService = CModules.IMAP_TO_IMAP.ToString() });

            Assert.Contains(new CReadWriteProjectInfo().ReadProjectInfo(), p => p.ProjectGuid == strProjectId && p.ProjectName == "Project A");
            // Single holds because the project id is new, so only this job is listed under it.
            CJobDetail job = new CReadWriteProjectJobs().ReadProjectJob(strProjectId).Single();
            Assert.Equal(strJobId, job.JobGuid);
            Assert.Equal("IMAP_TO_IMAP", job.CloudService);

            // RemoveJob reports success. The job may still be listed afterward, so the following
            // check only demands that no live entry with this id remains.
            Assert.True(new CReadWriteProjectJobs().RemoveJob(strProjectId, strJobId));
            Assert.DoesNotContain(new CReadWriteProjectJobs().ReadProjectJob(strProjectId), j => j.JobGuid == strJobId && j.DeleteStatus == "");
        }

        [Fact]
        public void SessionIdCountsUpAndLastSessionIsMarkedAbnormal()
        {
            string strProjectId = NewId(), strJobId = NewId();
            CReadWriteJobHistory history = new CReadWriteJobHistory();
            // GetSessionId returns the next number on each call, starting at 1 for a job with no
            // history, so the second call gives 2.
            Assert.Equal("1", history.GetSessionId(strProjectId, strJobId));
            Assert.Equal("2", history.GetSessionId(strProjectId, strJobId));

            // Session 2 is recorded as Running and never finished, as a back end that stopped
            // mid-run leaves it.
            history.WriteJobHistory(new CMigrationSession { StartDateTime = DateTime.Now.ToString(), MigrationStatus = "Running" }, strProjectId, strJobId, 2);
            // The engines mark a mailbox or PST in progress as Running.
            new CReadWriteMigrationSummary().WriteMigrationSummary(strProjectId, strJobId, 2, new CMigrationSummary { SelectedPstPath = "a.pst", Status = "Running" });
            // Finding the last session still Running, CLastExe rewrites the session as Abnormally
            // Terminated and the job status as Failed. It also gives the Running summary entry an
            // abnormal-stop remark, as the asserts below check.
            new TrackUnExpectedCondition.CLastExe().CheckLastSessionStatus(strProjectId, strJobId);

            var sessions = new System.Collections.Generic.List<CMigrationSession>();
            history.ReadJobHistory(sessions, strProjectId, strJobId);
            Assert.Equal("Abnormally Terminated", sessions.Single().MigrationStatus);
            Assert.Equal(EnumJobState.Failed, new CReadWriteJobStatus().ReadJobStatus(strProjectId, strJobId));
            var summaries = new System.Collections.Generic.List<CMigrationSummary>();
            new CReadWriteMigrationSummary().ReadMigrationSummary(summaries, strProjectId, strJobId, 2);
            // The remark ends with a trailing space, and the comparison is exact, so that space
            // must stay.
            Assert.Equal("Abnormally stop while processing ", summaries.Single().Status);
        }

        [Fact]
        public void JobStatusSpellingsOfOneStateReadBackAsThatState()
        {
            string strProjectId = NewId(), strJobId = NewId();
            CReadWriteJobStatus status = new CReadWriteJobStatus();
            // FAILED and Failed are two spellings of one state, and both read back as Failed.
            // Running likewise reads back as Started.
            status.WriteOrUpdateJobStatus(EnumJobState.FAILED, strProjectId, strJobId);
            Assert.Equal(EnumJobState.Failed, status.ReadJobStatus(strProjectId, strJobId));
            status.WriteOrUpdateJobStatus(EnumJobState.Running, strProjectId, strJobId);
            Assert.Equal(EnumJobState.Started, status.ReadJobStatus(strProjectId, strJobId));
            // A state the reader does not know reads as Completed.
            status.WriteOrUpdateJobStatus(EnumJobState.NoInternet, strProjectId, strJobId);
            Assert.Equal(EnumJobState.Completed, status.ReadJobStatus(strProjectId, strJobId));
        }

        [Fact]
        public void AStatusLockThatAnEndedRunStillHeldIsTakenAndReleased()
        {
            string strProjectId = NewId(), strJobId = NewId();
            CReadWriteJobStatus status = new CReadWriteJobStatus();
            // A Running status is written first, so the later Paused write updates an existing
            // entry.
            status.WriteOrUpdateJobStatus(EnumJobState.Running, strProjectId, strJobId);
            // A back end that ends while it holds the job's status lock leaves that mutex abandoned.
            Thread run = new Thread(() => new Mutex(false, "MutexForJobRunningStatus_" + strJobId).WaitOne());
            run.Start();
            // Join ensures the thread has ended, leaving the mutex abandoned, before the next
            // write.
            run.Join();

            // WaitOne on an abandoned mutex throws AbandonedMutexException even though it acquires
            // the mutex. This call completing therefore shows that the helper handles that case
            // and carries on.
            status.WriteOrUpdateJobStatus(EnumJobState.Paused, strProjectId, strJobId);
            // The read runs on another thread with a 10-second cap. A mutex belongs to the thread
            // that holds it, so if the write had kept it, this read would block and the wait would
            // fail.
            Task<EnumJobState> read = Task.Run(() => new CReadWriteJobStatus().ReadJobStatus(strProjectId, strJobId));
            Assert.True(read.Wait(10000));
            Assert.Equal(EnumJobState.Paused, read.Result);
        }

        [Fact]
        public void LicenceValuesAreEncryptedAndDecrypted()
        {
            ReadWriteLicenseInfo info = new ReadWriteLicenseInfo();
            // Encrypt changes the text, and Decrypt with true recovers the original.
            string strCipher = info.Encrypt("IMAP to IMAP");
            Assert.NotEqual("IMAP to IMAP", strCipher);
            Assert.Equal("IMAP to IMAP", info.Decrypt(strCipher, true));
            // With false as the second argument, Encrypt returns an empty string.
            Assert.Equal("", info.Encrypt("IMAP to IMAP", false));
            // Not base64: logged and empty.
            Assert.Equal("", info.Decrypt("not base64 ***", true));
            // EncryptString and DecryptString form a separate pair that round-trips JSON text
            // unchanged.
            Assert.Equal("{\"a\":1}", info.DecryptString(info.EncryptString("{\"a\":1}")));
        }

        [Fact]
        public void DuplicateStoresRememberMigratedIds()
        {
            string strJobId = NewId();
            // Opens a per-job database file named by the third argument, under a new project id
            // and this job's id.
            CReadWriteMigrationDb db = new CReadWriteMigrationDb(NewId(), strJobId, "MigrationDbFile.Db");
            // The id contains an apostrophe; the lookup below shows it is stored and matched
            // exactly as given.
            db.AddEmail("<a'1@example.com>");
            // An empty id is accepted without an exception.
            db.AddEmail("");
            Assert.True(db.CheckIsExist("Email", "<a'1@example.com>"));
            Assert.False(db.CheckIsExist("Email", "<b@example.com>"));
            // Lookups are per kind: an id stored as Email is not found as Contact.
            Assert.False(db.CheckIsExist("Contact", "<a'1@example.com>"));
            db.CloseDb();

            // The central store is keyed by source account, destination account, folder and
            // module. It is opened and its table created, in that order, before any lookup.
            CReadWriteMigCentralDb central = new CReadWriteMigCentralDb("user@source", "user@dest", "INBOX", CModules.IMAP_TO_IMAP);
            central.OpenDb();
            central.CreateTable();
            // The id embeds the job id, so it is absent at first even though the central store
            // persists across runs.
            string strId = "<" + strJobId + "@example.com>";
            Assert.False(central.IsMessageExist(strId));
            Assert.True(central.InsertMessageId(strId));
            Assert.True(central.IsMessageExist(strId));
            central.CloseDb();
            // The central store lives in a DupDb folder under the program directory, in a
            // subfolder named after the module with its underscores removed.
            Assert.True(Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DupDb", "IMAPTOIMAP")));
        }
    }
}
