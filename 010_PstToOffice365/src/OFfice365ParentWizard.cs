/*
 * Runs a four-page wizard that collects PST/OST-to-Office 365 mapping choices, then saves them as
 * a job and schedules it. The constructor builds the pages in a fixed order, loads license details
 * from a file, and picks a validator for this module. Next and back move m_nPageIndex and call
 * LoadNewPage, which puts the current page in ParentPanel. Next also runs each page's checks
 * before it moves on. Pages 1 and 2 share m_MappedList with the form. On the last page, Next
 * writes the job data and registers a Windows scheduled task.
 */
using CCommonClass;
using PstToOffice365Implementation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PstToOffice365
{
    public partial class OFfice365ParentWizard : Form
    {
        #region Variable

        /// <summary>
        /// Page order is fixed by the constructor: source, mapping, review and scheduler. Next,
        /// back and CreateSchedule cast entries by position, so reordering this array breaks those
        /// casts.
        /// </summary>
        public UserControl[] m_formPages;
        /// <summary>
        /// Index of the page on screen, from 0 to 3. It starts at 0, so the Load handler shows the
        /// source page first.
        /// </summary>
        public Int32 m_nPageIndex;
        /// <summary>
        /// The mapping and review pages get this same list instance when they are built. Next
        /// therefore clears and refills it in place rather than creating a new list.
        /// </summary>
        public List<CMapping> m_MappedList = new List<CMapping>();  // Store selected mapping grid list.
        /// <summary>
        /// Set to true before each Close made by the code, so FormClosing skips its "Do you want to
        /// close?" prompt.
        /// </summary>
        public bool bisClosed = false;
        /// <summary>
        /// Filled by the review page when Next leaves page 2. RemoveUnSelectedFolder reads it, and
        /// CreateJobInfo stores it in the job.
        /// </summary>
        private CFilters m_filters = new CFilters();
        /// <summary>
        /// CreateJobInfo fills this, and page 3 of Next writes it out as the job JSON.
        /// </summary>
        public CJobInfoDetail m_jobInfoDetail = new CJobInfoDetail();
        private ProjectAttributes.CProjectAttribute m_projectAttribute;
        bool m_bIsLogSetting = false;
        string m_strTempPath = string.Empty;
        string m_strProjectId = string.Empty;
        CModules m_SelectedModule;
        CProjectJobId m_projectJobId;
        string m_strLicenseFilePath = string.Empty;
        #endregion

        #region Cnstructor
        /// <summary>
        /// The order matters here. m_projectAttribute must be set before the title, icon and pages
        /// use it, and m_Licensing must exist before writeInFile calls it.
        /// </summary>
        public OFfice365ParentWizard(string strLicenseFilePath, bool bIsLogSetting, CModules m_module, CProjectJobId projectJobId, string strTempPath)
        {
            InitializeComponent();
            this.m_strLicenseFilePath = strLicenseFilePath;
            m_projectAttribute = ProjectAttributes.CProjectAttribute.GetObject();
            // The title and icon from the project attributes replace the values the designer set.
            Text = m_projectAttribute.GetWizardTitle();
            // The icon is picked from imageListCompanyIcon by the index the project attributes
            // give, and scaled to 48x48. GetHicon makes a native icon handle, and Icon.FromHandle
            // wraps that handle as the form icon.
            Bitmap bmp = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new System.Drawing.Size(48, 48));
            IntPtr Hicon = bmp.GetHicon();
            this.Icon = Icon.FromHandle(Hicon);
            // Pages 1 and 2 both get m_MappedList. Whatever page 0 puts into it during Next is
            // what those pages later show.
            m_formPages = new UserControl[] { new CSourceUserControl(m_projectAttribute),
                                              new CSourceMappingUserControl(m_MappedList),
                                              new CReviewSelectedFolderUserControl(m_MappedList),
                                              new CSchedulerUserControl()
                                            };
            m_SelectedModule = m_module;
            m_Licensing = new LicensingInterface.CRecoveryFixLicensing();
            writeInFile();

            // The license details are read from strLicenseFilePath, and then that file is deleted.
            // A second wizard made with the same path would find no file. strVersion is filled by
            // the reader but not used here.
            ReadWriteLicenseInfo crwLicense = new ReadWriteLicenseInfo();
            string strVersion = "";
            m_moduleWiseLicenseDetails = crwLicense.ReadLicenseInfoFromXMLFile(strLicenseFilePath, ref strVersion);
            System.IO.File.Delete(strLicenseFilePath);
            this.m_bIsLogSetting = bIsLogSetting;
            m_strTempPath = strTempPath;
            m_strProjectId = projectJobId.m_strProjectId;
            m_projectJobId = projectJobId;
            // Only the first entry whose module name matches this module sets m_licenseValidator.
            // If no entry matches, the field stays null.
            foreach (ModuleWiseLicenseDetails moduleWiseLicenseDetail in m_moduleWiseLicenseDetails)
            {
                if(moduleWiseLicenseDetail.m_strModuleName == m_projectAttribute.GetPst_OFfice365ModuleName())
                {
                    m_licenseValidator = new CLicenseValidator(moduleWiseLicenseDetail, m_projectAttribute.GetPst_OFfice365ModuleGuid());
                    break;
                } 
            }
        }
        #endregion

        #region Event Handlers
        private void btnBack_Click(object sender, EventArgs e)
        {
            back();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next();
        }

        /// <summary>
        /// Cancel only calls Close. The FormClosing handler then asks the user to confirm.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }
        #endregion

        #region Action Handlers
        ///<summary>
        /// Next method is used to move forward in wizard - next page
        /// Parameter(): Noen
        /// Return Type : None
        ///</summary>
        public void Next()
        {
            try
            {
                // On page 0 the license expiry is checked first. The wizard moves on only if
                // ValidateMapping sets bError to true; if it stays false, the user stays on the
                // page.
                if (m_nPageIndex == 0)      //Source user control
                {
                    string strLicenceError = string.Empty;
                    if (!m_licenseValidator.CheckForExpiry(ref strLicenceError))
                    {
                        MessageBox.Show(strLicenceError, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    CSourceUserControl sourceControl = (CSourceUserControl)m_formPages[0];
                    bool bError = false;
                    sourceControl.ValidateMapping(m_projectAttribute.GetMessageTitle(), ref bError);
                    if (bError)
                    {
                        // The list is cleared before GetMappedList refills it, so going back and
                        // forward again does not add the same mappings twice. The mapping page is
                        // then told to redraw from the refreshed list.
                        m_MappedList.Clear();
                        sourceControl.GetMappedList(ref m_MappedList);
                        CSourceMappingUserControl selectMapped = (CSourceMappingUserControl)m_formPages[1];
                        selectMapped.ShowMappedList();


                        // One source PST id is collected per mapping and handed to the license
                        // validator. If AddMembers fails, the wizard stays on page 0, but
                        // m_MappedList and the mapping page have already been refreshed.
                        List<string> pstIdList = new List<string>();
                        GetIdList(pstIdList, m_MappedList);
                        if (!m_licenseValidator.AddMembers(pstIdList, ref strLicenceError))   // validate license                 
                        {
                            MessageBox.Show(strLicenceError, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }


                        m_nPageIndex = m_nPageIndex + 1;
                        LoadNewPage();
                    }
                    else
                    {
                        return;
                    }
                }
                else if (m_nPageIndex == 1)      //Source Mapping user control
                {
                    // ShowDialog blocks until the loading form closes. That form runs the
                    // "EnumeratePst" operation over m_MappedList, so the review page shows the
                    // enumerated folders only after it finishes.
                    CReviewSelectedFolderUserControl reviewSelectedFolder = (CReviewSelectedFolderUserControl)m_formPages[2];
                    Cloadingform loadingform = new Cloadingform("EnumeratePst", null, m_MappedList, m_projectAttribute);
                    loadingform.ShowDialog();
                    reviewSelectedFolder.showEnumeratedList();
                    m_nPageIndex = m_nPageIndex + 1;
                    LoadNewPage();
                }
                else if (m_nPageIndex == 2)     //review selected folder user control
                {
                    // Page 2 checks two things in order: that at least one folder is chosen, then
                    // that the filters are valid. Only then does ReadTreeNode run, followed by
                    // GetSelectedFilters into m_filters. The button reads "Finish" because page 3
                    // is the last page.
                    CReviewSelectedFolderUserControl reviewSelectedFolder = (CReviewSelectedFolderUserControl)m_formPages[2];
                    bool isValid = reviewSelectedFolder.bValidate();
                    if (isValid)
                    {
                        string strErrorMsg = "";
                        if (reviewSelectedFolder.ValidateFilter(ref strErrorMsg))
                        {
                            reviewSelectedFolder.ReadTreeNode();
                            reviewSelectedFolder.GetSelectedFilters(m_filters);      //get filters selection
                            btnNext.Text = "Finish";
                            m_nPageIndex = m_nPageIndex + 1;
                            LoadNewPage();
                        }
                        else
                        {
                            MessageBox.Show(strErrorMsg, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select any folder", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else if (m_nPageIndex == 3)
                {
                    // The finish steps run in order. First the schedule summary is built and the
                    // job info assembled. Then unselected folders are pruned, the job JSON is
                    // written, the job is added to the project record, and the task is scheduled.
                    // The creation date uses the day without a leading zero, the full month name
                    // and a 12-hour clock with AM/PM.
                    CSchedulerUserControl schedulerControl = (CSchedulerUserControl)m_formPages[3];
                    CJobScheduleInfo jobScheduleInfo = new CJobScheduleInfo
                    {
                        DeleteStatus = "",
                        CreationDate = DateTime.Now.ToString("d, MMMM, yyyy hh:mm:ss tt"),
                        JobSummary = schedulerControl.GetSummary()
                    };
                    CreateJobInfo(jobScheduleInfo);
                    CjobInfoWriter jobinfo = new CjobInfoWriter((CProjectJobId)null);
                    // This must run after CreateJobInfo and before WriteJobJson. SelectedPstInfo
                    // refers to m_MappedList itself, so the folders pruned here are left out of
                    // the JSON.
                    RemoveUnSelectedFolder();
                    jobinfo.WriteJobJson(m_jobInfoDetail, m_projectJobId);
                    ReadWriteXml.CJobDetail jobInformation = new ReadWriteXml.CJobDetail
                    {
                        JobName = m_projectJobId.m_strJobName,
                        JobGuid = m_projectJobId.m_strJobId,
                        CloudService = m_SelectedModule.ToString(),
                        DeleteStatus = ""
                    };
                    ReadWriteXml.CReadWriteProjectJobs readWriteProject = new ReadWriteXml.CReadWriteProjectJobs();
                    readWriteProject.WriteProjectJob(m_projectJobId.m_strProjectId, jobInformation);
                    // If scheduling fails, the wizard stays open. The job JSON and the project job
                    // entry have already been written by then.
                    if (!CreateSchedule())
                    {
                        return;
                    }
                    // bisClosed is set first so FormClosing closes without a prompt. The caller
                    // then receives DialogResult.OK.
                    bisClosed = true;
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception in any step is only logged. The wizard stays on the page where the
                // exception happened.
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }

        private void EncryptCredtional()
        {
            try
            {
                foreach (CMapping pst in m_jobInfoDetail.SelectedPstInfo)
                {
                    try
                    {
                        ReadWriteLicenseInfo credtional = new ReadWriteLicenseInfo();
                        pst.DestinationDetail.CredtionalInfo.TenantId = credtional.Encrypt(pst.DestinationDetail.CredtionalInfo.TenantId, true);
                        pst.DestinationDetail.CredtionalInfo.ClientId = credtional.Encrypt(pst.DestinationDetail.CredtionalInfo.ClientId, true);
                        pst.DestinationDetail.CredtionalInfo.ClientSecret = credtional.Encrypt(pst.DestinationDetail.CredtionalInfo.ClientSecret, true);
                    }
                    catch(Exception ex)
                    {
                        CLogger objCLogWriter = CLogger.GetInstance();
                        objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        ///<summary>
        /// GetIdList to get selected pst file id
        ///</summary>
        private void GetIdList(List<string> selectedPstIds, List<CMapping> m_MappedList)
        {

            try
            {
                // Appends one id per mapping in list order, and duplicates are kept. The parameter
                // m_MappedList hides the field of the same name, so only the list passed in is
                // read.
                foreach (CMapping pst in m_MappedList)
                {
                    selectedPstIds.Add(pst.SourceDetail.SourcePstId);
                }
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }

        /// <summary>
        /// OFfice365ParentWizard.RemoveUnSelectedFolder(): To remove not selected folder form mapping
        /// </summary>
        private void RemoveUnSelectedFolder()
        {
            try
            {
                // Folder types are put into groups by checking whether any entry contains the
                // lower-cased folder type. "IPF.Note" becomes "ipf.note" and falls in the email
                // group. Since every string contains "", an empty FolderType also lands in the
                // email group. The email group is tested first, then contacts, tasks and calendar.
                List<string> lstFolder = new List<string>() { "ipf.note", "ipf.imap", "ipf.post", "ipm.note.groupmailbox.welcomeemail", "" };
                List<string> lstContact = new List<string>() { "ipf.contact", "ipf.contact.moc.quickcontacts" };
                List<string> lstTask = new List<string>() { "ipf.task" };
                List<string> lstCalendar = new List<string>() { "ipf.appointment" };

                // Mappings with no folders are skipped and left as they are.
                foreach (CMapping pst in m_MappedList)
                {
                    if (pst.SourceDetail.Folders.Count > 0)
                    {
                        // First only folders with bIncluded set are kept. The loop below then
                        // drops those whose item type is turned off in m_filters.
                        pst.SourceDetail.Folders = pst.SourceDetail.Folders.Where(x => x.bIncluded).ToList();
                        for (int i = 0; i < pst.SourceDetail.Folders.Count; i++)
                        {
                            if (lstFolder.Exists(x => x.Contains(pst.SourceDetail.Folders[i].FolderType.ToLower())))
                            {
                                if (!this.m_filters.ItemFilter.Email)
                                {
                                    pst.SourceDetail.Folders.Remove(pst.SourceDetail.Folders[i]);
                                    // Remove shifts the later folders down one place, so i is
                                    // moved back to check the folder that now sits at this index.
                                    i--;
                                }
                            }
                            else if (lstContact.Exists(x => x.Contains(pst.SourceDetail.Folders[i].FolderType.ToLower())))
                            {
                                if (!m_filters.ItemFilter.Contact)
                                {
                                    pst.SourceDetail.Folders.Remove(pst.SourceDetail.Folders[i]);
                                    i--;
                                }
                            }
                            else if (lstTask.Exists(x => x.Contains(pst.SourceDetail.Folders[i].FolderType.ToLower())))
                            {
                                if (!m_filters.ItemFilter.Task)
                                {
                                    pst.SourceDetail.Folders.Remove(pst.SourceDetail.Folders[i]);
                                    i--;
                                }
                            }
                            else if (lstCalendar.Exists(x => x.Contains(pst.SourceDetail.Folders[i].FolderType.ToLower())))
                            {
                                if (!m_filters.ItemFilter.Calendar)
                                {
                                    pst.SourceDetail.Folders.Remove(pst.SourceDetail.Folders[i]);
                                    i--;
                                }
                            }
                            else
                            {
                                // A folder type that matches none of the four groups is always
                                // removed, whatever the filters say. For example, "IPF.Journal" is
                                // dropped.
                                pst.SourceDetail.Folders.Remove(pst.SourceDetail.Folders[i]);
                                i--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }

        /// <summary>
        /// OFfice365ParentWizard.CreateJobInfo(): To Create Job Info
        /// </summary>
        private void CreateJobInfo(CJobScheduleInfo jobScheduleInfo)
        {
            try
            {

                if (m_MappedList.Count > 0)
                {
                    int length = m_MappedList.Count;
                    for (int i = 0; i >= length; i++)
                    {
                        if (m_MappedList.Count >= length)
                        {
                            m_MappedList[i].SourceDetail.Folders = m_MappedList[i].SourceDetail.Folders.Where(x => x.bIncluded).ToList();
                            if (m_MappedList[i].SourceDetail.Folders.Count < 0)
                            {
                                m_MappedList.Remove(m_MappedList[i]);
                            }
                        }
                    }
                }
                // SelectedPstInfo and Selectedfilter refer to the form's own list and filter
                // objects. Changes made to them after this call still show up in m_jobInfoDetail
                // when it is written.
                m_jobInfoDetail.SourceName = "Pst/Ost";
                m_jobInfoDetail.DestinationName = "Office365";
                m_jobInfoDetail.SelectedPstInfo = m_MappedList;
                m_jobInfoDetail.jobSummary = jobScheduleInfo;
                m_jobInfoDetail.Selectedfilter = m_filters;
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }


        ///<summary>
        /// GoBack method is used to go Previous page
        /// Parameter(): None
        /// Return Type : None
        ///</summary>
      
        public void back()
        {
            try
            {
                // Going back from the first page ends the wizard with DialogResult.Cancel.
                // bisClosed is set first, so no closing prompt appears.
                if (m_nPageIndex == 0)
                {
                    bisClosed = true;
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    Close();
                    return;
                }
                // This puts back the "Next" text that page 2 changed to "Finish" when the wizard
                // moved to page 3.
                if (m_nPageIndex <= 3)
                {
                    btnNext.Text = "Next";
                }
                m_nPageIndex = m_nPageIndex - 1;
                LoadNewPage();
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        ///<summary>
        /// Close method is used to close application
        /// Parameter(): None
        /// Return Type : None
        ///</summary>
        public void Cancel()
        {
            try
            {
                // bisClosed is still false here, so FormClosing asks for confirmation and can stop
                // the close.
                Close();
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        #endregion

        #region  Supporting user control methods

        ///<summary>
        /// FParentWizard_Load to Load WelcomeScreen
        ///</summary>
        private void FParentWizard_Load(object sender, EventArgs e)
        {
            try
            {
                // m_nPageIndex is still 0 at load, so the source page is shown first.
                LoadNewPage();
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        ///<summary>
        /// LoadNewPage Load 
        /// Parameter(): None
        /// Return Type : None
        ///</summary>
        public void LoadNewPage()
        {
            try
            {
                // Controls.Clear only takes the previous page out of the panel and does not
                // dispose it. Each page keeps its state when the user comes back to it through
                // m_formPages.
                m_formPages[m_nPageIndex].Dock = DockStyle.Fill;
                ParentPanel.Controls.Clear();
                ParentPanel.Controls.Add(m_formPages[m_nPageIndex]);
                m_formPages[m_nPageIndex].Show();
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }

        private void FParentWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closes made by the code set bisClosed first and pass straight through. Only a
                // user-started close reaches the prompt.
                if (bisClosed)
                {
                    return;
                }
                DialogResult dlrExit = MessageBox.Show("Do you want to close?", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Answering No sets e.Cancel, which keeps the form open on the current page.
                if (dlrExit == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                // A confirmed close also sets DialogResult.OK, the same result a finished job
                // gives.
                bisClosed = true;
                DialogResult = DialogResult.OK;
                Close();

            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
            }
        }
        #endregion

        #region Create Job Scheduler
        /// <summary>
        /// Registers a Windows scheduled task named after the job id. The task runs TrackerEXE.exe
        /// from the application folder with "projectId,jobId,0" as its arguments; for project "P1"
        /// and job "J7" that gives "P1,J7,0". It returns false after logging any exception.
        /// </summary>
        bool CreateSchedule()
        {

            try
            {
                var exeLocation = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\TrackerEXE.exe";
                bool HideWindow = false;
                var arguments = m_projectJobId.m_strProjectId + "," + m_projectJobId.m_strJobId + "," + (HideWindow ? "1" : "0");
                // The scheduler page gives the trigger. A null trigger means the task gets no
                // trigger and is run once, right after it is registered.
                Microsoft.Win32.TaskScheduler.Trigger timeTrigger = ((CSchedulerUserControl)m_formPages[3]).GetTrigger();
                using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                {
                    Microsoft.Win32.TaskScheduler.TaskDefinition td = ts.NewTask();
                    td.RegistrationInfo.Description = m_projectJobId.m_strJobId;
                    td.Settings.ExecutionTimeLimit = new TimeSpan(); // Setting timeout to infinity               

                    if (timeTrigger != null)
                    {
                        td.Triggers.Add(timeTrigger);
                    }

                    // The task is set to run at the highest run level.
                    td.Principal.RunLevel = Microsoft.Win32.TaskScheduler.TaskRunLevel.Highest;   // For Admin Privilege 

                    td.Actions.Add(exeLocation, arguments);

                    ts.RootFolder.RegisterTaskDefinition(m_projectJobId.m_strJobId, td);
                    if (timeTrigger == null)
                    {
                        // The task is looked up by the same name it was registered under, which is
                        // the job id, and started at once.
                        ts.FindTask(m_projectJobId.m_strJobId).Run();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                CLogger objCLogWriter = CLogger.GetInstance();
                objCLogWriter.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, System.DateTime.Now));
                return false;
            }
        }
        #endregion

        #region Write info in file before use
        /// <summary>
        /// Filled in the constructor from the license file. Only the entry for this module is
        /// passed on to the validator.
        /// </summary>
        private List<ModuleWiseLicenseDetails> m_moduleWiseLicenseDetails = null;
        private LicensingInterface.IRecoveryFixLicensing m_Licensing;
        /// <summary>
        /// Passes the names of ten migration modules, the message title and the license index to
        /// m_Licensing.WriteLicenseXML. The constructor calls this before it reads the license
        /// file.
        /// </summary>
        void writeInFile()
        {
            List<string> lstName = new List<string>();
            lstName.Add(m_projectAttribute.GetPst_OFfice365ModuleName());
            lstName.Add(m_projectAttribute.GetMsg_Office365ModuleName());
            lstName.Add(m_projectAttribute.GetImap_Office365ModuleName());
            lstName.Add(m_projectAttribute.GetImap_ImapModuleName());
            lstName.Add(m_projectAttribute.GetZoho_GmailModuleName());
            lstName.Add(m_projectAttribute.GetGmail_ZohoModuleName());
            lstName.Add(m_projectAttribute.GetGmail_Office365ModuleName());
            lstName.Add(m_projectAttribute.GetZoho_Office365ModuleName());
            lstName.Add(m_projectAttribute.GetWebmail_Office365ModuleName());
            lstName.Add(m_projectAttribute.GetGoddady_Office365ModuleName());
            m_Licensing.WriteLicenseXML(lstName, m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetLicenseIndex());
        }
        #endregion

        #region validate license info
        /// <summary>
        /// Set in the constructor from the matching license entry. On page 0, Next uses it for the
        /// expiry check and to register the selected PST ids.
        /// </summary>
        private ILicenseValidator m_licenseValidator = null;
        #endregion
    }
}
