// Stand-in for the product's licensing library, whose activation needs a licence server that is not
// here: activation is always refused, and WriteLicenseXML writes the unactivated trial state of each
// module, so every job runs behind the trial limits that CLicenseValidator enforces.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CCommonClass;

namespace LicensingInterface
{
    public enum ECloudSoftwareVersion
    {
        CLOUD_TRIAL = 1,
        CLOUD_PROFESSIONAL = 3,
    }

    public interface IRecoveryFixLicensing
    {
        bool WriteLicenseXML(List<string> lstModuleNames, string strMessageTitle, int iLicenseIndex);
    }

    public interface IObveZaLicensing : IRecoveryFixLicensing
    {
        bool ShowLicense(string strMessageTitle);
        bool ActivateLicense(string strMessageTitle, int iLicenseIndex, ref string strRequestCode);
        bool CreateLicenseActivationRequestFile(List<string> lstModuleNames, string strMessageTitle, string strRequestFileName, int iLicenseIndex, ref string strRequestFileNameOrError);
    }

    public class CRecoveryFixLicensing : IRecoveryFixLicensing
    {
        protected const string strNotActivated = "This copy is not activated: the licence server cannot be reached, so it runs as the trial version.";

        /// <summary>
        /// Writes %ProgramData%\title\title.xml in the format ReadWriteLicenseInfo reads: one
        /// ModuleDetails per module, every value encrypted, NumOfUsersCount last.
        /// </summary>
        public bool WriteLicenseXML(List<string> lstModuleNames, string strMessageTitle, int iLicenseIndex)
        {
            try
            {
                string strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), strMessageTitle);
                Directory.CreateDirectory(strFolder);
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                using (XmlWriter writer = XmlWriter.Create(Path.Combine(strFolder, strMessageTitle + ".xml")))
                {
                    writer.WriteStartElement("LicenseDetails");
                    foreach (string strModuleName in lstModuleNames)
                    {
                        writer.WriteStartElement("ModuleDetails");
                        string[,] values =
                        {
                            { "ModuleName", strModuleName }, { "MachineGuid", "" }, { "Validationkey", "" },
                            { "DiskSerialNumber", "" }, { "DiskModelNumber", "" }, { "SizeWithType", "" },
                            { "LicenseCapping", "" }, { "LicenseGuid", "" }, { "ServerName", "" },
                            { "LicenseState", ((int)ENLicenseState.EN_LICENSE_STATE_WORKING).ToString() },
                            { "LicenseVersionType", ((int)ENLicenseVersionType.ENLICENSE_VERSION_TYPE_DEMO).ToString() },
                            { "LicenseStatus", ((int)ENServerLicenseStatus.ENSERVER_LICENSE_STATUS_DEMO_VALID).ToString() },
                            { "SoftwareVersion", ((int)ECloudSoftwareVersion.CLOUD_TRIAL).ToString() },
                            { "ExpiryDays", "0" }, { "ExpiryDaysRemaining", "0" }, { "DataSize", "0" },
                            { "NumOfDaysForLicense", "0" }, { "NumOfUsersCount", "0" },
                        };
                        for (int i = 0; i < values.GetLength(0); i++)
                            writer.WriteElementString(values[i, 0], readWriteLicenseInfo.Encrypt(values[i, 1]));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                return true;
            }
            catch (Exception ex)
            {
                CLogger.GetInstance().WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return false;
            }
        }

    }

    public class CObveZaLicensing : CRecoveryFixLicensing, IObveZaLicensing
    {
        public bool ShowLicense(string strMessageTitle)
        {
            MessageBox.Show(strNotActivated, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        public bool ActivateLicense(string strMessageTitle, int iLicenseIndex, ref string strRequestCode)
        {
            MessageBox.Show(strNotActivated, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        public bool CreateLicenseActivationRequestFile(List<string> lstModuleNames, string strMessageTitle, string strRequestFileName, int iLicenseIndex, ref string strRequestFileNameOrError)
        {
            strRequestFileNameOrError = strNotActivated;
            return false;
        }
    }
}
