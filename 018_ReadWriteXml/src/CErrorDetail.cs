/*
 * Pairs a file name with its error text, both as strings.
 */
namespace ReadWriteXml
{
    public class CErrorDetail
    {
        public string FileName { get; set; }
        public string ErrorInfo { get; set; }        
    }
}
