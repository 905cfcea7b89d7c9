/*
 * Hosts a five-step wizard that collects MSG/EML source items, an Office 365 destination
 * connection, a target mailbox, filters and a schedule, then saves the job and registers it with
 * Windows Task Scheduler. Each step is a UserControl kept in m_formPages, and m_nPageIndex decides
 * which one MainPanel shows. Next checks the current page, copies its results into the form's
 * fields, and only then moves the index forward, so later pages rely on fields that earlier pages
 * set. On the last page these fields are gathered into m_InformationDetails, written out, and a
 * scheduled task is created that runs an executable with the project and job ids. The bisClosed
 * flag tells the closing handler whether to skip the "Do you want to close?" prompt.
 */
using Microsoft.Win32.TaskScheduler;
using CLoud_Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MsgToOffice365
{
    public partial class CParentWizard : Form
    {
        /// <summary>
        /// Pages in wizard order: 0 source selection, 1 destination connection, 2 destination user,
        /// 3 review and filter, 4 scheduling. Next and SetJobDetails cast entries to these concrete
        /// types by position, so reordering the array breaks those casts.
        /// </summary>
        public UserControl[] m_formPages;
        /// <summary>
        /// Index of the page shown in MainPanel, from 0 to 4. It starts at 0, so the first page
        /// appears on load.
        /// </summary>
        public int m_nPageIndex;
        /// <summary>
        /// Filled by the source page on leaving page 0. A non-empty value makes SetJobDetails
        /// record the source type as "Folder", otherwise "File".
        /// </summary>
        private string strRootfolderPath = string.Empty;
        private CCommonClass.CModules m_SelectedModule;
        private IDestinationConnection m_destinationConnection;
        private IDestinationEnumerator m_destinationEnumrator;
        private IDestinationObject m_SelectedDestinationObject;
        private ISourceFilter m_SourceFilterObject;
        private IJobInfoWriter m_jobInfoWriter;
        private CCommonClass.CProjectJobId m_projectJobId;
        private IMappingDetails m_mappingDetails;
        private IDestinationCredtionals m_destinationCredtionals;
        private LicensingInterface.IRecoveryFixLicensing m_Licensing;
        //Object for Project Attribute
        private ProjectAttributes.CProjectAttribute m_projectAttribute;
        private bool m_bIsLogSetting;
        private CLoud_Interfaces.CjobInformationDetails m_InformationDetails = new CLoud_Interfaces.CjobInformationDetails();
        private CCommonClass.CTempModules m_TempModule;
        List<ISourceObject> m_Sourceobjectlist = new List<ISourceObject>();
        List<IDestinationObject> m_destinationObjectList = new List<IDestinationObject>();
        /// <summary>
        /// Set to true before any close the code itself starts, so CParentWizard_FormClosing lets
        /// the form close without asking again.
        /// </summary>
        public bool bisClosed=false;
        /// <summary>
        /// Per-module license entries read in the constructor. Only the entry whose module name
        /// matches the MSG-to-Office 365 module is used.
        /// </summary>
        List<CCommonClass.ModuleWiseLicenseDetails> m_moduleWiseLicenseDetails = null;
        /// <summary>
        /// Stays null if no license entry matches the module name. Next on page 0 calls it without
        /// a null check.
        /// </summary>
        CCommonClass.ILicenseValidator m_licenseValidator = null;
        string m_strLicenseFilePath = string.Empty;

        public CParentWizard(string strLicenseFilePath, bool bIsLogSetting, CCommonClass.CModules m_module, CCommonClass.CTempModules tempModules, CCommonClass.CProjectJobId projectJobId, string strTempPath)
        {
            // Runs first because imageListCompanyIcon, used just below for the window icon, is
            // created here.
            InitializeComponent();
            m_strLicenseFilePath = strLicenseFilePath;
            //Object for Project Attribute
            m_projectAttribute = ProjectAttributes.CProjectAttribute.GetObject();
            this.Text = m_projectAttribute.GetWizardTitle();
            // The icon index comes from the project attributes and picks one of the images loaded
            // into the image list, scaled to 48 by 48 pixels.
            Bitmap icon = new Bitmap(imageListCompanyIcon.Images[(int)m_projectAttribute.GetIconIndex()], new Size(48, 48));
            IntPtr ptr = icon.GetHicon();
            this.Icon = Icon.FromHandle(ptr);

            m_Licensing = new LicensingInterface.CRecoveryFixLicensing();
            // Called before the license information is read back from strLicenseFilePath.
            writeInFile();

            CCommonClass.ReadWriteLicenseInfo readWriteLicenseInfo = new CCommonClass.ReadWriteLicenseInfo();
            string strProject = "";
            m_moduleWiseLicenseDetails = readWriteLicenseInfo.ReadLicenseInfoFromXMLFile(strLicenseFilePath, ref strProject);
            // The license file is deleted once it has been parsed, so its contents live on only in
            // m_moduleWiseLicenseDetails.
            File.Delete(strLicenseFilePath);

            m_SelectedModule = m_module;
            m_projectJobId = projectJobId;
            m_bIsLogSetting = bIsLogSetting;
            m_TempModule = tempModules;
            m_formPages = new UserControl[]
                {
                new CUserControlSourceSelection(m_projectAttribute),
                        new CUserControlDestinationConnection(m_projectAttribute.GetMessageTitle()),
                        new CUserControlShowDestinationUser(m_projectAttribute.GetMessageTitle()),
                        new CUserControlReviewAndFilter(),
                        new CUserControlScheduling()
                };

            // Takes the first entry whose module name matches and stops; any later entries with
            // the same name are ignored.
            foreach (CCommonClass.ModuleWiseLicenseDetails moduleWiseLicenseDetails in m_moduleWiseLicenseDetails)
            {
                if (moduleWiseLicenseDetails.m_strModuleName == m_projectAttribute.GetMsg_Office365ModuleName())
                {
                    m_licenseValidator = new CCommonClass.CLicenseValidator(moduleWiseLicenseDetails, m_projectAttribute.GetMsg_Office365Guid());
                    break;
                }
            }
        }

        /// <summary>
        /// Function for Writing License Info in File
        /// </summary>
        private void writeInFile()
        {
            // Collects the module names of ten migration modules from the project attributes and
            // hands them, with the message title and license index, to WriteLicenseXML.
            List<string> listModuleName = new List<string>();
            listModuleName.Add(m_projectAttribute.GetPst_OFfice365ModuleName());
            listModuleName.Add(m_projectAttribute.GetMsg_Office365ModuleName());
            listModuleName.Add(m_projectAttribute.GetImap_Office365ModuleName());
            listModuleName.Add(m_projectAttribute.GetImap_ImapModuleName());
            listModuleName.Add(m_projectAttribute.GetZoho_GmailModuleName());
            listModuleName.Add(m_projectAttribute.GetGmail_ZohoModuleName());
            listModuleName.Add(m_projectAttribute.GetGmail_Office365ModuleName());
            listModuleName.Add(m_projectAttribute.GetZoho_Office365ModuleName());
            listModuleName.Add(m_projectAttribute.GetWebmail_Office365ModuleName());
            listModuleName.Add(m_projectAttribute.GetGoddady_Office365ModuleName());

            m_Licensing.WriteLicenseXML(listModuleName, m_projectAttribute.GetMessageTitle(), m_projectAttribute.GetLicenseIndex());
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            back();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next();
        }

       

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        #region Functions
        private void CParentWizard_Load(object sender, EventArgs e)
        {
            LoadNewPage();
        }

        /// <summary>
        /// Puts the page at m_nPageIndex into MainPanel and labels the Next button "Finish" on the
        /// last page. Clearing the panel removes the previous page from view, but the page object
        /// stays in m_formPages, so its input is still there when the user goes back.
        /// </summary>
        public void LoadNewPage()
        {
            try
            {
                if (m_nPageIndex == 4)
                {
                    btnNext.Text = "Finish";
                }
                else
                {
                    btnNext.Text = "Next";
                }
                m_formPages[m_nPageIndex].Dock = DockStyle.Fill;
                MainPanel.Controls.Clear();
                MainPanel.Controls.Add(m_formPages[m_nPageIndex]);
                m_formPages[m_nPageIndex].Show();

                
            }
            catch (Exception Ex)
            {
                CCommonClass.CLogger objLog = CCommonClass.CLogger.GetInstance();
                objLog.WriteErrorLog(String.Format(" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now), @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\MailMigrationSuite\MsgToOffice365\CParentWizard.cs", "LoadNewPage", 132);
            }
        }

        public void back()
        {
            try
            {
                // Back on the first page closes the wizard with DialogResult.Cancel. bisClosed is
                // set first so the closing handler does not ask for confirmation.
                if (m_nPageIndex == 0)
                {
                    bisClosed = true;
                    DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }
                
                if(m_nPageIndex < 4)
                {
                    btnNext.Text = "Next";
                }
                // Going back only changes the index. Data already taken from later pages, such as
                // the selected mailbox or filters, stays in the fields until that page's Next runs
                // again.
                m_nPageIndex--;
                LoadNewPage();
            }
            catch (Exception Ex)
            {
                CCommonClass.CLogger objLog = CCommonClass.CLogger.GetInstance();
                objLog.WriteErrorLog(String.Format(" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now), @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\MailMigrationSuite\MsgToOffice365\CParentWizard.cs", "back", 156);
            }
        }

        public void Cancel()
        {
            try
            {
                // Close raises CParentWizard_FormClosing, which asks the user to confirm unless
                // bisClosed is already true.
                Close();
            }
            catch (Exception Ex)
            {
                CCommonClass.CLogger objLog = CCommonClass.CLogger.GetInstance();
                objLog.WriteErrorLog(String.Format(" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now), @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\MailMigrationSuite\MsgToOffice365\CParentWizard.cs", "Cancel", 168);
            }
        }

        private void CParentWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A close started by Back on page 0, by a confirmed prompt or by Finish passes
                // straight through.
                if (bisClosed == true)
                {
                    return;
                }
                else
                {
                    DialogResult dialogResult = MessageBox.Show("Do you want to close?", m_projectAttribute.GetMessageTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.No)
                    {
                        // Cancelling the event keeps the form open.
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        // After a Yes, bisClosed is set before Close is called again, so the
                        // nested closing event returns at once instead of asking a second time.
                        bisClosed = true;
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }

                }
            }
            catch (Exception Ex)
            {
                CCommonClass.CLogger objLog = CCommonClass.CLogger.GetInstance();
                objLog.WriteErrorLog(String.Format(" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now), @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\MailMigrationSuite\MsgToOffice365\CParentWizard.cs", "CParentWizard_FormClosing", 192);
            }
        }

        /// <summary>
        /// Each branch handles one page and moves the index forward only when that page's checks
        /// pass; on failure it shows a message or just returns, and the same page stays on screen.
        /// </summary>
        public void Next()
        {
            try
            {
                if (m_nPageIndex == 0)
                {                    
                    String strLicenseMssg = string.Empty;

                    // The license expiry check comes before anything from the source page is read.
                    // If it fails, the license's message is shown and the wizard stays on page 0.
                    if (!m_licenseValidator.CheckForExpiry(ref strLicenseMssg))
                    {
                        MessageBox.Show(strLicenseMssg, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                            
                    CUserControlSourceSelection sourceFileSelection = (CUserControlSourceSelection)m_formPages[0];
                    if (!sourceFileSelection.bValidate())
                    {
                        return;
                    }
                    CUserControlDestinationConnection uerConnection = (CUserControlDestinationConnection)m_formPages[1];
                    // The connection page gets the chosen module, and the source list and root
                    // folder are read, before the item-count check. If that check fails, these
                    // values are already stored even though the page does not change.
                    uerConnection.setModule(m_SelectedModule);
                    sourceFileSelection.ReturnSelctedListObject(ref strRootfolderPath, ref m_Sourceobjectlist);

                    Int64 lItemCount = sourceFileSelection.GetSelectedItemCount();
                    // The number of selected MSG/EML items is checked against the license. A
                    // message is shown and the wizard does not advance if the count is refused.
                    if(!m_licenseValidator.AddMsgOrEmlCount(lItemCount, ref strLicenseMssg))
                    {
                        MessageBox.Show(strLicenseMssg, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    m_nPageIndex++;
                    LoadNewPage();
                }
                else if (m_nPageIndex == 1)
                {
                    string strError = string.Empty;

                    // The implementation objects are created only for the MSGEML_To_OFFICE365
                    // module. Pages 3 and 4 use m_SourceFilterObject, m_mappingDetails and
                    // m_jobInfoWriter, which are assigned nowhere else.
                    if (m_SelectedModule == CCommonClass.CModules.MSGEML_To_OFFICE365)
                    {
                        m_destinationConnection = new MsgToOffice365Implementation.CDestination_ConnectionObject();
                        m_destinationEnumrator = new MsgToOffice365Implementation.CDestinaton_EnumeratorObject();
                        m_SourceFilterObject = new MsgToOffice365Implementation.CSource_FilterObject();
                        m_jobInfoWriter = new MsgToOffice365Implementation.CMsgToOfficeJobInfoWriter();
                        m_mappingDetails = new MsgToOffice365Implementation.CMsgToOffice365MappingDetails();
                        m_InformationDetails.jobType = CCommonClass.CModules.MSGEML_To_OFFICE365;
                    }
                    CUserControlDestinationConnection uerConnection = (CUserControlDestinationConnection)m_formPages[1];
                    // The loading form is shown modally and uses the connection and enumerator
                    // objects with the entered credentials. Afterwards an empty error string means
                    // the connection succeeded.
                    Cloadingform cloadingform = new Cloadingform(m_destinationConnection, m_destinationEnumrator, uerConnection, m_projectAttribute);
                    cloadingform.ShowDialog();
                    cloadingform.ReturnError(ref strError);
                    if (string.IsNullOrEmpty(strError))
                    {
                        // Credentials are saved and the destination mailboxes are fetched into
                        // m_destinationObjectList only after a successful connection. Page 2 is
                        // filled with them before it is shown.
                        uerConnection.SaveCredtionals();
                        m_destinationCredtionals = uerConnection.GetCredtional();
                        cloadingform.ReturnUserMailbox(ref m_destinationObjectList);
                        CUserControlShowDestinationUser uerUserselction = (CUserControlShowDestinationUser)m_formPages[2];
                        uerUserselction.showObjects(m_destinationObjectList);
                        m_nPageIndex++;
                        LoadNewPage();
                        // Runs after the page is loaded, so the user list starts with nothing
                        // selected each time page 1 is passed.
                        uerUserselction.ClearSelectection();
                    }
                    else
                    {
                        MessageBox.Show(strError, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
                else if (m_nPageIndex == 2)
                {
                    CUserControlShowDestinationUser uerUserselction = (CUserControlShowDestinationUser)m_formPages[2];
                    // The wizard moves on only when a destination user is selected. Otherwise it
                    // stays on page 2 without a message from this method.
                    if (uerUserselction.GetSelectedUser(ref m_SelectedDestinationObject))
                    {
                        CUserControlReviewAndFilter uerFilter = (CUserControlReviewAndFilter)m_formPages[3];
                        uerFilter.showMapping(strRootfolderPath, m_Sourceobjectlist, m_SelectedDestinationObject);
                        m_nPageIndex++;
                        LoadNewPage();
                    }

                }
                else if (m_nPageIndex == 3)
                {
                    string strFilterErrorMssg = string.Empty;
                    CUserControlReviewAndFilter uerFilter = (CUserControlReviewAndFilter)m_formPages[3];
                    if (uerFilter.validateFilters(ref strFilterErrorMssg))
                    {
                        // The validated filter settings are written into the filter object created
                        // on page 1, which SetJobDetails later stores in the job details.
                        uerFilter.getSourceFilter(m_SourceFilterObject);
                        m_nPageIndex++;
                        LoadNewPage();
                    }
                    else
                    {
                        MessageBox.Show(strFilterErrorMssg, m_projectAttribute.GetMessageTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                else if (m_nPageIndex == 4)
                {
                    // Builds m_InformationDetails from every page before it is written. The job
                    // record is then added to the project's job list, and the task is scheduled
                    // last.
                    SetJobDetails();
                    m_jobInfoWriter.writeXml(m_InformationDetails, m_projectJobId);

                    ReadWriteXml.CJobDetail jobDetail = new ReadWriteXml.CJobDetail();

                    jobDetail.JobName = m_projectJobId.m_strJobName;
                    jobDetail.JobGuid = m_projectJobId.m_strJobId;
                    jobDetail.CloudService = m_SelectedModule.ToString();
                    jobDetail.DeleteStatus = "";
                    ReadWriteXml.CReadWriteProjectJobs cReadWriteProjectJobs = new ReadWriteXml.CReadWriteProjectJobs();
                    cReadWriteProjectJobs.WriteProjectJob(m_projectJobId.m_strProjectId, jobDetail);
                    // If scheduling fails, the wizard stays open on the last page even though the
                    // job information and project entry have already been written.
                    if (!CreateSchedule())
                    {
                        return;
                    }
                    bisClosed = true;
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception Ex)
            {
                string strMessage = Ex.Message;
                CCommonClass.CLogger objLog = CCommonClass.CLogger.GetInstance();
                objLog.WriteErrorLog(String.Format(" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now), @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\MailMigrationSuite\MsgToOffice365\CParentWizard.cs", "Next", 311);
            }
        }

        private void SetJobDetails()
        {
            try
            {
                CUserControlScheduling uerschedule = (CUserControlScheduling)m_formPages[4];
                CCommonClass.CJobScheduleInfo jobScheduleInfo = new CCommonClass.CJobScheduleInfo();

                jobScheduleInfo.DeleteStatus = "";
                // The format gives the day without padding, the full month name, the four-digit
                // year and a 12-hour time with an AM/PM marker, all separated as in the pattern.
                jobScheduleInfo.CreationDate = DateTime.Now.ToString("d, MMMM, yyyy hh:mm:ss tt");
                jobScheduleInfo.JobSummary = uerschedule.GetSummary();
                m_InformationDetails.jobScheduleInfo = jobScheduleInfo;
                // The mapping, destination type, source type and filter are filled in only for the
                // MSG/EML to Office 365 job type set on page 1. The cast below requires
                // m_mappingDetails to be that concrete type.
                if (m_InformationDetails.jobType == CCommonClass.CModules.MSGEML_To_OFFICE365)
                {
                    MsgToOffice365Implementation.CMsgToOffice365MappingDetails mappingDtls = (MsgToOffice365Implementation.CMsgToOffice365MappingDetails)m_mappingDetails;
                    mappingDtls.setDestinationObject(m_SelectedDestinationObject);
                    mappingDtls.setSourceObjectList(m_Sourceobjectlist);
                    mappingDtls.SetDestinationCredtionals(m_destinationCredtionals);
                    m_InformationDetails.mappingDetails = mappingDtls;
                    m_InformationDetails.DestinationType = "Office365";
                    m_InformationDetails.TempModuleName = m_TempModule.ToString();

                    if (strRootfolderPath != "")
                    {
                        m_InformationDetails.SourceType = "Folder";
                    }
                    else
                    {
                        m_InformationDetails.SourceType = "File";
                    }
                    m_InformationDetails.sourceFilter = m_SourceFilterObject;
                }
            }
            catch (Exception Ex)
            {
                CCommonClass.CLogger objLog = CCommonClass.CLogger.GetInstance();
                objLog.WriteErrorLog(String.Format(" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now), @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\MailMigrationSuite\MsgToOffice365\CParentWizard.cs", "SetJobDetails", 349);
            }
        }

        private bool CreateSchedule()
        {
            try
            {
                // The trigger comes from the scheduling page. A null trigger means the task gets
                // no trigger and is started right after registration.
                Trigger Starttrigger = ((CUserControlScheduling)m_formPages[4]).GetTrigger();
                using (TaskService ts = new TaskService())
                {
                    TaskDefinition td = ts.NewTask();
                    // The job id goes into the task description, and is also the task name used to
                    // register and to find the task.
                    td.RegistrationInfo.Description = m_projectJobId.m_strJobId;
                    // A zero execution time limit lets the task run with no time limit.
                    td.Settings.ExecutionTimeLimit = TimeSpan.Zero;
                    if (Starttrigger != null)
                    {
                        td.Triggers.Add(Starttrigger);
                    }
                    // The task is set to run at the highest privilege level.
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                    bool bHasEdits = false;
                    // The action runs an executable from the application's own folder. Its
                    // argument is the project id, job id and an edit flag joined by commas;
                    // bHasEdits is false, so project "P1" and job "J1" give "P1,J1,0".
                    td.Actions.Add(Path.GetDirectoryName(Application.ExecutablePath) + @"\TrackerEXE.exe", m_projectJobId.m_strProjectId + "," + m_projectJobId.m_strJobId + "," + (bHasEdits ? "1" : "0"), null);
                    ts.RootFolder.RegisterTaskDefinition(m_projectJobId.m_strJobId, td);

                    // With no trigger the task is looked up by the job-id name in the root folder
                    // and run immediately.
                    if (Starttrigger == null)
                    {
                        Task taskrun = ts.FindTask(m_projectJobId.m_strJobId, true);
                        taskrun.Run();
                    }
                }
                return true;
            }
            catch (Exception Ex)
            {
                CCommonClass.CLogger objLog = CCommonClass.CLogger.GetInstance();
                objLog.WriteErrorLog(String.Format(" {0} {1}  {2}", Ex.Message, Ex.StackTrace, DateTime.Now), @"D:\Projects\ProjectAtSVN223\srcOfCloudBackup\OtherProjects\MailMigrationSuite\MsgToOffice365\CParentWizard.cs", "CreateSchedule", 383);
            }
            return false;
        }
        #endregion
    }
}
