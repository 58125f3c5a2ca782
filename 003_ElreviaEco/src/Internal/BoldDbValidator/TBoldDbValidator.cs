/*
 * Checks a database against the model through a persistence handle; subclasses supply validate and
 * add each problem found to Remedy. Execute calls Activate, which hooks PreInitializeBoldDbType
 * into the system SQL mapper and sets the handle active. It then runs validate, logs every remedy
 * and calls DeActivate in a finally block. PreInitializeBoldDbType copies type numbers from the
 * type table into the object mappers and can add rows for mappers left at -1.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using Elrevia.Eco.Component;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Logging;
using Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB;

namespace Elrevia.Eco.Internal.BoldDbValidator
{
	public abstract class TBoldDbValidator : ComponentBase
	{
		/// <summary>
		/// Filled by GetSystemSQLMapper from the handle's default controller and cleared by
		/// DeActivate, so each activation reads the mapper again.
		/// </summary>
		internal TBoldSystemSQLMapper fSystemSQLMapper;
		/// <summary>
		/// Created in the constructor, so Remedy is never null; any entry added by validate makes
		/// Execute return false.
		/// </summary>
		internal StringCollection fRemedy;
		internal AbstractPersistenceHandleDB fPersistenceHandle;
		internal bool fEnabled;
		public abstract void validate();

		internal TBoldSystemSQLMapper GetSystemSQLMapper()
		{
			if ( fSystemSQLMapper == null ) fSystemSQLMapper = PersistenceHandle.PersistenceControllerDefault.PersistenceMapper;
			return fSystemSQLMapper;
		}

		internal void SetEnabled([In] bool value) { fEnabled = value; }

		/// <summary>
		/// Runs as the mapper callback set in Activate. It matches type-table rows to object
		/// mappers by name and logs mappers whose number is still -1. If the user agrees, it gives
		/// those mappers numbers above the highest one read and inserts them.
		/// </summary>
		internal void PreInitializeBoldDbType(TBoldSystemSQLMapper systemMapper)
		{
			TBoldObjectSQLMapper objectMapper;
			// A new database has no type table yet: no numbers to copy, and the structure validator reports it missing.
			if ( !systemMapper.Database.TableExists(TypeTableName()) ) return;
			// Both queries are taken only after the table check, so the early return has nothing
			// to release.
			IBoldQuery query = systemMapper.GetQuery();
			IBoldExecQuery execQuery = systemMapper.GetExecQuery();
			query.AssignSQLText(Elrevia.Vcl.SysUtils.Unit.Format("SELECT * FROM %s", new object[1] {TypeTableName()}));
			// With stored numbers 0, 1 and 2 this ends at 2; with an empty table it stays -1, so
			// the first new type gets 0.
			int maxBoldType = -1;
			query.Open();
			while ( !query.Eof )
			{
				int boldType = TBoxedInt16.UnBox(TBoxedInt16.cu.bfh, query.FieldByName("BOLD_TYPE").Value);
				if ( boldType > maxBoldType ) maxBoldType = boldType;
				string className = TBoxedString.UnBox(TBoxedString.ck.bex, query.FieldByName(Elrevia.Eco.Internal.BoldPMDefs.Unit.MMT_CLASSNAME_COLUMN).Value);
				bool found = false;
				int mapperCount = systemMapper.ObjectPersistenceMappers.Count;
				// Only the first mapper whose expression name matches the row's class name under
				// AnsiSameText takes the row's number; the break ends the search there.
				for ( int index = 0; index < mapperCount; index++ )
				{
					if ( systemMapper.ObjectPersistenceMappers[index] != null )
					{
						Elrevia.Delphi.System.AnsiString mapperName;
						mapperName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(systemMapper.ObjectPersistenceMappers[index].ExpressionName);
						Elrevia.Delphi.System.AnsiString tableClassName;
						tableClassName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(className);
						if ( Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(mapperName, tableClassName) )
						{
							objectMapper = (TBoldObjectSQLMapper)systemMapper.ObjectPersistenceMappers[index];
							objectMapper.BoldDbType = boldType;
							found = true;
							break;
						}
					}
				}
				// A row with no matching mapper is only logged; the row itself is left as it is.
				if ( !found ) Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().LogFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sLogDBHasClassNotInModel"), new object[2] {className, boldType}, LogType.Info);
				query.Next();
			}
			query.Close();
			bool missingFound = false;
			int count = systemMapper.ObjectPersistenceMappers.Count;
			for ( int index = 0; index < count; index++ )
			{
				objectMapper = (TBoldObjectSQLMapper)systemMapper.ObjectPersistenceMappers[index];
				// A null entry reads as 0 here, so it is skipped and never dereferenced below.
				if ( (objectMapper != null ? objectMapper.BoldDbType : 0) == -1 )
				{
					if ( !missingFound ) Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Separator();
					Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().LogFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sLogModelHasClassWithNoDBID"), new object[1] {objectMapper.ExpressionName}, LogType.Info);
					missingFound = true;
				}
			}
			// Without a missing mapper or the user's consent nothing is inserted, and those
			// mappers keep -1.
			if ( missingFound && Elrevia.Eco.Internal.BoldEnvironment.Unit.BoldEffectiveEnvironment().AskUser(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sAskCorrectMissingDBID")) )
			{
				Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Separator();
				// The insert is prepared once with named parameters and re-run for each missing
				// mapper.
				execQuery.AssignSQLText(Elrevia.Vcl.SysUtils.Unit.Format("INSERT INTO %s (%s, %s) VALUES (:%s, :%s)", new object[5] {TypeTableName(), "BOLD_TYPE", Elrevia.Eco.Internal.BoldPMDefs.Unit.CLASSNAMECOLUMN_NAME, "BOLD_TYPE", Elrevia.Eco.Internal.BoldPMDefs.Unit.CLASSNAMECOLUMN_NAME}));
				int insertCount = systemMapper.ObjectPersistenceMappers.Count;
				for ( int index = 0; index < insertCount; index++ )
				{
					objectMapper = (TBoldObjectSQLMapper)systemMapper.ObjectPersistenceMappers[index];
					if ( (objectMapper != null ? objectMapper.BoldDbType : 0) == -1 )
					{
						// Numbers follow mapper order: with maxBoldType at 2, two missing mappers
						// get 3 and then 4, each stored on the mapper before its row is inserted.
						maxBoldType++;
						objectMapper.BoldDbType = maxBoldType;
						Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().LogFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sLogAddingDBType"), new object[2] {objectMapper.BoldDbType, objectMapper.ExpressionName}, LogType.Info);
						execQuery.ParamByName("BOLD_TYPE", DbType.Int32).Value = TBoxedInteger.Box(TBoxedInteger.cm.bez, maxBoldType);
						execQuery.ParamByName(Elrevia.Eco.Internal.BoldPMDefs.Unit.CLASSNAMECOLUMN_NAME, DbType.String).Value = TBoxedString.Box(TBoxedString.ck.bex, objectMapper.ExpressionName);
						execQuery.ExecSQL();
					}
				}
			}
			systemMapper.ReleaseQuery(ref query);
			systemMapper.ReleaseExecQuery(ref execQuery);
		}

		internal IBoldDataBase GetDataBase() => PersistenceHandle.DatabaseInterface;

		/// <summary>
		/// Clears the mapper cache, then turns the handle off and releases its controller; Execute
		/// calls this even when validate throws.
		/// </summary>
		protected internal virtual void DeActivate()
		{
			fSystemSQLMapper = null;
			if ( PersistenceHandle != null )
			{
				((TBoldPersistenceHandle)PersistenceHandle).Active = false;
				PersistenceHandle.ReleasePersistenceController();
			}
		}

		protected internal virtual void SetPersistenceHandle([In] AbstractPersistenceHandleDB Value) { fPersistenceHandle = Value; }
		/// <summary>
		/// Reading SystemSQLMapper here loads the mapper if it is not yet cached, so the handle
		/// needs a default controller.
		/// </summary>
		protected internal string TypeTableName() => Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(Elrevia.Eco.Internal.BoldPMDefs.Unit.TYPETABLE_NAME, "", PersistenceHandle.SqlDatabaseConfig.SystemTablePrefix, SystemSQLMapper.SQLDataBaseConfig.MaxDbIdentifierLength);
		protected internal TBoldSystemSQLMapper SystemSQLMapper { get => GetSystemSQLMapper(); }
		protected internal IBoldDataBase DataBase { get => GetDataBase(); }
		public TBoldDbValidator() { fRemedy = new StringCollection(); }

		/// <summary>
		/// The callback is attached before the handle is set active.
		/// </summary>
		public void Activate()
		{
			SystemSQLMapper.set_OnPreInitializeBoldDbType( new TBoldPreInitializeBoldDbType(PreInitializeBoldDbType));
			((TBoldPersistenceHandle)PersistenceHandle).Active = true;
		}

		/// <summary>
		/// An exception from Activate, validate or DeActivate is caught after the finally block
		/// runs and logged as an error. It leaves the result false. A missing handle is also logged
		/// as an error and returns false.
		/// </summary>
		public bool Execute()
		{
			bool result = false;
			Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().StartLog(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sLogDatabaseValidation"));
			if ( PersistenceHandle != null )
			{
				try
				{
					try
					{
						Activate();
						validate();
						if ( Remedy.Count != 0 )
						{
							Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Separator();
							Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Log(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sLogInconsistenciesFound"), LogType.Warning);
							int remedyCount = Remedy.Count;
							for ( int index = 0; index < remedyCount; index++ )
							{
								// Each remedy is logged as its own line between two separators.
								Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Log(Remedy[index]);
							}
							Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Separator();
						}
						result = Remedy.Count == 0;
					}
					finally
					{
						DeActivate();
					}
				}
				catch (Exception ex)
				{
					Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().LogFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sLogValidationFailed"), new object[1] {ex.Message}, LogType.Error);
				}
			}
			else Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Log(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sLogCannotPerformWithoutPHandle"), LogType.Error);
			Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().EndLog();
			return result;
		}

		[Browsable(false)]
		public StringCollection Remedy { get => fRemedy; }
		[Browsable(true)]
		public AbstractPersistenceHandleDB PersistenceHandle { get => fPersistenceHandle; [param: In]set => SetPersistenceHandle(value); }
		[Browsable(true)]
		public bool Enabled { get => fEnabled; [param: In]set => SetEnabled(value); }
	}
}
