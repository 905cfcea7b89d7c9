/*
 * Builds the job objects for an IMAP-to-IMAP migration by reading the job's info XML, which
 * CPathHandle locates from the project and job ids given to the constructor. Each public reader
 * loads the file again on its own, so the readers can be called in any order and see the file as
 * it is at that moment. Most values are decrypted through ReadWriteLicenseInfo before they are
 * used. GetMappings drives the two private helpers, which fill one mapping's source and
 * destination from an IM element. On failure the readers return null, usually with a message
 * written to the ref string.
 */
using CCommonClass;
using CLoud_Interfaces;
using ReadWriteXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ImapToImapImplementation
{
    public class CImapToImapJobfactory : IJobFactory
    {
        /// <summary>
        /// Project and job ids that locate the job info file; set once in the constructor and read
        /// by every reader that loads the file.
        /// </summary>
        private CProjectJobId m_cProjectJobId;

        public CImapToImapJobfactory(CProjectJobId cProjectJobId)
        {
            m_cProjectJobId = cProjectJobId;
        }

        public IDestinationCredtionals GetDestinationCredtionals(ref string strErroMsg)
        {
            // Destination credentials are built per mapping inside the private
            // GetDestinationObject(IMapping, XElement, ref string), not for the whole job.
            throw new NotSupportedException();

        }

        public IDestinationObject GetDestinationObject(ref string strErroMsg)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the decrypted text of the root's Tmx element. A missing file, a missing Jtx or
        /// Tmx element, or a failed decrypt all end in the catch, so the caller gets null and no
        /// message.
        /// </summary>
        public string GetJobModuleName()
        {
            try
            {
                ReadWriteLicenseInfo cReadWriteLicenseInfo = new ReadWriteLicenseInfo();
                string JobInfoFile = CPathHandle.GetJobInfoPath(m_cProjectJobId.m_strProjectId, m_cProjectJobId.m_strJobId);
                var docJobInfo = XDocument.Load(JobInfoFile);

                string strJobExpiryDate = cReadWriteLicenseInfo.Decrypt(docJobInfo.Root.Element("Jtx").Value?.ToString(), true);
                string strTrialDate = cReadWriteLicenseInfo.Decrypt(docJobInfo.Root.Element("Tmx").Value?.ToString(), true);
                return strTrialDate;
            }
            catch (Exception ex)
            {
                string exstr = ex.Message;
                Exception iiex = ex;
                while (ex.InnerException != null)
                {
                    exstr = exstr + ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                exstr = exstr + "StackTrace" + iiex.StackTrace;

            }
            return null;
        }

        /// <summary>
        /// Returns null both when the job info file does not exist (strErrMsg is left as it was)
        /// and when reading fails (strErrMsg is set), so callers must check the message to tell the
        /// two cases apart.
        /// </summary>
        public CJobScheduleInfo GetJobScheduleInfo(ref string strErrMsg)
        {
            try
            {
                string JobInfopath = CPathHandle.GetJobInfoPath(m_cProjectJobId.m_strProjectId, m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(JobInfopath))
                {
                    ReadWriteLicenseInfo cReadWriteLicenseInfo = new ReadWriteLicenseInfo();
                    var JobInfo = System.Xml.Linq.XDocument.Load(JobInfopath);
                    // A missing JsIx element, or a missing Dlsx, Cdx or Jsx child, throws
                    // NullReferenceException when .Value is read; the null-conditional only guards
                    // the string, never the element.
                    var scheduleInfoNode = JobInfo.Root.Element("JsIx");
                    CJobScheduleInfo cJobScheduleInfo = new CJobScheduleInfo()
                    {

                        DeleteStatus = cReadWriteLicenseInfo.Decrypt(scheduleInfoNode.Element("Dlsx").Value?.ToString(), true),
                        CreationDate = cReadWriteLicenseInfo.Decrypt(scheduleInfoNode.Element("Cdx").Value?.ToString(), true),
                        JobSummary = cReadWriteLicenseInfo.Decrypt(scheduleInfoNode.Element("Jsx").Value, true)?.ToString(),

                    };
                    return cJobScheduleInfo;
                }
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Returns a list only when the file exists and its IMD element holds at least one IM
        /// child; otherwise null. Per-mapping errors are appended to strErrMsg with no separator,
        /// on top of whatever the caller passed in, while an exception in the outer part replaces
        /// strErrMsg outright.
        /// </summary>
        public List<IMapping> GetMappings(ref string strErrMsg)
        {
            List<IMapping> lstofMapping = new List<IMapping>();
            try
            {
                string JobInfo = CPathHandle.GetJobInfoPath(m_cProjectJobId.m_strProjectId, m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(JobInfo))
                {
                    ReadWriteLicenseInfo cReadWriteLicenseInfo = new ReadWriteLicenseInfo();
                    var JobInfoDoc = System.Xml.Linq.XDocument.Load(JobInfo);
                    var MappingsNode = JobInfoDoc.Root.Element("IMD");
                    if (MappingsNode != null)
                    {
                        List<XElement> mmapinglst = MappingsNode.Elements("IM").ToList();
                        if (mmapinglst.Count > 0)
                        {
                            foreach (var item in mmapinglst)
                            {
                                // Shared by both helpers, and each one writes it only when it
                                // catches an exception. So a destination failure overwrites a
                                // source failure message, and a source failure message survives a
                                // successful destination read.
                                string error = string.Empty;
                                IMapping iMapping = new CImapToImapMapping();
                                try
                                {
                            
                                    GetSourceObject(iMapping, item, ref error);
                                    GetDestinationObject(iMapping, item, ref error);
                                    // The mapping is added even when a helper failed, so a
                                    // returned mapping may lack its source or destination object;
                                    // the failure shows only in strErrMsg.
                                    lstofMapping.Add(iMapping);
                                }
                                catch (Exception ex)
                                {
                                    error = ex.Message;
                                }
                                if (!string.IsNullOrEmpty(error))
                                {
                                    strErrMsg = strErrMsg + error;
                                }
                            }
                            return lstofMapping;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// Reads the fix element into a new CImapToImapFilter. Returns null when the file is absent
        /// (message unchanged) or when any step throws (message set), so one bad value loses the
        /// whole filter.
        /// </summary>
        public ISourceFilter GetSourceFilter(ref string strErrMsg)
        {
            try
            {
                string JobInfoDocPath = CPathHandle.GetJobInfoPath(m_cProjectJobId.m_strProjectId, m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(JobInfoDocPath))
                {
                    ReadWriteLicenseInfo cReadWriteLicenseInfo = new ReadWriteLicenseInfo();
                    ISourceFilter iSourceFilter = new CImapToImapFilter();
                    var JobInfo = System.Xml.Linq.XDocument.Load(JobInfoDocPath);
                    var FilterNode = JobInfo.Root.Element("fix");
                    // The flag elements Dfx, BSix, BSfwhx, BSEFx and BSDFx are compared as raw
                    // text and are not decrypted; only the exact lowercase "true" counts, so
                    // "True" or "1" gives false.
                    iSourceFilter.SetDateModificationCheck((FilterNode.Element("Dfx").Value == "true") ? true : false);
                    // Dates and the timeout are decrypted first. DateTime.Parse follows the
                    // current culture and Convert.ToInt32 throws on non-numeric text, and either
                    // failure sends control to the catch.
                    iSourceFilter.SetStartDate(DateTime.Parse(cReadWriteLicenseInfo.DecryptString(FilterNode.Element("Dsdx").Value)));
                    iSourceFilter.SetEndDate(DateTime.Parse(cReadWriteLicenseInfo.DecryptString(FilterNode.Element("Dedx").Value)));
                    iSourceFilter.SetTimeOut(Convert.ToInt32(cReadWriteLicenseInfo.DecryptString(FilterNode.Element("Sotox").Value)));
                    iSourceFilter.SetSkipIncrementalCheck((FilterNode.Element("BSix").Value == "true") ? true : false);
                    iSourceFilter.SetFullHirerachySepratefolder(cReadWriteLicenseInfo.DecryptString(FilterNode.Element("Sfnwhx").Value?.ToString()));
                    iSourceFilter.SetwithfolderSeparateCheckCheck((FilterNode.Element("BSfwhx").Value == "true") ? true : false);
                    iSourceFilter.SetEmptyFolder((FilterNode.Element("BSEFx").Value == "true") ? true : false);
                    iSourceFilter.SetDeletdFolder((FilterNode.Element("BSDFx").Value == "true") ? true : false);
                    return iSourceFilter;
                }
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
            }
            return null;
        }

        public List<ISourceObject> GetSourceObjectList(ref string strErroMsg)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fills one mapping's destination from the item's ID element: the IDU user id, then the
        /// credentials from IDUC. Only the password goes through Decrypt with true; the other
        /// values go through DecryptString. Any exception skips SetDestinationObject and writes its
        /// message to strError.
        /// </summary>
        private void GetDestinationObject(IMapping mapping, XElement item, ref string strError)
        {
            try
            {
                ReadWriteLicenseInfo cReadWriteLicenseInfo = new ReadWriteLicenseInfo();
                XElement destinationObjectNode = item.Element("ID");
                IDestinationObject iDestinationObj = new CImapToImapDestinationObject();
                iDestinationObj.setUserEmailId(cReadWriteLicenseInfo.DecryptString(destinationObjectNode.Element("IDU").Value?.ToString()));
                var destinationCredtionalNode = destinationObjectNode.Element("IDUC");
                IDestinationCredtionals iDestinationCredtionals = new CImapToImapDestinationCredtionals();
                iDestinationCredtionals.SetUserEmail(cReadWriteLicenseInfo.DecryptString(destinationCredtionalNode.Element("IDUCU").Value?.ToString()));
                iDestinationCredtionals.SetHostName(cReadWriteLicenseInfo.DecryptString(destinationCredtionalNode.Element("IDUCH").Value?.ToString()));
                iDestinationCredtionals.SetPassword(cReadWriteLicenseInfo.Decrypt(destinationCredtionalNode.Element("IDUCP").Value?.ToString(), true));
                iDestinationCredtionals.SetPort(cReadWriteLicenseInfo.DecryptString(destinationCredtionalNode.Element("IDUCPT").Value?.ToString()));
                iDestinationObj.SetDestinationCredtional(iDestinationCredtionals);
                mapping.SetDestinationObject(iDestinationObj);
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
        }

        /// <summary>
        /// Fills one mapping's source from the IS element: ISU becomes the name, ISUC supplies
        /// host, user, password and port, and ISSF supplies the folder list.
        /// </summary>
        private void GetSourceObject(IMapping mapping, XElement item, ref string strError)
        {
            try
            {
                ReadWriteLicenseInfo cReadWriteLicenseInfo = new ReadWriteLicenseInfo();
                ISourceObject iSourceObject = new CImaptoImapSourceObject();
                XElement sourceObjectNode = item.Element("IS");
                iSourceObject.SetName(cReadWriteLicenseInfo.DecryptString(sourceObjectNode.Element("ISU").Value?.ToString()));
                var sourceCredtionalNode = sourceObjectNode.Element("ISUC");
                ISourceCredtional cSourceCredtional = new CImapToImapSourceCredtional();
                cSourceCredtional.SetHostName(cReadWriteLicenseInfo.DecryptString(sourceCredtionalNode.Element("ISUCH").Value?.ToString()));
                cSourceCredtional.SetUserEmail(cReadWriteLicenseInfo.DecryptString(sourceCredtionalNode.Element("ISUCU").Value?.ToString()));
                cSourceCredtional.SetPassword(cReadWriteLicenseInfo.Decrypt(sourceCredtionalNode.Element("ISUCP").Value?.ToString(), true));
                cSourceCredtional.SetPort(cReadWriteLicenseInfo.DecryptString(sourceCredtionalNode.Element("ISUCPT").Value?.ToString()));
                iSourceObject.SetSourceCredtional(cSourceCredtional);
                var sourceFolderNode = sourceObjectNode.Element("ISSF");
                // Every child of ISSF is treated as a folder, whatever its element name, and a
                // missing ISSF throws here. With no children SetFolderInfo is never called, so a
                // new CImaptoImapSourceObject keeps a null folder list, and callers that count
                // folders must allow for that.
                List<XElement> folderNodesList = sourceFolderNode.Elements().ToList();
                if (folderNodesList.Count > 0)
                {
                    List<IFolderInfo> folderInfosList = new List<IFolderInfo>();
                    foreach (var folderNodeItem in folderNodesList)
                    {
                        // A bad folder is skipped and only its message is kept. With several bad
                        // folders, strError holds the last message, and the remaining folders are
                        // still added.
                        try
                        {
                            IFolderInfo ifolderInfo = new CfolderInfo();
                            ifolderInfo.setFolderId(cReadWriteLicenseInfo.DecryptString(folderNodeItem.Element("IFID").Value?.ToString()));
                            ifolderInfo.setFolderName(cReadWriteLicenseInfo.DecryptString(folderNodeItem.Element("IFN").Value?.ToString()));
                            ifolderInfo.setFolderPath(cReadWriteLicenseInfo.DecryptString(folderNodeItem.Element("IFP").Value?.ToString()));
                            folderInfosList.Add(ifolderInfo);
                        }
                        catch (Exception ex)
                        {
                            strError = ex.Message;
                        }
                    }
                    iSourceObject.SetFolderInfo(folderInfosList);
                }
                // Runs only if nothing above threw, so a failure anywhere earlier leaves the
                // mapping without this source object.
                mapping.SetSourceObject(iSourceObject);

            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
        }
    }
}
