/*
 * Declares eleven string constants, each carrying TResourceKeyStringAttribute, plus an initializer
 * that forces Elrevia.Delphi.System and calls cmk. Reading a constant never triggers that
 * initializer, because C# copies const values into the calling code.
 */
namespace Elrevia.Eco.Internal.UndoConst
{
	
	public class Unit
	{
		
		/// <summary>
		/// Every value follows one pattern: the namespace, a colon, then the constant's own name.
		/// For example, sNameInUse holds Elrevia.Eco.Internal.UndoConst:sNameInUse. Renaming a
		/// constant leaves its value, and so its key, unchanged unless the string is edited too.
		/// </summary>
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sNameInUse = "Elrevia.Eco.Internal.UndoConst:sNameInUse";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sCannotPerformInTransaction = "Elrevia.Eco.Internal.UndoConst:sCannotPerformInTransaction";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sInvalidBlockName = "Elrevia.Eco.Internal.UndoConst:sInvalidBlockName";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sCannotMoveToTop = "Elrevia.Eco.Internal.UndoConst:sCannotMoveToTop";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sCannotMoveBlock = "Elrevia.Eco.Internal.UndoConst:sCannotMoveBlock";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sCannotRenameBlock = "Elrevia.Eco.Internal.UndoConst:sCannotRenameBlock";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sCannotMergeBlock = "Elrevia.Eco.Internal.UndoConst:sCannotMergeBlock";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sUnnamedBlockName = "Elrevia.Eco.Internal.UndoConst:sUnnamedBlockName";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sNoSuchBlock = "Elrevia.Eco.Internal.UndoConst:sNoSuchBlock";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sDependantBlocksNotAssigned = "Elrevia.Eco.Internal.UndoConst:sDependantBlocksNotAssigned";
		
		[Elrevia.Delphi.System.TResourceKeyStringAttribute()]
		public const System.String sNoBlockWithIndex = "Elrevia.Eco.Internal.UndoConst:sNoBlockWithIndex";
		
		/// <summary>
		/// This runs once, when the class is first touched other than through its constants, for
		/// example by calling cmk.
		/// </summary>
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			Unit.cmk();
		}
		
		public static void cmk()
		{
		}
	}
}
