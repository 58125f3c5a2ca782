/*
 * Ties a persistence handle to a model provider and a SQL configuration, and builds a
 * TBoldPersistenceControllerDefault from them; subclasses supply the database through
 * GetDataBaseInterface. Activating the handle opens the controller's database, passing
 * EvolutionSupport as the read-mapping flag, and deactivating it closes that database.
 * CreateDataBaseSchema needs an inactive handle and works through its own temporary mapper. The
 * current-time callback and the clock granularity live on the handle and are copied into the
 * mapper only when a controller is created. The granularity is read and written as text in the
 * form hours:minutes:seconds.milliseconds.
 */
namespace Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Elrevia.Eco.Logging;
	using Elrevia.Eco.Persistence.Configuration;
	using Elrevia.Eco.Internal.BoldDBInterfaces;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldPersistenceController;
	using Elrevia.Eco.Internal.BoldPersistenceControllerDefault;
	using Elrevia.Eco.Internal.BoldPersistenceHandle;
	using Elrevia.Eco.Internal.BoldPMappers;
	using Elrevia.Eco.Internal.BoldPMappersDefault;
	using Elrevia.Eco.Internal.BoldPMappersSQL;
	using Elrevia.Eco.Internal.BoldPSParams;
	using Elrevia.Eco.Internal.BoldPSParamsSQL;
	using Elrevia.Eco.Internal.DefaultImpl;
	
	/// <remarks>
	/// <para>
	/// Specifies a database to connect to and the parameters needed to
	/// access it; a SqlDatabaseConfig must be supplied.
	/// </para>
	/// <para>
	/// BoldModel specifies the model that the database is used with.
	/// </para>
	/// </remarks>
	/// <seealso cref="TBoldPersistenceHandle" />
	public abstract partial class AbstractPersistenceHandleDB : Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle, Elrevia.Eco.Internal.BoldPersistenceHandle.IMoldModelConsumer, Elrevia.Eco.Internal.DefaultImpl.IPersistenceHandleDbImpl, Elrevia.Eco.Internal.DefaultImpl.IPersistenceHandleImpl
	{
		/// <summary>
		/// Log type attached to the message written when schema generation is aborted.
		/// </summary>
		private const LogType ErrorLogType = (LogType)3;
		
		/// <summary>
		/// Changed only through SetBoldModel, which releases the current controller first.
		/// </summary>
		internal MoldModelProvider.IMoldModelProvider fBoldModel;
		internal Elrevia.Eco.Internal.BoldDefs.GetTimeEvent fOnGetCurrentTime;
		/// <summary>
		/// Copied into a controller's mapper only at creation, so a later change does not reach an
		/// existing controller.
		/// </summary>
		internal TimeSpan fClockLogGranularity;
		internal bool fEvolutionSupport;
		internal bool fIgnoreUnknownTables;
		
		/// <summary>
		/// Handed as a TBoldGetDatabaseEvent delegate to both the controller and the schema mapper
		/// created by this class.
		/// </summary>
		protected internal abstract Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataBase GetDataBaseInterface();
		
		[Browsable(false)]
		public SqlDatabaseConfig SqlDatabaseConfig
		{
			get {return get_SQLDatabaseConfig();}
		}
		
		public void ConsumeModel(MoldModelProvider.IMoldModelProvider Model)
		{
			BoldModel = Model;
		}
		
		/// <summary>
		/// Assigning the same provider again does nothing. Otherwise ReleasePersistenceController
		/// runs before the new provider is stored, because the existing controller was built from
		/// the old provider's MoldModel.
		/// </summary>
		internal void SetBoldModel(MoldModelProvider.IMoldModelProvider Value)
		{
			if ((object)fBoldModel != (object)Value)
			{
				ReleasePersistenceController();
				fBoldModel = Value;
			}
		}
		
		/// <summary>
		/// Throws InvalidCastException if PersistenceController holds a controller of another type.
		/// </summary>
		internal TBoldPersistenceControllerDefault GetPersistenceControllerDefault()
		{
			return (TBoldPersistenceControllerDefault)PersistenceController;
		}
		
		/// <summary>
		/// Installed as OnPreparePSParams during CreateDataBaseSchema, so the flag given to that
		/// call reaches the SQL parameters. The parameters must be TBoldPSSQLParams or the cast
		/// throws.
		/// </summary>
		internal void ApplyIgnoreUnknownTables(TBoldPSParams PSParams)
		{
			((TBoldPSSQLParams)PSParams).IgnoreUnknownTables = fIgnoreUnknownTables;
		}
		
		internal void AssertHasModel(string Context)
		{
			string message;
			object[] args;
			
			if (BoldModel == null)
			{
				message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sImpossibleWithoutModel");
				args = new object[2];
				args[0] = GetType().Name;
				args[1] = Context;
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(message, args);
			}
		}
		
		/// <summary>
		/// Reading controller.PersistenceMapper builds the mapper at once, so the time callback and
		/// granularity are set before the controller is returned. GetDataBaseInterface is passed as
		/// a delegate and is not called here.
		/// </summary>
		protected internal override TBoldPersistenceController CreatePersistenceController()
		{
			AssertHasModel("CreatePersistenceController");
			TBoldPersistenceControllerDefault controller;
			controller = new Elrevia.Eco.Internal.BoldPersistenceControllerDefault.TBoldPersistenceControllerDefault(BoldModel.MoldModel, SqlDatabaseConfig, new TBoldGetDatabaseEvent(GetDataBaseInterface));
			controller.PersistenceMapper.set_OnGetCurrentTime(fOnGetCurrentTime);
			controller.PersistenceMapper.ClockLogGranularity = fClockLogGranularity;
			return controller;
		}
		
		/// <summary>
		/// Opens or closes only when the requested state differs from Active. If OpenDatabase
		/// throws, base.SetActive is never reached and the handle stays inactive.
		/// </summary>
		protected internal override void SetActive(bool Value)
		{
			if (Value != Active)
			{
				if (Value)
					PersistenceControllerDefault.OpenDatabase(get_EvolutionSupport());
				else
					PersistenceControllerDefault.CloseDataBase();
			}
			base.SetActive(Value);
		}
		
		protected internal virtual void AssertSQLDatabaseconfig(string Context)
		{
			if (SqlDatabaseConfig == null)
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sSQLConfigMissing"), new object[]{GetType().Name, Context});
		}
		
		public AbstractPersistenceHandleDB()
		{
		}
		
		[Browsable(false)]
		public TBoldPersistenceControllerDefault PersistenceControllerDefault
		{
			get {return GetPersistenceControllerDefault();}
		}
		
		/// <summary>
		/// Creates the necessary structures in the database based on
		/// the model and the database settings.
		/// </summary>
		public void CreateDataBaseSchema()
		{
			CreateDataBaseSchema(false);
		}
		
		/// <summary>
		/// Creates the necessary structures in the database based on
		/// the model and the database settings.
		/// </summary>
		public void CreateDataBaseSchema(bool IgnoreUnknownTables)
		{
			TBoldSystemDefaultMapper mapper;
			Exception E;
			
			fIgnoreUnknownTables = IgnoreUnknownTables;
			if (!SqlDatabaseConfig.ConfigValid)
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sSQLConfigEmpty"), new object[]{GetType().Name,
				Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sCreateSchema")});

			if (Active)
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sActionNotAllowedOnActiveHandle"), new object[]{Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sGenerateDatabaseSchema")});

			AssertHasModel("CreateDataBaseSchema");
			AssertSQLDatabaseconfig(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sGenerateDatabaseSchema"));
			
			// The schema work uses this temporary mapper, never the handle's controller, so no
			// controller is created or opened here.
			mapper = new TBoldSystemDefaultMapper(BoldModel.MoldModel, SqlDatabaseConfig, new TBoldGetDatabaseEvent(GetDataBaseInterface), false);
			mapper.Initialize(BoldModel.MoldModel);
			try
			{
				try
				{
					Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().StartLog(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sGenerateDatabaseSchema"));
					mapper.OpenDatabase(false, false);
					// Set after opening and before CreatePersistentStorage, so
					// ApplyIgnoreUnknownTables is in place for that call.
					mapper.set_OnPreparePSParams(new Elrevia.Eco.Internal.BoldPMappers.TBoldPreparePSParams(ApplyIgnoreUnknownTables));
					((TBoldSystemSQLMapper)mapper).CreatePersistentStorage();
					Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().EndLog();
				}
				catch (Exception ex)
				{
					// The abort is logged with the exception message under ErrorLogType, and then
					// the original exception is rethrown.
					Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = ex;
					E = ex;
					Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().LogFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sSchemaGenerationAborted"), new object[]{E.Message}, ErrorLogType);
					throw;
				}
			}
			finally
			{
				// Runs whether generation succeeded or failed, so the temporary mapper is always
				// closed and freed.
				mapper.CloseDataBase();
				mapper.Free();
			}
		}
		
		[Browsable(false)]
		public IBoldDataBase DatabaseInterface
		{
			get {return GetDataBaseInterface();}
		}
		
		[Browsable(false)]
		public MoldModelProvider.IMoldModelProvider BoldModel
		{
			get {return fBoldModel;}
			set {this.SetBoldModel(value);}
		}
		
		/// <summary>
		/// Only the Hours, Minutes, Seconds and Milliseconds components are printed, without
		/// padding. For example, 1 h 30 min 0.5 s prints as 1:30:0.500, and 25 hours prints as
		/// 1:0:0.0 because Days is dropped.
		/// </summary>
		public string get_ClockLogGranularity()
		{
			ushort time;
			ushort time2;
			ushort time3;
			ushort time4;
			string TimeFormat;
			object[] argumentList;
			
			time = (ushort)fClockLogGranularity.Hours;
			time2 = (ushort)fClockLogGranularity.Minutes;
			time3 = (ushort)fClockLogGranularity.Seconds;
			time4 = (ushort)fClockLogGranularity.Milliseconds;
			TimeFormat = "%d:%d:%d.%d";
			argumentList = new object[4];
			argumentList[0] = time;
			argumentList[1] = time2;
			argumentList[2] = time3;
			argumentList[3] = time4;
			return Elrevia.Vcl.SysUtils.Unit.Format(TimeFormat, argumentList);
		}
		
		/// <summary>
		/// Each ReadTimePart call takes one part off the front of input, so 1:30:0.500 yields 1,
		/// 30, 0 and 500. The field is assigned only at the end, so a malformed string throws and
		/// leaves the previous span in place.
		/// </summary>
		public void set_ClockLogGranularity(string Value)
		{
			string input;
			
			input = Value;
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(input, "") == 0)
				fClockLogGranularity = new TimeSpan(0L);
			else
			{
				ushort hours;
				ushort minutes;
				ushort seconds;
				ushort milliseconds;
				
				hours = (ushort)ReadTimePart(this, ref input, ":");
				minutes = (ushort)ReadTimePart(this, ref input, ":");
				seconds = (ushort)ReadTimePart(this, ref input, ".");
				milliseconds = (ushort)ReadTimePart(this, ref input, "");
				fClockLogGranularity = new TimeSpan(0, hours, minutes, seconds, milliseconds);
			}
		}
		
		public bool get_EvolutionSupport()
		{
			return fEvolutionSupport;
		}
		
		/// <summary>
		/// Rejected while active because SetActive reads the flag only at the moment the database
		/// is opened.
		/// </summary>
		public void set_EvolutionSupport(bool Value)
		{
			if (Value != fEvolutionSupport)
			{
				if (Active)
					throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sCannotSetPropertyOnActiveHandle"), new object[]{GetType().Name});
				fEvolutionSupport = Value;
			}
		}
		
		/// <summary>
		/// Synchronized, so this accessor and its setter lock on the handle instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Elrevia.Eco.Internal.BoldDefs.GetTimeEvent get_OnGetCurrentTime()
		{
			return fOnGetCurrentTime;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetCurrentTime(Elrevia.Eco.Internal.BoldDefs.GetTimeEvent Value)
		{
			fOnGetCurrentTime = Value;
		}
		
		/// <summary>
		/// Holds a single callback: adding replaces any current one, and removing clears it only if
		/// the same delegate instance is current.
		/// </summary>
		[Browsable(false)]
		public event Elrevia.Eco.Internal.BoldDefs.GetTimeEvent OnGetCurrentTime
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnGetCurrentTime(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnGetCurrentTime() == (object)value)
					set_OnGetCurrentTime(null);
			}
		}
		
		static AbstractPersistenceHandleDB()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		/// <summary>
		/// Both accessors forward to the inherited Active property.
		/// </summary>
		public bool get_Active()
		{
			return base.Active;
		}
		
		public void set_Active(bool Value)
		{
			base.Active = Value;
		}
		
		/// <summary>
		/// Reads the integer before Separator and removes it and the separator from Input; with an
		/// empty Separator the whole remainder is read. Positions are 1-based, so a separator that
		/// is missing or at position 1 gives less than 2, meaning a missing or empty part, and
		/// throws.
		/// </summary>
		private static int ReadTimePart(AbstractPersistenceHandleDB Handle, ref string Input, string Separator)
		{
			int separatorPos;
			int part;
			object[] args;
			
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Separator, "") != 0)
			{
				separatorPos = Elrevia.Delphi.System.Unit.Pos(Separator, Input);
				if (separatorPos < 2)
				{
					args = new object[1];
					args[0] = Handle.GetType().Name;
					throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sTimeStringNotWellFormed"), args);
				}
			}
			else
			{
				// Points one past the end, so the copy takes all the remaining text as the final
				// part.
				separatorPos = (Input == null ? 0 : Input.Length) + 1;
			}
			// -1 is the fallback for text that is not an integer, so such text, and a literal -1,
			// raise the well-formedness error.
			part = Elrevia.Vcl.SysUtils.Unit.StrToIntDef(Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Input, 1, separatorPos - 1), -1);
			if (part == -1)
			{
				args = new object[1];
				args[0] = Handle.GetType().Name;
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sTimeStringNotWellFormed"), args);
			}
			// Drops the part and its separator; after the hours are read, 1:30:0.500 becomes
			// 30:0.500.
			Input = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Input, separatorPos + 1, int.MaxValue);
			return part;
		}
	}
}
