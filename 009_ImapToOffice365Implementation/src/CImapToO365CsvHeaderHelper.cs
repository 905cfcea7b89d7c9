/*
 * Describes one CSV row of an IMAP-to-Office 365 mapping: four source IMAP credential columns and
 * four destination credential columns. CsvHelper's Name attribute gives each property its header
 * text.
 */
using CsvHelper.Configuration.Attributes;

namespace ImapToOffice365Implementation
{
    /// <summary>
    /// Properties are declared in column order, and import binds columns by position, so reordering
    /// them changes which column fills which property.
    /// </summary>
    public class CImapToO365CsvHeaderHelper
    {
        /// <summary>
        /// Imap Source Credential 
        /// </summary> 
        [Name("Source Server Name / IP")]
        public string HostName { get; set; }

        [Name("Source UserEmail / Login Id")]
        public string UserEmail { get; set; }

        [Name("Source Password")]
        public string Password { get; set; }

        [Name("Source Port Number")]
        public string Port { get; set; }

        /// <summary>
        /// Microsoft Destination Credential 
        /// </summary>
        [Name("Destination User Principal Name")]
        public string UserMailId { get; set; }

        [Name("Destination Tenant Id")]
        public string TenantId { get; set; }

        [Name("Destination Client Id")]
        public string ClientId { get; set; }

        [Name("Destination Client Secret Value")]
        public string ClientSecretValue { get; set; }

    }
}
