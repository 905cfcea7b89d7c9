/*
 * Holds the destination host, user email, password and port as strings for
 * CImapToImapDestinationConnection to read. Each setter stores its value as given, so the port
 * stays text until Connect converts it, and every getter returns null until its setter runs.
 */
using CLoud_Interfaces;

namespace ImapToImapImplementation
{
    public class CImapToImapDestinationCredtionals : IDestinationCredtionals
    {
        string m_UserEmail;
        string m_Hostname;
        string m_Password;
        string m_Port;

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
