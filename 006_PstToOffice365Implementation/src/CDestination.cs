/*
 * Describes one target mailbox or group for a migration. The Name attribute sets the CSV column
 * header CsvHelper uses for MailId, and CredtionalInfo is attached per destination.
 */
using CsvHelper.Configuration.Attributes;
using GraphTokenGenrator;

namespace PstToOffice365Implementation
{
    public class CDestination
    {
        [Name("User Mailbox(es)\\Group mail Id")]
        public string MailId { get; set; }
        public string Id { get; set; }
        public string Type { get; set; }
        public string DestinationType { get; set; }
        public bool IsSelected { get; set; }
        public string DisplayName { get; set; }
        public CCredtionalInfo CredtionalInfo { get; set; }
    }
}
