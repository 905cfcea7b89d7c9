/*
 * Opens the destination IMAP mailbox with two client libraries and keeps both clients for later
 * retrieval through GetAsposeClient and GetChilkatClient. Connect builds a CImapCredtional from
 * the destination credentials, asks CImapConnection for a Chilkat client and then an Aspose
 * client, and reports success from those results. The getters return whatever the last Connect
 * stored, and null before any call.
 */
using System;
using CLoud_Interfaces;
using ImapHandler;
using Aspose.Email.Clients.Imap;

namespace ImapToImapImplementation
{
    public class CImapToImapDestinationConnection : IDestinationConnection
    {
        Chilkat.Imap m_ImapChilkatCLient;
        ImapClient m_ImapAsposeCLient;

        /// <summary>
        /// destinationCredtionals must be a CImapToImapDestinationCredtionals with a numeric port;
        /// otherwise the cast or Convert.ToInt32 throws, the exception is caught and false is
        /// returned. A null port converts to 0.
        /// </summary>
        public bool Connect(IDestinationCredtionals destinationCredtionals, ref string strErrMessage, int nTimeOut = 10)
        {
            bool bRet = false;
            try
            {
                string strUsedLib = string.Empty;
                CImapCredtional m_ImapCredtional = new CImapCredtional
                {
                    HostName = ((CImapToImapDestinationCredtionals)destinationCredtionals).GetHostName(),
                    UserName = ((CImapToImapDestinationCredtionals)destinationCredtionals).GetUserEmail(),
                    Password = ((CImapToImapDestinationCredtionals)destinationCredtionals).GetPassword(),
                    Port = Convert.ToInt32(((CImapToImapDestinationCredtionals)destinationCredtionals).GetPort())
                };

                CImapConnection m_ImapConnection = new CImapConnection();
                m_ImapChilkatCLient = m_ImapConnection.CreateConnectionUsingChilkat(m_ImapCredtional , ref strUsedLib);
                // A non-empty strUsedLib after the Chilkat call is copied into strErrMessage, and
                // the result then depends only on whether the Aspose call leaves its message
                // empty.
                if (!string.IsNullOrEmpty(strUsedLib))
                {
                    strErrMessage = strUsedLib;
                    strUsedLib = string.Empty;
                    m_ImapAsposeCLient = m_ImapConnection.CreateConnectionUsingAspose(m_ImapCredtional, ref strUsedLib);
                    if (string.IsNullOrEmpty(strUsedLib))
                    {
                        bRet = true;
                    }
                }
                else
                {
                    m_ImapAsposeCLient = m_ImapConnection.CreateConnectionUsingAspose(m_ImapCredtional, ref strUsedLib);
                    if (string.IsNullOrEmpty(strUsedLib))
                    {
                        bRet = true;
                    }
                    bRet = true;
                }
            }
            catch (Exception e)
            {
                string str = e.Message;
            }
            return bRet;
        }

        public ImapClient GetAsposeClient()
        {
            return m_ImapAsposeCLient;
        }

        public Chilkat.Imap GetChilkatClient()
        {
            return m_ImapChilkatCLient;
        }
    }
}
