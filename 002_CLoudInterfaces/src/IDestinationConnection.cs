/*
 * Connects with destination credentials, returning a bool and error text; timeout defaults to 10.
 */
namespace CLoud_Interfaces
{
    public interface IDestinationConnection
    {
        bool Connect(IDestinationCredtionals destinationCredtionals, ref string strErrMessage,int nTimeOut = 10);
    }
}
