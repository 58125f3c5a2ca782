using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldElements
{
	/// <summary>
	/// Root of everything the runtime holds: model elements (type infos) and domain elements (the system, its objects
	/// and members). Written from its callers: the state word of TBoldFlaggedObject, a string form and immutability.
	/// </summary>
	public abstract class TBoldElement : TBoldFlaggedObject, IInternalElementAccess
	{
		/// <summary>An element reached through its interfaces is itself.</summary>
		public TBoldElement GetInternalElement() => this;

		public virtual string GetStringRepresentation(int Representation)
		{
			return "";
		}

		public string AsString
		{
			get { return GetStringRepresentation(0); }
		}

		public bool Mutable
		{
			get { return !GetElementFlag(Unit.befImmutable); }
		}

		public virtual void MakeImmutable()
		{
			SetElementFlag(Unit.befImmutable, true);
		}

		protected internal bool Disposed_;

		public virtual void Dispose()
		{
			Disposed_ = true;
		}

		protected internal virtual IOclService GetEvaluator()
		{
			return null;
		}

		public IOclService Evaluator
		{
			get { return GetEvaluator(); }
		}

		static TBoldElement()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class mi : TBoldFlaggedObject.ci
		{
			public static mi bor;

			public mi()
			{
				FInstanceTypeHandle = typeof(TBoldElement).TypeHandle;
				FClassParent = TBoldFlaggedObject.ci.bev;
			}

			static mi()
			{
				bor = new mi();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldElement).TypeHandle);
			}
		}
	}

	/// <summary>
	/// A model element of the runtime type system: known by its expression name.
	/// </summary>
	public class TBoldMetaElement : TBoldElement
	{
		internal string fExpressionName;
		internal string fDelphiName;

		public TBoldMetaElement(string ExpressionName)
		{
			fExpressionName = ExpressionName;
			MakeImmutable();
		}

		public string ExpressionName
		{
			get { return fExpressionName; }
		}

		public override string GetStringRepresentation(int Representation)
		{
			return fExpressionName;
		}

		protected internal virtual bool IsSame(IModelElement Value)
		{
			return object.Equals(Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Value), this);
		}

		public string get_Name()
		{
			return fExpressionName;
		}

		static TBoldMetaElement()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public partial class mm : TBoldElement.mi
		{
			public static mm bov;

			public mm()
			{
				FInstanceTypeHandle = typeof(TBoldMetaElement).TypeHandle;
				FClassParent = TBoldElement.mi.bor;
			}

			static mm()
			{
				bov = new mm();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldMetaElement).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(TMoldElement MoldElement, string ExpressionName, TBoldSystemTypeInfo SystemTypeInfo)
			{
				return new TBoldMetaElement(ExpressionName);
			}
		}
	}

	/// <summary>
	/// The type of an element: the system, a class, an attribute type, a list type or the type of types.
	/// </summary>
	public abstract class TBoldElementTypeInfo : TBoldMetaElement
	{
		internal TBoldElementTypeInfo fSystemTypeInfo;

		protected TBoldElementTypeInfo(string ExpressionName, TBoldElementTypeInfo SystemTypeInfo) : base(ExpressionName)
		{
			fSystemTypeInfo = SystemTypeInfo;
		}

		public TBoldElementTypeInfo SystemTypeInfo
		{
			get { return fSystemTypeInfo; }
		}

		public virtual bool OldConformsTo(TBoldElementTypeInfo CompareElement) { return false; }

		public virtual bool ConformsTo(TBoldElementTypeInfo CompareElement)
		{
			return OldConformsTo(CompareElement);
		}

		public virtual IClassifier AsIClassifier()
		{
			return this as IClassifier;
		}

		/// <summary>
		/// A classifier that is no element type of this system (another system's, or no type info at all) never conforms.
		/// </summary>
		protected internal bool ConformsToClassifier(IClassifier classifier)
		{
			TBoldElementTypeInfo typeInfo = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(classifier) as TBoldElementTypeInfo;
			return typeInfo != null && ConformsTo(typeInfo);
		}

		static TBoldElementTypeInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public partial class ml : TBoldMetaElement.mm
		{
			public static ml bou;

			public ml()
			{
				FInstanceTypeHandle = typeof(TBoldElementTypeInfo).TypeHandle;
				FClassParent = TBoldMetaElement.mm.bov;
			}

			static ml()
			{
				bou = new ml();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldElementTypeInfo).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(TMoldElement MoldElement, TBoldSystemTypeInfo SystemTypeInfo)
			{
				return null;
			}
		}
	}
}
