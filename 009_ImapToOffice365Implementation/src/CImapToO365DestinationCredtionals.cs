/*
 * Keeps destination app credentials in the generic host, password and port slots: host name holds
 * the tenant id, password the client secret, and port the client id. The connection reads these
 * when it requests a token.
 */
using CLoud_Interfaces;
namespace ImapToOffice365Implementation
{
    public class CImapToO365DestinationCredtionals : IDestinationCredtionals
    {
        private string m_ClientId;
        private string m_ClientSecret;
        private string m_TenantId;
        private string m_UserEmail;

        public string GetHostName()
        {
            return m_TenantId;
        }

        public void SetHostName(string HostName)
        {
            m_TenantId = HostName;
        }

        public string GetPassword()
        {
            return m_ClientSecret;
        }

        public void SetPassword(string Password)
        {
            m_ClientSecret = Password;
        }

        public string GetUserEmail()
        {
            return m_UserEmail;
        }

        public void SetUserEmail(string UserEmail)
        {
            m_UserEmail = UserEmail;
        }

        /// <summary>
        /// This returns the client id string, not a port number, and the connection reads it as
        /// ClientId.
        /// </summary>
        public string GetPort()
        {
            return m_ClientId;
        }
        public void SetPort(string clientId)
        {
            m_ClientId = clientId;
        }
    }
}
