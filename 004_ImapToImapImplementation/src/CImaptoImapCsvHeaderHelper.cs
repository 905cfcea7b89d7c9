/*
 * Describes one CSV row of the IMAP-to-IMAP mapping file: each Name attribute supplies the header
 * text written on export and checked, lower-cased, on import. Import binds by position, so the
 * declaration order of these eight properties is also the column order.
 */
using CsvHelper.Configuration.Attributes;

namespace ImapToImapImplementation
{
    public class CImaptoImapCsvHeaderHelper
    {
        [NameAttribute("Source Server Name / IP")]
        public string SourceHostname { get; set; }
        [NameAttribute("Source UserEmail / Login Id")]
        public string sourceUserEmail { get; set; }
        [NameAttribute("Source Password")]
        public string SourcePassword { get; set; }
        [NameAttribute("Source Port Number")]
        public string SourcePort { get; set; }
        [NameAttribute("Destination Server Name / IP")]
        public string DestinationHostname { get; set; }
        [NameAttribute("Destination UserEmail / Login Id")]
        public string DestinationUserEmail { get; set; }
        [NameAttribute("Destination Password")]
        public string DestinationPassword { get; set; }
        [NameAttribute("Destination Port Number")]
        public string DestinationPort { get; set; }
    }
}
