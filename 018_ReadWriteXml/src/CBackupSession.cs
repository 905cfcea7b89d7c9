/*
 * Holds one backup session's summary as plain string properties: start and end times, id, status,
 * remark, and success, failure, rename and size totals, so numbers stay text until parsed.
 */
namespace ReadWriteXml
{
    public class CBackupSession
    {
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string BackupSessionId { get; set; }
        public string BackupStatus { get; set; }
        public string Remark { get; set; }
        public string TotalFailFileCount { get; set; }
        public string TotalSuccessFileCount  { get; set; }
        public string TotalFailFolderCount { get; set; }
        public string TotalSuccessFolderCount { get; set; }
        public string TotalBackupSize  { get; set; }
        public string TotalRenameCount { get; set; }
    }
}
