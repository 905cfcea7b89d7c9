/*
 * Supplies fixed display text and image indices for the IMAP source and destination panels; both
 * sides return the same prompt and index 0, and nothing changes these values after construction.
 */
using CLoud_Interfaces;

namespace ImapToImapImplementation
{
    public class CImapToImapModuleHelper : IModuleHelper
    {
        /// <summary>
        /// The embedded \r\n splits the prompt into two lines.
        /// </summary>
        private string SourceModuleText = "Use the 'Connect' button to add single/multiple IMAP\r\nMailbox(es) for Migration";
        private string DestinationModuleText = "Use the 'Connect' button to add single/multiple IMAP\r\nMailbox(es) for Migration";
        private int iSourceImageIndex = 0;
        private int DestinationImageIndex = 0;
        public int GetDestinationModuleImageIndex()
        {
            return DestinationImageIndex;
        }

        public string GetDestinationModuleText()
        {
            return DestinationModuleText;
        }

        public int GetSourceModuleImageIndex()
        {
            return iSourceImageIndex;
        }

        public string GetSourceModuleText()
        {
            return SourceModuleText;
        }
    }
}
