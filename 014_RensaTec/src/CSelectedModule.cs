/*
 * Holds a CCommonClass.CModules parent and a CCommonClass.CTempModules child together as one
 * settable pair.
 */
namespace RensaTec
{
	public class CSelectedModule
	{
		public CCommonClass.CModules ParentModule { get; set; }

		public CCommonClass.CTempModules ChildModule { get; set; }
	}
}
