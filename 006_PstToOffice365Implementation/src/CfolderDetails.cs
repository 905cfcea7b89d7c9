/*
 * One entry in a source file's flat folder list. EntryId identifies it for duplicate checks and
 * GetFolderById lookups, and FolderName holds its backslash path.
 */
namespace PstToOffice365Implementation
{
    public class CfolderDetails
    {
        public string FolderName { get; set; }
        public string EntryId { get; set; }
        public int itemCount { get; set; }
        public bool bIncluded { get; set; }
        public string FolderType { get; set; }
        public string FolderDefaultName { get; set; }
        public int iImageIndex { get; set; }

    }
}
