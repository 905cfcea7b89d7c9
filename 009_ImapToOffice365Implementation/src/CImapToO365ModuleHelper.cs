/*
 * Supplies fixed display texts and image indexes for the source IMAP module and the destination
 * Office 365 module through IModuleHelper.
 */
using CLoud_Interfaces;

namespace ImapToOffice365Implementation
{
    public class CImapToO365ModuleHelper : IModuleHelper
    {
        /// <summary>
        /// The embedded \r\n splits each text onto two lines when displayed.
        /// </summary>
        private string SourceModuleText = "Use the 'Connect' button to add single/multiple IMAP\r\nMailbox(es) for Migration";
        private string DestinationModuleText = "Use the 'Connect' button to add single/multiple Office 365\r\nMailbox(es) Users";
        /// <summary>
        /// The indexes 0 and 1 are returned unchanged; no image is held here.
        /// </summary>
        private int iSourceImageIndex = 0;
        private int DestinationImageIndex = 1;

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
