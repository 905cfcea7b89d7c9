/*
 * Writes one job's settings to an XML file for that project and job. It reads from
 * CjobInformationDetails the job, source and destination types, the source object paths, the
 * destination credentials and user, the filter options and the schedule info. Most values are
 * encrypted through one ReadWriteLicenseInfo instance, and all are placed under short-named
 * elements below a JIx root. The mapping details, credentials, destination object and filter must
 * be this module's concrete classes, or the casts throw. The document is saved to the path that
 * ReadWriteXml.CPathHandle.GetJobInfoPath returns for the project and job ids.
 */
using CCommonClass;
using System.Xml.Linq;
using System.Linq;
using CLoud_Interfaces;


namespace MsgToOffice365Implementation
{
    public class CMsgToOfficeJobInfoWriter : IJobInfoWriter
    {
        public void writeXml(CjobInformationDetails informationDetails, CProjectJobId projectJobId)
        {
           
            ReadWriteLicenseInfo licenenEncryptor = new ReadWriteLicenseInfo();
            try
            {
                // The job type is turned to text with ToString before it is encrypted, so the file
                // holds its name rather than a number.
                XElement encryptjobType = new XElement("Jtx", licenenEncryptor.Encrypt(informationDetails.jobType.ToString(), true));
                XElement encryptSourceType = new XElement("Stx", licenenEncryptor.Encrypt(informationDetails.SourceType, true));
                XElement encryptDestinationType = new XElement("Dtx", licenenEncryptor.Encrypt(informationDetails.DestinationType, true));
                
                CMsgToOffice365MappingDetails Mappingdetails = (CMsgToOffice365MappingDetails)informationDetails.mappingDetails;
                // Sourceobject stays null when SourceType is neither "Folder" nor "File"; the
                // comparison is case-sensitive. XElement ignores null content, so in that case the
                // JIx root is written without a Sox element.
                XElement Sourceobject = null;
                if (informationDetails.SourceType == "Folder")
                {
                    // Every source object must be a CSource_FolderObject here, or a
                    // CSource_FileObject in the branch below. Any other type throws
                    // InvalidCastException, which the catch at the end of this method passes on to the caller.
                    Sourceobject = new XElement("Sox", Mappingdetails.GetsourceObjectList().Select(rootObject => new XElement("Fpx", licenenEncryptor.Encrypt(((CSource_FolderObject)rootObject).GetPath(), true))));
                }
                else if (informationDetails.SourceType == "File")
                {
                    // The XElement constructor enumerates the Select right away, so each path is
                    // cast and encrypted here, giving one Fpx element per source object in list
                    // order.
                    Sourceobject = new XElement("Sox", Mappingdetails.GetsourceObjectList().Select(rootObject => new XElement("Fpx", licenenEncryptor.Encrypt(((CSource_FileObject)rootObject).GetPath(), true))));
                }

                // The credentials are fetched and cast separately for each of the client id,
                // secret and tenant id, and each value is encrypted on its own.
                XElement DestinationCredentialsEncrypt = new XElement("Dcx", 
                    new XElement("cix", licenenEncryptor.Encrypt(((CDestination_CredtionalObject)Mappingdetails.GetDestinationCredtionals()).GetClientId(), true)),
                    new XElement("csx", licenenEncryptor.Encrypt(((CDestination_CredtionalObject)Mappingdetails.GetDestinationCredtionals()).GetClientSecret(), true)),
                    new XElement("tix", licenenEncryptor.Encrypt(((CDestination_CredtionalObject)Mappingdetails.GetDestinationCredtionals()).GetTenantId(), true))
                    );

                // The destination user's name, email id and user id are each encrypted into their
                // own child element under dox.
                XElement DestinationObjectEncrypt = new XElement("dox", 
                    new XElement("unx", licenenEncryptor.Encrypt(((CDestination_Office365Object)Mappingdetails.GetDestinationObject()).GetUserName(),true)),
                    new XElement("uex", licenenEncryptor.Encrypt(((CDestination_Office365Object)Mappingdetails.GetDestinationObject()).GetUserEmailId(),true)),
                    new XElement("uid", licenenEncryptor.Encrypt(((CDestination_Office365Object)Mappingdetails.GetDestinationObject()).GetUserId(),true))
                    );

                // The five Boolean flags (Dfx, BSfwhx, BSfwohx, BSfamx, BSix) are written as plain
                // true/false text. The dates, the timeout and the folder names are encrypted text.
                // DateTime.ToString() uses the current culture, so the stored date format follows
                // the culture that is active when the file is written.
                XElement sourceFilterEncrypt = new XElement("fix",
                    new XElement("Dfx", ((CSource_FilterObject)informationDetails.sourceFilter).GetDateModificationCheck()),
                    new XElement("Dsdx", licenenEncryptor.Encrypt(((CSource_FilterObject)informationDetails.sourceFilter).GetStartDate().ToString(), true)),
                    new XElement("Dedx", licenenEncryptor.Encrypt(((CSource_FilterObject)informationDetails.sourceFilter).GetEndDate().ToString(), true)),
                    new XElement("Sotox", licenenEncryptor.Encrypt(((CSource_FilterObject)informationDetails.sourceFilter).GetTimeOut().ToString(), true)),
                    new XElement("BSfwhx", ((CSource_FilterObject)informationDetails.sourceFilter).GetFullHirerachySeparateCheck()),
                    new XElement("Sfnwhx", licenenEncryptor.Encrypt(((CSource_FilterObject)informationDetails.sourceFilter).GetFullHirerachySepratefolder()?.ToString(), true)),
                    new XElement("BSfwohx", ((CSource_FilterObject)informationDetails.sourceFilter).GetWithoutFullHirerachySeparateCheck()),
                    new XElement("Sfnwohx", licenenEncryptor.Encrypt(((CSource_FilterObject)informationDetails.sourceFilter).GetWithoutFullHirerachySepratefolder()?.ToString(), true)),
                    new XElement("BSfamx", ((CSource_FilterObject)informationDetails.sourceFilter).GetIsAllMailSeprateFolderCheck()),
                    new XElement("Sfalmx", licenenEncryptor.Encrypt(((CSource_FilterObject)informationDetails.sourceFilter).GetIsAllMailSeprateFolderName()?.ToString(), true)),
                    new XElement("BSix", ((CSource_FilterObject)informationDetails.sourceFilter).GetSkipIncrementalCheck()));

                // The three schedule strings are encrypted as they are, without any parsing or
                // conversion.
                XElement jobscheduleinfoEncrypt = new XElement("JsIx",
                                   new XElement("Dlsx", licenenEncryptor.Encrypt(informationDetails.jobScheduleInfo.DeleteStatus, true)),
                                   new XElement("Cdx", licenenEncryptor.Encrypt(informationDetails.jobScheduleInfo.CreationDate, true)),
                                   new XElement("Jsx", licenenEncryptor.Encrypt(informationDetails.jobScheduleInfo.JobSummary, true))
                                   );

                XDocument jobDoc = new XDocument(
                new XElement("JIx",
                encryptjobType,
                encryptSourceType,
                encryptDestinationType,
                Sourceobject,
                DestinationCredentialsEncrypt,
                DestinationObjectEncrypt,
                sourceFilterEncrypt,
                jobscheduleinfoEncrypt
                )
               );
                // The path depends only on the project id and the job id, so writing the same job
                // again targets the same file.
                string JobInfoPath = ReadWriteXml.CPathHandle.GetJobInfoPath(projectJobId.m_strProjectId, projectJobId.m_strJobId);
                // XDocument.Save creates the file or overwrites an existing one at that path.
                jobDoc.Save(JobInfoPath);
            }
            catch (System.Exception ex)
            {
                // Exceptions are rethrown, so the method returns normally only when the
                // file was saved.
                string strException = ex.Message;
                throw;
            }
            
        }
    }
}
