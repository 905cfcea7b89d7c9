/*
 * Carries one destination mailbox for IDestinationObject consumers: its credentials, user email,
 * folder list, destination type, login type name and a selection flag. Values are kept by
 * reference exactly as set, so a folder list passed to SetFolderInfo is the same list
 * GetFolderInfo later returns, and changes the caller makes to it show through.
 */
using CLoud_Interfaces;
using System;
using System.Collections.Generic;

namespace ImapToImapImplementation
{
    public class CImapToImapDestinationObject : IDestinationObject
    {
        IDestinationCredtionals m_DestinationCredtionals;
        List<IFolderInfo> m_folderInfoList;
        string m_UserEmailId;
        string m_DestinationType;

        /// <summary>
        /// Starts false, so a new destination stays unselected until SetSelected(true) is called.
        /// </summary>
        bool m_bIsSelected = false;
        public IDestinationCredtionals GetDestinationCredtional()
        {
            return m_DestinationCredtionals;
        }

        public bool GetSelected()
        {
            return m_bIsSelected;
        }

        public IDestinationCredtionals GetSourceCredtional()
        {
            throw new System.NotImplementedException();
        }

        public string GetUserEmailId()
        {
            return m_UserEmailId;
        }


        public string GetUserId()
        {
            throw new System.NotImplementedException();
        }

        public string GetUserName()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Stores the interface reference; GetDestinationCredtional returns null until this runs.
        /// </summary>
        public void SetDestinationCredtional(IDestinationCredtionals DestinationCredtional)
        {
            m_DestinationCredtionals = DestinationCredtional;
        }

        public void SetFolderInfo(List<IFolderInfo> folderInfo)
        {
            m_folderInfoList = folderInfo;
        }

        public void SetSelected(bool selected)
        {
            m_bIsSelected = selected;
        }

        public void SetSourceCredtional(IDestinationCredtionals sourceCredtional)
        {
            throw new System.NotImplementedException();
        }


        /// <summary>
        /// Note the lower-case leading s in setUserEmailId; it is the only setter for the value
        /// GetUserEmailId returns.
        /// </summary>
        public void setUserEmailId(string UserEmailId)
        {
            m_UserEmailId = UserEmailId;
        }

        public void SetUserid(string UserId)
        {
            throw new System.NotImplementedException();
        }

        public void SetUserName(string UserName)
        {
            throw new System.NotImplementedException();
        }

        public List<IFolderInfo> GetFolderInfo()
        {
            return m_folderInfoList;
        }

        /// <summary>
        /// Returns null until SetDestinationType has been called.
        /// </summary>
        public string GetDestinationType()
        {
            return m_DestinationType;
        }

        public void SetDestinationType(string DestinationType)
        {
            m_DestinationType = DestinationType;
        }

        /// <summary>
        /// Written by SetDestinationLoginType, whose parameter is named strSourceModule, and read
        /// back by GetDestinationLoginType; it is null until set.
        /// </summary>
        string strDestinationLoginModuleName;
        public void SetDestinationLoginType(string strSourceModule)
        {
            strDestinationLoginModuleName = strSourceModule;

        }
        public string GetDestinationLoginType()
        {
            return strDestinationLoginModuleName;

        }
    }
}
