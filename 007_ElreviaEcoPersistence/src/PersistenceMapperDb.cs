using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Internal.DefaultImpl;

namespace Elrevia.Eco.Persistence
{
	/// <summary>
	/// Handles persistence of objects in a database.
	/// </summary>
	public abstract class PersistenceMapperDb : PersistenceMapper
	{
		#region Internal properties

		/// <summary>
		/// Internal property. Do not use.
		/// </summary>
		protected internal abstract IPersistenceHandleDbImpl PersistenceHandleDb { get;}

		/// <summary>
		/// Internal method. Overrides PersistenceMapper.PersistenceHandle.
		/// </summary>
		protected sealed override IPersistenceHandleImpl PersistenceHandle
		{
			// Every database mapper exposes its handle through PersistenceHandleDb, and the sealed
			// override keeps subclasses from changing that.
			[DebuggerStepThrough()]
			get {return PersistenceHandleDb;}
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets if the handle is active.
		/// </summary>
		[Browsable(false)]
		public bool Active
		{
			// Active is passed straight to the handle, so the mapper keeps no state of its own.
			[DebuggerStepThrough()] get {return PersistenceHandle.Active;}
			[DebuggerStepThrough()] set {PersistenceHandle.Active = value;}
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Creates missing tables in a database.
		/// </summary>
		public void CreateDataBaseSchema()
		{
			// Only missing tables are created. How unknown existing tables are treated is decided
			// by the handle.
			PersistenceHandleDb.CreateDataBaseSchema();
		}

		/// <summary>
		/// Creates missing tables in a database.
		/// </summary>
		/// <param name="ignoreUnknownTables">If true, existing tables unknown to ECO will be ignored.</param>
		public void CreateDataBaseSchema(bool ignoreUnknownTables)
		{
			// When ignoreUnknownTables is true, existing tables that ECO does not know are left
			// alone.
			PersistenceHandleDb.CreateDataBaseSchema(ignoreUnknownTables);
		}

		/// <summary>
		/// Returns an instance of an IDBEvolutor interface for this handle.
		/// </summary>
		public IDBEvolutor GetEvolutor()
		{
			// A new evolutor is built for this mapper's database handle on each call.
			return CoreGate.CreateDbEvolutor(PersistenceHandleDb);
		}
		
		#endregion

		#region Design Time properties

		/// <summary>
		///  Gets the properties of the SQL database.
		/// </summary>
		[LocalizableCategory("sCategoryPersistence")]
		[LocalizableDescription("sPropertySqlDatabaseConfig")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SqlDatabaseConfig SqlDatabaseConfig
		{
			// The property is read-only, but Content serialization lets the designer save the
			// members of the config object.
			[DebuggerStepThrough()] get {return PersistenceHandleDb.SqlDatabaseConfig;}
		}

		/// <summary>
		///  Gets or sets the granularity of the clock log in the database.
		/// </summary>
		[LocalizableCategory("sCategoryVersioning")]
		[LocalizableDescription("sPropertyClockLogGranularity")]
		public string ClockLogGranularity
		{
			// The value is passed straight to the handle without checks here.
			[DebuggerStepThrough()] get {return PersistenceHandleDb.ClockLogGranularity;}
			[DebuggerStepThrough()] set {PersistenceHandleDb.ClockLogGranularity = value;}
		}

		/// <summary>
		///  Gets or sets if persistence should store information in the database so
		///   that it can be evolved.
		/// </summary>
		[Browsable(false)]
		[LocalizableCategory("sCategoryEvolution")]
		[LocalizableDescription("sPropertyEvolutionSupport")]
		public bool EvolutionSupport
		{
			// This property is hidden from the property grid but can still be set in code.
			[DebuggerStepThrough()] get {return PersistenceHandleDb.EvolutionSupport;}
			[DebuggerStepThrough()] set {PersistenceHandleDb.EvolutionSupport = value;}
		}

		#endregion
	}
}
