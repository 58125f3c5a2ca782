/*
 * Groups the database, table and original field names of one field, as compared against in
 * ResolveFieldByName.
 */
namespace Elrevia.Vcl.DBCommon {

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	public struct TFieldInfo {
		public string DatabaseName;
		public string TableName;
		public string OriginalFieldName;
	}
}
