using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GraphTokenGenrator
{
    /// <summary>
    /// The Office 365 addresses (sign-in, Graph, EWS host) from Office365Settings.xml beside the
    /// exe, read on each use; a missing file or value gives the real address.
    /// </summary>
    public static class COffice365Settings
    {
        public const string MicrosoftLogin = "https://login.microsoftonline.com";

        public static string Login => Read("Login", MicrosoftLogin);
        public static string Graph => Read("Graph", "https://graph.microsoft.com");
        public static string Outlook => Read("Outlook", "https://outlook.office365.com");

        private static string Read(string strName, string strDefault)
        {
            try
            {
                string strPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Office365Settings.xml");
                string strValue = File.Exists(strPath) ? (string)XDocument.Load(strPath).Root.Element(strName) : null;
                return string.IsNullOrWhiteSpace(strValue) ? strDefault : strValue.Trim().TrimEnd('/');
            }
            catch (Exception)
            {
                return strDefault;
            }
        }
    }
}
