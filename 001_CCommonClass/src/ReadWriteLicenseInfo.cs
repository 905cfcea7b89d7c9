/*
 * Saves and loads per-module license records as an XML file in which every element value is stored
 * encrypted. WriteLicenseInfoInXMLFile writes a list of ModuleWiseLicenseDetails under the common
 * application data folder. It picks one of two file names from a flag and passes each field
 * through Encrypt. ReadLicenseInfoFromXMLFile parses a given file back, running each value through
 * Decrypt and the numeric ones through Convert. Encrypt and Decrypt use Chilkat 3DES with a key
 * hashed from strPasswordKey. EncryptString and DecryptString are a separate AES pair with a
 * PBKDF2-derived key. Errors are logged through CLogger and returned as a ref string instead of
 * being thrown.
 */
using Chilkat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace CCommonClass
{
    /// <summary>
    /// One module's license record; the writer stores each property as its own element, and the
    /// reader fills it one element at a time.
    /// </summary>
    public class ModuleWiseLicenseDetails
    {
        public string m_strModuleName { get; set; }
        public string m_strMachineGuid { get; set; }
        public string m_strValidationKey { get; set; }
        public string m_strDiskSerialNumber { get; set; }
        public string m_strDiskModelNumber { get; set; }
        public string m_strSizeWithType { get; set; }
        public string m_strLicenseCapping { get; set; }
        public string m_strLicenseID { get; set; }
        public string m_strServerName { get; set; }

        public int m_iLicenseState { get; set; }
        public int m_iLicenseVersionType { get; set; }
        public int m_iLicenseStatus { get; set; }
        public int m_iSoftwareVersion { get; set; }
        public int m_iExpiryDays { get; set; }
        public int m_iExpiryDaysRemaining { get; set; }
        public int m_iDataSize { get; set; }
        
        public UInt32 m_uiNumOfDaysForLicense { get; set; }
        public int m_iNoOfUsersSitesTeamsGdUsers { get; set; }

        public DateTime m_dtLicenseCreationDateTime { get; set; }
        public DateTime m_dtLicenseStartDateTime { get; set; }
    }

    public class ReadWriteLicenseInfo
    {

        /// <summary>
        /// Round-trips a sample string through Encrypt and then Decrypt, with the hashing path
        /// switched on.
        /// </summary>
        public void TestSample()
        {
            string strKey = "SAMPLE_SECRET_PLACEHOLDER";

            var strEncKey = Encrypt(strKey, true);
            var strDecKey = Decrypt(strEncKey, true);
        }
        /// <summary>
        /// Element names used on both sides; the reader's switch matches them exactly and
        /// case-sensitively, so renaming one makes existing files lose that field on read.
        /// </summary>
        private const string m_strTagRootNodeName = "LicenseDetails";
        private const string m_strTagModuleChildNodeName = "ModuleDetails";

        private const string m_strTagModuleName = "ModuleName";
        private const string m_strTagMachineGuid = "MachineGuid";
        private const string m_strTagValidationkey = "Validationkey";
        private const string m_strTagDiskSerialNumber = "DiskSerialNumber";
        private const string m_strTagDiskModelNumber = "DiskModelNumber";
        private const string m_strTagSizeWithType = "SizeWithType";
        private const string m_strTagLicenseCapping = "LicenseCapping";
        private const string m_strTagLicenseGuid = "LicenseGuid";
        private const string m_strTagServerName = "ServerName";

        private const string m_strTagLicenseState = "LicenseState";
        private const string m_strTagLicenseVersionType = "LicenseVersionType";
        private const string m_strTagLicenseStatus = "LicenseStatus";
        private const string m_strTagSoftwareVersion = "SoftwareVersion";
        private const string m_strTagExpiryDays = "ExpiryDays";
        private const string m_strTagExpiryDaysRemaining = "ExpiryDaysRemaining";
        private const string m_strTagDataSize = "DataSize";

        private const string m_strTagNumOfDaysForLicense = "NumOfDaysForLicense";
        private const string m_strTagNumOfUsersCount = "NumOfUsersCount";
        private const string m_strTagLicenseCreationDate = "LicenseCreationDate";
        private const string m_strTagLicenseStartDate = "LicenseStartDate";

        /// <summary>
        /// The trailing backslash matters because the file name is later appended by plain
        /// concatenation, not Path.Combine.
        /// </summary>
        private string strSoftwareLicDir = @"KMSLicense\";
        private string strPlannerLicenseFileName = "KMSPlannerLicense.xml";
        private string strCloudBackupLicenseFile = "KMSCloudLicense.xml";
        /// <summary>
        /// Passphrase whose MD5 hash becomes the 3DES key in Encrypt and Decrypt; changing it makes
        /// files written earlier decrypt to nothing useful.
        /// </summary>
        private string strPasswordKey = "LICENSE_PASSWORD_KEY_PLACEHOLDER";

        /// <summary>
        /// Returns true only when the whole document was written. On failure it logs, puts the
        /// exception message in strError and returns false. XmlWriter.Create on a path replaces any
        /// existing file.
        /// </summary>
        public bool WriteLicenseInfoInXMLFile(List<ModuleWiseLicenseDetails> listModuleWiseLicenseDetails , bool bIsForPlanner, ref string strError)
        {
            strError = "";
            bool bRetVal = false;
            try
            {
                
                string strFilePath ="";
                // Path.Combine keeps the trailing backslash of strSoftwareLicDir, giving <common
                // application data>\KMSLicense\ ready for a file name to be appended.
                strFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), strSoftwareLicDir);
                if (!Directory.Exists(strFilePath))
                {
                    try
                    {
                        Directory.CreateDirectory(strFilePath);
                    }
                    catch (Exception ex)
                    {
                        CLogger objCLogger = CLogger.GetInstance();
                        objCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                        strError = ex.Message;
                        return bRetVal;
                    }
                }

                string strFileName = "";
                strFileName=strCloudBackupLicenseFile;
                // Both branches append a name to the same folder; the flag picks
                // KMSPlannerLicense.xml, otherwise KMSCloudLicense.xml is used.
                if (bIsForPlanner)
                {
                    strFileName=strPlannerLicenseFileName;
                    strFilePath = strFilePath + strFileName;
                }
                else
                {
                    strFilePath = strFilePath + strFileName;
                }

                using (XmlWriter writer = XmlWriter.Create(strFilePath))
                {
                    // Root Element
                    writer.WriteStartDocument();
                    writer.WriteStartElement(m_strTagRootNodeName);

                    foreach(ModuleWiseLicenseDetails obj in listModuleWiseLicenseDetails)
                    {
                        // One ModuleDetails element per record, in this fixed order. The reader
                        // closes a record when it meets NumOfUsersCount, so that element must stay
                        // last.
                        writer.WriteStartElement(m_strTagModuleChildNodeName);
                        // Encrypt returns "" for null or empty input, so such fields are written
                        // as empty elements; Decrypt returns "" for them again.
                        writer.WriteElementString(m_strTagModuleName, Encrypt(obj.m_strModuleName));
                        writer.WriteElementString(m_strTagMachineGuid, Encrypt(obj.m_strMachineGuid));
                        writer.WriteElementString(m_strTagValidationkey, Encrypt(obj.m_strValidationKey));
                        writer.WriteElementString(m_strTagDiskSerialNumber, Encrypt(obj.m_strDiskSerialNumber));
                        writer.WriteElementString(m_strTagDiskModelNumber, Encrypt(obj.m_strDiskModelNumber));
                        writer.WriteElementString(m_strTagSizeWithType, Encrypt(obj.m_strSizeWithType));
                        writer.WriteElementString(m_strTagLicenseCapping, Encrypt(obj.m_strLicenseCapping));
                        writer.WriteElementString(m_strTagLicenseGuid, Encrypt(obj.m_strLicenseID));
                        writer.WriteElementString(m_strTagServerName, Encrypt(obj.m_strServerName));
                        // Numbers are written as their ToString text and parsed back with Convert
                        // on read, so culture-neutral integer text round-trips unchanged.
                        writer.WriteElementString(m_strTagLicenseState, Encrypt(obj.m_iLicenseState.ToString()));
                        writer.WriteElementString(m_strTagLicenseVersionType, Encrypt(obj.m_iLicenseVersionType.ToString()));
                        writer.WriteElementString(m_strTagLicenseStatus, Encrypt(obj.m_iLicenseStatus.ToString()));
                        writer.WriteElementString(m_strTagExpiryDays, Encrypt(obj.m_iExpiryDays.ToString()));
                        writer.WriteElementString(m_strTagExpiryDaysRemaining, Encrypt(obj.m_iExpiryDaysRemaining.ToString()));
                        writer.WriteElementString(m_strTagDataSize, Encrypt(obj.m_iDataSize.ToString()));
                        writer.WriteElementString(m_strTagNumOfDaysForLicense, Encrypt(obj.m_uiNumOfDaysForLicense.ToString()));
                        writer.WriteElementString(m_strTagNumOfUsersCount, Encrypt(obj.m_iNoOfUsersSitesTeamsGdUsers.ToString()));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                bRetVal= true;
            }
            catch (Exception ex)
            {
                CLogger objCLogger = CLogger.GetInstance();
                objCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                strError = ex.Message;
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns the records completed before any error, with strError set from the exception; a
        /// null or empty file name returns an empty list plus a message.
        /// </summary>
        public List<ModuleWiseLicenseDetails> ReadLicenseInfoFromXMLFile(string strLicenseFileName, ref string strError)
        {
            List<ModuleWiseLicenseDetails> listModuleWiseLicenseDetails = new List<ModuleWiseLicenseDetails>();
            try
            {
                if (String.IsNullOrEmpty(strLicenseFileName))
                {
                    strError = "Please provide license file.";
                    return listModuleWiseLicenseDetails;
                }
                bool bHasValue = false;
                using (XmlReader reader = XmlReader.Create(strLicenseFileName))
                {
                    // One object is reused until a ModuleDetails start tag replaces it; fields
                    // read before the first ModuleDetails go into this initial object.
                    ModuleWiseLicenseDetails objModuleLicenseInfo = new ModuleWiseLicenseDetails();
                    while (reader.Read())
                    {
                        if(reader.IsStartElement())
                        {
                            string strElementName = "";
                            strElementName = reader.Name.ToString();
                            // This match ignores case, unlike the exact match of the switch below.
                            if (String.Compare(strElementName, m_strTagModuleChildNodeName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                objModuleLicenseInfo = new ModuleWiseLicenseDetails();
                            }
                            // Reset on every start element, so only the step that read
                            // NumOfUsersCount leaves it true for the check after the switch.
                            bHasValue = false;
                            switch (reader.Name.ToString())
                            {
                                case m_strTagModuleName:
                                    // ReadString returns the element's text content and moves the
                                    // reader past it before Decrypt turns it back into plain text.
                                    objModuleLicenseInfo.m_strModuleName = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagMachineGuid:
                                    objModuleLicenseInfo.m_strMachineGuid = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagValidationkey:
                                    objModuleLicenseInfo.m_strValidationKey = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagDiskSerialNumber:
                                    objModuleLicenseInfo.m_strDiskSerialNumber = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagDiskModelNumber:
                                    objModuleLicenseInfo.m_strDiskModelNumber = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagSizeWithType:
                                    objModuleLicenseInfo.m_strSizeWithType = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagLicenseCapping:
                                    objModuleLicenseInfo.m_strLicenseCapping = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagLicenseGuid:
                                    objModuleLicenseInfo.m_strLicenseID = Decrypt(reader.ReadString(), true);
                                    break;
                                case m_strTagServerName:
                                    objModuleLicenseInfo.m_strServerName = Decrypt(reader.ReadString(), true);
                                    break;



                                case m_strTagLicenseState:
                                    // If the decrypted text is not an integer (including "" when
                                    // decryption fails), Convert throws, and the catch ends the
                                    // read while keeping the records already added.
                                    objModuleLicenseInfo.m_iLicenseState = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;
                                case m_strTagLicenseVersionType:
                                    objModuleLicenseInfo.m_iLicenseVersionType = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;
                                case m_strTagLicenseStatus:
                                    objModuleLicenseInfo.m_iLicenseStatus = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;
                                case m_strTagSoftwareVersion:
                                    objModuleLicenseInfo.m_iSoftwareVersion = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;
                                case m_strTagExpiryDays:
                                    objModuleLicenseInfo.m_iExpiryDays = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;
                                case m_strTagExpiryDaysRemaining:
                                    objModuleLicenseInfo.m_iExpiryDaysRemaining = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;
                                case m_strTagDataSize:
                                    objModuleLicenseInfo.m_iDataSize = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;



                                case m_strTagNumOfDaysForLicense:
                                    // Parsed as unsigned to match the property; negative text
                                    // throws OverflowException and ends the read the same way.
                                    objModuleLicenseInfo.m_uiNumOfDaysForLicense = Convert.ToUInt32(Decrypt(reader.ReadString(), true));
                                    break;
                                case m_strTagNumOfUsersCount:
                                    // Marks this element so the record is added exactly once,
                                    // after its last field is filled.
                                    bHasValue = true;
                                    objModuleLicenseInfo.m_iNoOfUsersSitesTeamsGdUsers = Convert.ToInt32(Decrypt(reader.ReadString(), true));
                                    break;
                            }
                           
                        } 
                        if(bHasValue)// NumOfUsersCount is the last node of every module.
                        {
                            bHasValue=false;
                            // The object itself is added, not a copy, so the next ModuleDetails
                            // start tag must create a new object before any field is set, which
                            // the check above does.
                            listModuleWiseLicenseDetails.Add(objModuleLicenseInfo);
                        }
                    }
                    return listModuleWiseLicenseDetails;
                }
            }
            catch (Exception ex)
            {
                CLogger objCLogger = CLogger.GetInstance();
                objCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                strError = ex.Message;
            }
            return listModuleWiseLicenseDetails;
        }
       
        /// <summary>
        /// Returns the 3DES ciphertext as text that Decrypt reads as base64. It returns "" when
        /// Chilkat fails to unlock, when the input is null or empty, when useHashing is false, or
        /// on a logged exception.
        /// </summary>
        public string Encrypt(string strEncrypt, bool useHashing=true)
        {
            try
            {
                Global global77 = new Global();
                // The Chilkat bundle is unlocked on every call before any crypto object is used;
                // failure gives "".
                bool success = global77.UnlockBundle("CHILKAT_UNLOCK_CODE_PLACEHOLDER");
                if (success == false)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(strEncrypt))
                    return "";
                string strData = strEncrypt;

                string secretKey = this.strPasswordKey;

                if (useHashing)
                {
                    //  The symmetric key is the md5 hash of the secret key.
                    Crypt2 crypt477 = new Crypt2();
                    // The MD5 of the passphrase comes back as 32 hex characters, which
                    // SetEncodedKey decodes into the 16 key bytes.
                    crypt477.HashAlgorithm = "md5";
                    crypt477.EncodingMode = "Hex";
                    string HexKeyResult77 = crypt477.HashStringENC(secretKey);

                    Crypt2 cryption = new Crypt2();
                    cryption.CryptAlgorithm = "3des";
                    // ECB uses no IV, so Decrypt only has to repeat this key, algorithm, mode and
                    // padding; equal plaintexts give equal ciphertexts.
                    cryption.CipherMode = "ecb";
                    cryption.PaddingScheme = 1;
                    cryption.SetEncodedKey(HexKeyResult77, "hex");

                    //  Now encrypt the string.
                    string encString = cryption.EncryptStringENC(strData);

                    return encString;
                }
            }
            catch (Exception ex)
            {
                CLogger objCLogger = CLogger.GetInstance();
                objCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
            
            return "";



        }
        /// <summary>
        /// Reverses Encrypt and returns "" on a failed unlock, empty input or any logged exception,
        /// such as text that is not base64.
        /// </summary>
        public string Decrypt(string CipherText, bool useHashing)
        {
            try
            {
                // Create a Global object and unlock it.
                Global global77 = new Global();
                bool success = global77.UnlockBundle("CHILKAT_UNLOCK_CODE_PLACEHOLDER");
                if (success == false)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(CipherText))
                    return "";
                //  Input that is not base64 fails here and is logged below.
                byte[] encryptedData = Convert.FromBase64String(CipherText);

                string secretKey = this.strPasswordKey;

                string hexKeyData = "";

                //  The symmetric key is the md5 hash of the secret key.
                Crypt2 crypt477 = new Crypt2();
                crypt477.HashAlgorithm = "md5";
                crypt477.EncodingMode = "Hex";
                string HexKeyResult77 = crypt477.HashStringENC(secretKey);
                hexKeyData = HexKeyResult77;

                // These settings must match Encrypt exactly; any difference makes decryption fail
                // or return different text.
                Crypt2 crypt877 = new Crypt2();
                crypt877.CryptAlgorithm = "3des";
                crypt877.CipherMode = "ecb";
                crypt877.PaddingScheme = 1;
                crypt877.SetEncodedKey(hexKeyData, "hex");

                string res = crypt877.DecryptStringENC(CipherText);

                return res;
            }
            catch(Exception ex)
            {
                CLogger objCLogger = CLogger.GetInstance();
                objCLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                var StrMsg = ex.Message;
            }

            return "";
        }
        /// <summary>
        /// Derives the AES key and IV from one Rfc2898DeriveBytes instance over 10,000 iterations.
        /// The first 32 bytes become the key (AES-256) and the next 16 the IV. Because the
        /// passphrase and salt are fixed, DecryptString derives the same values. The result is
        /// base64, or empty on any exception.
        /// </summary>
        public string EncryptString(string plainText)
        {
            string strKey = "AES_KEY_PLACEHOLDER";
            try
            {
                using (Aes aesAlg = Aes.Create())
                {
                    byte[] salt = Encoding.UTF8.GetBytes(@"SALT_PLACEHOLDER");
                    var rfc = new Rfc2898DeriveBytes(strKey, salt, 10000);
                    aesAlg.Key = rfc.GetBytes(32);
                    aesAlg.IV = rfc.GetBytes(16);


                    ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            // Disposing the StreamWriter and then the CryptoStream writes the
                            // final padded block before ToArray, which still works after the
                            // MemoryStream is closed.
                            using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                            {
                                streamWriter.Write(plainText);
                            }
                        }

                        return Convert.ToBase64String(memoryStream.ToArray());
                    }
                }
            }
            catch(Exception ex)
            {
                var StrMsg = ex.Message;
            }

            return string.Empty;



        }

        /// <summary>
        /// Reverses EncryptString with the same derivation order, key first and then IV; bad
        /// base64, a wrong key or bad padding all end in an empty string.
        /// </summary>
        public string DecryptString(string cipherText)
        {
            string strKey = "AES_KEY_PLACEHOLDER";
            try
            {
                using (Aes aesAlg = Aes.Create())
                {
                    byte[] salt = Encoding.UTF8.GetBytes(@"SALT_PLACEHOLDER");
                    var rfc = new Rfc2898DeriveBytes(strKey, salt, 10000);
                    aesAlg.Key = rfc.GetBytes(32);
                    aesAlg.IV = rfc.GetBytes(16);
                    ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                    using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cipherText)))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            // Both sides use the default UTF-8 encoding of StreamWriter and
                            // StreamReader, so text round-trips as written.
                            using (StreamReader streamReader = new StreamReader(cryptoStream))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                var StrMsg = ex.Message;
            }

            return string.Empty;
        }
    }
}
