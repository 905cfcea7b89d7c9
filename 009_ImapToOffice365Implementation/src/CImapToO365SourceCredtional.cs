/*
 * Carries the IMAP source login as four strings with plain getters and setters;
 * CImapToO365SourceConnection.Connect casts an ISourceCredtional to this type to read them.
 */
using CLoud_Interfaces;

namespace ImapToOffice365Implementation
{
    public class CImapToO365SourceCredtional : ISourceCredtional
    {
        private string m_UserEmail;

        private string m_Hostname;

        private string m_Password;

        /// <summary>
        /// The port stays as text here; connection code converts it with Convert.ToInt32, so a null
        /// port becomes 0.
        /// </summary>
        private string m_Port;

        public string GetHostName()
        {
            return m_Hostname;
        }

        public void SetHostName(string HostName)
        {
            m_Hostname = HostName;
        }

        public string GetPassword()
        {
            return m_Password;
        }

        public void SetPassword(string Password)
        {
            m_Password = Password;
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
            return m_Port;
        }

        public void SetPort(string Port)
        {
            m_Port = Port;
        }
    }
}
