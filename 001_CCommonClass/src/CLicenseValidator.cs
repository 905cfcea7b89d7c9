/*
 * Tracks how much of a module's license has been used and refuses work beyond it. The constructor
 * picks a per-module member-list file name, fills demo defaults, and seeds an encrypted registry
 * record under HKEY_CLASSES_ROOT\CLSID\<guid>. That record holds five values: allowed and consumed
 * member counts, allowed and consumed storage, and the license ID. AddMembers first records newly
 * seen member names in an encrypted XML file, then writes the resulting consumed count back to the
 * registry; the storage and message-count methods read and update the other values of the same
 * key. Two named mutexes serialize access to the file and to the key, so other instances or
 * processes that open the same names are held off too. The Check methods look only at the version
 * and status fields of the details object and never touch the file or the registry.
 */
using ProjectAttributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace CCommonClass
{
    /// <summary>
    /// Holds one module's license details, the GUID that names its registry key, and the member
    /// file name derived in the constructor; every registry and file method below works from these
    /// fields.
    /// </summary>
    public class CLicenseValidator : ILicenseValidator
    {

        /// <summary>
        /// The constructor writes into this object for version 1, replacing its license ID and
        /// member count and, for one module, its size string, before anything is stored in the
        /// registry.
        /// </summary>
        private ModuleWiseLicenseDetails m_moduleWiseLicenseDetails;
        /// <summary>
        /// Named system mutexes, so every process that creates a mutex with the same name shares
        /// it; created unowned (false), so each method must call WaitOne before touching the file
        /// or the key.
        /// </summary>
        private Mutex m_mutexForMemberFile = null;
        private Mutex m_mutexForRegistry = null;
        /// <summary>
        /// m_MemberFileName stays null when the trimmed module name matches none of the branches
        /// below; paths built from it then end in just ".xml".
        /// </summary>
        private string m_MemberFileName, m_sysWOW6432FolderPath, m_strGUID = "";
        private CProjectAttribute m_projectAttribute;
        public CLicenseValidator(ModuleWiseLicenseDetails moduleWiseLicenseDetails, string strGuid)
        {
            m_projectAttribute = CProjectAttribute.GetObject();
            m_strGUID = strGuid;
            m_mutexForMemberFile = new Mutex(false, "KCOFCM_Member");
            m_mutexForRegistry = new Mutex(false, "KCOFCM_Registry");
            m_moduleWiseLicenseDetails = moduleWiseLicenseDetails;
            // Compared with == against each attribute name, so the match is exact and
            // case-sensitive after trimming; the first matching branch wins.
            string strModuleName = m_moduleWiseLicenseDetails.m_strModuleName.Trim();
            if (strModuleName == m_projectAttribute.GetPst_OFfice365ModuleName())
            {
                // The first two modules use EncryptFileName; every later module uses
                // EncryptFileNameNew, which also replaces characters that are not allowed in file
                // names.
                m_MemberFileName = "PstOfce365";
                EncryptFileName(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetMsg_Office365ModuleName())
            {
                m_MemberFileName = "MsgOfce365";
                EncryptFileName(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetImap_Office365ModuleName())
            {
                m_MemberFileName = "ImapOfce365";
                EncryptFileNameNew(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetImap_ImapModuleName())
            {
                m_MemberFileName = "ImapToImap";
                EncryptFileNameNew(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetGmail_Office365ModuleName())
            {
                m_MemberFileName = "GmailtoOfc365";
                EncryptFileNameNew(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetZoho_Office365ModuleName())
            {
                m_MemberFileName = "ZohotoOfc365";
                EncryptFileNameNew(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetWebmail_Office365ModuleName())
            {
                m_MemberFileName = "WebmailtoOfc365";
                EncryptFileNameNew(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetGoddady_Office365ModuleName())
            {
                m_MemberFileName = "GodaddytoOfc365";
                EncryptFileNameNew(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetGmail_ZohoModuleName())
            {
                m_MemberFileName = "GmailtoZoho";
                EncryptFileNameNew(ref m_MemberFileName);
            }
            else if (strModuleName == m_projectAttribute.GetZoho_GmailModuleName())
            {
                m_MemberFileName = "ZohotoGmail";
                EncryptFileNameNew(ref m_MemberFileName);
            }

            // For version 1 the license ID becomes the demo ID and the member allowance is forced:
            // 50 for the MSG module, whose size string is also cleared, and 1 for every other
            // listed module.
            if (m_moduleWiseLicenseDetails.m_iSoftwareVersion == 1)
            {
                m_moduleWiseLicenseDetails.m_strLicenseID = CProjectAttribute.GetObject().GetDemoLicenseId();
                if (strModuleName == m_projectAttribute.GetMsg_Office365ModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 50;
                    m_moduleWiseLicenseDetails.m_strSizeWithType = "";
                }
                else if (strModuleName == m_projectAttribute.GetPst_OFfice365ModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetImap_Office365ModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetImap_ImapModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetZoho_Office365ModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetGmail_Office365ModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetWebmail_Office365ModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetGoddady_Office365ModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetGmail_ZohoModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
                else if (strModuleName == m_projectAttribute.GetZoho_GmailModuleName())
                {
                    m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers = 1;
                }
            }
            // Must be set before the next call, because CheckAndCreateLicenseRegistry deletes the
            // member file from this folder when the stored license ID differs.
            m_sysWOW6432FolderPath = m_projectAttribute.GetUsedLicenseFolderPath();
            // Seeds or refreshes the registry record using the details as adjusted above.
            CheckAndCreateLicenseRegistry();
        }

        /// <summary>
        /// Shifts each character code up by 2 and rebuilds the string, so 'a' (97) becomes 'c'
        /// (99). On an exception the error is logged and strName keeps its old value.
        /// </summary>
        private void EncryptFileName(ref string strName)
        {
            try
            {
                string strNewName = string.Empty;
                for (int i = 0; i < strName.Length; i++)
                {
                    char c = (char)((int)strName[i] + 2);
                    strNewName += c.ToString();
                }
                strName = strNewName;
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }
        /// <summary>
        /// Applies the same +2 shift as EncryptFileName, then replaces every character that
        /// Path.GetInvalidFileNameChars reports, plus the backslash, with '_', so the result can be
        /// used as a file name.
        /// </summary>
        private void EncryptFileNameNew(ref string strName)
        {
            try
            {
                string strNewName = string.Empty;
                for (int i = 0; i < strName.Length; i++)
                {
                    char c = (char)((int)strName[i] + 2);
                    strNewName += c.ToString();
                }

                /* There are certain characters that are not allowed in a filename. Although maintaining the list is trivial, 
                 * it is undocumented and may change in the future. We will replace the illegal characters in a filename with '_'.*/
                // The backslash is added because Mono's list lacks it (Windows has it); a shifted 'Z' is one.
                strNewName = Path.GetInvalidFileNameChars().Concat(new[] { '\\' }).Aggregate(strNewName, (current, c) => current.Replace(c.ToString(), "_")); ;
                strName = strNewName;
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
            }
        }

        /// <summary>
        /// Passes for version 1 without checking anything. For version 3 it passes only when status
        /// is 3; status 4 yields the expired message and any other status the purchase message. Any
        /// other version yields the demo-expired message. rstrErr is left untouched on success.
        /// </summary>
        public bool CheckForExpiry(ref string rstrErr)
        {
            try
            {
                if (m_moduleWiseLicenseDetails.m_iSoftwareVersion == 1)
                {
                    // no need to check for demo version
                    return true;
                }
                else if (m_moduleWiseLicenseDetails.m_iSoftwareVersion == 3)
                {
                    if (m_moduleWiseLicenseDetails.m_iLicenseStatus == 3)
                    {
                        return true;
                    }
                    else if (m_moduleWiseLicenseDetails.m_iLicenseStatus == 4)
                    {
                        rstrErr = "License expired. Please purchase License to perform this operation.";
                        return false;
                    }
                    else
                    {
                        rstrErr = "Please purchase License to perform this operation.";
                        return false;
                    }

                }
                else
                {
                    rstrErr = "Demo version expired. Please purchase license to perform this process.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                rstrErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Follows the same branches as CheckForExpiry except that version 1 fails with the demo
        /// message, so only version 3 with status 3 returns true.
        /// </summary>
        public bool CheckForFullValid(ref string rstrErr)
        {
            try
            {
                if (m_moduleWiseLicenseDetails.m_iSoftwareVersion == 1)
                {
                    rstrErr = "You are using demo version. Please purchase License to perform this operation.";
                    return false;
                }
                else if (m_moduleWiseLicenseDetails.m_iSoftwareVersion == 3)
                {
                    if (m_moduleWiseLicenseDetails.m_iLicenseStatus == 3)
                    {
                        return true;
                    }
                    else if (m_moduleWiseLicenseDetails.m_iLicenseStatus == 4)
                    {
                        rstrErr = "License expired. Please purchase License to perform this operation.";
                        return false;
                    }
                    else
                    {
                        rstrErr = "Please purchase License to perform this operation.";
                        return false;
                    }

                }
                else
                {
                    rstrErr = "Demo version expired. Please purchase license to perform this process.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                rstrErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The meaning is inverted compared with the other checks: true means version 1, and the
        /// purchase message is set together with that true result. Every other version returns
        /// false and leaves rstrErr as it was.
        /// </summary>
        public bool CheckForDemo(ref string rstrErr)
        {
            try
            {
                if (m_moduleWiseLicenseDetails.m_iSoftwareVersion == 1)
                {
                    rstrErr = "Please purchase License to perform this operation.";
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                rstrErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Order matters: the folder must exist before the member file is created, the registry key
        /// is re-seeded so it exists and matches the current license ID, the file update computes
        /// the consumed count, and only then is that count written to the registry. If the file
        /// step fails, the registry is left unchanged.
        /// </summary>
        public bool AddMembers(List<string> lstrMembers, ref string rstrErr)
        {
            try
            {
                // Directory.CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(m_sysWOW6432FolderPath))
                {
                    Directory.CreateDirectory(m_sysWOW6432FolderPath);
                }
                CheckAndCreateLicenseRegistry(); // if license is deleted then create it
                int nConsumedMembers = 0;
                if (!CreateAndUpdateMemberListFile(lstrMembers, ref nConsumedMembers, ref rstrErr))
                {
                    return false;
                }
                if (!CreateAndUpdateLicenseDetails(nConsumedMembers, ref rstrErr))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                rstrErr = ex.Message;
                try
                {
                    // ReleaseMutex throws ApplicationException when this thread does not own the
                    // mutex, so the release is wrapped and any failure is ignored.
                    m_mutexForRegistry.ReleaseMutex();
                }
                catch
                {

                }
                return false;
            }

        }

        /// <summary>
        /// Opens HKEY_CLASSES_ROOT\CLSID for writing and looks for the GUID subkey. If the key
        /// exists and its decrypted Value5 differs from the current license ID, the member file is
        /// deleted and all five values are reset. If the key is missing, it is created with the
        /// same five values. Errors are logged and never rethrown, so the constructor completes
        /// even when the key cannot be opened.
        /// </summary>
        public void CheckAndCreateLicenseRegistry()
        {
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                // WaitOne has no timeout, so this blocks until every other holder of the same
                // named mutex releases it.
                m_mutexForRegistry.WaitOne();
                Microsoft.Win32.RegistryKey key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey("CLSID", true);
                Microsoft.Win32.RegistryKey key5 = key4.OpenSubKey(m_strGUID, true);
                if (key5 != null)
                {
                    // GetValue returns null when Value5 is absent, and ToString then throws; the
                    // catch below logs that case.
                    string strSavedLicense = key5.GetValue("Value5").ToString();
                    string sLicenseID = readWriteLicenseInfo.Decrypt(strSavedLicense, true);
                    // Example: if the stored ID is the demo ID and the details now carry a
                    // purchased ID, the member count and storage used drop back to 0 and the
                    // allowances come from the new details.
                    if (sLicenseID != m_moduleWiseLicenseDetails.m_strLicenseID)
                    {
                        //set new license, because license id changed
                        if (File.Exists(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml")))
                        {
                            // Deleting the file drops every member recorded under the previous
                            // license, so those members no longer count against the new one.
                            File.Delete(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml"));
                        }
                        key5.SetValue("Value1", readWriteLicenseInfo.Encrypt(m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers.ToString(), true));
                        key5.SetValue("Value2", readWriteLicenseInfo.Encrypt("0", true));
                        // Value3 stores the allowed storage as the byte count that
                        // CStorageConverter derives from the size string.
                        key5.SetValue("Value3", readWriteLicenseInfo.Encrypt(CStorageConverter.ConvertStorageToByte(m_moduleWiseLicenseDetails.m_strSizeWithType).ToString(), true));
                        key5.SetValue("Value4", readWriteLicenseInfo.Encrypt("0", true));
                        key5.SetValue("Value5", readWriteLicenseInfo.Encrypt(m_moduleWiseLicenseDetails.m_strLicenseID, true));
                    }
                }
                else
                {
                    Microsoft.Win32.RegistryKey key = key4.CreateSubKey(m_strGUID);
                    key.SetValue("Value1", readWriteLicenseInfo.Encrypt(m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers.ToString(), true));
                    key.SetValue("Value2", readWriteLicenseInfo.Encrypt("0", true));
                    key.SetValue("Value3", readWriteLicenseInfo.Encrypt(CStorageConverter.ConvertStorageToByte(m_moduleWiseLicenseDetails.m_strSizeWithType).ToString(), true));
                    key.SetValue("Value4", readWriteLicenseInfo.Encrypt("0", true));
                    key.SetValue("Value5", readWriteLicenseInfo.Encrypt(m_moduleWiseLicenseDetails.m_strLicenseID, true));
                }
                m_mutexForRegistry.ReleaseMutex();
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                try
                {
                    m_mutexForRegistry.ReleaseMutex();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// This Function Create fike if it is not existed and write members in the file 
        /// </summary>
        /// <param name="lstrMembers"></param>
        /// <param name="rstrErr"></param>
        /// <returns></returns>
        private bool CreateAndUpdateMemberListFile(List<string> lstrMembers, ref int nConsumedMembers, ref string rstrErr)
        {
            // Computes the remaining allowance and appends only the new names. Example: allowance
            // 5, file already holds a and b, request [b, c, d]: remaining = 5 - 2 = 3;
            // CheckMembersInFile skips b and counts down for c and d to 1; consumed = 5 - 1 = 4; c
            // and d are appended. With no file, an empty Members root is written and the whole
            // request is charged against the allowance.
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();

                // Working count of members still allowed; it goes negative when the request
                // exceeds the allowance.
                int nlicenceCount = m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers;
                List<string> lstrAddNewMembers;
                if (!File.Exists(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml")))
                {
                    // The mutex is held only while the empty document is written.
                    m_mutexForMemberFile.WaitOne();
                    using (XmlWriter objXmlWriter = XmlWriter.Create(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml")))
                    {
                        objXmlWriter.WriteStartDocument();
                        objXmlWriter.WriteStartElement("Members");
                        objXmlWriter.WriteEndElement();
                        objXmlWriter.WriteEndDocument();
                    }
                    m_mutexForMemberFile.ReleaseMutex();
                    // Every requested name is treated as new, because the file was just created
                    // empty.
                    lstrAddNewMembers = lstrMembers;
                    nlicenceCount -= lstrMembers.Count;
                }
                else
                {
                    // The file is read under the mutex, which is released before the names are
                    // decrypted.
                    m_mutexForMemberFile.WaitOne();
                    XDocument xdocMemberDetails = XDocument.Load(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml"));
                    List<XElement> allnodes = xdocMemberDetails.Descendants("Members").Elements().ToList<XElement>();
                    m_mutexForMemberFile.ReleaseMutex();

                    HashSet<string> hs = new HashSet<string>();
                    foreach (XElement node in allnodes)
                    {
                        // Each Member element holds one encrypted name; the set holds the
                        // decrypted names so requests can be compared as plain text.
                        string value = (string)node;
                        hs.Add(readWriteLicenseInfo.Decrypt(value, true));
                    }
                    lstrAddNewMembers = new List<string>();
                    // Every member already in the file counts against the allowance, whether or
                    // not it appears in this request.
                    nlicenceCount -= allnodes.Count;
                    nlicenceCount = CheckMembersInFile(lstrMembers, lstrAddNewMembers, nlicenceCount, hs);
                }

                // A negative count means over the limit; nothing is appended to the file in that
                // case.
                if (nlicenceCount < 0)
                {
                    rstrErr = "Your license limit exceeded";
                    return false;
                }
                // Consumed = allowance minus what remains, so it covers both the existing and the
                // newly added members.
                nConsumedMembers = m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers - nlicenceCount;

                // The file is reloaded under the mutex before appending, so the save writes the
                // current file contents plus the new entries.
                m_mutexForMemberFile.WaitOne();
                XDocument xdoc = XDocument.Load(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml"));
                foreach (string item in lstrAddNewMembers)
                {
                    // Each name is stored encrypted as a Member element under the first Members
                    // element.
                    xdoc.Descendants("Members").ElementAt(0).Add(new XElement("Member", readWriteLicenseInfo.Encrypt(item, true)));
                }
                xdoc.Save(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml"));

                m_mutexForMemberFile.ReleaseMutex();
                return true;
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                rstrErr = ex.Message;
                try
                {
                    m_mutexForMemberFile.ReleaseMutex();
                }
                catch
                {

                }
                return false;
            }

        }

        /// <summary>
        /// Value1 is rewritten with the allowance and Value2 is set to nConsumedMembers, not
        /// incremented, so the consumed count mirrors what the member file now holds. If the GUID
        /// key is missing, OpenSubKey returns null and the exception is caught, logged and returned
        /// in rstrErr.
        /// </summary>
        private bool CreateAndUpdateLicenseDetails(int nConsumedMembers, ref string rstrErr)
        {
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                m_mutexForRegistry.WaitOne();
                Microsoft.Win32.RegistryKey key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey("CLSID", true);
                Microsoft.Win32.RegistryKey key5 = key4.OpenSubKey(m_strGUID, true);

                key5.SetValue("Value1", readWriteLicenseInfo.Encrypt(m_moduleWiseLicenseDetails.m_iNoOfUsersSitesTeamsGdUsers.ToString(), true));
                key5.SetValue("Value2", readWriteLicenseInfo.Encrypt(nConsumedMembers.ToString(), true));
                m_mutexForRegistry.ReleaseMutex();
                return true;
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                rstrErr = ex.Message;
                try
                {
                    m_mutexForRegistry.ReleaseMutex();
                }
                catch
                {

                }
                return false;
            }

        }

        /// <summary>
        /// this function fill the list which contain the members to add in file 
        /// count of member to add and reduces from main count of license left
        /// 
        /// </summary>
        /// <param name="lstrSelectedMembers"></param>
        /// <param name="lstrAddNewMembers"></param>
        /// <param name="nCount"></param>
        /// <param name="hashSet"></param>
        /// <returns></returns>
        private int CheckMembersInFile(List<string> lstrSelectedMembers, List<string> lstrAddNewMembers,
            int nCount, HashSet<string> hashSet)
        {
            // Walks the requested names in order, adding each one that is not in the set and
            // lowering nCount. It returns -1 as soon as nCount drops below 0. Example: nCount 1
            // with two new names gives 0 and then -1, so -1 is returned. Names already in the set
            // cost nothing. An exception also returns -1, which the caller reports as the limit
            // being exceeded.
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                foreach (string item in lstrSelectedMembers) //selected folders chechk in file
                {
                    if (!hashSet.Contains(item))
                    {
                        lstrAddNewMembers.Add(item);
                        nCount--;
                    }
                    if (nCount < 0)
                    {
                        return -1;
                    }
                }
                return nCount;
            }
            catch (Exception ex)
            {
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return -1;
            }

        }

        /// <summary>
        /// Reads allowed (Value3) and consumed (Value4) storage, then returns true when consumed +
        /// lFileSize &lt;= allowed. Example: allowed 1000, consumed 900: a size of 100 passes, 101
        /// fails. Nothing is reserved here; AddStorage records the usage separately.
        /// </summary>
        public bool CheckStorageLeft(long lFileSize)
        {
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                m_mutexForRegistry.WaitOne();
                Microsoft.Win32.RegistryKey key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey("CLSID", true);
                Microsoft.Win32.RegistryKey key5 = key4.OpenSubKey(m_strGUID, true);
                string strStorageAllowed = key5.GetValue("Value3").ToString();
                string strStorageConsumed = key5.GetValue("Value4").ToString();
                // The mutex is released as soon as the raw values are read; decryption and parsing
                // happen outside it, and any failure there returns false.
                m_mutexForRegistry.ReleaseMutex();
                long lstrStorageAllowed = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strStorageAllowed, true));
                long lstrStorageConsumed = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strStorageConsumed, true));
                return ((lstrStorageAllowed) >= (lstrStorageConsumed + lFileSize));
            }
            catch (Exception ex)
            {
                try
                {
                    m_mutexForRegistry.ReleaseMutex();
                }
                catch
                {

                }
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return false;
            }
        }

        /// <summary>
        /// Adds lFileSize to the consumed storage in Value4 without comparing it to the allowance;
        /// pairing it with CheckStorageLeft is left to the caller. Any failure is logged and
        /// returns false.
        /// </summary>
        public bool AddStorage(long lFileSize)
        {
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                m_mutexForRegistry.WaitOne();
                Microsoft.Win32.RegistryKey key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey("CLSID", true);
                Microsoft.Win32.RegistryKey key5 = key4.OpenSubKey(m_strGUID, true);

                string strOldStorageInfo = key5.GetValue("Value4").ToString();
                long lnewStrogeInfo = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strOldStorageInfo, true)) + lFileSize;

                key5.SetValue("Value4", readWriteLicenseInfo.Encrypt(lnewStrogeInfo.ToString(), true));

                m_mutexForRegistry.ReleaseMutex();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    m_mutexForRegistry.ReleaseMutex();
                }
                catch
                {

                }
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return false;
            }

        }

        /// <summary>
        /// Returns Value1 minus Value2 (allowed minus consumed members). On any error it returns 0,
        /// which is the same value an exhausted license gives.
        /// </summary>
        public int GetRemainingMemberCount()
        {
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                m_mutexForRegistry.WaitOne();
                Microsoft.Win32.RegistryKey key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey("CLSID", true);
                Microsoft.Win32.RegistryKey key5 = key4.OpenSubKey(m_strGUID, true);
                string strNoMembersAllowed = key5.GetValue("Value1").ToString();
                string strNoMembersConsumed = key5.GetValue("Value2").ToString();
                m_mutexForRegistry.ReleaseMutex();
                int nlMembersAllowed = Convert.ToInt32(readWriteLicenseInfo.Decrypt(strNoMembersAllowed, true));
                int nlMembersConsumed = Convert.ToInt32(readWriteLicenseInfo.Decrypt(strNoMembersConsumed, true));
                return nlMembersAllowed - nlMembersConsumed;
            }
            catch (Exception ex)
            {
                try
                {
                    m_mutexForRegistry.ReleaseMutex();
                }
                catch
                {
                }
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return 0;
            }
        }

        /// <summary>
        /// Returns allowed minus consumed storage in bytes (Value3 minus Value4), and 0 on any
        /// error.
        /// </summary>
        public long GetRemaingingStorageSize()
        {
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                m_mutexForRegistry.WaitOne();
                Microsoft.Win32.RegistryKey key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey("CLSID", true);
                Microsoft.Win32.RegistryKey key5 = key4.OpenSubKey(m_strGUID, true);
                string strStorageAllowed = key5.GetValue("Value3").ToString();
                string strStorageConsumed = key5.GetValue("Value4").ToString();
                m_mutexForRegistry.ReleaseMutex();
                long lstrStorageAllowed = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strStorageAllowed, true));
                long lstrStorageConsumed = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strStorageConsumed, true));
                return (lstrStorageAllowed - lstrStorageConsumed);
            }
            catch (Exception ex)
            {
                try
                {
                    m_mutexForRegistry.ReleaseMutex();
                }
                catch
                {
                }
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return 0;
            }
        }

        /// <summary>
        /// Returns the decrypted member names in file order; the list is empty when the file does
        /// not exist or when reading fails.
        /// </summary>
        public List<string> GetConsumedMembers()
        {
            try
            {
                ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                List<string> lstrConsumedMember = new List<string>();
                if (File.Exists(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml")))
                {
                    m_mutexForMemberFile.WaitOne();
                    XDocument xdocMemberDetails = XDocument.Load(Path.Combine(m_sysWOW6432FolderPath, m_MemberFileName + ".xml"));
                    List<XElement> allnodes = xdocMemberDetails.Descendants("Members").Elements().ToList<XElement>();
                    m_mutexForMemberFile.ReleaseMutex();
                    foreach (XElement node in allnodes)
                    {
                        string value = (string)node;
                        lstrConsumedMember.Add(readWriteLicenseInfo.Decrypt(value, true));
                    }
                }
                return lstrConsumedMember;
            }
            catch (Exception ex)
            {
                try
                {
                    m_mutexForMemberFile.ReleaseMutex();
                }
                catch
                {

                }
                CLogger cLogger = CLogger.GetInstance();
                cLogger.WriteErrorLog(string.Format(" {0} {1}  {2}", ex.Message, ex.StackTrace, DateTime.Now));
                return new List<string>();
            }

        }

        /// <summary>
        /// Charges a message count against Value1 and Value2, the same values that hold the member
        /// allowance and member usage. Example: allowed 50, consumed 48: a count of 2 stores 50 and
        /// returns true; a count of 3 sets the limit message and returns false.
        /// </summary>
        public bool AddMsgOrEmlCount(long msgOremlCount, ref string strErrMsg)
        {
            try
            {
                // This catch swallows any registry or parse error, so the method then returns
                // false without setting strErrMsg.
                try
                {
                    ReadWriteLicenseInfo readWriteLicenseInfo = new ReadWriteLicenseInfo();
                    m_mutexForRegistry.WaitOne();
                    Microsoft.Win32.RegistryKey key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                    Microsoft.Win32.RegistryKey key4 = key3.OpenSubKey("CLSID", true);
                    Microsoft.Win32.RegistryKey key5 = key4.OpenSubKey(m_strGUID, true);

                    string strMsgOrEmlAllowed = key5.GetValue("Value1").ToString();
                    string strMsgOrEmlCount = key5.GetValue("Value2").ToString();
                    long lMsgOrEmlAllowed = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strMsgOrEmlAllowed, true));
                    long lMsgOrEmlConsumed = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strMsgOrEmlCount, true));

                    // The charge is accepted when consumed + count does not exceed the allowance,
                    // so reaching the allowance exactly still passes.
                    if (!((lMsgOrEmlAllowed) < (lMsgOrEmlConsumed + msgOremlCount)))
                    {
                        // The key is reopened and Value2 read again while the mutex is still held,
                        // and the new count is added to that fresh value.
                        key3 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Default);
                        key4 = key3.OpenSubKey("CLSID", true);
                        key5 = key4.OpenSubKey(m_strGUID, true);

                        strMsgOrEmlCount = key5.GetValue("Value2").ToString();
                        lMsgOrEmlConsumed = Convert.ToInt64(readWriteLicenseInfo.Decrypt(strMsgOrEmlCount, true)) + msgOremlCount;

                        key5.SetValue("Value2", readWriteLicenseInfo.Encrypt(lMsgOrEmlConsumed.ToString(), true));
                        return true;
                    }
                    strErrMsg = "Your license limit exceeded";

                }
                catch
                {

                }

            }
            finally
            {
                // Runs on every path, including the early true return, so the registry mutex is
                // released before the method exits.
                m_mutexForRegistry.ReleaseMutex();
            }
            // Reached when the limit was exceeded or after an error in the inner block was
            // swallowed.
            return false;
        }
    }
}
