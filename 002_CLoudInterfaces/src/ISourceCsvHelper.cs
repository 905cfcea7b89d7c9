/*
 * Moves CMappingDetail rows to and from CSV; each call takes a message title and reports errors
 * through a ref string.
 */
using System.Collections.Generic;

namespace CLoud_Interfaces
{
    public interface ISourceCsvHelper
    {
        List<CMappingDetail> ImportCsv(string messageTitle, ref string StrErrorMessage);
        void ExportCsv(string messageTitle, List<CMappingDetail> mappingDetailList, ref string strErrorMessage);
        void DownloadSampleCsv(string messageTitle, ref string StrErrorMessage);
    }
}
