/*
 * Runs one migration session for a job. It reads the job's encrypted descriptor to choose between
 * the MSG/EML-to-Office 365, IMAP-to-IMAP and IMAP-to-Office 365 paths, then drives that path
 * through licensing, job status and session history. Each path builds a license file from the
 * project's module names, reads it back into m_moduleWiseLicenseDetails and deletes it, marks the
 * job Running, writes a Running session record, picks the module's license entry and checks it for
 * expiry. An expired license records the session as Completed with a remark and returns the job to
 * Idle; otherwise a job factory supplies mappings, filters or connections and a module-specific
 * migration class does the work. Exceptions are caught inside the methods and logged through
 * CLogger with the message chain and the outermost stack trace, so they do not reach the caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

using LicensingInterface;
using CCommonClass;
using ReadWriteXml;
using ProjectAttributes;
using ImapToOffice365Implementation;
using ImapToImapImplementation;
using MsgToOffice365Implementation;
using CLoud_Interfaces;

namespace KernelMigrationBackend_exe_
{

    /// <summary>
    /// Holds state that whichever path runs assigns at its start; StartMigration is the only public
    /// entry, so one instance serves one session at a time.
    /// </summary>
    public class CMigration
    {
        /// <summary>
        /// Stays null until a path reads the license file, which happens before any license lookup.
        /// </summary>
        List<ModuleWiseLicenseDetails> m_moduleWiseLicenseDetails = null;
        /// <summary>
        /// Built from the chosen module's license entry. The IMAP paths pass this same instance
        /// into their migration classes, so the expiry check and the migration share one validator.
        /// </summary>
        ILicenseValidator m_licenseValidator = null;
        /// <summary>
        /// Recreated at the start of each path; only writeInFile uses it, so it must be set before
        /// that call.
        /// </summary>
        IObveZaLicensing m_Licensing;
        /// <summary>
        /// Fetched through CProjectAttribute.GetObject at the start of each path; writeInFile and
        /// the module name and guid lookups read from it.
        /// </summary>
        CProjectAttribute m_projectAttribute;
        string m_strRemark = "";
        /// <summary>
        /// Dispatches on the source type string that GetServerName returns. The comparisons are
        /// exact and case-sensitive, so any other value, including the null returned after a read
        /// failure, runs no path and writes no session record.
        /// </summary>
        public void StartMigration(string strProjectGuid, string strJobGuid, string strSessionId, string strBackupLogWriteOrNot)
        {
            try
            {
                string strServerName = "";
                string strTempModuleName = "";

                strServerName = GetServerName(strProjectGuid, strJobGuid, strSessionId, ref strTempModuleName);



                if (strServerName == "MSGEML_To_OFFICE365")
                {
                    // For this type GetServerName does not read the module element, so
                    // strTempModuleName is still empty here; this path finds its license by its
                    // own module name instead.
                    StartMsgToOffice365Migration(strProjectGuid, strJobGuid, strSessionId, strBackupLogWriteOrNot, strTempModuleName);
                }

                else if (strServerName == "IMAP_TO_IMAP")
                {
                    StartImapToImapMigration(strProjectGuid, strJobGuid, strSessionId, strBackupLogWriteOrNot, strTempModuleName);
                }

                else if (strServerName == "IMAP_TO_OFFICE365")
                {
                    StartImapToOffice365Migration(strProjectGuid, strJobGuid, strSessionId, strBackupLogWriteOrNot, strTempModuleName);
                }

            }
            catch (Exception ex)
            {
                // Walks the InnerException chain and appends each message with no separator.
                // Because ex is reassigned, exOriginal keeps the outer exception for the stack
                // trace. For an outer "A" wrapping "B", the text starts "AB" and then
                // "StackTrace".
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
                    "CMigration.cs", "StartMigration", 58);
            }
        }

        /// <summary>
        /// The steps must run in this order. m_projectAttribute and m_Licensing must be set before
        /// writeInFile, and the license list must be read before the module lookup. The session is
        /// recorded as Running before validation, so both the expiry branch and the migration
        /// branch end by updating that record.
        /// </summary>
        private void StartImapToOffice365Migration(string strProjectGuid, string strJobGuid, string strSessionId, string strBackupLogWriteOrNot, string strTempModuleName)
        {
            try
            {
                string strException = string.Empty;

                m_projectAttribute = CProjectAttribute.GetObject();
                m_Licensing = new CObveZaLicensing();

                writeInFile();

                // The license list is read from GetLicensePath right after writeInFile, and the
                // file is deleted at once. From then on the details exist only in
                // m_moduleWiseLicenseDetails. File.Delete does not throw when the file is already
                // absent.
                string m_strLicenceFilePath = CPathHandle.GetLicensePath();
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                string m_strLicenceFileResult = "";
                m_moduleWiseLicenseDetails = readWriteLicenseInfo.ReadLicenseInfoFromXMLFile(m_strLicenceFilePath, ref m_strLicenceFileResult);
                File.Delete(m_strLicenceFilePath);

                // Captured after the license work and stored as a string in the opening session
                // record.
                DateTime startTime = DateTime.Now;


                CReadWriteJobStatus crw = new CReadWriteJobStatus();
                // The job goes to Running before any license check; only the expiry branch sets it
                // back to Idle here.
                crw.WriteOrUpdateJobStatus(EnumJobState.Running, strProjectGuid, strJobGuid);

                AddSessionDetailInFile(strProjectGuid, strJobGuid, strSessionId, startTime.ToString());

                string ModuleName = "";
                string strModuleGuid = "";

                // The key is lowercased here and GetModuleName compares it against lowercased
                // constants, so case in the job file does not matter. Example: "IMAP_TO_OFFICE365"
                // yields ModuleName "IMAP to Office 365" and the guid from
                // GetImap_Office365ModuleGuid.
                GetModuleName(strTempModuleName.ToString().ToLower(), m_projectAttribute, ref ModuleName, ref strModuleGuid);


                // Matches the license entry by lowercased module name. When nothing matches, or
                // GetModuleName left ModuleName empty, FirstOrDefault gives null and that null is
                // passed to the validator as is.
                ModuleWiseLicenseDetails licObj = m_moduleWiseLicenseDetails.Where(x => x.m_strModuleName.ToLower() == ModuleName.ToLower()).FirstOrDefault();

                m_licenseValidator = new CLicenseValidator(licObj, strModuleGuid);

                // CheckForExpiry reports through strException, and that text becomes the session
                // remark below.
                if (!m_licenseValidator.CheckForExpiry(ref strException))
                {
                    updateSessionDetail(strProjectGuid, strJobGuid, strSessionId, "Completed", "License Expired");
                    crw.WriteOrUpdateJobStatus(EnumJobState.Idle, strProjectGuid, strJobGuid);
                }
                else
                {
                    string strLogMessage = string.Empty;
                    // The factory is keyed by project and job ids, with an empty third
                    // CProjectJobId argument. GetMappings and GetSourceFilter both write into the
                    // shared strLogMessage by ref.
                    CImapToO365Jobfactory sObj = new CImapToO365Jobfactory(new CProjectJobId(strProjectGuid, strJobGuid, ""));

                    List<IMapping> mappings = sObj.GetMappings(ref strLogMessage);
                    ISourceFilter objISourceFilter = sObj.GetSourceFilter(ref strLogMessage);
                    CImapToO365MigrationClass strMigrationObj = new CImapToO365MigrationClass(mappings, objISourceFilter, strProjectGuid, strJobGuid, strSessionId, m_licenseValidator);
                    strMigrationObj.StartMigration(ref strLogMessage);
                }

                // Runs after both branches, so an expired license leads to a second session
                // update. Both outcomes end with status Completed and strException as the remark.
                updateSessionDetail(strProjectGuid, strJobGuid, strSessionId, "Completed", strException);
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
                    "CMigration.cs", "StartImapToOffice365Migration", 116);
            }
        }

        /// <summary>
        /// Maps a lowercased module key to the display name stored in the license file and to a
        /// module id read from the m_projectAttribute parameter, which shadows the field. An
        /// unmatched key leaves both ref values as the caller passed them; both callers pass empty
        /// strings.
        /// </summary>
        private void GetModuleName(string stringTempModule, CProjectAttribute m_projectAttribute,
                                   ref string ModuleName, ref string strModuleGuid)
        {
            try
            {
                if (stringTempModule == "IMAP_TO_OFFICE365".ToLower())
                {
                    ModuleName = "IMAP to Office 365";
                    strModuleGuid = m_projectAttribute.GetImap_Office365ModuleGuid();
                }
                else if (stringTempModule == "IMAP_TO_IMAP".ToLower())
                {
                    ModuleName = "IMAP to IMAP";
                    strModuleGuid = m_projectAttribute.GetImap_ImapModuleGuid();
                }
                else if (stringTempModule == "GMAIL_TO_ZOHO".ToLower())
                {
                    ModuleName = "Gmail to Zoho";
                    strModuleGuid = m_projectAttribute.GetGmail_ZohoModuleName();
                }
                else if (stringTempModule == "ZOHO_TO_GMAIL".ToLower())
                {
                    ModuleName = "Zoho to Gmail";
                    strModuleGuid = m_projectAttribute.GetZoho_GmailModuleName();
                }
                else if (stringTempModule == "ZOHO_TO_OFFICE365".ToLower())
                {
                    ModuleName = "Zoho to Office 365";
                    strModuleGuid = m_projectAttribute.GetZoho_Office365ModuleGuid();
                }
                else if (stringTempModule == "GMAIL_To_OFFICE365".ToLower())
                {
                    ModuleName = "Gmail to Office 365";
                    strModuleGuid = m_projectAttribute.GetGmail_Office365ModuleGuid();
                }
                else if (stringTempModule == "WEBMAIL_TO_OFFICE365".ToLower())
                {
                    ModuleName = "Webmail to Office 365";
                    strModuleGuid = m_projectAttribute.GetWebmail_Office365ModuleGuid();
                }
                else if (stringTempModule == "GODADDY_To_OFFICE365".ToLower())
                {
                    ModuleName = "Godaddy to Office 365";
                    strModuleGuid = m_projectAttribute.GetGoddady_Office365ModuleGuid();
                }
            }
            catch (Exception ex)
            {
                // Uses a WriteErrorLog overload without project, job or session ids; the message,
                // stack trace and current time are joined into one string.
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now), "CMigration.cs",
                    "GetModuleName", 168);
            }
        }

        /// <summary>
        /// Follows the same sequence as StartImapToOffice365Migration, differing only in the
        /// IMAP-to-IMAP job factory and migration class.
        /// </summary>
        private void StartImapToImapMigration(string strProjectGuid, string strJobGuid, string strSessionId, string strBackupLogWriteOrNot, string strTempModuleName)
        {
            try
            {
                string strException = string.Empty;
                m_projectAttribute = CProjectAttribute.GetObject();
                m_Licensing = new CObveZaLicensing();
                writeInFile();
                string m_strLicenceFilePath = CPathHandle.GetLicensePath();
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                string m_strLicenceFileResult = "";
                m_moduleWiseLicenseDetails = readWriteLicenseInfo.ReadLicenseInfoFromXMLFile(m_strLicenceFilePath, ref m_strLicenceFileResult);
                File.Delete(m_strLicenceFilePath);
                DateTime startTime = DateTime.Now;


                CReadWriteJobStatus crw = new CReadWriteJobStatus();
                crw.WriteOrUpdateJobStatus(EnumJobState.Running, strProjectGuid, strJobGuid);

                AddSessionDetailInFile(strProjectGuid, strJobGuid, strSessionId, startTime.ToString());

                string ModuleName = "";
                string strModuleGuid = "";

                // Example: "IMAP_TO_IMAP" is lowercased, matches in GetModuleName, and yields
                // "IMAP to IMAP" with the guid from GetImap_ImapModuleGuid.
                GetModuleName(strTempModuleName.ToString().ToLower(), m_projectAttribute, ref ModuleName, ref strModuleGuid);


                ModuleWiseLicenseDetails licObj = m_moduleWiseLicenseDetails.Where(x => x.m_strModuleName.ToLower() == ModuleName.ToLower()).FirstOrDefault();

                m_licenseValidator = new CLicenseValidator(licObj, strModuleGuid);

                if (!m_licenseValidator.CheckForExpiry(ref strException))
                {
                    updateSessionDetail(strProjectGuid, strJobGuid, strSessionId, "Completed", "License Expired");
                    crw.WriteOrUpdateJobStatus(EnumJobState.Idle, strProjectGuid, strJobGuid);
                }
                else
                {
                    string strLogMessage = string.Empty;
                    CImapToImapJobfactory sObj = new CImapToImapJobfactory(new CProjectJobId(strProjectGuid, strJobGuid, ""));

                    List<IMapping> mappings = sObj.GetMappings(ref strLogMessage);
                    ISourceFilter objISourceFilter = sObj.GetSourceFilter(ref strLogMessage);
                    CImapToImapMigrationClass strMigrationObj = new CImapToImapMigrationClass(mappings, objISourceFilter, strProjectGuid, strJobGuid, strSessionId, m_licenseValidator);
                    strMigrationObj.StartMigration(ref strLogMessage);
                }

                // As in the IMAP-to-Office 365 path, this runs after both branches, so an expired
                // license is written twice, the second time with strException as the remark.
                updateSessionDetail(strProjectGuid, strJobGuid, strSessionId, "Completed", strException);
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
                    "CMigration.cs", "StartImapToImapMigration", 222);
            }
        }

        /// <summary>
        /// Shares the license and session setup with the IMAP paths, but picks the license entry by
        /// an exact, case-sensitive name match and needs a destination connection before migrating.
        /// An expired license or a failed connection returns early. The final Completed update
        /// therefore runs only after the migration call, or when the credentials are not a
        /// CDestination_CredtionalObject.
        /// </summary>
        private void StartMsgToOffice365Migration(string strProjectGuid, string strJobGuid, string
            strSessionId, string strBackupLogWriteOrNot, string strTempModuleName)
        {
            try
            {
                string strException = string.Empty;


                m_projectAttribute = CProjectAttribute.GetObject();
                m_Licensing = new CObveZaLicensing();

                writeInFile();

                string m_strLicenceFilePath = CPathHandle.GetLicensePath();
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                string m_strLicenceFileResult = "";
                m_moduleWiseLicenseDetails = readWriteLicenseInfo.ReadLicenseInfoFromXMLFile(m_strLicenceFilePath, ref m_strLicenceFileResult);
                File.Delete(m_strLicenceFilePath);
                DateTime startTime = DateTime.Now;

                CReadWriteJobStatus crw = new CReadWriteJobStatus();
                crw.WriteOrUpdateJobStatus(EnumJobState.Running, strProjectGuid, strJobGuid);

                AddSessionDetailInFile(strProjectGuid, strJobGuid, strSessionId, startTime.ToString());

                // Takes the first entry whose name equals GetMsg_Office365ModuleName exactly, with
                // the guid from GetMsg_Office365Guid, and stops searching there.
                foreach (ModuleWiseLicenseDetails moduleWiseLicenseDetailsobj in m_moduleWiseLicenseDetails)
                {
                    if (moduleWiseLicenseDetailsobj.m_strModuleName == m_projectAttribute.GetMsg_Office365ModuleName())
                    {
                        m_licenseValidator = new CLicenseValidator(moduleWiseLicenseDetailsobj, m_projectAttribute.GetMsg_Office365Guid());
                        break;
                    }
                }

                if (!m_licenseValidator.CheckForExpiry(ref strException))
                {
                    updateSessionDetail(strProjectGuid, strJobGuid, strSessionId, "Completed", "License Expired");
                    crw.WriteOrUpdateJobStatus(EnumJobState.Idle, strProjectGuid, strJobGuid);
                    // Returning here skips the final Completed update, so "License Expired" is the
                    // last remark written for this session.
                    return;
                }

                string strLogMessage = string.Empty;


                CMsgToOffice365JobFactory sObj = new CMsgToOffice365JobFactory(new CProjectJobId(strProjectGuid, strJobGuid, ""));

                IDestinationCredtionals objCredentialObject = new CDestination_CredtionalObject();
                // The factory's result replaces the object created on the line above. The as-cast
                // below lets only a CDestination_CredtionalObject through to the connection step.
                objCredentialObject = sObj.GetDestinationCredtionals(ref strLogMessage);

                if (objCredentialObject as CDestination_CredtionalObject != null)
                {

                    IDestinationConnection objdestConn = new CDestination_ConnectionObject();

                    // Connect writes problems into strLogMessage, and that text becomes the Failed
                    // remark when the call returns false.
                    if (objdestConn.Connect(objCredentialObject as IDestinationCredtionals,
                                                                    ref strLogMessage, 10))
                    {

                        // Source type, source objects, destination and filter all come from the
                        // same factory and are passed to the migration together with the project,
                        // job and session ids.
                        string strEmailSourceType = sObj.GetSourceType(ref strLogMessage);
                        List<ISourceObject> lstsourceobject = sObj.GetSourceObjectList(ref strLogMessage);
                        IDestinationObject strdestobject = sObj.GetDestinationObject(ref strLogMessage);
                        ISourceFilter objfilterobject = sObj.GetSourceFilter(ref strLogMessage);
                        CMsgToOffice365MigrationClass MsgOffice365MigrationObj = new CMsgToOffice365MigrationClass();
                        MsgOffice365MigrationObj.StartMigration(lstsourceobject, objdestConn as IDestinationConnection, strdestobject as IDestinationObject, objfilterobject as ISourceFilter, strEmailSourceType, ref strLogMessage, strProjectGuid, strJobGuid, strSessionId);
                    }
                    else
                    {
                        // A failed connection is recorded as Failed.
                        updateSessionDetail(strProjectGuid, strJobGuid, strSessionId, "Failed", strLogMessage);
                        return;
                    }
                }


                // Reached after the migration call or when the credential cast gives null;
                // strLogMessage holds the last message that any factory, connection or migration
                // call wrote.
                updateSessionDetail(strProjectGuid, strJobGuid, strSessionId, "Completed", strLogMessage);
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
                    "CMigration.cs", "StartMsgToOffice365Migration", 295);
            }
        }


        /// <summary>
        /// Collects the ten module names from m_projectAttribute in a fixed order and passes them,
        /// with the message title and license index, to m_Licensing.WriteLicenseXML. It has no
        /// catch of its own, so a failure propagates to the calling path's catch and ends that path
        /// before the license is read.
        /// </summary>
        private void writeInFile()
        {
            List<string> moduleName = new List<string>();
            moduleName.Add(m_projectAttribute.GetPst_OFfice365ModuleName());

            moduleName.Add(m_projectAttribute.GetMsg_Office365ModuleName());

            moduleName.Add(m_projectAttribute.GetImap_Office365ModuleName());

            moduleName.Add(m_projectAttribute.GetImap_ImapModuleName());

            moduleName.Add(m_projectAttribute.GetZoho_GmailModuleName());

            moduleName.Add(m_projectAttribute.GetGmail_ZohoModuleName());

            moduleName.Add(m_projectAttribute.GetGmail_Office365ModuleName());

            moduleName.Add(m_projectAttribute.GetZoho_Office365ModuleName());

            moduleName.Add(m_projectAttribute.GetWebmail_Office365ModuleName());

            moduleName.Add(m_projectAttribute.GetGoddady_Office365ModuleName());
            m_Licensing.WriteLicenseXML(moduleName, m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetLicenseIndex());
        }


        /// <summary>
        /// Records the current time as the end time, plus the status and remark, keyed by project,
        /// job and the numeric session id. Convert.ToInt32 throws for a session id that is not an
        /// integer or is out of Int32 range; in that case UpdateSessionDetail is never called and
        /// the catch logs the error.
        /// </summary>
        private void updateSessionDetail(string strProjectGuid, string strJobGuid, string strSessionId,
            string strStatus, string strRemark)
        {
            try
            {
                CReadWriteJobHistory objCReadWriteJobHistory = new CReadWriteJobHistory();
                objCReadWriteJobHistory.UpdateSessionDetail(new ReadWriteXml.CMigrationSession()
                {
                    EndDateTime = DateTime.Now.ToString(),
                    MigrationSessionId = strSessionId,
                    MigrationStatus = strStatus,
                    Remark = strRemark
                }, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));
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
                    "CMigration.cs", "updateSessionDetail", 338);
            }
        }

        /// <summary>
        /// Writes the opening session record with status Running, an empty end time and the given
        /// start time string. As in updateSessionDetail, a session id that does not convert to
        /// Int32 stops the write before it happens, and the catch logs it.
        /// </summary>
        private void AddSessionDetailInFile(string strProjectGuid, string strJobGuid, string strSessionId, string strSatrtTime)
        {
            try
            {
                CReadWriteJobHistory objCReadWriteJobHistory = new CReadWriteJobHistory();
                objCReadWriteJobHistory.WriteJobHistory(new ReadWriteXml.CMigrationSession()
                {
                    StartDateTime = strSatrtTime,
                    EndDateTime = "",
                    MigrationSessionId = strSessionId,
                    MigrationStatus = "Running"
                }, strProjectGuid, strJobGuid, Convert.ToInt32(strSessionId));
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
                    "CMigration.cs", "AddSessionDetailInFile", 366);
            }
        }

        /// <summary>
        /// Loads the job info XML for this project and job and decrypts the Jtx element into the
        /// source type. For every type except MSGEML_To_OFFICE365 it also decrypts Tmx into
        /// strTempModuleName. Any failure, such as a missing file or element, is logged and null is
        /// returned.
        /// </summary>
        private static string GetServerName(string strProjectGuid, string strJobGuid, string strSessionId, ref string strTempModuleName)
        {
            try
            {
                string strServerName = null;

                var objCryptography = new ReadWriteLicenseInfo();

                string strFilePath = CPathHandle.GetJobInfoPath(strProjectGuid, strJobGuid);
                XDocument objXDocument = XDocument.Load(strFilePath);

                string sourceType = objCryptography.Decrypt(objXDocument.Root.Element("Jtx").Value, true);

                if (sourceType != "MSGEML_To_OFFICE365")
                {
                    strTempModuleName = objCryptography.Decrypt(objXDocument.Root.
                        Element("Tmx").Value, true);
                }
               

                strServerName = sourceType;
                return strServerName;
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
                    "CMigration.cs", "GetServerName", 394);
            }

            // Reached only through the catch, because the try block returns on success.
            return null;
        }
    }
}
