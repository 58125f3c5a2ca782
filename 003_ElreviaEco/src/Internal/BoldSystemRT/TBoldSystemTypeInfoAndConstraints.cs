/*
 * Builds the runtime type system from a mold model and answers type lookups against it. The
 * TBoldSystemTypeInfo constructor turns the model's classes and associations into class, role and
 * list type infos. Model errors found there are logged instead of thrown, and each one clears the
 * runnable flag. Lookups by expression name or CLR type go through lists and a hash table that are
 * built on first use and then cached. TBoldElementTypeInfoWithConstraint and
 * TBoldMetaElementWithConstraint hold constraint and tagged-value lists behind accessors that
 * tolerate a missing list, and TBoldConstraintRTInfo stores one constraint's expression and
 * message. Each type carries a nested class-reference class that records its instance type and
 * parent, and Dispose frees owned members once, guarded by Disposed_.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldMetaElementList;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.RTModelConst;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;
using Elrevia.Vcl.Classes;
using BoldUtilsUnit = Elrevia.Eco.Internal.BoldUtils.Unit;
using TaggedValuesUnit = Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit;
using RTModelConstUnit = Elrevia.Eco.Internal.RTModelConst.Unit;
using BoldElementsUnit = Elrevia.Eco.Internal.BoldElements.Unit;
using DelphiSystemUnit = Elrevia.Delphi.System.Unit;

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	public partial class TBoldSystemTypeInfo : TBoldElementTypeInfoWithConstraint, IEcoTypeSystem, IModelElement
	{
		/// <summary>
		/// Wraps null rather than a tagged-value list, unlike IModelElement_get_TaggedValues in the
		/// base class, which wraps atn.
		/// </summary>
		public ITaggedValueCollection get_TaggedValues() { return new TBoldTaggedValueCollectionAdapter(null) as ITaggedValueCollection; }
		public bool get_IsRunnable() { return SystemIsRunnable; }
		/// <summary>
		/// The reason is the full text of the initialization log, which holds the lines added by
		/// LogError.
		/// </summary>
		public string get_NonRunnableReason() { return InitializationLog.Text; }
		[BrowsableAttribute(false)]
		public bool GenerateDefaultRegions
		{
			get { return GetElementFlag(BoldElementsUnit.befGenerateDefaultRegions); }
		}
		
		/// <summary>
		/// Searches ValueTypeNameList, so the name can match the system itself, a class, an
		/// attribute type or a list type; returns null when nothing matches.
		/// </summary>
		public IClassifier GetClassifierByName(string Name)
		{
			TBoldElementTypeInfo t = get_ElementTypeInfoByExpressionName(Name);
			if (t != null)
				return t.AsIClassifier();
			else
				return null;
		}
		/// <summary>
		/// Looks the CLR type up in the lazily built type table; an unmapped type gives null, while
		/// a null Type makes the Hashtable lookup throw.
		/// </summary>
		public IClassifier GetClassifierByType(Type t)
		{
			TBoldElementTypeInfo Result = GetElementTypeInfoByType(t);
			if (Result != null)
				return Result.AsIClassifier();
			else
				return null;
		}
		
		public IClassifierCollection get_AllClasses() { return TopSortedClasses as IClassifierCollection; }
		IClassifierCollection IEcoTypeSystem.AllDatatypes { get { return atb as IClassifierCollection; } }
		
		public IEcoPredefinedTypes get_PredefinedTypes() { return atd as IEcoPredefinedTypes; }
		/// <summary>
		/// The table is built only while atl is null, so attribute types added later by
		/// GetEnsuredAttributeType are not in it once it exists.
		/// </summary>
		internal Hashtable GetTypeTable()
		{
			if (atl == null)
			{
				atl = new Hashtable();
				{int z_, x;
					for (x = 0, z_ = TopSortedClasses.Count - 1; x <= z_; x++)
					{
						// Classes whose object type is null are skipped and cannot be found by CLR
						// type.
						Type y = TopSortedClasses[x].get_ObjectType();
						if (y != null)
							atl.Add(y, TopSortedClasses[x]);
					}
				}
				{int z_1, x;
					// Attribute types are added with no null check, and Hashtable.Add throws on a
					// repeated key, so two entries sharing one CLR type make the first build fail.
					for (x = 0, z_1 = AttributeTypes.Count - 1; x <= z_1; x++)
						atl.Add(((TBoldAttributeTypeInfo)AttributeTypes[x]).get_ObjectType(), AttributeTypes[x]);
				}
			}
			return atl;
		}
		
		/// <summary>
		/// The log is created on first access, so InitializationLog never returns null.
		/// </summary>
		internal TStringList GetInitializationLog()
		{
			if (asz == null)
				asz = new TStringList();
			return asz;
		}
		
		/// <summary>
		/// The as cast turns an entry that is not an attribute type into null.
		/// </summary>
		internal TBoldAttributeTypeInfo FindAttributeType(string f)
		{
			return atb.get_ItemsByExpressionName(f) as TBoldAttributeTypeInfo;
		}
		internal TBoldClassTypeInfo FindClassType(string f)
		{
			return TopSortedClasses.get_ItemsByExpressionName(f);
		}
		internal TBoldElementTypeInfo FindElementType(string f)
		{
			return ValueTypeNameList.get_ItemsByExpressionName(f);
		}
		internal TBoldListTypeInfo FindListType(TBoldElementTypeInfo f)
		{
			return ate[f];
		}
		/// <summary>
		/// The root is whatever sits at index 0 of the top-sorted class list.
		/// </summary>
		internal TBoldClassTypeInfo GetRootClass()
		{
			return TopSortedClasses[0];
		}
		
		/// <summary>
		/// Built once, in a fixed order: the system itself, then classes, attribute types and list
		/// types. Entries added to those lists afterwards do not appear here.
		/// </summary>
		internal TBoldElementTypeInfoList GetValueTypeNameList()
		{
			if (atj == null)
			{
				atj = new TBoldElementTypeInfoList();
				// These entries are also held by TopSortedClasses, AttributeTypes and ListTypes;
				// ownership is turned off for this combined list.
				atj.OwnsEntries = false;
				atj.Add(this);
				{int z_, x;
					for (x = 0, z_ = TopSortedClasses.Count - 1; x <= z_; x++)
						atj.Add(TopSortedClasses[x]);
				}
				{int z_, x;
					for (x = 0, z_ = AttributeTypes.Count - 1; x <= z_; x++)
						atj.Add(AttributeTypes[x]);
				}
				{int z_, x;
					for (x = 0, z_ = ListTypes.Count - 1; x <= z_; x++)
						atj.Add(ListTypes[x]);
				}
			}
			return atj;
		}
		/// <summary>
		/// Logs instead of throwing, so construction goes on after an error. Every call also clears
		/// the runnable flag for good, because no shown code sets it back to true.
		/// </summary>
		internal void LogError(string f, params Object[] g)
		{
            InitializationLog.Add(Elrevia.Vcl.SysUtils.Unit.Format(f, g));
			SetElementFlag(BoldElementsUnit.befSystemIsRunnable, false);
		}
		/// <summary>
		/// All three names must already be registered attribute types, or InstallConverter throws;
		/// the constructor calls this only on the error-free path, after classes and roles are
		/// built.
		/// </summary>
		internal void InstallDefaultConverters()
		{
			InstallConverter("System.Int32", "System.Double", new ElementConverter(Unit.IntegerElementToFloat));
			InstallConverter("System.Int32", "System.Decimal", new ElementConverter(Unit.NumberElementTo));
			InstallConverter("System.Decimal", "System.Double", new ElementConverter(Unit.NumberElementTo));
		}
		/// <summary>
		/// Created on the first call from the global EvaluatorFactory, passing this system and its
		/// variable factory, then cached in atc until ReleaseEvaluator or Dispose. Throws
		/// EcoException when no factory is registered.
		/// </summary>
		protected internal override IOclService GetEvaluator()
		{
			if (atc == null)
			{
				if (BoldElementsUnit.EvaluatorFactory != null)
					atc = BoldElementsUnit.EvaluatorFactory.CreateEvaluator(this as IEcoTypeSystem, VariableFactoryService, null, null);
				else
					throw new EcoException(DelphiSystemUnit.__n1ed976cf218efd4876055e6d(typeof(RTModelConstUnit), "Elrevia.Eco.Internal.RTModelConst:sEvaluatorFactoryMissing"));
			}
			return atc;
		}

		public TBoldSystemTypeInfo(TMoldModel moldModel) : base(moldModel, null)
		{
			ata = new TBoldVariableServiceImpl() as IVariableFactoryService;
			atk = moldModel.Stereotype;
			// The runnable flag starts true and is cleared by every LogError call, so SystemIsRunnable turns
			// false as soon as one error is logged.
			SetElementFlag(BoldElementsUnit.befSystemIsRunnable, true);
			ath = new TBoldTypeTypeInfo("MetaType", this);
			atb = new TBoldAttributeTypeInfoList();
			ate = new TBoldListTypeInfoList();
			SetElementFlag(BoldElementsUnit.befSystemPersistent, true);
			SetElementFlag(BoldElementsUnit.befGenerateDefaultRegions, moldModel.GenerateDefaultRegions);
			atg = new TBoldClassTypeInfoList();
			// The model's multiplicity-constraint tag decides whether the loop near the end of the
			// constructor runs.
			ati = TaggedValuesUnit.TVIsTrue(moldModel[TaggedValuesUnit.TAG_GENERATEMULTIPLICITYCONSTRAINTS]);
			atd = new TBoldPredefinedTypes(this);
			// A list type with a null element is added first, ahead of any per-attribute list
			// types.
			ListTypes.Add(new TBoldListTypeInfo(null, this, TBoldObjectList.qm.bst));
			// The model is top-sorted before its Classes list is walked below.
			moldModel.EnsureTopSorted();
			TStringList errors = new TStringList();
			// Model errors arrive as comma-separated text in a tagged value. For example, two
			// entries give two LogError calls and leave SystemIsRunnable false.
			errors.CommaText = moldModel.get_TVByName("_BoldInternal.ModelErrors");
			if (errors.Count > 0)
			{
				{int z_, x;
					for (x = 0, z_ = errors.Count - 1; x <= z_; x++)
						LogError(errors.get_Strings(x));
				}
				// With errors, only the first model class is built, with true as the third
				// argument. Roles, multiplicity constraints and converters are skipped, and atf
				// keeps its initial value.
				new TBoldClassTypeInfo(this, moldModel.Classes[0], true);
			}
			else
			{
				{int z_1, x;
					// Each class type info is constructed for its effect on this system; the
					// instance is not kept here.
					for (x = 0, z_1 = moldModel.Classes.Count - 1; x <= z_1; x++)
						new TBoldClassTypeInfo(this, moldModel.Classes[x], false);
				}
				{int z_2, x;
					// Roles are set up only after every class type info has been constructed.
					for (x = 0, z_2 = moldModel.Associations.Count - 1; x <= z_2; x++)
						TBoldRoleRTInfo.InitializeAssociationRoles(TBoldRoleRTInfo.TBoldRoleRTInfoClass.Instance, this, moldModel.Associations[x]);
				}
				// Runs only when the model's tag enabled multiplicity constraints, calling b on
				// each top-sorted class.
				if (GenerateMultiplicityConstraints)
				{int z_3, x;
					for (x = 0, z_3 = TopSortedClasses.Count - 1; x <= z_3; x++)
						TopSortedClasses[x].b();
				}
				// MethodsInstalled reads false after a successful build.
				atf = false;
				InstallDefaultConverters();
			}
		}
		
		/// <summary>
		/// Frees each owned member and nils its field, then lets the base release constraints and
		/// tagged values. Disposed_ turns a second call into a no-op.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				Object unused;
				object tempVar = ate as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar);
				ate = tempVar as TBoldListTypeInfoList;
				object tempVar_ = atb as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar_);
				atb = tempVar_ as TBoldAttributeTypeInfoList;
				object tempVar_1 = atc as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar_1);
				atc = tempVar_1 as IOclService;
				object tempVar_2 = ath as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar_2);
				ath = tempVar_2 as TBoldTypeTypeInfo;
				object tempVar_3 = atj as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar_3);
				atj = tempVar_3 as TBoldElementTypeInfoList;
				// atg is cleared before its old value is freed through a temporary, so
				// TopSortedClasses reads null from here on.
				unused = atg;
				atg = null;
				object tempVar_4 = unused;
				BoldUtilsUnit.FreeAndNil(ref tempVar_4);
				unused = tempVar_4;
				object tempVar_5 = asz as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar_5);
				asz = tempVar_5 as TStringList;
				base.Dispose();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Both names are resolved through the attribute-type indexer only; a class name fails. The
		/// exception names this method and the missing name. For example, ("System.Int32",
		/// "System.Double") attaches the converter to the Int32 type's conversions.
		/// </summary>
		public void InstallConverter(string FromExpressionName, string ToExpressionName, ElementConverter Converter)
		{
			TBoldAttributeTypeInfo FromType = this[FromExpressionName];
			if (FromType == null)
				throw new EcoException(DelphiSystemUnit.__n1ed976cf218efd4876055e6d(typeof(RTModelConstUnit), "Elrevia.Eco.Internal.RTModelConst:sTypeNotFound"), new Object[] { ClassName(DelphiSystemUnit.__nef0726f7190bd53527b35cfc(this) as TBoldSystemTypeInfo.of), "InstallConverter", FromExpressionName }, default(afv));
			TBoldAttributeTypeInfo ToType = this[ToExpressionName];
			if (ToType == null)
				throw new EcoException(DelphiSystemUnit.__n1ed976cf218efd4876055e6d(typeof(RTModelConstUnit), "Elrevia.Eco.Internal.RTModelConst:sTypeNotFound"), new Object[] { ClassName(DelphiSystemUnit.__nef0726f7190bd53527b35cfc(this) as TBoldSystemTypeInfo.of), "InstallConverter", ToExpressionName }, default(afv));
			FromType.AddConversion(ToType, Converter);
		}
		
		/// <summary>
		/// The system type conforms only to an element equal to itself.
		/// </summary>
		public override bool OldConformsTo(TBoldElementTypeInfo CompareElement)
		{
			return Object.Equals(CompareElement, this);
		}
		
		/// <summary>
		/// An existing type with this name is returned as it is, ignoring Type_ and DefaultContent.
		/// Otherwise a null default becomes an empty boxed value of Type_, an enum Type_ gets a
		/// reflected enum type info and anything else a primitive one, and a matching list type is
		/// registered with it.
		/// </summary>
		public TBoldAttributeTypeInfo GetEnsuredAttributeType(string name, Type Type_, Object DefaultContent)
		{
			TBoldAttributeTypeInfo Result = this[name];
			if (Result == null)
			{
				if (DefaultContent == null)
					DefaultContent = TBoxed.CreateEmpty(TBoxed.cj.bew, Type_);
				if (Type_.IsEnum)
					Result = new TBoldValueReflectedEnumTypeInfo(name, Type_, this, DefaultContent);
				else
					Result = new TBoldPrimitiveTypeInfo(name, Type_, this, DefaultContent);
				AttributeTypes.Add(Result);
				ListTypes.Add(new TBoldListTypeInfo(Result, this, TBoldMemberList.pu.bsb));
			}
			return Result;
		}
		
		/// <summary>
		/// Frees and nils the cached evaluator, so the next GetEvaluator call builds a new one from
		/// the factory.
		/// </summary>
		public void ReleaseEvaluator()
		{
			object tempVar = atc as Object;
			BoldUtilsUnit.FreeAndNil(ref tempVar);
			atc = tempVar as IOclService;
		}
        /// <summary>
        /// The indexer matches attribute types only, unlike get_ElementTypeInfoByExpressionName.
        /// </summary>
        [IndexerName("AttributeTypeInfoByExpressionName")]
        [BrowsableAttribute(false)]
        public TBoldAttributeTypeInfo this[string name] { get { return FindAttributeType(name); } }
        [BrowsableAttribute(false)]
        public TBoldAttributeTypeInfoList AttributeTypes
        { 
            get { return atb; }
        }
        public TBoldClassTypeInfo get_ClassTypeInfoByExpressionName(string name) { return FindClassType(name);}
        public TBoldElementTypeInfo get_ElementTypeInfoByExpressionName(string name) { return FindElementType(name);}
        public TBoldElementTypeInfo GetElementTypeInfoByType(Type t) { return (TBoldElementTypeInfo)GetTypeTable()[t]; }
        public TBoldListTypeInfo get_ListTypeInfoByElement(TBoldElementTypeInfo Element) { return FindListType(Element);}
        [BrowsableAttribute(false)]
        public TBoldListTypeInfoList ListTypes
        {
            get { return ate; }
        }
        [BrowsableAttribute(false)]
        public TBoldElementTypeInfoList ValueTypeNameList
        { 
            get { return GetValueTypeNameList(); }
        }
        [BrowsableAttribute(false)]
        public TBoldClassTypeInfo RootClassTypeInfo
        { 
            get { return GetRootClass(); }
        }
        [BrowsableAttribute(false)]
        public TBoldTypeTypeInfo TypeTypeInfo
        {
            get { return ath; }
        }
        [BrowsableAttribute(false)]
        public bool MethodsInstalled
        { 
            get { return atf; }
        }
        [BrowsableAttribute(false)]
        public TBoldClassTypeInfoList TopSortedClasses
        { 
            get { return atg; }
        }
        [BrowsableAttribute(false)]
        public bool Persistent
        { 
            get { return GetElementFlag(BoldElementsUnit.befSystemPersistent); }
        }
        /// <summary>
        /// True from construction until the first LogError call.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool SystemIsRunnable
        {
            get { return GetElementFlag(BoldElementsUnit.befSystemIsRunnable); }
        }
        [BrowsableAttribute(false)]
        public string Stereotype
        { 
            get { return atk; }
        }
        [BrowsableAttribute(false)]
        public bool GenerateMultiplicityConstraints
        { 
            get { return ati; }
        }
        [BrowsableAttribute(false)]
        public TStringList InitializationLog
        { 
            get { return GetInitializationLog(); }
        }
        [BrowsableAttribute(false)]
        public IVariableFactoryService VariableFactoryService
        { 
            get { return ata; }
        }
		
		/// <summary>
		/// Forces the Unit class constructor to run before this type is used.
		/// </summary>
		static TBoldSystemTypeInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		protected internal override bool IsSame(IModelElement Value)
		{
			return base.IsSame(Value);
		}

		public string get_Name() { return base.get_Name(); }
		protected internal IConstraintCollection get_Constraints() { return base.get_Constraints(); }
		[CLSCompliant(false), ComVisible(false)]
		public partial class of : TBoldElementTypeInfoWithConstraint.og
		{
			/// <summary>
			/// Records the instance type and the parent class reference used for this class
			/// reference.
			/// </summary>
			public of()
			{
				FInstanceTypeHandle = typeof(TBoldSystemTypeInfo).TypeHandle;
				FClassParent = TBoldElementTypeInfoWithConstraint.og.bqp;
			}
			
			/// <summary>
			/// Stores the singleton in bqo, then runs TBoldSystemTypeInfo's class constructor.
			/// </summary>
			static of()
			{
				bqo = new TBoldSystemTypeInfo.of();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldSystemTypeInfo).TypeHandle);
			}
			/// <summary>
			/// Builds a system type info from the given model, so the full constructor runs.
			/// </summary>
			public override Object __n44d8890f883820620ec58307(TMoldModel moldModel)
			{
				return new TBoldSystemTypeInfo(moldModel);
			}
		}
	}
	
	public abstract partial class TBoldElementTypeInfoWithConstraint : TBoldElementTypeInfo, IDisposable
	{
		/// <summary>
		/// Returns an empty string when there is no tagged-value list, rather than null.
		/// </summary>
		internal string FindTaggedValue(string c)
		{
			if (atn != null)
				return atn.get_Values(c);
			else
				return "";
		}
		/// <summary>
		/// Returns null when there is no constraint list.
		/// </summary>
		internal TBoldConstraintRTInfo FindConstraint(string c)
		{
			if (atm != null)
				return atm.get_ItemsByExpressionName(c);
			else
				return null;
		}
		/// <summary>
		/// Reports zero when there is no constraint list, so loops over ConstraintCount are
		/// skipped.
		/// </summary>
		internal int GetConstraintCount()
		{
			if (atm != null)
				return atm.Count;
			else
				return 0;
		}
		internal int GetTaggedValueCount()
		{
			if (atn != null)
				return atn.Count;
			else
				return 0;
		}
		internal TBoldConstraintRTInfo GetConstraint(int c)
		{
			if (atm != null)
				return atm[c];
			else
				return null;
		}
		internal string GetTaggedValue(int c)
		{
			if (atn != null)
				return atn.get_Strings(c);
			else
				return "";
		}
		protected internal IConstraintCollection get_Constraints() { return atm as IConstraintCollection; }
		
		protected internal ITaggedValueCollection IModelElement_get_TaggedValues() { return new TBoldTaggedValueCollectionAdapter(atn) as ITaggedValueCollection; }
		
		/// <summary>
		/// Frees tagged values and constraints once; subclasses call this from their own Dispose.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				object tempVar = atn as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar);
				atn = tempVar as TStrings;
				object tempVar_ = atm as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar_);
				atm = tempVar_ as TBoldConstraintRTInfoList;
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Adds straight to atm, with no null check of the kind the readers above make.
		/// </summary>
		public void AddConstraint(TBoldConstraintRTInfo Constraint)
		{
			atm.Add(Constraint);
		}
        [IndexerName("Constraint")]
        [BrowsableAttribute(false)]
        public TBoldConstraintRTInfo this[string Name] { get { return FindConstraint(Name); } }
        [BrowsableAttribute(false)]
        public int ConstraintCount
        { 
            get { return GetConstraintCount(); }
        }
        public TBoldConstraintRTInfo get_ConstraintByIndex(int Index) { return GetConstraint(Index);}
        public string get_TaggedValueByTag(string Tag) { return FindTaggedValue(Tag);}
        [BrowsableAttribute(false)]
        public int TaggedValueCount
        { 
            get { return GetTaggedValueCount(); }
        }
        public string get_TaggedValueByIndex(int Index) { return GetTaggedValue(Index);}
		
		static TBoldElementTypeInfoWithConstraint()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		[CLSCompliant(false), ComVisible(false)]
		public partial class og : TBoldElementTypeInfo.ml
		{
			public og()
			{
				FInstanceTypeHandle = typeof(TBoldElementTypeInfoWithConstraint).TypeHandle;
				FClassParent = TBoldElementTypeInfo.ml.bou;
			}
			
			/// <summary>
			/// Stores the singleton in bqp, then runs the class constructor of
			/// TBoldElementTypeInfoWithConstraint.
			/// </summary>
			static og()
			{
				bqp = new TBoldElementTypeInfoWithConstraint.og();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldElementTypeInfoWithConstraint).TypeHandle);
			}
			/// <summary>
			/// Creates the instance by reflection, passing the mold element and the system type
			/// info as constructor arguments.
			/// </summary>
			public override Object __n44d8890f883820620ec58307(TMoldElement MoldElement, TBoldSystemTypeInfo SystemTypeInfo)
			{
				return Activator.CreateInstance(typeof(TBoldElementTypeInfoWithConstraint), new Object[] { MoldElement, SystemTypeInfo });
			}
		}
	}
	public partial class TBoldConstraintRTInfo : TBoldMetaElementWithConstraint, IConstraint, IModelElement
	{
		/// <summary>
		/// Each call returns a new adapter around this constraint.
		/// </summary>
		public IExpression get_Body() { return new TBoldConstraintExpressionAdapter(this) as IExpression; }

		/// <summary>
		/// a holds the expression text and b the description; they surface as ConstraintExpression
		/// and ConstraintMessage.
		/// </summary>
		public TBoldConstraintRTInfo(TMoldElement MoldElement, string ExpressionName, TBoldSystemTypeInfo SystemTypeInfo, string Expression, string Description) : base(MoldElement, ExpressionName, SystemTypeInfo)
		{
			a = Expression;
			b = Description;
		}
        [BrowsableAttribute(false)]
        public string ConstraintExpression
        { 
            get { return a; }
        }
        [BrowsableAttribute(false)]
        public string ConstraintMessage
        { 
            get { return b; }
        }
		
		static TBoldConstraintRTInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		protected internal override bool IsSame(IModelElement Value)
		{
			return base.IsSame(Value);
		}

		public string get_Name() { return base.get_Name(); }
		protected internal IConstraintCollection get_Constraints() { return base.get_Constraints(); }
		ITaggedValueCollection IModelElement.TaggedValues { get { return base.IModelElement_get_TaggedValues(); } }
		[CLSCompliant(false), ComVisible(false)]
		public partial class ok : TBoldMetaElementWithConstraint.ol
		{
			public ok()
			{
				FInstanceTypeHandle = typeof(TBoldConstraintRTInfo).TypeHandle;
				FClassParent = TBoldMetaElementWithConstraint.ol.bqu;
			}
			
			static ok()
			{
				bqt = new TBoldConstraintRTInfo.ok();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldConstraintRTInfo).TypeHandle);
			}
			public override Object __n1049ec8bca7661586f504ffd(TMoldElement MoldElement, string ExpressionName, TBoldSystemTypeInfo SystemTypeInfo, string Expression, string Description)
			{
				return new TBoldConstraintRTInfo(MoldElement, ExpressionName, SystemTypeInfo, Expression, Description);
			}
		}
	}
	
	public partial class TBoldMetaElementWithConstraint : TBoldMetaElement, IDisposable
	{
		internal string FindTaggedValue(string c)
		{
			if (atp != null)
				return atp.get_Values(c);
			else
				return "";
		}
		internal TBoldConstraintRTInfo FindConstraint(string c)
		{
			if (ato != null)
				return ato.get_ItemsByExpressionName(c);
			else
				return null;
		}
		internal TBoldConstraintRTInfo GetConstraint(int c)
		{
			if (ato != null)
				return ato[c];
			else
				return null;
		}
		
		internal int GetConstraintCount()
		{
			if (ato != null)
				return ato.Count;
			else
				return 0;
		}
		internal string GetTaggedValue(int c)
		{
			if (atp != null)
				return atp.get_Strings(c);
			else
				return "";
		}
		internal int GetTaggedValueCount()
		{
			if (atp != null)
				return atp.Count;
			else
				return 0;
		}
		protected internal IConstraintCollection get_Constraints() { return ato as IConstraintCollection; }
		
		protected internal ITaggedValueCollection IModelElement_get_TaggedValues() { return new TBoldTaggedValueCollectionAdapter(atp) as ITaggedValueCollection; }
		
		/// <summary>
		/// The constraint list is created with OwnsEntries on, so it exists after construction even
		/// when MoldElement is null. In that case no tagged values are read and the list stays
		/// empty.
		/// </summary>
		public TBoldMetaElementWithConstraint(TMoldElement MoldElement, string ExpressionName, TBoldSystemTypeInfo SystemTypeInfo) : base(ExpressionName)
		{
			if (ato == null)
			{
				ato = new TBoldConstraintRTInfoList();
				ato.OwnsEntries = true;
			}
			if (MoldElement != null)
			{
				// Only the mold element's non-Bold tagged values are kept in atp.
				atp = MoldElement.GetAllNonBoldTaggedValues();
				if (MoldElement.Constraints.Count > 0)
				{int z_, i;
					for (i = 0, z_ = MoldElement.Constraints.Count - 1; i <= z_; i++)
					{
						TBoldConstraintRTInfo UseConstraint;
						string Name = MoldElement.Constraints.get_Names(i);
						// Each named mold constraint becomes a constraint info with that name, its
						// value looked up by name and an empty description. It passes null as the
						// mold element, so the nested constructor builds an empty list and does
						// not recurse.
						UseConstraint = new TBoldConstraintRTInfo(null, Name, SystemTypeInfo, MoldElement.Constraints.get_Values(Name), "");
						AddConstraint(UseConstraint);
					}
				}
			}
		}
		
		/// <summary>
		/// Frees tagged values and constraints once, then marks the object disposed.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				object tempVar = atp as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar);
				atp = tempVar as TStrings;
				object tempVar_ = ato as Object;
				BoldUtilsUnit.FreeAndNil(ref tempVar_);
				ato = tempVar_ as TBoldConstraintRTInfoList;
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// ato exists from construction until Dispose frees it.
		/// </summary>
		public void AddConstraint(TBoldConstraintRTInfo Constraint)
		{
			ato.Add(Constraint);
		}
        [IndexerName("Constraint")]
        [BrowsableAttribute(false)]
        public TBoldConstraintRTInfo this[string Name] { get { return FindConstraint(Name); } }
        [BrowsableAttribute(false)]
        public int ConstraintCount
        { 
            get { return GetConstraintCount(); }
        }
        public TBoldConstraintRTInfo get_ConstraintByIndex(int Index) { return GetConstraint(Index);}
        public string get_TaggedValueByTag(string Tag) { return FindTaggedValue(Tag);}
        [BrowsableAttribute(false)]
        public int TaggedValueCount
        { 
            get { return GetTaggedValueCount(); }
        }
        public string get_TaggedValueByIndex(int Index) { return GetTaggedValue(Index);}
		
		static TBoldMetaElementWithConstraint()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		[CLSCompliant(false), ComVisible(false)]
		public partial class ol : TBoldMetaElement.mm
		{
			/// <summary>
			/// Records the instance type and the parent class reference used for this class
			/// reference.
			/// </summary>
			public ol()
			{
				FInstanceTypeHandle = typeof(TBoldMetaElementWithConstraint).TypeHandle;
				FClassParent = TBoldMetaElement.mm.bov;
			}
			
			/// <summary>
			/// Stores the singleton in bqu, then runs the class constructor of
			/// TBoldMetaElementWithConstraint.
			/// </summary>
			static ol()
			{
				bqu = new TBoldMetaElementWithConstraint.ol();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldMetaElementWithConstraint).TypeHandle);
			}
			/// <summary>
			/// Builds a meta element with constraints read from the given mold element.
			/// </summary>
			public override Object __n44d8890f883820620ec58307(TMoldElement MoldElement, string ExpressionName, TBoldSystemTypeInfo SystemTypeInfo)
			{
				return new TBoldMetaElementWithConstraint(MoldElement, ExpressionName, SystemTypeInfo);
			}
		}
	}
}
