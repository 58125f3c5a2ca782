using System;
using System.Runtime.InteropServices;
using Elrevia.Eco;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldSqlSymbols;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldOcl;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Ocl;
using Elrevia.Data.Provider;
using Elrevia.Delphi;
using Elrevia.Vcl;

namespace Elrevia.Eco.Internal
{
	namespace BoldSystemOldValuehandler
	{

		/// <summary>
		///  Keeps track of all persisted values that is changed or deleted in a
		///  separate boldsystem - The old value handler
		/// </summary>
        public class TBoldOldValueHandler : TBoldAbstractOldValueHandler, System.IDisposable
		{
			/// <summary>
			/// Class reference for TBoldOldValueHandler; its parent link points at the class
			/// reference of TBoldAbstractOldValueHandler, so class-level queries walk up that
			/// chain.
			/// </summary>
			[System.CLSCompliantAttribute(false)]
			[System.Runtime.InteropServices.ComVisibleAttribute(false)]
			public class so : Elrevia.Eco.Internal.BoldSystem.TBoldAbstractOldValueHandler.qc
			{
				public so()
				{
					FInstanceTypeHandle = typeof(TBoldOldValueHandler).TypeHandle;
					FClassParent = Elrevia.Eco.Internal.BoldSystem.TBoldAbstractOldValueHandler.qc.bsj;
				}
				static so buv;
				/// <summary>
				/// Creating the single class reference and then forcing the handler's static
				/// constructor ensures both are initialized before either is used.
				/// </summary>
				static so()
				{
					buv = new so();
					global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldOldValueHandler).TypeHandle);
				}
				/// <summary>
				/// Virtual constructor: creating through the class reference lets callers holding
				/// only the base class reference obtain a TBoldOldValueHandler bound to the given
				/// system.
				/// </summary>
				public override Object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldSystem System) /* virtual*/
				{
					return new TBoldOldValueHandler(System);
				}

			}

			/// <summary>
			/// Free-standing value space holding the before images of changed members, keyed by
			/// object id; it is owned by this handler and released in Dispose.
			/// </summary>
			private Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingValueSpace OldValues_Ref;

			/// <summary>
			/// Exposes the owned value space through the interface; this returns null once Dispose
			/// has released it.
			/// </summary>
			protected internal override Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace GetOldValues() {
				return OldValues_Ref as Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace;
			}
			
			/// <summary> The (only) constructor is used when initializing a new
			///  TBoldOldValueHandler object.   </summary>
			///   <param name="System">  The TBoldSystem to which the new handler is
			///  to be connected; this handler will be "listening" to events
			///  from the System.ValueSpace value space.   </param>
			public TBoldOldValueHandler(Elrevia.Eco.Internal.BoldSystem.TBoldSystem System) : base(System)
			{
				// The value space starts empty, so nothing is recorded until a member of a non-new
				// object changes.
				OldValues_Ref = new Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingValueSpace();
			}

			/// <summary> Destructor  </summary>
			public virtual void  Dispose()
			{
				// Disposed_ guards against releasing the value space twice when Dispose is called
				// repeatedly.
				if (!Disposed_)
				{
					// FreeAndNil takes an Object by reference, so the field is passed through a
					// local and the cleared result is written back to the field.
					Object v_0 = OldValues_Ref as Object;
					Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref v_0);
					OldValues_Ref = v_0 as Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingValueSpace;
					Disposed_ = true;
				}
			}
			
			/// <summary> The method is called (through BoldSystem) before a member
			///  changes the value of its data.
			///  <p>
			///  Actions: The before image (a copy of) the old value is stored in
			///  "OldValues" value space, unless the object (to which the member
			///  belongs) is new in this value space, or the member already
			///  has been updated earlier, or the member is not in Current state.
			///  </p>   </summary>
			///   <param name="BoldMember">
			///  Reference to the member that is changed.
			///  </param>
			public override void  MemberValuePreChange(Elrevia.Eco.Internal.BoldSystem.TBoldMember BoldMember)/*virtual*/
			{
				// New objects have no stored value to restore, and only a member in Current state
				// still holds the stored value, so only that case takes a copy. Once the member is
				// Modified, further changes keep the first copy.
				if ((!BoldMember.OwningObject.BoldObjectIsNew) && (BoldMember.BoldPersistenceState == Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsCurrent))
				{
					// Members whose runtime info forbids old values are skipped entirely.
					if (BoldMember.BoldMemberRTInfo.CanHaveOldValue)
						Elrevia.Eco.Internal.BoldSystem.TBoldAbstractOldValueHandler.CopyMemberToValueSpace(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as so, BoldMember, OldValues);
				}
			}

			/// <summary> The method is called to handle information about that
			///  a member's state is going to change.
			///  <p>
			///  Actions: If the state is going to be changed from modified to
			///  current or invalid, the old value is removed (if there is any).
			///  </p>   </summary>
			///   <param name="BoldMember">
			///  The member whose state is about to be changed.
			///  </param>
			///   <param name="NewState">
			///  The new state (value from TBoldValuePersistenceState).
			///  </param>
			public override void  MemberPersistenceStatePreChange(Elrevia.Eco.Internal.BoldSystem.TBoldMember BoldMember, Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState NewState)/*virtual*/
			{
				// Only a Modified member can have a stored before image, so other prior states
				// need no cleanup.
				if (BoldMember.BoldPersistenceState == Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsModified)
				{
					// Going back to Current means the stored value is now the live one, and going
					// to Invalid means it will be refetched; in both cases the before image is
					// obsolete.
					if ((NewState == Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsCurrent) || (NewState == Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsInvalid))
					{
						Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingObjectContents Item = OldValues_Ref.GetFSObjectContentsByObjectId(BoldMember.OwningObject.BoldObjectLocator.BoldObjectID);
						// The owning object may have no entry yet when none of its members was
						// copied, so a missing entry is ignored.
						if (Item != null)
							Item.RemoveMemberByIndex(BoldMember.BoldMemberRTInfo.index);
					}
				}
			}

			/// <summary> The method is called before an object's existence changes.
			///  <p>
			///  Actions: none.
			///  </p>   </summary>
			///   <param name="BoldObject">
			///  The object that is about to have its existence changed.
			///  </param>
			public override void  ObjectExistenceChange(Elrevia.Eco.Internal.BoldSystem.TBoldObject BoldObject)/*virtual*/
			{
				
			}

			/// <summary> The method is called to register information about that
			///  an object's state is going to change.
			///  <p>
			///  Actions: none.
			///  </p>   </summary>
			///   <param name="BoldObject">
			///  The object whose state is about to be changed.
			///  </param>
			///   <param name="NewState">
			///  The new state (value from TBoldValuePersistenceState).
			///  </param>
			public override void  ObjectExistencePersistenceStateChange(Elrevia.Eco.Internal.BoldSystem.TBoldObject BoldObject, Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState NewState)/*virtual*/
			{
				
			}
			
			/// <summary>
			/// Forces the unit's static initialization before any handler instance is used.
			/// </summary>
			static TBoldOldValueHandler()
			{
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			}
		}
	}
}
