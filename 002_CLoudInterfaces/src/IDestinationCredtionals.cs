/*
 * Get and set pairs for destination login details, with the same shape as ISourceCredtional, port
 * included as text.
 */
using CCommonClass;

namespace CLoud_Interfaces
{
    public interface IDestinationCredtionals
    {
        string GetHostName();
        void SetHostName(string HostName);
        string GetPassword();
        void SetPassword(string Password);
        string GetUserEmail();
        void SetUserEmail(string UserEmail);
        string GetPort();
        void SetPort(string Port);
    }
}
