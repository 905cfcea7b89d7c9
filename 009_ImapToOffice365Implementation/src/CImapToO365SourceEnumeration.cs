/*
 * Loads the folder list of an IMAP source mailbox into the mapping's source object. It builds
 * credentials from the mapping, opens a new Chilkat connection and asks CMailBoxReadingWriting for
 * the folders. It then copies each folder into a CfolderInfo. The method returns true only when
 * the folder listing leaves the shared error string empty.
 */
using CLoud_Interfaces;
using ImapHandler;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ImapToOffice365Implementation
{
    public class CImapToO365SourceEnumeration : ISourceEnumerator
    {
        public bool EnumrateSourceObject(ISourceConnection sourceConnection, ISourceObject sourceObject, List<ISourceObject> childSourceObjects,
                                         IMapping mapping, bool bIsParent, CancellationTokenSource m_cancellationTokenSource, ref string strErrMsg)
        {
            bool isLoaded = false;
            try
            {
                CImapConnection cImapConnection = new CImapConnection();
                // Credentials come from the mapping's source object; a non-numeric port throws
                // here and the method returns false.
                CImapCredtional cImapCredtional = new CImapCredtional()
                {
                    HostName = mapping.GetSourceObject().GetSourceCredtional().GetHostName(),
                    UserName = mapping.GetSourceObject().GetSourceCredtional().GetUserEmail(),
                    Password = mapping.GetSourceObject().GetSourceCredtional().GetPassword(),
                    Port = Convert.ToInt32(mapping.GetSourceObject().GetSourceCredtional().GetPort())
                };

                Chilkat.Imap m_ImapCLient = cImapConnection.CreateConnectionUsingChilkat(cImapCredtional, ref strErrMsg);
                if (m_ImapCLient != null)
                {
                    CMailBoxReadingWriting m_ReadingWriting = new CMailBoxReadingWriting();
                    List<CImapFolderInfo> mailFolders = m_ReadingWriting.GetMailboxFoldersUsingChilkat(m_ImapCLient, m_cancellationTokenSource, ref strErrMsg);
                    // strErrMsg is shared by the connect and listing calls, so a message from
                    // either one, or a non-empty value passed in, skips the copy and leaves the
                    // result false.
                    if (string.IsNullOrEmpty(strErrMsg))
                    {
                        isLoaded = true;
                        List<IFolderInfo> folderDetails = new List<IFolderInfo>();
                        foreach (CImapFolderInfo ofcDetail in mailFolders)
                        {
                            IFolderInfo fldDetail = new CfolderInfo();
                            fldDetail.setFolderId(ofcDetail.FolderId);
                            fldDetail.setFolderName(ofcDetail.FolderName);
                            fldDetail.setFolderItemCount(ofcDetail.ItemCount);
                            fldDetail.setFolderPath(ofcDetail.FolderPath);
                            // Every folder starts selected, so all of them are included until
                            // something clears the flag.
                            fldDetail.setselected(true);
                            folderDetails.Add(fldDetail);
                        }
                        // This replaces the source object's folder list with the new one, in the
                        // order the listing returned.
                        mapping.GetSourceObject().SetFolderInfo(folderDetails);
                    }
                }
            }
            catch (Exception ex)
            {
                string strErrorMessage = ex.Message;
            }
            return isLoaded;
        }
    }
}
