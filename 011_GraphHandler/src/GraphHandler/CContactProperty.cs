/*
 * Plain property classes with no logic: a contact, the postal address shape it uses for its home,
 * business and other addresses, and a contact folder. Every member other than the
 * extended-property list starts null until a caller sets it.
 */
using System.Collections.Generic;

namespace GraphHandler
{
    /// <summary>Graph JSON body of a contact; property names are the JSON names.</summary>
    public class CContactProperty
    {
        public string displayName { get; set; }
        public string generation { get; set; }
        public string givenName { get; set; }
        public string middleName { get; set; }
        public string surname { get; set; }
        public string nickName { get; set; }
        public string title { get; set; }
        public string fileAs { get; set; }
        public string yomiGivenName { get; set; }
        public string yomiSurname { get; set; }
        public string yomiCompanyName { get; set; }
        public string jobTitle { get; set; }
        public string companyName { get; set; }
        public string department { get; set; }
        public string officeLocation { get; set; }
        public string profession { get; set; }
        public string manager { get; set; }
        public string assistantName { get; set; }
        public string businessHomePage { get; set; }
        public string spouseName { get; set; }
        /// <summary>
        /// Held as a string, not a date type, so it is carried in whatever text format the caller
        /// sets; createdDateTime works the same way.
        /// </summary>
        public string birthday { get; set; }
        public string mobilePhone { get; set; }
        public string createdDateTime { get; set; }
        public string personalNotes { get; set; }
        /// <summary>
        /// These lists stay null unless assigned, so a null list and an empty list are different
        /// values here.
        /// </summary>
        public List<string> businessPhones { get; set; }
        public List<string> homePhones { get; set; }
        public List<string> imAddresses { get; set; }
        public List<string> categories { get; set; }
        public List<EmailAdddress> emailAddresses { get; set; }
        /// <summary>
        /// An unset address is a null reference, not an object with empty fields.
        /// </summary>
        public physicalAddressProperty homeAddress { get; set; }
        public physicalAddressProperty businessAddress { get; set; }
        public physicalAddressProperty otherAddress { get; set; }
        /// <summary>Never null: the request body builder reads its Count before sending.</summary>
        public List<SingleExtendedProperty> singleValueExtendedProperties { get; set; } = new List<SingleExtendedProperty>();
    }

    /// <summary>
    /// Postal address shape shared by the three contact address properties; all five parts are
    /// optional strings.
    /// </summary>
    public class physicalAddressProperty
    {
        public string street { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string countryOrRegion { get; set; }
        public string postalCode { get; set; }
    }

    /// <summary>
    /// A contact folder's id, display name and parent folder id, all plain strings with no checks.
    /// </summary>
    public class ContactFolderProperty
    {
        public string id { get; set; }
        public string displayName { get; set; }
        public string parentFolderId { get; set; }
    }
}
