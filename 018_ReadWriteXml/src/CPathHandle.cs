/*
 * Builds the absolute paths of the program's settings files and folders, all rooted at the
 * executable's folder under Setting\ProjectData except the license file. Each static method joins
 * fixed folder names with Project_<guid>, Job_<guid> and Session_<id> segments, creates the folder
 * if it is missing, and returns the file or folder path, so even a lookup leaves folders on disk.
 * When a required id is null or empty a method returns the bare executable folder instead, and on
 * any exception it returns an empty string, so callers must check for both before use. The newer
 * session-level methods also pass their paths through ClongFolderFilePathHandle to add long-path
 * prefixes.
 */
using CCommonClass;
using System;
using System.IO;
using System.Reflection.Emit;
using System.Security.Policy;
using System.Windows.Forms;

namespace ReadWriteXml
{
    public class CPathHandle
    {
        /// <summary>
        /// Returns &lt;exeDir&gt;\Setting\ProjectData\ProjectInfo.xml after making sure ProjectData
        /// exists; the file itself is not created. It takes no id, so it never falls back to the
        /// bare executable folder.
        /// </summary>
        public static String GetProjectInfoPath()
        {
            try
            {
                // Application.ExecutablePath is the running program's file; taking its directory
                // anchors all settings beside the executable, so moving the program changes where
                // every path below points.
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                AppPath = Path.Combine(AppPath, "Setting", "ProjectData");
                
                if (!Directory.Exists(AppPath)) 
                {                
                    // CreateDirectory builds every missing level, so Setting and ProjectData are
                    // both created on first use.
                    Directory.CreateDirectory(AppPath);
                }
                string path = Path.Combine(AppPath, "ProjectInfo.xml");
                return path;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                // This failure path writes no log entry; the caller only sees an empty string.
                return "";
            }
        }

        /// <summary>
        /// Gives the per-project job file: strGuid "abc" yields
        /// &lt;exeDir&gt;\Setting\ProjectData\Project_abc\ProjectJob.xml.
        /// </summary>
        public static string GetProjectJobPath(string strGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                // A null or empty guid returns the executable folder itself, a directory rather
                // than a file path, so a caller that treats the result as a file name would target
                // a directory.
                if (strGuid == "" || strGuid == null)
                {
                    return AppPath;
                }

                // The guid is appended as is after "Project_", so it must be text that is valid in
                // a folder name; Path.Combine only inserts the separators.
                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strGuid);
             
                if (!Directory.Exists(AppPath))
                {                
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "ProjectJob.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                // As in GetProjectInfoPath, the failure is not logged here.
                return "";
            }
        }

        /// <summary>
        /// Gives the job's JSON file in its own folder: project "p" and job "j" yield
        /// &lt;exeDir&gt;\Setting\ProjectData\Project_p\Job_j\JobInfo.json. Both ids are required;
        /// either one null or empty returns the executable folder.
        /// </summary>
        public static string GetJobInfoJsonPath(string strProjectGuid, string strJobGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null)
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid);
                if (!Directory.Exists(AppPath))
                {                 
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "JobInfo.json");
                return strPath;
            }
            catch (Exception ex)
            {
                // Walks the InnerException chain while collecting message text, leaving ex
                // pointing at the innermost exception.
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }

                // Because ex is now the innermost exception, the logged stack trace is that one's,
                // followed by the current local time; the later methods log the same way.
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";

            }
        }
        /// <summary>
        /// Uses the same Job_&lt;jobGuid&gt; folder as GetJobInfoJsonPath but returns JobInfo.xml,
        /// so the XML and JSON job files sit side by side.
        /// </summary>
        public static string GetJobInfoPath(string strProjectGuid, string strJobGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null)
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid);
                if (!Directory.Exists(AppPath))
                {
                    
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "JobInfo.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }

                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";

            }
        }

        /// <summary>
        /// Returns ...\Job_&lt;jobGuid&gt;\JobHistory\JobHistory.xml; this JobHistory folder is
        /// also the parent of the JobStatus, SessionHistory and DupDb folders used by later
        /// methods.
        /// </summary>
        public static string GetJobHistoryPath(string strProjectGuid, string strJobGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null)
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid,"JobHistory");
                if (!Directory.Exists(AppPath))
                {                 
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "JobHistory.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }

                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";

            }
        }

        /// <summary>
        /// Returns MigratedSummary.xml in the session folder
        /// ...\JobHistory\SessionHistory\Session_&lt;id&gt;, with no long-path prefixing;
        /// GetMigratedSummaryPath targets the same folder but a file named MigrationSummary.xml, so
        /// the two return different files.
        /// </summary>
        public static string GetMigratedSummaryPathc(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                // All three ids are needed; any one null or empty returns the executable folder.
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null || strSessionId == null || strSessionId == "")
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory","SessionHistory", "Session_" + strSessionId);
                if (!Directory.Exists(AppPath))
                {
                  
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "MigratedSummary.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Returns &lt;FileName&gt;.xml inside the session's MigratedSummaryDetail folder, e.g.
        /// FileName "f1" gives ...\Session_&lt;id&gt;\MigratedSummaryDetail\f1.xml. FileName is not
        /// checked: a null one concatenates as empty text and yields ".xml".
        /// </summary>
        public static string GetMigratedSummaryDetailPath(string strProjectGuid, string strJobGuid, string strSessionId, string FileName)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null || strSessionId == null || strSessionId == "")
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId, "MigratedSummaryDetail");
                if (!Directory.Exists(AppPath))
                {
                   
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, FileName + ".xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Returns BackupLog.xml in the same Session_&lt;id&gt; folder that holds the migrated
        /// summary files.
        /// </summary>
        public static string GetBackupLogPath(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null || strSessionId == null || strSessionId == "")
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId);
                if (!Directory.Exists(AppPath))
                {                
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "BackupLog.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Same pattern as the four-argument GetMigratedSummaryDetailPath but under a MigratedPst
        /// subfolder; ".xml" is always appended, so a name already ending in .xml becomes
        /// name.xml.xml.
        /// </summary>
        public static string GetMigratedPstDetailPath(string strProjectGuid, string strJobGuid, string strSessionId, string FileName)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null || strSessionId == null || strSessionId == "")
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId, "MigratedPst");
                if (!Directory.Exists(AppPath))
                {
                   
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, FileName + ".xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Returns JobStatus.xml in JobHistory\JobStatus, the folder that also holds
        /// ProgressStatus.xml and CurrentProgressDetail.xml from the methods below.
        /// </summary>
        public static string GetJobStatusPath(string strProjectGuid, string strJobGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null)
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "JobStatus");
                if (!Directory.Exists(AppPath))
                {                
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "JobStatus.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }

        }

        /// <summary>
        /// Same folder and checks as GetJobStatusPath; only the file name, ProgressStatus.xml,
        /// differs.
        /// </summary>
        public static string GetProgressStatusPath(string strProjectGuid, string strJobGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null)
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory","JobStatus");
                if (!Directory.Exists(AppPath))
                {
                    
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "ProgressStatus.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Roots the path in the machine-wide common application data folder instead of the
        /// executable folder: with a title T it returns &lt;CommonApplicationData&gt;\T\T.xml. It
        /// creates no directory, so the folder may not exist yet.
        /// </summary>
        public static string GetLicensePath()
        {
            try
            {
                string strPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The title string names both the folder and the file; if obtaining it or
                // combining it throws, the catch logs the error and returns an empty string.
                string strMessageTitle = ProjectAttributes.CProjectAttribute.GetObject().GetMessageTitle();
                return Path.Combine(strPath, strMessageTitle, strMessageTitle + ".xml");
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Same ProjectData folder as GetProjectInfoPath but returns RecentProjectInfo.xml; with no
        /// ids to check it never returns the bare executable folder.
        /// </summary>
        public static string GetRecentProjectInfoPath()
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData");
                if (!Directory.Exists(AppPath))
                {
                    
                    Directory.CreateDirectory(AppPath);
                }

                return Path.Combine(AppPath, "RecentProjectInfo.xml");
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Third file in JobHistory\JobStatus, CurrentProgressDetail.xml, alongside JobStatus.xml
        /// and ProgressStatus.xml.
        /// </summary>
        public static string GetCurrentProgreesDetailPath(string strProjectGuid, string strJobGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (strProjectGuid == "" || strProjectGuid == null || strJobGuid == "" || strJobGuid == null)
                {
                    return AppPath;
                }
                
                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "JobStatus");
                if (!Directory.Exists(AppPath))
                {                 
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "CurrentProgressDetail.xml");
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }


        /// <summary>
        /// Long-path-aware session summary path returning MigrationSummary.xml in
        /// Session_&lt;id&gt;. IsNullOrEmpty gives the same guard as the explicit null and empty
        /// comparisons in the older methods.
        /// </summary>
        public static string GetMigratedSummaryPath(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (String.IsNullOrEmpty(strProjectGuid) || String.IsNullOrEmpty(strJobGuid) || String.IsNullOrEmpty(strSessionId))
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId);
                // FolderLongPath may rewrite AppPath in place, adding \\?\ or \\?\UNC\ once it
                // reaches 248 characters, and also creates the folder, so the Exists check below
                // normally finds it already there.
                ClongFolderFilePathHandle clongFolderFilePathHandle = new ClongFolderFilePathHandle();
                clongFolderFilePathHandle.FolderLongPath(ref AppPath, strProjectGuid, strJobGuid, strSessionId);
                if (!Directory.Exists(AppPath))
                {
                    Directory.CreateDirectory(AppPath);
                }

                // Combining onto an already prefixed folder keeps the prefix and fileLongPath then
                // leaves it alone; otherwise a file path of 260 characters or more gets its own
                // prefix in the next step.
                string strPath = Path.Combine(AppPath, "MigrationSummary.xml");
                clongFolderFilePathHandle.fileLongPath(ref strPath, strProjectGuid, strJobGuid, strSessionId);
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }
        /// <summary>
        /// Same steps and Session_&lt;id&gt; folder as GetMigratedSummaryPath, but the file is
        /// TempMigrationSummaryDetail.xml.
        /// </summary>
        public static string GetTempMigratedSummaryDetailPath(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (String.IsNullOrEmpty(strProjectGuid) || String.IsNullOrEmpty(strJobGuid) || String.IsNullOrEmpty(strSessionId))
                {
                    return AppPath;
                }
                
                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId);
               
                ClongFolderFilePathHandle clongFolderFilePathHandle = new ClongFolderFilePathHandle();
                clongFolderFilePathHandle.FolderLongPath(ref AppPath, strProjectGuid, strJobGuid, strSessionId);
                if (!Directory.Exists(AppPath))
                {
                    Directory.CreateDirectory(AppPath);
                }

                string strPath = Path.Combine(AppPath, "TempMigrationSummaryDetail.xml");
                clongFolderFilePathHandle.fileLongPath(ref strPath, strProjectGuid, strJobGuid, strSessionId);
                return strPath;
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }

        /// <summary>
        /// Unlike the four-argument overload this returns a folder, not a file:
        /// ...\Session_&lt;id&gt;\MigratedSummaryDetails, with a plural name, which is a different
        /// folder from the overload's MigratedSummaryDetail.
        /// </summary>
        public static string GetMigratedSummaryDetailPath(string strProjectGuid, string strJobGuid, string strSessionId)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (String.IsNullOrEmpty(strProjectGuid) || String.IsNullOrEmpty(strJobGuid) || String.IsNullOrEmpty(strSessionId))
                {
                    return AppPath;
                }

                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "SessionHistory", "Session_" + strSessionId, "MigratedSummaryDetails");
                ClongFolderFilePathHandle clongFolderFilePathHandle = new ClongFolderFilePathHandle();
                // Only the folder prefix step runs; no fileLongPath call follows because no file
                // name is added.
                clongFolderFilePathHandle.FolderLongPath(ref AppPath, strProjectGuid, strJobGuid, strSessionId);
                if (!Directory.Exists(AppPath))
                {
                    Directory.CreateDirectory(AppPath);
                }

                // Path.Combine with one argument returns it unchanged, so the result is the
                // possibly prefixed folder path.
                return Path.Combine(AppPath);
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                while (ex.InnerException != null)
                {
                    strEx += ex.Message;
                    ex = ex.InnerException;
                }
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strEx, ex.StackTrace, DateTime.Now));

                return "";
            }
        }
        
        /// <summary>
        /// Returns the job's JobHistory\DupDb folder, creating it if missing; like the method above
        /// it yields a directory, since a single-argument Path.Combine returns its input as is.
        /// </summary>
        public static string GetDbPath(string strProjectGuid, string strJobGuid)
        {
            try
            {
                string AppPath = Path.GetDirectoryName(Application.ExecutablePath);
                if (String.IsNullOrEmpty(strProjectGuid) || String.IsNullOrEmpty(strJobGuid) )
                {
                    return AppPath;
                }
                AppPath = Path.Combine(AppPath, "Setting", "ProjectData", "Project_" + strProjectGuid, "Job_" + strJobGuid, "JobHistory", "DupDb");
                if (!Directory.Exists(AppPath))
                {
                   
                    Directory.CreateDirectory(AppPath);
                }
                return Path.Combine(AppPath);
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                // This catch writes no log entry and returns an empty string.
                return "";
            }
        }

    }
}
