/*
 * Shows a read-only summary of one saved migration job, identified by project id, job id and
 * service name. On load it first rearranges the filter panels for the service, then reads the
 * job's mappings and filters through that service's job factory or, for PST/OST to Office 365,
 * from the job's JSON file. The data is copied into the mapping grid and into the filter controls,
 * which the designer creates disabled, so the user can only look at them. Each mapping row keeps
 * its mapping object in its Tag, and clicking that row's "Selected Folders" button opens a dialog
 * listing the folders chosen for that source. Every method catches its own exceptions and writes
 * them to the shared logger, so a failure leaves part of the form empty instead of closing it.
 */
using PstToOffice365Implementation;
using ProjectAttributes;
using CCommonClass;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using ReadWriteXml;
using CLoud_Interfaces;
using ImapToOffice365Implementation;
using MsgToOffice365Implementation;
using ImapToImapImplementation;

namespace RensaTec
{
    public partial class CJobDetailForm : Form
    {
        /// <summary>
        /// Filled only on the PST/OST to Office 365 path by GetPstToOffice365; showMapping and
        /// showFilters read it afterwards, and it stays null for the other services.
        /// </summary>
        CJobInfoDetail m_JobInfoDetail;
        /// <summary>
        /// Project and job ids passed to the job factories and to the JSON path lookup to find the
        /// saved job.
        /// </summary>
        private string m_ProjectId;
        private string m_JobId;
        /// <summary>
        /// Service name compared case-insensitively with the CConstant.Service values to pick the
        /// layout, the loader and the folder-click handling.
        /// </summary>
        private string m_CloudService;

        CProjectAttribute m_projectAttribute = null;

        /// <summary>
        /// Stores the ids and service name that CJobDetailForm_Load later uses to load the job;
        /// nothing is read from disk until the form loads.
        /// </summary>
        public CJobDetailForm(string ProjectId, string JobId, string CloudService)
        {
            m_ProjectId = ProjectId;
            m_JobId = JobId;
            m_CloudService = CloudService;
            m_projectAttribute = CProjectAttribute.GetObject();
            this.Text = m_projectAttribute.GetWizardTitle() + "( Job Details )";

            InitializeComponent();
        }

        /// <summary>
        /// ChangeView runs first so that the layout, and for IMAP to IMAP the hidden
        /// destination-type column, is set before any rows or values are filled in.
        /// </summary>
        private void CJobDetailForm_Load(object sender, EventArgs e)
        {
            try
            {
                ChangeView();

                // For PST/OST the three calls must stay in this order, because showMapping and
                // showFilters read m_JobInfoDetail, which GetPstToOffice365 assigns. Each catches
                // its own exceptions, so a failure in one does not stop the next.
                if (m_CloudService.ToLower() == CConstant.Service.PSTOST_To_OFFICE365.ToLower())
                {
                    GetPstToOffice365();
                    showMapping();
                    showFilters();
                }
                else if (m_CloudService.ToLower() == CConstant.Service.MSGEML_To_OFFICE365.ToLower())
                {
                    GetMsgToOffice365();
                }
                else if (m_CloudService.ToLower() == CConstant.Service.IMAP_To_OFFICE365.ToLower())
                {
                    GetImapToOffice365();
                }
                else if (m_CloudService.ToLower() == CConstant.Service.IMAP_To_IMAP.ToLower())
                {
                    // A service matching none of the four names loads nothing, leaving the grid
                    // empty and every filter control at its designer default.
                    GetImapToImap();
                }


            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                // After the loop ex points at the innermost exception, so the stack trace written
                // is that of the innermost exception, followed by the current time.
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Loads an IMAP to IMAP job and fills the form with the same routine as IMAP to Office
        /// 365, because both factories return mappings and a source filter through the same
        /// interfaces.
        /// </summary>
        private void GetImapToImap()
        {
            try
            {
                string strErrorMessage = string.Empty;
                CImapToImapJobfactory objEdit = new CImapToImapJobfactory(new CProjectJobId(m_ProjectId, m_JobId, ""));
                List<IMapping> mappings = objEdit.GetMappings(ref strErrorMessage);
                ISourceFilter sourceFilter = objEdit.GetSourceFilter(ref strErrorMessage);
                showImaptoO365(mappings, sourceFilter);
            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Reads the job's mapping list and source filter from the IMAP to Office 365 job factory,
        /// then hands both to showImaptoO365 for display.
        /// </summary>
        private void GetImapToOffice365()
        {
            try
            {
                string strErrorMessage = string.Empty;
                CImapToO365Jobfactory objEdit = new CImapToO365Jobfactory(new CProjectJobId(m_ProjectId, m_JobId, ""));
                List<IMapping> mappings = objEdit.GetMappings(ref strErrorMessage);
                ISourceFilter sourceFilter = objEdit.GetSourceFilter(ref strErrorMessage);
                showImaptoO365(mappings, sourceFilter);
            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Fills the grid with one row per mapping and sets the filter controls from the source
        /// filter. Rows are cleared first so the grid holds only this job's mappings.
        /// </summary>
        private void showImaptoO365(List<IMapping> mappings, ISourceFilter sourceFilter)
        {
            try
            {
                datagridviewMapping.Rows.Clear();
                this.datagridviewMapping.Columns[0].HeaderText = "Selected Mailbox(es)";

                foreach (IMapping m in mappings)
                {
                    // A separate try for each mapping means a mapping that throws while its name,
                    // e-mail or type is read is logged and skipped, and the remaining mappings are
                    // still listed.
                    try
                    {
                        string[] r = { m.GetSourceObject().GetName(), m.GetDestinationObject().GetUserEmailId(), m.GetDestinationObject().GetDestinationType() };
                        int counter_ = datagridviewMapping.Rows.Add(r);
                        // The mapping object is kept in the row's Tag because
                        // datagridviewMapping_CellClick casts it back to IMapping to list that
                        // row's folders.
                        datagridviewMapping.Rows[counter_].Tag = m;
                    }
                    catch (Exception ex)
                    {
                        string strerrormsg = ex.Message;
                        while (ex.InnerException != null)
                        { strerrormsg += ex.Message; ex = ex.InnerException; }
                        CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
                    }
                }

                // The dates are set only when the date check is on; otherwise the pickers keep
                // their default values and the Date Filter box stays unchecked.
                if (sourceFilter.GetDateModificationCheck() == true)
                {
                    this.CbDateTime.Checked = true;
                    this.dateTimePickerstart.Value = sourceFilter.GetStartDate();
                    this.dateTimePickerEnd.Value = sourceFilter.GetEndDate();
                }

                this.cbExcludeEmptyfolders.Checked = sourceFilter.GetEmptyFolder();
                this.cbExcludeDeletedFolders.Checked = sourceFilter.GetDeletedFolder();
             
                this.cbSkipIncremental.Checked = sourceFilter.GetSkipIncrementalCheck();
                this.cbSelectSeparatefolder.Checked = sourceFilter.GetFullHirerachySeparateCheck();
                this.tbSepratefoldertext.Text = sourceFilter.GetFullHirerachySepratefolder();



                // A zero timeout leaves the combo box empty. Otherwise the value gets "minutes"
                // appended with no space, so a timeout of 30 shows as "30minutes", and it becomes
                // the box's only item, which is why index 0 selects it.
                if (sourceFilter.GetTimeOut() != 0)
                {
                    string strTime = sourceFilter.GetTimeOut().ToString() + "minutes";

                    this.dpDownloadingTime.Items.Add(strTime);
                    this.dpDownloadingTime.SelectedIndex = 0;
                    this.dpDownloadingTime.Enabled = false;
                }
            }

            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Hides the panels that do not apply to the service and moves the rest up to close the
        /// gaps. The designer places the folder panel at y 395, the item-type panel at 464 and the
        /// timeout panel at 532.
        /// </summary>
        private void ChangeView()
        {
            try
            {
                if (m_CloudService.ToLower() == CConstant.Service.PSTOST_To_OFFICE365.ToLower())
                {
                    // PST/OST has no folder panel, so the item-type panel moves into its slot at
                    // 395 and the timeout panel into the item-type slot at 464.
                    folderpanelmsgeml.Visible = false;
                    itemtypepanel.Location = new Point(15, 395);
                    increpanel.Location = new Point(15, 464);
                }
                else if (m_CloudService.ToLower() == CConstant.Service.MSGEML_To_OFFICE365.ToLower())
                {
                    // MSG/EML keeps the folder panel at 395 and drops the item-type panel, so the
                    // timeout panel moves up to 464. The same separate-folder check box is
                    // relabelled for the full-hierarchy option.
                    itemtypepanel.Visible = false;
                    increpanel.Location = new Point(15, 464);
                    cbExcludeEmptyfolders.Visible = false;
                    cbExcludeDeletedFolders.Visible = false;
                    cbSelectSeparatefolder.Text = "Migrate with full hirerachy in separate folder";
                }
                else if (m_CloudService.ToLower() == CConstant.Service.IMAP_To_OFFICE365.ToLower())
                {
                    itemtypepanel.Visible = false;
                    folderpanelmsgeml.Visible = false;
                    // With both middle panels hidden, the timeout panel moves straight up to 395,
                    // just below the separate-folder row.
                    increpanel.Location = new Point(15, 395);
                }
                else if (m_CloudService.ToLower() == CConstant.Service.IMAP_To_IMAP.ToLower())
                {
                    // Column 2 is the destination-type column, which is hidden for IMAP to IMAP.
                    this.datagridviewMapping.Columns[2].Visible = false; 
                    itemtypepanel.Visible = false;
                    folderpanelmsgeml.Visible = false;
                    increpanel.Location = new Point(15, 395);
                }


            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Gets the source type, destination account, source list and filter from the MSG/EML job
        /// factory and passes them to ShowJob. The objects created first are replaced by the
        /// factory's return values before they are used.
        /// </summary>
        private void GetMsgToOffice365()
        {
            try
            {
                string strErrorMessage = string.Empty;

                IDestinationObject office365Object =new CDestination_Office365Object();
                List<ISourceObject> sourceObjectList = new List<ISourceObject>();
                ISourceFilter sourceFilter = new CSource_FilterObject();

                CMsgToOffice365JobFactory objEdit = new CMsgToOffice365JobFactory(new CProjectJobId(m_ProjectId, m_JobId, ""));

                string strSourceType = objEdit.GetSourceType(ref strErrorMessage);
                office365Object = objEdit.GetDestinationObject(ref strErrorMessage);
                sourceObjectList = objEdit.GetSourceObjectList(ref strErrorMessage);
                sourceFilter = objEdit.GetSourceFilter(ref strErrorMessage);



                ShowJob(strSourceType, office365Object, sourceObjectList, sourceFilter);


            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Lists the MSG/EML sources, all going to the one destination account, and copies the
        /// filter values into the controls.
        /// </summary>
        private void ShowJob(string strSourceType, IDestinationObject office365Object, List<ISourceObject> sourceObjectList, ISourceFilter sourceFilter)
        {
            try
            {

                datagridviewMapping.Rows.Clear();
                this.datagridviewMapping.Columns[0].HeaderText = "Selected MSG/EML folder/files";
                this.datagridviewMapping.Columns[1].HeaderText = "Destination User";
                // Column 3 is the "Selected Folders" button column. It is hidden here, and
                // datagridviewMapping_CellClick has no MSG/EML branch, so these rows never open
                // the folder dialog.
                this.datagridviewMapping.Columns[3].Visible = false;
                
                string strDestinationValue = office365Object.GetUserEmailId();

                foreach (ISourceObject Source in sourceObjectList)
                {
                    string strSourcePath;

                    // A source type of "folder", in any letter case, treats every source as a
                    // folder object, and any other type treats every source as a file object. If a
                    // source is not of the cast type, the cast throws, the outer catch logs it,
                    // and the rest of the rows and all of the filter values are skipped.
                    if (strSourceType.ToLower() == "folder")
                    {
                        strSourcePath = ((CSource_FolderObject)Source).GetPath();
                    }
                    else
                    {
                        strSourcePath = ((CSource_FileObject)Source).GetPath();
                    }


                    // The third column always shows "Mailbox". These rows get no Tag.
                    datagridviewMapping.Rows.Add(new object[] { strSourcePath, strDestinationValue, "Mailbox" });
                }

                if (sourceFilter.GetDateModificationCheck() == true)
                {
                    DateTime startdate, enddate;
                    startdate = new DateTime();
                    enddate = new DateTime();
                    startdate = sourceFilter.GetStartDate();
                    enddate = sourceFilter.GetEndDate();

                    this.CbDateTime.Checked = true;
                    this.dateTimePickerstart.Value = startdate;
                    this.dateTimePickerEnd.Value = enddate;

                }

                // Each of the three separate-folder options fills in its check box and folder name
                // only when its flag is set; otherwise both keep their designer defaults.
                if (sourceFilter.GetFullHirerachySeparateCheck() == true)
                {
                    this.cbSelectSeparatefolder.Checked = true;
                    this.tbSepratefoldertext.Text = sourceFilter.GetFullHirerachySepratefolder();

                }
                if (sourceFilter.GetWithoutFullHirerachySeparateCheck() == true)
                {
                    this.cbWithouthir.Checked = true;
                    this.tbWithouthire.Text = sourceFilter.GetWithoutFullHirerachySepratefolder();

                }
                if (sourceFilter.GetIsAllMailSeprateFolderCheck() == true)
                {
                    this.cballmailseparatefolder.Checked = true;
                    this.tballmailsepfolder.Text = sourceFilter.GetIsAllMailSeprateFolderName();

                }
             
                // Unlike the other loaders, the timeout is always added, with no unit and even
                // when it is zero, so 0 shows as "0" and 15 as "15".
                string strTime = sourceFilter.GetTimeOut().ToString();
                this.dpDownloadingTime.Items.Add(strTime);
                this.dpDownloadingTime.SelectedIndex = 0;
                this.dpDownloadingTime.Enabled = false;
                this.cbSkipIncremental.Checked = sourceFilter.GetSkipIncrementalCheck();
            }

            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Reads the PST/OST job's settings from the job's JSON file into m_JobInfoDetail. The
        /// fresh CJobInfoDetail is assigned before the read, so a failed read still leaves an
        /// object in the field rather than null.
        /// </summary>
        public void GetPstToOffice365()
        {
            try
            {
                CjobInfoWriter ojbWriter = new CjobInfoWriter(null);
                m_JobInfoDetail = new CJobInfoDetail();

                string Json_File_Path = ReadWriteXml.CPathHandle.GetJobInfoJsonPath(m_ProjectId, m_JobId);
                ojbWriter.ReadJobJson(ref m_JobInfoDetail, Json_File_Path);
            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }

        }

        /// <summary>
        /// Copies the PST/OST filters from m_JobInfoDetail.Selectedfilter into the controls, so
        /// GetPstToOffice365 must have run first.
        /// </summary>
        private void showFilters()
        {
            try
            {
                DateTime start, end;
                start = new DateTime();
                end = new DateTime();


                bool contact, task, email, calendar;
                contact = false;
                task = false;
                email = false;
                calendar = false;

                if (m_JobInfoDetail.Selectedfilter.DateFilter != null)
                {
                    start = m_JobInfoDetail.Selectedfilter.DateFilter.StartDate;
                    end = m_JobInfoDetail.Selectedfilter.DateFilter.EndDate;
                    this.CbDateTime.Checked = true;
                    this.dateTimePickerstart.Value = start;
                    this.dateTimePickerEnd.Value = end;
                }
                if (m_JobInfoDetail.Selectedfilter.ItemFilter != null)
                {
                    contact = m_JobInfoDetail.Selectedfilter.ItemFilter.Contact;
                    task = m_JobInfoDetail.Selectedfilter.ItemFilter.Task;
                    calendar = m_JobInfoDetail.Selectedfilter.ItemFilter.Calendar;
                    email = m_JobInfoDetail.Selectedfilter.ItemFilter.Email;
                    // The Item Type Filter box and its four type boxes are set only if at least
                    // one type is selected; if all four are false, every box keeps its unchecked
                    // designer state.
                    if (contact == true || task == true || calendar == true || email == true)
                    {
                        this.cbItemFilter.Checked = true;
                        this.cbemail.Checked = email;
                        this.cbcontact.Checked = contact;
                        this.cbTask.Checked = task;
                        this.cbcalendar.Checked = calendar;

                    }
                }



                this.cbExcludeEmptyfolders.Checked = m_JobInfoDetail.Selectedfilter.ExcludeEmptyFolder;
                this.cbExcludeDeletedFolders.Checked = m_JobInfoDetail.Selectedfilter.ExcludeDeletedFolder;

                // A null or empty separate-folder name is taken to mean the option was off, and
                // the check box stays unchecked.
                if (!string.IsNullOrEmpty(m_JobInfoDetail.Selectedfilter.SeparateFolder))
                {
                    this.cbSelectSeparatefolder.Checked = true;
                    this.tbSepratefoldertext.Text = m_JobInfoDetail.Selectedfilter.SeparateFolder;
                }



                // As in showImaptoO365, a zero time leaves the combo box empty, and a time of 10
                // shows as "10minutes".
                if (m_JobInfoDetail.Selectedfilter.UploadingTime != 0)
                {
                    string strTime = m_JobInfoDetail.Selectedfilter.UploadingTime.ToString() + "minutes";

                    this.dpDownloadingTime.Items.Add(strTime);
                    this.dpDownloadingTime.SelectedIndex = 0;
                    this.dpDownloadingTime.Enabled = false;
                }


                this.cbSkipIncremental.Checked = m_JobInfoDetail.Selectedfilter.SkipIncremental;
            }

            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Adds one row per selected PST/OST file, showing its path, destination mail id and
        /// destination type. Each row's Tag holds its CMapping for the folder dialog.
        /// </summary>
        private void showMapping()
        {
            try
            {
                // The grid is cleared only when there is at least one mapping; with none, nothing
                // is cleared or added.
                if (m_JobInfoDetail.SelectedPstInfo.Count > 0)
                {
                    datagridviewMapping.Rows.Clear();

                    foreach (CMapping m in m_JobInfoDetail.SelectedPstInfo)
                    {
                        string strSourcePath = string.Empty;
                        string strDestinationPath = string.Empty;
                        string desttype = string.Empty;

                        strSourcePath = m.SourceDetail.SourcePath;
                        strDestinationPath = m.DestinationDetail.MailId;
                        desttype = m.DestinationDetail.DestinationType;



                        string[] r = { strSourcePath, strDestinationPath, desttype };
                        int counter_ = datagridviewMapping.Rows.Add(r);
                        datagridviewMapping.Rows[counter_].Tag = m;
                    }
                }
            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Opens the folder list for a row when its "Selected Folders" button cell, column 3, is
        /// clicked. A RowIndex of -1 means the header was clicked and is ignored.
        /// </summary>
        private void datagridviewMapping_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1 && e.ColumnIndex == 3)
                {

                    // Each entry pairs the row's source name with one folder name. The list is
                    // built from the object stored in the row's Tag, so the cast below must match
                    // what the loader stored for this service.
                    List<CTempfolderInfo> m_CTempfolderInfoList = new List<CTempfolderInfo>();


                    // PST/OST rows hold a CMapping from showMapping, and their folders come from
                    // the source detail's Folders collection.
                    if (m_CloudService.ToLower() == CConstant.Service.PSTOST_To_OFFICE365.ToLower())
                    {
                        CMapping obj = (CMapping)datagridviewMapping.Rows[e.RowIndex].Tag;

                        string pstname = obj.SourceDetail.SourcePath;

                        foreach (PstToOffice365Implementation.CfolderDetails folder in obj.SourceDetail.Folders)
                        {
                            CTempfolderInfo _TempfolderInfo = new CTempfolderInfo()
                            {
                                sourceName = pstname,
                                sourcefolder = folder.FolderName
                            };

                            m_CTempfolderInfoList.Add(_TempfolderInfo);
                        }
                    }
                    else if (m_CloudService.ToLower() == CConstant.Service.IMAP_To_OFFICE365.ToLower() || m_CloudService.ToLower() == CConstant.Service.IMAP_To_IMAP.ToLower())
                    {
                        IMapping obj = (IMapping)datagridviewMapping.Rows[e.RowIndex].Tag;

                        string pstname = obj.GetSourceObject().GetName();

                        foreach (IFolderInfo folder in obj.GetSourceObject().GetFolderInfo())
                        {
                            CTempfolderInfo _TempfolderInfo = new CTempfolderInfo()
                            {
                                sourceName = pstname,
                                sourcefolder = folder.getFolderName()
                            };

                            m_CTempfolderInfoList.Add(_TempfolderInfo);
                        }
                    }

                    // The dialog opens only when at least one folder was collected, so a source
                    // with no folders, or a service with neither branch, shows nothing. ShowDialog
                    // keeps this form blocked until the folder dialog closes.
                    if (m_CTempfolderInfoList.Count > 0)
                    {
                        CSelectedFolderForm obj1 = new CSelectedFolderForm(m_CTempfolderInfoList, m_CloudService);
                        obj1.ShowDialog();
                    }


                }
            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Closes the form; nothing here is saved, because every setting shown is read-only.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                string strerrormsg = ex.Message;
                while (ex.InnerException != null)
                { strerrormsg += ex.Message; ex = ex.InnerException; }
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", strerrormsg, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// This handler and the two below have empty bodies but stay because InitializeComponent
        /// subscribes them to events, and removing one without its designer line would stop the
        /// project from compiling.
        /// </summary>
        private void tbSepratefoldertext_TextChanged(object sender, EventArgs e)
        {

        }

        private void cbSelectSeparatefolder_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
