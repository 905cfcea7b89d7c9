/*
 * Holds the parts of one job's mapping: a list of source objects, a destination object and
 * destination credentials. Each part is stored and returned through a plain set/get pair, with no
 * validation. The job info writer casts its mapping details to this class and reads all three
 * parts. The mapping list accessors throw NotImplementedException, so callers must not use them.
 */
using CLoud_Interfaces;
using System.Collections.Generic;

namespace MsgToOffice365Implementation
{
    public class CMsgToOffice365MappingDetails : IMappingDetails
    {

        /// <summary>
        /// The caller's list reference is kept as given, so later changes the caller makes to that
        /// list show up through GetsourceObjectList.
        /// </summary>
        private List<ISourceObject> m_SourceObjectList;
        private IDestinationObject m_DestinationObject;
        private IDestinationCredtionals m_DestinationCredtionals;

        public List<ISourceObject> GetsourceObjectList()
        {
            return m_SourceObjectList;
        }

        public void setSourceObjectList(List<ISourceObject> sourceObjectslist)
        {
            m_SourceObjectList = sourceObjectslist;

        }

        public void SetDestinationCredtionals(IDestinationCredtionals destinationCredtionals)
        {
            m_DestinationCredtionals = destinationCredtionals;
        }

        public IDestinationCredtionals GetDestinationCredtionals()
        {
            return m_DestinationCredtionals;
        }

        public void setDestinationObject(IDestinationObject destinationObject)
        {
            m_DestinationObject = destinationObject;
        }
       
        public IDestinationObject GetDestinationObject()
        {
            return m_DestinationObject;
        }


        //Method not required for this App

        public void SetMappingList(List<IMapping> mappingList)
        {
            throw new System.NotImplementedException();
        }

        public List<IMapping> GetMappingList()
        {
            throw new System.NotImplementedException();
        }
    }
}
