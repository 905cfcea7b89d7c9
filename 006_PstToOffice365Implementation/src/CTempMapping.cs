/*
 * Plain data holder pairing a file path with a destination account and a deleted flag.
 */
namespace PstToOffice365Implementation
{
    public class CTempMapping
    {
        public string filepath { get; set; }
        public string DestinationAccount { get; set; }
        public bool bDeleted { get; set; }
        public CTempMapping()
        {
        }
    }
}
