/*
 * Holds one job's saved state: source and destination names, schedule summary, chosen mappings
 * with their folder lists, and filters. CjobInfoWriter serializes this object to JSON.
 */
using CCommonClass;
using GraphTokenGenrator;
using System.Collections.Generic;

namespace PstToOffice365Implementation
{
    public class CJobInfoDetail
    {

        public string SourceName { get; set; }
        public string DestinationName { get; set; }
        public CJobScheduleInfo jobSummary { get; set; }
        public List<CMapping> SelectedPstInfo { get; set; }
        public CFilters Selectedfilter { get; set; }
    }
}
