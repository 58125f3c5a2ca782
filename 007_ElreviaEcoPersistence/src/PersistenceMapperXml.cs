/*
 * A designer component that persists objects to an XML file; each property forwards to a file
 * handle created with the mapper, which also serves as the base class's PersistenceHandle.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using Elrevia.Eco.Internal.DefaultImpl;

namespace Elrevia.Eco.Persistence
{
	/// <summary>
	/// Handles persistence of objects in XML.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(PersistenceMapperXml), "Elrevia.Eco.Persistence.PersistenceMapperXml.bmp")]
	public class PersistenceMapperXml: PersistenceMapper
	{
		#region Variables
		/// <summary>
		/// Created once at construction and never replaced, so every setting made through the
		/// properties reaches the same handle.
		/// </summary>
		private IPersistenceHandleFileImpl persistenceHandle = CoreGate.CreatePersistenceHandleFileXML();
		#endregion

		#region Internal properties
		protected sealed override IPersistenceHandleImpl PersistenceHandle {[DebuggerStepThrough()] get {return persistenceHandle;}}
		#endregion

		#region Design Time properties
		[LocalizableCategory("sCategoryPersistence")]
		[LocalizableDescription("sPropertyFileName")]
		[Editor("System.Windows.Forms.Design.FileNameEditor", "System.Drawing.Design.UITypeEditor")]
		public string FileName
		{
			[DebuggerStepThrough()] get {return persistenceHandle.FileName;}
			[DebuggerStepThrough()] set {persistenceHandle.FileName = value;}
		}

		[LocalizableCategory("sCategoryPersistence")]
		[LocalizableDescription("sPropertyCacheData")]
		public Boolean CacheData
		{
			// Forwarded like FileName; the mapper keeps no copy of the setting.
			[DebuggerStepThrough()] get {return persistenceHandle.CacheData;}
			[DebuggerStepThrough()] set {persistenceHandle.CacheData = value;}
		}
		#endregion
	}
}
