namespace Elrevia.Eco.Internal.BoldPersistenceController
{
	/// <summary>
	/// What stores the object space's objects; the system holds one, or none when it keeps its objects in memory
	/// only. Written from the object space's calls; the controllers that store objects come with persistence.
	/// </summary>
	public abstract class TBoldPersistenceController
	{
		/// <summary>Whether an update writes every member of an object, not only the changed ones.</summary>
		public bool UpdateWholeObjects;
	}
}
