/*
 * Builds, for each file-to-mailbox mapping, a flat list of the folders in its PST or OST file.
 * EnumeratePst opens each source file with Aspose's PersonalStorage and sets an icon index from
 * the file extension. It then walks every top-level folder recursively through GetFoldersList,
 * which appends one CfolderDetails per folder with a backslash-joined path and an icon index from
 * GetImageIndex. The root folder is put in front only when it holds items of its own. LoadFile,
 * getFolderInfo and ListfolderMessages are thin wrappers over Aspose calls that hand results back
 * through ref parameters.
 */
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage;
using System;
using System.Collections.Generic;
using System.IO;

namespace PstToOffice365Implementation
{
    public class CEnumeratingPst
    {

        /// <summary>
        /// Each mapping's SourceDetail.Folders must already be a non-null list, because entries are
        /// appended to it rather than replacing it.
        /// </summary>
        public void EnumeratePst(List<CMapping> mappingList)
        {

            try
            {


                // A null mappingList throws at Count and is caught by the outer catch, so nothing
                // is enumerated.
                if (mappingList.Count > 0)
                {
                    foreach (CMapping mapping in mappingList)
                    {
                        // FromFile sits inside the inner try, so an unreadable file skips only
                        // this mapping.
                        PersonalStorage personalStorage = null;

                        try
                        {
                            personalStorage = PersonalStorage.FromFile(mapping.SourceDetail.SourcePath);
                            if (personalStorage != null)
                            {
                                #region BINDFOLDERS
                                // The extension check uses ToLower, so ".PST" also gives 0. Any
                                // extension other than .pst or .ost leaves IImageIndex unchanged.
                                string strExt = Path.GetExtension(mapping.SourceDetail.SourcePath);

                                if (strExt.ToLower() == ".pst")
                                {
                                    mapping.SourceDetail.IImageIndex = 0;
                                }
                                else if (strExt.ToLower() == ".ost")
                                {
                                    mapping.SourceDetail.IImageIndex = 1;
                                }

                                // Each top-level folder's display name starts its path, so the
                                // root's own name never appears in subfolder paths.
                                FolderInfoCollection subFolders = personalStorage.RootFolder.GetSubFolders();



                                if (subFolders.Count > 0)
                                {
                                    foreach (FolderInfo folderInfoItem in subFolders)
                                    {
                                        GetFoldersList(folderInfoItem, folderInfoItem.DisplayName, mapping);

                                    }
                                }

                                #endregion

                                // The root entry is inserted at index 0 after the subfolders have
                                // been added, so it comes first in the list only when it directly
                                // holds items.
                                int iCount = personalStorage.RootFolder.ContentCount;
                                if (iCount > 0)
                                {
                                    CfolderDetails Details = new CfolderDetails();
                                    Details.FolderName = personalStorage.RootFolder.DisplayName;
                                    Details.EntryId = personalStorage.RootFolder.EntryIdString;
                                    Details.itemCount = iCount;
                                    Details.FolderType = personalStorage.RootFolder.ContainerClass;
                                    Details.iImageIndex = GetImageIndex(personalStorage.RootFolder.ContainerClass, personalStorage.RootFolder.DisplayName);

                                    mapping.SourceDetail.Folders.Insert(0, Details);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string strError = ex.Message;
                        }
                        finally
                        {
                            // The finally block releases the storage file whether folder reading
                            // succeeded, threw part way, or FromFile failed and left it null.
                            if (personalStorage != null)
                            {
                                personalStorage.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
            }
        }

        /// <summary>
        /// Two rule sets. With an empty container class, the name is matched by prefix:
        /// "Inbox\\Work" gives 2. With an ipf.note or ipf.imap class, the name must match exactly:
        /// the same "Inbox\\Work" gives 8, and only "Inbox" gives 2. Contact classes give 10, tasks
        /// 11 and appointments 9. Any other class keeps the default 8, and a null argument throws,
        /// is caught, and also returns 8.
        /// </summary>
        int GetImageIndex(string strFolderType, string strfolderName)
        {
            int iImageIndex = 8;
            try
            {
                // Lower-casing has no effect on this comparison; it is only a test for an empty
                // class string.
                if (strFolderType.ToLower() == "")
                {
                    if (strfolderName.ToLower().StartsWith("inbox"))
                    {
                        iImageIndex = 2;
                    }
                    else if (strfolderName.ToLower().StartsWith("deleted items"))
                    {
                        iImageIndex = 4;
                    }
                    else if (strfolderName.ToLower().StartsWith("sent items"))
                    {
                        iImageIndex = 3;
                    }
                    else if (strfolderName.ToLower().StartsWith("outbox"))
                    {
                        iImageIndex = 6;
                    }
                    else if (strfolderName.ToLower().StartsWith("draft"))
                    {
                        iImageIndex = 7;
                    }
                    else if (strfolderName.ToLower().StartsWith("spam"))
                    {
                        iImageIndex = 5;
                    }
                    else
                    {
                        iImageIndex = 8;
                    }
                }
                else
                {
                    // Contains also matches longer classes that include these strings, while the
                    // contact, task and appointment branches below need the exact class.
                    if (strFolderType.ToLower().Contains("ipf.note") || strFolderType.ToLower().Contains("ipf.imap"))
                    {
                        if (strfolderName.ToLower() == "drafts")
                        {
                            iImageIndex = 7;

                        }
                        else if (strfolderName.ToLower() == "deleted items")
                        {
                            iImageIndex = 4;

                        }
                        else if (strfolderName.ToLower() == "inbox")
                        {
                            iImageIndex = 2;

                        }
                        else if (strfolderName.ToLower() == "outbox")
                        {
                            iImageIndex = 6;

                        }
                        else if (strfolderName.ToLower() == "sent items")
                        {
                            iImageIndex = 3;

                        }
                        else
                        {
                            iImageIndex = 8;
                        }
                    }
                    else if (strFolderType.ToLower() == "ipf.contact" || strFolderType.ToLower() == "ipf.contact.moc.quickcontacts")
                    {
                        iImageIndex = 10;
                    }
                    else if (strFolderType.ToLower() == "ipf.task")
                    {
                        iImageIndex = 11;
                    }
                    else if (strFolderType.ToLower() == "ipf.appointment")
                    {
                        iImageIndex = 9;
                    }
                }

            }
            catch (Exception ex)
            {
                string strError = ex.Message;
            }
            return iImageIndex;
        }

        /// <summary>
        /// Walks depth-first and adds each parent before its children, so paths look like "Inbox",
        /// "Inbox\\Projects", "Inbox\\Projects\\Old". A folder whose EntryId is already listed is
        /// not added again, but its subfolders are still visited. Exceptions are not caught here:
        /// they reach EnumeratePst's inner catch, which stops that file's walk and keeps the
        /// entries already added. The filepath parameter is the CMapping whose list is filled.
        /// </summary>
        public void GetFoldersList(FolderInfo rootFolder, string strFolderName, CMapping filepath)
        {
            bool IsExits = filepath.SourceDetail.Folders.Exists(x => x.EntryId == rootFolder.EntryIdString);
            if (!IsExits)
            {
                filepath.SourceDetail.Folders.Add(new CfolderDetails()
                {
                    EntryId = rootFolder.EntryIdString,
                    FolderName = strFolderName,
                    itemCount = rootFolder.ContentCount,
                    FolderType = rootFolder.ContainerClass,
                    iImageIndex = GetImageIndex(rootFolder.ContainerClass, strFolderName)
                }
                );
            }
            if (rootFolder.HasSubFolders)
            {
                FolderInfoCollection subFolders = rootFolder.GetSubFolders();
                foreach (FolderInfo subFolder in subFolders)
                {
                    GetFoldersList(subFolder, strFolderName + "\\" + subFolder.DisplayName, filepath);
                }
            }

        }

        /// <summary>
        /// On success the opened storage is returned open and the caller must dispose it. On
        /// failure personalStorage keeps its incoming value and error receives the message, while
        /// success leaves error untouched, so callers should clear it beforehand.
        /// </summary>
        public void LoadFile(string filePath, ref PersonalStorage personalStorage, ref string error)
        {
            try
            {
                personalStorage = PersonalStorage.FromFile(filePath);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                string strError = ex.Message;
            }

        }

        /// <summary>
        /// folderId is the EntryIdString that GetFoldersList stores in CfolderDetails.EntryId. On
        /// failure folderInfo is left as passed in and strError receives the message.
        /// </summary>
        public void getFolderInfo(PersonalStorage personalStorage, string folderId, ref FolderInfo folderInfo, ref string strError)
        {
            try
            {
                folderInfo = personalStorage.GetFolderById(folderId);
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
        }

        /// <summary>
        /// Failures are not reported back here; messageInfos simply keeps the value it came in
        /// with.
        /// </summary>
        public void ListfolderMessages(ref MessageInfoCollection messageInfos, FolderInfo folderInfo)
        {
            try
            {
                messageInfos = folderInfo.GetContents();
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
            }

        }
    }
}
