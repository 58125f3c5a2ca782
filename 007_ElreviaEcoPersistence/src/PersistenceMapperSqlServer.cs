using System.Data.SqlClient;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using Elrevia.Eco.Internal.DefaultImpl;

namespace Elrevia.Eco.Persistence
{
	/// <summary>
	/// Handles persistence of objects in a MS SQL Server database.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(PersistenceMapperSqlServer), "Elrevia.Eco.Persistence.PersistenceMapperSqlServer.bmp")]
	[Designer("Elrevia.Eco.Persistence.Design.SqlServerPersistenceHandleDesigner, Elrevia.Eco.Handles.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class PersistenceMapperSqlServer: PersistenceMapperDb
	{
		#region Variables
		/// <summary>
		/// The SQL Server handle is created once per mapper and is never replaced.
		/// </summary>
		private IPersistenceHandleSqlImpl persistenceHandle = CoreGate.CreatePersistenceHandleSqlServer();
		#endregion

		#region Internal properties

		/// <summary>
		/// Internal method. Overrides PersistenceMapperDb.PersistenceHandleDb.
		/// </summary>
		protected internal sealed override IPersistenceHandleDbImpl PersistenceHandleDb {[DebuggerStepThrough()] get {return persistenceHandle;}}

		#endregion

		#region Design Time properties

		/// <summary>
		///  Gets or sets the SqlConnection component to use to connect to the database server.
		/// </summary>
		[LocalizableCategory("sCategoryPersistence")]
		[LocalizableDescription("sPropertyConnection")]
		public SqlConnection Connection
		{
			// The connection is stored on the handle. The mapper keeps no separate reference to
			// it.
			[DebuggerStepThrough()] get {return persistenceHandle.Connection;}
			[DebuggerStepThrough()] set {persistenceHandle.Connection = value;}
		}

		#endregion
	}
}
