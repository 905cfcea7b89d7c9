/*
 * CMapping pairs one source file description with one destination, the unit CEnumeratingPst fills
 * with folder lists. CMappingdetails is a flat CSV row whose Name attributes fix the header text
 * CsvHelper uses for the file path, mailbox and modern-auth tenant, client ID and secret.
 */
using CsvHelper.Configuration.Attributes;

namespace PstToOffice365Implementation
{
    public class CMapping
    {
        public CSource SourceDetail { get; set; }
        public CDestination DestinationDetail { get; set; }
    }
    public class CMappingdetails
    {
        [Name("Source PST/OST File(s)(Applicable only for Import PST/OST to Office 365)")]
        public string SourceFilePath { get; set; }
        [Name("Office 365 Mailbox (targetuser@onmicrosoft.com)")]
        public string Mailbox { get; set; }
        [Name("Tenant name for modern auth")]
        public string destinationTenant { get; set; }
        [Name("Client ID for modern auth")]
        public string destinationClientId { get; set; }
        [Name("Client Secret for modern auth")]
        public string destinationClientSecret { get; set; }

    }

}
