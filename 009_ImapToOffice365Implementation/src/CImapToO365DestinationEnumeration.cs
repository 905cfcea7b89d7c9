/*
 * Fills a caller-supplied list with destination user objects. For Type "User" it gets a token from
 * the connection, which may refresh it first, and fetches mailbox users through
 * GraphHandler.CUser. It wraps each user in a CImapToO365DestinationObject that carries the
 * principal name, id and display name. It returns false on an empty token, an empty user list or
 * any exception, and it copies the exception message into strErrorMessage.
 */
using CLoud_Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GraphHandler;
namespace ImapToOffice365Implementation
{
    public class CImapToO365DestinationEnumeration : IDestinationEnumerator
    {
        /// <summary>
        /// Results are appended and the list is never cleared, so a second call with the same list
        /// adds each user again.
        /// </summary>
        public bool EnumeratorObject(IDestinationConnection destinationConnection, List<IDestinationObject> destinationObjectList, IDestinationObject destinationObject, ref string strErrorMessage, string Type = "User")
        {
            try
            {
               
                // The comparison is case-sensitive, so "user" skips this branch and reaches the
                // final return true.
                if (Type == "User")
                {
                    string strAccesstoken = string.Empty;
                    // Throws InvalidCastException unless the connection is a
                    // CImapToO365DestinationConnection; the catch below then returns false.
                    strAccesstoken = ((CImapToO365DestinationConnection)destinationConnection).GetAccessToken(ref strErrorMessage);

                    if (strAccesstoken != string.Empty)
                    {

                        GraphHandler.CUser objCUser = new GraphHandler.CUser();
                        List<CUserProperty> lstMailboxUsers = objCUser.GetMailBoxUSer(strAccesstoken, ref strErrorMessage);

                        // If GetMailBoxUSer returns null, Count throws and the catch returns false
                        // with that exception's message.
                        if (lstMailboxUsers.Count > 0)
                        {
                            foreach (CUserProperty userProperty in lstMailboxUsers)
                            {
                                IDestinationObject destinationobject = new CImapToO365DestinationObject();

                                // The principal name becomes the email id; selection, type,
                                // credentials and folders stay unset on these objects.
                                destinationobject.setUserEmailId(userProperty.UserPrincipalName);

                                destinationobject.SetUserid(userProperty.id);

                                destinationobject.SetUserName(userProperty.DisplayName);

                                destinationObjectList.Add(destinationobject);
                            }
                            return true;
                        }
                        else
                        {
                            return false;
                        }


                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                strErrorMessage = strMessage;
                return false;
            }
            // Reached only for an unhandled type, so true here does not mean
            // users were listed.
            return true;
        }
    }
}
