/*
 * Supplies the edition that CProjectAttribute.GetObject returns, implementing every abstract
 * accessor with constants plus one path built at call time. GetObvezaObject creates the single
 * instance lazily, keeps it in m_thisObject and returns the same object on later calls, so callers
 * must go through it or GetObject before reading any value. Its titles, contact strings, license
 * values and Item1 of GetPanalLocation differ from CProjectAttributeKernel's. Its module names
 * match that class's word for word, and each of its module GUIDs is distinct from that class's.
 */
using System;

namespace ProjectAttributes
{
    public class CProjectAttributeJalraTia : CProjectAttribute
    {
        /// <summary>
        /// Null until the first GetObvezaObject call; after that it is reused for every later call.
        /// </summary>
        static CProjectAttributeJalraTia m_thisObject;
        /// <summary>
        /// Private so GetObvezaObject is the only way to obtain an instance.
        /// </summary>
        CProjectAttributeJalraTia()
        {

        }
        /// <summary>
        /// Returns the cached instance, constructing it only when the field is still null.
        /// </summary>
        public static CProjectAttributeJalraTia GetObvezaObject()
        {
            if (m_thisObject == null)
            {
                m_thisObject = new CProjectAttributeJalraTia();

            }

            return m_thisObject;
        }

        /// <summary>
        /// Same string as GetExeName, GetMessageTitle, GetProjectTitle and GetWizardTitle in this
        /// class.
        /// </summary>
        public override string GetAboutHeading()
        {
            return "Mailbox Migration Wizard";
        }

        public override string GetBuyLink()
        {
            return "https://www.jalratia.com/mailbox-migration/buy-online.html";
        }

        public override string GetCompanyWebsiteLink()
        {
            return "www.jalratia.com";
        }

        public override string GetCopyRight()
        {
            return "Copyright © 2025 TorvaNo Pvt. Ltd. All rights reserved.";
        }

        /// <summary>
        /// Differs from CProjectAttributeKernel.GetDemoLicenseId, so the two editions never return
        /// the same ID.
        /// </summary>
        public override string GetDemoLicenseId()
        {
            return "{6C7136E5-1642-4601-9783-FCFA0978EAD2}";
        }

        public override string GetExeName()
        {
            return "Mailbox Migration Wizard";
        }

        /// <summary>
        /// Value 1 of EnumProject, against 0 for the other edition.
        /// </summary>
        public override EnumProject GetIconIndex()
        {
            return EnumProject.JalratiaMailboxMigration;
        }

        public override string GetMessageTitle()
        {
            return "Mailbox Migration Wizard";
        }

        public override string GetProjectTitle()
        {
            return "Mailbox Migration Wizard";
        }

        /// <summary>
        /// Edition-specific request file name; callers receive only the name, with no folder.
        /// </summary>
        public override string GetRequestFileName()
        {
            return "JalraTiaMailboxMigrationWizardActivationRequest.req";
        }

        public override string GetSalesEmail()
        {
            return "Sales@jalratia.com";
        }

        public override string GetSupportEmail()
        {
            return "Support@jalratia.com";
        }

        public override string GetUsedLicenseFolderPath()
        {
            // Uses the same SystemX86 base as CProjectAttributeKernel; only the appended subfolder
            // name differs, which keeps the two editions' paths apart.
            return Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + "\\EXKEM1024";
        }

        public override string GetWizardTitle()
        {
            return "Mailbox Migration Wizard";
        }

        public override Tuple<int, int> GetPanalLocation()
        {
            // Item1 is 69 here against 27 in CProjectAttributeKernel; Item2 is 66 in both.
            return Tuple.Create<int, int>(69, 66);
        }

        /// <summary>
        /// The module names from here on repeat CProjectAttributeKernel's strings exactly.
        /// </summary>
        public override string GetMsg_Office365ModuleName()
        {
            return "MSG/EML to Office 365";
        }

        public override string GetImap_ImapModuleName()
        {
            return "IMAP to IMAP";
        }

        public override string GetImap_Office365ModuleName()
        {
            return "IMAP to Office 365";
        }

        public override string GetPst_OFfice365ModuleName()
        {
            return "PST/OST to Office 365";
        }

        /// <summary>
        /// Each module GUID in this class differs from CProjectAttributeKernel's GUID for the same
        /// module.
        /// </summary>
        public override string GetImap_ImapModuleGuid()
        {
            return "{1564AA57-E652-4729-A530-57B45CD7C1E1}";
        }


        public override string GetMsg_Office365Guid()
        {
            return "{759F32B5-4291-47EF-8AE1-A0CC12F23E3D}";
        }

        public override string GetPst_OFfice365ModuleGuid()
        {
            return "{0F8DAA39-33A4-4FA3-B4F0-C1765DF6624C}";
        }

        public override string GetImap_Office365ModuleGuid()
        {
            return "{69B271E0-5C26-4793-B611-B8C44DF82B8A}";
        }

        public override string GetHomePageLink()
        {
            return "https://www.jalratia.com/mailbox-migration/";
        }

        public override string GetHelpLink()
        {
            return "https://www.jalratia.com/mailbox-migration/how-to-use.html";
        }

        public override int GetLicenseIndex()
        {
            // 5 here versus 4 in CProjectAttributeKernel.
            return 5; //mailbox Migration
        }

        public override string GetGmail_ZohoModuleName()
        {
            return "Gmail to Zoho";
        }

        public override string GetZoho_GmailModuleName()
        {
            return "Zoho to Gmail";
        }

        public override string GetZoho_Office365ModuleName()
        {
            return "Zoho to Office 365";
        }

        public override string GetGmail_Office365ModuleName()
        {
            return "Gmail to Office 365";
        }

        public override string GetWebmail_Office365ModuleName()
        {
            return "Webmail to Office 365";
        }

        public override string GetGoddady_Office365ModuleName()
        {
            return "GoDaddy to Office 365";
        }

        /// <summary>
        /// These six GUIDs follow the order of the six name accessors above, and each is distinct
        /// from the other edition's GUID for the same module.
        /// </summary>
        public override string GetGmail_ZohoModuleGuid()
        {
            return "{5421B372-8484-4D01-83B8-BA46FCAF004B}";
        }

        public override string GetZoho_GmailModuleGuid()
        {
            return "{3AC85000-34A9-43E3-886E-FEEC3539513D}";
        }

        public override string GetZoho_Office365ModuleGuid()
        {
            return "{99965976-F8A5-47E4-8014-CD41C8E15929}";
        }

        public override string GetGmail_Office365ModuleGuid()
        {
            return "{97F6EE10-D31D-4649-A455-227DCEF4B9C5}";
        }

        public override string GetWebmail_Office365ModuleGuid()
        {
            return "{09F1563A-54CD-439A-9426-AF10AFD2F8B6}";
        }

        public override string GetGoddady_Office365ModuleGuid()
        {
            return "{8504EB72-E20F-4C96-9E23-33FACD21D289}";
        }
    }
}
