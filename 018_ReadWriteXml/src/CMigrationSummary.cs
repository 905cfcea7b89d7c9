/*
 * Holds one migrated PST record as plain strings, so that CReadWriteMigrationSummary can write
 * each property to, and read it back from, the XML child element of the same name.
 */
using CCommonClass;
using System.Windows.Forms;

namespace ReadWriteXml
{
	public class CMigrationSummary
	{
		public string SelectedPstPath { get; set; }
		public string DestinationUser { get; set; }
		public string DestinationUserType { get; set; }
		public string DestinationType { get; set; }
		public string SelectedFolderCount { get; set; }
		public string Status { get; set; }
		public string StartDateTime { get; set; }
		public string EndDateTime { get; set; }
		public string Remark { get; set; }
		public string MigrationPstDetailPath { get; set; }
	}
}
