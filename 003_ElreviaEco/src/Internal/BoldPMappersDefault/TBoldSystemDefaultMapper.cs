using System;
using System.Collections.Generic;
using System.Data;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldDefaultId;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPSDescriptions;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldSQLMappingInfo;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Persistence.Configuration;

// The default mapping of a model to SQL tables, written from its callers (the database controller and handle,
// the generic attribute mapper). Each stored class has a table of its own (its TableName) holding the object's id
// (BOLD_ID), the number of its class (BOLD_TYPE) and a column for each member the class declares; an object has a
// row in the table of its class and of each class above it. The root table keeps the stamp of the object's last
// update when stamps are used. A single association end that is embedded is a column holding the other object's
// id; a multi end is read from the column of its other end; an end through a link class from the link class's table. The system tables (with the configuration's prefix):
// _ID holds the last id given, _TYPE each class's number (the mapping info), _TIMESTAMP the last stamp.
namespace Elrevia.Eco.Internal.BoldPMappersDefault
{
	public class TBoldSystemDefaultMapper : TBoldSystemSQLMapper
	{
		public const string IDCOLUMN = "BOLD_ID";
		public const string TYPECOLUMN = "BOLD_TYPE";
		public const string TIMESTAMPCOLUMN = "BOLD_TIME_STAMP";
		internal TBoldSQLTableDescription fIdTable;
		internal TBoldSQLTableDescription fTimeStampTable;
		internal TBoldSQLTableDescription fTablesTable;

		public TBoldSystemDefaultMapper(TMoldModel MoldModel, SqlDatabaseConfig SQLDatabaseConfig, TBoldGetDatabaseEvent GetDatabaseFunc, bool UpdateWholeObjects)
			: base(MoldModel, SQLDatabaseConfig, GetDatabaseFunc, UpdateWholeObjects)
		{
		}

		internal string SystemTableName(string Name) =>
			Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(Name, "", SQLDataBaseConfig.SystemTablePrefix, SQLDataBaseConfig.MaxDbIdentifierLength);

		/// <summary>A class keeps the number the database has for it; a class the database has not got yet is numbered after the others.</summary>
		protected internal override void InitializeBoldDbType()
		{
			int next = MappingInfo.HighestUsedDbType + 1;
			for (int i = 0; i < ObjectPersistenceMappers.Count; i++)
			{
				TBoldObjectSQLMapper mapper = ObjectPersistenceMappers[i] as TBoldObjectSQLMapper;
				if (mapper == null)
					continue;
				int dbType = MappingInfo.GetDbTypeMapping(mapper.ExpressionName);
				mapper.BoldDbType = dbType != -1 ? dbType : Math.Max(next++, i);
				next = Math.Max(next, mapper.BoldDbType + 1);
			}
		}

		protected internal override TBoldSQLMappingInfo CreateMappingInfo() => new TBoldSQLMappingInfo(this);

		public override TBoldSQLTableDescription EnsureTable(string TableName, bool TableVersioned)
		{
			TBoldSQLTableDescription table = AllTables.get_ItemsBySQLName(TableName);
			if (table == null)
			{
				table = new TBoldSQLTableDescription(PSSystemDescription, TableVersioned, TableName);
				AllTables.Add(table);
			}
			return table;
		}

		protected internal override TBoldObjectPersistenceMapper CreateObjectPersistenceMapper(TMoldClass MoldClass, int TopSortedIndex) =>
			new TBoldObjectDefaultMapper(MoldClass, this, TopSortedIndex);

		/// <summary>An attribute is mapped by the mapper the configuration names for its type; an association end by its kind.</summary>
		protected internal override TBoldMemberPersistenceMapper CreateMemberPersistenceMapper(TBoldObjectPersistenceMapper ObjectMapper, TMoldMember MoldMember, int MemberIndex)
		{
			if (MoldMember is TMoldAttribute attribute)
			{
				string mapperName = attribute[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_PMAPPERNAME];
				if (string.IsNullOrEmpty(mapperName) || mapperName == Elrevia.Eco.Internal.BoldDefs.Unit.DEFAULTNAME)
					mapperName = attribute.BoxedType.FullName;
				return new TBoldGenericSingleColumnAttributeMapper(MoldMember, MoldMember.MoldClass, ObjectMapper, MemberIndex, SingleColumnAttributeMapperForName(mapperName, true));
			}
			TMoldRole role = MoldMember as TMoldRole;
			if (role == null || role.RoleType == Elrevia.Eco.Internal.BoldDefs.TBoldRoleType.rtLinkRole || role.OtherEnd == null)
				return null;
			if (role.HasLinkRole)
				return new TBoldIndirectLinkDefaultMapper(MoldMember, MoldMember.MoldClass, ObjectMapper, MemberIndex);
			if (!role.Multi && role.EffectiveEmbedded)
				return new TBoldEmbeddedSingleLinkDefaultMapper(MoldMember, MoldMember.MoldClass, ObjectMapper, MemberIndex);
			if (role.OtherEnd.EffectiveEmbedded && !role.OtherEnd.Multi)
				return new TBoldDirectMultiLinkDefaultMapper(MoldMember, MoldMember.MoldClass, ObjectMapper, MemberIndex);
			return null;
		}

		protected internal override TBoldPSSystemDescription CreatePSSystemDescription() => new TBoldSQLSystemDescription(null, SQLDataBaseConfig);

		protected internal override void InitializePSDescriptions()
		{
			fIdTable = EnsureTable(SystemTableName(Elrevia.Eco.Internal.BoldPMDefs.Unit.IDTABLE_NAME), false);
			fIdTable.EnsureColumn(IDCOLUMN, "INTEGER", false, false);
			fTablesTable = EnsureTable(SystemTableName(Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLETABLE_NAME), false);
			fTablesTable.EnsureColumn(Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLENAMECOLUMN_NAME, "VARCHAR(100)", false, true);
			MappingInfo.AddMappingTables();
			if (UseTimeStamp)
			{
				fTimeStampTable = EnsureTable(SystemTableName(Elrevia.Eco.Internal.BoldPMDefs.Unit.TIMESTAMPTABLE_NAME), false);
				fTimeStampTable.EnsureColumn(TIMESTAMPCOLUMN, "INTEGER", false, false);
			}
		}

		/// <summary>The tables made, the id (and stamp) counters start at 0, and the classes' tables are listed in the table of tables.</summary>
		public override void CreatePersistentStorage()
		{
			base.CreatePersistentStorage();
			ExecSQL("INSERT INTO " + fIdTable.SQLName + " (" + IDCOLUMN + ") VALUES (:" + IDCOLUMN + ")", IDCOLUMN, 0);
			if (fTimeStampTable != null)
				ExecSQL("INSERT INTO " + fTimeStampTable.SQLName + " (" + TIMESTAMPCOLUMN + ") VALUES (:" + TIMESTAMPCOLUMN + ")", TIMESTAMPCOLUMN, 0);
			string tableName = Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLENAMECOLUMN_NAME;
			List<string> classTables = new List<string>();
			foreach (Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldObjectStorageMappingInfo storage in MappingInfo.ObjectStorageMappings)
				if (!classTables.Contains(storage.TableName))
				{
					classTables.Add(storage.TableName);
					ExecSQL("INSERT INTO " + fTablesTable.SQLName + " (" + tableName + ") VALUES (:" + tableName + ")", tableName, storage.TableName);
				}
		}

		internal void ExecSQL(string SQL, string ParamName, object Value) => TBoldSQLTableDescription.ExecSQL(Database, SQL, ParamName, Value);

		/// <summary>Adds Count to the counter in the table's column and gives its new value.</summary>
		internal int IncrementCounter(TBoldSQLTableDescription Table, string Column, int Count)
		{
			ExecSQL("UPDATE " + Table.SQLName + " SET " + Column + " = " + Column + " + :Increment", "Increment", Count);
			IBoldQuery query = GetQuery();
			try
			{
				query.AssignSQLText("SELECT " + Column + " FROM " + Table.SQLName);
				query.Open();
				int result = query.FieldByName(Column).AsInt32;
				query.Close();
				return result;
			}
			finally
			{
				ReleaseQuery(ref query);
			}
		}

		/// <summary>Each new object (with an id not yet stored and not yet translated) gets the next id of the id table.</summary>
		public override void ReserveNewIds(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace ValueSpace, TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
		{
			List<TBoldObjectId> newIds = new List<TBoldObjectId>();
			for (int i = 0; i < ObjectIdList.Count; i++)
			{
				TBoldObjectId id = ObjectIdList.get_ObjectIds(i);
				if (!id.IsStorable && TranslationList.get_TranslateToNewId(id) == id)
					newIds.Add(id);
			}
			if (newIds.Count == 0)
				return;
			int last = IncrementCounter(fIdTable, IDCOLUMN, newIds.Count);
			for (int i = 0; i < newIds.Count; i++)
				TranslationList.AddTranslation(newIds[i], new TBoldDefaultID(newIds[i].TopSortedIndex, true, last - newIds.Count + 1 + i));
		}

		protected internal override int NewTimeStamp() => IncrementCounter(fTimeStampTable, TIMESTAMPCOLUMN, 1);

		/// <summary>An OCL condition is turned into a SQL query on the class's table; the ids of the rows it selects are its objects.</summary>
		public override void PMFetchClassWithCondition(TBoldObjectIdList ObjectIDList, IBoldValueSpace ValueSpace, Elrevia.Eco.Services.AbstractCondition Condition, int FetchMode, TBoldIDTranslationList TranslationList)
		{
			Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclCondition ocl = Condition as Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclCondition;
			if (ocl == null)
			{
				base.PMFetchClassWithCondition(ObjectIDList, ValueSpace, Condition, FetchMode, TranslationList);
				return;
			}
			var generator = new Elrevia.Eco.Internal.BoldSqlQueryGenerator.TBoldSqlQueryGenerator(this);
			Elrevia.Eco.Internal.BoldSQLQuery.TBoldSQLQuery sqlQuery = generator.GenerateQuery(ocl);
			IBoldQuery query = GetQuery();
			try
			{
				query.AssignSQLText(sqlQuery.GenerateSQL(sqlQuery.MainTable.Column(IDCOLUMN) + ", " + sqlQuery.MainTable.Column(TYPECOLUMN)));
				generator.NameSpace.SetParams((IBoldParameterized)query);
				ReadIds(query, ObjectIDList);
			}
			finally
			{
				ReleaseQuery(ref query);
			}
		}

		/// <summary>The id of a row: its BOLD_ID, with the class that its BOLD_TYPE numbers.</summary>
		internal TBoldObjectId IdFromFields(IBoldField IdField, IBoldField TypeField) =>
			new TBoldDefaultID(TopSortedIndexForBoldDbType(Convert.ToInt32(TypeField.Value)), true, IdField.AsInt32);

		/// <summary>Runs the query, whose first two columns are BOLD_ID and BOLD_TYPE, and adds the id of each row.</summary>
		internal void ReadIds(IBoldQuery Query, TBoldObjectIdList Ids)
		{
			Query.Open();
			while (!Query.Eof)
			{
				Ids.Add(IdFromFields(Query[0], Query[1]));
				Query.Next();
			}
			Query.Close();
		}
	}

	public class TBoldObjectDefaultMapper : TBoldObjectSQLMapper
	{
		internal TBoldSQLTableDescription fTable;

		public TBoldObjectDefaultMapper(TMoldClass MoldClass, TBoldSystemDefaultMapper SystemPersistenceMapper, int TopSortedIndex) : base(MoldClass, SystemPersistenceMapper, TopSortedIndex)
		{
		}

		internal TBoldSystemDefaultMapper SystemMapper => (TBoldSystemDefaultMapper)SystemPersistenceMapper;
		internal TBoldObjectDefaultMapper MapperOf(TMoldClass MoldClass) => (TBoldObjectDefaultMapper)SystemMapper.ObjectPersistenceMappers[SystemMapper.MoldModel.Classes.IndexOf(MoldClass)];

		/// <summary>The table of the class, named by its TableName.</summary>
		public TBoldSQLTableDescription Table
		{
			get
			{
				if (fTable == null)
				{
					SqlDatabaseConfig config = SystemMapper.SQLDataBaseConfig;
					fTable = SystemMapper.EnsureTable(Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(MoldClass.TableName, MoldClass.name, config.SystemTablePrefix, config.MaxDbIdentifierLength), MoldClass.Versioned);
				}
				return fTable;
			}
		}

		/// <summary>The mappers of the class and of the classes above it, the root first.</summary>
		internal List<TBoldObjectDefaultMapper> Chain
		{
			get
			{
				List<TBoldObjectDefaultMapper> chain = new List<TBoldObjectDefaultMapper>();
				for (TMoldClass moldClass = MoldClass; moldClass != null; moldClass = moldClass.SuperClass)
					chain.Insert(0, MapperOf(moldClass));
				return chain;
			}
		}

		/// <summary>The member mappers of this object whose columns are in the table of the given class.</summary>
		internal IEnumerable<TBoldMemberDefaultMapper> MembersIn(TBoldObjectDefaultMapper Owner)
		{
			foreach (TBoldMemberPersistenceMapper member in MemberPersistenceMappers)
				if (member is TBoldMemberDefaultMapper memberMapper && memberMapper.ColumnCount > 0 && member.MoldMember.MoldClass == Owner.MoldClass)
					yield return memberMapper;
		}

		bool IsRoot => MoldClass.SuperClass == null;

		protected internal override void InitializePSDescriptions()
		{
			Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo mapping = SystemMapper.MappingInfo;
			mapping.AddTypeIdMapping(ExpressionName, BoldDbType);
			foreach (TBoldObjectDefaultMapper owner in Chain)
				mapping.AddObjectStorageMapping(ExpressionName, owner.Table.SQLName);
			mapping.AddAllInstancesMapping(ExpressionName, Table.SQLName, MoldClass.SubClasses.Count > 0);
			Table.EnsureColumn(TBoldSystemDefaultMapper.IDCOLUMN, "INTEGER", false, true);
			Table.EnsureColumn(TBoldSystemDefaultMapper.TYPECOLUMN, "SMALLINT", false, false);
			if (IsRoot && SystemMapper.UseTimeStamp)
				Table.EnsureColumn(TBoldSystemDefaultMapper.TIMESTAMPCOLUMN, "INTEGER", true, false);
			foreach (TBoldMemberPersistenceMapper member in MemberPersistenceMappers)
			{
				TBoldMemberDefaultMapper memberMapper = member as TBoldMemberDefaultMapper;
				if (memberMapper == null)
					continue;
				TBoldSQLTableDescription table = MapperOf(member.MoldMember.MoldClass).Table;
				string columns = "";
				for (int c = 0; c < memberMapper.ColumnCount; c++)
				{
					TBoldSQLColumnDescription column = table.EnsureColumn(memberMapper[c], memberMapper.get_ColumnTypeAsSQL(c), memberMapper.AllowNull, false);
					column.DefaultDBValue = memberMapper.ModeledDefaultDbValue == "" ? "" : memberMapper.MapDefaultDbValue(memberMapper.ModeledDefaultDbValue);
					memberMapper.ColumnDescriptions.Add(column);
					columns += (columns == "" ? "" : ",") + column.SQLName;
				}
				if (columns != "")
					mapping.AddMemberMapping(ExpressionName, member.ExpressionName, table.SQLName, columns, memberMapper.MapperName);
			}
		}

		internal IBoldQuery SelectRow(TBoldObjectDefaultMapper Owner, TBoldObjectId ObjectId)
		{
			IBoldQuery query = SystemMapper.GetQuery();
			query.AssignSQLText("SELECT * FROM " + Owner.Table.SQLName + " WHERE " + TBoldSystemDefaultMapper.IDCOLUMN + " = :" + TBoldSystemDefaultMapper.IDCOLUMN);
			query.ParamByName(TBoldSystemDefaultMapper.IDCOLUMN, DbType.Int32).Value = ((TBoldDefaultID)ObjectId).AsInteger;
			query.Open();
			return query;
		}

		internal static bool Wanted(TBoldMemberDefaultMapper Member, TBoldMemberIdList MemberIdList)
		{
			if (MemberIdList == null)
				return true;
			foreach (TBoldMemberID memberId in MemberIdList)
				if (memberId.MemberIndex == Member.MemberIndex)
					return true;
			return false;
		}

		/// <summary>The object's row in each of its tables gives its members; a multi end is read from the table of its other end.</summary>
		public override void PMFetch(TBoldObjectId ObjectId, IBoldValueSpace ValueSpace, TBoldMemberIdList MemberIdList, int FetchMode, TBoldIDTranslationList TranslationList)
		{
			IBoldObjectContents contents = ValueSpace.get_EnsuredObjectContentsByObjectId(ObjectId);
			foreach (TBoldObjectDefaultMapper owner in Chain)
			{
				IBoldQuery query = SelectRow(owner, ObjectId);
				try
				{
					if (query.Eof)
						throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Eco.Internal.BoldDBConst.Unit.sObjectDoesNotExistInFile, new object[] { ExpressionName, ObjectId.AsString });
					if (owner == Chain[0] && SystemMapper.UseTimeStamp)
					{
						IBoldField stamp = query.FieldByName(TBoldSystemDefaultMapper.TIMESTAMPCOLUMN);
						contents.TimeStamp = stamp.IsNull ? -1 : stamp.AsInt32;
					}
					foreach (TBoldMemberDefaultMapper member in MembersIn(owner))
						if (Wanted(member, MemberIdList))
							member.ValueFromQuery(ObjectId, contents, ValueSpace, TranslationList, query);
					query.Close();
				}
				finally
				{
					SystemMapper.ReleaseQuery(ref query);
				}
			}
			foreach (TBoldMemberPersistenceMapper member in MemberPersistenceMappers)
				if (member is TBoldDirectMultiLinkDefaultMapper multiLink && Wanted(multiLink, MemberIdList))
					multiLink.FetchLinks(ObjectId, contents);
			contents.BoldExistenceState = TBoldExistenceState.besExisting;
			contents.BoldPersistenceState = TBoldValuePersistenceState.bvpsCurrent;
		}

		/// <summary>The ids of all rows of the class's table, each with the class it was stored as.</summary>
		public override void PMFetchExtent(TBoldObjectIdList ObjectIdList, TBoldConditionWithClass Condition)
		{
			IBoldQuery query = SystemMapper.GetQuery();
			try
			{
				query.AssignSQLText("SELECT " + TBoldSystemDefaultMapper.IDCOLUMN + ", " + TBoldSystemDefaultMapper.TYPECOLUMN + " FROM " + Table.SQLName + " ORDER BY " + TBoldSystemDefaultMapper.IDCOLUMN);
				SystemMapper.ReadIds(query, ObjectIdList);
			}
			finally
			{
				SystemMapper.ReleaseQuery(ref query);
			}
		}

		internal void ExecForMembers(string SQL, TBoldObjectId ObjectId, IEnumerable<TBoldMemberDefaultMapper> Members, IBoldObjectContents Contents, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, TBoldDBStorageMode Mode, int TimeStamp)
		{
			IBoldExecQuery query = SystemMapper.GetExecQuery();
			try
			{
				query.AssignSQLText(SQL);
				query.ParamByName(TBoldSystemDefaultMapper.IDCOLUMN, DbType.Int32).Value = ((TBoldDefaultID)ObjectId).AsInteger;
				if (SQL.Contains(":" + TBoldSystemDefaultMapper.TYPECOLUMN))
					query.ParamByName(TBoldSystemDefaultMapper.TYPECOLUMN, DbType.Int32).Value = BoldDbType;
				if (SQL.Contains(":" + TBoldSystemDefaultMapper.TIMESTAMPCOLUMN))
					query.ParamByName(TBoldSystemDefaultMapper.TIMESTAMPCOLUMN, DbType.Int32).Value = TimeStamp;
				if (Members != null)
					foreach (TBoldMemberDefaultMapper member in Members)
						member.ValueToQuery(Contents, ValueSpace, query, TranslationList, Mode);
				query.ExecSQL();
			}
			finally
			{
				SystemMapper.ReleaseExecQuery(ref query);
			}
		}

		/// <summary>A row in each table of the object's classes.</summary>
		public override void PMCreate(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, int TimeStamp)
		{
			foreach (TBoldObjectDefaultMapper owner in Chain)
			{
				List<TBoldMemberDefaultMapper> members = new List<TBoldMemberDefaultMapper>(MembersIn(owner));
				string columns = TBoldSystemDefaultMapper.IDCOLUMN + ", " + TBoldSystemDefaultMapper.TYPECOLUMN;
				if (owner.IsRoot && SystemMapper.UseTimeStamp)
					columns += ", " + TBoldSystemDefaultMapper.TIMESTAMPCOLUMN;
				foreach (TBoldMemberDefaultMapper member in members)
					foreach (TBoldSQLDescriptionElement column in member.ColumnList)
						columns += ", " + column.SQLName;
				ExecForMembers("INSERT INTO " + owner.Table.SQLName + " (" + columns + ") VALUES (:" + columns.Replace(", ", ", :") + ")", ObjectId, members, ObjectContents, ValueSpace, TranslationList, TBoldDBStorageMode.dsmCreate, TimeStamp);
			}
		}

		/// <summary>The changed members' columns in each table; the root row takes the update's stamp.</summary>
		public override void PMUpdate(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, int TimeStamp)
		{
			foreach (TBoldObjectDefaultMapper owner in Chain)
			{
				List<TBoldMemberDefaultMapper> members = new List<TBoldMemberDefaultMapper>();
				string assignments = "";
				foreach (TBoldMemberDefaultMapper member in MembersIn(owner))
					if (member.IsDirty(ObjectContents))
					{
						members.Add(member);
						foreach (TBoldSQLDescriptionElement column in member.ColumnList)
							assignments += (assignments == "" ? "" : ", ") + column.SQLName + " = :" + column.SQLName;
					}
				if (owner.IsRoot && SystemMapper.UseTimeStamp)
					assignments += (assignments == "" ? "" : ", ") + TBoldSystemDefaultMapper.TIMESTAMPCOLUMN + " = :" + TBoldSystemDefaultMapper.TIMESTAMPCOLUMN;
				if (assignments != "")
					ExecForMembers("UPDATE " + owner.Table.SQLName + " SET " + assignments + " WHERE " + TBoldSystemDefaultMapper.IDCOLUMN + " = :" + TBoldSystemDefaultMapper.IDCOLUMN, ObjectId, members, ObjectContents, ValueSpace, TranslationList, TBoldDBStorageMode.dsmUpdate, TimeStamp);
			}
		}

		public override void PMDelete(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, int TimeStamp)
		{
			List<TBoldObjectDefaultMapper> chain = Chain;
			for (int i = chain.Count - 1; i >= 0; i--)
				ExecForMembers("DELETE FROM " + chain[i].Table.SQLName + " WHERE " + TBoldSystemDefaultMapper.IDCOLUMN + " = :" + TBoldSystemDefaultMapper.IDCOLUMN, ObjectId, null, ObjectContents, null, null, TBoldDBStorageMode.dsmUpdate, TimeStamp);
		}

		/// <summary>Whether each member given is stored with the value given; a missing row compares unequal.</summary>
		public override bool CompareObject(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, TBoldIDTranslationList TranslationList)
		{
			foreach (TBoldObjectDefaultMapper owner in Chain)
			{
				IBoldQuery query = SelectRow(owner, ObjectId);
				try
				{
					if (query.Eof)
						return false;
					foreach (TBoldMemberDefaultMapper member in MembersIn(owner))
					{
						if (member.MemberIndex >= ObjectContents.BoldMemberCount || ObjectContents[member.MemberIndex] == null)
							continue;
						IBoldField[] fields = new IBoldField[member.ColumnCount];
						for (int c = 0; c < fields.Length; c++)
							fields[c] = query.FieldByName(member.ColumnDescriptions[c].SQLName);
						if (!member.CompareFields(ObjectContents, fields, null, TranslationList))
							return false;
					}
					query.Close();
				}
				finally
				{
					SystemMapper.ReleaseQuery(ref query);
				}
			}
			return true;
		}

		/// <summary>An id whose class is not known exactly gets the class its row was stored as.</summary>
		public override void EnsureIDsExact(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
		{
			for (int i = 0; i < ObjectIdList.Count; i++)
			{
				TBoldObjectId id = ObjectIdList.get_ObjectIds(i);
				if (id.TopSortedIndexExact || !id.IsStorable)
					continue;
				IBoldQuery query = SelectRow(this, id);
				try
				{
					if (!query.Eof)
						TranslationList.AddTranslation(id, SystemMapper.IdFromFields(query.FieldByName(TBoldSystemDefaultMapper.IDCOLUMN), query.FieldByName(TBoldSystemDefaultMapper.TYPECOLUMN)));
					query.Close();
				}
				finally
				{
					SystemMapper.ReleaseQuery(ref query);
				}
			}
		}
	}
}
