/*
 * Holds one migration session's start and end times, id, status and remark, all as strings.
 */
namespace ReadWriteXml
{
    public class CMigrationSession
    {
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string MigrationSessionId { get; set; }
        public string MigrationStatus { get; set; }
        public string Remark { get; set; }
    }
}
