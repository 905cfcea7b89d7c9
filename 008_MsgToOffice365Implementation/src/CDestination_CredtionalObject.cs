/*
 * Holds the three Graph app credentials (tenant id, client id and client secret) plus a user
 * email, as the value object that Connect reads. The host, port and password accessors read and
 * write the same fields as the tenant, client and secret accessors, so whichever setter runs last
 * decides the value. Only the user email has a field of its own.
 */
using CLoud_Interfaces;

namespace MsgToOffice365Implementation
{
  public class CDestination_CredtionalObject : IDestinationCredtionals
    {
        /// <summary>
        /// Filled by the job factory from the decrypted job file and read by
        /// CDestination_ConnectionObject.Connect; each field stays null until a setter runs.
        /// </summary>
        private string m_ClientId;
        private string m_ClientSecret;
        private string m_TenantId;
        public string GetClientId()
        {
            return m_ClientId;
        }

        public void SetClientId(string strClientId)
        {
            m_ClientId = strClientId;
        }

        public string GetClientSecret()
        {
            return m_ClientSecret;
        }

        public void SetClientSecret(string strClientSecret)
        {
            m_ClientSecret = strClientSecret;
        }

        public string GetTenantId()
        {
            return m_TenantId;
        }

        public void SetTenantId(string strTenantId)
        {
            m_TenantId = strTenantId;
        }

        // The interface's fields hold the Office 365 values as the IMAP to Office 365 route stores
        // them: host = tenant id, port = client id, password = client secret.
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

        public string GetPort()
        {
            return m_ClientId;
        }

        public void SetPort(string Port)
        {
            m_ClientId = Port;
        }
    }
}
