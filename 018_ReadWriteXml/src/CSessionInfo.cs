/*
 * Groups six long counters with public setters and getters; nothing in this class computes or
 * checks them.
 */
namespace ReadWriteXml
{
    public class CSessionInfo
    {
        public long lTotalFileCount { set; get; }
        public long lTotalSuccessFileCount { set; get; }
        public long lTotalailFolderCount { set; get; }
        public long lTotalSuccessFolderCount { set; get; }
        public long lTotalBackupSize { set; get; }
        public long lTotalRenameCount { set; get; }
    }
}
