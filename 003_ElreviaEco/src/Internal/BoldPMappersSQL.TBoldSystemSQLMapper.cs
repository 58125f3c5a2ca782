/*
 * Maps a model's persistent classes onto a SQL database through a database obtained on demand from
 * a supplied callback, and adds SQL-specific work on top of the base persistence mapper. Opening
 * the database reads the stored mapping data, runs an optional pre-initialize handler, then
 * assigns database types and builds the storage description. Transaction helpers record whether
 * this mapper began the transaction, so commit and rollback only end transactions it started.
 * Named attribute mappers from the database config are created once, on first lookup, and cached
 * by name.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPMConsts;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldPSDescriptions;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldPSParamsSQL;
using Elrevia.Eco.Internal.BoldSQLMappingInfo;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Persistence.Configuration;

namespace Elrevia.Eco.Internal
{
namespace BoldPMappersSQL
{

public abstract class TBoldSystemSQLMapper : TBoldSystemPersistenceMapper
  {
    internal TBoldPreInitializeBoldDbType fOnPreInitializeBoldDbType;
    /// <summary>
    /// Set by StartTransaction only when this mapper opened the transaction itself; Commit and
    /// RollBack read it and then clear it.
    /// </summary>
    internal bool fTransactionStarted;
    internal TBoldSQLMappingInfo fMappingInfo;
    internal SqlDatabaseConfig fSQLDatabaseConfig;
    internal TBoldGetDatabaseEvent fGetDatabaseFunc;
    internal bool fUseXFiles;
    internal bool fUseGlobalId;
    internal bool fUseReadOnly;
    internal bool fUseClockLog;
    /// <summary>
    /// Name-to-instance cache for persistence mappers, built on the first MapperForName call and
    /// not rebuilt afterwards.
    /// </summary>
    internal Hashtable fMappers;
    [BrowsableAttribute(false)]
    public TBoldSQLTableDescriptionList AllTables => GetAllTables();
    [BrowsableAttribute(false)]
    public IBoldDataBase Database => GetDatabase();
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TBoldPreInitializeBoldDbType get_OnPreInitializeBoldDbType() => fOnPreInitializeBoldDbType;
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnPreInitializeBoldDbType(TBoldPreInitializeBoldDbType Value) => fOnPreInitializeBoldDbType = Value;
    [BrowsableAttribute(false)]
    public event TBoldPreInitializeBoldDbType OnPreInitializeBoldDbType
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_OnPreInitializeBoldDbType(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (ReferenceEquals(get_OnPreInitializeBoldDbType(), value))
          set_OnPreInitializeBoldDbType(null);
      }
    }
    [BrowsableAttribute(false)]
    public TBoldSQLSystemDescription PSSystemDescription => GetPSSystemDescription();
    [BrowsableAttribute(false)]
    public TBoldObjectSQLMapper RootClassObjectPersistenceMapper => GetRootClassObjectPersistenceMapper();
    [BrowsableAttribute(false)]
    public TBoldSQLMappingInfo MappingInfo => GetMappingInfo();
    [BrowsableAttribute(false)]
    public SqlDatabaseConfig SQLDataBaseConfig
    {
      get
      {
        // Creates and keeps a default config if the field is null, so this getter never returns
        // null.
        return this.fSQLDatabaseConfig ?? (this.fSQLDatabaseConfig = new SqlDatabaseConfig());
      }
    }
    [BrowsableAttribute(false)]
    public bool UseXFiles => fUseXFiles;
    [BrowsableAttribute(false)]
    public bool UseGlobalId => fUseGlobalId;
    [BrowsableAttribute(false)]
    public bool UseReadOnly => fUseReadOnly;
    [BrowsableAttribute(false)]
    public bool UseClockLog => fUseClockLog;

    protected internal abstract void InitializeBoldDbType();

    protected internal abstract TBoldSQLMappingInfo CreateMappingInfo();

    public abstract TBoldSQLTableDescription EnsureTable(string TableName, bool TableVersioned);

    internal IBoldDataBase GetDatabase()
    {
      // The callback is invoked on every access and the result is not cached, so each use of
      // Database asks the provider again.
      if (fGetDatabaseFunc == null)
      {
        throw new EBoldInternal("%s: No event that provides an IBoldDatabase", new object[]
        {
          GetType().Name
        });
      }
      IBoldDataBase database = fGetDatabaseFunc();
      if (database == null)
      {
        // Throws EcoException with this mapper's type name as the message argument when the
        // provider returns no database.
        throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit),
					"Elrevia.Eco.Internal.BoldPMConsts:sNoDatabase"), new object[]
        {
          GetType().Name
        });
      }
      return database;
    }

    internal TBoldSQLTableDescriptionList GetAllTables() => PSSystemDescription.SQLTablesList;

    internal TBoldSQLSystemDescription GetPSSystemDescription() => (TBoldSQLSystemDescription)base.PSSystemDescription;

    internal TBoldObjectSQLMapper GetRootClassObjectPersistenceMapper() => (TBoldObjectSQLMapper)base.RootClassObjectPersistenceMapper;

    internal TBoldSQLMappingInfo GetMappingInfo()
    {
      // Built lazily by the subclass through CreateMappingInfo and then reused until Dispose.
      if (fMappingInfo == null)
        fMappingInfo = CreateMappingInfo();
      return fMappingInfo;
    }

    protected internal override void FillPSParams(TBoldPSParams PSParams)
    {
      ((TBoldPSSQLParams)PSParams).Database = Database;
    }

    protected internal override TBoldPSParams CreatePSParams()
    {
      TBoldPSParams psParams = new TBoldPSSQLParams();
      FillPSParams(psParams);
      return psParams;
    }
    
    protected internal override void StartTransaction(IBoldValueSpace ValueSpace)
    {
      IBoldDataBase database = this.Database;
      // If a transaction is already open, it belongs to the caller; the flag stays false so this
      // mapper's Commit or RollBack leaves it alone.
      if (database.IsSqlBased && !database.InTransaction)
      {
        database.StartTransaction();
        this.fTransactionStarted = true;
      }
      else
      {
        this.fTransactionStarted = false;
      }
    }
    
    protected internal override void Commit(IBoldValueSpace ValueSpace)
    {
      if (this.fTransactionStarted)
      {
        IBoldDataBase database = this.Database;
        // Commits only when the database is still in a transaction; the flag is cleared in every
        // case so the next StartTransaction starts fresh.
        if (database.IsSqlBased && database.InTransaction)
          database.Commit();
      }
      this.fTransactionStarted = false;
    }
    
    protected internal override void RollBack(IBoldValueSpace ValueSpace)
    {
      if (this.fTransactionStarted)
      {
        IBoldDataBase database = this.Database;
        if (database.IsSqlBased && database.InTransaction)
          database.RollBack();
      }
      this.fTransactionStarted = false;
    }
    
    public TBoldSystemSQLMapper(TMoldModel MoldModel, SqlDatabaseConfig SQLDatabaseConfig, TBoldGetDatabaseEvent GetDatabaseFunc, bool UpdateWholeObjects) : base(MoldModel, UpdateWholeObjects)
    {
      // The mapper keeps its own config instance filled through AssignConfig rather than holding
      // the caller's object; the flags below are read from the passed parameter.
      fSQLDatabaseConfig = new SqlDatabaseConfig();
      fSQLDatabaseConfig.AssignConfig(SQLDatabaseConfig);
      fGetDatabaseFunc = GetDatabaseFunc;
      fUseXFiles = SQLDatabaseConfig.UseXFiles;
      // Timestamps are forced on when the model has any versioned class, even if the config turns
      // them off.
      fUseTimeStamp = SQLDatabaseConfig.UseTimestamp || MoldModel.HasVersionedClass;
      fUseGlobalId = SQLDatabaseConfig.UseGlobalId;
      fUseReadOnly = SQLDatabaseConfig.UseReadOnly;
      fUseClockLog = SQLDatabaseConfig.UseClockLog;
    }
    
    public override void Dispose()
    {
      // Disposed_ makes repeated calls do nothing; mapping info and config are released before the
      // base class disposes.
      if (!Disposed_)
      {
        object reference = fMappingInfo;
        Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref reference);
        fMappingInfo = reference as TBoldSQLMappingInfo;
        object reference2 = fSQLDatabaseConfig;
        Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref reference2);
        fSQLDatabaseConfig = reference2 as SqlDatabaseConfig;
        base.Dispose();
        Disposed_ = true;
      }
    }
    
    public override void PMFetch(TBoldObjectIdList ObjectIDList, IBoldValueSpace ValueSpace, TBoldMemberIdList MemberIdList, int FetchMode, TBoldIDTranslationList TranslationList)
    {
      // Records the transaction state before the fetch so that only a transaction opened during
      // the fetch is committed; for example, false before and true after leads to a commit, while
      // true before leaves the caller's transaction open.
      bool wasInTransaction = Database.InTransaction;
      try
      {
        base.PMFetch(ObjectIDList, ValueSpace, MemberIdList, FetchMode, TranslationList);
      }
      finally
      {
        // Runs in finally, so a transaction opened by the fetch is committed even when the fetch
        // throws.
        if (!wasInTransaction && Database.InTransaction)
          Database.Commit();
      }
    }
    
    public int BoldDbTypeForTopSortedIndex(int TopSortedIndex)
    {
      // Assumes the entry at that index is a TBoldObjectSQLMapper; TopSortedIndexForBoldDbType
      // gives the inverse lookup.
      return ((TBoldObjectSQLMapper)ObjectPersistenceMappers[TopSortedIndex]).BoldDbType;
    }
    
    public void CloseDataBase()
    {
      this.Database.Close();
    }
    
    public override void CreatePersistentStorage()
    {
      // The base storage is created first, then each member mapper class sets up its own
      // structures, and the mapping data is written last.
      base.CreatePersistentStorage();
      InvokeMemberMappersInitializeSystem();
      MappingInfo.WriteDataToDB(Database);
    }
    
    public virtual void GenerateDatabaseScript(StringCollection Script, string Separator)
    {
      // Script order follows the creation order: system-level tables, then each non-null object
      // mapper's part, then statements that write the mapping data.
      PSSystemDescription.GenerateDatabaseScript(Script, Separator);
      for (int i = 0; i < ObjectPersistenceMappers.Count; i++)
      {
        if (ObjectPersistenceMappers[i] != null)
          ((TBoldObjectSQLMapper)ObjectPersistenceMappers[i]).GenerateDatabaseScript(Script, Separator);
      }
      MappingInfo.ScriptForWriteData(Script, Separator, false);
    }
    
    public IBoldQuery GetQuery() => this.Database.GetQuery();
    
    public IBoldExecQuery GetExecQuery() => this.Database.GetExecQuery();
    
    public virtual void InvokeMemberMappersInitializeSystem()
    {
      // The two lists run in parallel: memberMappers holds one instance per class and
      // memberMapperClasses holds the matching boxed classes used for the duplicate check.
      ArrayList memberMappers = new ArrayList();
      ArrayList memberMapperClasses = new ArrayList();
      for (int i = 0; i < ObjectPersistenceMappers.Count; i++)
      {
        TBoldObjectPersistenceMapper objectMapper = ObjectPersistenceMappers[i];
        if (objectMapper == null)
          continue;
        for (int j = 0; j < objectMapper.MemberPersistenceMappers.Count; j++)
        {
          object memberMapper = objectMapper.MemberPersistenceMappers[j];
          // Only the first instance of each TBoldMemberSQLMapper class is kept; if three
          // attributes use the same mapper class, InitializeSystem runs once, on the first one met
          // in mapper order.
          if (memberMapper is TBoldMemberSQLMapper && !ContainsClass(memberMapperClasses, TObjectHelper.ClassType(memberMapper)))
          {
            memberMappers.Add(memberMapper);
            memberMapperClasses.Add(TBoxedClass.Box(TBoxedClass.cr.bfe, TObjectHelper.ClassType(memberMapper)));
          }
        }
      }
      // Initialization runs after collection is finished, in order of first appearance.
      for (int i = 0; i < memberMappers.Count; i++)
      {
        (memberMappers[i] as TBoldMemberSQLMapper).InitializeSystem(Database);
      }
    }
    
    public void OpenDatabase(bool ReadDbTypeFromDB, bool ReadMappingFromDB)
    {
      // The order matters: the mapping data read from the database is in place before the handler
      // and InitializeBoldDbType run, and the storage description is ensured last.
      try
      {
        Database.Open();
        MappingInfo.ReadDataFromDB(Database, ReadDbTypeFromDB, ReadMappingFromDB);
        TBoldPreInitializeBoldDbType handler = get_OnPreInitializeBoldDbType();
        if (handler != null)
          handler(this);
        InitializeBoldDbType();
        EnsurePSDescription();
      }
      catch (System.Exception)
      {
        // Any failure closes the database before rethrowing, so a failed open does not leave a
        // connection open.
        Database.Close();
        throw;
      }
    }
    
    public void ReleaseQuery(ref IBoldQuery aQuery)
    {
      this.Database.ReleaseQuery(ref aQuery);
    }
    
    public void ReleaseExecQuery(ref IBoldExecQuery aQuery)
    {
      this.Database.ReleaseExecQuery(ref aQuery);
    }
    
    public int TopSortedIndexForBoldDbType(int BoldDbType)
    {
      // Linear search returning the first matching index, or -1 when no TBoldObjectSQLMapper has
      // that type; non-SQL or null entries are skipped.
      int result = -1;
      for (int i = 0; i < ObjectPersistenceMappers.Count; i++)
      {
        if (ObjectPersistenceMappers[i] is TBoldObjectSQLMapper && ((TBoldObjectSQLMapper)ObjectPersistenceMappers[i]).BoldDbType == BoldDbType)
        {
          result = i;
          break;
        }
      }
      return result;
    }
    
    public object MapperForName(string Name)
    {
      if (fMappers == null)
      {
        // An empty mapper definition list throws at once instead of caching an empty table.
        if (SQLDataBaseConfig.PersistenceMappers.Count == 0)
        {
          throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
							typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit),
							"Elrevia.Eco.Internal.BoldPMConsts:sNoPMapperDefinitionsInSQLDatabaseConfig"));
        }
        fMappers = new Hashtable();
        int count = SQLDataBaseConfig.PersistenceMappers.Count;
        for (int i = 0; i < count; i++)
        {
          PersistenceMapperDefinition persistenceMapperDefinition = SQLDataBaseConfig.PersistenceMappers[i];
          Type mapperType = persistenceMapperDefinition.Mapper;
          object value;
          if (mapperType != null)
          {
            // Each mapper type is instantiated through its parameterless constructor; a definition
            // with no type throws an error naming that definition.
            value = Activator.CreateInstance(mapperType);
          }
          else
          {
            throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
								typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit),
								"Elrevia.Eco.Internal.BoldPMConsts:sNoMappingFound"), new object[]
            {
              persistenceMapperDefinition.Name
            });
          }
          // Hashtable.Add throws on a duplicate definition name.
          fMappers.Add(persistenceMapperDefinition.Name, value);
        }
      }
      // An unknown name yields null from the Hashtable indexer; the typed lookups below decide
      // whether that is an error.
      return fMappers[Name];
    }
    
    public ISingleColumnAttributemapping SingleColumnAttributeMapperForName(string Name, bool Mandatory)
    {
      // Returns null when the mapper is missing or lacks the single-column interface and Mandatory
      // is false; otherwise it throws naming the requested mapper.
      object mapper = MapperForName(Name);
      if (mapper != null && mapper is ISingleColumnAttributemapping)
      {
        return mapper as ISingleColumnAttributemapping;
      }
      if (Mandatory)
      {
        throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit),
					"Elrevia.Eco.Internal.BoldPMConsts:sNoSingleColumnMappingFound"), new object[]
        {
          Name
        });
      }
      return null;
    }
    
    public IAttributemapping AttributeMapperForName(string Name)
    {
      // Unlike the single-column lookup, a missing or wrongly typed mapper here always throws.
      object mapper = MapperForName(Name);
      if (mapper != null && mapper is IAttributemapping)
      {
        return mapper as IAttributemapping;
      }
      throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
				typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit),
				"Elrevia.Eco.Internal.BoldPMConsts:sNoMappingFound"), new object[]
      {
        Name
      });
    }
    
    private static bool ContainsClass(ArrayList classList, object memberMapperClass)
    {
      bool result = false;
      for (int i = 0; i < classList.Count; i++)
      {
        // Entries are stored boxed, so each one is unboxed before being compared with the given
        // class; the loop stops at the first match.
        result = object.Equals(TBoxedClass.UnBox(TBoxedClass.cr.bfe, classList[i]), memberMapperClass);
        if (result)
        {
          break;
        }
      }
      return result;
    }
    
    static TBoldSystemSQLMapper()
    {
      // Forces the static initializer of the Unit type visible here to run before this class is
      // first used.
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    
  }

}

}
