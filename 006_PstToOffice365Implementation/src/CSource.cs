/*
 * Plain data holder describing one source: path, identifier, image index and folders.
 */
using System.Collections.Generic;
namespace PstToOffice365Implementation
{
    public class CSource
    {
        public string SourcePath { get; set; }
        public string SourcePstId { get; set; }
        public List<CfolderDetails> Folders { get; set; }
        public int IImageIndex { get; set; }
        public CSource()
        {
            // Not null after construction, so folders can be added directly.
            Folders = new List<CfolderDetails>();
        }
    }
}
