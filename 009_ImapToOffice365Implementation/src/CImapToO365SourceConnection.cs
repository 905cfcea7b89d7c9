/*
 * Opens the IMAP source connection, trying a Chilkat client first and an Aspose client only when
 * Chilkat reports an error. Whichever client was created stays in a field that the matching getter
 * returns. Connect returns true when either attempt reports no error. It returns false otherwise,
 * including when the credential is not a CImapToO365SourceCredtional or the port is not numeric.
 */
using CLoud_Interfaces;
using Chilkat;
using ImapHandler;
using Aspose.Email.Clients.Imap;
using System;

namespace ImapToOffice365Implementation
{
    public class CImapToO365SourceConnection : ISourceConnection
    {
        Imap m_ImapChilkatCLient;
        ImapClient m_ImapAsposeCLient;

        public bool Connect(ISourceCredtional iCloudCredential, ref string rstrErrMsg, int nTimeOut = 10)
        {
            bool flag = false;

            try
            {
                string str = string.Empty;

                // Convert.ToInt32 turns a null port into 0 and throws on non-numeric text, which
                // the catch turns into a false result.
                CImapCredtional cImapCredtional = new CImapCredtional() { HostName = ((CImapToO365SourceCredtional)iCloudCredential).GetHostName(),
                                                                          UserName = ((CImapToO365SourceCredtional)iCloudCredential).GetUserEmail(),
                                                                          Password = ((CImapToO365SourceCredtional)iCloudCredential).GetPassword(),
                                                                          Port = Convert.ToInt32(((CImapToO365SourceCredtional)iCloudCredential).GetPort()) };
                CImapConnection cImapConnection = new CImapConnection();
                m_ImapChilkatCLient = cImapConnection.CreateConnectionUsingChilkat(cImapCredtional, ref str);
                // The Chilkat message stays in rstrErrMsg even when the Aspose attempt then
                // succeeds, so callers must go by the return value.
                if(!string.IsNullOrEmpty(str))
                {
                    rstrErrMsg = str;
                    rstrErrMsg = str;
                    str = string.Empty;
                    m_ImapAsposeCLient = cImapConnection.CreateConnectionUsingAspose(cImapCredtional, ref str);
                    if(string.IsNullOrEmpty(str))
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
            }
            catch(Exception ex)
            {
                string strErrMsg = ex.Message;
            }

            return flag;
        }

        public ImapClient GetAsposeClient()
        {
            return m_ImapAsposeCLient;
        }

        public Imap GetChilkatClient()
        {
            return m_ImapChilkatCLient;
        }
    }
}
