using System;

namespace ReadWriteXml
{
    /// <summary>
    /// Job record; the cloud service is kept as plain text.
    /// </summary>
    public class CJobDetail
    {
        //job name
        public string JobName { get; set; }
        public string JobGuid { get; set; }
        public string DeleteStatus { get; set; }

        public String CloudService { get; set; } // For storing cloud service
    }
}
