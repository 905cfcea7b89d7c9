namespace CLoud_Interfaces
{
    /// <summary>
    /// folder information
    /// </summary>
    public class CfolderInfo : IFolderInfo
    {
        /// <summary>
        /// Each field keeps its type's default until its setter runs: null for the strings, 0 for
        /// the count and false for the selection flag.
        /// </summary>
        private string m_folderId;
        private string m_folderName;
        private bool m_IsfolderSelected;
        /// <summary>
        /// Stored as given with no range check, so a negative count passed to setFolderItemCount is
        /// returned unchanged by getFolderItemCount.
        /// </summary>
        private int m_ItemCount;
        /// <summary>
        /// The path is stored apart from the name and never built from it, so renaming a folder
        /// leaves its path unchanged unless setFolderPath is also called.
        /// </summary>
        private string m_folderPath;
        /// <summary>
        ///Get Folder Id
        /// </summary>
        /// <returns></returns>
        public string getFolderId()
        {
            return m_folderId;
        }
        /// <summary>
        /// get item count of folder
        /// </summary>
        /// <returns></returns>
        public int getFolderItemCount()
        {
            return m_ItemCount;
        }
        /// <summary>
        /// Get folder name
        /// </summary>
        /// <returns></returns>
        public string getFolderName()
        {
            return m_folderName;
        }
        /// <summary>
        /// Get folder path
        /// </summary>
        /// <returns></returns>
        public string getFolderPath()
        {
            return m_folderPath;
        }
        /// <summary>
        /// Get folder selected state
        /// </summary>
        /// <returns></returns>
        public bool getselected()
        {
            return m_IsfolderSelected;
        }
        /// <summary>
        /// Set Folder ID
        /// </summary>
        /// <param name="FolderId"> folder id</param>
        public void setFolderId(string FolderId)
        {
            m_folderId = FolderId;
        }
        /// <summary>
        /// Set Item count
        /// </summary>
        /// <param name="itemCount"> Item count</param>
        public void setFolderItemCount(int itemCount)
        {
            m_ItemCount = itemCount;
        }
        /// <summary>
        /// set folder name
        /// </summary>
        /// <param name="folderName"> Folder name</param>
        public void setFolderName(string folderName)
        {
            m_folderName = folderName;
        }
        /// <summary>
        /// set folder path
        /// </summary>
        /// <param name="folderPath"> folder path</param>
        public void setFolderPath(string folderPath)
        {
            m_folderPath = folderPath;
        }
        /// <summary>
        /// set seleted
        /// </summary>
        /// <param name="Isselected"> is seleted</param>
        public void setselected(bool Isselected)
        {
            // Only the flag is stored here; nothing in this class reads it, so callers decide what
            // selection means.
            m_IsfolderSelected = Isselected;
        }
    }
}
