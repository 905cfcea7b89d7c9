namespace ReadWriteXml
{
    /// <summary>
    /// Plain project record; the delete status is kept as a string.
    /// </summary>
    public class CProjectDetail
    {
        public string ProjectName { get; set; }
        public string ProjectGuid { get; set; }
        public string DeleteStatus { get; set; }
    }
}
