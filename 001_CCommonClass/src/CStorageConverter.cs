/*
 * Converts between human-readable storage sizes and byte counts using 1024-based units.
 * ConvertStorageToByte parses a string like "5 GB" into bytes. GetStorageWithUnit turns a
 * byte-count string into a scaled figure followed by the raw count. Both are static and share no
 * state. On any exception each logs the message, stack trace and current time through CLogger,
 * then returns 0 or an empty string instead of throwing.
 */
using System;
using System.Linq;

namespace CCommonClass
{
    public class CStorageConverter
    {
        /// <summary>
        /// To Convert Storage string to Long value in byte
        /// </summary>
        /// <param name="strSize"></param>
        /// <returns></returns>
        public static long ConvertStorageToByte(string strSize)
        {
            try
            {
                // The number must come before the first space. With no space, IndexOf returns -1
                // and Substring throws, so the method returns 0; null or a decimal such as "1.5
                // GB" also ends in 0.
                long iSize = Convert.ToInt64(strSize.Substring(0, strSize.IndexOf(' ')));

                // Units are tested from largest to smallest by substring match, so the first one
                // found in this order wins. Text with no recognised unit, such as "512 bytes", is
                // returned unscaled. Example: "5 GB" gives 5 × 1073741824 = 5368709120.
                if (strSize.Contains("PB"))
                {
                    iSize *= 1024L * 1024L * 1024L * 1024L * 1024L;
                }
                else if (strSize.Contains("TB"))
                {
                    iSize *= 1024L * 1024L * 1024L * 1024L;
                }
                else if (strSize.Contains("GB"))
                {
                    iSize *= 1024 * 1024 * 1024;
                }
                else if (strSize.Contains("MB"))
                {
                    iSize *= 1024 * 1024;
                }
                else if (strSize.Contains("KB"))
                {
                    iSize *= 1024;
                }

                return iSize;
            }
            catch (Exception ex)
            {
                CLogger objCLogger = CLogger.GetInstance();
                objCLogger.WriteErrorLog(@" " + ex.Message + " " + ex.StackTrace + "  " + System.DateTime.Now);
                return 0;
            }
        }

        /// <summary>
        /// To Convert storage string in new string with KB,MB and GB
        /// </summary>
        /// <param name="strSize"></param>
        /// <returns></returns>
        public static string GetStorageWithUnit(string strSize)
        {
            try
            {
                if (strSize == null || strSize == "")
                {
                    return "";
                }

                // Non-numeric text throws here and yields an empty string from the catch block,
                // while a negative count falls into the bytes branch below.
                long ilSize = Convert.ToInt64(strSize);

                if (ilSize < 1024)
                {
                    return ilSize.ToString() + " bytes (" + strSize + " bytes)";
                }

                else
                {
                    // Each level keeps the previous integer quotient in tempIlSize and shows it
                    // divided by 1024, rounded to two places, so remainders from earlier levels
                    // are lost. For example, 1536 gives "1.5 KB (1536 bytes)", but 1049088 (1024.5
                    // KB) truncates to 1024 KB and shows "1 MB (1049088 bytes)".
                    double tempIlSize = ilSize;
                    ilSize = ilSize / 1024;
                    if (ilSize < 1024)
                    {
                        return Math.Round((tempIlSize / 1024), 2).ToString() + " KB (" + strSize + " bytes)";
                    }
                    else
                    {
                        tempIlSize = ilSize;
                        ilSize = ilSize / 1024;
                        if (ilSize < 1024)
                        {
                            return Math.Round((tempIlSize / 1024), 2).ToString() + " MB (" + strSize + " bytes)";
                        }
                        else
                        {
                            tempIlSize = ilSize;
                            ilSize = ilSize / 1024;
                            if (ilSize < 1024)
                            {
                                return Math.Round((tempIlSize / 1024), 2).ToString() + " GB (" + strSize + " bytes)";
                            }
                            else
                            {
                                tempIlSize = ilSize;
                                ilSize = ilSize / 1024;
                                if (ilSize < 1024)
                                {
                                    return Math.Round((tempIlSize / 1024), 2).ToString() + " TB (" + strSize + " bytes)";
                                }
                                else
                                {
                                    // PB is the last unit, so anything at or above 1024 PB is
                                    // still shown in PB, for example 2048 PB.
                                    tempIlSize = ilSize;
                                    return Math.Round((tempIlSize / 1024), 2).ToString() + " PB (" + strSize + " bytes)";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger objCLogger = CLogger.GetInstance();
                objCLogger.WriteErrorLog(@" " + ex.Message + " " + ex.StackTrace + "  " + System.DateTime.Now);
                return "";
            }
        }
    }
}
