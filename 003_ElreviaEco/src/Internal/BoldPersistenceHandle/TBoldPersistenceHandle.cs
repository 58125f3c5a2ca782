using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldPersistenceController;

namespace Elrevia.Eco.Internal.BoldPersistenceHandle
{
	/// <summary>
	/// What the object space is given to reach its store: it makes the persistence controller on first use and
	/// holds it until the handle's model or settings change. Written from its callers: the file and database
	/// handles that derive from it, and the eco space that activates it and takes its controller.
	/// </summary>
	public abstract class TBoldPersistenceHandle : System.IDisposable
	{
		internal TBoldPersistenceController fPersistenceController;
		internal bool fActive;

		protected internal abstract TBoldPersistenceController CreatePersistenceController();

		internal TBoldPersistenceController GetPersistenceController()
		{
			if (fPersistenceController == null)
				fPersistenceController = CreatePersistenceController();
			return fPersistenceController;
		}

		/// <summary>The controller made for the old model or settings is let go; the next use makes a new one.</summary>
		protected internal void ReleasePersistenceController()
		{
			if (fPersistenceController != null)
			{
				Active = false;
				(fPersistenceController as System.IDisposable)?.Dispose();
				fPersistenceController = null;
			}
		}

		protected internal virtual void SetActive(bool Value)
		{
			fActive = Value;
		}

		public TBoldPersistenceController PersistenceController => GetPersistenceController();

		public bool Active
		{
			get { return fActive; }
			set { SetActive(value); }
		}

		public virtual void Dispose()
		{
			ReleasePersistenceController();
		}

		public static string ClassName(ClassReference Self) => TObjectHelper.ClassName(Self);
	}
}
