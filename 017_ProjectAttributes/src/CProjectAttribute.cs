/*
 * Defines the settings contract for two product editions. An abstract base declares accessors for
 * titles, contact strings, license details, a pair of integers, an EnumProject value, and a name
 * and GUID for each migration module. Callers obtain an instance through the static GetObject,
 * which delegates to CProjectAttributeJalraTia.GetObvezaObject. They then read values only through
 * base-type methods, so the same calling code works for either edition. CProjectAttributeKernel
 * supplies the second edition's values and keeps its one instance in a static field, created on
 * the first GetKernelObject call. Every override returns a constant or a path built at call time,
 * so the cached instances are the only shared state.
 */
using System;

namespace ProjectAttributes
{
    /// <summary>
    /// Base type that every edition derives from. The protected constructor lets only subclasses
    /// create instances, and each subclass shown hides its own constructor behind a static accessor
    /// that caches one instance.
    /// </summary>
    public abstract class CProjectAttribute
    {


        protected CProjectAttribute()
        {

        }
        /// <summary>
        /// In each edition shown, this method and GetMessageTitle, GetExeName, GetWizardTitle and
        /// GetAboutHeading all return the same title string, so changing an edition's title means
        /// changing all five overrides.
        /// </summary>
        public abstract string GetProjectTitle();
        /// <summary>
        ///  Kernel Email Migrator
        ///  Mailbox Migration Wizard
        /// </summary>
        /// <returns></returns>
        public abstract string GetMessageTitle();
        /// <summary>
        ///   MSG/EML to Office 365
        /// </summary>
        /// <returns></returns>
        public abstract string GetMsg_Office365ModuleName();
        /// <summary>
        /// Kernel Email Migrator
        /// Mailbox Migration Wizard
        /// </summary>
        /// <returns></returns>
        public abstract string GetExeName();
        /// <summary>
        /// Kernel Email Migrator
        /// Mailbox Migration Wizard
        /// </summary>
        /// <returns></returns>
        public abstract string GetWizardTitle();
        /// <summary>
        /// The next six accessors return literal link, website and e-mail strings; the overrides
        /// shown neither build nor check them.
        /// </summary>
        public abstract string GetHomePageLink();
        public abstract string GetBuyLink();
        public abstract string GetHelpLink();
        public abstract string GetCompanyWebsiteLink();
        public abstract string GetSalesEmail();
        public abstract string GetSupportEmail();
        /// <summary>
        /// Kernel Email Migrator
        /// Mailbox Migration Wizard
        /// </summary>
        /// <returns></returns>
        public abstract string GetAboutHeading();
        public abstract string GetCopyRight();
        /// <summary>
        /// Each edition shown returns its own EnumProject member, 0 for CProjectAttributeKernel and
        /// 1 for CProjectAttributeJalraTia, so the value tells a caller which edition it holds.
        /// </summary>
        public abstract EnumProject GetIconIndex();
        /// <summary>
        ///  IMAP to IMAP
        ///  IMAP to IMAP
        /// </summary>
        /// <returns></returns>
        public abstract string GetImap_ImapModuleName();
        /// <summary>
        /// Module IMAP to IMAP
        /// Module  IMAP To IMAP
        /// </summary>
        /// <returns></returns>
        public abstract string GetImap_ImapModuleGuid();

        /// <summary>
        /// Module accessors come in name/GUID pairs. In both editions shown, every module name
        /// string is identical while every GUID is specific to its edition, so a GUID identifies
        /// the module and the edition together.
        /// </summary>
        public abstract string GetMsg_Office365Guid();

        /// <summary>
        /// Overrides return a bare file name with no folder part.
        /// </summary>
        public abstract string GetRequestFileName();

        /// <summary>
        /// Overrides build this path from the SystemX86 special folder plus an edition-specific
        /// subfolder, recomputing it on every call.
        /// </summary>
        public abstract string GetUsedLicenseFolderPath();

        public abstract string GetDemoLicenseId();

        public abstract string GetPst_OFfice365ModuleName();

        public abstract string GetPst_OFfice365ModuleGuid();
        public abstract string GetImap_Office365ModuleGuid();
        public abstract string GetImap_Office365ModuleName();


        /// <summary>
        /// Integer tied to the edition's license; the editions shown return 4 and 5.
        /// </summary>
        public abstract int GetLicenseIndex();

        /// <summary>
        /// Returns two integers. The editions shown share Item2 (66) and differ only in Item1 (27
        /// versus 69).
        /// </summary>
        public abstract Tuple<int, int> GetPanalLocation();
        public abstract string GetGmail_ZohoModuleName();
        public abstract string GetZoho_GmailModuleName();
        public abstract string GetZoho_Office365ModuleName();
        public abstract string GetGmail_Office365ModuleName();
        public abstract string GetWebmail_Office365ModuleName();
        public abstract string GetGoddady_Office365ModuleName();

        /// <summary>
        /// These six GUID accessors match the six name accessors above one-to-one and in the same
        /// order.
        /// </summary>
        public abstract string GetGmail_ZohoModuleGuid();
        public abstract string GetZoho_GmailModuleGuid();
        public abstract string GetZoho_Office365ModuleGuid();
        public abstract string GetGmail_Office365ModuleGuid();
        public abstract string GetWebmail_Office365ModuleGuid();
        public abstract string GetGoddady_Office365ModuleGuid();


        /// <summary>
        /// Always returns the JalraTia edition's single instance, so the Kernel edition is only
        /// reached by calling GetKernelObject directly.
        /// </summary>
        public static CProjectAttribute GetObject()
        {
            // The result is typed as the base class, so callers depend only on the abstract
            // members.
            return CProjectAttributeJalraTia.GetObvezaObject();
        }
    }

    /// <summary>
    /// Second edition. Its constructor is private, so GetKernelObject is the only way to obtain an
    /// instance.
    /// </summary>
    public class CProjectAttributeKernel : CProjectAttribute
    {
        /// <summary>
        /// Null until the first GetKernelObject call; after that it holds the one instance returned
        /// on every call.
        /// </summary>
        static CProjectAttributeKernel m_thisObject;

        CProjectAttributeKernel()
        {

        }
        /// <summary>
        /// Constructs the instance only while the field is still null, then returns that same
        /// object on every later call.
        /// </summary>
        public static CProjectAttributeKernel GetKernelObject()
        {
            if (m_thisObject == null)
            {
                m_thisObject = new CProjectAttributeKernel();

            }

            return m_thisObject;
        }

        public override string GetAboutHeading()
        {
            return "Kernel Email Migrator";
        }

        public override string GetPst_OFfice365ModuleName()
        {
            return "PST/OST to Office 365";
        }

        public override string GetPst_OFfice365ModuleGuid()
        {
            // Must stay distinct from the JalraTia edition's GUID for this module and from every
            // other module GUID in this class.
            return "{8B63D751-1929-4056-A5CC-EE1AD75098E5}";
        }

        public override string GetMsg_Office365Guid()
        {
            return "{C433F858-7CD8-43AD-8D6B-C55482CF8129}";
        }

        public override string GetMsg_Office365ModuleName()
        {
            return "MSG/EML to Office 365";
        }


        public override string GetImap_Office365ModuleGuid()
        {
            return "{A5D2A3B4-4765-47B6-AE32-3AFC31B85013}";
        }

        public override string GetImap_Office365ModuleName()
        {
            return "IMAP to Office 365";
        }




        public override string GetExeName()
        {
            return "Kernel Email Migrator";
        }

        public override string GetMessageTitle()
        {
            return "Kernel Email Migrator";
        }

        public override string GetProjectTitle()
        {
            return "Kernel Email Migrator";
        }

        public override string GetBuyLink()
        {
            return "https://www.lanrerex.com/email-migrator/buy-online.html";
        }

        public override string GetCompanyWebsiteLink()
        {
            return "www.lanrerex.com";
        }

        public override string GetCopyRight()
        {
            return "Copyright © 2025 TorvaNo Pvt. Ltd. All rights reserved.";
        }

        public override string GetDemoLicenseId()
        {
            // Edition-specific identifier; the JalraTia edition returns a different value.
            return "{67A3154F-20D9-4403-930D-2B869478C273}";
        }

        public override string GetHelpLink()
        {
            return "https://www.lanrerex.com/email-migrator/how-to-use.html";
        }

        public override string GetHomePageLink()
        {
            return "https://www.lanrerex.com/email-migrator/";
        }

        /// <summary>
        /// Value 0 of EnumProject.
        /// </summary>
        public override EnumProject GetIconIndex()
        {
            return EnumProject.KernelEmailMigrator;
        }

        public override string GetRequestFileName()
        {
            return "KernelEmailMigratorActivationRequest.req";
        }

        public override string GetSalesEmail()
        {
            return "Sales@lanrerex.com";
        }

        public override string GetSupportEmail()
        {
            return "Support@lanrerex.com";
        }

        public override string GetUsedLicenseFolderPath()
        {
            // Plain concatenation adds no separator, so the backslash is written explicitly. For
            // example, a folder path of C:\Windows\SysWOW64 yields C:\Windows\SysWOW64\KEM1024.
            return Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + "\\KEM1024";
        }

        public override string GetWizardTitle()
        {
            return "Kernel Email Migrator";
        }

        public override Tuple<int, int> GetPanalLocation()
        {
            // Item1 is 27 and Item2 is 66; a new Tuple is created on each call.
            return Tuple.Create<int, int>(27, 66);
        }

        public override string GetImap_ImapModuleName()
        {
            return "IMAP to IMAP";
        }

        public override string GetImap_ImapModuleGuid()
        {
            return "{B14427E7-D2A3-48DC-B13B-F06F746A114E}";
        }

        public override int GetLicenseIndex()
        {
            // Must differ from the value returned by the JalraTia edition.
            return 4; //Email migrator
        }

        /// <summary>
        /// The module names from here on match CProjectAttributeJalraTia's strings exactly; only
        /// the GUID methods further down differ between the two editions.
        /// </summary>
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
        /// Each GUID below differs from CProjectAttributeJalraTia's GUID for the same module and
        /// from every other GUID in this class.
        /// </summary>
        public override string GetGmail_ZohoModuleGuid()
        {
            return "{0285DAF0-8FE2-49B1-8CF6-FE246B59C23F}";
        }

        public override string GetZoho_GmailModuleGuid()
        {
            return "{D15166DE-9FEE-4D91-B3BC-0D54C4C03A86}";
        }

        public override string GetZoho_Office365ModuleGuid()
        {
            return "{028E8FC5-A22E-4E3F-9219-4A15D8626873}";
        }

        public override string GetGmail_Office365ModuleGuid()
        {
            return "{71C31BCA-CB5B-4EE5-93B5-771B4FDCE2B2}";
        }

        public override string GetWebmail_Office365ModuleGuid()
        {
            return "{14866F9B-8C69-4BF4-91C0-7F8003FA728B}";
        }

        public override string GetGoddady_Office365ModuleGuid()
        {
            return "{A2D6527A-9DDC-4A5A-A8B7-84EC682CFA7F}";
        }
    }
}
