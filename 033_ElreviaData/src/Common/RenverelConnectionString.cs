namespace Elrevia.Data.Common
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Text;

	/// <summary>
	/// Base of the drivers' connection string classes. The connection keys (provider, assembly,
	/// vendor client, database, user, password) and the driver's options are kept as text, and
	/// come out as the ConnectionString and ConnectionOptions that RenverelConnection takes.
	/// </summary>
	[Serializable]
	public class RenverelConnectionString
	{
		private NameValueCollection properties = new NameValueCollection();
		private NameValueCollection options = new NameValueCollection();

		public RenverelConnectionString()
		{
		}

		[Browsable(false)]
		public NameValueCollection PropertyDictionary
		{
			get { return properties; }
		}

		[Browsable(false)]
		public NameValueCollection OptionsDictionary
		{
			get { return options; }
		}

		/// <summary>
		/// Names the provider, and the driver assembly as the one that holds the connection string
		/// class, so RenverelConnection can load it.
		/// </summary>
		protected void SetProvider(string provider)
		{
			properties["Provider"] = provider;
			properties["Assembly"] = GetType().Assembly.GetName().Name;
		}

		[Category("Connection")]
		public string Provider
		{
			get { return properties["Provider"]; }
		}

		[Category("Connection")]
		public string Assembly
		{
			get { return properties["Assembly"]; }
			set { properties["Assembly"] = value; }
		}

		[Category("Connection")]
		public string DefaultVendorClient
		{
			get { return properties["VendorClient"]; }
			set { properties["VendorClient"] = value; }
		}

		[Category("Connection")]
		public string UserName
		{
			get { return properties["UserName"]; }
			set { properties["UserName"] = value; }
		}

		[Category("Connection")]
		public string Password
		{
			get { return properties["Password"]; }
			set { properties["Password"] = value; }
		}

		[Browsable(false)]
		public string ConnectionString
		{
			get { return Join(properties); }
			set { Split(value, properties); }
		}

		[Browsable(false)]
		public string ConnectionOptions
		{
			get { return Join(options); }
			set { Split(value, options); }
		}

		public override string ToString()
		{
			return ConnectionString;
		}

		internal static string Join(NameValueCollection d)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string key in d.AllKeys)
			{
				if (sb.Length > 0) sb.Append(';');
				sb.Append(key).Append('=').Append(d[key]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reads "name=value;..." into d; names already there keep their spelling and take the new
		/// value, other names are added.
		/// </summary>
		internal static void Split(string s, NameValueCollection d)
		{
			if (s == null) return;
			foreach (string pair in s.Split(';'))
			{
				int i = pair.IndexOf('=');
				if (i <= 0) continue;
				d[pair.Substring(0, i).Trim()] = pair.Substring(i + 1).Trim();
			}
		}
	}
}
