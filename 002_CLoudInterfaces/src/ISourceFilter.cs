using System;

namespace CLoud_Interfaces
{
    /// <summary>
    /// Interface to get and set source filter
    /// </summary>
    public interface ISourceFilter
    {
        /// <summary>
        /// A start and end date are both kept; this interface sets no order between them and no
        /// default for either.
        /// </summary>
        void SetStartDate(DateTime dtStartDate);
        DateTime GetStartDate();
        /// <summary>
        /// Set end date
        /// </summary>
        /// <param name="dtEndDate"> End date</param>
        void SetEndDate(DateTime dtEndDate);
        /// <summary>
        /// Get end date
        /// </summary>
        /// <returns></returns>
        DateTime GetEndDate();
        /// <summary>
        /// The timeout is a plain int with no unit or range set by this interface.
        /// </summary>
        void SetTimeOut(int nTimeOut);
        int GetTimeOut();
        
        /// <summary>
        /// Get all mail seprate folder flag
        /// </summary>
        /// <returns></returns>
        bool GetFullHirerachySeparateCheck();
        /// <summary>
        /// Get Leave with folder in source
        /// </summary>
        /// <returns></returns>
        string GetFullHirerachySepratefolder();
       
        /// <summary>
        /// Set seperate folder name name
        /// </summary>
        /// <param name="sepratefolderName"></param>
        void SetFullHirerachySepratefolder(string sepratefolderName);

        /// <summary>
        /// Get leave without folder in source.
        /// </summary>
        /// <returns> </returns>
        bool GetWithoutFullHirerachySeparateCheck();
        /// <summary>
        /// Get Leave with folder in source
        /// </summary>
        /// <returns></returns>
        string GetWithoutFullHirerachySepratefolder();
        /// <summary>
        /// Set seperate folder name name
        /// </summary>
        /// <param name="sepratefolderName"></param>
        void SetWithoutFullHirerachySepratefolder(string sepratefolderName);
        /// <summary>
        /// Set data modification
        /// </summary>
        /// <param name="bIsCheck"></param>
        void SetDateModificationCheck(bool bIsCheck);
        /// <summary>
        /// Getdate modification
        /// </summary>
        /// <returns></returns>
        bool GetDateModificationCheck();
        /// <summary>
        /// Set without folder separate check
        /// </summary>
        /// <param name="bIsSeparateCheck"></param>
        void SetwithoutfolderSeparateCheckCheck(bool bIsSeparateCheck);

        /// <summary>
        /// Set Withfolder separate folder
        /// </summary>
        /// <param name="bIsSeparateCheck"></param>
        void SetwithfolderSeparateCheckCheck(bool bIsSeparateCheck);
        /// <summary>
        /// Get skip incremental flag
        /// </summary>
        /// <returns></returns>
        bool GetSkipIncrementalCheck();
        /// <summary>
        /// Set skip incremental flag
        /// </summary>
        /// <param name="bIsSkipIncremental"></param>
        void SetSkipIncrementalCheck(bool bIsSkipIncremental);
        /// <summary>
        /// Get all mail flag
        /// </summary>
        /// <returns></returns>
        bool GetIsAllMailSeprateFolderCheck();
        /// <summary>
        /// Set all mail flag
        /// </summary>
        /// <param name="IsAllSeprateFolder"></param>
        void SetIsAllMailSeprateFolderCheck(bool IsAllSeprateFolder);

        /// <summary>
        /// Both overloads share the name GetIsAllMailSeprateFolderName; the one taking a string and
        /// returning void is the setter, so implementers must keep this exact pair of signatures.
        /// </summary>
        string GetIsAllMailSeprateFolderName();
        void GetIsAllMailSeprateFolderName(string strAllMailSeparteFOlderName);
        /// <summary>
        /// Empty and deleted folder flags come in get and set pairs; the deleted setter is spelled
        /// SetDeletdFolder, and implementations must match that name.
        /// </summary>
        bool GetEmptyFolder();
        bool GetDeletedFolder();
        void SetEmptyFolder(bool isEmpty);
        void SetDeletdFolder(bool isDeleted);


    }
}
