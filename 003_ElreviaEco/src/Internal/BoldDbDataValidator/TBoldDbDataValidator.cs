using System.Collections.Generic;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersDefault;

namespace Elrevia.Eco.Internal.BoldDbDataValidator
{
	/// <summary>
	/// Checks that the rows of the classes' tables agree: a row in a class's table has its row in the table of the
	/// class above it, and an object stored as a class has its row in that class's table. The remedy deletes the
	/// rows without a parent and adds the missing rows. Written from the validator it derives from, with the
	/// statements of its unit.
	/// </summary>
	public class TBoldDbDataValidator : Elrevia.Eco.Internal.BoldDbValidator.TBoldDbValidator
	{
		public override void validate()
		{
			foreach (TBoldObjectPersistenceMapper mapper in SystemSQLMapper.ObjectPersistenceMappers)
			{
				TBoldObjectDefaultMapper objectMapper = mapper as TBoldObjectDefaultMapper;
				TBoldObjectDefaultMapper parent = objectMapper?.SuperClass as TBoldObjectDefaultMapper;
				if (parent == null)
					continue;
				string table = objectMapper.Table.SQLName, parentTable = parent.Table.SQLName;
				List<string> orphans = Ids(Elrevia.Vcl.SysUtils.Unit.Format(Unit.cVIOLATIONS_WITHOUT_ANY_OWNER, new object[] { table, parentTable }), null);
				if (orphans.Count > 0)
					Remedy.Add(Elrevia.Vcl.SysUtils.Unit.Format(Unit.cDELETE_STATEMENT, new object[] { table, string.Join(", ", orphans) }));
				List<string> types = new List<string>();
				foreach (TBoldObjectPersistenceMapper other in SystemSQLMapper.ObjectPersistenceMappers)
					if (other is TBoldObjectDefaultMapper sub && sub.MoldClass.ChildTo(objectMapper.MoldClass))
						types.Add(sub.BoldDbType.ToString());
				List<string> missingTypes = new List<string>();
				List<string> missing = Ids(Elrevia.Vcl.SysUtils.Unit.Format(Unit.cPARENT_INVALID_CHILD_TYPE, new object[] { parentTable, string.Join(", ", types), table }), missingTypes);
				for (int i = 0; i < missing.Count; i++)
					Remedy.Add(Elrevia.Vcl.SysUtils.Unit.Format(Unit.cINSERT_STATEMENT, new object[] { table, "", missing[i], missingTypes[i], "" }));
			}
		}

		/// <summary>The BOLD_ID of each row the query gives (and its BOLD_TYPE, in Types when given).</summary>
		List<string> Ids(string SQL, List<string> Types)
		{
			List<string> ids = new List<string>();
			Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLTableDescription.ReadRows(DataBase, SQL, row =>
			{
				ids.Add(row[0].AsInt32.ToString());
				Types?.Add(System.Convert.ToInt32(row[1].Value).ToString());
			});
			return ids;
		}
	}
}
