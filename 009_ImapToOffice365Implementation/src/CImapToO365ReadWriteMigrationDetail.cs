using ImapToImapImplementation;

namespace ImapToOffice365Implementation
{
    /// <summary>
    /// Records IMAP to Office 365 progress for one project, job and session in the same summary
    /// files as the IMAP to IMAP route.
    /// </summary>
    public class CImapToO365ReadWriteMigrationDetail : CImapToImapReadWriteMigrationDetail
    {
        public CImapToO365ReadWriteMigrationDetail(string strProjectId, string strJobID, string StrSessionId) : base(strProjectId, strJobID, StrSessionId)
        {
        }
    }
}
