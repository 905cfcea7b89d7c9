/*
 * Pairs one source object with one destination object; each side is set and read separately.
 */
namespace CLoud_Interfaces
{
    public interface IMapping
    {
        void SetSourceObject(ISourceObject sourceObject); 
        void SetDestinationObject(IDestinationObject sourceObject);
        ISourceObject GetSourceObject();
        IDestinationObject GetDestinationObject();
    }
}
