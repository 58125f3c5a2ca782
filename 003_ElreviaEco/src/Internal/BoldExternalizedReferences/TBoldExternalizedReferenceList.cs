namespace Elrevia.Eco.Internal.BoldExternalizedReferences
{
	/// <summary>
	/// References kept beside the objects they belong to; written from its one caller, the object space's start-up,
	/// which creates the list and has it manage the objects it references.
	/// </summary>
	public class TBoldExternalizedReferenceList
	{
		public bool ManageReferencedObject;
	}
}
