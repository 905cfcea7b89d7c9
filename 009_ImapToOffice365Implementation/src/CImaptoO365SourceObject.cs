using ImapToImapImplementation;

namespace ImapToOffice365Implementation
{
    /// <summary>
    /// Source mailbox of an IMAP to Office 365 mapping; its name is the user's email.
    /// </summary>
    public class CImaptoO365SourceObject : CImaptoImapSourceObject
    {
    }
}
