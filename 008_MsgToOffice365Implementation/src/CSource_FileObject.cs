/*
 * Represents one source file by its name and path, which are the only values it stores. The job
 * info writer reads GetPath when the source type is "File". Every other ISourceObject member
 * throws NotImplementedException, so code handling a file source may only use the name and path
 * accessors.
 */
using CCommonClass;
using CLoud_Interfaces;
using System;
using System.Collections.Generic;

namespace MsgToOffice365Implementation
{
    public class CSource_FileObject : ISourceObject
    {

        private string m_fileName;
        private string m_FilePath;


        /// <summary>
        /// Download type, folder info, item count, credentials and login type are not supported for
        /// a single file, and each accessor throws.
        /// </summary>
        public DownloadType GetDownloadType()
        {
            throw new NotImplementedException();
        }

        public List<IFolderInfo> GetFolderInfo()
        {
            throw new NotImplementedException();
        }

        public int GetItemCount()
        {
            throw new NotImplementedException();
        }

        public string GetName()
        {
            return m_fileName;
        }

        public string GetPath()
        {
            return m_FilePath;
        }

        public ISourceCredtional GetSourceCredtional()
        {
            throw new NotImplementedException();
        }

        public string GetSourceLoginType()
        {
            throw new NotImplementedException();
        }

        public void SetDownloadType(DownloadType downloadType)
        {
            throw new NotImplementedException();
        }

        public void SetFolderInfo(List<IFolderInfo> folderInfo)
        {
            throw new NotImplementedException();
        }

        public void SetItemCount(int itemCount)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The name and path are stored as given, with no checks, so null or empty values are kept
        /// and returned unchanged.
        /// </summary>
        public void SetName(string strFileName)
        {
            m_fileName = strFileName;
        }

        public void SetPath(string strFilePath)
        {
            m_FilePath = strFilePath;
        }

        public void SetSourceCredtional(ISourceCredtional sourceCredtional)
        {
            throw new NotImplementedException();
        }

        public void SetSourceLoginType(string strSourceModule)
        {
            throw new NotImplementedException();
        }
    }
}
