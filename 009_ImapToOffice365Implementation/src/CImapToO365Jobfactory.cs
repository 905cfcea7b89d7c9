using CCommonClass;
using ImapToImapImplementation;

namespace ImapToOffice365Implementation
{
    /// <summary>
    /// Reads an IMAP to Office 365 job from its job info file. The file has the IMAP to IMAP layout,
    /// with the tenant id, client id and client secret in the destination's host, port and password.
    /// </summary>
    public class CImapToO365Jobfactory : CImapToImapJobfactory
    {
        public CImapToO365Jobfactory(CProjectJobId cProjectJobId) : base(cProjectJobId)
        {
        }
    }
}
