/*
 * Maps the CSV column headed "User Mailbox(es)" to one mailbox address.
 */
using CsvHelper.Configuration.Attributes;
namespace MsgToOffice365Implementation
{
   public class CImportDestinationUserHelper
    {
        [Name("User Mailbox(es)")]
        public string UserMailId { get; set; }
    }
}
