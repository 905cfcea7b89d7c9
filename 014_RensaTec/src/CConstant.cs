using CCommonClass;

namespace RensaTec
{
    /// <summary>
    /// Names shared by the forms. Service holds the route names the wizards store in
    /// CJobDetail.CloudService (the CModules names), which TrackerEXE and the report forms read.
    /// </summary>
    public static class CConstant
    {
        public static class Service
        {
            public const string PSTOST_To_OFFICE365 = nameof(CModules.PSTOST_To_OFFICE365);
            public const string MSGEML_To_OFFICE365 = nameof(CModules.MSGEML_To_OFFICE365);
            public const string IMAP_To_OFFICE365 = nameof(CModules.IMAP_TO_OFFICE365);
            public const string IMAP_To_IMAP = nameof(CModules.IMAP_TO_IMAP);
        }
    }
}
