using System;
using System.Collections.Generic;
using CLoud_Interfaces;
namespace MsgToOffice365Implementation
{
    public   class CDestinaton_EnumeratorObject : IDestinationEnumerator
    {
        /// <summary>
        /// Fills destinationObjectList with the tenant's mailbox users, appending to whatever the
        /// list already holds. Returns false when no token is available or no users come back.
        /// Returns true when any Type other than "User" is passed. When an exception is caught,
        /// strErrorMessage is set and false is returned. destinationObject is not used.
        /// </summary>
        public bool EnumeratorObject(IDestinationConnection destinationConnection, List<IDestinationObject> destinationObjectList, IDestinationObject destinationObject, ref string strErrorMessage, string Type = "User")
        {
            try
            {
               if (Type == "User")
                {
                    string AccessToken = string.Empty;
                    // The connection must be a CDestination_ConnectionObject, or the cast throws.
                    // An expired token is renewed here.
                    AccessToken = ((CDestination_ConnectionObject)destinationConnection).GetAccessToken(ref strErrorMessage);
                    if (AccessToken != string.Empty)
                    {
                        GraphHandler.CUser GetAllUser = new GraphHandler.CUser();
                        List<GraphHandler.CUserProperty> users = GetAllUser.GetMailBoxUSer(AccessToken, ref strErrorMessage);
                        if (users.Count > 0)
                        {
                            foreach (var item in users)
                            {
                                CDestination_Office365Object destination = new CDestination_Office365Object();
                                destination.setUserEmailId(item.UserPrincipalName);
                                destination.SetUserName(item.DisplayName);
                                destination.SetUserid(item.id);
                                destinationObjectList.Add(destination);
                                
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
            return true;
        }
    }
}
