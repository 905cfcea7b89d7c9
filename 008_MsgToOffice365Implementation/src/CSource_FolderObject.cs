/*
 * Represents one source folder by its name, path, message count and download type. The folder
 * enumerator creates these with a path and an item count for each folder that holds mail. The job
 * info writer reads the path of each one. The credential, login type and folder info members throw
 * NotImplementedException.
 */
using CCommonClass;
using CLoud_Interfaces;
using System.Collections.Generic;

namespace MsgToOffice365Implementation
{
    public class CSource_FolderObject : ISourceObject
    {
        private string m_strName;
        private string m_strPath;
        /// <summary>
        /// Stays 0 until set. The enumerator sets it to the number of .eml plus .msg files directly
        /// inside the folder.
        /// </summary>
        private int m_nItemCount;
        private DownloadType m_downloadType;

        public void SetName(string strName)
        {
            m_strName = strName;
        }

        public string GetName()
        {
            return m_strName;
        }

        public void SetPath(string strPath)
        {
            m_strPath = strPath;
        }

        public string GetPath()
        {
            return m_strPath;
        }

        public void SetItemCount(int itemCount)
        {
            m_nItemCount = itemCount;
        }

        public int GetItemCount()
        {
            return m_nItemCount;
        }

        public void SetDownloadType(DownloadType downloadType)
        {
            m_downloadType = downloadType;
        }

        public DownloadType GetDownloadType()
        {
            return m_downloadType;
        }

        public ISourceCredtional GetSourceCredtional()
        {
            throw new System.NotImplementedException();
        }

        public void SetSourceCredtional(ISourceCredtional sourceCredtional)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// These public single-item overloads are separate from the interface's list-based
        /// GetFolderInfo. C# cannot overload by return type alone, so the interface version is
        /// implemented explicitly below.
        /// </summary>
        public IFolderInfo GetFolderInfo()
        {
            throw new System.NotImplementedException();
        }

        public void SetFolderInfo(IFolderInfo folderInfo)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// This explicit implementation is reached only through an ISourceObject reference, and it
        /// throws as well.
        /// </summary>
        List<IFolderInfo> ISourceObject.GetFolderInfo()
        {
            throw new System.NotImplementedException();
        }

        public void SetFolderInfo(List<IFolderInfo> folderInfo)
        {
            throw new System.NotImplementedException();
        }

        public void SetSourceLoginType(string strSourceModule)
        {
            throw new System.NotImplementedException();
        }

        public string GetSourceLoginType()
        {
            throw new System.NotImplementedException();
        }
    }
}
