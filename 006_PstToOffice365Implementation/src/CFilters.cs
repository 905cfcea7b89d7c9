using System;

namespace PstToOffice365Implementation
{
    /// <summary>
    /// Job-wide filters stored inside the encrypted job settings.
    /// </summary>
    public class CFilters
    {
        /// <summary>
        /// Date filter
        /// </summary>
        public CDate DateFilter { get; set; }
        /// <summary>
        /// Items filter
        /// </summary>
        public Citems ItemFilter { get; set; }
        /// <summary>
        /// Exclude deleted folder
        /// </summary>
        public bool ExcludeDeletedFolder { get; set; }
        /// <summary>
        /// Exclude Empty folder
        /// </summary>
        public bool ExcludeEmptyFolder { get; set; }
        /// <summary>
        /// Skip Incremental folder
        /// </summary>
        public bool SkipIncremental { get; set; }
        /// <summary>
        /// Separate folder
        /// </summary>
        public string SeparateFolder { get; set; }
        /// <summary>
        /// set uploading time
        /// </summary>
        public int UploadingTime { get; set; }
        
    }
    public class CDate
    {
        /// <summary>
        /// Interpreted by the migration code; nothing here checks that StartDate is before EndDate.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
    public class Citems
    {
        /// <summary>
        /// Each flag selects one item type to include when moving mail.
        /// </summary>
        public bool Task { get; set; }
        public bool Calendar { get; set; }
        public bool Contact { get; set; }
        public bool Email { get; set; }

    }
}
