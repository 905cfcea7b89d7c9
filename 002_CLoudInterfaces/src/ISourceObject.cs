using System.Collections.Generic;

namespace CLoud_Interfaces
{
    /// <summary>
    /// A source object can be a mailbox or a child of one, such as an archive, and carries its own
    /// credential and folder list.
    /// </summary>
    public interface ISourceObject
    {
        /// <summary>
        /// Get source path that can be directory,
        /// Eg Path for the source mailbox e.g Exchange Mailbox
        /// for the source it will be Inbox/Archived  Items in the future
        /// </summary>
        /// <returns></returns>
        string GetPath();
        /// <summary>
        /// Set path for source 
        /// </summary>
        /// <param name="strPath"></param>
        void SetPath(string strPath);
        /// <summary>
        /// Get name for the source object
        /// e.g mailbox name or in future archive mailbox name
        /// </summary>
        /// <returns></returns>
        string GetName();
        /// <summary>
        /// Set source object name
        /// </summary>
        /// <param name="strName"></param>
        void SetName(string strName);
        /// <summary>
        /// Get item count
        /// </summary>
        /// <returns></returns>
        int GetItemCount();
        /// <summary>
        /// Set item count
        /// </summary>
        /// <param name="itemCount"></param>
        void SetItemCount(int itemCount);
        /// <summary>
        /// Get source credtional
        /// </summary>
        /// <returns></returns>
        ISourceCredtional GetSourceCredtional();
        /// <summary>
        /// Set source credtional
        /// </summary>
        /// <param name="sourceCredtional"></param>
        void SetSourceCredtional(ISourceCredtional sourceCredtional);
        /// <summary>
        ///  Get folder information incase object is mailbox,
        /// this folder information is source folder information.
        /// </summary>
        /// <returns></returns>
        List<IFolderInfo> GetFolderInfo();
        /// <summary>
        /// SetFolderInfo
        /// </summary>
        /// <param name="folderInfo"></param>
        void SetFolderInfo(List<IFolderInfo> folderInfo);
        /// <summary>
        /// SetSourceLogyType
        /// </summary>
        /// <param name="strSourceModule"></param>
       void SetSourceLoginType(string strSourceModule);
        /// <summary>
        /// GetSourceLoginType
        /// </summary>
       string GetSourceLoginType();


    }
}
