/*
 * Holds one row of mapping data as settable text properties: source mail login details paired with
 * destination user, tenant and client details.
 */
namespace CLoud_Interfaces
{
    public class CMappingDetail
    {
        public string SourceUserEmail { get; set; }
        public string SourcePassword { get; set; }
        public string SourceHostName { get; set; }
        /// <summary>
        /// Port is kept as text, so callers parse it themselves.
        /// </summary>
        public string SourcePort { get; set; }
        public string DestinationUserEmail { get; set; }
        public string DestinationTenantId { get; set; }
        public string DestinationClientId { get; set; }
        public string DestinationClientSecretValue { get; set; }
    }
}
