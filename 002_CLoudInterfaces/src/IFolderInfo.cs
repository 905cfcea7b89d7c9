using System;

namespace CLoud_Interfaces
{
    /// <summary>
    /// interface class for getting and setting mailfolder infromation
    /// </summary>
    public interface IFolderInfo
    {
        /// <summary>
        /// sets the foldername to the object
        /// </summary>
        /// <param name="folderName"> </param> 
        void setFolderName(string folderName);
        /// <summary>
        ///  sets the folder path to the object
        /// </summary>
        /// <param name="folderPath"></param>
        void setFolderPath(string folderPath);
        /// <summary>
        /// sets the folder item count to the object
        /// </summary>
        /// <param name="itemCount"></param>
        void setFolderItemCount(int itemCount);
        /// <summary>
        /// sets the checkbox if it checked
        /// </summary>
        /// <param name="Isselected"></param>
        void setselected(bool Isselected);
        /// <summary>
        /// sets the folder id
        /// </summary>
        /// <param name="FolderId"></param>
        void setFolderId(string FolderId);
        /// <summary>
        /// gets the folder name
        /// </summary>
        /// <returns></returns>
        String getFolderName();
        /// <summary>
        /// gets the folder path
        /// </summary>
        /// <returns></returns>
        String getFolderPath();
        /// <summary>
        /// gets the folder item count
        /// </summary>
        /// <returns></returns>
        int getFolderItemCount();
        /// <summary>
        /// gets the selected state
        /// </summary>
        /// <returns></returns>
        bool getselected();
        /// <summary>
        /// gets the folder id
        /// </summary>
        /// <returns></returns>
        string getFolderId();
    }
}
