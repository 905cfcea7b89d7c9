/*
 * Describes in-progress work as two lists, one of folder entries and one of file entries, each
 * entry holding path, name and counts or sizes as strings. Both list properties are null until a
 * caller assigns them.
 */
using System.Collections.Generic;

namespace ReadWriteXml
{
    public class CCurrentProgressDetail
    {
        public List<CurrentProcessedFolderDetail> lCurrentProcessedFolderDetails { get; set; }
        public List<CurrentProcessedFileDetail> lCurrentProcessedFileDetails { get; set; }
    }

    public class CurrentProcessedFileDetail
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string FileSize { get; set; }
        public string ProcessedSizeRead { get; set;}
        public string  ProcessedSizeWrite { get; set; }
    }

    public class CurrentProcessedFolderDetail
    {
        public string FolderPath { get; set; }
        public string FolderName { get; set; }
        public string TotalFileCount { get; set; }
        public string ProcessedFileCount { get; set; }
    }
}
