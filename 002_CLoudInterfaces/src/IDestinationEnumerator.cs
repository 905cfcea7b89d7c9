/*
 * Fills the caller's list with destination objects over a connection; Type defaults to "User".
 */
using System;
using System.Collections.Generic;

namespace CLoud_Interfaces
{
    public interface IDestinationEnumerator
    {
        bool EnumeratorObject(IDestinationConnection destinationConnection, List<IDestinationObject> destinationObjectList, IDestinationObject destinationObject, ref string strErrorMessage, String Type = "User");
    }
}
