/*
 * Two shapes for imported users. CImportHelper maps CSV columns by header name through CsvHelper
 * attributes, and CImportUser holds the same two values plus a bSelected flag.
 */
using CsvHelper.Configuration.Attributes;

namespace PstToOffice365Implementation
{
    public class CImportUser
    {
        public string UserName { get; set; }
        public string UserMailId { get; set; }
        public bool  bSelected { get; set; }
    }

    public class CImportHelper
    {
        [Name("User Name")]
        public string UserName { get; set; }
        [Name("User Principal Name")]
        public string UserMailId { get; set; }
    }
}
