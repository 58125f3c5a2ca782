using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;

namespace Elrevia.Eco.Internal.BoldSQLMappingInfo
{
	/// <summary>
	/// What the database says of how the model is stored: the number each class is stored under, kept in the
	/// system's type table. Written from the SQL system mapper's calls (read when the database opens, written
	/// when the storage is made).
	/// </summary>
	public class TBoldSQLMappingInfo
	{
		public const string TYPECOLUMN = "BOLD_TYPE";
		public const string CLASSNAMECOLUMN = "CLASSNAME";
		internal readonly TBoldSystemSQLMapper fSystemMapper;
		internal readonly Dictionary<string, int> fDbTypes = new Dictionary<string, int>();

		public TBoldSQLMappingInfo(TBoldSystemSQLMapper SystemMapper)
		{
			fSystemMapper = SystemMapper;
		}

		public string TypeTableName => fSystemMapper.SQLDataBaseConfig.SystemTablePrefix + "_TYPE";

		/// <summary>The number a class was stored under, or -1 when the database has none for it.</summary>
		public int DbTypeForClassName(string ClassName) => fDbTypes.TryGetValue(ClassName, out int dbType) ? dbType : -1;

		public IEnumerable<KeyValuePair<string, int>> AllDbTypes => fDbTypes;

		public void AddTypeTable(TBoldSQLSystemDescription Description)
		{
			TBoldSQLTableDescription table = fSystemMapper.EnsureTable(TypeTableName, false);
			table.EnsureColumn(TYPECOLUMN, "INTEGER", false, true);
			table.EnsureColumn(CLASSNAMECOLUMN, "VARCHAR(100)", false, false);
		}

		public void ReadDataFromDB(IBoldDataBase Database, bool ReadDbType, bool ReadMapping)
		{
			fDbTypes.Clear();
			if (!ReadDbType || !Database.TableExists(TypeTableName))
				return;
			IBoldQuery query = Database.GetQuery();
			try
			{
				query.AssignSQLText("SELECT " + TYPECOLUMN + ", " + CLASSNAMECOLUMN + " FROM " + TypeTableName);
				query.Open();
				while (!query.Eof)
				{
					fDbTypes[(string)query.FieldByName(CLASSNAMECOLUMN).Value] = query.FieldByName(TYPECOLUMN).AsInt32;
					query.Next();
				}
				query.Close();
			}
			finally
			{
				Database.ReleaseQuery(ref query);
			}
		}

		/// <summary>Each stored class with the number it is stored under.</summary>
		public void WriteDataToDB(IBoldDataBase Database)
		{
			for (int i = 0; i < fSystemMapper.ObjectPersistenceMappers.Count; i++)
			{
				TBoldObjectSQLMapper mapper = fSystemMapper.ObjectPersistenceMappers[i] as TBoldObjectSQLMapper;
				if (mapper == null || fDbTypes.ContainsKey(mapper.ExpressionName))
					continue;
				IBoldExecQuery query = Database.GetExecQuery();
				try
				{
					query.AssignSQLText("INSERT INTO " + TypeTableName + " (" + TYPECOLUMN + ", " + CLASSNAMECOLUMN + ") VALUES (:" + TYPECOLUMN + ", :" + CLASSNAMECOLUMN + ")");
					query.ParamByName(TYPECOLUMN, DbType.Int32).Value = mapper.BoldDbType;
					query.ParamByName(CLASSNAMECOLUMN, DbType.String).Value = mapper.ExpressionName;
					query.ExecSQL();
				}
				finally
				{
					Database.ReleaseExecQuery(ref query);
				}
				fDbTypes[mapper.ExpressionName] = mapper.BoldDbType;
			}
		}

		public void ScriptForWriteData(StringCollection Script, string Separator, bool Dummy)
		{
			for (int i = 0; i < fSystemMapper.ObjectPersistenceMappers.Count; i++)
			{
				TBoldObjectSQLMapper mapper = fSystemMapper.ObjectPersistenceMappers[i] as TBoldObjectSQLMapper;
				if (mapper == null)
					continue;
				Script.Add("INSERT INTO " + TypeTableName + " (" + TYPECOLUMN + ", " + CLASSNAMECOLUMN + ") VALUES (" + mapper.BoldDbType + ", '" + mapper.ExpressionName + "')");
				Script.Add(Separator);
			}
		}
	}
}
