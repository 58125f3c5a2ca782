using System;
using System.Runtime.InteropServices;

namespace Elrevia.Data.Interbase.Example
{
	/// <summary>
	/// Creates an empty database file through Firebird's client library (embedded for a local
	/// path): the host's part, since the driver only attaches to databases.
	/// </summary>
	public static class FirebirdFile
	{
		[DllImport("libfbclient.so.2")]
		private static extern IntPtr isc_dsql_execute_immediate(IntPtr[] status, ref uint db, ref uint tr, ushort length, string sql, ushort dialect, IntPtr sqlda);

		[DllImport("libfbclient.so.2")]
		private static extern IntPtr isc_detach_database(IntPtr[] status, ref uint db);

		public static void Create(string path, string user, string password)
		{
			IntPtr[] status = new IntPtr[20];
			uint db = 0, tr = 0;
			// CREATE DATABASE takes no parameters: its values go in as quoted literals.
			string sql = "CREATE DATABASE '" + path.Replace("'", "''") + "' USER '" + user.Replace("'", "''") + "' PASSWORD '" + password.Replace("'", "''") + "' DEFAULT CHARACTER SET NONE";
			isc_dsql_execute_immediate(status, ref db, ref tr, 0, sql, 3, IntPtr.Zero);
			if (status[1] != IntPtr.Zero)
				throw new InvalidOperationException("CREATE DATABASE failed with status " + status[1]);
			isc_detach_database(status, ref db);
		}
	}
}
