/*
 * Runs a four-page wizard that collects a migration job's source mappings, folder choices, filters
 * and schedule, then saves the job and registers it as a scheduled Windows task. The constructor
 * reads the license details from a file and deletes that file, builds a license validator for the
 * chosen module, picks one set of module implementations from the selected module, and creates the
 * page controls, two of which share the wizard's mapping list. Next and back move an index into
 * the page array, and LoadNewPage swaps the visible control in the panel. Page 0 checks the
 * license before reading mappings, and the last page writes the job records and creates the
 * schedule, closing with OK only if scheduling succeeds.
 */
using CCommonClass;
using CLoud_Interfaces;
using LicensingInterface;
using Microsoft.Win32.TaskScheduler;
using ProjectAttributes;
using ReadWriteXml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DrabeRa
{
    public partial class CImapParentWizard : Form
    {
        /// <summary>
        /// The five module-specific fields from here down are assigned only in the constructor's
        /// module branch; for a module that is neither of the two handled there they stay null, and
        /// null is what the pages and later steps receive.
        /// </summary>
        private IModuleHelper m_ModuleHelper = null;
        private CProjectAttribute m_projectAttribute;
        private CCommonClass.CModules m_SelectedModule;
        /// <summary>
        /// Positions are fixed: 0 source, 1 type selection, 2 folder review, 3 schedule. Next, back
        /// and the job-building methods cast by position, so the order here must match the array
        /// built in the constructor.
        /// </summary>
        public UserControl[] m_formPages;
        /// <summary>
        /// Starts at 0, so the Load handler shows the source page first; valid values are 0 to 3.
        /// </summary>
        public int m_nPageIndex;
        private CCommonClass.CProjectJobId m_projectJobId;
        private ISourceFilter m_SourceFilter;
        private ISourceEnumerator m_SourceEnumerator;
        private IJobInfoWriter m_jobInfoWriter;
        private IMappingDetails m_MappingDetails;
        /// <summary>
        /// Passed by reference to the type selection and folder review pages, so it is only ever
        /// cleared and filtered in place, never replaced, to keep those pages looking at the same
        /// list.
        /// </summary>
        List<IMapping> m_SourceDestinationMapping = new List<IMapping>();
        CjobInformationDetails m_informationDetails = new CjobInformationDetails();
        private IRecoveryFixLicensing m_Licensing;
        private CCommonClass.CTempModules m_tempModule;
        private List<ModuleWiseLicenseDetails> m_moduleWiseLicenseDetails = null;
        private ILicenseValidator m_licenseValidator = null;
        private string m_strLicenseFilePath = string.Empty;
        /// <summary>
        /// Set just before any close the code starts itself, so the FormClosing handler lets that
        /// close through without asking for confirmation.
        /// </summary>
        public bool bisClosed = false;

        public CImapParentWizard(string strLicenseFilePath, bool bIsLogSetting, CCommonClass.CModules m_module, CCommonClass.CTempModules tempModule, CCommonClass.CProjectJobId projectJobId,string strTempPath)
        {
            // Must run first: the image list used for the icon and every control touched below are
            // created inside it.
            InitializeComponent();
            m_projectAttribute = CProjectAttribute.GetObject();
            this.Text = m_projectAttribute.GetWizardTitle();

            // The project attribute's icon index picks an image from the designer's image list,
            // which is redrawn at 48x48 and turned into a window icon handle.
            Bitmap companyIcon = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr pIntPtrIcon = companyIcon.GetHicon();
            this.Icon = Icon.FromHandle(pIntPtrIcon);
            m_SelectedModule = m_module;
            m_tempModule = tempModule;
            m_projectJobId = projectJobId;
            m_strLicenseFilePath = strLicenseFilePath;

            m_Licensing = new CRecoveryFixLicensing();


            // Runs before the license file is read, passing every module name the project knows to
            // the licensing object.
            writeInFile();

            ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
            string strLicenseType = "";
            m_moduleWiseLicenseDetails = readWriteLicenseInfo.ReadLicenseInfoFromXMLFile(strLicenseFilePath, ref strLicenseType);
            // The file is removed as soon as it is parsed, so a second wizard built with the same
            // path would find nothing to read.
            System.IO.File.Delete(strLicenseFilePath);

            string strTempModuleName = "";
            string strModuleGuid = "";
            // The temp module's enum name is lowered and matched against known names; for a name
            // GetModuleName does not list, both strings stay empty and the lookup below finds an
            // entry only if one has an empty module name, otherwise the validator gets null.
            GetModuleName(tempModule.ToString().ToLower(), m_projectAttribute, ref strTempModuleName, ref strModuleGuid);
            // Both sides are lowered, so the match ignores case; if several entries share a name,
            // the first one wins.
            ModuleWiseLicenseDetails moduleWiseLicenseDetails = m_moduleWiseLicenseDetails.Where(x => x.m_strModuleName.ToLower() == strTempModuleName.ToLower()).FirstOrDefault();
            m_licenseValidator = new CLicenseValidator(moduleWiseLicenseDetails, strModuleGuid);


            if (m_SelectedModule == CModules.IMAP_TO_OFFICE365)
            {
                m_ModuleHelper = new ImapToOffice365Implementation.CImapToO365ModuleHelper();
                m_SourceFilter = new ImapToOffice365Implementation.CImapToO365Filter();
                m_SourceEnumerator = new ImapToOffice365Implementation.CImapToO365SourceEnumeration();
                m_jobInfoWriter = new ImapToOffice365Implementation.CImapToO365JobInfoWriter();
                m_MappingDetails = new ImapToOffice365Implementation.CImapToO365MappingDetails();
            }
            else if (m_SelectedModule == CModules.IMAP_TO_IMAP)
            {
                m_ModuleHelper = new ImapToImapImplementation.CImapToImapModuleHelper();
                m_SourceFilter = new ImapToImapImplementation.CImapToImapFilter();
                m_SourceEnumerator = new ImapToImapImplementation.CImapToImapSourceEnumeration();
                m_jobInfoWriter = new ImapToImapImplementation.CImapToImapJobInfoWriter();
                m_MappingDetails = new ImapToImapImplementation.CImaptoImapMappingDetails();
            }
            // Only the source page receives the module helper, and only the type selection and
            // folder review pages receive the shared mapping list.
            m_formPages = new UserControl[]{new CSourceUserControl(m_projectAttribute.GetMessageTitle(),m_ModuleHelper,m_SelectedModule,
                                            (int)m_projectAttribute.GetIconIndex()),new TypeSelectionUserControl(m_projectAttribute.GetMessageTitle(),m_SourceDestinationMapping),
                                            new CReviewSelectedfolder(m_projectAttribute.GetMessageTitle(),m_SourceDestinationMapping),
                                            new CScheduleUserControl(m_projectAttribute.GetMessageTitle()) };
        }

        /// <summary>
        /// Compares the already-lowered name with lowered literals; for example "IMAP_TO_IMAP"
        /// lowered is "imap_to_imap", matching the second branch and giving "IMAP to IMAP" plus
        /// that module's GUID from the project attributes. An unmatched name leaves both ref
        /// arguments as they were, and any exception is logged and swallowed.
        /// </summary>
        private void GetModuleName(string stringTempModule, CProjectAttribute m_projectAttribute, ref string ModuleName, ref string strModuleGuid)
        {
            try
            {
                if (stringTempModule == "IMAP_To_OFFICE365".ToLower())
                {
                    ModuleName = "IMAP to Office 365";
                    strModuleGuid = m_projectAttribute.GetImap_Office365ModuleGuid();
                }
                else if (stringTempModule == "IMAP_to_IMAP".ToLower())
                {
                    ModuleName = "IMAP to IMAP";
                    strModuleGuid = m_projectAttribute.GetImap_ImapModuleGuid();
                }
                else if (stringTempModule == "GMAIL_to_ZOHO".ToLower())
                {
                    ModuleName = "Gmail to Zoho";
                    strModuleGuid = m_projectAttribute.GetGmail_ZohoModuleGuid();
                }
                else if (stringTempModule == "ZOHO_to_GMAIL".ToLower())
                {
                    ModuleName = "Zoho to Gmail";
                    strModuleGuid = m_projectAttribute.GetZoho_GmailModuleGuid();
                }
                else if (stringTempModule == "ZOHO_to_OFFICE365".ToLower())
                {
                    ModuleName = "Zoho to Office 365";
                    strModuleGuid = m_projectAttribute.GetZoho_Office365ModuleGuid();
                }
                else if (stringTempModule == "GMAIL_To_OFFICE365".ToLower())
                {
                    ModuleName = "Gmail to Office 365";
                    strModuleGuid = m_projectAttribute.GetGmail_Office365ModuleGuid();
                }
                else if (stringTempModule == "WEBMAIL_To_OFFICE365".ToLower())
                {
                    ModuleName = "Webmail to Office 365";
                    strModuleGuid = m_projectAttribute.GetWebmail_Office365ModuleGuid();
                }
                else if (stringTempModule == "GODADDY_To_OFFICE365".ToLower())
                {
                    ModuleName = "GoDaddy to Office 365";
                    strModuleGuid = m_projectAttribute.GetGoddady_Office365ModuleGuid();
                }
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }


        /// <summary>
        /// Builds the project's ten module names in a fixed order and hands them, with the message
        /// title and license index, to the licensing object to write its license XML.
        /// </summary>
        private void writeInFile()
        {

            List<string> strModuleName = new List<string>();
            strModuleName.Add(m_projectAttribute.GetPst_OFfice365ModuleName());
            strModuleName.Add(m_projectAttribute.GetMsg_Office365ModuleName());
            strModuleName.Add(m_projectAttribute.GetImap_Office365ModuleName());
            strModuleName.Add(m_projectAttribute.GetImap_ImapModuleName());
            strModuleName.Add(m_projectAttribute.GetZoho_GmailModuleName());
            strModuleName.Add(m_projectAttribute.GetGmail_ZohoModuleName());
            strModuleName.Add(m_projectAttribute.GetGmail_Office365ModuleName());
            strModuleName.Add(m_projectAttribute.GetZoho_Office365ModuleName());
            strModuleName.Add(m_projectAttribute.GetWebmail_Office365ModuleName());
            strModuleName.Add(m_projectAttribute.GetGoddady_Office365ModuleName());

            m_Licensing.WriteLicenseXML(strModuleName, m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetLicenseIndex());
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            back();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Acts on the current page index. Every branch either moves forward or returns with the
        /// page unchanged, and any exception is logged with the index left where it was.
        /// </summary>
        public void Next()
        {
            try
            {
                if (m_nPageIndex == 0)
                {
                    string strLicenseError = string.Empty;
                    // The result comes from the expiry check; when it fails, its message is shown
                    // and the wizard stays on the source page.
                    bool isDomainVerified = m_licenseValidator.CheckForExpiry(ref strLicenseError);
                    if (!isDomainVerified)
                    {
                        MessageBox.Show(strLicenseError, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        CSourceUserControl m_pSourceUserControl = ((CSourceUserControl)m_formPages[0]);
                        // Emptied in place so mappings from an earlier Next on this page do not
                        // pile up, while the pages holding this same list see the fresh contents.
                        m_SourceDestinationMapping.Clear();
                        m_pSourceUserControl.GetMapping(m_SourceDestinationMapping);

                        // With no mappings nothing happens and no message is shown, so the user
                        // stays on the source page.
                        if (m_SourceDestinationMapping.Count > 0)
                        {
                            if (m_SelectedModule == CModules.IMAP_TO_OFFICE365)
                            {
                                TypeSelectionUserControl objType = ((TypeSelectionUserControl)m_formPages[1]);
                                objType.ShowMapping();
                                m_nPageIndex++;
                                LoadNewPage();
                            }
                            else if (m_SelectedModule == CModules.IMAP_TO_IMAP)
                            {
                                // This module skips the type selection page: folders are
                                // enumerated right away, and the wizard jumps to the review page
                                // only if at least one mapping came back with folders.
                                EnumerateMailboxes();
                                bool isAnyFolderPresent = false;

                                foreach (IMapping objIMapping in m_SourceDestinationMapping)
                                {
                                    if (objIMapping.GetSourceObject().GetFolderInfo() != null && objIMapping.GetSourceObject().GetFolderInfo().Count > 0)
                                    {
                                        isAnyFolderPresent = true;
                                        break;
                                    }
                                }

                                if (isAnyFolderPresent)
                                {
                                    CReviewSelectedfolder objReviewSelectedFolder = ((CReviewSelectedfolder)m_formPages[2]);
                                    objReviewSelectedFolder.showMailboxes();
                                    // Set directly to 2 rather than incremented, skipping page 1;
                                    // back() undoes this by stepping down twice from page 2 for
                                    // this module.
                                    m_nPageIndex = 2;
                                    LoadNewPage();
                                }
                            }
                        }
                    }
                }
                else if (m_nPageIndex == 1)
                {
                    // Folder enumeration happens here, after type selection, for the module that
                    // uses that page; if no mapping has folders the wizard stays on page 1 without
                    // a message.
                    EnumerateMailboxes();
                    bool isAnyFolderPresent = false;

                    foreach (IMapping objIMapping in m_SourceDestinationMapping)
                    {
                        if (objIMapping.GetSourceObject().GetFolderInfo() != null)
                        {
                            if (objIMapping.GetSourceObject().GetFolderInfo().Count > 0)
                            {
                                isAnyFolderPresent = true;
                                break;
                            }
                        }
                    }

                    if (isAnyFolderPresent)
                    {
                        CReviewSelectedfolder objReviewSelectedFolder = ((CReviewSelectedfolder)m_formPages[2]);
                        objReviewSelectedFolder.showMailboxes();
                        m_nPageIndex++;
                        LoadNewPage();
                    }
                }

                else if (m_nPageIndex == 2)
                {

                    string strError = string.Empty;
                    CReviewSelectedfolder pReviewSelectedFolder = ((CReviewSelectedfolder)m_formPages[2]);
                    // At least one selected folder is needed before filters are checked; otherwise
                    // a message asks for one and the page stays.
                    bool isAnyfolderPresent = pReviewSelectedFolder.ValidateSelectedFolder();
                    if (isAnyfolderPresent)
                    {
                        pReviewSelectedFolder.ValidateFilters(ref strError);
                        if (!string.IsNullOrEmpty(strError))
                        {
                            MessageBox.Show(strError, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // Copies the page's filter settings into m_SourceFilter, the same object
                        // later stored in the job details.
                        pReviewSelectedFolder.GetSourceFilter(m_SourceFilter);
                        m_nPageIndex++;
                        LoadNewPage();
                    }
                    else
                    {
                        MessageBox.Show("Please select atleast one folder to migrate.", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }


                }

                else if (m_nPageIndex == 3)
                {

                    // Order matters: unselected folders are pruned first, the pruned list goes to
                    // the mapping details, the job details then reference that mapping object and
                    // the filter, and only then are the records written. The project job and job
                    // XML are written before scheduling, so a failed schedule keeps the wizard
                    // open with those records already saved.
                    RemoveUnselectedfolder();
                    m_MappingDetails.SetMappingList(m_SourceDestinationMapping);
                    CjobInformationDetails informationDetails = new CjobInformationDetails();

                    setJobDetails(informationDetails);
                    CReadWriteProjectJobs();

                    m_jobInfoWriter.writeXml(informationDetails, m_projectJobId);
                    if (!CreateSchedule())
                    {
                        return;
                    }

                    // Marked closed first so the FormClosing handler does not prompt before the OK
                    // result is returned.
                    this.bisClosed = true;
                    this.DialogResult = DialogResult.OK;
                    Close();

                }
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }


        /// <summary>
        /// Records the job under its project: name and id come from the job id object, the module's
        /// enum name is stored as the cloud service, and the delete status starts empty. Failures
        /// are only logged, so Next still goes on to write the job XML.
        /// </summary>
        private void CReadWriteProjectJobs()
        {
            try
            {
                CJobDetail objCJobDetail = new CJobDetail()
                {

                    JobName = m_projectJobId.m_strJobName,
                    JobGuid = m_projectJobId.m_strJobId,
                    CloudService = Convert.ToString(m_SelectedModule),
                    DeleteStatus = ""
                };

                CReadWriteProjectJobs objCReadProjectClass = new CReadWriteProjectJobs();
                objCReadProjectClass.WriteProjectJob(m_projectJobId.m_strProjectId, objCJobDetail);
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }

        }


        /// <summary>
        /// Fills the job details passed in; source and destination type both get the selected
        /// module's name. If an exception stops it partway, the details stay partly filled and Next
        /// still writes them.
        /// </summary>
        private void setJobDetails(CjobInformationDetails informationDetails)
        {
            try
            {
                CScheduleUserControl objSchedularControl = ((CScheduleUserControl)m_formPages[3]);
                // The creation date uses the current culture: day without a leading zero, full
                // month name, four-digit year and 12-hour time with an AM/PM marker, separated by
                // commas.
                CJobScheduleInfo jobScheduleInfo = new CJobScheduleInfo()
                {

                    DeleteStatus = "",
                    CreationDate = DateTime.Now.ToString("d, MMMM, yyyy hh:mm:ss tt"),
                    JobSummary = objSchedularControl.GetSummary(),

                };

                informationDetails.SourceType = m_SelectedModule.ToString();
                informationDetails.DestinationType = m_SelectedModule.ToString();
                informationDetails.sourceFilter = m_SourceFilter;
                informationDetails.jobScheduleInfo = jobScheduleInfo;
                informationDetails.jobType = m_SelectedModule;
                informationDetails.TempModuleName = m_tempModule.ToString();
                informationDetails.mappingDetails = m_MappingDetails;
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        private void RemoveUnselectedfolder()
        {
            try
            {
                // This filters the list in place. Mappings whose folder info is null or
                // empty are dropped first. The pages built in the constructor share this list,
                // so they and the mapping details set next see the filtered one.
                m_SourceDestinationMapping.RemoveAll(x => x.GetSourceObject().GetFolderInfo() == null || x.GetSourceObject().GetFolderInfo().Count == 0);
                // Each remaining mapping keeps only its folders whose selected flag is true. For
                // example, folders A (selected) and B (unselected) become just A, while a mapping
                // whose folders are all unselected stays in the list with an empty folder list.
                foreach (IMapping objMapping in m_SourceDestinationMapping)
                {
                    List<IFolderInfo> folderInfolist = objMapping.GetSourceObject().GetFolderInfo().Where(x => x.getselected() == true).ToList();
                    objMapping.GetSourceObject().SetFolderInfo(folderInfolist);
                }
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }


        /// <summary>
        /// Shows a modal loading bar that runs mailbox enumeration over the shared mapping list
        /// with the module's enumerator; ShowDialog blocks until it closes. Any error is only
        /// shown, so callers judge success by checking whether mappings now have folder info.
        /// </summary>
        private void EnumerateMailboxes()
        {
            try
            {
                CImapLoadingBar imapLoadingBar = new CImapLoadingBar(null, null, null, null, null, null, m_SourceDestinationMapping, m_SourceEnumerator, m_projectAttribute, "EnumerateMailboxes");
                imapLoadingBar.ShowDialog();

                string strError = string.Empty;
                imapLoadingBar.GetError(ref strError);
                if (!string.IsNullOrEmpty(strError))
                {
                    MessageBox.Show(strError, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The button reads Finish on the last page and Next on all others, replacing the
        /// designer's initial text. The panel is cleared and only the current page added, while
        /// every page object stays in the array, so its state is kept when the user returns to it.
        /// An index outside the array throws and is only logged.
        /// </summary>
        public void LoadNewPage()
        {
            try
            {
                if (m_nPageIndex == 3)
                {
                    btnNext.Text = "Finish";
                }
                else
                {
                    btnNext.Text = "Next";
                }
                m_formPages[m_nPageIndex].Dock = DockStyle.Fill;
                ParentPanel.Controls.Clear();
                ParentPanel.Controls.Add(m_formPages[m_nPageIndex]);
                m_formPages[m_nPageIndex].Show();
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// On the first page this closes the wizard with a Cancel result and no prompt. Otherwise
        /// the index drops by one, or by two for IMAP to IMAP on page 2: 2 goes back to 0 because
        /// page 1 was skipped going forward, while 3 goes back to 2 for either module.
        /// </summary>
        public void back()
        {
            try
            {
                if (m_nPageIndex == 0)
                {
                    this.bisClosed = true;
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }
                if (m_nPageIndex <= 2)
                {
                    btnNext.Text = "Next";
                }
                if (m_SelectedModule == CModules.IMAP_TO_IMAP)
                {
                    if (m_nPageIndex == 2)
                    {
                        m_nPageIndex--;
                    }
                }


                m_nPageIndex--;
                LoadNewPage();
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The close goes through the FormClosing handler, which asks for confirmation because
        /// nothing has marked the wizard closed.
        /// </summary>
        public void Cancel()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// The index is still 0 here, so the source page is the first one shown.
        /// </summary>
        private void CParentWizard_Load(object sender, EventArgs e)
        {
            LoadNewPage();
        }

        /// <summary>
        /// Closes started by the code pass straight through. Otherwise the user is asked, and No
        /// cancels the close. On Yes the flag and an OK result are set and Close is called again,
        /// and that nested call returns early in this handler because the flag is now set.
        /// </summary>
        private void CImapParentWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (bisClosed)
                    return;
                const string message = "Do you want to close?";

                var result = MessageBox.Show(
                        message,
                        m_projectAttribute.GetMessageTitle(),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                this.bisClosed = true;
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Registers a task named by the job id in the scheduler's root folder. It has no execution
        /// time limit, runs at the highest level and starts TrackerEXE.exe from the application
        /// directory with "projectId,jobId,0". The local log flag is always false, so the last part
        /// is always "0"; for project P1 and job J1 the argument is "P1,J1,0".
        /// </summary>
        private bool CreateSchedule()
        {
            try
            {
                //Getting the Trigger created by the user

                Trigger trigger = ((CScheduleUserControl)m_formPages[3]).GetTrigger();

                using (TaskService taskService = new TaskService())
                {
                    //Create the task being registered in Task Scheduler for windows

                    TaskDefinition taskDefinition = taskService.NewTask();

                    //Description of the Task
                    taskDefinition.RegistrationInfo.Description = m_projectJobId.m_strJobId;

                    //Set the Execution time limit as infinite time
                    taskDefinition.Settings.ExecutionTimeLimit = TimeSpan.Zero;

                    // With no trigger from the schedule page, the task is registered without one
                    // and then run once straight away below.
                    if (trigger != null)
                    {
                        //Sets the trigger created by the user
                        taskDefinition.Triggers.Add(trigger);
                    }

                    taskDefinition.Principal.RunLevel = TaskRunLevel.Highest;
                    bool bIsLogSetting = false;

                    //Action to be taken when Task is called
                    taskDefinition.Actions.Add(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\TrackerEXE.exe", m_projectJobId.m_strProjectId + "," + m_projectJobId.m_strJobId + "," + (bIsLogSetting == true ? "1" : "0"));

                    taskService.RootFolder.RegisterTaskDefinition(m_projectJobId.m_strJobId, taskDefinition);
                    if (trigger == null)
                    {
                        taskService.FindTask(m_projectJobId.m_strJobId).Run();
                    }

                }
                // Only reached when registration, and the immediate run when there is no trigger,
                // raised nothing; any exception is logged and false keeps the wizard open.
                return true;
            }
            catch (Exception ex)
            {

                CLogger objLogger = CLogger.GetInstance();
                objLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return false;
            }

        }
    }
}
