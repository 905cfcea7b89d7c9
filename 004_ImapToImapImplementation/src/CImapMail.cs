/*
 * Holds one message as a Chilkat email together with its read, flagged, draft and answered flags.
 */
namespace ImapToImapImplementation
{
    public class CImapMail
    {
        public Chilkat.Email ChlktEmail { get; set; }

        public bool isRead { get; set;}
        public bool isFlagged { get; set;}
        public bool isdraft { get; set;}
        public bool isAnswered { get; set;}

        public CImapMail() 
        {

        }
    }
}
