/*
 * Stores an IMAP source's name, credential, folder list and login type for a mapping; item count
 * and path are not supported and throw NotSupportedException. The folder list is null until
 * SetFolderInfo runs.
 */
using CLoud_Interfaces;
using System;
using System.Collections.Generic;

namespace ImapToImapImplementation
{
    public class CImaptoImapSourceObject : ISourceObject
    {
        private ISourceCredtional m_sourceCredtional;
        private string m_UserEmail;
        private List<IFolderInfo> m_folderInfosList;
        private string strSourceLoginModuleName;


        public List<IFolderInfo> GetFolderInfo()
        {
            return m_folderInfosList;
        }

        public int GetItemCount()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the value SetName stored in m_UserEmail; the job factory fills it from the
        /// decrypted ISU element.
        /// </summary>
        public string GetName()
        {
           return m_UserEmail;
        }

        public string GetPath()
        {
            throw new NotSupportedException();
        }

        public ISourceCredtional GetSourceCredtional()
        {
            return m_sourceCredtional;
        }

        public string GetSourceLoginType()
        {
            return strSourceLoginModuleName;
        }

        /// <summary>
        /// Stores the caller's list reference rather than a copy, so later changes to that list
        /// show through GetFolderInfo.
        /// </summary>
        public void SetFolderInfo(List<IFolderInfo> folderInfo)
        {
            m_folderInfosList = folderInfo;
        }

        public void SetItemCount(int itemCount)
        {
            throw new NotSupportedException();
        }

        public void SetName(string strName)
        {
            m_UserEmail = strName;
        }

        public void SetPath(string strPath)
        {
            throw new NotSupportedException();
        }

        public void SetSourceCredtional(ISourceCredtional sourceCredtional)
        {
            m_sourceCredtional = sourceCredtional;
        }

        public void SetSourceLoginType(string strSourceModule)
        {
            strSourceLoginModuleName = strSourceModule;
        }
    }
}
