/*
 * Describes one destination mailbox user and the job settings attached to it. The enumerator
 * creates one of these for each Graph mailbox user: the email comes from the user principal name,
 * the name from the display name and the id from the Graph id. The job factory fills the same
 * three fields from the job file. The remaining fields are plain storage for selection,
 * credentials, folders and type strings, and no accessor checks or converts its value.
 */
using CLoud_Interfaces;
using System.Collections.Generic;
namespace MsgToOffice365Implementation
{
    public class CDestination_Office365Object : IDestinationObject
    {
        private string m_UserName;
        private string m_UserEmailId;
        private string m_UserId;

        public string GetUserEmailId()
        {
            return m_UserEmailId;
        }

        public string GetUserId()
        {
            return m_UserId;
        }

        public string GetUserName()
        {
            return m_UserName;
        }

        public void setUserEmailId(string UserEmailId)
        {
            m_UserEmailId = UserEmailId;
        }

        public void SetUserid(string UserId)
        {
            m_UserId = UserId;
        }

        public void SetUserName(string UserName)
        {
            m_UserName = UserName;
        }

        /// <summary>
        /// Stays false until SetSelected is called.
        /// </summary>
        private bool m_bSelected;
        private IDestinationCredtionals m_DestinationCredtional;
        /// <summary>
        /// GetFolderInfo returns the stored list instance itself, so a change made through it is
        /// seen by every holder of this object; it is null until SetFolderInfo runs.
        /// </summary>
        private List<IFolderInfo> m_FolderInfo;
        private string m_DestinationType;
        private string m_DestinationLoginType;

        public bool GetSelected()
        {
            return m_bSelected;
        }

        public void SetSelected(bool selected)
        {
            m_bSelected = selected;
        }

        public IDestinationCredtionals GetDestinationCredtional()
        {
            return m_DestinationCredtional;
        }

        public void SetDestinationCredtional(IDestinationCredtionals sourceCredtional)
        {
            m_DestinationCredtional = sourceCredtional;
        }

        public List<IFolderInfo> GetFolderInfo()
        {
            return m_FolderInfo;
        }

        public void SetFolderInfo(List<IFolderInfo> folderInfo)
        {
            m_FolderInfo = folderInfo;
        }

        public string GetDestinationType()
        {
            return m_DestinationType;
        }

        public void SetDestinationType(string DestinationType)
        {
            m_DestinationType = DestinationType;
        }

        /// <summary>
        /// The value passed in is kept as the login type and returned unchanged by
        /// GetDestinationLoginType.
        /// </summary>
        public void SetDestinationLoginType(string strSourceModule)
        {
            m_DestinationLoginType = strSourceModule;
        }

        public string GetDestinationLoginType()
        {
            return m_DestinationLoginType;
        }
    }

}
