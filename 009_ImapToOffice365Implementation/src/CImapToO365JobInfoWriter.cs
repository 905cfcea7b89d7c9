using ImapToImapImplementation;

namespace ImapToOffice365Implementation
{
    /// <summary>
    /// Writes an IMAP to Office 365 job info file in the layout CImapToO365Jobfactory reads.
    /// </summary>
    public class CImapToO365JobInfoWriter : CImapToImapJobInfoWriter
    {
    }
}
