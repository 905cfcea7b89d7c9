namespace ImapHandler
{
    /// <summary>
    /// The same structure serves both libraries. FolderId and FolderName hold the server's raw
    /// mailbox name, while FolderPath replaces the server delimiter with a backslash.
    /// </summary>
    public class CImapFolderInfo
    {
        /// <summary>
        /// Indicate whether folder has child folder
        /// </summary>
        public bool hasChild { get; set; }

        /// <summary>
        ///  Folder item count
        /// </summary>
        public int ItemCount { get; set; }

        /// <summary>
        /// Folder id
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// Folder Name : Display name
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// Folder path
        /// </summary>
        public string FolderPath { get; set; }
    }
}
