/*
 * Pairs a file name before a rename with the name after it.
 */
namespace ReadWriteXml
{
    public class CRenameFileDetail
    {
        public string OldFileName { set; get; }
        public string NewFileName { set; get; }
    }
}
