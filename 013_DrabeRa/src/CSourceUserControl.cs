/*
 * Drives a three-step screen: the user collects source mailboxes, collects destination mailboxes,
 * and pairs them in a grid, and a caller then reads the pairs through GetMapping. Sources and
 * destinations live in two lists, and a third list of mapping details records, per source name,
 * which destination email was picked, or null when none was. The add, delete and import handlers
 * edit these lists and then redraw the affected grids from them. Each screen area has two stacked
 * panels at the same spot, and SendToBack on one reveals the other, so an empty list shows its
 * connect or import panel and a filled one shows its grid. The selected module decides which
 * connection dialog opens, which CSV helper is used and which concrete source, destination and
 * mapping types are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CLoud_Interfaces;
using CCommonClass;
using ImapToImapImplementation;
using ImapToOffice365Implementation;

namespace DrabeRa
{
    public partial class CSourceUserControl : UserControl
    {
        /// <summary>
        /// Caption used for every message box and passed to the CSV helper calls.
        /// </summary>
        private string m_MessageTitle = string.Empty;
        /// <summary>
        /// Supplies the per-module panel texts and image indexes read in UpdateUi.
        /// </summary>
        private IModuleHelper m_ModuleHelper = null;
        /// <summary>
        /// Chooses between the IMAP-to-IMAP and IMAP-to-Office 365 paths throughout; NONE matches
        /// neither branch, so module-specific branches are skipped.
        /// </summary>
        private CModules m_SelectedModule = CModules.NONE;

        /// <summary>
        /// Every add path in this control skips a source whose name is already present, ignoring
        /// case; showSource redraws the source grid from this list.
        /// </summary>
        private List<ISourceObject> m_SourceObjectList = new List<ISourceObject>();
        /// <summary>
        /// The IMAP dialog and CSV import skip emails already present, ignoring case, while the
        /// Office 365 dialog is handed this list itself.
        /// </summary>
        private List<IDestinationObject> m_DestinationObjectList = new List<IDestinationObject>();

        //For showing in the mapped Manner Source and Destination
        private List<CMappingDetail> m_TempMappingDetails = new List<CMappingDetail>();
        /// <summary>
        /// Set in the constructor only for the two known modules, so for any other module it stays
        /// null.
        /// </summary>
        private ISourceCsvHelper m_SourceCsvHelper = null;
        /// <summary>
        /// Index into imageListCompanyIcon chosen by the caller; an index outside that list makes
        /// the constructor throw.
        /// </summary>
        private int m_iCompanyImageIndex = 0;

        /// <summary>
        /// Builds the designer controls first, because the header picture and later handlers need
        /// them, then keeps the caller's settings and picks the CSV helper that matches the module.
        /// </summary>
        public CSourceUserControl(string MessageTitle, IModuleHelper ModuleHelper, CModules SelectedModule, int iCompanyImageIndex)
        {
            m_iCompanyImageIndex = iCompanyImageIndex;
            InitializeComponent();
            // Must follow InitializeComponent; before that call both pbCompanyIcon and
            // imageListCompanyIcon are null.
            pbCompanyIcon.Image = imageListCompanyIcon.Images[m_iCompanyImageIndex];
            m_MessageTitle = MessageTitle;
            m_ModuleHelper = ModuleHelper;
            m_SelectedModule = SelectedModule;
            // Only these two modules get a CSV helper; the sample download, both import buttons
            // and the export all reuse it.
            if (SelectedModule == CModules.IMAP_TO_IMAP)
            {
                m_SourceCsvHelper = new CImapToImapCsvHelper();
            }
            else if (SelectedModule == CModules.IMAP_TO_OFFICE365)
            {
                m_SourceCsvHelper = new CImapToO365CsvHelper();
            }
        }
        /// <summary>
        /// Texts and images come from the module helper at load time, replacing the designer
        /// defaults.
        /// </summary>
        private void CSourceUserControl_Load(object sender, EventArgs e)
        {
            UpdateUi();
        }
        /// <summary>
        /// Replaces the designer's placeholder texts and pictures with those from the module
        /// helper; if any step fails, such as an image index outside its list, the error is logged
        /// and the remaining items keep their designer values.
        /// </summary>
        private void UpdateUi()
        {
            try
            {
                sourceheadinglabel.Text = m_ModuleHelper.GetSourceModuleText();
                SourceDestinationlabel.Text = m_ModuleHelper.GetDestinationModuleText();
                SourceImagebox.Image = imageListSource.Images[m_ModuleHelper.GetSourceModuleImageIndex()];
                DestinationImagebox.Image = imageListDestination.Images[m_ModuleHelper.GetDestinationModuleImageIndex()];
            }
            catch (Exception ex)
            {
                // Errors are written with message, stack trace and current time; most handlers
                // below use this same format.
                CLogger.GetInstance().WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Redraws the source grid from m_SourceObjectList and picks which of the two stacked
        /// source panels is visible. With sources, SourcePanel goes behind and the grid panel
        /// shows; with none, ShowingFilePanel goes behind and the connect panel shows again.
        /// </summary>
        private void showSource()
        {
            try
            {
                try
                {
                    // Rows are cleared and rebuilt each time, so the grid matches the list in
                    // order, including after deletes.
                    showMailboxDG.Rows.Clear();

                    if (m_SourceObjectList.Count > 0)
                    {
                        foreach (var objSrc in m_SourceObjectList)
                        {
                            showMailboxDG.Rows.Add(objSrc.GetName());
                        }
                        SourcePanel.SendToBack();
                    }
                    else
                    {
                        ShowingFilePanel.SendToBack();
                    }
                }
                catch (Exception ex)
                {
                    string err = ex.Message;
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Fills the caller's list with one mapping per source that has a destination picked in the
        /// grid, after checking that both lists are non-empty. If every detail is unmapped it stops
        /// with a message. If only some are, it asks, and on No it returns without adding anything.
        /// A source already in the caller's list, compared by name, is not added again, so two
        /// calls still leave one mapping per source. With no mapping details at all it returns
        /// silently and leaves the list unchanged.
        /// </summary>
        public void GetMapping(List<IMapping> m_SourceDestinationMapping)
        {
            try
            {
                if (m_SourceObjectList.Count <= 0)
                {
                    MessageBox.Show("Please add source.", m_MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (m_DestinationObjectList.Count <= 0)
                {
                    MessageBox.Show("Please add destination.", m_MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (m_TempMappingDetails.Count > 0)
                {
                    // Collects details whose destination is null or empty. That happens when the
                    // grid row shows --Select--, when the picked destination was deleted, or when
                    // the auto-match found nothing.
                    List<CMappingDetail> temp = m_TempMappingDetails.Where(x => string.IsNullOrEmpty(x.DestinationUserEmail)).ToList();

                    if (temp.Count > 0)
                    {
                        // Example: three details with none mapped gives temp.Count 3, equal to the
                        // total, so nothing can migrate; with one mapped, 2 differs from 3 and the
                        // user is asked.
                        if (temp.Count == m_TempMappingDetails.Count)
                        {
                            MessageBox.Show("Please Map source with destination.", m_MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else
                        {
                            string message = "Some of source mailboxes are not mapped with the destination\r\nonly the mapped source will be migrated.\r\nDo you want to continue?";
                            DialogResult result = MessageBox.Show(message, m_MessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            if (result == DialogResult.Yes)
                            {
                                // On Yes the list is reused to hold only the mapped details, and
                                // only those become mappings below.
                                temp = m_TempMappingDetails.Where(x => !string.IsNullOrEmpty(x.DestinationUserEmail)).ToList();

                                if (temp.Count > 0)
                                {
                                    foreach (var item in temp)
                                    {
                                        // Both objects are found by an exact string match on the
                                        // emails stored in the detail, which the grid copied from
                                        // the objects' own names.
                                        ISourceObject sourceObject = m_SourceObjectList.Where(x => x.GetName() == item.SourceUserEmail).FirstOrDefault();
                                        IDestinationObject destinationObject = m_DestinationObjectList.Where(x => x.GetUserEmailId() == item.DestinationUserEmail).FirstOrDefault();
                                        // The two module branches differ only in the concrete
                                        // mapping type; both set the same pair and apply the same
                                        // duplicate check.
                                        if (m_SelectedModule == CModules.IMAP_TO_OFFICE365)
                                        {
                                            {
                                                IMapping mapping = new CImapToO365Mapping();
                                                mapping.SetSourceObject(sourceObject);
                                                mapping.SetDestinationObject(destinationObject);
                                                if (!m_SourceDestinationMapping.Exists(x => x.GetSourceObject().GetName() == mapping.GetSourceObject().GetName()))
                                                {
                                                    m_SourceDestinationMapping.Add(mapping);
                                                }
                                            }
                                        }
                                        else if (m_SelectedModule == CModules.IMAP_TO_IMAP)
                                        {
                                            {
                                                IMapping mapping = new CImapToImapMapping();
                                                mapping.SetSourceObject(sourceObject);
                                                mapping.SetDestinationObject(destinationObject);
                                                if (!m_SourceDestinationMapping.Exists(x => x.GetSourceObject().GetName() == mapping.GetSourceObject().GetName()))
                                                {
                                                    m_SourceDestinationMapping.Add(mapping);
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Every detail has a destination here, so all of them become mappings.
                        foreach (var item in m_TempMappingDetails)
                        {
                            ISourceObject sourceObject = m_SourceObjectList.Where(x => x.GetName() == item.SourceUserEmail).FirstOrDefault();
                            IDestinationObject destinationObject = m_DestinationObjectList.Where(x => x.GetUserEmailId() == item.DestinationUserEmail).FirstOrDefault();
                            if (m_SelectedModule == CModules.IMAP_TO_OFFICE365)
                            {
                                {
                                    IMapping mapping = new CImapToO365Mapping();
                                    mapping.SetSourceObject(sourceObject);
                                    mapping.SetDestinationObject(destinationObject);
                                    if (!m_SourceDestinationMapping.Exists(x => x.GetSourceObject().GetName() == mapping.GetSourceObject().GetName()))
                                    {
                                        m_SourceDestinationMapping.Add(mapping);
                                    }
                                }
                            }
                            else if (m_SelectedModule == CModules.IMAP_TO_IMAP)
                            {
                                {
                                    IMapping mapping = new CImapToImapMapping();
                                    mapping.SetSourceObject(sourceObject);
                                    mapping.SetDestinationObject(destinationObject);
                                    if (!m_SourceDestinationMapping.Exists(x => x.GetSourceObject().GetName() == mapping.GetSourceObject().GetName()))
                                    {
                                        m_SourceDestinationMapping.Add(mapping);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Same pattern as showSource for the destination side: rebuilds showDestinationMailboxDG
        /// from m_DestinationObjectList and swaps DestinationPanel with showingSelectedDestination,
        /// which sit at the same position.
        /// </summary>
        private void showDestination()
        {
            try
            {
                showDestinationMailboxDG.Rows.Clear();

                if (m_DestinationObjectList.Count > 0)
                {
                    foreach (var desObj in m_DestinationObjectList)
                    {
                        showDestinationMailboxDG.Rows.Add(desObj.GetUserEmailId());
                    }
                    DestinationPanel.SendToBack();
                }
                else
                {
                    showingSelectedDestination.SendToBack();
                }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Runs the Office 365 connection dialog, and only an OK result touches the data. The form
        /// is handed m_DestinationObjectList itself; unlike the IMAP path, no duplicate check runs
        /// here before the destination grid is redrawn.
        /// </summary>
        private void Office365DialogWork()
        {
            try
            {
                Office365Connectionfrm m_Office365Connectionfrm = new Office365Connectionfrm(m_SelectedModule);

                // ShowDialog blocks until the form closes; any result other than OK leaves both
                // lists and grids as they were.
                DialogResult diaResult = m_Office365Connectionfrm.ShowDialog();
                if (diaResult == System.Windows.Forms.DialogResult.OK)
                {
                    m_Office365Connectionfrm.GetDestinationList(m_DestinationObjectList);

                    showDestination();
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Runs the IMAP connection dialog for either side: bDestType true fills the destination
        /// list, false fills the source list. The dialog writes into a temporary list, and only its
        /// first entry is taken. That entry is added only if no existing entry has the same email
        /// or name, ignoring case. The grid for that side is redrawn even when the entry was a
        /// duplicate.
        /// </summary>
        private void ImapDialogWork(bool bDestType)
        {
            try
            {
                List<ISourceObject> m_TempSourceObjectList = new List<ISourceObject>();

                ImapConnectionFrm m_ImapConnectionFrm = new ImapConnectionFrm(m_SelectedModule, bDestType);

                DialogResult diaResult = m_ImapConnectionFrm.ShowDialog();
                if (diaResult == System.Windows.Forms.DialogResult.OK)
                {
                    if (bDestType)
                    {
                        List<IDestinationObject> m_TempDestinationObjectList = new List<IDestinationObject>();
                        m_ImapConnectionFrm.GetDestinationObject(m_TempDestinationObjectList);
                        // Example: an existing entry stored with capitals and a new one typed in
                        // lower case compare equal after ToLower, so the new one is dropped.
                        bool AlreadyExist = m_DestinationObjectList.Exists(x => x.GetUserEmailId().ToLower() == m_TempDestinationObjectList[0].GetUserEmailId().ToLower().ToString());
                        if (!AlreadyExist)
                        {
                            m_DestinationObjectList.Add(m_TempDestinationObjectList[0]);
                        }
                        showDestination();

                    }
                    else
                    {
                        m_ImapConnectionFrm.GetSourceObject(m_TempSourceObjectList);
                        bool AlreadyExist = m_SourceObjectList.Exists(x => x.GetName().ToLower() == m_TempSourceObjectList[0].GetName().ToLower().ToString());
                        if (!AlreadyExist)
                        {
                            m_SourceObjectList.Add(m_TempSourceObjectList[0]);
                        }
                        showSource();

                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
     
        /// <summary>
        /// Rebuilds the mapping grid. The combo column's items become --Select-- at index 0,
        /// followed by every destination email in list order, and then one row is added per source.
        /// A source that already has a detail keeps its pick if that email is still among the
        /// items; otherwise the row falls back to --Select-- and the detail is reset. A source
        /// without a detail gets a new one, with the automatic guess below. The mapping panel pair
        /// is then swapped according to whether any rows were added.
        /// </summary>
        private void showUpdatedSourceDestination()
        {
            try
            {
                showMappingdg.Rows.Clear();
                DataGridViewComboBoxColumn cb = (DataGridViewComboBoxColumn)showMappingdg.Columns["DestinationAccount"];
                // Items are rebuilt before any row is added, since each row's second value is
                // taken from these items.
                cb.Items.Clear();
                cb.Items.Add("--Select--");
                foreach (var item in m_DestinationObjectList)
                {
                    cb.Items.Add(item.GetUserEmailId());
                }
                for (int i = 0; i < m_SourceObjectList.Count; i++)
                {
                    // Details are matched to sources ignoring case, one per source name.
                    CMappingDetail mappingDetail = m_TempMappingDetails.Where(x => x.SourceUserEmail.ToLower() == m_SourceObjectList[i].GetName().ToLower()).FirstOrDefault();
                    if (mappingDetail != null)
                    {
                        if (!string.IsNullOrEmpty(mappingDetail.DestinationUserEmail))
                        {
                            int index = cb.Items.IndexOf(mappingDetail.DestinationUserEmail);
                            // The saved destination is no longer listed, for instance after it was
                            // removed, so the row shows --Select-- and the detail goes back to
                            // unmapped.
                            if (index == -1)
                            {
                                showMappingdg.Rows.Add(m_SourceObjectList[i].GetName(), cb.Items[0]);
                                mappingDetail.DestinationUserEmail = null;
                            }
                            else
                            {
                                showMappingdg.Rows.Add(m_SourceObjectList[i].GetName(), cb.Items[index]);
                            }
                        }
                        else
                        {
                            showMappingdg.Rows.Add(m_SourceObjectList[i].GetName(), cb.Items[0]);
                        }
                    }
                    else
                    {
                        {
                            // First time this source is seen: a new detail is created and added
                            // whether or not it gets mapped, so later redraws reuse it and never
                            // guess again for this source.
                            CMappingDetail tempMappingDetail = new CMappingDetail();
                            tempMappingDetail.SourceUserEmail = m_SourceObjectList[i].GetName();
                            // The auto-match takes the part of the source name before the first
                            // at-sign, or the whole name when there is none. It then picks the
                            // first destination, in list order, whose email starts with that part,
                            // ignoring case. Example: a local part ann would match a destination
                            // starting with anna if that one comes first in the list.
                            int index = m_SourceObjectList[i].GetName().IndexOf('@');
                            string strSourceMail = index >= 0 ? m_SourceObjectList[i].GetName().Substring(0, index) : m_SourceObjectList[i].GetName();

                            var destinationObject = m_DestinationObjectList.Where(x => x.GetUserEmailId().ToLower().StartsWith(strSourceMail.ToLower())).FirstOrDefault();
                            if (destinationObject != null)
                            {
                                if (!string.IsNullOrEmpty(destinationObject.GetUserEmailId()))
                                {
                                    index = cb.Items.IndexOf(destinationObject.GetUserEmailId());
                                    if (index == -1)
                                    {
                                        showMappingdg.Rows.Add(m_SourceObjectList[i].GetName(), cb.Items[0]);
                                    }
                                    else
                                    {
                                        showMappingdg.Rows.Add(m_SourceObjectList[i].GetName(), cb.Items[index]);
                                        // Only this path sets the new detail's destination; when
                                        // the guess fails, the detail stays unmapped and the row
                                        // shows --Select--.
                                        tempMappingDetail.DestinationUserEmail = cb.Items[index].ToString();
                                    }
                                }
                            }
                            else
                            {
                                showMappingdg.Rows.Add(m_SourceObjectList[i].GetName(), cb.Items[0]);
                            }
                            m_TempMappingDetails.Add(tempMappingDetail);
                        }
                    }

                }
                // imagepanel and showingMappindDatadg overlap at the same spot; when rows exist,
                // sending the image panel back brings the grid panel forward.
                if (showMappingdg.Rows.Count > 0)
                {
                    imagepanel.SendToBack();
                }
                else
                {
                    showingMappindDatadg.SendToBack();
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Adds a source through the IMAP dialog; both modules use the same IMAP source path.
        /// Afterwards the mapping grid is rebuilt only when both lists have entries; otherwise the
        /// import panel is brought forward. The add and delete handlers for the source and
        /// destination grids below all end with this same step.
        /// </summary>
        private void btnAddSource_Click(object sender, EventArgs e)
        {
            try
            {
                if (CModules.IMAP_TO_IMAP == m_SelectedModule)
                {
                    ImapDialogWork(false);
                }
                else if (CModules.IMAP_TO_OFFICE365 == m_SelectedModule)
                {
                    ImapDialogWork(false);
                }

                // showUpdatedSourceDestination already swaps panels by row count; this extra
                // SendToBack shows the grid panel here even if no rows were added.
                if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                {
                    showUpdatedSourceDestination();
                    imagepanel.SendToBack();
                }
                else { showingMappindDatadg.SendToBack(); }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Adds a destination. IMAP-to-IMAP reuses the IMAP dialog in destination mode, and
        /// IMAP-to-Office 365 opens the Office 365 dialog; the mapping refresh then follows the
        /// same rule as for sources.
        /// </summary>
        private void btnAddDestination_Click(object sender, EventArgs e)
        {
            try
            {
                if (CModules.IMAP_TO_IMAP == m_SelectedModule)
                {
                    ImapDialogWork(true);
                }
                else if (CModules.IMAP_TO_OFFICE365 == m_SelectedModule)
                {
                    Office365DialogWork();
                }

                if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                {
                    showUpdatedSourceDestination();
                    imagepanel.SendToBack();
                }
                else { showingMappindDatadg.SendToBack(); }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Small add button beside the source grid; it behaves exactly like the Connect button on
        /// the empty source panel.
        /// </summary>
        private void btnAddSrc_Click(object sender, EventArgs e)
        {
            try
            {
                if (CModules.IMAP_TO_IMAP == m_SelectedModule)
                {
                    ImapDialogWork(false);
                }
                else if (CModules.IMAP_TO_OFFICE365 == m_SelectedModule)
                {
                    ImapDialogWork(false);
                }
                if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                {
                    showUpdatedSourceDestination();
                    imagepanel.SendToBack();
                }
                else { showingMappindDatadg.SendToBack(); }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Removes every source and all mapping details, since details are keyed by source; with
        /// the source list empty, the panel swap falls back to the import panel.
        /// </summary>
        private void btnDelAllSrc_Click(object sender, EventArgs e)
        {
            try
            {
                m_SourceObjectList.Clear();
                m_TempMappingDetails.Clear();
                showSource();
                if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                {
                    showUpdatedSourceDestination();
                    imagepanel.SendToBack();
                }
                else { showingMappindDatadg.SendToBack(); }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Removes the sources selected in the source grid, together with their mapping details.
        /// The designer allows only one selected row, but the loop handles any count; with no row
        /// selected, nothing changes.
        /// </summary>
        private void btnDelSrc_Click(object sender, EventArgs e)
        {
            try
            {
                var lstSel = showMailboxDG.SelectedRows;

                if (lstSel.Count > 0)
                {
                    foreach (DataGridViewRow item in lstSel)
                    {
                        // The row text came from GetName in showSource, so an exact match finds
                        // the object; calling Remove with a null result changes nothing.
                        ISourceObject selected = m_SourceObjectList.Where(x => x.GetName() == item.Cells[0].Value.ToString()).FirstOrDefault();
                        m_SourceObjectList.Remove(selected);

                        if (m_TempMappingDetails.Count > 0)
                        {
                            CMappingDetail mappingdetailSelected = m_TempMappingDetails.Where(x => x.SourceUserEmail.ToLower() == item.Cells[0].Value.ToString().ToLower()).FirstOrDefault();
                            if (mappingdetailSelected != null)
                            {
                                m_TempMappingDetails.Remove(mappingdetailSelected);
                            }
                        }
                    }

                    // The grid is redrawn once, after all removals, so it matches the list.
                    showSource();

                    // With no sources left, any remaining details are dropped so a later add
                    // starts without old picks.
                    if (m_SourceObjectList.Count == 0)
                    {
                        m_TempMappingDetails.Clear();
                    }

                    if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                    {
                        showUpdatedSourceDestination();
                        imagepanel.SendToBack();
                    }
                    else { showingMappindDatadg.SendToBack(); }
                }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Small add button beside the destination grid; it behaves the same as the destination
        /// panel's Connect button.
        /// </summary>
        private void btnAddDes_Click(object sender, EventArgs e)
        {
            try
            {
                if (CModules.IMAP_TO_IMAP == m_SelectedModule)
                {
                    ImapDialogWork(true);
                }
                else if (CModules.IMAP_TO_OFFICE365 == m_SelectedModule)
                {
                    Office365DialogWork();
                }
                if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                {
                    showUpdatedSourceDestination();
                    imagepanel.SendToBack();
                }
                else { showingMappindDatadg.SendToBack(); }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Removes all destinations and all mapping details; because the details are cleared, every
        /// source is auto-matched afresh once destinations are added again.
        /// </summary>
        private void btnDelAllDest_Click(object sender, EventArgs e)
        {
            try
            {
                m_DestinationObjectList.Clear();
                showDestination();
                m_TempMappingDetails.Clear();
                if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                {
                    showUpdatedSourceDestination();
                    imagepanel.SendToBack();
                }
                else { showingMappindDatadg.SendToBack(); }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Removes the selected destination and resets a detail that pointed at it to unmapped
        /// while keeping the detail, so that source keeps its row, shows --Select-- and is not
        /// auto-matched again.
        /// </summary>
        private void btnDelDest_Click(object sender, EventArgs e)
        {
            try
            {
                var lstSel = showDestinationMailboxDG.SelectedRows;
                if (lstSel.Count > 0)
                {
                    foreach (DataGridViewRow item in lstSel)
                    {
                        IDestinationObject selected = m_DestinationObjectList.Where(x => x.GetUserEmailId() == item.Cells[0].Value.ToString()).FirstOrDefault();
                        m_DestinationObjectList.Remove(selected);
                        if (m_TempMappingDetails.Count > 0)
                        {
                            CMappingDetail mappingdetailSelected = m_TempMappingDetails.Where(x => x.DestinationUserEmail == item.Cells[0].Value.ToString()).FirstOrDefault();
                            if (mappingdetailSelected != null)
                            {
                                mappingdetailSelected.DestinationUserEmail = null;
                            }
                        }
                    }
                    showDestination();

                    // With no destinations left all details are cleared, so re-adding destinations
                    // re-runs the auto-match for every source.
                    if (m_DestinationObjectList.Count == 0)
                    {
                        m_TempMappingDetails.Clear();
                    }
                    if (m_SourceObjectList.Count > 0 && m_DestinationObjectList.Count > 0)
                    {
                        showUpdatedSourceDestination();
                        imagepanel.SendToBack();
                    }
                    else { showingMappindDatadg.SendToBack(); }
                }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Asks the module's CSV helper for a sample file. The helper reports the saved path
        /// through the ref argument; a non-empty path is shown to the user, and an empty one shows
        /// nothing.
        /// </summary>
        private void btnDownloadSampleCsv_Click(object sender, EventArgs e)
        {
            try
            {
                string outputFilePath = string.Empty;
                m_SourceCsvHelper.DownloadSampleCsv(m_MessageTitle, ref outputFilePath);
                if (!string.IsNullOrEmpty(outputFilePath))
                {
                    MessageBox.Show(outputFilePath, m_MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// After confirmation, clears the sources and all details and shows the empty source panel.
        /// The mapping grid's rows are not cleared, but its panel goes behind the import panel.
        /// </summary>
        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("Do you want to delete all your mapping?", m_MessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (result == DialogResult.Yes)
                {
                    // The source list and mapping details are cleared here; destinations are
                    // left as they are.
                    m_SourceObjectList.Clear();
                    m_TempMappingDetails.Clear();
                    showSource();
                    showingMappindDatadg.SendToBack();
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Deletes the source of the selected mapping row along with its detail, then redraws all
        /// three grids. Destinations stay in their list. The source and mapping panels are then
        /// chosen by the empty checks in showSource and showUpdatedSourceDestination.
        /// </summary>
        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                string strSourceMailbox = showMappingdg.SelectedRows[0].Cells[0].Value?.ToString();
                string strDestinationMailbox = showMappingdg.SelectedRows[0].Cells[1].Value?.ToString();

                ISourceObject selectedSource = m_SourceObjectList.Where(x => x.GetName().ToLower() == strSourceMailbox.ToLower()).FirstOrDefault();
                m_SourceObjectList.Remove(selectedSource);

                // The detail is matched by the exact source name, the same text the grid row was
                // filled with.
                CMappingDetail mappingdetailSelected = m_TempMappingDetails.Where(x => x.SourceUserEmail == strSourceMailbox).FirstOrDefault();
                m_TempMappingDetails.Remove(mappingdetailSelected);

                showSource();
                showDestination();
                showUpdatedSourceDestination();
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }


        /// <summary>
        /// Adjusts the combo editor of the destination column when it opens: the drop-down height
        /// is the grid height minus 70 pixels, so the designer height of 164 gives 94.
        /// </summary>
        private void showMappingdg_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                System.Type t = e.Control.DataBindings.GetType();
                // Column index 1 is DestinationAccount, the only combo column, and the cast below
                // relies on that.
                if (showMappingdg.CurrentCell.ColumnIndex == 1)
                {
                    ComboBox comboBox = (ComboBox)e.Control;
                    comboBox.DropDownHeight = showMappingdg.Height - 70;
                    // When the editor opens with nothing selected, the combo is set to "--Select--".
                    if (comboBox.SelectedIndex < 0)
                        comboBox.SelectedIndex = 0;

                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Runs when the cell turns dirty and, through the designer wiring, also on
        /// CellValueChanged. Committing the edit at once pushes the picked combo item into the
        /// cell, so its value can be read now rather than when the user leaves the cell. The picked
        /// email is then stored in the row's detail, or null when --Select-- is chosen.
        /// </summary>
        private void showMappingdg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (showMappingdg.CurrentCell.ColumnIndex == 1)
                {
                    showMappingdg.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    // The current row pairs column 0, the source name, with column 1, the chosen
                    // item.
                    int nn = showMappingdg.CurrentCell.RowIndex;
                    string strSourceMailbox = showMappingdg.Rows[nn].Cells[0]?.Value.ToString();
                    string strDestinationMailbox = showMappingdg.Rows[nn].Cells[1]?.Value.ToString();
                    string destination = "--Select--";
                    if (strDestinationMailbox != destination)
                    {
                        CMappingDetail mappingdetailSelected = m_TempMappingDetails.Where(x => x.SourceUserEmail == strSourceMailbox).FirstOrDefault();
                        if (mappingdetailSelected != null)
                        {
                            mappingdetailSelected.DestinationUserEmail = strDestinationMailbox;
                        }
                    }
                    else
                    {
                        CMappingDetail mappingdetailSelected = m_TempMappingDetails.Where(x => x.SourceUserEmail == strSourceMailbox).FirstOrDefault();
                        mappingdetailSelected.DestinationUserEmail = null;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Imports a mapping CSV through the module's helper from the import panel and merges it
        /// into the lists; the success message appears only when at least one row came back.
        /// </summary>
        private void btnImportMappingCsv_Click(object sender, EventArgs e)
        {
            try
            {
                string outputFilePath = string.Empty;
                List<CMappingDetail> mappingDetailList = m_SourceCsvHelper.ImportCsv(m_MessageTitle, ref outputFilePath);
                ShowImportMappedData(mappingDetailList);
                if (mappingDetailList.Count > 0)
                {
                    MessageBox.Show("CSV Imported successfully.", m_MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Writes the current grid to CSV through the helper. Each mapping row yields one entry
        /// with the source's host, email, password and port, plus the destination's credentials
        /// when one is picked; each destination that no row uses then gets one more entry. Example:
        /// three rows with two of three destinations picked gives four entries. The destination
        /// fields reuse credential slots: host name becomes the tenant id, port becomes the client
        /// id and password becomes the client secret value, the same pairing ShowImportMappedData
        /// reads back.
        /// </summary>
        private void btnExportlisttoCsv_Click(object sender, EventArgs e)
        {
            try
            {
                List<CMappingDetail> mappingDetailList = new List<CMappingDetail>();
                foreach (DataGridViewRow row in showMappingdg.Rows)
                {
                    // Each row is built in its own try, so a row that fails, for instance with no
                    // matching source object, is left out while the others are still exported.
                    try
                    {
                        CMappingDetail objItem = new CMappingDetail();
                        string source = row.Cells[0].Value?.ToString();
                        string Destination = row.Cells[1].Value?.ToString();
                        ISourceObject sourceObjectObj = m_SourceObjectList.Where(x => x.GetName().ToLower() == source.ToLower()).FirstOrDefault();
                        objItem.SourceHostName = sourceObjectObj.GetSourceCredtional().GetHostName();
                        objItem.SourceUserEmail = sourceObjectObj.GetSourceCredtional().GetUserEmail();
                        objItem.SourcePassword = sourceObjectObj.GetSourceCredtional().GetPassword();
                        objItem.SourcePort = sourceObjectObj.GetSourceCredtional().GetPort();

                        // --Select-- means no destination, so such rows are exported with source
                        // fields only.
                        if (!Destination.Equals("--Select--"))
                        {
                            IDestinationObject destinationObjectObj = m_DestinationObjectList.Where(x => x.GetUserEmailId().ToLower() == Destination.ToLower()).FirstOrDefault();
                            if (destinationObjectObj != null)
                            {
                                objItem.DestinationUserEmail = destinationObjectObj.GetDestinationCredtional().GetUserEmail();
                                objItem.DestinationTenantId = destinationObjectObj.GetDestinationCredtional().GetHostName();
                                objItem.DestinationClientId = destinationObjectObj.GetDestinationCredtional().GetPort();
                                objItem.DestinationClientSecretValue = destinationObjectObj.GetDestinationCredtional().GetPassword();
                            }
                        }

                        mappingDetailList.Add(objItem);
                    }
                    catch (Exception ex)
                    {
                        string strerr = ex.Message;
                    }
                }

                // Destinations that no row refers to still go into the file, with no source fields
                // set.
                foreach (IDestinationObject item in m_DestinationObjectList)
                {
                    if (!mappingDetailList.Exists(x => x.DestinationUserEmail == item.GetDestinationCredtional().GetUserEmail()))
                    {
                        CMappingDetail objItem = new CMappingDetail();
                        objItem.DestinationUserEmail = item.GetDestinationCredtional().GetUserEmail();
                        objItem.DestinationTenantId = item.GetDestinationCredtional().GetHostName();
                        objItem.DestinationClientId = item.GetDestinationCredtional().GetPort();
                        objItem.DestinationClientSecretValue = item.GetDestinationCredtional().GetPassword();
                        mappingDetailList.Add(objItem);
                    }
                }

                string outputFilePath = string.Empty;
                m_SourceCsvHelper.ExportCsv(m_MessageTitle, mappingDetailList, ref outputFilePath);
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Import button on the mapping-grid panel; it runs the same steps as btnImportMappingCsv
        /// on the image panel, which sits at the same position.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                string outputFilePath = string.Empty;
                List<CMappingDetail> mappingDetailList = m_SourceCsvHelper.ImportCsv(m_MessageTitle, ref outputFilePath);
                ShowImportMappedData(mappingDetailList);
                if (mappingDetailList.Count > 0)
                {
                    MessageBox.Show("CSV Imported successfully.", m_MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                var logger = CLogger.GetInstance();
                logger.WriteErrorLog(String.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Merges imported CSV rows into the source, destination and detail lists, then redraws all
        /// grids. A source object is built only when email, host, port and password are all
        /// non-blank, and a destination only when its four fields are non-empty; names already
        /// listed, ignoring case, are skipped. Each row then updates the detail that has the same
        /// source email, replacing its destination fields when the email differs, or is added as a
        /// new detail if it names a source. showUpdatedSourceDestination then resets any picked
        /// destination that is not in the list.
        /// </summary>
        private void ShowImportMappedData(List<CMappingDetail> mappingDetailList)
        {
            try
            {
                foreach (var item in mappingDetailList)
                {
                    // Each row runs in its own try, so an exception skips the rest of that row,
                    // while earlier rows stay applied and later rows are still read.
                    try
                    {
                        if (CModules.IMAP_TO_IMAP== m_SelectedModule)
                        {
                            // Source fields are trimmed only for this test; the stored values keep
                            // any surrounding spaces.
                            if (!string.IsNullOrEmpty(item.SourceUserEmail.Trim()) && !string.IsNullOrEmpty(item.SourceHostName.Trim()) && !string.IsNullOrEmpty(item.SourcePort.Trim()) && !string.IsNullOrEmpty(item.SourcePassword.Trim()))
                            {
                                ISourceObject sourceObjectObj = new CImaptoImapSourceObject();
                                sourceObjectObj.SetName(item.SourceUserEmail);

                                ISourceCredtional objCred = new CImapToImapSourceCredtional();
                                objCred.SetHostName(item.SourceHostName);
                                objCred.SetUserEmail(item.SourceUserEmail);
                                objCred.SetPassword(item.SourcePassword);
                                objCred.SetPort(item.SourcePort);
                                sourceObjectObj.SetSourceCredtional(objCred);
                                bool AlreadyExist = m_SourceObjectList.Exists(x => x.GetName().ToLower() == sourceObjectObj.GetName().ToLower());
                                if (!AlreadyExist)
                                {
                                    m_SourceObjectList.Add(sourceObjectObj);
                                }
                            }
                            if (!string.IsNullOrEmpty(item.DestinationUserEmail) && !string.IsNullOrEmpty(item.DestinationTenantId) && !string.IsNullOrEmpty(item.DestinationClientId) && !string.IsNullOrEmpty(item.DestinationClientSecretValue))
                            {
                                IDestinationObject destinationObj = new CImapToImapDestinationObject();
                                destinationObj.setUserEmailId(item.DestinationUserEmail);

                                // Destination credentials hold the tenant id in the host name
                                // slot, the client id in the port slot and the secret in the
                                // password slot, mirroring the export.
                                IDestinationCredtionals objCred = new CImapToO365DestinationCredtionals();
                                objCred.SetHostName(item.DestinationTenantId);
                                objCred.SetUserEmail(item.DestinationUserEmail);
                                objCred.SetPassword(item.DestinationClientSecretValue);
                                objCred.SetPort(item.DestinationClientId);

                                destinationObj.SetDestinationCredtional(objCred);
                                bool AlreadyExist = m_DestinationObjectList.Exists(x => x.GetUserEmailId().ToLower() == destinationObj.GetUserEmailId().ToLower());
                                if (!AlreadyExist)
                                {
                                    m_DestinationObjectList.Add(destinationObj);
                                }
                            }
                        }
                        else if (CModules.IMAP_TO_OFFICE365== m_SelectedModule)
                        {
                            if (!string.IsNullOrEmpty(item.SourceUserEmail.Trim()) && !string.IsNullOrEmpty(item.SourceHostName.Trim()) && !string.IsNullOrEmpty(item.SourcePort.Trim()) && !string.IsNullOrEmpty(item.SourcePassword.Trim()))
                            {
                                ISourceObject sourceObjectObj = new CImaptoO365SourceObject();
                                sourceObjectObj.SetName(item.SourceUserEmail);

                                ISourceCredtional objCred = new CImapToO365SourceCredtional();
                                objCred.SetHostName(item.SourceHostName);
                                objCred.SetUserEmail(item.SourceUserEmail);
                                objCred.SetPassword(item.SourcePassword);
                                objCred.SetPort(item.SourcePort);
                                sourceObjectObj.SetSourceCredtional(objCred);
                                bool AlreadyExist = m_SourceObjectList.Exists(x => x.GetName().ToLower() == sourceObjectObj.GetName().ToLower());
                                if (!AlreadyExist)
                                {
                                    m_SourceObjectList.Add(sourceObjectObj);
                                }
                            }
                            if (!string.IsNullOrEmpty(item.DestinationUserEmail) && !string.IsNullOrEmpty(item.DestinationTenantId) && !string.IsNullOrEmpty(item.DestinationClientId) && !string.IsNullOrEmpty(item.DestinationClientSecretValue))
                            {
                                IDestinationObject destinationObj = new CImapToO365DestinationObject();
                                destinationObj.setUserEmailId(item.DestinationUserEmail);

                                IDestinationCredtionals objCred = new CImapToO365DestinationCredtionals();
                                objCred.SetHostName(item.DestinationTenantId);
                                objCred.SetUserEmail(item.DestinationUserEmail);
                                objCred.SetPassword(item.DestinationClientSecretValue);
                                objCred.SetPort(item.DestinationClientId);

                                destinationObj.SetDestinationCredtional(objCred);
                                bool AlreadyExist = m_DestinationObjectList.Exists(x => x.GetUserEmailId().ToLower() == destinationObj.GetUserEmailId().ToLower());
                                if (!AlreadyExist)
                                {
                                    m_DestinationObjectList.Add(destinationObj);
                                }
                            }
                        }


                        CMappingDetail mappingdetailSelected = m_TempMappingDetails.Where(x => x.SourceUserEmail == item.SourceUserEmail).FirstOrDefault();
                        if (mappingdetailSelected != null)
                        {
                            // Updating only when the email differs leaves the detail untouched on
                            // an identical re-import; a CSV row with an empty destination clears
                            // an existing pick, because empty differs from the stored email.
                            if (mappingdetailSelected.DestinationUserEmail != item.DestinationUserEmail)
                            {
                                mappingdetailSelected.DestinationUserEmail = item.DestinationUserEmail;
                                mappingdetailSelected.DestinationTenantId = item.DestinationTenantId;
                                mappingdetailSelected.DestinationClientId = item.DestinationClientId;
                                mappingdetailSelected.DestinationClientSecretValue = item.DestinationClientSecretValue;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(item.SourceUserEmail))
                            {
                                // The imported item itself becomes the detail, so its destination
                                // shows in the grid once that email is among the combo items.
                                m_TempMappingDetails.Add(item);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string strerr = ex.Message;
                    }
                }

                // All three views are refreshed even when nothing was imported, and the mapping
                // grid also checks each detail against the destination list.
                showSource();
                showDestination();
                showUpdatedSourceDestination();
            }
            catch (Exception ex)
            {
                string strerr = ex.Message;
            }
        }
    }
}
