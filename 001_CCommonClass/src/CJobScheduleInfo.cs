namespace CCommonClass
{
    /// <summary>
    /// Schedule part of a job's information: whether it is deleted, when it was created and its
    /// summary text.
    /// </summary>
    public class CJobScheduleInfo
    {
        public string DeleteStatus { get; set; }
        public string CreationDate { get; set; }
        public string JobSummary { get; set; }
    }
}
