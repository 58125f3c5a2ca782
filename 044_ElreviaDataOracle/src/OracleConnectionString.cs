/*
 * Holds Oracle-specific connection-string settings: the constructor sets the provider name and
 * default vendor client, and one property stores OS authentication.
 */
using System;
using System.ComponentModel;
using Elrevia.Data.Common;

namespace Elrevia.Data.Oracle
{
    [Serializable]
	public class OracleConnectionString : RenverelConnectionString
	{
		protected const string SProvider    = "Oracle";
		protected const string VendorClientName = "oci.dll";

		public OracleConnectionString()
		{
			base.SetProvider(SProvider);
			base.DefaultVendorClient = VendorClientName;
		}



		#region Properties

        [DefaultValue(false)]
        [Category("Connection")]
        public bool OSAuthentication
		{
			// Stored as "True"/"False" text and read back through Convert.ToBoolean.
			get{return System.Convert.ToBoolean(PropertyDictionary["OsAuthentication"]);}
			set{PropertyDictionary["OsAuthentication"] = value.ToString();}
		}

		#endregion
	}
}
