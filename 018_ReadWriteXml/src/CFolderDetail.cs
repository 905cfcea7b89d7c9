/*
 * Records one folder's source and destination paths, counts, status, id, size and end time as
 * strings, plus lists of error and rename entries that are null until assigned.
 */
using System.Collections.Generic;

namespace ReadWriteXml
{
    public class CFolderDetail
    {
        public string SourcePath { get; set; }
        public string DestinationPath { get; set; }
        public string SuccessFileCount { get; set; }
        public string FailFileCount { get; set; }
        public List<CErrorDetail> ErrorDetails { get; set; }
        public List<CRenameFileDetail> RenameFiles { get; set; }
        public string Status { get; set; }
        public string FolderId { get; set; }
        public string TotalSizeBackup { get; set; }
        public string FolderProcessedEndTime { get; set; }
    }
}
