/*
 * Models an attribute that is backed by a property in source code, and converts its type between
 * language keywords and CLR type names. A static constructor fills four lookup tables, one in each
 * direction for C# and for Delphi, and Delphi keywords are matched in lower case. The constructor
 * and Update read the property's type text into the CLR form held in _type. Type hands that form
 * back as a keyword, and its setter writes the CLR form back to the source. NameChanged and
 * MaintainAutoCode regenerate the property's get and set bodies through Rewrite and
 * AddPropertyGetSet, then let the owning class maintain its own code.
 */
using System;
using System.Collections;
using System.Text;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using Elrevia.SCI;
using System.Globalization;

namespace Elrevia.Together.EcoSourceModel
{
	public class EcoAttribute : EcoStructuralFeature
	{
		#region Modeling type to implementation type conversion

		/// <summary>
		/// The ...2AttributeType tables map a CLR name to its keyword, and the ...2ModelType tables
		/// map a keyword back to its CLR name.
		/// </summary>
		private static Hashtable s_modelType2AttributeTypeCSharp;
		private static Hashtable s_attributeType2ModelTypeCSharp;
		private static Hashtable s_modelType2AttributeTypeDelphi;
		private static Hashtable s_attributeType2ModelTypeDelphi;

		/// <summary>
		/// Registers both directions, with case-sensitive keys. Hashtable.Add throws on a duplicate
		/// key, so a repeated keyword or CLR name would make the static constructor fail.
		/// </summary>
		private static void CSAddTwo(string modelType, string textual)
		{
			s_attributeType2ModelTypeCSharp.Add(textual, modelType);
			s_modelType2AttributeTypeCSharp.Add(modelType, textual);
		}

		private static void DelphiAddTwo(string modelType, string textual)
		{
			// The key is lower-cased because the lookup also lower-cases its input, so "INTEGER"
			// and "integer" both find System.Int32.
			s_attributeType2ModelTypeDelphi.Add(textual.ToLower(CultureInfo.InvariantCulture), modelType);
			s_modelType2AttributeTypeDelphi.Add(modelType, textual);
		}

		/// <summary>
		/// Adds only the CLR-to-keyword direction, so these names display as keywords but are never
		/// produced when a keyword is read back.
		/// </summary>
		private static void DelphiAddModel(string modelType, string textual)
		{
			s_modelType2AttributeTypeDelphi.Add(modelType, textual);
		}

		/// <summary>
		/// Keys the lower-cased keyword to its runtime type, as DelphiAddTwo does, for a keyword whose
		/// runtime type already reads back as another keyword (Longword reads back as Cardinal).
		/// </summary>
		private static void DelphiAddAttribute(string modelType, string textual)
		{
			s_attributeType2ModelTypeDelphi.Add(textual.ToLower(CultureInfo.InvariantCulture), modelType);
		}

		static EcoAttribute()
		{
			s_modelType2AttributeTypeCSharp = new Hashtable();
			s_attributeType2ModelTypeCSharp = new Hashtable();
			s_modelType2AttributeTypeDelphi = new Hashtable();
			s_attributeType2ModelTypeDelphi = new Hashtable();

			// C#
			CSAddTwo("System.Int16", "short");
			CSAddTwo("System.Int32", "int");
			CSAddTwo("System.Int64", "long");
			CSAddTwo("System.String", "string");
			CSAddTwo("System.Boolean", "bool");
			CSAddTwo("System.Char", "char");
			CSAddTwo("System.Byte", "byte");
			CSAddTwo("System.SByte", "sbyte");
			CSAddTwo("System.Single", "float");
			CSAddTwo("System.Double", "double");
			CSAddTwo("System.UInt16", "ushort");
			CSAddTwo("System.UInt32", "uint");
			CSAddTwo("System.UInt64", "ulong");
			CSAddTwo("System.Decimal", "decimal");
			CSAddTwo("System.Int16[]", "short[]");
			CSAddTwo("System.Int32[]", "int[]");
			CSAddTwo("System.Int64[]", "long[]");
			CSAddTwo("System.String[]", "string[]");
			CSAddTwo("System.Boolean[]", "bool[]");
			CSAddTwo("System.Char[]", "char[]");
			CSAddTwo("System.Byte[]", "byte[]");
			CSAddTwo("System.SByte[]", "sbyte[]");
			CSAddTwo("System.Single[]", "float[]");
			CSAddTwo("System.Double[]", "double[]");
			CSAddTwo("System.UInt16[]", "ushort[]");
			CSAddTwo("System.UInt32[]", "uint[]");
			CSAddTwo("System.UInt64[]", "ulong[]");
			CSAddTwo("System.Decimal[]", "decimal[]");

			// Delphi
			DelphiAddTwo("System.UInt32", "Cardinal");
			DelphiAddTwo("System.Int16", "Smallint");
			DelphiAddTwo("System.Int32", "Integer");
			DelphiAddTwo("System.Int64", "Int64");
			DelphiAddTwo("System.Decimal", "Decimal");
			DelphiAddTwo("System.Boolean", "Boolean");
			DelphiAddTwo("System.Char", "Char");
			DelphiAddTwo("System.Byte", "Byte");
			DelphiAddTwo("System.SByte", "Shortint");
			DelphiAddTwo("System.Single", "Single");
			DelphiAddTwo("System.Double", "Double");
			// Cardinal already holds the forward entry for System.UInt32, so a second forward Add
			// would throw; only the reverse entry is added.
			DelphiAddAttribute("System.UInt32", "Longword");

			DelphiAddModel("Elrevia.Delphi.System.string", "string");
			DelphiAddModel("Elrevia.Delphi.System.Cardinal", "Cardinal");
			DelphiAddModel("Elrevia.Delphi.System.Longword", "Longword");
		}

		#endregion

		private EcoClass _owner;
		private string _type;
		private string _initialValue;

		protected override string UmlElementType
		{
			get
			{
				return "Attribute";
			}
		}

		/// <summary>
		/// Turns a keyword into its CLR name for "csharp" or "delphi". In C#, "int" gives
		/// "System.Int32"; in Delphi, "LongWord" gives "System.UInt32". An unknown type such as
		/// "MyEnum", or any other language, returns the input unchanged.
		/// </summary>
		internal static string ModelType2AttributeTypeImplementation(string language, string type)
		{
			object result = null;
			if (language == "csharp")
				result = s_attributeType2ModelTypeCSharp[type];
			else if (language == "delphi")
				result = s_attributeType2ModelTypeDelphi[type.ToLower(CultureInfo.InvariantCulture)];

			if (result == null)
				return type;
			else
				return (string)result;
		}

		/// <summary>
		/// Turns a CLR name into its keyword, e.g. System.UInt32 gives "uint" in C# and "Cardinal"
		/// in Delphi. Anything not found is returned as it stands.
		/// </summary>
		private static string AttributeType2ModelTypeImplementation(string language, string type)
		{
			object result = null;
			if (language == "csharp")
				result = s_modelType2AttributeTypeCSharp[type];
			else if (language == "delphi")
				result = s_modelType2AttributeTypeDelphi[type];

			if (result == null)
				return type;
			else
				return (string)result;
		}

		public EcoAttribute(SciElement el, CodeMemberProperty prop, EcoClass owner) : base(el)
		{
			// _owner must be set first, because Model reads _owner.Model and the next lines use
			// Model.
			_owner = owner;
			if (prop != null)
				_type = ModelType2AttributeTypeImplementation(Model.SciProject.Language, prop.Type.BaseType);
			else
				_type = "System.Int32";

			if (prop != null)
			{
				SciHelper.GetTaggedValues(prop.CustomAttributes, TaggedValues);
				InternalSetStereotype(SciHelper.GetMetaAttribute("stereotype", prop.CustomAttributes, ""));
			}
		}

		public override bool Update(IList changes)
		{
			// Inside a model transaction, the element only queues itself for a later update and
			// reports no change.
			if (Model.InTransaction)
			{
				Model.AddToUpdateModel(this);
				return false;
			}

			bool result = base.Update(changes);
			SciCompoundMember scMember = this.GetSciElement() as SciCompoundMember;
			if (scMember != null)
			{
				// The type text is re-read and converted, so a type edited directly in code is
				// noticed even when the base call found nothing.
				string type = ModelType2AttributeTypeImplementation(Model.SciProject.Language, scMember.Type.Text);
				if (type != _type)
				{
					_type = type;
					// The element adds itself only when the base call returned false.
					if (!result)
					{
						changes.Add(this);
						result = true;
					}
				}
			}
			// Any change also marks the owning class as changed.
			if (result && _owner != null)
				changes.Add(_owner);

			return result;
		}

		public bool IsDerived
		{
			get {
				return TaggedValues.GetTaggedValueBool("derived");
			}
		}

		public bool IsReverseDerived
		{
			get {
				return TaggedValues.GetTaggedValueBool("Eco.DerivedSettable");
			}
		}

		public override bool IsSettable
		{
			// A derived attribute is settable only when tagged Eco.DerivedSettable, e.g. derived
			// without that tag gives false.
			get { return base.IsSettable && (!IsDerived || IsReverseDerived); }
		}

		public override EcoModel Model
		{
			get { return _owner.Model; }
		}

		public EcoClass Owner
		{
			get { return _owner; }
		}

		public override EcoElement SourceParent
		{
			get { return Owner; }
		}

		#region Update from source code

		internal override void NameChanged(string oldname)
		{
			// The owner's code is maintained first, then this property is regenerated under the
			// new name, but only if it is marked as auto-maintained.
			_owner.MaintainAutoCode();

			// Change name in implementation class
			SciCompoundMember member = (SciCompoundMember)GetSciElement();
			DomHelper dom = new DomHelper(_owner.GetSciClass(), member, Model.Project);
			CodeMemberProperty property = (CodeMemberProperty)dom.GetMember();
			if (SciHelper.IsUmlElementAutoMaintained(property))
			{
				Rewrite(dom);
				dom.WriteDom();
			}
		}

		private void Rewrite(DomHelper dom)
		{
			CodeMemberProperty property = (CodeMemberProperty)dom.GetMember();
			// The new property goes back at the same index, so member order is kept. The old
			// property must be in the type's members, or RemoveAt receives -1 and throws.
			int idx = dom.GetType().Members.IndexOf(property);
			dom.GetType().Members.RemoveAt(idx);

			// generate a new property...
			CodeMemberProperty np = new CodeMemberProperty();
			// preserve existing comments!
			EcoCodeDomUtil.AssignMethod(property, np);
			np.Name = Name;
			AddPropertyGetSet(np, Name, this.IsDerived, this.IsReverseDerived, this.GetSciElement().SciProject.Language);
			dom.GetType().Members.Insert(idx, np);
		}

		/// <summary>
		/// For name "Age", the get body returns this._Age, and the normal set body assigns value to
		/// this._Age between two hint comments. For Delphi, the interface header comment follows
		/// each hint.
		/// </summary>
		internal static void AddPropertyGetSet(CodeMemberProperty np, string name, bool isDerived, bool isReverseDerived, string language)
		{
			CodeCommentStatement hintComment = new CodeCommentStatement(EcoSourceModelResources.GetString("sUserCodeHere"));
			CodeCommentStatement header = new CodeCommentStatement(EcoSourceModelResources.GetString("sInterfaceSectionProperty"));

			np.GetStatements.Clear();
			np.GetStatements.Add(hintComment);
			if (language == "delphi")
				np.GetStatements.Add(header);
			np.GetStatements.Add(new CodeMethodReturnStatement(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_" + name)));

			np.SetStatements.Clear();
			// Derived attributes get no assignment. Reverse-derived ones still get comments, so
			// SetStatements is non-empty and CodeDom reports HasSet as true; otherwise the set
			// body stays empty.
			if (!isDerived)
			{
				np.SetStatements.Add(hintComment);
				if (language == "delphi")
					np.SetStatements.Add(header);
				np.SetStatements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_" + name), new CodePropertySetValueReferenceExpression()));
				np.SetStatements.Add(hintComment);
				if (language == "delphi")
					np.SetStatements.Add(header);
			}
			else if (isReverseDerived)
			{
				np.SetStatements.Add(hintComment);
				if (language == "delphi")
					np.SetStatements.Add(header);
			}
		}

		internal override void MaintainAutoCode()
		{
			bool isModified = false;
			bool invalidateOwner = false;

			SciCompoundMember member = (SciCompoundMember)GetSciElement();
			DomHelper dom = new DomHelper(_owner.GetSciClass(), member, Model.Project);
			CodeMemberProperty property = (CodeMemberProperty)dom.GetMember();
			bool isEcoProperty = SciHelper.IsUmlElementAutoMaintained(property);
			// A mismatch between the model's settability and the code's setter calls for
			// regeneration.
			if (this.IsSettable != property.HasSet)
			{
				// Only auto-maintained properties are rewritten; a hand-written one is left alone,
				// but the owner is still asked to maintain its code.
				if (isEcoProperty)
				{
					Rewrite(dom);
					isModified = true;
				}
				invalidateOwner = true;
			}

			if (isModified)
				dom.WriteDom();

			if (invalidateOwner)
				Owner.MaintainAutoCode();
		}

		#endregion

		public string ClrType
		{
			get { return _type; }
		}

		public string Type
		{
			get {
				return AttributeType2ModelTypeImplementation(Model.SciProject.Language, _type);
			}
			set {
				// Setting "int" in C# stores "System.Int32", while the getter still shows "int".
				string newtype = ModelType2AttributeTypeImplementation(Model.SciProject.Language, MakeValidName(value, true));
				if (_type != newtype)
				{
					_type = newtype;
					SciCompoundMember attr = (SciCompoundMember)this.GetSciElement();
					// The CLR form is written, so the next Update reads "System.Int32", maps it to
					// itself and matches _type, reporting no change.
					attr.Type.SetText(_type);
					Owner.MaintainAutoCode();
				}
			}
		}

		public string InitialValue
		{
			get { return _initialValue; }
			set {
				_initialValue = value;
				// The value is also stored as the "initialValue" tagged value.
				TaggedValues.SetTaggedValue("initialValue", value);
			}
		}
	}
}
