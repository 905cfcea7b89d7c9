/*
 * Serializes one migration job's settings into an XML file for a given project and job. The single
 * method reads the job details and builds a fixed tree of elements: the job type, the source and
 * destination types, the module name, each source-to-destination mailbox mapping with its
 * credentials and folders, the source filter and the schedule info. It then saves that tree under
 * a path derived from the two ids. Most values pass through ReadWriteLicenseInfo encryption before
 * becoming element text, while the filter's check values are written as they are. Any failure is
 * rethrown to the caller.
 */
using CCommonClass;
using CLoud_Interfaces;
using ReadWriteXml;
using System;
using System.Linq;
using System.Xml.Linq;

namespace ImapToImapImplementation
{
   public class CImapToImapJobInfoWriter : IJobInfoWriter
    {
        /// <summary>
        /// Each part is built first and then appended under the root JIx in the order listed there.
        /// Element names are short codes, so anything reading this file has to use the same names
        /// and nesting.
        /// </summary>
        public  void writeXml(CjobInformationDetails informationDetails, CProjectJobId projectJobId)
        {
            // One ReadWriteLicenseInfo instance serves every field. It is created outside the try,
            // so a failure in its constructor never reaches the catch block.
            ReadWriteLicenseInfo lreadWrite = new ReadWriteLicenseInfo();
            try
            {
                // Header values are encrypted with Encrypt and the true flag. jobType is first
                // turned to text with ToString.
                XElement lMigrationTypeName = new XElement("Jtx", lreadWrite.Encrypt(informationDetails.jobType.ToString(), true));
                XElement lSourceTypeName = new XElement("Stx", lreadWrite.Encrypt(informationDetails.SourceType, true));
                XElement lDestinationTypeName = new XElement("Dtx", lreadWrite.Encrypt(informationDetails.DestinationType, true));
                XElement lTempModuleName = new XElement("Tmx", lreadWrite.Encrypt(informationDetails.TempModuleName,true));
                // The mapping details and the filter are read through their interfaces, so the
                // IMAP to Office 365 writer shares this layout.
                IMappingDetails lMappingDetails = informationDetails.mappingDetails;

                // The LINQ queries are enumerated while the XElement constructors run, so an
                // exception from any getter is raised here, inside the try. An empty mapping list
                // gives an IMD element with no IM children. A source with no folders gives an
                // empty ISSF.
                XElement lMappingList = null;
                        // Passwords go through lreadWrite.Encrypt while every other mailbox field
                        // uses the AES EncryptString, so a reader must decrypt each element with the same
                        // routine that wrote it.
                        lMappingList = new XElement("IMD", from rootObject in lMappingDetails.GetMappingList()
                            select  new XElement("IM",
                                new XElement("IS", new XElement("ISU", lreadWrite.EncryptString(rootObject.GetSourceObject().GetName())),
                                            new XElement("ISUC", new XElement("ISUCH", lreadWrite.EncryptString(rootObject.GetSourceObject().GetSourceCredtional().GetHostName())),
                                                new XElement("ISUCU", lreadWrite.EncryptString(rootObject.GetSourceObject().GetSourceCredtional().GetUserEmail())),
                                                    new XElement("ISUCP", lreadWrite.Encrypt(rootObject.GetSourceObject().GetSourceCredtional().GetPassword(),true)),
                                                        new XElement("ISUCPT", lreadWrite.EncryptString(rootObject.GetSourceObject().GetSourceCredtional().GetPort()))),
                                                            new XElement("ISSF", from FolderObject in rootObject.GetSourceObject().GetFolderInfo()
                                                                                 select new XElement("ISF", new XElement("IFN", lreadWrite.EncryptString(FolderObject.getFolderName())),
                                                                                     new XElement("IFP", lreadWrite.EncryptString(FolderObject.getFolderPath())),
                                                                                        new XElement("IFID", lreadWrite.EncryptString(FolderObject.getFolderId()))))),
                                new XElement("ID", new XElement("IDU", lreadWrite.EncryptString(rootObject.GetDestinationObject().GetUserEmailId())),
                                    new XElement("IDUC", new XElement("IDUCU", lreadWrite.EncryptString(rootObject.GetDestinationObject().GetDestinationCredtional().GetUserEmail())),
                                    new XElement("IDUCH", lreadWrite.EncryptString(rootObject.GetDestinationObject().GetDestinationCredtional().GetHostName())),
                                    new XElement("IDUCPT",lreadWrite.EncryptString(rootObject.GetDestinationObject().GetDestinationCredtional().GetPort())),
                                    new XElement("IDUCP",lreadWrite.Encrypt(rootObject.GetDestinationObject().GetDestinationCredtional().GetPassword(),true))))));
                // Dates and the timeout are turned to text with their parameterless ToString
                // before EncryptString, so the stored text follows that type's default format. The
                // check values Dfx, BSfwhx, BSEFx, BSDFx and BSix are stored without encryption.
                // The null-conditional call passes null to EncryptString when no separate folder
                // is set.
                XElement lFilterOptionsDetails = new XElement("fix",
                         new XElement("Dfx", informationDetails.sourceFilter.GetDateModificationCheck()),
                                    new XElement("Dsdx", lreadWrite.EncryptString(informationDetails.sourceFilter.GetStartDate().ToString())),
                                    new XElement("Dedx", lreadWrite.EncryptString(informationDetails.sourceFilter.GetEndDate().ToString())),
                                    new XElement("Sotox", lreadWrite.EncryptString(informationDetails.sourceFilter.GetTimeOut().ToString())),
                                    new XElement("BSfwhx", informationDetails.sourceFilter.GetFullHirerachySeparateCheck()),
                                    new XElement("Sfnwhx", lreadWrite.EncryptString(informationDetails.sourceFilter.GetFullHirerachySepratefolder()?.ToString())),
                                    new XElement("BSEFx", informationDetails.sourceFilter.GetEmptyFolder()),
                                    new XElement("BSDFx", informationDetails.sourceFilter.GetDeletedFolder()),
                            new XElement("BSix", informationDetails.sourceFilter.GetSkipIncrementalCheck())
                    );
                // Schedule fields use Encrypt with the true flag, like the header values.
                XElement lScheduleInfo = new XElement("JsIx",
                new XElement("Dlsx", lreadWrite.Encrypt(informationDetails.jobScheduleInfo.DeleteStatus,true)),
                new XElement("Cdx", lreadWrite.Encrypt(informationDetails.jobScheduleInfo.CreationDate,true)),
                new XElement("Jsx", lreadWrite.Encrypt(informationDetails.jobScheduleInfo.JobSummary,true)));
                XDocument lDoc = new XDocument(
                    
                            new XElement("JIx", lMigrationTypeName, lSourceTypeName, lDestinationTypeName, lTempModuleName, lMappingList, lFilterOptionsDetails,  lScheduleInfo));
                        // The path depends only on the project and job ids, so writing the same
                        // job again targets the same file.
                        string lPath = CPathHandle.GetJobInfoPath(projectJobId.m_strProjectId, projectJobId.m_strJobId);

                // XDocument.Save creates the file, or overwrites an existing one at that path.
                lDoc.Save(lPath);
            }
            catch (Exception lException)
            {
                // Exceptions are rethrown, so a failed cast, a null credential or an unwritable
                // path reach the caller, and the previous job file, or none, stays in place.
                string verr = lException.Message;
                // A bare throw keeps the original exception type and stack trace for the caller.
                throw;
            }
        }
    }
}
