/*
 * Supplies the IMAP-to-IMAP implementation of IDestinationEnumerator; EnumeratorObject takes a
 * destination connection, a list of destination objects, a destination object and an error-message
 * reference, and returns true.
 */
using CLoud_Interfaces;
using System;
using System.Collections.Generic;

namespace ImapToImapImplementation
{
    public class CImapToImapDestinationEnumeration : IDestinationEnumerator
    {
        public bool EnumeratorObject(IDestinationConnection destinationConnection, List<IDestinationObject> destinationObjectList, IDestinationObject destinationObject, ref string strErrorMessage, string Type = "User")
        {
            try
            {
            }
            catch (Exception e)
            {
                string str = e.Message;
            }
            return true;
        }
    }
}
