using System;

namespace PstToOffice365BackendExe
{
    class Program
    {
        /// <summary>
        /// Takes a single comma-separated argument in the order project, job, session, log flag.
        /// The session id is at index 2 and the log flag at index 3.
        /// </summary>
        static void Main(string[] args)
        {
            string strProjectGuid = "";
            string strJobGuid = "";
            string strBackupLogsWriteOrNot = "";
            string idx = "";

            try
            {
                // With no arguments this throws IndexOutOfRangeException, which the catch below
                // reports.
                string loadBasicInfoJSONString = args[0];
                string[] strSplitInputs = loadBasicInfoJSONString.Split(',');
                // ValidateInputs rejects empty fields but does not check the count. Fewer than
                // four fields throws at index 3, and that exception is also reported.
                if (ValidateInputs(strSplitInputs))
                {
                    strProjectGuid = strSplitInputs[0];
                    strJobGuid = strSplitInputs[1];
                    strBackupLogsWriteOrNot = strSplitInputs[3];
                    idx = strSplitInputs[2];
                    CMigration cMigration = new CMigration();
                    cMigration.StartMigration(strProjectGuid, strJobGuid, idx, strBackupLogsWriteOrNot);

                    // Exit code 0 means StartMigration returned; an exception it passes on ends
                    // the process with exit code 1 below.
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                while (ex.InnerException != null)
                {
                    strException = strException + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                Console.Error.WriteLine(strException);
                Environment.Exit(1);
            }
        }
        /// <summary>
        /// Returns false if any field is an empty string, such as "a,,b,c". It returns true for an
        /// empty array.
        /// </summary>
        public static bool ValidateInputs(string[] strSplitInputs)
        {
            foreach (string strItem in strSplitInputs)
            {
                if (strItem == "")
                    return false;
            }
            return true;
        }
    }
}
