/*
 * Describes one destination account through get and set pairs: selection flag, name, id, email,
 * credentials, folder list, destination type and login type.
 */
using CLoud_Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;

namespace CLoud_Interfaces
{
    public interface IDestinationObject
    {
        bool GetSelected();
        void SetSelected(bool selected);
        string GetUserName();
        void SetUserName(string UserName);
        string GetUserId();
        /// <summary>
        /// SetUserid and setUserEmailId differ in case from their getters, so implementers must
        /// match these exact names.
        /// </summary>
        void SetUserid(string UserId);
        string GetUserEmailId();
        void setUserEmailId(string UserEmailId);
        IDestinationCredtionals GetDestinationCredtional();
        void SetDestinationCredtional(IDestinationCredtionals sourceCredtional);
        List<IFolderInfo> GetFolderInfo();
        void SetFolderInfo(List<IFolderInfo> folderInfo);
        string GetDestinationType();
        void SetDestinationType(string DestinationType);

        /// <summary>
        /// The login type arrives as the string strSourceModule.
        /// </summary>
        void SetDestinationLoginType(String strSourceModule);
        string GetDestinationLoginType();

    }
}
