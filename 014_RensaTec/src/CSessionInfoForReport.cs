namespace RensaTec
{
    /// <summary>
    /// The project, job and session the session report passes on to the migration summary.
    /// </summary>
    public class CSessionInfoForReport
    {
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string JobId { get; set; }
        public string JobName { get; set; }
        public string DeleteStatus { get; set; }
        public string CloudService { get; set; }
        public string SessionId { get; set; }
    }
}
