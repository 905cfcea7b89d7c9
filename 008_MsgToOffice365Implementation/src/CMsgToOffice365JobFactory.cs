/*
 * Rebuilds the settings of one MSG/EML to Office 365 job from its saved XML job file. Each reader
 * resolves the file path from the stored project and job ids and loads the file again. It then
 * picks a child of the root by its short element name, decrypts the text values and wraps them in
 * this module's objects. A missing file gives null. A caught exception, such as a missing element
 * or a value that does not parse, also gives null, and most readers copy its message into the ref
 * error string. Nothing is cached, so each call sees the file as it is at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CCommonClass;
using ReadWriteXml;
using System.Xml.Linq;
namespace MsgToOffice365Implementation
{
   public class CMsgToOffice365JobFactory : CLoud_Interfaces.IJobFactory
    {
        private CProjectJobId m_cProjectJobId;
        /// <summary>
        /// The project and job id pair is the only state this factory keeps; every reader uses it
        /// to locate the job file.
        /// </summary>
        public CMsgToOffice365JobFactory
              (
              CProjectJobId cProjectJobId
             )
        {
            m_cProjectJobId = cProjectJobId;
        }
        public CLoud_Interfaces.ISourceFilter GetSourceFilter(ref string strErrMsg)
        {
            try
            {
                // When no file exists at this path, the method falls through to return null
                // without setting strErrMsg.
                string strFilePath = CPathHandle.GetJobInfoPath(this.m_cProjectJobId.m_strProjectId, this.m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(strFilePath))
                {
                    CCommonClass.ReadWriteLicenseInfo objReadEncrypt = new ReadWriteLicenseInfo();
                    CLoud_Interfaces.ISourceFilter objSourceFilter = new CSource_FilterObject();
                    XDocument xmlDocument = XDocument.Load(strFilePath);
                    // All filter settings sit under the root's fix element; if that element is
                    // missing, the next Element call runs on null, throws, and the catch returns
                    // null.
                    XElement xdxml = xmlDocument.Root.Element("fix");
                    // Flags are stored as plain text and compared with the exact string true, so
                    // True, 1 or any other text reads as false; the dates, timeout and folder
                    // names below are stored encrypted.
                    objSourceFilter.SetDateModificationCheck(xdxml.Element("Dfx").Value == "true" ? true : false);

                    // The decrypted dates go through DateTime.Parse under the current culture, so
                    // a value that does not parse throws and the whole filter is discarded as
                    // null.
                    objSourceFilter.SetStartDate(DateTime.Parse(objReadEncrypt.Decrypt(xdxml.Element("Dsdx").Value, true)));
                    objSourceFilter.SetEndDate(DateTime.Parse(objReadEncrypt.Decrypt(xdxml.Element("Dedx").Value, true)));


                    // The timeout is decrypted and then converted to an int; for example, a
                    // decrypted "30" gives 30, while text that is not a number throws and the
                    // filter comes back null.
                    objSourceFilter.SetTimeOut(Convert.ToInt32(objReadEncrypt.Decrypt(xdxml.Element("Sotox").Value, true)));
                    objSourceFilter.SetwithfolderSeparateCheckCheck(xdxml.Element("BSfwhx").Value == "true" ? true : false);
                    // Each separate-folder flag is followed by its folder name, which is read from
                    // the paired element and passed on as decrypted text.
                    objSourceFilter.SetFullHirerachySepratefolder(objReadEncrypt.Decrypt(xdxml.Element("Sfnwhx").Value?.ToString(), true));

                    objSourceFilter.SetwithoutfolderSeparateCheckCheck(xdxml.Element("BSfwohx").Value == "true" ? true : false);
                    objSourceFilter.SetWithoutFullHirerachySepratefolder(objReadEncrypt.Decrypt(xdxml.Element("Sfnwohx").Value?.ToString(), true));

                    objSourceFilter.SetIsAllMailSeprateFolderCheck(xdxml.Element("BSfamx").Value == "true" ? true : false);
                    objSourceFilter.GetIsAllMailSeprateFolderName(objReadEncrypt.Decrypt(xdxml.Element("Sfalmx").Value?.ToString(), true));

                    objSourceFilter.SetSkipIncrementalCheck(xdxml.Element("BSix").Value == "true" ? true : false);
                    return objSourceFilter;


                }
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
            }
            return null;
        }
        public string GetJobModuleName()
        {
            try
            {
                // A fixed display name for this job type; it is not read from the job file.
                return "MSG/EML to Office 365";
            }
            catch (Exception ex)
            {
                string strErrorDetails = ex.Message;
                Exception innerException = ex;
                while (ex.InnerException != null)
                {
                    strErrorDetails += ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                strErrorDetails = (strErrorDetails + "StackTrace" + innerException.StackTrace);
            }
            return null;
        }

        public List<CLoud_Interfaces.ISourceObject> GetSourceObjectList(ref string strErroMsg)
        {
            try
            {
                ReadWriteLicenseInfo objReadEncrypt = new ReadWriteLicenseInfo();
                string strFilePath = CPathHandle.GetJobInfoPath(this.m_cProjectJobId.m_strProjectId, this.m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(strFilePath))
                {
                    XDocument xmlDocument = XDocument.Load(strFilePath);
                    // The decrypted source type is compared case-sensitively with Folder; every
                    // other value, including an empty one, makes the entries be treated as files.
                    string strSourceType = objReadEncrypt.Decrypt(xmlDocument.Root.Element("Stx").Value,true);
                    if (strSourceType == "Folder")
                    {
                        List<CLoud_Interfaces.ISourceObject> SourceObjectList = new List<CLoud_Interfaces.ISourceObject>();
                        // Each child of Sox is one encrypted path, taken in document order; three
                        // children give three objects in that order, and an empty Sox gives an
                        // empty list rather than null.
                        List<XElement> xFilterItems = xmlDocument.Root.Element("Sox").Elements().ToList();
                        foreach (XElement xItem in xFilterItems)
                        {
                            CSource_FolderObject sourceObject = new CSource_FolderObject();
                            sourceObject.SetPath(objReadEncrypt.Decrypt(xItem.Value?.ToString(),true));
                            SourceObjectList.Add(sourceObject);
                        }
                        return SourceObjectList;
                    }
                    else
                    {
                        // File objects are built the same way as folder objects; only the wrapper
                        // type differs.
                        List<CLoud_Interfaces.ISourceObject> SourceObjectList = new List<CLoud_Interfaces.ISourceObject>();
                        List<XElement> xFilterItems = xmlDocument.Root.Element("Sox").Elements().ToList();
                        foreach (XElement xItem in xFilterItems)
                        {
                            CSource_FileObject sourceObject = new CSource_FileObject();
                            sourceObject.SetPath(objReadEncrypt.Decrypt(xItem.Value?.ToString(),true));
                            SourceObjectList.Add(sourceObject);
                        }
                        return SourceObjectList;
                    }
                  

                }
            }
            catch (Exception ex)
            {
                strErroMsg = ex.Message;
            }
            return null;
        }

        public CLoud_Interfaces.IDestinationCredtionals GetDestinationCredtionals(ref string strErroMsg)
        {
            try
            {
                ReadWriteLicenseInfo objReadEncrypt = new ReadWriteLicenseInfo();
                string strFilePath = CPathHandle.GetJobInfoPath(this.m_cProjectJobId.m_strProjectId, this.m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(strFilePath))
                {
                    XDocument xmlDocument = XDocument.Load(strFilePath);
                    // The credentials live under Dcx as tix, cix and csx; the concrete
                    // CDestination_CredtionalObject returned here is the type that
                    // CDestination_ConnectionObject.Connect casts back to.
                    XElement xdxml = xmlDocument.Root.Element("Dcx");
                    CDestination_CredtionalObject destinationCredtionals = new CDestination_CredtionalObject();
                    destinationCredtionals.SetTenantId(objReadEncrypt.Decrypt(xdxml.Element("tix").Value?.ToString(),true));
                    destinationCredtionals.SetClientId(objReadEncrypt.Decrypt(xdxml.Element("cix").Value?.ToString(), true));
                    destinationCredtionals.SetClientSecret(objReadEncrypt.Decrypt(xdxml.Element("csx").Value?.ToString(), true));
                    return destinationCredtionals;
                }
            }
            catch (Exception ex)
            {
                strErroMsg = ex.Message;
            }
            return null;
        }

        public CLoud_Interfaces.IDestinationObject GetDestinationObject(ref string strErroMsg)
        {
            try
            {
                string strFilePath = CPathHandle.GetJobInfoPath(this.m_cProjectJobId.m_strProjectId, this.m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(strFilePath))
                {
                    CCommonClass.ReadWriteLicenseInfo objReadEncrypt = new ReadWriteLicenseInfo();
                    XDocument xmlDocument = XDocument.Load(strFilePath);
                    // The single destination user sits under dox; its name, email and id are
                    // decrypted into the same object type that the enumerator builds for Graph
                    // users.
                    XElement xdxml = xmlDocument.Root.Element("dox");
                    CDestination_Office365Object destinationObject = new CDestination_Office365Object();
                    destinationObject.SetUserName(objReadEncrypt.Decrypt(xdxml.Element("unx").Value?.ToString(),true));
                    destinationObject.setUserEmailId(objReadEncrypt.Decrypt(xdxml.Element("uex").Value?.ToString(), true));
                    destinationObject.SetUserid(objReadEncrypt.Decrypt(xdxml.Element("uid").Value?.ToString(), true));
                    return destinationObject;
                }
            }
            catch (Exception ex)
            {
                strErroMsg = ex.Message;
            }
            return null;
        }
        public CCommonClass.
            CJobScheduleInfo GetJobScheduleInfo(ref string strErrMsg)
        {
            try
            {
                string strFilePath = CPathHandle.GetJobInfoPath(this.m_cProjectJobId.m_strProjectId, this.m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(strFilePath))
                {
                    ReadWriteLicenseInfo objReadEncrypt = new ReadWriteLicenseInfo();
                    XDocument xmlDocument = XDocument.Load(strFilePath);

                    XElement xdxml = xmlDocument.Root.Element("JsIx");

                    // The schedule values stay as decrypted strings; unlike the source filter
                    // dates, none of them is parsed here.
                    CJobScheduleInfo JobScheduleInfoobj = new CJobScheduleInfo()
                    {
                        DeleteStatus = objReadEncrypt.Decrypt(xdxml.Element("Dlsx").Value?.ToString(), true),
                        CreationDate = objReadEncrypt.Decrypt(xdxml.Element("Cdx").Value?.ToString(), true),
                        JobSummary = objReadEncrypt.Decrypt(xdxml.Element("Jsx").Value, true)
                       ?.ToString()
                    };
                    return JobScheduleInfoobj;
                }
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
            }
            return null;
           
        }
        public string GetSourceType(ref string strErrMsg)
        {
            try
            {
                string strFilePath = CPathHandle.GetJobInfoPath(this.m_cProjectJobId.m_strProjectId, this.m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(strFilePath))
                {
                    CCommonClass.ReadWriteLicenseInfo objReadEncrypt = new ReadWriteLicenseInfo();
                    XDocument xmlDocument = XDocument.Load(strFilePath);
                    // This reads the same Stx value that GetSourceObjectList branches on, so both
                    // agree on whether the sources are folders or files.
                    string strStype = objReadEncrypt.Decrypt(xmlDocument.Root.Element("Stx").Value?.ToString(), true);
                    return strStype;
                }
            }
            catch (Exception ex)
            {
                string strErrorDetails = ex.Message;
            }
            return null;

        }

        public  string GetDestinationType(ref string strErrMsg)
        {
            try
            {
                string strFilePath = CPathHandle.GetJobInfoPath(this.m_cProjectJobId.m_strProjectId, this.m_cProjectJobId.m_strJobId);
                if (System.IO.File.Exists(strFilePath))
                {
                    CCommonClass.ReadWriteLicenseInfo objReadEncrypt = new ReadWriteLicenseInfo();
                    XDocument xmlDocument = XDocument.Load(strFilePath);
                    // The destination type is the decrypted Dtx text, returned as is.
                    string strDtype = objReadEncrypt.Decrypt(xmlDocument.Root.Element("Dtx").Value?.ToString(), true);
                    return strDtype;
                }
            }
            catch (Exception ex)
            {
                string strErrorDetails = ex.Message;
            }
            return null;
        }

        /// <summary>
        /// An MSG/EML job keeps source objects and one destination, not a mapping list.
        /// </summary>
        public List<CLoud_Interfaces.IMapping> GetMappings(ref string strErrMsg)
        {
            // Callers must not ask this factory for mappings; unlike the other readers, this
            // method throws instead of returning null.
            throw new NotSupportedException();
        }
    }
}
