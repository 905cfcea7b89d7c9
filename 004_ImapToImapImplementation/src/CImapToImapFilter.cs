/*
 * Stores the options handed over through ISourceFilter: a date range and a timeout, plus whether
 * dates are checked on modification and whether incremental runs are skipped. It also holds three
 * separate-folder settings, each with a flag and a folder name, and flags for empty and deleted
 * folders. Every value is a plain field with no validation or cross-checking, so a start date
 * after the end date, or several separate-folder flags on at once, are kept as given.
 */
using CLoud_Interfaces;
using System;

namespace ImapToImapImplementation
{
    public class CImapToImapFilter : ISourceFilter
    {
        /// <summary>
        /// Unset fields keep their defaults: DateTime.MinValue for both dates, 0 for the timeout,
        /// false for every flag and null for the folder names.
        /// </summary>
        DateTime m_dtStartDate;
        DateTime m_dtEndDate;
        int m_nTimeOut;
        bool m_bIsSeparatefolderWithoutHirerachy;
        string m_SeparatefolderNameWithoutHirerachy;
        string m_SepratefolderNameWithHirerachy;
        bool m_bIsSeparteFolderWithHirerachy;
        bool m_bIsDateModificationCheck;
        bool m_bIsSkipIncremental;
        string m_strAllSeprateMailfolderName;
        bool m_IsAllMailSeparateFolder;
        bool m_IsDeleted;
        bool m_IsEmpty;

        public DateTime GetEndDate()
        {
            return m_dtEndDate;
        }

        public DateTime GetStartDate()
        {
            return m_dtStartDate;
        }

        public int GetTimeOut()
        {
            return m_nTimeOut;
        }

        public void SetEndDate(DateTime dtEndDate)
        {
            m_dtEndDate = dtEndDate;
        }

        public void SetStartDate(DateTime dtStartDate)
        {
            m_dtStartDate = dtStartDate;
        }

        /// <summary>
        /// The timeout is stored without range checks, so zero or negative values are kept as
        /// passed.
        /// </summary>
        public void SetTimeOut(int nTimeOut)
        {
            m_nTimeOut = nTimeOut;
        }

        public void SetDateModificationCheck(bool bIsCheck)
        {
            m_bIsDateModificationCheck = bIsCheck;
        }

        public bool GetDateModificationCheck()
        {
            return m_bIsDateModificationCheck;
        }
        public bool GetSkipIncrementalCheck()
        {
            return m_bIsSkipIncremental;
        }

        public void SetSkipIncrementalCheck(bool bIsSkipIncremental)
        {
            m_bIsSkipIncremental = bIsSkipIncremental;
        }

        public string GetFullHirerachySepratefolder()
        {
            return m_SepratefolderNameWithHirerachy;
        }

        public void SetFullHirerachySepratefolder(string sepratefolderName)
        {
            m_SepratefolderNameWithHirerachy = sepratefolderName;
        }

        /// <summary>
        /// Pairs with SetwithfolderSeparateCheckCheck, not with a setter named after the full
        /// hierarchy.
        /// </summary>
        public bool GetFullHirerachySeparateCheck()
        {
            return m_bIsSeparteFolderWithHirerachy;
        }

        public string GetWithoutFullHirerachySepratefolder()
        {
            return m_SeparatefolderNameWithoutHirerachy;
        }

        public void SetWithoutFullHirerachySepratefolder(string sepratefolderName)
        {
            m_SeparatefolderNameWithoutHirerachy = sepratefolderName;
        }

        /// <summary>
        /// Its setter is SetwithoutfolderSeparateCheckCheck.
        /// </summary>
        public bool GetWithoutFullHirerachySeparateCheck()
        {
            return m_bIsSeparatefolderWithoutHirerachy;
        }

        public void SetwithoutfolderSeparateCheckCheck(bool bIsSeparateCheck)
        {
            m_bIsSeparatefolderWithoutHirerachy = bIsSeparateCheck;
        }

        public void SetwithfolderSeparateCheckCheck(bool bIsSeparateCheck)
        {
            m_bIsSeparteFolderWithHirerachy = bIsSeparateCheck;
        }

        public bool GetIsAllMailSeprateFolderCheck()
        {
            return m_IsAllMailSeparateFolder;
        }

        public void SetIsAllMailSeprateFolderCheck(bool IsAllSeprateFolder)
        {
            m_IsAllMailSeparateFolder = IsAllSeprateFolder;
        }

        public string GetIsAllMailSeprateFolderName()
        {
            return m_strAllSeprateMailfolderName;
        }

        /// <summary>
        /// Despite the Get prefix this overload stores the folder name; it is the only way to set
        /// the value the parameterless GetIsAllMailSeprateFolderName returns.
        /// </summary>
        public void GetIsAllMailSeprateFolderName(string strAllMailSeparteFOlderName)
        {
            m_strAllSeprateMailfolderName = strAllMailSeparteFOlderName;
        }

        public bool GetEmptyFolder()
        {
            return m_IsEmpty;
        }

        public bool GetDeletedFolder()
        {
            return m_IsDeleted;
        }

        public void SetEmptyFolder(bool isEmpty)
        {
            m_IsEmpty = isEmpty;
        }

        /// <summary>
        /// SetDeletdFolder, spelled this way, is the setter whose value GetDeletedFolder reads
        /// back.
        /// </summary>
        public void SetDeletdFolder(bool isDeleted)
        {
            m_IsDeleted = isDeleted;
        }
    }
}
