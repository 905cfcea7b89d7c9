/*
 * Shared enumerations for migration routes, license status and state, job lifecycle and folder
 * migration scope. Every enum except DownloadType gives its members explicit numbers, so adding a
 * member does not renumber the others. EnumJobState also gives several names to each number.
 */
namespace CCommonClass
{
    /// <summary>
    /// Numbers here differ from CTempModules for the same route names: IMAP_TO_OFFICE365 is 2 here
    /// and 4 there. Casting a number from one enum to the other therefore does not match by name.
    /// </summary>
    public enum CModules
    {
        PSTOST_To_OFFICE365 = 0,
        MSGEML_To_OFFICE365 = 1,
        IMAP_TO_OFFICE365 = 2,
        IMAP_TO_IMAP = 3,
        // Not routes: "no module chosen yet" and the home page's tile groups, handed to CFormAddJob.
        NONE = 4,
        TOOL = 5,
        TOOL_DEST = 6,
        TOOL_IMAP_PROGRESS_BAR = 7,
    }

    public enum CTempModules
    {
        PST_To_OFFICE365 = 0,
        OST_To_OFFICE365 = 1,
        MSG_To_OFFICE365 = 2,
        EML_To_OFFICE365 = 3,
        IMAP_TO_OFFICE365 = 4,
        IMAP_TO_IMAP = 5,
        GMAIL_TO_ZOHO = 6,
        ZOHO_TO_GMAIL = 7,
        GODADDY_To_OFFICE365 = 8,
        WEBMAIL_TO_OFFICE365 = 9,
        ZOHO_TO_OFFICE365 = 10,
        GMAIL_To_OFFICE365 = 11,
        // The home page's tiles: which route CFormAddJob preselects.
        NONE = 12,
        ADD_JOB_FOR_OFFICE365_MIGRATOR = 13,
        ADD_JOB_FOR_OST_TO_OFFICE365 = 14,
        ADD_JOB_FOR_MSG_TO_OFFICE365 = 15,
        ADD_JOB_FOR_EML_TO_OFFICE365 = 16,
        ADD_JOB_FOR_IMAP_TO_OFFICE365 = 17,
        ADD_JOB_FOR_IMAP_WITH_PROGRESS_BAR = 18,
        ADD_JOB_FOR_IMAP_GMAIL = 19,
        ADD_JOB_FOR_IMAP_WEBMAIL = 20,
        ADD_JOB_FOR_IMAP_ZOHO = 21,
        ADD_JOB_FOR_IMAP_GODADDY = 22,
        ADD_JOB_FOR_IMAP_GMAIL_DEST = 23,
        ADD_JOB_FOR_IMAP_ZOHO_DEST = 24,
    }

    /// <summary>
    /// Numbered 0 to 4 in the same order as ENServerLicenseStatus, so casting an app status by
    /// number gives the matching server status.
    /// </summary>
    public enum ENAppLicenseStatus
    {
        ENAPP_LICENSE_TYPE_NONE = 0,
        ENAPP_LICENSE_TYPE_DEMO_VALID = 1,
        ENAPP_LICENSE_TYPE_DEMO_EXPIRED = 2,
        ENAPP_LICENSE_TYPE_FULL_VALID = 3,
        ENAPP_LICENSE_TYPE_FULL_EXPIRED = 4,
    }

    public enum ENLicenseState
    {
        EN_LICENSE_STATE_WORKING = 0,
        EN_LICENSE_STATE_DELETED = 1
    }

    public enum ENLicenseVersionType
    {
        ENLICENSE_VERSION_TYPE_FULL = 0,
        ENLICENSE_VERSION_TYPE_DEMO = 1
    }

    public enum ENServerLicenseStatus
    {
        ENSERVER_LICENSE_STATUS_NONE = 0,
        ENSERVER_LICENSE_STATUS_DEMO_VALID = 1,
        ENSERVER_LICENSE_STATUS_DEMO_EXPIRED = 2,
        ENSERVER_LICENSE_STATUS_FULL_VALID = 3,
        ENSERVER_LICENSE_STATUS_FULL_EXPIRED = 4,
    }

    public enum EnumJobState
    {
        Ready = 0,  //0
        Running = 1, //1
        Paused = 2, //2
        Resuming = 3, //3
        Stopping = 4,
        NoInternet = 5,
        Failed = 6,
        Completed = 7,
        CompletedWithRemarks = 8,
        CryptBreak = 9,
        // Other spellings of the same states, so that all writers store one name per state.
        Started = Running, RUNNING = Running, InProgress = Running,
        Suspended = Paused, PAUSED = Paused, IsPaused = Paused,
        Resume = Resuming, Resumed = Resuming, RESUMED = Resuming, IsResumed = Resuming,
        Idle = Ready, READY = Ready, NotRunning = Ready, None = Ready,
        Aborted = Stopping, ABORTED = Stopping, Closed = Stopping, Terminate = Stopping, IsKilled = Stopping,
        FAILED = Failed, stopped = Failed,
        NetworkIssue = NoInternet
    }

    /// <summary>
    /// Has no explicit numbers, so NoMigrate is 0, MigrateOnlySelectedFolder is 1 and
    /// Migratefullhirearchy is 2. Reordering the members changes these values.
    /// </summary>
    public enum DownloadType
    {
        NoMigrate,
        MigrateOnlySelectedFolder,
        Migratefullhirearchy

    }
}
