using CLoud_Interfaces;

namespace MsgToOffice365Implementation
{
  /// <summary>
  /// Plain holder for the tenant id, client id and client secret used to request a Graph token. It
  /// does no checks.
  /// </summary>
  public class CDestination_CredtionalObject : IDestinationCredtionals
    {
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
    }
}
