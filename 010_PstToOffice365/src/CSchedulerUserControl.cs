namespace PstToOffice365
{
    /// <summary>
    /// The PST wizard's schedule page is the MSG wizard's (015) CUserControlScheduling under this
    /// name: GetTrigger (null = run now) and GetSummary ("NA" = run now).
    /// </summary>
    public class CSchedulerUserControl : MsgToOffice365.CUserControlScheduling
    {
    }
}
