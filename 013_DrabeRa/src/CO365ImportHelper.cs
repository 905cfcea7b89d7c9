namespace DrabeRa
{
    /// <summary>
    /// The mailbox CSV row ("User Name", "User Principal Name") of the Office 365 mailbox page; the
    /// same record as the PST wizard's PstToOffice365Implementation.CImportHelper, whose column
    /// names it takes over.
    /// </summary>
    public class CO365ImportHelper : PstToOffice365Implementation.CImportHelper
    {
    }
}
