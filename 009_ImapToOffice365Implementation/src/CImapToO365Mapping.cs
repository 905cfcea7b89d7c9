/*
 * Pairs one source object with one destination object. Both start null and are only stored and
 * returned by reference, with no check that either is set.
 */
using CLoud_Interfaces;
namespace ImapToOffice365Implementation
{
    public class CImapToO365Mapping : IMapping
    {
        private ISourceObject m_SourceObject;
        private IDestinationObject m_DestinationObject;
        
        public IDestinationObject GetDestinationObject()
        {
            return m_DestinationObject;
        }

        public ISourceObject GetSourceObject()
        {
            return m_SourceObject;
        }

        public void SetDestinationObject(IDestinationObject DestinationObject)
        {
            m_DestinationObject = DestinationObject;
        }

        public void SetSourceObject(ISourceObject sourceObject)
        {
            m_SourceObject = sourceObject;
        }
    }
}
