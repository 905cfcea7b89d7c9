/*
 * Gets and caches a Graph access token for the destination side. Connect takes the concrete
 * credential object and maps its slots into a CCredtionalInfo. It then asks CCreateConnection for
 * a token and stores the token and its expiry on success. GetAccessToken returns the cached token
 * and calls Connect again with the stored credentials once the expiry has passed.
 */
using CLoud_Interfaces;
using GraphHandler;
using GraphTokenGenrator;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Authentication;
using System.Windows.Forms;
namespace ImapToOffice365Implementation
{
    public class CImapToO365DestinationConnection : IDestinationConnection
    {
        private CImapToO365DestinationCredtionals CredtionalsObj;

        private string m_AccessToken;
        private DateTime m_ExpireTime;

        public bool Connect(IDestinationCredtionals destinationCredtionals, ref string strErrMessage, int nTimeOut = 10)
        {
            bool bRetValue = false;
            try
            {
                // Any other credential type throws InvalidCastException here; the catch then
                // returns false and leaves strErrMessage unchanged.
                CredtionalsObj = (CImapToO365DestinationCredtionals)destinationCredtionals;

                // The slots are reused: the port slot carries the client id, the password the
                // secret, and the host name the tenant id.
                CCredtionalInfo credtionalInfo = new CCredtionalInfo()
                {
                    ClientId = CredtionalsObj.GetPort(),
                    ClientSecret = CredtionalsObj.GetPassword(),
                    TenantId = CredtionalsObj.GetHostName()
                };

                CCreateConnection objGenrateGraphtoekn = new CCreateConnection();
                if (objGenrateGraphtoekn.GenrateGraphToken(credtionalInfo, ref strErrMessage))
                {
                    m_AccessToken = credtionalInfo.AccessToken;
                    m_ExpireTime = credtionalInfo.ExpireTime;

                    bRetValue = true;
                }
                else
                {
                    bRetValue = false;
                }
            }
            catch (Exception ex)
            {
                var exMsg = ex.Message;
            }
            return bRetValue;
        }

        public string GetAccessToken(ref string strErrorMessage)
        {
            // Before any successful Connect the expiry is DateTime.MinValue, so this branch runs
            // with null credentials, Connect fails, and an empty string comes back.
            if (DateTime.Now > m_ExpireTime)
            {
                if (Connect(CredtionalsObj, ref strErrorMessage, 10))
                {
                    return m_AccessToken;
                }
                else
                {
                    return string.Empty;
                }
            }
            return m_AccessToken;
        }
    }
}
