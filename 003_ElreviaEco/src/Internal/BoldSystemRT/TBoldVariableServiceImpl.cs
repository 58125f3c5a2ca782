/*
 * Creates variables, constants and untyped collections for the object system. CreateVariable and
 * CreateConstant both build a member through TBoldMemberFactory.CreateMemberFromBoldType, from
 * rp.btw and the type info behind the classifier. A constant also gets its value and is then made
 * immutable. The two untyped factories each create an empty list and choose its duplicate mode
 * from the caller's flag. The class has no fields.
 */
using System;



using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	internal class TBoldVariableServiceImpl : IVariableFactoryService
	{

		#region Methods
		public IElement CreateVariable(IClassifier c)
		{
			IElement Result;

			// The object behind the classifier must be a TBoldElementTypeInfo for this cast to
			// succeed.
			Result = (IElement) TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw,(TBoldElementTypeInfo) Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(c));
			return Result;
		}

		public IElement CreateConstant(IClassifier c, object AsObject)
		{
			IElement Result;
			TBoldMember LocalConst;

			LocalConst = TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw,(TBoldElementTypeInfo) Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(c));
			// A null AsObject leaves the member with the value it was created with.
			if (AsObject != null)
				LocalConst.AsIElement().AsObject = AsObject;
			// The value is assigned before MakeImmutable, so the member is locked with that value
			// already in place.
			LocalConst.MakeImmutable();
			Result = (IElement) LocalConst;
			return Result;
		}

		public IObjectList CreateUntypedObjectList(bool allowDuplicates)
		{
			IObjectList Result;
			TBoldObjectList LList;

			LList = new TBoldObjectList();
			// For example, true gives bldmAllow and false gives bldmMerge.
			if (allowDuplicates)
				LList.DuplicateMode = TBoldListDupMode.bldmAllow;
			else
				LList.DuplicateMode = TBoldListDupMode.bldmMerge;
			Result = (IObjectList) LList;
			return Result;
		}

		public IElementCollection CreateUntypedElementCollection(bool allowDuplicates)
		{
			IElementCollection Result;
			TBoldMemberList LList;

			// Uses the same flag mapping as CreateUntypedObjectList, but over a TBoldMemberList
			// returned as IElementCollection.
			LList = new TBoldMemberList();
			if (allowDuplicates)
				LList.DuplicateMode = TBoldListDupMode.bldmAllow;
			else
				LList.DuplicateMode = TBoldListDupMode.bldmMerge;
			Result = (IElementCollection) LList;
			return Result;
		}

		/// <summary>
		/// TObject-style members, each delegating to TObjectHelper.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		public TClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		new public static string ClassName(TMetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TMetaClass Self, string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		public static TClass ClassParent(TMetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		new public static Type ClassInfo(TMetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TMetaClass Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(TMetaClass Self, string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(TMetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		new public object FieldAddress(string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		static TBoldVariableServiceImpl()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

		public TBoldVariableServiceImpl()
		{
		}

		#endregion

	}
}
