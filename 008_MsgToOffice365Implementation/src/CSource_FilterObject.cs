/*
 * Holds a job's source filter options. These are a date range with an on/off flag, a timeout and a
 * skip-incremental flag. There are also three pairs of a flag and a folder name, for a separate
 * folder with hierarchy, a separate folder without hierarchy, and an all-mail folder. Each option
 * is a field whose accessors store and return it unchanged. Nothing checks that the start date
 * precedes the end date or that the timeout is positive. The job info writer reads every option,
 * and the empty and deleted folder members throw.
 */
using CLoud_Interfaces;
using System;

namespace MsgToOffice365Implementation
{
    public class CSource_FilterObject : ISourceFilter
    {
        /// <summary>
        /// Until their setters run, the dates hold DateTime.MinValue, the timeout holds 0, the
        /// flags hold false and the folder names hold null. The writer then stores those defaults.
        /// </summary>
        private DateTime m_dtStartDate;
        private DateTime m_dtEndDate;
        private int m_nTimeOut;
        private bool m_bIsSeparatefolderWithoutHirerachy;
        private string m_SeparatefolderNameWithoutHirerachy;
        private string m_SepratefolderNameWithHirerachy;
        private bool m_bIsSeparteFolderWithHirerachy;
        private bool m_bIsDateModificationCheck;
        private bool m_bIsSkipIncremental;
        private string m_strAllSeprateMailfolderName;
        private bool m_IsAllMailSeparateFolder;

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
        /// <summary>
        /// This flag is set through SetwithfolderSeparateCheckCheck, which does not follow the
        /// Get/Set naming of its getter.
        /// </summary>
        public bool GetFullHirerachySeparateCheck()
        {
            return m_bIsSeparteFolderWithHirerachy;
        }

        /// <summary>
        /// Returns the folder name from SetWithoutFullHirerachySepratefolder. The writer stores it
        /// whether or not the matching flag is true.
        /// </summary>
        public string GetWithoutFullHirerachySepratefolder()
        {       
            return m_SeparatefolderNameWithoutHirerachy;
        }

        public void SetWithoutFullHirerachySepratefolder(string sepratefolderName)
        {
            m_SeparatefolderNameWithoutHirerachy= sepratefolderName;
        }
        /// <summary>
        /// This flag is set through SetwithoutfolderSeparateCheckCheck.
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
            m_IsAllMailSeparateFolder=IsAllSeprateFolder;
        }

        /// <summary>
        /// The parameterless overload reads the all-mail folder name, and the overload below takes
        /// a name and stores it.
        /// </summary>
        public string GetIsAllMailSeprateFolderName()
        {
            return m_strAllSeprateMailfolderName;
        }

        /// <summary>
        /// Although it is named Get, this overload acts as the setter for the all-mail folder name.
        /// </summary>
        public void GetIsAllMailSeprateFolderName(string strAllMailSeparteFOlderName)
        {
            m_strAllSeprateMailfolderName= strAllMailSeparteFOlderName;
        }

        //Method not required for this APP
        public bool GetEmptyFolder()
        {
            throw new NotImplementedException();
        }

        public bool GetDeletedFolder()
        {
            throw new NotImplementedException();
        }

        public void SetEmptyFolder(bool isEmpty)
        {
            throw new NotImplementedException();
        }

        public void SetDeletdFolder(bool isDeleted)
        {
            throw new NotImplementedException();
        }
    }
}
