/*
 * Bundles one job's settings so IJobInfoWriter.writeXml can receive them together with a project
 * job id.
 */
using CCommonClass;

namespace CLoud_Interfaces
{
    public class CjobInformationDetails
    {
        public CModules jobType { get; set; }
        public string SourceType { get; set; }
        public string DestinationType { get; set; }
        public string TempModuleName { get; set; }
        /// <summary>
        /// Holds the list that pairs each source object with its destination.
        /// </summary>
        public IMappingDetails mappingDetails { get; set; }
        public CJobScheduleInfo jobScheduleInfo { get; set; }
        public ISourceFilter sourceFilter { get; set; }
    }
}
