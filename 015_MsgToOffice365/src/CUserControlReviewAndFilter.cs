/*
 * A WinForms user control that shows which source folders or files map to the chosen destination
 * user, and collects the migration filter settings. The constructor sets the defaults: the date
 * pickers and the three folder-name boxes start disabled, incremental skipping starts checked, and
 * the timeout list starts at a fixed entry. The checkbox handlers turn each folder-name box on or
 * off and keep the three separate-folder options mutually exclusive. validateFilters reports the
 * first missing or inconsistent entry. getSourceFilter copies the checked options, the timeout and
 * the incremental flag into the caller's ISourceFilter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace MsgToOffice365
{
    public partial class CUserControlReviewAndFilter : UserControl
    {
        public CUserControlReviewAndFilter()
        {
            InitializeComponent();
            dateTimePickerstart.Enabled = false;
            dateTimePickerEnd.Enabled = false;
            tbfullhirSepratefoldertext.Enabled = false;
            tbWithoutfullhireachtext.Enabled = false;
            tbAllMailSeparate.Enabled = false;
            cbSkipIncremental.Checked = true;
            // Index 6 of the zero-based list "2 Minutes" … "20 Minutes" is "14 Minutes", so the
            // timeout defaults to 14 unless the user changes it.
            dpDownloadingTime.SelectedIndex = 6;
            // Both pickers start at the current moment, so the default range is today only;
            // validateFilters accepts start equal to end because it extends the end to 23:59:59.
            dateTimePickerstart.Value = DateTime.Now;
            dateTimePickerEnd.Value = DateTime.Now;
        }

        //------------Mainfunctions-----
        
        #region "Function that are to call for UserControl Review And Filter"

        /*
         * Function is used to show mapping of source to destination users/folder
         * */
        public void showMapping(string strRootfolderPath, List<CLoud_Interfaces.ISourceObject> objectlist, CLoud_Interfaces.IDestinationObject m_SelectedDestinationObject)
        {
            try
            {
                // Clearing first makes repeated calls replace the grid contents rather than append
                // to them.
                showmappingdg.Rows.Clear();
                // Any path other than string.Empty maps the whole root folder to the destination
                // user as a single row; otherwise each source object gets its own row, all
                // pointing at the same user.
                if (strRootfolderPath != string.Empty)
                {
                    string Destinationemailid = m_SelectedDestinationObject.GetUserEmailId();
                    showmappingdg.Rows.Add(strRootfolderPath, Destinationemailid);
                }
                else
                {
                    // A null objectlist throws here, and the catch below logs it, leaving the
                    // just-cleared grid empty.
                    foreach (CLoud_Interfaces.ISourceObject item in objectlist)
                    {
                        string Sourcemailid = item.GetPath();
                        string Destinationemailid = m_SelectedDestinationObject.GetUserEmailId();
                        showmappingdg.Rows.Add(Sourcemailid, Destinationemailid);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message, stack trace and time are logged and the exception is not rethrown,
                // so the caller sees no failure.
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        #region "Event handelers"

        private void CbDateTime_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Disabling the pickers keeps their values; getSourceFilter ignores those values
                // unless this box is checked.
                if (CbDateTime.Checked)
                {
                    dateTimePickerstart.Enabled = true;
                    dateTimePickerEnd.Enabled = true;
                }
                else
                {
                    dateTimePickerstart.Enabled = false;
                    dateTimePickerEnd.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }


        private void cbSelectSeparatefolder_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (cbSelectSeparatefolder.Checked)
                {
                    tbfullhirSepratefoldertext.Enabled = true;
                    // Unchecking the other two options fires their own CheckedChanged handlers,
                    // which disable their text boxes, so at most one separate-folder option stays
                    // active.
                    cbmigrateWthoutHirerachy.Checked = false;
                    cbAllMailSeprate.Checked = false;
                }
                
                else
                {
                    tbfullhirSepratefoldertext.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /*
         * Function is used to validate the selected filters
         * */
        public bool validateFilters(ref string strError)
        {
            bool boolvalidate = true;
            try
            {
                if (CbDateTime.Checked)
                {
                    // The end is widened to the end of its day before comparing. Example: start 10
                    // Mar 15:00 and end 10 Mar 09:00 gives an end of 10 Mar 23:59:59, which
                    // passes; a start of 11 Mar 00:00 fails.
                    if (dateTimePickerstart.Value > dateTimePickerEnd.Value.Date + new TimeSpan(23, 59, 59))
                    {
                        strError = "End date must be equal or greater than Start date.";
                        boolvalidate = false;
                        // Each failed check returns at once, so strError carries only the first
                        // problem; strError is left untouched when every check passes.
                        return boolvalidate;
                    }
                }
                if (cbSelectSeparatefolder.Checked)
                {
                    string folder = tbfullhirSepratefoldertext.Text.Trim();
                    if (string.IsNullOrEmpty(folder))
                    {
                        strError = "Please enter separate folder name.";
                        boolvalidate = false;
                        return boolvalidate;
                    }
                }
                if (cbmigrateWthoutHirerachy.Checked)
                {
                    string folder = tbWithoutfullhireachtext.Text.Trim();
                    if (string.IsNullOrEmpty(folder))
                    {
                        strError = "Please enter separate folder name.";
                        boolvalidate = false;
                        return boolvalidate;
                    }
                }
                if (cbAllMailSeprate.Checked)
                {
                    string folder = tbAllMailSeparate.Text.Trim();
                    if (string.IsNullOrEmpty(folder))
                    {
                        strError = "Please enter separate folder name.";
                        boolvalidate = false;
                        return boolvalidate;
                    }
                }
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            // Every failed check has already returned, so reaching this line after a logged
            // exception still yields true.
            return boolvalidate;
           
        }

        /*
         * Function is used to set the filters and get the values here
         * */
        public void getSourceFilter(CLoud_Interfaces.ISourceFilter m_SourceFilterObject)
        {
            try
            {
                // Unchecked options call no setter, so the filter object keeps whatever values it
                // already held for them.
                if (CbDateTime.Checked)
                {
                    m_SourceFilterObject.SetDateModificationCheck(CbDateTime.Checked);
                    m_SourceFilterObject.SetStartDate(dateTimePickerstart.Value);
                    m_SourceFilterObject.SetEndDate(dateTimePickerEnd.Value);
                }
                if (cbSelectSeparatefolder.Checked)
                {
                    m_SourceFilterObject.SetwithfolderSeparateCheckCheck(cbSelectSeparatefolder.Checked);
                    m_SourceFilterObject.SetFullHirerachySepratefolder(tbfullhirSepratefoldertext.Text.Trim());
                }
                if (cbmigrateWthoutHirerachy.Checked)
                {
                    m_SourceFilterObject.SetwithoutfolderSeparateCheckCheck(cbmigrateWthoutHirerachy.Checked);
                    m_SourceFilterObject.SetWithoutFullHirerachySepratefolder(tbWithoutfullhireachtext.Text.Trim());
                }
                if (cbAllMailSeprate.Checked)
                {
                    m_SourceFilterObject.SetIsAllMailSeprateFolderCheck(cbAllMailSeprate.Checked);
                    m_SourceFilterObject.GetIsAllMailSeprateFolderName(tbAllMailSeparate.Text.Trim());
                }
                // The number is read from the item text. Example: "14 Minutes" split on the space
                // gives "14", and SetTimeOut receives 14.
                string getTimeStr = dpDownloadingTime.Text;

                string[] arr = getTimeStr.Split(new char[] { ' ' });

                m_SourceFilterObject.SetTimeOut(Convert.ToInt32(arr[0]));

                // Unlike the options above, the incremental flag is set whether it is checked or
                // not.
                m_SourceFilterObject.SetSkipIncrementalCheck(cbSkipIncremental.Checked);
            }
            catch (Exception ex)
            {
                CCommonClass.CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Applies the same exclusivity rule as the full-hierarchy handler, but without a
        /// try/catch.
        /// </summary>
        private void cbmigrateWthoutHirerachy_CheckedChanged(object sender, EventArgs e)
        {
            if (cbmigrateWthoutHirerachy.Checked)
            {
                tbWithoutfullhireachtext.Enabled = true;
                cbSelectSeparatefolder.Checked = false;
                cbAllMailSeprate.Checked = false;
            }
            else
            {
                tbWithoutfullhireachtext.Enabled = false;
            }
        }

        private void cbAllMailSeprate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Checking this option clears the two hierarchy options, which triggers their
                // handlers and disables their text boxes.
                if (cbAllMailSeprate.Checked)
                {
                    tbAllMailSeparate.Enabled = true;
                    cbSelectSeparatefolder.Checked = false;
                    cbmigrateWthoutHirerachy.Checked = false;
                }
                else
                {
                    tbAllMailSeparate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                string strError = ex.Message;
            }
        }

        private void CUserControlReviewAndFilter_Load(object sender, EventArgs e)
        {

        }
    }
}
