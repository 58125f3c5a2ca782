using System;

namespace Elrevia.Data.Db2
{
	#region DB2 ConnectionSTring

	/// <summary>
	/// Connection string settings for the DB2 provider.
	/// </summary>
	[Serializable()]
	public class DB2ConnectionString : Elrevia.Data.Common.RenverelConnectionString {
		protected const string SProvider 		= "DB2";
		/// <summary>
		/// The client library loaded by default when the connection string names no other vendor
		/// client.
		/// </summary>
		protected const string VendorClientName	= "db2cli.dll";	

		public DB2ConnectionString()
		{
			SetProvider (SProvider);
			// Setting the default name of DB2 client dll
			DefaultVendorClient	= VendorClientName;
		}
	}
	#endregion
}
