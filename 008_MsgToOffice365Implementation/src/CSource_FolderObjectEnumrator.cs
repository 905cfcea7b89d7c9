/*
 * Finds folders holding .eml or .msg mail under a source folder and adds one CSource_FolderObject
 * per such folder to childSourceObjects. Each object gets its path and the count of mail files
 * directly in that folder. Only the immediate subfolders are listed, and when bParent is true the
 * source folder itself is checked first. A failure in one folder is appended to strErrMsg and the
 * scan goes on. Failures reaching the outer handlers make the method return false.
 * sourceConnection, mapping and the cancellation token are not read here.
 */
using CLoud_Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace MsgToOffice365Implementation
{
    public class CSource_FolderObjectEnumrator : ISourceEnumerator
    {
        public bool EnumrateSourceObject(ISourceConnection sourceConnection, ISourceObject sourceObject, List<ISourceObject> childSourceObjects, IMapping mapping, bool bParent, CancellationTokenSource m_cancellationTokenSource, ref string strErrMsg)
        {
            try
            {
                // A source object of any other type throws here. The outermost handler then
                // replaces strErrMsg with only this message instead of appending to it.
                CSource_FolderObject sourceFolderObject = (CSource_FolderObject)sourceObject;
                string strPath = sourceFolderObject.GetPath();

                try
                {
                    // Lists only direct subfolders. A missing or unreadable path throws into the
                    // inner handler, which appends the message and returns false.
                    List<string> folderList = Directory.EnumerateDirectories(strPath, "*", SearchOption.TopDirectoryOnly).ToList();

                    if (folderList.Count > 0)
                    {
                        if (bParent)
                        {
                            // Inserting at index 0 makes the parent folder get checked, and added,
                            // before its subfolders.
                            folderList.Insert(0, strPath);                            
                        }

                        foreach (string folder in folderList)
                        {
                            try
                            {
                                // The presence test searches recursively, but the counts below
                                // cover only the folder's top level. For example, if folder A has
                                // no mail itself but A\B holds 3 .msg files, A is still added with
                                // an item count of 0.
                                if (Directory.EnumerateFiles(folder, "*.eml", SearchOption.AllDirectories).Count() > 0 || Directory.EnumerateFiles(folder, "*.msg", SearchOption.AllDirectories).Count() > 0)
                                {
                                    int njObjectOfMailCount = 0, nCountOfEmlAndMsg = 0;
                                    njObjectOfMailCount = Directory.GetFiles(folder, "*.eml", SearchOption.TopDirectoryOnly).Length; //Gets Eml files count
                                    nCountOfEmlAndMsg = Directory.GetFiles(folder, "*.msg", SearchOption.TopDirectoryOnly).Length; //Gets Msg files count

                                    int nTotalMessageCount = njObjectOfMailCount + nCountOfEmlAndMsg;
                                    CSource_FolderObject childSourceFolderObject = new CSource_FolderObject();
                                    childSourceFolderObject.SetPath(folder);
                                    childSourceFolderObject.SetItemCount(nTotalMessageCount);
                                    childSourceObjects.Add(childSourceFolderObject);
                                }
                            }
                            catch (Exception ex)
                            {
                                string strException = ex.Message;
                                // The failing folder is skipped, and the loop continues with the
                                // remaining folders.
                                strErrMsg += "\r\n" + strException;                                
                            }
                        }
                    }
                    else
                    {
                        // With no subfolders and bParent false, the method returns false and adds
                        // nothing, even if strPath itself holds mail.
                        if (!bParent)
                        {
                            return false;

                        }
                        // When the parent has no subfolders, the recursive search can only find
                        // files in the parent itself. The parent is added only if it holds mail.
                        if (Directory.EnumerateFiles(strPath, "*.eml", SearchOption.AllDirectories).Count() > 0 || Directory.EnumerateFiles(strPath, "*.msg", SearchOption.AllDirectories).Count() > 0)
                        {
                            int njObjectOfMailCount = 0, ncountOfEmlAndMsg = 0;
                            njObjectOfMailCount = Directory.GetFiles(strPath, "*.eml", SearchOption.TopDirectoryOnly).Length; //Gets Eml files count
                            ncountOfEmlAndMsg = Directory.GetFiles(strPath, "*.msg", SearchOption.TopDirectoryOnly).Length; //Gets Msg files count

                            int nTotalMessageCount = njObjectOfMailCount + ncountOfEmlAndMsg;
                            CSource_FolderObject childSourceFolderObject = new CSource_FolderObject();
                            childSourceFolderObject.SetPath(strPath);
                            childSourceFolderObject.SetItemCount(nTotalMessageCount);
                            childSourceObjects.Add(childSourceFolderObject);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string strException = ex.Message;
                    // Children added before this exception stay in childSourceObjects even though
                    // the method returns false.
                    strErrMsg += "\r\n" + strException;
                    return false;
                }

            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                strErrMsg = "\r\n" + strException;
                return false;
                
            }
            // Reached even when some subfolders failed, so true can come with a non-empty
            // strErrMsg.
            return true;
        }
    }
}
