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
        public  void writeXml(CjobInformationDetails informationDetails, CProjectJobId projectJobId)
        {
            ReadWriteLicenseInfo lreadWrite = new ReadWriteLicenseInfo();
            try
            {
                // Element names are short codes that the job reader must match exactly, so
                // renaming one breaks loading of saved jobs.
                XElement lMigrationTypeName = new XElement("Jtx", lreadWrite.Encrypt(informationDetails.jobType.ToString(), true));
                XElement lSourceTypeName = new XElement("Stx", lreadWrite.Encrypt(informationDetails.SourceType, true));
                XElement lDestinationTypeName = new XElement("Dtx", lreadWrite.Encrypt(informationDetails.DestinationType, true));
                XElement lTempModuleName = new XElement("Tmx", lreadWrite.Encrypt(informationDetails.TempModuleName,true));
                // The cast assumes mappingDetails is a CImaptoImapMappingDetails; any other
                // mapping type throws InvalidCastException here, which the catch below swallows,
                // so no file is written.
                CImaptoImapMappingDetails lMappingDetails = (CImaptoImapMappingDetails)informationDetails.mappingDetails;

                XElement lMappingList = null;
                        // Passwords go through lreadWrite.Encrypt while every other mailbox field
                        // uses CAESEncryption, so a reader must decrypt each element with the same
                        // routine that wrote it.
                        lMappingList = new XElement("IMD", from rootObject in lMappingDetails.GetMappingList()
                            select  new XElement("IM",
                                new XElement("IS", new XElement("ISU", CAESEncryption.EncryptString(rootObject.GetSourceObject().GetName())),
                                            new XElement("ISUC", new XElement("ISUCH", CAESEncryption.EncryptString(rootObject.GetSourceObject().GetSourceCredtional().GetHostName())),
                                                new XElement("ISUCU", CAESEncryption.EncryptString(rootObject.GetSourceObject().GetSourceCredtional().GetUserEmail())),
                                                    new XElement("ISUCP", lreadWrite.Encrypt(rootObject.GetSourceObject().GetSourceCredtional().GetPassword(),true)),
                                                        new XElement("ISUCPT", CAESEncryption.EncryptString(rootObject.GetSourceObject().GetSourceCredtional().GetPort()))),
                                                            new XElement("ISSF", from FolderObject in rootObject.GetSourceObject().GetFolderInfo()
                                                                                 select new XElement("ISF", new XElement("IFN", CAESEncryption.EncryptString(FolderObject.getFolderName())),
                                                                                     new XElement("IFP", CAESEncryption.EncryptString(FolderObject.getFolderPath())),
                                                                                        new XElement("IFID", CAESEncryption.EncryptString(FolderObject.getFolderId()))))),
                                new XElement("ID", new XElement("IDU", CAESEncryption.EncryptString(rootObject.GetDestinationObject().GetUserEmailId())),
                                    new XElement("IDUC", new XElement("IDUCU", CAESEncryption.EncryptString(rootObject.GetDestinationObject().GetDestinationCredtional().GetUserEmail())),
                                    new XElement("IDUCH", CAESEncryption.EncryptString(rootObject.GetDestinationObject().GetDestinationCredtional().GetHostName())),
                                    new XElement("IDUCPT",CAESEncryption.EncryptString(rootObject.GetDestinationObject().GetDestinationCredtional().GetPort())),
                                    new XElement("IDUCP",lreadWrite.Encrypt(rootObject.GetDestinationObject().GetDestinationCredtional().GetPassword(),true))))));
                // Each filter getter casts sourceFilter to CImapToImapFilter again; a different
                // filter type makes the whole save fail silently through the catch.
                XElement lFilterOptionsDetails = new XElement("fix",
                         new XElement("Dfx", ((CImapToImapFilter)informationDetails.sourceFilter).GetDateModificationCheck()),
                                    new XElement("Dsdx", CAESEncryption.EncryptString(((CImapToImapFilter)informationDetails.sourceFilter).GetStartDate().ToString())),
                                    new XElement("Dedx", CAESEncryption.EncryptString(((CImapToImapFilter)informationDetails.sourceFilter).GetEndDate().ToString())),
                                    new XElement("Sotox", CAESEncryption.EncryptString(((CImapToImapFilter)informationDetails.sourceFilter).GetTimeOut().ToString())),
                                    new XElement("BSfwhx", ((CImapToImapFilter)informationDetails.sourceFilter).GetFullHirerachySeparateCheck()),
                                    new XElement("Sfnwhx", CAESEncryption.EncryptString(((CImapToImapFilter)informationDetails.sourceFilter).GetFullHirerachySepratefolder()?.ToString())),
                                    new XElement("BSEFx", ((CImapToImapFilter)informationDetails.sourceFilter).GetEmptyFolder()),
                                    new XElement("BSDFx", ((CImapToImapFilter)informationDetails.sourceFilter).GetDeletedFolder()),
                            new XElement("BSix", ((CImapToImapFilter)informationDetails.sourceFilter).GetSkipIncrementalCheck())
                    );
                XElement lScheduleInfo = new XElement("JsIx",
                new XElement("Dlsx", lreadWrite.Encrypt(informationDetails.jobScheduleInfo.DeleteStatus,true)),
                new XElement("Cdx", lreadWrite.Encrypt(informationDetails.jobScheduleInfo.CreationDate,true)),
                new XElement("Jsx", lreadWrite.Encrypt(informationDetails.jobScheduleInfo.JobSummary,true)));
                // The document is built in full before anything is written, so a failure while
                // building it never leaves a partial file.
                XDocument lDoc = new XDocument(
                    
                            new XElement("JIx", lMigrationTypeName, lSourceTypeName, lDestinationTypeName, lTempModuleName, lMappingList, lFilterOptionsDetails,  lScheduleInfo));
                        string lPath = CPathHandle.GetJobInfoPath(projectJobId.m_strProjectId, projectJobId.m_strJobId);

                // Save overwrites any existing job info file for this project and job id.
                lDoc.Save(lPath);
            }
            catch (Exception lException)
            {
                // Every exception is swallowed and the caller gets no signal, so a failed cast, a
                // null credential or an unwritable path all leave the previous job file, or none,
                // in place.
                string verr = lException.Message;
            }
        }
    }
}
