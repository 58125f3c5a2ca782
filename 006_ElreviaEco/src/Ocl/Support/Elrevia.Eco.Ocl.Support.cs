/*
 * These types describe OCL types. IOclTypeFactory maps a UML classifier to an IOclType, which
 * links back to its classifier through UMLType and to related collection and element types.
 * IOclOperation gives its formal parameters as IOclType entries.
 */
namespace Elrevia.Eco.Ocl.Support
{
	public interface IOclOperation
	{
		IOclTypeCollection FormalParameters { get; }

		string Name { get; }
		bool IsDotNotation { get; }
		bool IsPostFix { get; }
	}

	/// <summary>
	/// This is a read-only list reached by index from 0 to Count - 1; it offers no name lookup.
	/// </summary>
	public interface IOclTypeCollection
	{
		IOclType this[int index] { get; }
		int Count { get; }
	}

	public interface IOclOperationCollection
	{
		IOclOperation this[int index] { get; }
		int Count { get; }
	}

	public interface IOclTypeFactory
	{
		Elrevia.Eco.Ocl.Support.IOclType TypeForClassifier(Elrevia.Eco.UmlRt.IClassifier classifier);
		Elrevia.Eco.Ocl.Support.IOclType TypeType { get; }
	}

	public interface IOclType
	{
		Elrevia.Eco.Ocl.Support.IOclType CollectionType { get; }

		Elrevia.Eco.Ocl.Support.IOclType ElementType { get; }

		Elrevia.Eco.UmlRt.IClassifier UMLType { get; }

		string Name();

		bool IsListType();

		bool IsObjectListType();

		bool IsObjectType();

		bool IsPrimitiveType();

		bool ConformsTo(IOclType oclType);
	}
}
