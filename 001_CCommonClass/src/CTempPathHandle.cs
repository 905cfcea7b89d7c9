/*
 * Rewrites long Windows paths in place, through a ref parameter, into extended-length form: local
 * paths get the \\?\ prefix and UNC paths become \\?\UNC\server\share\.... FolderLongPath calls
 * IsNetworkPathForLogPathExist to choose local or network form, then creates the directory.
 * fileLongPath tests for a leading \\ itself and creates nothing. No method rethrows, so after a
 * failure the caller's path stays as rewritten up to that point.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
namespace CCommonClass
{
    public class CTempPathHandle
    {
        /// <summary>
        /// To Hanlde Long Folder Path
        /// </summary>
        /// <param name="Folderpath"></param>
        public void FolderLongPath(ref string strLongPath, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                bool definingMethod = false;
                bool isNetWorkPath = false;
                {
                    // 248 is the classic directory-name limit. Shorter paths skip the rewrite and
                    // go straight to the existence check below.
                    if (strLongPath.Length >= 248)
                    {
                        if (IsNetworkPathForLogPathExist(strLongPath, strProjectGuid, strJobGuid, strSessionId.ToString()))
                        {

                            // Already-prefixed paths also start with a backslash, so they land in
                            // this branch, where these checks leave them unchanged. That is why
                            // the local branch below needs no prefix test.
                            if (!(strLongPath.Substring(0, 4) == @"\\?\"))
                            {
                                if (!strLongPath.Contains(@"\\?\UNC\"))
                                {
                                    if (!(isNetWorkPath) && !(definingMethod))
                                    {
                                        // Drops the two leading backslashes before adding the UNC
                                        // prefix, so \\server\share\dir becomes
                                        // \\?\UNC\server\share\dir.
                                        strLongPath = strLongPath.Substring(2);
                                        strLongPath = @"\\?\UNC\" + strLongPath;
                                        isNetWorkPath = true;
                                    }
                                }
                            }
                        }

                        else
                        {
                            if (!(definingMethod))
                            {
                                // For example, C:\data\... becomes \\?\C:\data\....
                                strLongPath = @"\\?\" + strLongPath;
                                definingMethod = true;
                            }
                        }


                    }
                    // Runs for paths of any length, using the rewritten path. CreateDirectory also
                    // creates any missing parent folders.
                    if (!Directory.Exists(strLongPath))
                    {
                        Directory.CreateDirectory(@strLongPath);
                    }
                }
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
            }
        }

        /// <summary>
        /// To Handle long file path
        /// </summary>
        /// <param name="FilePath"></param>
        public void fileLongPath(ref string FilePath, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                {
                    // Files use the 260-character limit, which also keeps the four-character
                    // Substring below from throwing.
                    if (FilePath.Length >= 260)
                    {
                        if (!(FilePath.Substring(0, 4) == @"\\?\"))
                        {
                            // Here only a leading double backslash counts as network, whereas
                            // FolderLongPath accepts any leading backslash.
                            if (FilePath.Substring(0, 2) == @"\\")
                            {
                                if (!FilePath.Contains(@"\\?\UNC\"))
                                {
                                    string strNetWorklongPath = FilePath.Substring(2);
                                    strNetWorklongPath = @"\\?\UNC\" + strNetWorklongPath;
                                    FilePath = strNetWorklongPath;
                                }
                            }
                            else
                            {
                                string strLongPath = @"\\?\" + FilePath;
                                FilePath = strLongPath;
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
            }
        }

        /// <summary>
        /// To detects network path
        /// </summary>
        /// <param name="strLongPath"></param>
        public bool IsNetworkPathForLogPathExist(string strLongPath, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            bool isNetworkPath = false;
            string strLongPathCheck = strLongPath;
            try
            {
                // Strips leading backslashes one at a time from the parameter copy, so the
                // caller's string is unchanged, and returns true if at least one was stripped. A
                // path made only of backslashes becomes empty, Substring then throws, and the
                // already-set true is returned. Null or empty input returns false.
                while (true)
                {
                    string checkForDoubleSlash = strLongPath.Substring(0, 1);
                    if (string.Compare(checkForDoubleSlash, @"\", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        string strNetWorkPath = strLongPath.Substring(1);
                        strLongPath = strNetWorkPath;
                        isNetworkPath = true;
                    }
                    else
                    {
                        strLongPathCheck = strLongPath;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
            }
            return isNetworkPath;
        }
    }
}
