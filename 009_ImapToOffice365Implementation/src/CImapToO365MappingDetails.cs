/*
 * Holds the list of source-to-destination mappings. The list starts empty rather than null, but
 * SetMappingList replaces it with the caller's reference, and that reference may be null.
 */
using CLoud_Interfaces;
using System.Collections.Generic;
namespace ImapToOffice365Implementation
{
    public class CImapToO365MappingDetails : IMappingDetails
    {
        private List<IMapping> m_MappingList = new List<IMapping>();

        public void SetMappingList(List<IMapping> mappingList)
        {
            m_MappingList = mappingList;
        }

        public List<IMapping> GetMappingList()
        {
            return m_MappingList;
        }
    }
}
