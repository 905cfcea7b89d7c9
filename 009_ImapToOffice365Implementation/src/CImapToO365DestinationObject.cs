/*
 * Holds one destination user: each getter returns whatever its matching setter last stored, with
 * no validation and no copying. Enumeration fills only the email id, id and name. Credentials,
 * folder list, type, login module name and the selected flag stay null or false until a caller
 * sets them.
 */
using CLoud_Interfaces;
using System.Collections.Generic;
namespace ImapToOffice365Implementation
{
    public class CImapToO365DestinationObject : IDestinationObject
    {
        private IDestinationCredtionals m_DestinationCredtionals;
        /// <summary>
        /// SetFolderInfo stores the caller's list reference, so later changes to that list show
        /// through GetFolderInfo.
        /// </summary>
        private List<IFolderInfo> m_folderInfoList;
        private string m_DestinationType;
        private string m_UserEmailId;
        private string m_Id;
        private string m_UserName;
        /// <summary>
        /// This defaults to false, so a freshly enumerated user stays unselected until
        /// SetSelected(true) is called.
        /// </summary>
        private bool m_bIsSelected;
        /// <summary>
        /// SetDestinationLoginType fills this from a parameter named strSourceModule and stores it
        /// unchanged.
        /// </summary>
        private string strDestinationLoginModuleName;


        public IDestinationCredtionals GetDestinationCredtional()
        {
            return m_DestinationCredtionals;
        }

        public string GetDestinationLoginType()
        {
            return strDestinationLoginModuleName;
        }

        public string GetDestinationType()
        {
            return m_DestinationType;
        }

        public List<IFolderInfo> GetFolderInfo()
        {
            return m_folderInfoList;
        }

        public bool GetSelected()
        {
            return m_bIsSelected;
        }

        public string GetUserEmailId()
        {
            return m_UserEmailId;
        }

        public string GetUserId()
        {
            return m_Id;
        }

        public string GetUserName()
        {
            return m_UserName;
        }

        public void SetDestinationCredtional(IDestinationCredtionals destinationCredtional)
        {
            m_DestinationCredtionals = destinationCredtional;
        }

        public void SetDestinationLoginType(string strSourceModule)
        {
            strDestinationLoginModuleName = strSourceModule;
        }


        public void SetDestinationType(string DestinationType)
        {
            m_DestinationType = DestinationType;
        }

        public void SetFolderInfo(List<IFolderInfo> folderInfo)
        {
            m_folderInfoList = folderInfo;
        }

        public void SetSelected(bool selected)
        {
            m_bIsSelected = selected;
        }

        /// <summary>
        /// The s is lower-case; enumeration calls this with each user's principal name.
        /// </summary>
        public void setUserEmailId(string UserEmailId)
        {
            m_UserEmailId = UserEmailId;
        }

        public void SetUserid(string UserId)
        {
            m_Id = UserId;
        }

        public void SetUserName(string UserName)
        {
            m_UserName = UserName;
        }
    }
}
