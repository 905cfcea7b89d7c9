/*
 * Holds the host, user email, password and port of an IMAP source account as plain strings, set
 * and read through the interface methods. The port stays text here and is converted with
 * Convert.ToInt32 only when a connection is built.
 */
using CLoud_Interfaces;

namespace ImapToImapImplementation
{
    public class CImapToImapSourceCredtional : ISourceCredtional
    {
        private string m_UserEmail;
        private string m_Hostname;
        private string m_Password;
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
            m_Port= Port;
        }
    }
}
