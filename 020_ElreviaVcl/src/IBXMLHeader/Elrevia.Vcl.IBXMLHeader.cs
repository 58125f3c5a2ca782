/*
 * Declares the header block passed by reference to the native XML fetch; it holds tag pointers,
 * flags and the fetch's progress.
 */
namespace Elrevia.Vcl.IBXMLHeader
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Sequential layout with Pack=8 keeps the field order and alignment the native side expects.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct Tib_xmlda
	{
		public IntPtr xmlda_file_name;
		public IntPtr xmlda_header_tag;
		public IntPtr xmlda_database_tag;
		public IntPtr xmlda_table_tag;
		public IntPtr xmlda_row_tag;
		public IntPtr xmlda_file_ptr;
		public IntPtr xmlda_temo_buffer;
		public int xmlda_fetch_stata;
		public uint xmlda_flags;
		public uint xmlda_more_data;
		public uint xmlda_temp_size;
		public short xmlda_status;
		public short xmlda_more;
		public ushort xmlda_version;
		public ushort xmlda_array_size;
		public uint xmlda_reserved;
	}
}
