namespace DrabeRa
{
    /// <summary>
    /// The IMAP wizard's schedule page is the MSG wizard's (015) CUserControlScheduling under this
    /// name: GetTrigger (null for Execute Immediate) and GetSummary ("NA" for it).
    /// </summary>
    public class CScheduleUserControl : MsgToOffice365.CUserControlScheduling
    {
        /// <summary>
        /// The title is not used, as the page shows no message box.
        /// </summary>
        public CScheduleUserControl(string strMessageTitle)
        {
        }
    }
}
