/*
 * Moves IMAP-to-Office 365 mappings between CSV files and CMappingDetail lists through WinForms
 * dialogs, using CImapToO365CsvHeaderHelper as the row shape for CsvHelper. DownloadSampleCsv
 * writes a header-only template into a folder the user picks. ExportCsv converts the given
 * mappings with CreateExportList and writes the header followed by one row per mapping. ImportCsv
 * reads every row of a chosen .csv file as plain data, then hands the rows to
 * ShowImportedMappingDetails. That method checks that the first row carries the expected header
 * texts and turns each later row into a CMappingDetail, so files written by either export method
 * have the layout the import accepts.
 */
using CLoud_Interfaces;
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ImapToOffice365Implementation
{
    public class CImapToO365CsvHelper : ISourceCsvHelper
    {
        public void DownloadSampleCsv(string m_strMessageTitle, ref string StrErrorMessage)
        {
            try
            {
                using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                {
                    DialogResult result = folderBrowserDialog.ShowDialog();

                    // Cancelling the dialog, or closing it with a blank path, writes no file and
                    // shows no message.
                    if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                    {
                        String directoryPath = folderBrowserDialog.SelectedPath;
                        // The name is a fixed prefix plus the local time to the second, so
                        // downloads made in different seconds get distinct files; two in the same
                        // second target the same path, and the later write replaces the earlier
                        // file.
                        string strCsvFileName = "ImapToO365Csv_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss").ToString() + ".csv";
                        String filePath = Path.Combine(directoryPath, strCsvFileName);

                        CImapToO365CsvHeaderHelper m_ImapToO365CsvHeaderHelper = new CImapToO365CsvHeaderHelper();
                        using (var writer = new StreamWriter(filePath))
                        {
                            using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture))
                            {
                                // No NextRecord follows, so the header is the file's only row;
                                // imported back, it passes the header check and yields an empty
                                // list.
                                csv.WriteHeader<CImapToO365CsvHeaderHelper>();
                            }
                        }

                        MessageBox.Show("Sample CSV downloaded successfully.\r\n" + filePath, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                string strErrMsg = ex.Message;
            }
        }

        /// <summary>
        /// Export to Csv Functionaility start from here
        /// </summary>
        /// <returns></returns>
        public void ExportCsv(string m_strMessageTitle, List<CMappingDetail> mappingDetailList, ref string strErrorMessage)
        {
            // Follows the same dialog and naming steps as DownloadSampleCsv with a different
            // prefix. A failure is copied into strErrorMessage and shown in an error box, while a
            // cancel leaves strErrorMessage as it came in.
            try
            {
                using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                {
                    DialogResult result = folderBrowserDialog.ShowDialog();

                    if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                    {
                        String directoryPath = folderBrowserDialog.SelectedPath;
                        string strCsvFileName = "Exported_ImaptoO365_Csv_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss").ToString() + ".csv";
                        String filePath = Path.Combine(directoryPath, strCsvFileName);

                        List<CImapToO365CsvHeaderHelper> m_ImapToO365CsvHeaderHelpers = new List<CImapToO365CsvHeaderHelper>();
                        // CreateExportList fills the list in input order, so the CSV rows follow
                        // mappingDetailList.
                        CreateExportList(m_ImapToO365CsvHeaderHelpers, mappingDetailList);

                        using (var writer = new StreamWriter(filePath))
                        {
                            using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture))
                            {
                                csv.WriteHeader<CImapToO365CsvHeaderHelper>();

                                // NextRecord ends the header line; without it the first record's
                                // fields would be appended to the header row.
                                csv.NextRecord();
                                csv.WriteRecords(m_ImapToO365CsvHeaderHelpers); // Write the rest of the mapping details.                  
                            }
                        }
                        MessageBox.Show("CSV exported successfully.\r\n" + filePath, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                string strErrMsg = ex.Message;
                strErrorMessage = strErrMsg;
                MessageBox.Show(strErrMsg, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Appends one row per mapping to the list passed in, field by field. Null values stay
        /// null, and CsvHelper writes them as empty fields. A null mappingDetailList ends in the
        /// catch with nothing added, and ExportCsv then writes a header-only file.
        /// </summary>
        private void CreateExportList(List<CImapToO365CsvHeaderHelper> m_ImapToO365CsvHeaderHelpers, List<CMappingDetail> mappingDetailList)
        {
            try
            {
                foreach (CMappingDetail mappingDetail in mappingDetailList)
                {
                    CImapToO365CsvHeaderHelper m_ImapToO365CsvHeaderHelper = new CImapToO365CsvHeaderHelper()
                    {
                        HostName = mappingDetail.SourceHostName?.ToString(),
                        Port = mappingDetail.SourcePort?.ToString(),
                        Password = mappingDetail.SourcePassword?.ToString(),
                        UserEmail = mappingDetail.SourceUserEmail?.ToString(),
                        UserMailId = mappingDetail.DestinationUserEmail?.ToString(),
                        TenantId = mappingDetail.DestinationTenantId?.ToString(),
                        ClientId = mappingDetail.DestinationClientId?.ToString(),
                        ClientSecretValue = mappingDetail.DestinationClientSecretValue?.ToString()
                    };
                    m_ImapToO365CsvHeaderHelpers.Add(m_ImapToO365CsvHeaderHelper);
                }
            }
            catch (Exception ex)
            {
                string strErrMsg = ex.Message;
            }
        }

        /// <summary>
        /// Import From Csv Functionaility start from here
        /// </summary>
        /// <returns></returns>
        public List<CMappingDetail> ImportCsv(string m_strMessageTitle, ref string StrErrorMessage)
        {
            // The caller receives this list. It stays empty after a cancel, a non-.csv pick, a
            // file with no rows, a rejected first row or any exception; otherwise it holds one
            // entry per row after the first.
            List<CMappingDetail> MappingDetailList = new List<CMappingDetail>();
            try
            {
                // FilterIndex is one-based, so 2 preselects the csv entry. The "All files" entry
                // still lets other files be chosen, and the extension check below turns those
                // away.
                OpenFileDialog openfile = new OpenFileDialog
                {
                    Title = m_strMessageTitle,
                    InitialDirectory = "",
                    Filter = "All files|*.*|csv(*.csv);|*.csv",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    DefaultExt = "csv"
                };
                if (openfile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (openfile.FileNames.Count() > 0)
                    {
                        // ToLower makes the test case-insensitive, so a name ending in ".CSV" is
                        // accepted.
                        if (Path.GetExtension(openfile.FileName).ToLower() != ".csv")
                        {
                            MessageBox.Show("Only (.csv) extension is accepted.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            List<CImapToO365CsvHeaderHelper> m_mappingDetails = new List<CImapToO365CsvHeaderHelper>();
                            // HasHeaderRecord is off so the header line arrives as an ordinary
                            // record for ShowImportedMappingDetails to inspect. MissingFieldFound
                            // set to null lets rows with fewer than eight fields load with the
                            // missing properties left null instead of throwing.
                            CsvConfiguration csvConfiguration = new CsvConfiguration(CultureInfo.InvariantCulture)
                            {
                                HasHeaderRecord = false,
                                MissingFieldFound = null
                            };
                            using (var reader = new StreamReader(openfile.FileName))
                            {
                                using (var csv = new CsvReader(reader, csvConfiguration))
                                {
                                    // CsvHelper 15 binds [Name] members by header name even when there is no header
                                    // record, and then throws; the columns are bound by position instead.
                                    foreach (var memberMap in csv.Configuration.AutoMap<CImapToO365CsvHeaderHelper>().MemberMaps)
                                    {
                                        memberMap.Data.IsNameSet = false;
                                    }
                                    // ToList reads every record while the reader is still open.
                                    // GetRecords is lazy, so enumerating it after the using blocks
                                    // would find the stream disposed.
                                    m_mappingDetails = csv.GetRecords<CImapToO365CsvHeaderHelper>().ToList();
                                }
                            }
                            if (m_mappingDetails.Count > 0)
                            {
                                ShowImportedMappingDetails(m_strMessageTitle, MappingDetailList, m_mappingDetails);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strErrMsg = ex.Message;
                StrErrorMessage = strErrMsg;
                MessageBox.Show(strErrMsg, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return MappingDetailList;
        }

        /// <summary>
        /// Treats the first record as the header: its eight fields must equal, ignoring case, the
        /// sample file's header texts, checked in column order. A mismatch shows the format message
        /// and breaks out before anything is added. Once the first record passes, every later
        /// record is copied into the caller's MappingDetailList without value checks; for example,
        /// a header plus three rows gives three mappings.
        /// </summary>
        private void ShowImportedMappingDetails(string m_strMessageTitle, List<CMappingDetail> MappingDetailList, List<CImapToO365CsvHeaderHelper> m_mappingDetails)
        {
            try
            {
                int j = 0;
                string strErrorStatement = string.Empty;
                foreach (CImapToO365CsvHeaderHelper m_mappingDetail in m_mappingDetails)
                {
                    // j is 0 only while the first record is handled; every pass that does not
                    // break sets it to 1.
                    if (j == 1)
                    {
                        CMappingDetail csvMappingDetail = new CMappingDetail()
                        {
                            SourceHostName = m_mappingDetail.HostName?.ToString(),
                            SourceUserEmail = m_mappingDetail.UserEmail?.ToString(),
                            SourcePassword = m_mappingDetail.Password?.ToString(),
                            SourcePort = m_mappingDetail.Port?.ToString(),
                            DestinationUserEmail = m_mappingDetail.UserMailId?.ToString(),
                            DestinationTenantId = m_mappingDetail.TenantId?.ToString(),
                            DestinationClientId = m_mappingDetail.ClientId?.ToString(),
                            DestinationClientSecretValue = m_mappingDetail.ClientSecretValue?.ToString()
                        };
                        MappingDetailList.Add(csvMappingDetail);
                    }
                    else
                    {
                        // If the first record has fewer than eight fields, a property is null and
                        // ToLower on it throws. The catch then ends the pass with
                        // MappingDetailList still empty.
                        if (m_mappingDetail.HostName.ToLower() != "source server name / ip")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        if (m_mappingDetail.UserEmail.ToLower() != "source useremail / login id")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        if (m_mappingDetail.Password.ToLower() != "source password")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        if (m_mappingDetail.Port.ToLower() != "source port number")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        if (m_mappingDetail.UserMailId.ToLower() != "destination user principal name")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        if (m_mappingDetail.TenantId.ToLower() != "destination tenant id")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        if (m_mappingDetail.ClientId.ToLower() != "destination client id")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                        if (m_mappingDetail.ClientSecretValue.ToLower() != "destination client secret value")
                        {
                            strErrorStatement = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strErrorStatement, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        }
                    }
                    j = 1;
                }
            }
            catch (Exception ex)
            {
                string strErrMsg = ex.Message;
            }
        }
    }
}
