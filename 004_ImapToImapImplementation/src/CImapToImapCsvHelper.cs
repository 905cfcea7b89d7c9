/*
 * Moves IMAP-to-IMAP account mappings between CSV files and CMappingDetail lists through WinForms
 * dialogs. DownloadSampleCsv writes a header-only file. ExportCsv turns each mapping into a
 * CImaptoImapCsvHeaderHelper row through CreateExportList and writes the header plus those rows.
 * ImportCsv reads every row by column position and hands the rows to ShowImportedMappingDetails,
 * which checks the first row against the expected header text and converts the rest.
 * CImaptoImapCsvHeaderHelper defines the column names and their order for both directions, and the
 * destination columns go to and come from the same CMappingDetail properties each way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CLoud_Interfaces;
using CsvHelper;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace ImapToImapImplementation
{
    public class CImapToImapCsvHelper : ISourceCsvHelper
    {
        /// <summary>
        /// Asks for a folder and, only on OK with a non-blank path, writes a CSV holding just the
        /// header row taken from the Name attributes of CImaptoImapCsvHeaderHelper, then reports
        /// the full path in a message box. Cancelling writes nothing, and StrErrorMessage is not
        /// assigned on any path.
        /// </summary>
        public void DownloadSampleCsv(string messageTitle, ref string StrErrorMessage)
        {
            try
            {
                using (var fbd = new FolderBrowserDialog())
                {
                    DialogResult result = fbd.ShowDialog();

                    if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                    {
                        string FileDownloadLocation = fbd.SelectedPath;
                        // The timestamp runs from year down to second, so two downloads into the
                        // same folder within one second get the same name and the second
                        // StreamWriter replaces the first file.
                        string sampleCsvName = "ImapToImapCsv_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss").ToString() + ".csv";
                        var FileName = Path.Combine(FileDownloadLocation, sampleCsvName);

                        CImaptoImapCsvHeaderHelper sampleObj = new CImaptoImapCsvHeaderHelper();
                        using (var writer = new StreamWriter(FileName))
                        using (var csv = new CsvHelper.CsvWriter(writer, CultureInfo.InvariantCulture, false))
                        {
						   csv.WriteHeader<CImaptoImapCsvHeaderHelper>();
						}

                        MessageBox.Show("Sample CSV downloaded successfully.\r\n"+FileName, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception e)
            {
                string str = e.Message;
            }

        }
        /// <summary>
        /// Exports the given mappings to a timestamped CSV in a folder the user picks. On any
        /// exception strErrorMessage receives the exception text and an error box is shown. A
        /// cancelled dialog leaves strErrorMessage untouched and writes no file.
        /// </summary>
        public void ExportCsv(string messageTitle, List<CMappingDetail> mappingDetailList , ref string strErrorMessage)
        {
            try
            {
                using (var fbd = new FolderBrowserDialog())
                {
                    DialogResult result = fbd.ShowDialog();

                    if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                    {
                        string FileDownloadLocation = fbd.SelectedPath;
                        string sampleCsvName = "Exported_ImaptoImap_Csv_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss").ToString() + ".csv";
                        var FileName = Path.Combine(FileDownloadLocation, sampleCsvName);

                        List<CImaptoImapCsvHeaderHelper> m_ImaptoImapCsvHeaderHelpers = new List<CImaptoImapCsvHeaderHelper>();
                        // CreateExportList catches its own exceptions, so a null mappingDetailList
                        // still leads to a file containing only the header row.
                        CreateExportList(m_ImaptoImapCsvHeaderHelpers, mappingDetailList);
                        using (var writer = new StreamWriter(FileName))
                        using (var csv = new CsvHelper.CsvWriter(writer, CultureInfo.InvariantCulture, false))
                        {
                            csv.WriteHeader<CImaptoImapCsvHeaderHelper>();
                            // Ends the header row so the first mapping starts on its own line
                            // instead of continuing the header.
                            csv.NextRecord();
                            csv.WriteRecords(m_ImaptoImapCsvHeaderHelpers);
                        }

                        MessageBox.Show("CSV exported successfully.\r\n" + FileName, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch(Exception e)
            {
                string str = e.Message;
                strErrorMessage = str;
                MessageBox.Show("CSV export failed.\r\n" + str, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Lets the user pick one file and returns the mappings found in it. The returned list is
        /// empty when the dialog is cancelled, the extension is not .csv, the file has no rows, the
        /// header row does not match, or reading throws; only the last case sets StrErrorMessage.
        /// </summary>
        public List<CMappingDetail> ImportCsv(string m_strMessageTitle, ref string StrErrorMessage)
        {
            List<CMappingDetail> MappingdetailLis = new List<CMappingDetail>();
            try
            {
                // FilterIndex is one-based, so 2 preselects the csv entry; the user can still
                // switch to All files, which is why the extension is checked after the dialog
                // closes.
                OpenFileDialog fileDialogObj = new OpenFileDialog
                {
                    Title = m_strMessageTitle,
                    InitialDirectory = @"",
                    Filter = "All files|*.*|csv(*.csv);|*.csv",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    DefaultExt = "csv"
                };
                if (fileDialogObj.ShowDialog() == DialogResult.OK)
                {
                    if (fileDialogObj.FileNames.Count() > 0)
                    {
                        // Lower-casing the extension lets a name such as DATA.CSV through, while
                        // any other extension only gets an information box.
                        if (Path.GetExtension(fileDialogObj.FileName).ToLower() != ".csv")
                        {
                            MessageBox.Show("Only (.csv) extension is accepted.", m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            List<CImaptoImapCsvHeaderHelper> m_mappingDetails = new List<CImaptoImapCsvHeaderHelper>();
                            // HasHeaderRecord is false so the header line comes back as an
                            // ordinary record that ShowImportedMappingDetails validates. A null
                            // MissingFieldFound lets short rows load with the missing properties
                            // left null.
                            var config = new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
                            {
                                HasHeaderRecord = false,
                                MissingFieldFound = null
                            };
                            using (var reader = new StreamReader(fileDialogObj.FileName))
                            using (var csv = new CsvReader(reader, config, false))
                            {
                                // CsvHelper 15 binds [Name] members by header name even when there is no header
                                // record, and then throws; the columns are bound by position instead.
                                foreach (var memberMap in csv.Configuration.AutoMap<CImaptoImapCsvHeaderHelper>().MemberMaps)
                                {
                                    // With the name cleared each property uses its AutoMap
                                    // position, so column order follows the property order of
                                    // CImaptoImapCsvHeaderHelper.
                                    memberMap.Data.IsNameSet = false;
                                }
                                // ToList reads every row now, because GetRecords is lazy and the
                                // reader is disposed when the using blocks end.
                                m_mappingDetails = csv.GetRecords<CImaptoImapCsvHeaderHelper>().ToList();
                            }
                            if (m_mappingDetails.Count > 0)
                            {
                                // MappingdetailLis is filled in place by this call and comes back
                                // empty if validation stops at the header.
                                ShowImportedMappingDetails(m_strMessageTitle, MappingdetailLis, m_mappingDetails);

                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                string str = e.Message;
                StrErrorMessage = str;
                MessageBox.Show("CSV import failed.\r\n" + str, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return MappingdetailLis;
        }
        /// <summary>
        /// Treats the first row as a header that must match the expected column text cell by cell,
        /// ignoring case only. At the first mismatch it shows one format message and stops, leaving
        /// MappingDetailList without any rows. Each later row is appended as a CMappingDetail in
        /// file order, so a file with a valid header and three data rows adds three mappings.
        /// </summary>
        private void ShowImportedMappingDetails(string m_strMessageTitle, List<CMappingDetail> MappingDetailList, List<CImaptoImapCsvHeaderHelper> m_mappingDetails)
        {
            try
            {
                int nCountSkip = 0;
                string strValidationMessage = string.Empty;
                foreach (CImaptoImapCsvHeaderHelper item in m_mappingDetails)
                {
                    // nCountSkip is 0 only for the first row; it is set to 1 after every row, so
                    // all rows after the header take this branch.
                    if (nCountSkip == 1)
                    {
                        CMappingDetail mappingDetail = new CMappingDetail();
                        // Null-conditional reads let missing data cells pass through as null
                        // instead of throwing.
                        mappingDetail.SourceHostName = item.SourceHostname?.ToString();
                        mappingDetail.SourceUserEmail = item.sourceUserEmail?.ToString();
                        mappingDetail.SourcePassword = item.SourcePassword?.ToString();
                        mappingDetail.SourcePort = item.SourcePort?.ToString();

                        mappingDetail.DestinationUserEmail = item.DestinationUserEmail?.ToString();
                        // The destination host, port and password columns land in
                        // DestinationTenantId, DestinationClientId and
                        // DestinationClientSecretValue. CreateExportList reads the same three
                        // properties back, so an exported file re-imports to the same values.
                        mappingDetail.DestinationTenantId = item.DestinationHostname?.ToString();
                        mappingDetail.DestinationClientId = item.DestinationPort?.ToString();
                        mappingDetail.DestinationClientSecretValue = item.DestinationPassword?.ToString();

                        MappingDetailList.Add(mappingDetail);
                    }
                    else
                    {
                        // Header cells are compared after ToLower without trimming, so 'Source
                        // Server Name / IP' passes but the same text with a trailing space fails.
                        if (item.SourceHostname.ToLower() != "source server name / ip")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                        else if (item.sourceUserEmail.ToLower() != "source useremail / login id")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                        else if (item.SourcePassword.ToLower() != "source password")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                        else if (item.SourcePort.ToLower() != "source port number")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                        else if (item.DestinationHostname.ToLower() != "destination server name / ip")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                        else if (item.DestinationUserEmail.ToLower() != "destination useremail / login id")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                        else if (item.DestinationPassword.ToLower() != "destination password")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                        else if (item.DestinationPort.ToLower() != "destination port number")
                        {
                            strValidationMessage = "CSV file is not in proper format.\r\nPlease Click on 'Download Sample CSV file' button to get Sample CSV.";
                            MessageBox.Show(strValidationMessage, m_strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                    }
                    nCountSkip = 1;
                }
            }
            catch(Exception e)
            {
                string str = e.Message;
            }

        }
        /// <summary>
        /// Appends one CImaptoImapCsvHeaderHelper per mapping to the caller's list in input order.
        /// The source fields and destination user email are copied directly, and the other three
        /// destination fields come from the properties that ShowImportedMappingDetails writes them
        /// to. An exception partway leaves the rows already added in the list.
        /// </summary>
        private void CreateExportList(List<CImaptoImapCsvHeaderHelper> m_ImapToImapCsvHeaderHelpers, List<CMappingDetail> mappingDetailList)
        {
            try
            {
                foreach (CMappingDetail item in mappingDetailList)
                {
                    CImaptoImapCsvHeaderHelper m_ImapToImapCsv = new CImaptoImapCsvHeaderHelper();
                    m_ImapToImapCsv.SourceHostname = item.SourceHostName?.ToString();
                    m_ImapToImapCsv.SourcePort = item.SourcePort?.ToString();
                    m_ImapToImapCsv.SourcePassword = item.SourcePassword?.ToString();
                    m_ImapToImapCsv.sourceUserEmail = item.SourceUserEmail?.ToString();

                    m_ImapToImapCsv.DestinationUserEmail = item.DestinationUserEmail?.ToString();
                    m_ImapToImapCsv.DestinationHostname = item.DestinationTenantId?.ToString();
                    m_ImapToImapCsv.DestinationPort = item.DestinationClientId?.ToString();
                    m_ImapToImapCsv.DestinationPassword = item.DestinationClientSecretValue?.ToString();

                    m_ImapToImapCsvHeaderHelpers.Add(m_ImapToImapCsv);
                }
            }
            catch (Exception e)
            {
                string str = e.Message;
            }
        }
    }
}
