using System;
using System.Reflection;
using Elrevia.Eco.Services;
using Elrevia.Data.Common;
using Elrevia.Eco.UmlRt;
using Elrevia.Data.Schema;
using Elrevia.Eco.Persistence;

using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.PersistenceConst;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	/// <summary>
	/// Registers the built-in .NET value types with the system type info and hands out the
	/// resulting data types. Each type is paired with a boxed default value: zero, false, a space
	/// character, an empty string, DateTime.MinValue or TimeSpan.Zero.
	/// </summary>
	public class TBoldPredefinedTypes : IEcoPredefinedTypes
	{
		#region Fields
		internal IDataType fByteType;
		internal IDataType fInt16Type;
		internal IDataType fInt64Type;
		internal IDataType fSingleType;
		internal IDataType fCharType;
		internal IDataType fDecimalType;
		internal IDataType fInt32Type;
		internal IDataType fDoubleType;
		internal IDataType fBooleanType;
		internal IDataType fStringType;
		internal IDataType fDateTimeType;
		internal IDataType fTimeSpanType;
		private TBoldNilTypeInfo fNullType;
		private TBoldSystemTypeInfo fSystemTypeInfo;
		#endregion

		#region Properties
		public IDataType Byte
		{
			get
			{
				return fByteType;
			}
		}

		public IDataType Int16
		{
			get
			{
				return fInt16Type;
			}
		}

		public IDataType Int32
		{
			get
			{
				return fInt32Type;
			}
		}

		public IDataType Int64
		{
			get
			{
				return fInt64Type;
			}
		}

		public IDataType Single
		{
			get
			{
				return fSingleType;
			}
		}

		public IDataType Double
		{
			get
			{
				return fDoubleType;
			}
		}

		public IDataType Boolean
		{
			get
			{
				return fBooleanType;
			}
		}

		public IDataType Char
		{
			get
			{
				return fCharType;
			}
		}

		public IDataType Decimal
		{
			get
			{
				return fDecimalType;
			}
		}

		public IDataType String_
		{
			get
			{
				return fStringType;
			}
		}

		public IDataType DateTime
		{
			get
			{
				return fDateTimeType;
			}
		}

		public IDataType TimeSpan
		{
			get
			{
				return fTimeSpanType;
			}
		}

		public IClass NullType
		{
			get
			{
				return fNullType as IClass;
			}
		}

		public IClass RootClassType
		{
			get
			{
				return fSystemTypeInfo.RootClassTypeInfo as IClass;
			}
		}
		#endregion

		#region Methods
		public TBoldPredefinedTypes(TBoldSystemTypeInfo SystemTypeInfo)
		{
			// GetEnsuredAttributeType is called with a name, a runtime type and a default, so
			// calling it again for a name that already exists is expected to reuse that entry.
			// Every result goes through an as-cast, so a registration that is not an IDataType
			// leaves its field null.
			fByteType = SystemTypeInfo.GetEnsuredAttributeType("System.Byte",TBoxedByte.MetaType(TBoxedByte.cz.bfm),(Object) TBoxedByte.Box(TBoxedByte.cz.bfm, (byte) 0)) as IDataType;
			fInt16Type = SystemTypeInfo.GetEnsuredAttributeType("System.Int16",TBoxedInt16.MetaType(TBoxedInt16.cu.bfh),(Object) TBoxedInt16.Box(TBoxedInt16.cu.bfh, (short) 0)) as IDataType;
			fInt32Type = SystemTypeInfo.GetEnsuredAttributeType("System.Int32", TBoxedInteger.MetaType(TBoxedInteger.cm.bez), (Object) TBoxedInteger.Box(TBoxedInteger.cm.bez, 0)) as IDataType;
			fInt64Type = SystemTypeInfo.GetEnsuredAttributeType("System.Int64",TBoxedInt64.MetaType(TBoxedInt64.cv.bfi),(Object) TBoxedInt64.Box(TBoxedInt64.cv.bfi, (long) 0)) as IDataType;
			fSingleType = SystemTypeInfo.GetEnsuredAttributeType("System.Single",TBoxedSingle.MetaType(TBoxedSingle.cw.bfj),(Object) TBoxedSingle.Box(TBoxedSingle.cw.bfj, (float) 0)) as IDataType;
			fDoubleType = SystemTypeInfo.GetEnsuredAttributeType("System.Double",TBoxedFloat.MetaType(TBoxedFloat.ct.bfg),(Object) TBoxedFloat.Box(TBoxedFloat.ct.bfg, (double) 0)) as IDataType;
			fBooleanType = SystemTypeInfo.GetEnsuredAttributeType("System.Boolean",TBoxedBoolean.MetaType(TBoxedBoolean.cn.bfa),(Object) TBoxedBoolean.Box(TBoxedBoolean.cn.bfa, false)) as IDataType;
			fCharType = SystemTypeInfo.GetEnsuredAttributeType("System.Char",TBoxedChar.MetaType(TBoxedChar.cx.bfk),(Object) TBoxedChar.Box(TBoxedChar.cx.bfk, ' ')) as IDataType;
			fDecimalType = SystemTypeInfo.GetEnsuredAttributeType("System.Decimal",TBoxedDecimal.MetaType(TBoxedDecimal.cy.bfl),(Object) TBoxedDecimal.Box(TBoxedDecimal.cy.bfl, 0.0m)) as IDataType;
			fStringType = SystemTypeInfo.GetEnsuredAttributeType("System.String", TBoxedString.MetaType(TBoxedString.ck.bex), (Object) TBoxedString.Box(TBoxedString.ck.bex, "")) as IDataType;
			// DateTime and TimeSpan pass the plain CLR type instead of a boxed meta type, unlike
			// the types above.
			fDateTimeType = SystemTypeInfo.GetEnsuredAttributeType("System.DateTime",typeof(System.DateTime),TBoxedDateTime.Box(TBoxedDateTime.co.bfb,System.DateTime.MinValue)) as IDataType;
			fTimeSpanType = SystemTypeInfo.GetEnsuredAttributeType("System.TimeSpan",typeof(System.TimeSpan),TBoxedTimeSpan.Box(TBoxedTimeSpan.cp.bfc,System.TimeSpan.Zero)) as IDataType;
			// The null type has no type info of its own in the system. It is created here from the
			// system type info.
			fNullType = new TBoldNilTypeInfo(SystemTypeInfo, null, false);
			fSystemTypeInfo = SystemTypeInfo;
		}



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

		static TBoldPredefinedTypes()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }



		#endregion

	}

	public class TBoldTypeTypeInfo : TBoldElementTypeInfo
	{
		#region Methods
		/// <summary>
		/// A type-of-type conforms only to the very same instance, never to a base or related type.
		/// </summary>
		public override bool OldConformsTo(TBoldElementTypeInfo CompareElement)
		{
			return (object.Equals(CompareElement, this));
		}

		static TBoldTypeTypeInfo()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }



		#endregion

		public TBoldTypeTypeInfo(string ExpressionName, TBoldElementTypeInfo SystemTypeInfo) : base(ExpressionName, SystemTypeInfo)
		{
		}
	}

}
