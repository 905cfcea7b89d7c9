/*
 * Holds the settings behind ISourceFilter: a start and end date, a timeout, a date-modification
 * flag and a skip-incremental flag. It also holds separate-folder options with or without
 * hierarchy, each a flag plus a folder name, an all-mail separate folder flag and name, and empty
 * and deleted folder flags. Each method only stores or returns one field, with no checks. Values
 * never set keep the .NET defaults: DateTime.MinValue, 0, false or null.
 */
using CLoud_Interfaces;
using System;

namespace ImapToOffice365Implementation
{
    public class CImapToO365Filter : ISourceFilter
    {
        /// <summary>
        /// Dates are stored as given; nothing here requires the start to precede the end.
        /// </summary>
        DateTime m_dtStartDate;
        DateTime m_dtEndDate;
        int m_nTimeOut;
        /// <summary>
        /// Each separate-folder option pairs a flag with a name, set by different calls, so setting
        /// one leaves the other unchanged.
        /// </summary>
        bool m_bIsSeparatefolderWithoutHirerachy;
        string m_SeparatefolderNameWithoutHirerachy,
            m_SepratefolderNameWithHirerachy;
        bool m_bIsSeparteFolderWithHirerachy,
            m_bIsDateModificationCheck,
            m_bIsSkipIncremental;
        string m_strAllSeprateMailfolderName;
        bool m_IsAllMailSeparateFolder;
        private bool m_IsDeleted;
        private bool m_IsEmpty;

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

        public bool GetWithoutFullHirerachySeparateCheck()
        {
            return m_bIsSeparatefolderWithoutHirerachy;
        }

        /// <summary>
        /// Stores the without-hierarchy flag that GetWithoutFullHirerachySeparateCheck returns.
        /// </summary>
        public void SetwithoutfolderSeparateCheckCheck(bool bIsSeparateCheck)
        {
            m_bIsSeparatefolderWithoutHirerachy = bIsSeparateCheck;
        }

        /// <summary>
        /// Stores the with-hierarchy flag that GetFullHirerachySeparateCheck returns.
        /// </summary>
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
        /// This string overload is the only member that writes m_strAllSeprateMailfolderName; the
        /// parameterless overload reads it back.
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

        public void SetDeletdFolder(bool isDeleted)
        {
            m_IsDeleted = isDeleted;
        }
    }
}
