/*
 * Lists the folders of a mapping's source mailbox over a new Chilkat connection and stores them as
 * the source object's folder list. The credentials are read from the mapping's source object.
 */
using CLoud_Interfaces;
using ImapHandler;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ImapToImapImplementation
{
    public class CImapToImapSourceEnumeration : ISourceEnumerator
    {
        /// <summary>
        /// Returns true only when a client was created and the folder listing left strErrMsg empty.
        /// strErrMsg must therefore be empty on entry, because text already in it makes the check
        /// fail even after a good listing.
        /// </summary>
        public bool EnumrateSourceObject(ISourceConnection sourceConnection, ISourceObject sourceObject, List<ISourceObject> childSourceObjects, IMapping mapping, bool bIsParent,CancellationTokenSource m_cancellationTokenSource, ref string strErrMsg)
        {
            bool bstatus = false;
            try
            {
                var imapConnection = new CImapConnection();
                var cImapCredtional = new CImapCredtional();
                cImapCredtional.HostName = mapping.GetSourceObject().GetSourceCredtional().GetHostName();
                cImapCredtional.UserName = mapping.GetSourceObject().GetSourceCredtional().GetUserEmail();
                cImapCredtional.Password = mapping.GetSourceObject().GetSourceCredtional().GetPassword();
                cImapCredtional.Port = Convert.ToInt32(mapping.GetSourceObject().GetSourceCredtional().GetPort());
                // A null client ends the method with false, keeping whatever message the handler
                // wrote to strErrMsg.
                var imapCCLient = imapConnection.CreateConnectionUsingChilkat(cImapCredtional, ref strErrMsg);

                if (imapCCLient != null)
                {
                    var cMailBoxReadingWriting = new CMailBoxReadingWriting();
                    var lstofFolder = cMailBoxReadingWriting.GetMailboxFoldersUsingChilkat(imapCCLient,m_cancellationTokenSource, ref strErrMsg);
                    if (string.IsNullOrEmpty(strErrMsg))
                    {
                        bstatus = true;
                        List<IFolderInfo> lstFolderInfo = new List<IFolderInfo>();
                        foreach (var folder in lstofFolder)
                        {
                            IFolderInfo iFolderInfo = new CfolderInfo();
                            iFolderInfo.setFolderId(folder.FolderId);
                            iFolderInfo.setFolderName(folder.FolderName);
                            iFolderInfo.setFolderItemCount(folder.ItemCount);
                            iFolderInfo.setFolderPath(folder.FolderPath);
                            // Every listed folder is marked selected. The new list replaces any
                            // folder list already on the source object, such as one loaded from
                            // the job file.
                            iFolderInfo.setselected(true);
                            lstFolderInfo.Add(iFolderInfo);
                        }

                        mapping.GetSourceObject().SetFolderInfo(lstFolderInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                var aa = ex.Message;
            }
            return bstatus;
        }
    }
}
