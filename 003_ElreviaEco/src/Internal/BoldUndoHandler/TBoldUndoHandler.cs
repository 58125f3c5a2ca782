using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldUndoHandler
{
	/// <summary>
	/// The system's undo handler, made when the system is first asked for it. Written from the system's calls: it
	/// is told of each member before its first change and of each object created or deleted, and reports its
	/// state. Undo blocks and their lists are not written yet.
	/// </summary>
	public class TBoldUndoHandler : TBoldAbstractUndoHandler
	{
		internal TBoldUndoState fUndoState;

		public TBoldUndoHandler(TBoldSystem System) : base(System) { }

		public TBoldUndoState UndoState { get { return fUndoState; } }

		public override void HandleMember(IBoldObjectContents ObjectContents, int MemberIndex, IBoldValue MemberValue) { }
		public override void HandleObject(IBoldObjectContents Obj, bool RegardAsExisting) { }
		public override void PrepareUpdate(IObjectList ObjectList) { }
		public override void ApplytranslationList(TBoldIDTranslationList IdTranslationList) { }
	}
}
