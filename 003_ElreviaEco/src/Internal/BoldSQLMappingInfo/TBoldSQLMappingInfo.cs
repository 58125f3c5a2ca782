using System.Collections.Generic;
using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using PMDefs = Elrevia.Eco.Internal.BoldPMDefs.Unit;

namespace Elrevia.Eco.Internal.BoldSQLMappingInfo
{
	/// <summary>What the mapping says of a class (by its expression name).</summary>
	public class TBoldClassMappingInfo
	{
		public string ClassExpressionName;
	}

	/// <summary>The number a class's objects are stored under (their BOLD_TYPE).</summary>
	public class TBoldDbTypeMappingInfo : TBoldClassMappingInfo
	{
		public int DbType;
	}

	/// <summary>A table an object of the class has a row in.</summary>
	public class TBoldObjectStorageMappingInfo : TBoldClassMappingInfo
	{
		public string TableName;
	}

	/// <summary>A table that holds a row for every object of the class (its extent is read from it).</summary>
	public class TBoldAllInstancesMappingInfo : TBoldClassMappingInfo
	{
		public string TableName;
		public bool ClassIdRequired;
	}

	/// <summary>Where a member is stored: its table and columns, and the mapper that writes it.</summary>
	public class TBoldMemberMappingInfo
	{
		public string ClassExpressionName;
		public string MemberName;
		public string TableName;
		public string Columns;
		public string MapperName;
	}

	/// <summary>Mappings of classes, found by index or by class name.</summary>
	public class TBoldClassMappingList<T> : List<T> where T : TBoldClassMappingInfo
	{
		public TBoldClassMappingInfo[] this[string ClassExpressionName] =>
			FindAll(mapping => string.Equals(mapping.ClassExpressionName, ClassExpressionName, System.StringComparison.OrdinalIgnoreCase)).ToArray();
	}

	public class TBoldMemberMappingList : List<TBoldMemberMappingInfo>
	{
		public void RemoveByIndex(int Index) => RemoveAt(Index);
		public void FillFromList(TBoldMemberMappingList List) => AddRange(List);
		public void Free() { }
	}

	/// <summary>
	/// How the model is stored: the number each class is stored under, the tables each class's objects have rows
	/// in and have all their rows in, and each member's table and columns. The system mapper fills it from the
	/// model; the database keeps it in the system's mapping tables (type, member mapping, class mapping tables),
	/// written when the storage is made or evolved and read to see what the database holds. Written from its
	/// callers: the SQL system mapper, the default mapper and the database evolutor.
	/// </summary>
	public class TBoldSQLMappingInfo
	{
		internal readonly TBoldSystemSQLMapper fSystemMapper;
		public readonly TBoldClassMappingList<TBoldDbTypeMappingInfo> DbTypeMappings = new TBoldClassMappingList<TBoldDbTypeMappingInfo>();
		public readonly TBoldClassMappingList<TBoldObjectStorageMappingInfo> ObjectStorageMappings = new TBoldClassMappingList<TBoldObjectStorageMappingInfo>();
		public readonly TBoldClassMappingList<TBoldAllInstancesMappingInfo> AllInstancesMappings = new TBoldClassMappingList<TBoldAllInstancesMappingInfo>();
		public readonly TBoldMemberMappingList MemberMappings = new TBoldMemberMappingList();

		public TBoldSQLMappingInfo(TBoldSystemSQLMapper SystemMapper)
		{
			fSystemMapper = SystemMapper;
		}

		internal string SystemTable(string Name) =>
			Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(Name, "", fSystemMapper.SQLDataBaseConfig.SystemTablePrefix, fSystemMapper.SQLDataBaseConfig.MaxDbIdentifierLength);

		/// <summary>The number a class is stored under, or -1 when the mapping has none for it.</summary>
		public int GetDbTypeMapping(string ClassExpressionName)
		{
			TBoldClassMappingInfo[] mappings = DbTypeMappings[ClassExpressionName ?? ""];
			return mappings.Length > 0 ? ((TBoldDbTypeMappingInfo)mappings[0]).DbType : -1;
		}

		public TBoldClassMappingInfo[] GetObjectStorageMapping(string ClassExpressionName) => ObjectStorageMappings[ClassExpressionName ?? ""];
		public TBoldClassMappingInfo[] GetAllInstancesMapping(string ClassExpressionName) => AllInstancesMappings[ClassExpressionName ?? ""];

		public TBoldMemberMappingInfo[] GetMemberMappings(string ClassExpressionName, string MemberName) =>
			MemberMappings.FindAll(mapping => string.Equals(mapping.ClassExpressionName, ClassExpressionName, System.StringComparison.OrdinalIgnoreCase)
				&& string.Equals(mapping.MemberName, MemberName, System.StringComparison.OrdinalIgnoreCase)).ToArray();

		public int HighestUsedDbType
		{
			get
			{
				int highest = -1;
				foreach (TBoldDbTypeMappingInfo mapping in DbTypeMappings)
					highest = System.Math.Max(highest, mapping.DbType);
				return highest;
			}
		}

		public void AddTypeIdMapping(string ClassExpressionName, int DbType)
		{
			DbTypeMappings.RemoveAll(mapping => mapping.ClassExpressionName == ClassExpressionName);
			DbTypeMappings.Add(new TBoldDbTypeMappingInfo { ClassExpressionName = ClassExpressionName, DbType = DbType });
		}

		public void AddObjectStorageMapping(string ClassExpressionName, string TableName) =>
			ObjectStorageMappings.Add(new TBoldObjectStorageMappingInfo { ClassExpressionName = ClassExpressionName, TableName = TableName });

		public void AddAllInstancesMapping(string ClassExpressionName, string TableName, bool ClassIdRequired) =>
			AllInstancesMappings.Add(new TBoldAllInstancesMappingInfo { ClassExpressionName = ClassExpressionName, TableName = TableName, ClassIdRequired = ClassIdRequired });

		public void AddMemberMapping(string ClassExpressionName, string MemberName, string TableName, string Columns, string MapperName) =>
			MemberMappings.Add(new TBoldMemberMappingInfo { ClassExpressionName = ClassExpressionName, MemberName = MemberName, TableName = TableName, Columns = Columns, MapperName = MapperName });

		/// <summary>A copy of the mapping without the classes' numbers (the evolutor puts the merged ones in).</summary>
		public TBoldSQLMappingInfo CloneWithoutDbType()
		{
			TBoldSQLMappingInfo result = new TBoldSQLMappingInfo(fSystemMapper);
			result.ObjectStorageMappings.AddRange(ObjectStorageMappings);
			result.AllInstancesMappings.AddRange(AllInstancesMappings);
			result.MemberMappings.AddRange(MemberMappings);
			return result;
		}

		/// <summary>The system tables that keep the mapping.</summary>
		public void AddMappingTables()
		{
			TBoldSQLTableDescription types = fSystemMapper.EnsureTable(SystemTable(PMDefs.TYPETABLE_NAME), false);
			types.EnsureColumn(PMDefs.TYPECOLUMN_NAME, "SMALLINT", false, true);
			types.EnsureColumn(PMDefs.CLASSNAMECOLUMN_NAME, "VARCHAR(100)", false, false);
			TBoldSQLTableDescription members = fSystemMapper.EnsureTable(SystemTable(PMDefs.MemberMappingTable_NAME), false);
			foreach (string column in new[] { PMDefs.MMT_CLASSNAME_COLUMN, PMDefs.MMT_MEMBERNAME_COLUMN, PMDefs.MMT_TABLENAME_COLUMN, PMDefs.MMT_COLUMNS_COLUMN, PMDefs.MMT_MAPPERNAME_COLUMN })
				members.EnsureColumn(column, "VARCHAR(255)", true, false);
			TBoldSQLTableDescription allInstances = fSystemMapper.EnsureTable(SystemTable(PMDefs.AllInstancesMappingTable_NAME), false);
			allInstances.EnsureColumn(PMDefs.AID_CLASSNAME_COLUMN, "VARCHAR(100)", true, false);
			allInstances.EnsureColumn(PMDefs.AID_TABLENAME_COLUMN, "VARCHAR(100)", true, false);
			allInstances.EnsureColumn(PMDefs.AID_CLASSIDREQUIRED_COLUMN, "INTEGER", true, false);
			TBoldSQLTableDescription storage = fSystemMapper.EnsureTable(SystemTable(PMDefs.ObjectStorageMappingTable_NAME), false);
			storage.EnsureColumn(PMDefs.ST_CLASSNAME_COLUMN, "VARCHAR(100)", true, false);
			storage.EnsureColumn(PMDefs.ST_TABLENAME_COLUMN, "VARCHAR(100)", true, false);
		}

		static void ReadRows(IBoldDataBase Database, string Table, System.Action<IBoldDataSet> Reader)
		{
			if (Database.TableExists(Table))
				TBoldSQLTableDescription.ReadRows(Database, "SELECT * FROM " + Table, Reader);
		}

		static string Text(IBoldDataSet Row, string Column) => Row.FieldByName(Column).IsNull ? "" : Row.FieldByName(Column).Value.ToString();

		/// <summary>Reads what the database holds: the classes' numbers, and with ReadMapping the tables and columns too.</summary>
		public void ReadDataFromDB(IBoldDataBase Database, bool ReadDbType, bool ReadMapping)
		{
			if (ReadDbType)
			{
				DbTypeMappings.Clear();
				ReadRows(Database, SystemTable(PMDefs.TYPETABLE_NAME), row => AddTypeIdMapping(Text(row, PMDefs.CLASSNAMECOLUMN_NAME), System.Convert.ToInt32(row.FieldByName(PMDefs.TYPECOLUMN_NAME).Value)));
			}
			if (ReadMapping)
			{
				MemberMappings.Clear();
				ObjectStorageMappings.Clear();
				AllInstancesMappings.Clear();
				ReadRows(Database, SystemTable(PMDefs.MemberMappingTable_NAME), row => AddMemberMapping(Text(row, PMDefs.MMT_CLASSNAME_COLUMN), Text(row, PMDefs.MMT_MEMBERNAME_COLUMN), Text(row, PMDefs.MMT_TABLENAME_COLUMN), Text(row, PMDefs.MMT_COLUMNS_COLUMN), Text(row, PMDefs.MMT_MAPPERNAME_COLUMN)));
				ReadRows(Database, SystemTable(PMDefs.AllInstancesMappingTable_NAME), row => AddAllInstancesMapping(Text(row, PMDefs.AID_CLASSNAME_COLUMN), Text(row, PMDefs.AID_TABLENAME_COLUMN), Text(row, PMDefs.AID_CLASSIDREQUIRED_COLUMN) == "1"));
				ReadRows(Database, SystemTable(PMDefs.ObjectStorageMappingTable_NAME), row => AddObjectStorageMapping(Text(row, PMDefs.ST_CLASSNAME_COLUMN), Text(row, PMDefs.ST_TABLENAME_COLUMN)));
			}
		}

		static string Insert(string Table, params string[] Columns) =>
			"INSERT INTO " + Table + " (" + string.Join(", ", Columns) + ") VALUES (:" + string.Join(", :", Columns) + ")";

		/// <summary>The mapping replaces what the mapping tables held.</summary>
		public void WriteDataToDB(IBoldDataBase Database)
		{
			string types = SystemTable(PMDefs.TYPETABLE_NAME), members = SystemTable(PMDefs.MemberMappingTable_NAME);
			string allInstances = SystemTable(PMDefs.AllInstancesMappingTable_NAME), storage = SystemTable(PMDefs.ObjectStorageMappingTable_NAME);
			foreach (string table in new[] { types, members, allInstances, storage })
				TBoldSQLTableDescription.ExecSQL(Database, "DELETE FROM " + table);
			foreach (TBoldDbTypeMappingInfo mapping in DbTypeMappings)
				TBoldSQLTableDescription.ExecSQL(Database, Insert(types, PMDefs.TYPECOLUMN_NAME, PMDefs.CLASSNAMECOLUMN_NAME), PMDefs.TYPECOLUMN_NAME, (short)mapping.DbType, PMDefs.CLASSNAMECOLUMN_NAME, mapping.ClassExpressionName);
			foreach (TBoldMemberMappingInfo mapping in MemberMappings)
				TBoldSQLTableDescription.ExecSQL(Database, Insert(members, PMDefs.MMT_CLASSNAME_COLUMN, PMDefs.MMT_MEMBERNAME_COLUMN, PMDefs.MMT_TABLENAME_COLUMN, PMDefs.MMT_COLUMNS_COLUMN, PMDefs.MMT_MAPPERNAME_COLUMN),
					PMDefs.MMT_CLASSNAME_COLUMN, mapping.ClassExpressionName, PMDefs.MMT_MEMBERNAME_COLUMN, mapping.MemberName, PMDefs.MMT_TABLENAME_COLUMN, mapping.TableName, PMDefs.MMT_COLUMNS_COLUMN, mapping.Columns, PMDefs.MMT_MAPPERNAME_COLUMN, mapping.MapperName);
			foreach (TBoldAllInstancesMappingInfo mapping in AllInstancesMappings)
				TBoldSQLTableDescription.ExecSQL(Database, Insert(allInstances, PMDefs.AID_CLASSNAME_COLUMN, PMDefs.AID_TABLENAME_COLUMN, PMDefs.AID_CLASSIDREQUIRED_COLUMN),
					PMDefs.AID_CLASSNAME_COLUMN, mapping.ClassExpressionName, PMDefs.AID_TABLENAME_COLUMN, mapping.TableName, PMDefs.AID_CLASSIDREQUIRED_COLUMN, mapping.ClassIdRequired ? 1 : 0);
			foreach (TBoldObjectStorageMappingInfo mapping in ObjectStorageMappings)
				TBoldSQLTableDescription.ExecSQL(Database, Insert(storage, PMDefs.ST_CLASSNAME_COLUMN, PMDefs.ST_TABLENAME_COLUMN), PMDefs.ST_CLASSNAME_COLUMN, mapping.ClassExpressionName, PMDefs.ST_TABLENAME_COLUMN, mapping.TableName);
		}

		/// <summary>The rows of the classes' numbers, as a script would insert them.</summary>
		public void ScriptForWriteData(StringCollection Script, string Separator, bool Dummy)
		{
			foreach (TBoldDbTypeMappingInfo mapping in DbTypeMappings)
			{
				Script.Add("INSERT INTO " + SystemTable(PMDefs.TYPETABLE_NAME) + " (" + PMDefs.TYPECOLUMN_NAME + ", " + PMDefs.CLASSNAMECOLUMN_NAME + ") VALUES (" + mapping.DbType + ", '" + mapping.ClassExpressionName.Replace("'", "''") + "')");
				if (Separator != "")
					Script.Add(Separator);
			}
		}
	}
}
