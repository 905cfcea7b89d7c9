/*
 * Holds the user fields read from Graph user objects. GetUsers copies them key by key, and
 * GetUserDetail lets Json.NET fill them by name. GetUsers never sets lBussinessPhones or Selected.
 */
using System.Collections.Generic;

namespace GraphHandler
{
    public class CUserProperty
    {
        public List<string> lBussinessPhones { get; set; }
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string JobTitle { get; set; }
        public string Mail { get; set; }
        public string MobilePhone { get; set; }
        public string OfficeLocation { get; set; }
        public string PreferredLanguage { get; set; }
        public string Surname { get; set; }
        public string UserPrincipalName { get; set; }
        public string id { get; set; }
        public bool Selected { get; set; }

    }
}
