/*
 * Plans and applies a database schema evolution by comparing the mapping stored in the database
 * (the old mapping) with the mapping of the current persistence mapper (the new mapping).
 * CalculateScript must run first. It reads the old mapping, derives table and column lists for
 * both sides, and fills two scripts: a pre-script that drops columns whose member mapper changed,
 * and a main script that adds tables and columns, copies or moves data, deletes instances and
 * drops leftovers. It then builds a merged mapping with reconciled type ids. ExecuteScript runs
 * the pre-script, then the main script, then writes the merged mapping, and the Generate methods
 * return the same plan, warnings and errors as text. Most steps pair new classes and members with
 * old ones through FindCorrespondingClass and FindCorrespondingMember, and GenericScript decides
 * whether "has instances" is checked against type ids actually present in the database.
 */
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldDbEvolutor
{
	#region Types

	#region TBoldDataBaseEvolutor

	public class TBoldDataBaseEvolutor : Elrevia.Eco.Internal.DefaultImpl.IDBEvolutor, System.IDisposable
	{
		#region Fields

		/// <summary>
		/// Set in the constructor from the interface passed in; every database access and the
		/// system mapper go through it, and Dispose leaves it alone.
		/// </summary>
		internal Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB.AbstractPersistenceHandleDB fPersistenceHandle;
		/// <summary>
		/// Statements that ExecuteScript and GenerateDbScript handle before fScript; in this class
		/// only DetectTypeClash adds to it, and only column drops.
		/// </summary>
		internal Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript fPreScript;
		internal Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript fScript;
		/// <summary>
		/// Filled from the database only when CalculateScript calls ReadDataFromDB; owned by this
		/// instance and freed in Dispose.
		/// </summary>
		internal Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo fOldMapping;
		/// <summary>
		/// Null until MergeOldDbTypes runs at the end of CalculateScript, so ExecuteScript and
		/// GenerateMappingScript depend on that call having been made.
		/// </summary>
		internal Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo fMergedMapping;
		/// <summary>
		/// The four table and column lists are filled by InitializeTableData, with columns held as
		/// "TABLE.COLUMN". All lookups use StringCollection.IndexOf, which is case-sensitive, so a
		/// difference in case between old and new names counts as a change.
		/// </summary>
		internal System.Collections.Specialized.StringCollection fOldTables;
		internal System.Collections.Specialized.StringCollection fNewColumns;
		internal System.Collections.Specialized.StringCollection fOldColumns;
		internal System.Collections.Specialized.StringCollection fNewTables;
		/// <summary>
		/// Filled only by AddNewColumns and returned by GenerateErrors.
		/// </summary>
		internal System.Collections.Specialized.StringCollection fErrors;
		/// <summary>
		/// Type ids found in the object table, kept as decimal strings so they can be matched
		/// against IntToStr of a mapping's type id; stays empty when GenericScript is true.
		/// </summary>
		internal System.Collections.Specialized.StringCollection fUsedDbTypes;
		internal bool fGenericScript;
		/// <summary>
		/// Copy of the old member mappings taken in CalculateScript; MoveMemberMapping removes each
		/// handled entry, and GenerateWarnings reports what remains as data loss.
		/// </summary>
		internal Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingList fUnmovedMemberMappings;
		/// <summary>
		/// Guards Dispose so a second call frees nothing twice.
		/// </summary>
		protected internal bool Disposed_;

		#endregion

		#region Properties

		protected internal Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo OldMapping
		{
			get { return fOldMapping; }
		}

		/// <summary>
		/// Not cached: each read asks the persistence controller's current mapper for its mapping
		/// info, and NewPSDescription and PMapper likewise resolve on every read.
		/// </summary>
		protected internal Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo NewMapping
		{
			get { return GetNewMapping(); }
		}

		protected internal System.Collections.Specialized.StringCollection NewTables
		{
			get { return fNewTables; }
		}

		protected internal System.Collections.Specialized.StringCollection Errors
		{
			get { return fErrors; }
		}

		protected internal System.Collections.Specialized.StringCollection OldTables
		{
			get { return fOldTables; }
		}

		protected internal System.Collections.Specialized.StringCollection NewColumns
		{
			get { return fNewColumns; }
		}

		protected internal System.Collections.Specialized.StringCollection OldColumns
		{
			get { return fOldColumns; }
		}

		protected internal Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLSystemDescription NewPSDescription
		{
			get { return GetNewPSDescription(); }
		}

		protected internal Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB.AbstractPersistenceHandleDB PersistenceHandle
		{
			get { return fPersistenceHandle; }
		}

		protected internal Elrevia.Eco.Internal.BoldPMappersSQL.TBoldSystemSQLMapper PMapper
		{
			get { return GetPMapper(); }
		}

		protected internal Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript Script
		{
			get { return fScript; }
		}

		protected internal Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript PreScript
		{
			get { return fPreScript; }
		}

		#endregion

		public TBoldDataBaseEvolutor(Elrevia.Eco.Internal.DefaultImpl.IPersistenceHandleDbImpl PersistenceHandle)
			: base()
		{
			// The cast requires the object that ObjectForInterface returns for the handle to be an
			// AbstractPersistenceHandleDB.
			fPersistenceHandle = (Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB.AbstractPersistenceHandleDB)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(PersistenceHandle);
			fPersistenceHandle.ReleasePersistenceController();
			fOldMapping = PMapper.CreateMappingInfo();
			fOldTables = new System.Collections.Specialized.StringCollection();
			fNewTables = new System.Collections.Specialized.StringCollection();
			fErrors = new System.Collections.Specialized.StringCollection();
			fOldColumns = new System.Collections.Specialized.StringCollection();
			fNewColumns = new System.Collections.Specialized.StringCollection();
			fScript = new Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript();
			fPreScript = new Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript();
			fUnmovedMemberMappings = new Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingList();
			fUsedDbTypes = new System.Collections.Specialized.StringCollection();
		}

		#region Methods

		internal Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo GetNewMapping()
		{
			return PMapper.MappingInfo;
		}

		internal Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLSystemDescription GetNewPSDescription()
		{
			return PMapper.PSSystemDescription;
		}

		internal Elrevia.Eco.Internal.BoldPMappersSQL.TBoldSystemSQLMapper GetPMapper()
		{
			return PersistenceHandle.PersistenceControllerDefault.PersistenceMapper;
		}

		/// <summary>
		/// A class counts only if the old mapping gives it a type id and at least one object
		/// storage table. Without GenericScript it must also have rows: type id 7 qualifies only if
		/// ReadUsedDbTypes found "7". With GenericScript no database is read, so every class stored
		/// in the old mapping counts as having instances.
		/// </summary>
		internal bool ClassHasInstances([System.Runtime.InteropServices.In] string className)
		{
			bool result = IsStoredInOldMapping(className);
			if (!GenericScript & result)
			{
				int dbType = OldMapping.GetDbTypeMapping(className);
				result = dbType != -1 && fUsedDbTypes.IndexOf(Elrevia.Vcl.SysUtils.Unit.IntToStr(dbType)) != -1;
			}
			return result;
		}

		/// <summary>
		/// Null arrays from the mapping are treated as empty, so a type id without any object
		/// storage mapping returns false.
		/// </summary>
		internal bool IsStoredInOldMapping([System.Runtime.InteropServices.In] string className)
		{
			if (OldMapping.GetDbTypeMapping(className) == -1)
				return false;
			Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldClassMappingInfo[] storageMappings = OldMapping.GetObjectStorageMapping(className);
			return (storageMappings != null ? storageMappings.Length : 0) > 0;
		}

		/// <summary>
		/// Requires the old mapping to be loaded, since FindObjectTableName picks the table from
		/// it; the query is handed back in the finally block even when opening or reading fails.
		/// </summary>
		internal void ReadUsedDbTypes()
		{
			Elrevia.Eco.Internal.BoldDBInterfaces.IBoldQuery query = PersistenceHandle.DatabaseInterface.GetQuery();
			try
			{
				System.String sql = "SELECT DISTINCT BOLD_TYPE FROM %s";
				System.Object[] args = new System.Object[1];
				args[0] = FindObjectTableName();
				query.AssignSQLText(Elrevia.Vcl.SysUtils.Unit.Format(sql, args));
				query.Open();
				while (!query.Eof)
				{
					// Each value goes through Convert.ToInt16 and IntToStr so it ends up in the
					// decimal form ClassHasInstances looks up; a value outside the Int16 range
					// makes the conversion throw.
					fUsedDbTypes.Add(Elrevia.Vcl.SysUtils.Unit.IntToStr((int)System.Convert.ToInt16(query[0].Value)));
					query.Next();
				}
				query.Close();
			}
			finally
			{
				PersistenceHandle.DatabaseInterface.ReleaseQuery(ref query);
			}
		}

		/// <summary>
		/// Picks the table used by the most old object storage mappings, falling back to
		/// "BOLD_OBJECT" when no table is counted.
		/// </summary>
		internal System.String FindObjectTableName()
		{
			System.String result = "BOLD_OBJECT";
			System.Collections.SortedList tableUsage = new System.Collections.SortedList();
			System.String tableName;
			// With no object storage mappings but exactly one all-instances mapping, that table is
			// counted once so it replaces the default.
			if (OldMapping.ObjectStorageMappings.Count == 0 && OldMapping.AllInstancesMappings.Count == 1)
			{
				tableName = OldMapping.AllInstancesMappings[0].TableName;
				if (!tableUsage.ContainsKey(tableName))
					tableUsage[tableName] = 1;
				else
					tableUsage[tableName] = (int)tableUsage[tableName] + 1;
			}
			for (System.Int32 index = 0; index < OldMapping.ObjectStorageMappings.Count; index++)
			{
				tableName = OldMapping.ObjectStorageMappings[index].TableName;
				if (!tableUsage.ContainsKey(tableName))
					tableUsage[tableName] = 1;
				else
					tableUsage[tableName] = (int)tableUsage[tableName] + 1;
			}
			System.Int32 highestCount = 0;
			// SortedList walks keys in sorted order, and only a strictly higher count replaces the
			// choice. On a tie the key that sorts first wins: counts A=3, B=3, C=1 give "A".
			for (System.Int32 index = 0; index < tableUsage.Count; index++)
			{
				System.Int32 count = (System.Int32)tableUsage.GetByIndex(index);
				if (count > highestCount)
				{
					highestCount = count;
					result = tableUsage.GetKey(index).ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Compares case-insensitively against both the object storage and the all-instances tables
		/// of the class in the given mapping.
		/// </summary>
		internal bool IsStoredInTable([System.Runtime.InteropServices.In] string className, [System.Runtime.InteropServices.In] string tableName, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo mapping)
		{
			System.Collections.Specialized.StringCollection tables = new System.Collections.Specialized.StringCollection();
			GetTablesForClass(className, mapping, tables);
			for (System.Int32 index = 0; index < tables.Count; index++)
			{
				if (SameText(tables[index], tableName))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Columns are paired by position up to the shorter list: old "A,B,C" and new "X,Y" move A
		/// to X and B to Y, and C is not moved.
		/// </summary>
		internal void MoveMemberData(Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo newMember, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo oldMember)
		{
			System.Collections.Specialized.StringCollection newColumns = new System.Collections.Specialized.StringCollection();
			System.Collections.Specialized.StringCollection oldColumns = new System.Collections.Specialized.StringCollection();
			Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionSetCommaText(newColumns, newMember.Columns);
			Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionSetCommaText(oldColumns, oldMember.Columns);
			System.Int32 columnCount = Elrevia.Eco.Internal.BoldUtils.Unit.MinIntValue(newColumns.Count, oldColumns.Count);
			// Rows are matched on the key columns common to the table's actual primary index in
			// the database and the new table's planned primary index, and restricted to the old
			// class's type id.
			for (System.Int32 index = 0; index < columnCount; index++)
				Script.MoveData(oldMember.TableName, newMember.TableName, oldColumns[index], newColumns[index], IntersectColumns(GetOldPrimaryKeyColumns(oldMember.TableName), GetNewPrimaryKeyColumns(newMember.TableName)), OldMapping.GetDbTypeMapping(oldMember.ClassExpressionName));
		}

		/// <summary>
		/// Clears the target list first, which lets AddNewInstances reuse one collection across
		/// classes; storage and all-instances entries are cast to their concrete mapping types.
		/// </summary>
		internal void GetTablesForClass(System.String className, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo mapping, System.Collections.Specialized.StringCollection tables)
		{
			tables.Clear();
			Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldClassMappingInfo[] storageMappings = mapping.GetObjectStorageMapping(className);
			System.Int32 storageCount = storageMappings != null ? storageMappings.Length : 0;
			for (System.Int32 index = 0; index < storageCount; index++)
				tables.Add(((Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldObjectStorageMappingInfo)storageMappings[index]).TableName);
			Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldClassMappingInfo[] allInstancesMappings = mapping.GetAllInstancesMapping(className);
			System.Int32 allInstancesCount = allInstancesMappings != null ? allInstancesMappings.Length : 0;
			for (System.Int32 index = 0; index < allInstancesCount; index++)
				tables.Add(((Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldAllInstancesMappingInfo)allInstancesMappings[index]).TableName);
		}

		/// <summary>
		/// Resolves a class name from one mapping into another. A name the target already knows is
		/// returned unchanged. Otherwise it returns the first class in the source mapping with the
		/// same type id that the target knows: if the source maps "B" and "A" to type 12 and the
		/// target knows only "A", then "B" yields "A".
		/// </summary>
		internal System.String FindCorrespondingClass([System.Runtime.InteropServices.In] string className, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo fromMapping, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo toMapping)
		{
			if (toMapping.GetDbTypeMapping(className) != -1)
				return className;
			System.Int32 dbType = fromMapping.GetDbTypeMapping(className);
			// A class with no type id in the source mapping cannot be resolved and raises an
			// EcoException instead of returning "".
			if (dbType == -1)
			{
				System.Object[] args = new System.Object[2];
				args[0] = GetType().Name;
				args[1] = className;
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Eco.Internal.DBEvolutorConst.Unit.sSourceDBIDnotFound, args, default);
			}
			for (System.Int32 index = 0; index < fromMapping.DbTypeMappings.Count; index++)
			{
				System.String candidate = fromMapping.DbTypeMappings[index].ClassExpressionName;
				if (fromMapping.DbTypeMappings[index].DbType == dbType && toMapping.GetDbTypeMapping(candidate) != -1)
					return candidate;
			}
			// "" means no counterpart; callers treat it as the class being gone.
			return "";
		}

		/// <summary>
		/// The same member name wins when the target class has exactly one mapping for it.
		/// Otherwise, if the member has a single mapping in the source, it searches for another
		/// member of the same class (compared case-insensitively) stored in the same
		/// "TABLE.COLUMNS". It returns the first such name with exactly one mapping in the target
		/// class, or "" if none.
		/// </summary>
		internal System.String FindCorrespondingMember([System.Runtime.InteropServices.In] string className, [System.Runtime.InteropServices.In] string memberName, [System.Runtime.InteropServices.In] string otherClassName, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo fromMapping, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo toMapping)
		{
			Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo[] sameNameMappings = toMapping.GetMemberMappings(otherClassName, memberName);
			if ((sameNameMappings != null ? sameNameMappings.Length : 0) == 1)
				return memberName;
			Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo[] ownMappings = fromMapping.GetMemberMappings(className, memberName);
			if ((ownMappings != null ? ownMappings.Length : 0) == 1)
			{
				System.String storage = ownMappings[0].TableName + "." + ownMappings[0].Columns;
				for (System.Int32 index = 0; index < fromMapping.MemberMappings.Count; index++)
				{
					if (SameText(fromMapping.MemberMappings[index].ClassExpressionName, className)
						&& SameText(fromMapping.MemberMappings[index].TableName + "." + fromMapping.MemberMappings[index].Columns, storage))
					{
						Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo[] targetMappings = toMapping.GetMemberMappings(otherClassName, fromMapping.MemberMappings[index].MemberName);
						if ((targetMappings != null ? targetMappings.Length : 0) == 1)
							return fromMapping.MemberMappings[index].MemberName;
					}
				}
			}
			return "";
		}

		/// <summary>
		/// With a known type id it removes every entry whose class shares that type id and that has
		/// the same table and columns, compared case-insensitively, walking backwards so removals
		/// don't shift unvisited indexes. Without a type id it removes just that object. A member
		/// that is in the list always matches itself, so the list shrinks, which the loop in
		/// GenerateWarnings relies on.
		/// </summary>
		internal void RemoveMemberMapping(Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingList list, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo member)
		{
			System.Int32 dbType = OldMapping.GetDbTypeMapping(member.ClassExpressionName);
			if (dbType != -1)
			{
				for (System.Int32 index = list.Count - 1; index >= 0; index--)
				{
					if (OldMapping.GetDbTypeMapping(list[index].ClassExpressionName) == dbType
						&& SameText(list[index].TableName, member.TableName)
						&& SameText(list[index].Columns, member.Columns))
						list.RemoveByIndex(index);
				}
			}
			else
				list.Remove(member);
		}

		/// <summary>
		/// Keeps, in their original order and case, the entries of columns whose upper-case form
		/// appears in allowedColumns: "BOLD_ID,Bold_Type" with "bold_type" gives "Bold_Type", and
		/// an empty allowed list gives an empty result.
		/// </summary>
		internal System.String IntersectColumns([System.Runtime.InteropServices.In] string columns, [System.Runtime.InteropServices.In] string allowedColumns)
		{
			System.Collections.Specialized.StringCollection columnList = new System.Collections.Specialized.StringCollection();
			System.Collections.Specialized.StringCollection allowedList = new System.Collections.Specialized.StringCollection();
			Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionSetCommaText(columnList, columns);
			Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionSetCommaText(allowedList, Elrevia.Eco.Internal.BoldUtils.Unit.UpperCase(allowedColumns));
			for (System.Int32 index = columnList.Count - 1; index >= 0; index--)
			{
				if (allowedList.IndexOf(Elrevia.Eco.Internal.BoldUtils.Unit.UpperCase(columnList[index])) == -1)
					columnList.RemoveAt(index);
			}
			return Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToCommatext(columnList);
		}

		/// <summary>
		/// Reads the primary index as it exists now in the database, while GetNewPrimaryKeyColumns
		/// reads the planned description.
		/// </summary>
		internal System.String GetOldPrimaryKeyColumns([System.Runtime.InteropServices.In] string tableName)
		{
			return fPersistenceHandle.DatabaseInterface.GetPrimaryIndexColumnsForTable(tableName);
		}

		/// <summary>
		/// Returns the fields of the first index flagged ixPrimary on the table in the new
		/// description, or "" when the table is unknown there or has no primary index.
		/// </summary>
		internal System.String GetNewPrimaryKeyColumns([System.Runtime.InteropServices.In] string tableName)
		{
			System.String result = "";
			Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLTableDescription table = PMapper.PSSystemDescription.SQLTablesList.get_ItemsBySQLName(tableName);
			if (table != null)
			{
				for (System.Int32 index = 0; index < table.IndexList.Count; index++)
				{
					if ((table.IndexList[index].IndexOptions & Elrevia.Eco.Internal.BoldPMDefs.TIndexOptions.ixPrimary) != 0)
					{
						result = table.IndexList[index].IndexedFieldsForSQL;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Visits each non-null class mapper of the new system and resolves its old class. It skips
		/// the class when there is no old class or, unless includeAllClasses is set, when the class
		/// has no instances. For each non-null member mapper, the action runs only when the member
		/// has exactly one new mapping and its corresponding old member has exactly one old
		/// mapping; data is passed through untouched.
		/// </summary>
		internal void ForEachMemberMappingPair(TBoldMemberMappingPairAction action, System.Boolean includeAllClasses, [System.Runtime.InteropServices.DefaultParameterValue(null)] System.Object data)
		{
			for (System.Int32 classIndex = 0; classIndex < PMapper.ObjectPersistenceMappers.Count; classIndex++)
			{
				if (PMapper.ObjectPersistenceMappers[classIndex] != null)
				{
					System.String newClassName = PMapper.ObjectPersistenceMappers[classIndex].ExpressionName;
					// FindCorrespondingClass throws when the new class has no type id in the new
					// mapping, which aborts the whole walk.
					System.String oldClassName = FindCorrespondingClass(newClassName, NewMapping, OldMapping);
					if (!SameString(oldClassName, "") && (includeAllClasses || ClassHasInstances(oldClassName)))
					{
						for (System.Int32 memberIndex = 0; memberIndex < PMapper.ObjectPersistenceMappers[classIndex].MemberPersistenceMappers.Count; memberIndex++)
						{
							if (PMapper.ObjectPersistenceMappers[classIndex].MemberPersistenceMappers[memberIndex] != null)
							{
								System.String newMemberName = PMapper.ObjectPersistenceMappers[classIndex].MemberPersistenceMappers[memberIndex].ExpressionName;
								Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo[] newMembers = NewMapping.GetMemberMappings(newClassName, newMemberName);
								if ((newMembers != null ? newMembers.Length : 0) == 1)
								{
									System.String oldMemberName = FindCorrespondingMember(newClassName, newMemberName, oldClassName, NewMapping, OldMapping);
									Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo[] oldMembers = OldMapping.GetMemberMappings(oldClassName, oldMemberName);
									if ((oldMembers != null ? oldMembers.Length : 0) == 1)
										action(newMembers[0], oldMembers[0], data);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Removal from the unmoved list comes first and happens for every pair, so a member that
		/// keeps its storage is not later reported as data loss.
		/// </summary>
		internal void MoveMemberMapping(Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo newMember, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo oldMember, System.Object data)
		{
			RemoveMemberMapping(fUnmovedMemberMappings, oldMember);
			// Data is copied only when table or columns differ (case-insensitive) and the mapper
			// name is unchanged. A changed mapper is handled by DetectTypeClash instead, with a
			// drop and re-add and no copy.
			if (!SameText(newMember.TableName + "." + newMember.Columns, oldMember.TableName + "." + oldMember.Columns) && SameString(newMember.MapperName, oldMember.MapperName))
				MoveMemberData(newMember, oldMember);
		}

		/// <summary>
		/// Acts on pairs whose mapper name changed, unless the old one was empty. The old columns
		/// are dropped in the pre-script and the new ones added in the main script. On execution
		/// the drop therefore happens before the add, even when both use the same table and column
		/// names.
		/// </summary>
		internal void DetectTypeClash(Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo newMember, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo oldMember, System.Object data)
		{
			if (!SameString(newMember.MapperName, oldMember.MapperName) && !SameString(oldMember.MapperName, ""))
			{
				System.Collections.Specialized.StringCollection columns = new System.Collections.Specialized.StringCollection();
				Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionSetCommaText(columns, oldMember.Columns);
				for (System.Int32 index = 0; index < columns.Count; index++)
					fPreScript.DropColumn(oldMember.TableName, columns[index]);
				// Column descriptions come from the new system description, the same source
				// AddNewColumns uses.
				Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLTableDescription table = NewPSDescription.SQLTablesList.get_ItemsBySQLName(newMember.TableName);
				Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionSetCommaText(columns, newMember.Columns);
				for (System.Int32 index = 0; index < columns.Count; index++)
				{
					Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLColumnDescription column = (Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLColumnDescription)table.ColumnsList.get_ItemsBySQLName(columns[index]);
					fScript.AddColumn(column);
				}
			}
		}

		/// <summary>
		/// Uses the same mapper-changed test as DetectTypeClash, so each dropped and re-added
		/// member gets a warning; data must be the StringCollection that GenerateWarnings passes.
		/// </summary>
		internal void AddMapperChangedWarning(Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo newMember, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingInfo oldMember, System.Object data)
		{
			if (!SameString(newMember.MapperName, oldMember.MapperName) && !SameString(oldMember.MapperName, ""))
			{
				System.Collections.Specialized.StringCollection warnings = (System.Collections.Specialized.StringCollection)data;
				System.Object[] args = new System.Object[8];
				args[0] = newMember.ClassExpressionName;
				args[1] = newMember.MemberName;
				args[2] = oldMember.MapperName;
				args[3] = newMember.MapperName;
				args[4] = oldMember.Columns;
				args[5] = oldMember.TableName;
				args[6] = newMember.Columns;
				args[7] = newMember.TableName;
				warnings.Add(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Eco.Internal.DBEvolutorConst.Unit.sMapperChangedDataLoss, args));
			}
		}

		/// <summary>
		/// Collects, without duplicates, every table named by object storage, all-instances and
		/// member mappings, and every member column as "TABLE.COLUMN". A member in table PERSON
		/// with columns "NAME,AGE" adds "PERSON.NAME" and "PERSON.AGE".
		/// </summary>
		protected internal void InitializeTableData(System.Collections.Specialized.StringCollection TableList, System.Collections.Specialized.StringCollection ColumnList, Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo MappingInfo)
		{
			for (System.Int32 index = 0; index < MappingInfo.ObjectStorageMappings.Count; index++)
				AddUnique(MappingInfo.ObjectStorageMappings[index].TableName, TableList);
			for (System.Int32 index = 0; index < MappingInfo.AllInstancesMappings.Count; index++)
				AddUnique(MappingInfo.AllInstancesMappings[index].TableName, TableList);
			System.Collections.Specialized.StringCollection columns = new System.Collections.Specialized.StringCollection();
			for (System.Int32 index = 0; index < MappingInfo.MemberMappings.Count; index++)
			{
				AddUnique(MappingInfo.MemberMappings[index].TableName, TableList);
				Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionSetCommaText(columns, MappingInfo.MemberMappings[index].Columns);
				for (System.Int32 columnIndex = 0; columnIndex < columns.Count; columnIndex++)
					AddUnique(MappingInfo.MemberMappings[index].TableName + "." + columns[columnIndex], ColumnList);
			}
		}

		/// <summary>
		/// Only tables absent from the old list are created. Each is also registered by name in the
		/// system table of tables, with single quotes doubled so that O'Neil is written as
		/// 'O''Neil'.
		/// </summary>
		protected internal void AddNewTables()
		{
			for (System.Int32 index = 0; index < NewTables.Count; index++)
			{
				if (OldTables.IndexOf(NewTables[index]) == -1)
				{
					Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLTableDescription table = NewPSDescription.SQLTablesList.get_ItemsBySQLName(NewTables[index]);
					Script.AddTable(table);
					System.String sql = "INSERT INTO %s (%s) VALUES ('%s')";
					System.Object[] args = new System.Object[3];
					// The system table name is built from its base name, the configured system
					// table prefix and the database's maximum identifier length.
					args[0] = Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLETABLE_NAME, "", PersistenceHandle.SqlDatabaseConfig.SystemTablePrefix, NewPSDescription.SQLDatabaseConfig.MaxDbIdentifierLength);
					args[1] = Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLENAMECOLUMN_NAME;
					args[2] = table.SQLName.Replace("'", "''");
					Script.AddSQLStatement(Elrevia.Vcl.SysUtils.Unit.Format(sql, args));
				}
			}
		}

		/// <summary>
		/// Splits at the first dot: "PERSON.NAME" gives table PERSON and column NAME, and with no
		/// dot the table is "" and the column is the whole entry.
		/// </summary>
		protected internal void AddNewColumns()
		{
			for (System.Int32 index = 0; index < NewColumns.Count; index++)
			{
				System.Int32 dotPosition = NewColumns[index].IndexOf('.');
				System.String tableName = NewColumns[index].Substring(0, System.Math.Max(dotPosition, 0));
				System.String columnName = NewColumns[index].Substring(dotPosition + 1);
				// Only columns of tables that already existed are added here; new tables are
				// scripted as a whole by AddNewTables from their description.
				if (OldColumns.IndexOf(NewColumns[index]) == -1 && OldTables.IndexOf(tableName) != -1)
				{
					Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLTableDescription table = NewPSDescription.SQLTablesList.get_ItemsBySQLName(tableName);
					Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLColumnDescription column = (Elrevia.Eco.Internal.BoldPSDescriptionsSQL.TBoldSQLColumnDescription)table.ColumnsList.get_ItemsBySQLName(columnName);
					if (column != null)
					{
						// A mandatory column without a default would leave rows already present
						// without a value, so it is reported in Errors and left out of the script.
						// A column missing from the description is skipped silently.
						if (column.Mandatory && SameString(column.DefaultDBValue, ""))
						{
							System.Object[] args = new System.Object[2];
							args[0] = tableName;
							args[1] = columnName;
							Errors.Add(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Eco.Internal.DBEvolutorConst.Unit.sNotNullWithNoDefaultValue, args));
						}
						else
							Script.AddColumn(column);
					}
				}
			}
		}

		/// <summary>
		/// For each class with instances, every table the new class is stored in but the old class
		/// was not receives a copy of the class's rows.
		/// </summary>
		protected internal void AddNewInstances()
		{
			System.Collections.Specialized.StringCollection tables = new System.Collections.Specialized.StringCollection();
			for (System.Int32 classIndex = 0; classIndex < PMapper.ObjectPersistenceMappers.Count; classIndex++)
			{
				if (PMapper.ObjectPersistenceMappers[classIndex] != null)
				{
					System.String newClassName = PMapper.ObjectPersistenceMappers[classIndex].ExpressionName;
					System.String oldClassName = FindCorrespondingClass(newClassName, NewMapping, OldMapping);
					if (!SameString(oldClassName, "") && ClassHasInstances(oldClassName))
					{
						GetTablesForClass(newClassName, NewMapping, tables);
						for (System.Int32 tableIndex = 0; tableIndex < tables.Count; tableIndex++)
						{
							if (!IsStoredInTable(oldClassName, tables[tableIndex], OldMapping))
							{
								Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldClassMappingInfo[] allInstancesMappings = OldMapping.GetAllInstancesMapping(oldClassName);
								// Copying needs a single source, the old class's only
								// all-instances table; with zero or several such mappings nothing
								// is copied for that class.
								if ((allInstancesMappings != null ? allInstancesMappings.Length : 0) == 1)
								{
									System.String sourceTable = ((Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldAllInstancesMappingInfo)allInstancesMappings[0]).TableName;
									// Rows are keyed on the primary key columns common to the old
									// source table in the database and the new target table, and
									// limited to the old class's type id.
									Script.CopyInstances(newClassName, sourceTable, tables[tableIndex], IntersectColumns(GetOldPrimaryKeyColumns(sourceTable), GetNewPrimaryKeyColumns(tables[tableIndex])), OldMapping.GetDbTypeMapping(oldClassName));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only classes with instances are visited, so members of classes without rows stay in the
		/// unmoved list; GenerateWarnings ignores those anyway, because it also checks for
		/// instances.
		/// </summary>
		protected internal void MoveData()
		{
			ForEachMemberMappingPair(new TBoldMemberMappingPairAction(MoveMemberMapping), false, null);
		}

		/// <summary>
		/// Deletes an old class's rows from a table that survives in the new model when the class
		/// has no counterpart or the counterpart is no longer stored there. Tables missing from the
		/// new list are left to DropOldTables, which drops them whole.
		/// </summary>
		protected internal void DeleteOldInstances()
		{
			for (System.Int32 index = 0; index < OldMapping.ObjectStorageMappings.Count; index++)
			{
				System.String oldClassName = OldMapping.ObjectStorageMappings[index].ClassExpressionName;
				System.String tableName = OldMapping.ObjectStorageMappings[index].TableName;
				System.String newClassName = FindCorrespondingClass(oldClassName, OldMapping, NewMapping);
				if (ClassHasInstances(oldClassName) && NewTables.IndexOf(tableName) != -1)
					if (SameString(newClassName, "") || !IsStoredInTable(newClassName, tableName, NewMapping))
						Script.DeleteInstances(oldClassName, tableName, OldMapping.GetDbTypeMapping(oldClassName));
			}
		}

		/// <summary>
		/// Drops columns gone from the new model in tables that remain. It first drops every index
		/// the database reports on that column, matched by upper-cased name.
		/// </summary>
		protected internal void DropOldColumns()
		{
			System.Data.DataTable indexDefs = null;
			System.String lastTableName = default;
			for (System.Int32 index = 0; index < OldColumns.Count; index++)
			{
				System.Int32 dotPosition = OldColumns[index].IndexOf('.');
				System.String tableName = OldColumns[index].Substring(0, System.Math.Max(dotPosition, 0));
				System.String columnName = OldColumns[index].Substring(dotPosition + 1);
				if (NewColumns.IndexOf(OldColumns[index]) == -1 && NewTables.IndexOf(tableName) != -1)
				{
					// Index definitions are fetched again whenever the table differs from the last
					// one fetched, so consecutive columns of one table share a single lookup.
					if (index == 0 || !SameString(tableName, lastTableName))
					{
						lastTableName = tableName;
						indexDefs = PersistenceHandle.DatabaseInterface.GetIndexDefsForTable(tableName);
					}
					// When the database interface returns no index definitions, no index is
					// dropped, but the column still is.
					if (indexDefs != null)
					{
						for (System.Int32 rowIndex = 0; rowIndex < indexDefs.Rows.Count; rowIndex++)
						{
							if (SameString(Elrevia.Eco.Internal.BoldUtils.Unit.UpperCase(indexDefs.Rows[rowIndex]["ColumnName"].ToString()), Elrevia.Eco.Internal.BoldUtils.Unit.UpperCase(columnName)))
								Script.DropIndex(indexDefs.Rows[rowIndex]["IndexName"].ToString(), tableName);
						}
					}
					Script.DropColumn(tableName, columnName);
				}
			}
		}

		/// <summary>
		/// Tables absent from the new model are dropped and removed from the system table of
		/// tables. Both sides of the match are upper-cased so it ignores case, and quotes are
		/// doubled as in AddNewTables.
		/// </summary>
		protected internal void DropOldTables()
		{
			for (System.Int32 index = 0; index < OldTables.Count; index++)
			{
				if (NewTables.IndexOf(OldTables[index]) == -1)
				{
					Script.DropTable(OldTables[index]);
					System.String sql = "DELETE FROM %s WHERE UPPER(%s)='%s'";
					System.Object[] args = new System.Object[3];
					args[0] = Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLETABLE_NAME, "", PersistenceHandle.SqlDatabaseConfig.SystemTablePrefix, NewPSDescription.SQLDatabaseConfig.MaxDbIdentifierLength);
					args[1] = Elrevia.Eco.Internal.BoldPMDefs.Unit.TABLENAMECOLUMN_NAME;
					args[2] = Elrevia.Eco.Internal.BoldUtils.Unit.UpperCase(OldTables[index]).Replace("'", "''");
					Script.AddSQLStatement(Elrevia.Vcl.SysUtils.Unit.Format(sql, args));
				}
			}
		}

		/// <summary>
		/// Builds the mapping that ExecuteScript writes: the new mapping without type ids, refilled
		/// so that a class with an old counterpart keeps that counterpart's type id, which keeps
		/// existing rows matched to their class.
		/// </summary>
		protected internal void MergeOldDbTypes()
		{
			fMergedMapping = NewMapping.CloneWithoutDbType();
			System.Int32 nextDbType = OldMapping.HighestUsedDbType + 1;
			for (System.Int32 index = 0; index < NewMapping.DbTypeMappings.Count; index++)
			{
				System.String newClassName = NewMapping.DbTypeMappings[index].ClassExpressionName;
				System.String oldClassName = FindCorrespondingClass(newClassName, NewMapping, OldMapping);
				System.Int32 dbType = OldMapping.GetDbTypeMapping(oldClassName);
				if (dbType == -1)
				{
					// A class new to the database reuses the merged id of an earlier class that
					// had the same id in the new mapping, or else takes the next id above the old
					// mapping's highest. With highest 20, new classes X and Y sharing new id 3
					// both get 21, and a further new class Z gets 22.
					for (System.Int32 previous = 0; previous < index; previous++)
					{
						if (NewMapping.DbTypeMappings[index].DbType == NewMapping.DbTypeMappings[previous].DbType)
						{
							Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldClassMappingInfo[] mergedMappings = fMergedMapping.DbTypeMappings[NewMapping.DbTypeMappings[previous].ClassExpressionName];
							if ((mergedMappings != null ? mergedMappings.Length : 0) == 1)
							{
								dbType = ((Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldDbTypeMappingInfo)mergedMappings[0]).DbType;
								break;
							}
						}
					}
					if (dbType == -1)
					{
						dbType = nextDbType;
						nextDbType++;
					}
				}
				fMergedMapping.AddTypeIdMapping(newClassName, dbType);
			}
		}

		/// <summary>
		/// includeAllClasses is true, so columns are rebuilt for a changed mapper even in classes
		/// with no rows.
		/// </summary>
		protected internal void DetectTypeClashes()
		{
			ForEachMemberMappingPair(new TBoldMemberMappingPairAction(DetectTypeClash), true, null);
		}

		/// <summary>
		/// Frees the owned mappings, both scripts and the unmoved list, but not the string
		/// collections or the persistence handle; Disposed_ makes repeat calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				System.Object oldMapping = fOldMapping;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref oldMapping);
				fOldMapping = oldMapping as Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo;
				System.Object script = fScript;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref script);
				fScript = script as Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript;
				System.Object preScript = fPreScript;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref preScript);
				fPreScript = preScript as Elrevia.Eco.Internal.BoldDbEvolutorScript.TBoldDataBaseEvolutorScript;
				System.Object mergedMapping = fMergedMapping;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref mergedMapping);
				fMergedMapping = mergedMapping as Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldSQLMappingInfo;
				System.Object unmovedMemberMappings = fUnmovedMemberMappings;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref unmovedMemberMappings);
				fUnmovedMemberMappings = unmovedMemberMappings as Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingList;
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Must be called before ExecuteScript and the Generate methods. Only
		/// fUnmovedMemberMappings is cleared here, so a second call adds to the table, column,
		/// error and type lists and to the scripts left by the first.
		/// </summary>
		public void CalculateScript()
		{
			Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().LogHeader = Elrevia.Eco.Internal.DBEvolutorConst.Unit.sLogHeader;
			// Matches the ten ProgressStep calls below.
			Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressMax = 10;
			try
			{
				PMapper.OpenDatabase(false, false);
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				// Must precede filling the unmoved list, ReadUsedDbTypes and InitializeTableData,
				// which all read the old mapping.
				fOldMapping.ReadDataFromDB(PersistenceHandle.DatabaseInterface, true, true);
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				fUnmovedMemberMappings.Clear();
				// Filled before MoveData, which removes each handled member from it.
				fUnmovedMemberMappings.FillFromList(OldMapping.MemberMappings);
				if (!GenericScript)
					ReadUsedDbTypes();
				InitializeTableData(NewTables, NewColumns, NewMapping);
				InitializeTableData(OldTables, OldColumns, OldMapping);
				// Its drops go to the pre-script, which executes ahead of the whole main script no
				// matter when they are added.
				DetectTypeClashes();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				AddNewTables();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				AddNewColumns();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				AddNewInstances();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				MoveData();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				DeleteOldInstances();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				DropOldColumns();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				DropOldTables();
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
				// Optimization runs once all main script steps are in; MergeOldDbTypes comes last
				// and touches only the merged mapping.
				Script.OptimizeScript();
				MergeOldDbTypes();
			}
			finally
			{
				// The database is closed even when a step throws.
				PMapper.CloseDataBase();
			}
		}

		/// <summary>
		/// Runs the pre-script before the main script so type-clash drops precede the re-adds, then
		/// writes the merged mapping. The logs are cleared first so GenerateExecutedStatements
		/// reports only this run.
		/// </summary>
		public void ExecuteScript()
		{
			PersistenceHandle.DatabaseInterface.Open();
			try
			{
				PreScript.InternalLog.Clear();
				Script.InternalLog.Clear();
				PreScript.UpdateDatabase(PersistenceHandle.DatabaseInterface, PersistenceHandle.SqlDatabaseConfig);
				Script.UpdateDatabase(PersistenceHandle.DatabaseInterface, PersistenceHandle.SqlDatabaseConfig);
				fMergedMapping.WriteDataToDB(PersistenceHandle.DatabaseInterface);
			}
			finally
			{
				PersistenceHandle.DatabaseInterface.Close();
			}
		}

		/// <summary>
		/// Requires CalculateScript, since fMergedMapping is built there.
		/// </summary>
		public System.String[] GenerateMappingScript()
		{
			System.Collections.Specialized.StringCollection lines = new System.Collections.Specialized.StringCollection();
			fMergedMapping.ScriptForWriteData(lines, "", true);
			System.String[] result = new System.String[lines.Count];
			lines.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// Lists the pre-script before the main script, the same order ExecuteScript uses.
		/// </summary>
		public System.String[] GenerateDbScript()
		{
			System.Collections.Specialized.StringCollection lines = new System.Collections.Specialized.StringCollection();
			PreScript.GenerateScript(lines, PersistenceHandle.SqlDatabaseConfig);
			Script.GenerateScript(lines, PersistenceHandle.SqlDatabaseConfig);
			System.String[] result = new System.String[lines.Count];
			lines.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// Gathers three kinds of warning: members whose mapper changed, classes that lost the
		/// object storage they had before, and old member storage that no member was moved to.
		/// </summary>
		public System.String[] GenerateWarnings()
		{
			System.Collections.Specialized.StringCollection warnings = new System.Collections.Specialized.StringCollection();
			ForEachMemberMappingPair(new TBoldMemberMappingPairAction(AddMapperChangedWarning), true, warnings);
			for (System.Int32 classIndex = 0; classIndex < PMapper.ObjectPersistenceMappers.Count; classIndex++)
			{
				if (PMapper.ObjectPersistenceMappers[classIndex] != null)
				{
					Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldClassMappingInfo[] newStorage = NewMapping.GetObjectStorageMapping(PMapper.ObjectPersistenceMappers[classIndex].ExpressionName);
					// A class with no object storage in the new mapping but some in the old one
					// has become abstract. In generic mode this is always reported; otherwise it
					// is reported only when the old class has rows, and then as an illegal change.
					if ((newStorage != null ? newStorage.Length : 0) == 0)
					{
						System.String newClassName = PMapper.ObjectPersistenceMappers[classIndex].ExpressionName;
						System.String oldClassName = FindCorrespondingClass(newClassName, NewMapping, OldMapping);
						if (!SameString(oldClassName, ""))
						{
							Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldClassMappingInfo[] oldStorage = OldMapping.GetObjectStorageMapping(oldClassName);
							if ((oldStorage != null ? oldStorage.Length : 0) > 0)
							{
								if (GenericScript)
								{
									System.Object[] args = new System.Object[2];
									args[0] = oldClassName;
									args[1] = newClassName;
									warnings.Add(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Eco.Internal.DBEvolutorConst.Unit.sChangedConcreteToAbstract, args));
								}
								else if (ClassHasInstances(oldClassName))
								{
									System.Object[] args = new System.Object[2];
									args[0] = oldClassName;
									args[1] = newClassName;
									warnings.Add(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Eco.Internal.DBEvolutorConst.Unit.sIllegalChangeToAbstract, args));
								}
							}
						}
					}
				}
			}
			Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingList remaining = new Elrevia.Eco.Internal.BoldSQLMappingInfo.TBoldMemberMappingList();
			try
			{
				// Works on a copy so fUnmovedMemberMappings stays intact for later calls.
				remaining.FillFromList(fUnmovedMemberMappings);
				while (remaining.Count > 0)
				{
					// ClassHasInstances implies the class has a type id in the old mapping, so the
					// FindCorrespondingClass call below cannot throw.
					if (ClassHasInstances(remaining[0].ClassExpressionName))
					{
						System.Object[] lossArgs = new System.Object[4];
						lossArgs[0] = remaining[0].TableName;
						lossArgs[1] = remaining[0].Columns;
						lossArgs[2] = remaining[0].ClassExpressionName;
						lossArgs[3] = remaining[0].MemberName;
						System.String lossText = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Eco.Internal.DBEvolutorConst.Unit.sColumnDataLoss, lossArgs);
						System.String newClassName = FindCorrespondingClass(remaining[0].ClassExpressionName, OldMapping, NewMapping);
						System.String reason;
						// The reason suffix is "" when the class keeps its name, a "no longer
						// exists" text when it has no counterpart, and a rename text with the new
						// name otherwise; it is appended straight after the loss text.
						if (!SameString(newClassName, remaining[0].ClassExpressionName))
						{
							if (SameString(newClassName, ""))
								reason = Elrevia.Eco.Internal.DBEvolutorConst.Unit.sClassNoLongerExists;
							else
							{
								System.Object[] renameArgs = new System.Object[1];
								renameArgs[0] = newClassName;
								reason = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Eco.Internal.DBEvolutorConst.Unit.sClassIsRenamed, renameArgs);
							}
						}
						else
							reason = "";
						System.Object[] lineArgs = new System.Object[2];
						lineArgs[0] = lossText;
						lineArgs[1] = reason;
						warnings.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s%s", lineArgs));
					}
					// Removes this entry together with every sibling of the same type id and
					// storage, so each stored column set is reported at most once and the loop
					// always shrinks the list.
					RemoveMemberMapping(remaining, remaining[0]);
				}
			}
			finally
			{
				remaining.Free();
			}
			System.String[] result = new System.String[warnings.Count];
			warnings.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// Holds only what AddNewColumns recorded during CalculateScript.
		/// </summary>
		public System.String[] GenerateErrors()
		{
			System.String[] result = new System.String[Errors.Count];
			Errors.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// Combines the logs filled during ExecuteScript, pre-script first; both were cleared at
		/// the start of that run.
		/// </summary>
		public System.String[] GenerateExecutedStatements()
		{
			System.Collections.Specialized.StringCollection lines = new System.Collections.Specialized.StringCollection();
			Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionAppend(lines, PreScript.InternalLog);
			Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionAppend(lines, Script.InternalLog);
			System.String[] result = new System.String[lines.Count];
			lines.CopyTo(result, 0);
			return result;
		}

		#endregion
		#region Properties

		/// <summary>
		/// Set before CalculateScript. When true, used type ids are not read from the database and
		/// every class stored in the old mapping is treated as having instances.
		/// </summary>
		public bool GenericScript
		{
			get { return fGenericScript; }
			set { fGenericScript = value; }
		}

		#endregion

		/// <summary>
		/// Exact, case-sensitive duplicate check through StringCollection.IndexOf.
		/// </summary>
		private static void AddUnique(System.String value, System.Collections.Specialized.StringCollection list)
		{
			if (list.IndexOf(value) == -1)
				list.Add(value);
		}

		/// <summary>
		/// Case-insensitive comparison using the current culture; null compares as "".
		/// </summary>
		private static bool SameText(System.String first, System.String second)
		{
			return string.Compare(first ?? "", second ?? "", true) == 0;
		}

		/// <summary>
		/// Ordinal, case-sensitive comparison; null compares as "", so SameString(x, "") is also
		/// true for null.
		/// </summary>
		private static bool SameString(System.String first, System.String second)
		{
			return string.CompareOrdinal(first ?? "", second ?? "") == 0;
		}
	}

	#endregion

	#endregion
}
