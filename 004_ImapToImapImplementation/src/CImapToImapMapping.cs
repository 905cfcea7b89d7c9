/*
 * Pairs one source object with one destination object for a single mapping; both references are
 * stored as given and read back unchanged, and each is null until its setter runs.
 */
using CLoud_Interfaces;

namespace ImapToImapImplementation
{
    public class CImapToImapMapping : IMapping
    {
        ISourceObject m_SourceObject;
        IDestinationObject m_DestinationObject;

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
