using System.Collections.Generic;

namespace CCommonClass
{
    /// <summary>
    /// Contract for checking a licence and counting what it has used: members, storage and message
    /// counts.
    /// </summary>
    public interface ILicenseValidator
    {
        /// <summary>
        /// To check whether License Expired or not
        /// </summary>
        /// <param name="rstrErr"></param>
        /// <returns></returns>
        bool CheckForExpiry(ref string rstrErr);

        /// <summary>
        /// To check whether license valid or invalid
        /// </summary>
        /// <param name="rstrErr"></param>
        /// <returns></returns>
        bool CheckForFullValid(ref string rstrErr);


        /// <summary>
        /// To check whether license is valid or invalid - Demo
        /// </summary>
        /// <param name="rstrErr"></param>
        /// <returns></returns>
        bool CheckForDemo(ref string rstrErr);

        /// <summary>
        /// Returns false with rstrErr set when the members cannot be added.
        /// </summary>
        bool  AddMembers(List< string> lstrMembers, ref string rstrErr);

        /// <summary>
        /// lFileSize is in bytes, the same unit ConvertStorageToByte gives.
        /// </summary>
        bool CheckStorageLeft(long lFileSize);

        /// <summary>
        /// Meant to be called after CheckStorageLeft so consumption matches what was allowed.
        /// </summary>
        bool AddStorage(long lFileSize);

        /// <summary>
        /// To  Get Remaining Member Count
        /// </summary>
        /// <returns></returns>
        int GetRemainingMemberCount();

        /// <summary>
        /// To Get Remaing Storage Size
        /// </summary>
        /// <returns></returns>
        long GetRemaingingStorageSize();

        /// <summary>
        /// To Get Consumed Members List
        /// </summary>
        /// <returns></returns>
        List<string> GetConsumedMembers();


        /// <summary>
        /// To Add Mesage or eml count
        /// </summary>
        /// <param name="msgOremlCount"></param>
        /// <param name="strErrMsg"></param>
        bool AddMsgOrEmlCount(long msgOremlCount, ref string strErrMsg);
    }
}
