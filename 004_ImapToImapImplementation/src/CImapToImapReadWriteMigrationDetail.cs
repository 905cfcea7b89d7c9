/*
 * Records migration progress for one project, job and session by filling summary and folder-detail
 * records and passing them to the ReadWriteXml writers. Each method builds its record from an
 * IMapping or IFolderInfo, or takes ready values. It then converts the stored session id with
 * Convert.ToInt32 and hands everything to the matching writer. The summary, the folder detail and
 * the temporary folder detail each have write and update calls, the temporary detail can also be
 * removed by folder id, and the job status has its own update. Every method swallows its
 * exceptions, so a failed write leaves no trace for the caller.
 */
using CLoud_Interfaces;
using CCommonClass;
using ReadWriteXml;

namespace ImapToImapImplementation
{
    public class CImapToImapReadWriteMigrationDetail
    {
        /// <summary>
        /// Set once by the constructor. The session id stays a string and is parsed to an int on
        /// every call, so a non-numeric id makes each session-based write fail silently, while a
        /// null id becomes session 0 under Convert.ToInt32's rules.
        /// </summary>
        private volatile string m_strJobId;
        private volatile string m_strProjectId;
        private volatile string m_strSessionId;

        public CImapToImapReadWriteMigrationDetail(string strProjectId, string strJobID, string StrSessionId)
        {
            m_strJobId = strJobID;
            m_strProjectId = strProjectId;
            this.m_strSessionId = StrSessionId;


        }

        /// <summary>
        /// Starts the summary entry for one mapping with status Running and the current local time
        /// as text. The mapping must carry a source object with a folder list and a destination
        /// object; a null anywhere ends in the catch, and nothing is written.
        /// </summary>
        public void WriteMigrationSummary(IMapping Mapping)
        {
            try
            {
                CMigrationSummary cMigrationSummary = new CMigrationSummary();
                cMigrationSummary.SelectedPstPath = Mapping.GetSourceObject().GetName();
                cMigrationSummary.SelectedFolderCount = Mapping.GetSourceObject().GetFolderInfo().Count.ToString();
                cMigrationSummary.StartDateTime = System.DateTime.Now.ToString();
                cMigrationSummary.DestinationUser = Mapping.GetDestinationObject().GetUserEmailId();
                cMigrationSummary.DestinationUserType = "MailboxUser";
                cMigrationSummary.DestinationType = Mapping.GetDestinationObject().GetDestinationType();
                // The detail file name is the source name without its extension, an underscore,
                // the destination user and .xml. For source "a.b.c" and destination "d",
                // Path.GetFileNameWithoutExtension drops ".c", giving "a.b_d.xml".
                cMigrationSummary.MigrationPstDetailPath = System.IO.Path.GetFileNameWithoutExtension(Mapping.GetSourceObject().GetName()) + "_" + Mapping.GetDestinationObject().GetUserEmailId() + ".xml";
                cMigrationSummary.Status = "Running";
                CReadWriteMigrationSummary CReadWriteMigrationSummary = new CReadWriteMigrationSummary();
                CReadWriteMigrationSummary.WriteMigrationSummary(m_strProjectId, m_strJobId, System.Convert.ToInt32(m_strSessionId), cMigrationSummary);
            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
        }

        /// <summary>
        /// Passes all five values unchanged to UpdateMigrationSummary together with this instance's
        /// ids; no checks are made here.
        /// </summary>
        public void updateMigrationSummary(string strSourceName, string Remark, string Status, string PstStatus, string EndTime)
        {
            try
            {
                CReadWriteMigrationSummary CReadWriteMigrationSummary = new CReadWriteMigrationSummary();
                CReadWriteMigrationSummary.UpdateMigrationSummary(m_strProjectId, m_strJobId, System.Convert.ToInt32(m_strSessionId), strSourceName, Remark, Status, PstStatus, EndTime);

            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
        }

        /// <summary>
        /// Adds one folder detail row for the mapping's source name and destination user, taking
        /// TotalItems from the folder's item count at the moment of the call.
        /// </summary>
        public void WriteMigrationSummaryDetail(IFolderInfo folderInfo, IMapping Mapping)
        {
            try
            {
                CMigratingFolderDetail cMigratingFolderDetail = new CMigratingFolderDetail();
                cMigratingFolderDetail.SourcePstPath = Mapping.GetSourceObject().GetName();
                cMigratingFolderDetail.SourceFolder = folderInfo.getFolderName();
                cMigratingFolderDetail.SourceFolderId = folderInfo.getFolderId();
                cMigratingFolderDetail.TotalItems = folderInfo.getFolderItemCount().ToString();
                cMigratingFolderDetail.destinationUser = Mapping.GetDestinationObject().GetUserEmailId();

                CReadWriteMigrationSummaryDetail CReadWriteMigrationSummaryDetail = new CReadWriteMigrationSummaryDetail();
                CReadWriteMigrationSummaryDetail.WriteMigrationSummaryDetail(m_strProjectId, m_strJobId, System.Convert.ToInt32(m_strSessionId), cMigratingFolderDetail);

            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }

        }

        /// <summary>
        /// Builds a partial record: Name and destinationFolder both get strDestinationFolder, and
        /// TotalItems stays null unless iTotalItems is passed. FileName goes to the writer
        /// alongside the record. A null FolderInfo throws on getFolderId, and nothing is written.
        /// </summary>
        public void UpdateMigrationSummaryDetail(string strRemark, string strStatus, string FileName, int iProcessedItems, IFolderInfo FolderInfo, string strDestinationFolder, int FilteredItems, string iTotalItems = null)
        {
            try
            {
                var CMigratingFolderDetail = new CMigratingFolderDetail();
                CMigratingFolderDetail.Remark = strRemark;
                CMigratingFolderDetail.status = strStatus;
                CMigratingFolderDetail.ProcessedItems = iProcessedItems.ToString();
                CMigratingFolderDetail.destinationFolder = strDestinationFolder;
                CMigratingFolderDetail.Name = strDestinationFolder;
                CMigratingFolderDetail.SourceFolderId = FolderInfo.getFolderId();
                CMigratingFolderDetail.FilteredItems = FilteredItems.ToString();
                CMigratingFolderDetail.SourceFolder = FolderInfo.getFolderName();
                CMigratingFolderDetail.TotalItems = iTotalItems?.ToString();

                CReadWriteMigrationSummaryDetail CReadWriteMigrationSummaryDetail = new CReadWriteMigrationSummaryDetail();
                CReadWriteMigrationSummaryDetail.UpdateMigrationSummaryDetail(m_strProjectId, m_strJobId,
                    System.Convert.ToInt32(m_strSessionId), CMigratingFolderDetail, FileName);

            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
        }

        /// <summary>
        /// Fills the same fields as WriteMigrationSummaryDetail except TotalItems, and sends the
        /// record to the temporary detail writer.
        /// </summary>
        public void WriteTempMigrationSummaryDetail(IFolderInfo folderInfo, IMapping mapping)
        {
            try
            {
                CMigratingFolderDetail cMigratingFolderDetail = new CMigratingFolderDetail();
                cMigratingFolderDetail.SourcePstPath = mapping.GetSourceObject().GetName();
                cMigratingFolderDetail.SourceFolder = folderInfo.getFolderName();
                cMigratingFolderDetail.SourceFolderId = folderInfo.getFolderId();
                cMigratingFolderDetail.destinationUser = mapping.GetDestinationObject().GetUserEmailId();

                CReadWriteTempMigrationSummaryDetails CReadWriteMigrationSummaryDetail = new CReadWriteTempMigrationSummaryDetails();
                CReadWriteMigrationSummaryDetail.WriteTempMigrationSummaryDetails(m_strProjectId, m_strJobId, System.Convert.ToInt32(m_strSessionId), cMigratingFolderDetail);

            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
        }

        /// <summary>
        /// Optional values default to null and are forwarded as null. The writer takes entryId,
        /// status, processed items and remark in a different order from this method's parameters,
        /// so keep that mapping intact when editing.
        /// </summary>
        public void UpdateTempMigrationSummaryDetail(string strRemark, string strStatus, string iProcessedItems, string entryId, string strDestinationFolder = null, string FilteredItems = null, string totalitem = null)
        {
            try
            {
                CReadWriteTempMigrationSummaryDetails CReadWriteTempMigrationSummaryDetails = new CReadWriteTempMigrationSummaryDetails();

                CReadWriteTempMigrationSummaryDetails.UpdateTempMigrationSummaryDetail(m_strProjectId, m_strJobId, System.Convert.ToInt32(m_strSessionId), entryId, strStatus, iProcessedItems, strRemark, strDestinationFolder, FilteredItems, totalitem);
            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
        }

        /// <summary>
        /// Removes the temporary detail node for the given folder id within this session.
        /// </summary>
        public void RemoveTempMigrationSummaryDetail(string strfolderId)
        {
            try
            {
                CReadWriteTempMigrationSummaryDetails CReadWriteTempMigrationSummaryDetails = new CReadWriteTempMigrationSummaryDetails();

                CReadWriteTempMigrationSummaryDetails.DeleteTempMigrationSummaryDetailNode(m_strProjectId, m_strJobId, System.Convert.ToInt32(m_strSessionId), strfolderId);
            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
        }

        /// <summary>
        /// Job status is keyed by project and job only; the session id is not used here, so a bad
        /// session id does not block this update.
        /// </summary>
        public void updateJobStatus(CCommonClass.EnumJobState enumJobState)
        {
            try
            {
                CReadWriteJobStatus cReadWriteJobStatus = new CReadWriteJobStatus();
                cReadWriteJobStatus.WriteOrUpdateJobStatus(enumJobState, m_strProjectId, m_strJobId);
            }
            catch (System.Exception ex)
            {
                string aa = ex.Message;
            }
        }
    }
}
