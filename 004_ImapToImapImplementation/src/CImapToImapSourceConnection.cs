/*
 * Opens an IMAP source account through ImapHandler, creating a Chilkat client and an Aspose client
 * from the same credentials and exposing both through getters. Connect tries Chilkat first and
 * then Aspose. The getters return whatever Connect stored, which is null if it never reached that
 * client.
 */
using CLoud_Interfaces;
using ImapHandler;
using System;

namespace ImapToImapImplementation
{
    public class CImapToImapSourceConnection : ISourceConnection
    {
        private Chilkat.Imap m_ImapChilkatCLient;
        private Aspose.Email.Clients.Imap.ImapClient m_ImapAsposeCLient;

        /// <summary>
        /// The credential must be a CImapToImapSourceCredtional; any other type, or a port that is
        /// not numeric, throws, is caught, and the result is false. A null port becomes 0 under
        /// Convert.ToInt32.
        /// </summary>
        public bool Connect(ISourceCredtional iCloudCredential, ref string rstrErrMsg, int nTimeOut = 10)
        {
            bool bstatus = false;
            try
            {
                string strErrMsg = string.Empty;
                ImapHandler.CImapCredtional cImapCredtional = new ImapHandler.CImapCredtional();
                cImapCredtional.HostName = ((CImapToImapSourceCredtional)iCloudCredential).GetHostName();
                cImapCredtional.UserName = ((CImapToImapSourceCredtional)iCloudCredential).GetUserEmail();
                cImapCredtional.Password = ((CImapToImapSourceCredtional)iCloudCredential).GetPassword();
                cImapCredtional.Port = Convert.ToInt32(((CImapToImapSourceCredtional)iCloudCredential).GetPort());
                ImapHandler.CImapConnection cImapConnection = new CImapConnection();
                m_ImapChilkatCLient = cImapConnection.CreateConnectionUsingChilkat(cImapCredtional, ref strErrMsg);
                // A Chilkat error is copied to rstrErrMsg and the result then depends only on
                // Aspose, so true can come back while rstrErrMsg still holds the Chilkat message.
                if (!string.IsNullOrEmpty(strErrMsg))
                {
                    rstrErrMsg = strErrMsg;
                    strErrMsg = string.Empty;
                    m_ImapAsposeCLient = cImapConnection.CreateConnectionUsingAspose(cImapCredtional, ref strErrMsg);
                    if (string.IsNullOrEmpty(strErrMsg))
                    {
                        bstatus = true;
                    }
                }
                else
                {
                    // When Chilkat connected, the result is true whatever Aspose reports, and an
                    // Aspose error is not copied to rstrErrMsg.
                    m_ImapAsposeCLient = cImapConnection.CreateConnectionUsingAspose(cImapCredtional, ref strErrMsg);
                    if (string.IsNullOrEmpty(strErrMsg))
                    {
                        bstatus = true;
                    }
                    bstatus = true;
                }
            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
            return bstatus;
        }

        public Aspose.Email.Clients.Imap.ImapClient GetAsposeClient()
        {
            return m_ImapAsposeCLient;
        }

        public Chilkat.Imap GetChilkatClient()
        {
            return m_ImapChilkatCLient;

        }
    }
}
