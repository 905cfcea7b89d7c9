/*
 * Obtains and caches a Microsoft Graph access token for the destination tenant. Connect casts the
 * supplied credentials to CDestination_CredtionalObject and keeps them in CredtionalsObj. It
 * passes the tenant, client id and secret to the token generator, and on success it stores the
 * token and its expiry. GetAccessToken hands back the cached token while it is unexpired and
 * otherwise calls Connect again with the kept credentials. If Connect was never called, the expiry
 * is DateTime.MinValue, so the first GetAccessToken tries to reconnect with null credentials and
 * yields an empty string.
 */
using System;
using CLoud_Interfaces;
namespace MsgToOffice365Implementation
{
    public class CDestination_ConnectionObject : IDestinationConnection
    {
        CDestination_CredtionalObject CredtionalsObj;
        private string m_AccessToken;
        private DateTime m_ExpireTime;
        public bool Connect(IDestinationCredtionals destinationCredtionals, ref string strErrMessage, int nTimeOut = 10)
        {
            bool result = false;
            try
            {
                 // The cast needs the concrete credentials type from this module; any other
                 // IDestinationCredtionals throws InvalidCastException, which is caught, so
                 // Connect returns false.
                 CredtionalsObj = (CDestination_CredtionalObject)destinationCredtionals;
                GraphTokenGenrator.CCredtionalInfo info = new GraphTokenGenrator.CCredtionalInfo();
                info.ClientId = CredtionalsObj.GetClientId();
                info.ClientSecret = CredtionalsObj.GetClientSecret();
                info.TenantId = CredtionalsObj.GetTenantId();
                GraphTokenGenrator.CCreateConnection createConnection = new GraphTokenGenrator.CCreateConnection();
                bool flag = createConnection.GenrateGraphToken(info, ref strErrMessage);
                if(flag)
                {
                    this.m_AccessToken = info.AccessToken;
                    this.m_ExpireTime = info.ExpireTime;
                    result = true;
                }
                else
                {
                result = false;
                }
            }
            catch (Exception ex)
            {
                string Message = ex.Message;
            }
            return result;
        }
        public string GetAccessToken(ref string strErrorMessage)
        {
            // The cached token is reused until the local clock passes m_ExpireTime; after that,
            // each call requests a fresh token.
            if (DateTime.Now > m_ExpireTime)
            {
                if (Connect(CredtionalsObj, ref strErrorMessage))
                {
                    return m_AccessToken;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
                return m_AccessToken;

        }
    }
}
