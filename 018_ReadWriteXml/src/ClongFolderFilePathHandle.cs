/*
 * Adds Windows extended-length prefixes to folder paths of 248 characters or more and file paths
 * of 260 or more, changing them through the ref argument. Network paths get \\?\UNC\ in place of
 * their two leading backslashes, others get \\?\ in front, and already prefixed paths are left
 * alone. Both methods swallow every exception.
 */
using System;
using System.Linq;

namespace ReadWriteXml
{
    public class ClongFolderFilePathHandle
    {
        /// <summary>
        /// E.g. a long "\\srv\share\..." becomes "\\?\UNC\srv\share\..." and a long "C:\..."
        /// becomes "\\?\C:\...". Any path starting with a backslash counts as network here, and the
        /// folder is then created if missing.
        /// </summary>
        public void FolderLongPath(ref string strLongPath, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                bool bIsPath = false;
                bool bIsUNC = false;

                if (strLongPath.Length >= 248)
                {
                    if (IsNetworkPathForLogPathExist(strLongPath, strProjectGuid, strJobGuid, strSessionId.ToString()))
                    {
                        if (strLongPath.Substring(0, 4) != @"\\?\" && !strLongPath.Contains("\\\\?\\UNC\\"))
                        {
                            if (!bIsUNC && !bIsPath)
                            {
                                // Drops the two leading backslashes so the server name follows the
                                // UNC prefix directly.
                                strLongPath = strLongPath.Substring(2);
                                strLongPath = @"\\?\UNC\" + strLongPath;
                                bIsUNC = true;
                            }
                        }

                    }
                    else
                    {
                        if (!bIsPath)
                        {
                            strLongPath = @"\\?\" + strLongPath;
                            bIsPath = true;
                        }

                    }

                }

                if (!System.IO.Directory.Exists(strLongPath))
                {
                    System.IO.Directory.CreateDirectory(strLongPath);
                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
            }
        }

        /// <summary>
        /// Touches no disk; a path starting with two backslashes is treated as network, and any
        /// other unprefixed path gets \\?\ in front.
        /// </summary>
        public void fileLongPath(ref string FilePath, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                if (FilePath.Length >= 260)
                {
                    if (FilePath.Substring(0, 4) != @"\\?\")
                    {

                        if (FilePath.Substring(0, 2) == @"\\")
                        {
                            if (!FilePath.Contains("\\\\?\\UNC\\"))
                            {
                                string strDestinationNetwork = FilePath.Substring(2);
                                strDestinationNetwork = @"\\?\UNC\" + strDestinationNetwork;
                                FilePath = strDestinationNetwork;
                            }
                        }
                        else
                        {
                            string strDestination = @"\\?\" + FilePath;
                            FilePath = strDestination;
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
        /// Only tests for a leading backslash, touching no disk: "\\srv\x" gives true, "C:\x"
        /// false. Stripping works on a local copy; a string of only backslashes throws on the final
        /// Substring, and the catch still returns true.
        /// </summary>
        public Boolean IsNetworkPathForLogPathExist(string strLongPath, string strProjectGuid, string strJobGuid, string strSessionId)
        {
            Boolean bIsSuccess = false;

            try
            {
                while (string.Compare(strLongPath.Substring(0, 1), @"\", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    strLongPath = strLongPath.Substring(1);
                    bIsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
            }
            return bIsSuccess;
        }
    }
}
