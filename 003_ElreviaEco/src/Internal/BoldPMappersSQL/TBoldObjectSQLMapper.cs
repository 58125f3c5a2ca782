using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappers;

namespace Elrevia.Eco.Internal.BoldPMappersSQL
{
	/// <summary>
	/// An object mapper over SQL tables: the number its class is stored under (its db type) and the script of its
	/// tables. Written from its callers, the SQL system mapper and member mappers.
	/// </summary>
	public abstract class TBoldObjectSQLMapper : TBoldObjectPersistenceMapper
	{
		public int BoldDbType;

		protected TBoldObjectSQLMapper(TMoldClass MoldClass, TBoldSystemSQLMapper SystemPersistenceMapper, int TopSortedIndex) : base(MoldClass, SystemPersistenceMapper, TopSortedIndex)
		{
			BoldDbType = TopSortedIndex;
		}

		public new TBoldSystemSQLMapper SystemPersistenceMapper => (TBoldSystemSQLMapper)base.SystemPersistenceMapper;

		/// <summary>The tables of the class are made with the system description's script; the class adds nothing of its own.</summary>
		public virtual void GenerateDatabaseScript(StringCollection Script, string Separator) { }
	}
}
