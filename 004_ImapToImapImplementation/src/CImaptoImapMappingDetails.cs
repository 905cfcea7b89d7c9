/*
 * Holds the list of mappings; it starts as an empty list, and SetMappingList replaces it with the
 * caller's list reference, null included.
 */
using CLoud_Interfaces;
using System.Collections.Generic;

namespace ImapToImapImplementation
{
    public class CImaptoImapMappingDetails : IMappingDetails
    {
        List<IMapping> m_MappingList = new List<IMapping>();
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
