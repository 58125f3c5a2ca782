using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// Keeps the values members had when they were read from storage, for optimistic locking. Written from its
	/// callers: the system calls it before each change; TBoldOldValueHandler keeps the values in a value space.
	/// </summary>
	public abstract class TBoldAbstractOldValueHandler : TBoldSystemExtension
	{
		protected TBoldAbstractOldValueHandler(TBoldSystem System) : base(System) { }

		protected internal abstract IBoldValueSpace GetOldValues();
		public IBoldValueSpace OldValues { get { return GetOldValues(); } }

		public abstract void MemberValuePreChange(TBoldMember BoldMember);
		public abstract void MemberPersistenceStatePreChange(TBoldMember BoldMember, TBoldValuePersistenceState NewState);
		public abstract void ObjectExistenceChange(TBoldObject BoldObject);
		public abstract void ObjectExistencePersistenceStateChange(TBoldObject BoldObject, TBoldValuePersistenceState NewState);

		/// <summary>Copies the member's value into the value space, under the member's object and index.</summary>
		protected internal static void CopyMemberToValueSpace(qc Self, TBoldMember BoldMember, IBoldValueSpace ValueSpace)
		{
			IBoldValue value = NewValueInValueSpace(Self, BoldMember, ValueSpace);
			if (value != null)
				value.AssignContent(BoldMember[BoldDomainElement.TBoldDomainElementProxyMode.bdepContents]);
		}

		/// <summary>The member's entry in the value space, created empty when it has none.</summary>
		protected internal static IBoldValue NewValueInValueSpace(qc Self, TBoldMember BoldMember, IBoldValueSpace ValueSpace)
		{
			TBoldFreeStandingValueSpace freeStanding = ValueSpace as TBoldFreeStandingValueSpace;
			if (freeStanding == null)
				return null;
			TBoldFreeStandingObjectContents contents = Unit.EnsureFreeStandingObjectContents(BoldMember.OwningObject, freeStanding);
			return contents.EnsureMemberByType(BoldMember.BoldMemberRTInfo.index, BoldMember[BoldDomainElement.TBoldDomainElementProxyMode.bdepContents].get_BoxedType());
		}

		[CLSCompliant(false), ComVisible(false)]
		public class qc : TBoldSystemExtension.qd
		{
			public static qc bsj;

			public qc() { FInstanceTypeHandle = typeof(TBoldAbstractOldValueHandler).TypeHandle; }

			static qc()
			{
				bsj = new qc();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldAbstractOldValueHandler).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(TBoldSystem System) { return null; }
		}
	}

	/// <summary>Checks the objects to store against the stored ones (optimistic locking); set by persistence.</summary>
	public abstract class TBoldAbstractOptimisticLockHandler : TBoldSystemExtension
	{
		protected TBoldAbstractOptimisticLockHandler(TBoldSystem System) : base(System) { }
		/// <summary>Adds to the list the objects whose stored values the object's save depends on.</summary>
		public abstract void EnsureEnclosure(TBoldObject Obj, Elrevia.Eco.ObjectRepresentation.IObjectList Enclosure, bool ValidateOnly, ref bool ListIsEnclosure);
		/// <summary>Puts the values read of the objects to store into the precondition.</summary>
		public abstract void AddOptimisticLocks(Elrevia.Eco.ObjectRepresentation.IObjectList ObjectList, Elrevia.Eco.Internal.BoldUpdatePrecondition.TBoldOptimisticLockingPrecondition Precondition);
	}

	/// <summary>Makes the lock regions of objects for pessimistic locking; the system holds the one it is given.</summary>
	public abstract class TBoldAbstractRegionFactory
	{
		public TBoldSystem FBoldSystem;
	}

	public abstract partial class TBoldAbstractSystemPersistenceHandler
	{
		/// <summary>An object left memory; a persistence handler that keeps track of loaded objects forgets it.</summary>
		public virtual void ObjectUnLoaded(Elrevia.Eco.ObjectRepresentation.IObject obj) { }
	}

	public abstract partial class TBoldAbstractController
	{
		protected internal abstract TBoldMember GetOwningMember();
	}

	public abstract partial class TBoldListController
	{
		internal TBoldList avy;
	}

	public abstract partial class TBoldAbstractObjectReferenceController
	{
		internal TBoldObjectReference a;
	}

	public partial class TBoldSystemExtension
	{
		internal TBoldSystem a;
	}
}
