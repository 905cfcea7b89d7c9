using CLoud_Interfaces;
namespace MsgToOffice365Implementation
{
    /// <summary>
    /// Plain holder for one target mailbox user. It stores the name, the email id (the user
    /// principal name when filled from Graph) and the user id.
    /// </summary>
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
    }

}
