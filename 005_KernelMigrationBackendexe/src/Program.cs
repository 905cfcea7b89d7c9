/*
 * Entry point. It takes one comma-separated argument holding the project guid, job guid, session
 * id and backup-log flag, runs one migration through CMigration, and exits.
 */
using System;

using CCommonClass;
using ReadWriteXml;
using KernelMigrationBackend_exe_;

namespace KernelMigrationBackend_exe_
{
    class Program
    {
        /// <summary>
        /// A missing argument, or fewer than four fields, throws IndexOutOfRangeException; the
        /// catch logs it with whichever ids were already assigned.
        /// </summary>
        static void Main(string[] args)
        {

            string strProjectGuid = "", strJobGuid = "", strSessionId = "", strBackupLogWriteOrNot = "";

            try
            {
                 string strInputs = args[0];
               
                 // Example: "P1,J1,7,true" splits into four fields. Field 2 is the session id and
                 // field 3 the flag, even though they are assigned in the other order below.
                 string[] strSplitInputs = strInputs.Split(new char[] { ',' });

                if (ValidateInputs(strSplitInputs))
                {
                    strProjectGuid = strSplitInputs[0];
                    strJobGuid = strSplitInputs[1];
                    strBackupLogWriteOrNot = strSplitInputs[3];
                    strSessionId = strSplitInputs[2];


                    CMigration objCWMVBackup = new CMigration();
                    objCWMVBackup.StartMigration(strProjectGuid, strJobGuid, strSessionId,strBackupLogWriteOrNot);

                    // Runs whenever StartMigration returns, since that method logs its own
                    // failures. Invalid inputs skip this line and Main simply returns.
                    Environment.Exit(0);
                    Console.Read();

                }
            }
            catch (Exception ex)
            {
                string strException = ex.Message;
                Exception exOriginal = ex;
                while (ex.InnerException != null)
                {
                    strException += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strException += "StackTrace" + exOriginal.StackTrace;
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(strException, strProjectGuid, strJobGuid, strSessionId,
                    "Program.cs", "Main", 51);
            }

        }

        /// <summary>
        /// Rejects the input when any field is empty, as with "P1,,7,true" or a trailing comma; it
        /// does not check how many fields there are.
        /// </summary>
        public static bool ValidateInputs(string[] strSplitInputs)
        {
            foreach (var x in strSplitInputs)
            {
                if (x == string.Empty)
                    return false;
            }
            return true;
        }
    }
}
