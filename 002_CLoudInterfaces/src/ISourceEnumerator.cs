using CLoud_Interfaces;
using System.Collections.Generic;
using System.Threading;

namespace CLoud_Interfaces
{
    /// <summary>
    /// Interface for enumerating source folder or object
    /// </summary>
    public interface ISourceEnumerator
    {
        /// <summary>
        /// enumerates the source object , Is Parent user where parent user is mailbox of source user like Exchange, child users can be it's archive, onedrive.
        /// </summary>
        /// <param name="sourceConnection"> Source connection</param>
        /// <param name="sourceObject"> Source object</param>
        /// <param name="childSourceObjects"> Source object childs</param>
        /// <param name="mapping"> Mapping information</param>
        /// <param name="bIsParent"> Parent user or not</param>
        /// <param name="m_cancellationTokenSource"> cancelation token</param>
        /// <param name="strErrMsg"> Error message</param>
        /// <returns></returns>
        bool EnumrateSourceObject(ISourceConnection sourceConnection, ISourceObject sourceObject, List<ISourceObject> childSourceObjects, IMapping mapping, bool bIsParent, CancellationTokenSource m_cancellationTokenSource, ref string strErrMsg);
    }
}
