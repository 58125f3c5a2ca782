using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using Elrevia.Eco.Internal.DefaultImpl;

namespace Elrevia.Eco.Persistence
{
	/// <summary>
	/// Handles persistence of objects in a database.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(PersistenceMapperRenverel), "Elrevia.Eco.Persistence.PersistenceMapperRenverel.bmp")]
	[Designer("Elrevia.Eco.Persistence.Design.RenverelPersistenceHandleDesigner, Elrevia.Eco.Handles.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class PersistenceMapperRenverel: PersistenceMapperDb
	{
		#region Variables
		/// <summary>
		/// The Renverel handle is created once per mapper and is never replaced.
		/// </summary>
		private IPersistenceHandleRenverelImpl persistenceHandle = CoreGate.CreatePersistenceHandleRenverel();
		#endregion

		#region Internal properties

		/// <summary>
		/// Internal method. Overrides PersistenceMapperDb.PersistenceHandleDb.
		/// </summary>
		protected internal sealed override IPersistenceHandleDbImpl PersistenceHandleDb {[DebuggerStepThrough()] get {return persistenceHandle;}}

		#endregion

		#region Design Time properties

		/// <summary>
		///  Gets or sets the RenverelConnection component to use to connect to the database server.
		/// </summary>
		[LocalizableCategory("sCategoryPersistence")]
		[LocalizableDescription("sPropertyConnection")]
		public Elrevia.Data.Provider.RenverelConnection Connection
		{
			// The connection is stored on the handle. The mapper keeps no separate reference to
			// it.
			[DebuggerStepThrough()] get {return persistenceHandle.Connection;}
			[DebuggerStepThrough()] set {persistenceHandle.Connection = value;}
		}

		#endregion
	}
}
