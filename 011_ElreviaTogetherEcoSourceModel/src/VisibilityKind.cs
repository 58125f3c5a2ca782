namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for VisibilityKind.
	/// </summary>
	public enum VisibilityKind {
		/// <summary>
		/// The numeric values are shown, so reordering changes any stored numbers.
		/// </summary>
		Public, // 0
		Protected, // 1
		Friend, // 2
		Package, // 3
		Private, // 4
		// The names the performers (010) read the kinds by; NONE is no visibility given.
		PUBLIC = Public,
		PROTECTED = Protected,
		PACKAGE = Package,
		PRIVATE = Private,
		NONE = 5
	};
}
