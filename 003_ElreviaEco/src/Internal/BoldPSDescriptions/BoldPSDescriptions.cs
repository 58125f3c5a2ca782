using System;
using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Persistence.Configuration;

namespace Elrevia.Eco.Internal.BoldPSDescriptions
{
	/// <summary>
	/// An element of the description of a persistent storage (the system, its tables, their columns and indexes),
	/// owned by the element it belongs to. Written from the SQL descriptions that derive from it.
	/// </summary>
	public class TBoldPSDescriptionElement : IDisposable
	{
		internal TBoldPSDescriptionElement fOwner;
		public string Name = "";

		public TBoldPSDescriptionElement(TBoldPSDescriptionElement aOwner)
		{
			fOwner = aOwner;
		}

		public TBoldPSDescriptionElement Owner => fOwner;

		public virtual void Dispose() { }
	}

	/// <summary>The description of a whole storage: it makes the storage it describes, or the script that would.</summary>
	public abstract class TBoldPSSystemDescription : TBoldPSDescriptionElement
	{
		internal SqlDatabaseConfig fSQLDatabaseConfig;

		public TBoldPSSystemDescription(TBoldPSDescriptionElement aOwner, SqlDatabaseConfig SQLDatabaseConfig) : base(aOwner)
		{
			fSQLDatabaseConfig = SQLDatabaseConfig;
		}

		public SqlDatabaseConfig SQLDatabaseConfig => fSQLDatabaseConfig;

		public abstract void CreatePersistentStorage(TBoldPSParams PSParams);

		public abstract void GenerateDatabaseScript(StringCollection Script, string Separator);
	}
}
