using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.DefaultImpl;
using Elrevia.Eco.MoldModelProvider;

namespace Elrevia.Eco.Internal.BoldPersistenceHandleFile
{
	/// <summary>
	/// A handle whose controller keeps the objects in one file: the file's name, whether the file's contents are
	/// kept between fetches, and the model that the file's objects belong to. Written from its callers: the XML
	/// file handle that derives from it, and the file handle's interface that the persistence mapper sets it
	/// through.
	/// </summary>
	public abstract class TBoldAbstractPersistenceHandleFile : TBoldPersistenceHandle, IMoldModelConsumer, IPersistenceHandleFileImpl
	{
		internal string fFileName;
		internal bool fCacheData = true;
		internal IMoldModelProvider fBoldModel;

		/// <summary>A setting that the controller was made with can't change under an open file.</summary>
		internal void CheckInactive(string Context)
		{
			if (Active)
				throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sCannotSetPropertyOnActiveHandle"), new object[] { GetType().Name, Context });
		}

		public string FileName
		{
			get { return fFileName; }
			set
			{
				if (value != fFileName)
				{
					CheckInactive("FileName");
					ReleasePersistenceController();
					fFileName = value;
				}
			}
		}

		public bool CacheData
		{
			get { return fCacheData; }
			set
			{
				if (value != fCacheData)
				{
					CheckInactive("CacheData");
					ReleasePersistenceController();
					fCacheData = value;
				}
			}
		}

		public IMoldModelProvider BoldModel
		{
			get { return fBoldModel; }
			set
			{
				if (value != fBoldModel)
				{
					ReleasePersistenceController();
					fBoldModel = value;
				}
			}
		}

		public void ConsumeModel(IMoldModelProvider Model)
		{
			BoldModel = Model;
		}
	}
}
