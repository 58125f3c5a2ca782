using System;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Text;

using Elrevia.SCI;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Base class for all types representing UML elements.
	/// </summary>
	public class EcoObject
	{
		private Hashtable m_userdata;

		public Hashtable UserData
		{
			get
			{
				// The table is created on first access, so UserData never returns null.
				if (m_userdata == null)
				{
					m_userdata = new Hashtable();
				}
				return m_userdata;
			}
		}

	}


	/// <summary>
	/// Base class for all types representing named UML elements.
	/// </summary>
	public class EcoElement : EcoObject
	{
		private SciElement m_el;

		/// <summary>
		/// The name of this element.
		/// </summary>
		private string m_name;

		/// <summary>
		/// Internal function used to change the Name property
		/// but does not change the sci element, since this
		/// internal function is used when the sci element actually
		/// has changed.
		/// </summary>
		/// <param name="newname"></param>
		protected void InternalSetName(string newname)
		{
			m_name = newname;
		}

		public EcoElement(SciElement el)
		{
			this.m_el = el;
			if (el != null)
			{
				this.m_name = el.Name;

				// A back-reference is stored under "ECO" so the SCI element can reach its model
				// element.
				el.UserData["ECO"] = this;
			}
			// UmlElementType is a virtual call made from the base constructor. A derived override
			// runs before the derived constructor body.
			m_taggedValues = new TaggedValueDictionary(this,
				DefaultTaggedValues.Instance.GetDefinitions(UmlElementType));
		}

		/// <summary>
		/// Called by the EcoModel to ask an object to update itself.
		/// If a change occurred, the object adds itself to the
		/// list of changed objects.
		/// </summary>
		/// <param name="changes">The list where changed objects should
		/// be appended.
		/// </param>
		/// <returns>True if a change was recorded. False otherwise.</returns>
		public virtual bool Update(IList changes)
		{
			// During a transaction the element is only queued and reports no change. The name
			// comparison happens when the queued update runs.
			if (this.Model.InTransaction)
			{
				// Finish transaction first and then update later
				Model.AddToUpdateModel(this);
				return false;
			}

			if (m_el != null && m_el.Name != m_name)
			{
				string oldname = m_name;
				m_name = m_el.Name;
				NameChanged(oldname);
				changes.Add(this);
				return true;
			}


			return false;
		}

		/// <summary>
		/// Ask the object for a reference to the defining model.
		/// </summary>
		public virtual EcoModel Model
		{
			get
			{
				return null;
			}
		}

		protected void ClearSciEnumeration(IEnumerable e)
		{
			IEnumerator i = e.GetEnumerator();
			while (i.MoveNext())
			{
				((SciObject)i.Current).Delete();
			}
		}
		protected SciElement FindElementByName(string name,
			IEnumerable e, Type elementType)
		{
			IEnumerator i = e.GetEnumerator();
			while (i.MoveNext())
			{
				SciElement element =(SciElement)i.Current;
				// IsSubclassOf is false for elementType itself, so only elements of a derived type
				// match.
				if (element.GetType().IsSubclassOf(elementType) &&
					element.Name == name)
				{
					return element;
				}
			}
			return null;
		}

		bool m_deleted = false;	// true, if the element is deleted.

		public bool Deleted
		{
			get{ return m_deleted;}
		}
		/// <summary>
		/// Delete the corresponding object in the underlying SCI model.
		/// </summary>
		public virtual void Delete()
		{
			GetSciElement().Delete();
			// The element is marked deleted only if the SCI delete returns without throwing.
			m_deleted = true;
		}

		/// <summary>
		/// The SCI element corresponding to this element.
		/// </summary>
		public SciElement GetSciElement()
		{
			return m_el;
		}

		/// <summary>
		/// sets the sci object corresponding to an eco object.
		/// </summary>
		/// <param name="e">The SCI element representing this object.</param>
		internal void SetSciElement(SciElement e)
		{
			m_el = e;
		}

		/// <summary>
		/// Abstract, must be overloaded in concrete classes.
		/// Used by update functions to do a virtual call to a static function.
		/// </summary>
		protected virtual string UmlElementType
		{
			get
			{
				return ""; // Should be abstract but was a mistake original code.
			}
		}

		public EcoElement FindChildByName(string name)
		{
			Hashtable ht = GetAllChildren();
			return (EcoElement)ht[name];
		}

		/// <summary>
		/// Return the 'effective' SciElement for properties, methods and attributes.
		/// This function will return the SciElement that actually holds the 'custom attributes'
		/// for a concrete UML element, such as a method or a property or a field.
		///
		/// A pure source UML element is not porperly defined by the indexer portion of the
		/// SciProject. Most things must be pulled out of the source representation.
		///
		/// The SciProject represents a pure Indexer but as such only provides limited information.
		/// </summary>
		/// <returns></returns>
		public virtual SciElement EffectiveSciElement()
		{
			return GetSciElement();
		}

		/// <summary>
		/// Called when the name of a class has actually changed from
		/// the parent's perspective. This function invalidates all children
		/// if necessary.
		/// </summary>
		internal virtual void NameChanged(string oldname)
		{
			// Base class just ignores name changed.
		}

		/// <summary>
		/// Virtual function that can be overloaded to reconstruct automatically
		/// managed code (such as fields) as needed.
		/// </summary>
		internal virtual void MaintainAutoCode()
		{
			// Base class just ignores autocode.
		}
		internal void SetMetaTagIfChanged(string name, string value, string defaultvalue)
		{
			// A value equal to the default removes the tag instead of writing it. With the
			// stereotype, an empty string removes the "stereotype" meta tag.
			if (value != defaultvalue)
			{
				SetMetaTag(name, value);
			}
			else
			{
				RemoveMetaTag(name);
			}
		}

		/// <summary>
		/// Return the "fully qualified name" of an element
		/// that is the element type + '.' + identifier path to that element.
		/// This identifier does not include the affinity char ($ in Ruby for instance).
		/// </summary>
		public virtual string QualifiedName
		{
			get
			{
				SciElement sciel = EffectiveSciElement();

				if (sciel != null)
				{
					return sciel.QualifiedName;
				}
				return null;
			}
		}
		internal void SetMetaTag(string name, string value)
		{
			SetMetaTag(name, new CodePrimitiveExpression(value), null);
		}

		private DomHelper CreateHelper()
		{
			return new DomHelper(GetSciElement(), Model.Project);
		}

		private CodeAttributeDeclarationCollection
			EffectiveAttributeCollection(DomHelper helper)
		{
			if (helper.Class() != null)
				return helper.Class().CustomAttributes;
			else if (helper.GetMember() != null)
				return ((CodeTypeMember)helper.GetMember()).CustomAttributes;
			else
				return null; // shouldn't happen
		}

		internal void SetMetaTag(string name,
			CodeExpression primitiveValue, CodeExpression index)
		{
			DomHelper helper = CreateHelper();
			CodeAttributeDeclarationCollection attributes
				= EffectiveAttributeCollection(helper);
			CodeAttributeDeclaration attribute = null;
			int foundpos = -1;
			// Only the first matching meta attribute is replaced. Its index is kept so the new
			// attribute goes back in the same place and the attribute order in the source stays
			// the same. The loop breaks right after RemoveAt because changing the collection
			// during a foreach ends the enumeration.
			foreach (CodeAttributeDeclaration d in attributes)
			{
				if (SciHelper.IsUmlMetaAttribute(d)
					&& SciHelper.GetAttributeName(d) == name)
				{
					foundpos = attributes.IndexOf(d);
					attributes.RemoveAt(foundpos);
					break;
				}
			}
			// The attribute is placed in the collection before its arguments are added. Arguments
			// are added to that same object, so they show up in the collection as well.
			attribute = new CodeAttributeDeclaration("UmlMetaAttribute");
			if (foundpos != -1)
			{
				attributes.Insert(foundpos, attribute);
			}
			else
			{
				attributes.Add(attribute);
			}
			attribute.Arguments.Add(new CodeAttributeArgument(
				new CodePrimitiveExpression(name)));
			attribute.Arguments.Add(new CodeAttributeArgument(primitiveValue));
			if (index != null)
			{
				attribute.Arguments.Add(new CodeAttributeArgument("Index", index));
			}
			// Every path that edits the attribute collection ends with Flush on the same helper
			// that supplied the collection.
			helper.WriteDom();
		}

		internal void SetMetaTag(string name)
		{
			DomHelper helper = CreateHelper();
			CodeAttributeDeclarationCollection attributes
				= EffectiveAttributeCollection(helper);
			CodeAttributeDeclaration attribute = null;
			int foundpos = -1;
			// Any UmlElement attribute is replaced, whatever its argument. A null name produces an
			// attribute with no arguments.
			foreach (CodeAttributeDeclaration d in attributes)
			{
				if (SciHelper.IsUmlElement(d))
				{
					foundpos = attributes.IndexOf(d);
					attributes.RemoveAt(foundpos);
					break;
				}
			}
			attribute = new CodeAttributeDeclaration("UmlElement");
			if (foundpos != -1)
			{
				attributes.Insert(foundpos, attribute);
			}
			else
			{
				attributes.Add(attribute);
			}
			if (name!=null)
			{
				attribute.Arguments.Add(new CodeAttributeArgument(
					new CodePrimitiveExpression(name)));
			}

			helper.WriteDom();
		}

		internal void RemoveMetaTag(string name)
		{
			DomHelper helper = CreateHelper();
			CodeAttributeDeclarationCollection attributes
				= EffectiveAttributeCollection(helper);
			// Only the first matching meta attribute is removed, and the loop breaks before the
			// next MoveNext.
			foreach (CodeAttributeDeclaration d in attributes)
			{
				if (SciHelper.IsUmlMetaAttribute(d)
					&& SciHelper.GetAttributeName(d) == name)
				{
					attributes.Remove(d);
					break;
				}
			}
			helper.WriteDom();
		}

		protected void InternalSetStereotype(string value)
		{
			m_stereotype = value;
		}
		public string Stereotype
		{
			get
			{
				return m_stereotype;
			}
			set
			{
				m_stereotype = value;
				SetMetaTagIfChanged("stereotype", value, "");
			}
		}

		public virtual Hashtable GetAllChildren()
		{
			return new Hashtable();
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				// The name is cleaned before CanSetName runs, so the check applies to the final
				// form. For example, " my.name x" becomes "my_name_x".
				value = MakeValidName(value, false);
				if (CanSetName(value))
				{
					string oldname = m_name;
					// m_name is assigned before the SCI rename, so a later Update finds both names
					// equal and records no change for this rename.
					m_name = value;
					Model.StartTransaction();
					// The finally block ends the transaction even if the rename or NameChanged
					// throws. By then m_name already holds the new value.
					try
					{
						GetSciElement().Name = value;
						NameChanged(oldname);
					}
					finally
					{
						Model.EndTransaction();
					}
				}
			}
		}

		/// <summary>
		/// Return occupied names for this element, such as attribute names
		/// within a class. </summary>
		internal virtual Hashtable GetAllOccupiedNames()
		{
			return GetAllChildren();
		}

		internal bool CanUseName(string name)
		{
			Hashtable m_occupied = GetAllOccupiedNames();
			return m_occupied[name] == null;
		}

		internal string UniqueNameDigits(string name)
		{
			return UniqueName(name, false);
		}

		/// <summary>
		/// Suppose "Attr" and "Attr_1" are occupied. With startwithnodigit true, "Attr" is tried
		/// first and then "Attr_2" is returned. With false, the first candidate is always "Attr_1",
		/// even if "Attr" is free.
		/// </summary>
		internal string UniqueName(string name, bool startwithnodigit)
		{
			Hashtable m_occupied = GetAllOccupiedNames();
			int i = 1;
			string candidate = string.Format("{0}_{1}",name,i);
			if (startwithnodigit)
			{
				i = 0;
				candidate = name;
			}

			while (m_occupied[candidate] != null)
			{
				i++;
				candidate = string.Format("{0}_{1}",name,i);
			}
			return candidate;
		}

		/// <summary>
		/// Ensure a valid identifier by replacing invalid characters by underscor.
		/// </summary>
		/// <param name="name">The string we want to make a valid identifier out of.
		/// </param>
		/// <param name="allowdots">True if dots are kept, false if they are replaced.
		/// </param>
		/// <returns></returns>
		protected string MakeValidName(string name, bool allowdots)
		{
			// The name is trimmed first, then every character that is neither a letter nor a digit
			// becomes '_'. For example, " a-b.c " with allowdots false gives "a_b_c".
			name = name.Trim();

			StringBuilder sb = new StringBuilder(name.Length);
			for (int i = 0; i < name.Length; i++)
			{
				if (name[i] == '.')
				{
					if (allowdots)
					{
						sb.Append('.');
					}
					else
					{
						sb.Append('_');
					}
				}
				else if (!Char.IsLetterOrDigit(name[i]))
				{
					sb.Append('_');
				}
				else
				{
					sb.Append(name[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Get unqualified type name (Identifier only, in oher words the name after the last dot (if any))
		/// </summary>
		/// <param name="name">Type expression</param>
		/// <returns>Unqualified name</returns>
		protected string UnqualifiedName(string Name)
		{
			// The text after the last dot is returned, so "A.B.C" gives "C". A name without a dot
			// is returned whole.
			int i = Name.LastIndexOf('.');
			if (i == -1)
			{
				return Name;
			}
			return Name.Substring(i+1);
		}

		/// <summary>
		/// Checks if a given identifier name is a valid identifier.
		/// </summary>		/// <param name="name">The name</param>
		/// <returns>bool</returns>

		public static bool IsValidLanguageIndependentIdentifier(string value)
		{
			if ((value == null) || (value.Length == 0))
				{
					return false;
				}

			// The first character may not be a digit. Every character, the first included, is then
			// checked in the loop below, which runs from the end.
			if ((Char.GetUnicodeCategory(value[0]) ==
				UnicodeCategory.DecimalDigitNumber))
			{
				return false;
			}

			for (int i = value.Length; i-- > 0; )
			{
				UnicodeCategory category = Char.GetUnicodeCategory(value[i]);

				if (! (
						   (category == UnicodeCategory.UppercaseLetter         ) ||
							  (category == UnicodeCategory.LowercaseLetter         ) ||
							  (category == UnicodeCategory.TitlecaseLetter         ) ||
							  (category == UnicodeCategory.ModifierLetter          ) ||
							  (category == UnicodeCategory.OtherLetter             ) ||
							  (category == UnicodeCategory.NonSpacingMark          ) ||
							  (category == UnicodeCategory.SpacingCombiningMark    ) ||
							  (category == UnicodeCategory.DecimalDigitNumber      ) ||
							  (category == UnicodeCategory.ConnectorPunctuation       )
					   ) )
				{
					return false;
				}
			}
			return true;
		}
		public static bool IsValidDelphiIdentifier(string value)
		{
			// Only ASCII letters, digits and '_' are accepted, and the first character must not be
			// a digit.
			char c = value[0];
			if ((c!='_') &&
				((c<'A') || (c>'Z')) &&
				((c<'a') || (c>'z'))
				)
			{
				return false;
			}
			for (int i = value.Length; i-- > 0; )
			{
				c = value[i];
				if ((c!='_') &&
					((c<'a') || (c>'z')) &&
					((c<'A') || (c>'Z')) &&
					((c<'0') || (c>'9'))
					)
				{
					return false;
				}
			}
			return true;
		}
		public static bool IsValidCsIdentifier(string value)
		{
			return IsValidLanguageIndependentIdentifier(value);
		}
		public bool IsValidIdentifier(string value)
		{
			// For any language other than these two, every name is rejected, so renames cannot
			// succeed.
			switch (Model.SciProject.Language)
			{
			case ("csharp"): return IsValidCsIdentifier(value);
			case ("delphi"): return IsValidDelphiIdentifier(value);
			}
			return false;
		}
		/// <summary>
		/// Checks whether the element may be renamed to the given name.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool CanSetName(string value)
		{
			// This is the starting value.
			// We want to first word off all of
			// the false conditions.
			bool result = true;
			// Setting the current name again is rejected, which makes the setter a no-op.
			if ((value == null) || (value == "") || (value == this.Name) || (!IsValidIdentifier(value)))
			{
				result = false;
			}
			if (result && SourceParent != null && !SourceParent.CanUseName(value))
			{
				result = false;
			}
			if (result && (this.GetSciElement()) is SciClass)
			{
				SciClass cls = (SciClass)this.GetSciElement();
				// A class must also be unique project-wide. For example, renaming to "Foo" in
				// namespace "A.B" fails if "A.B.Foo" exists.
				string qualifiedname = cls.Namespace + '.' + value;
				SciClass found = Model.SciProject.FindClass(qualifiedname);
				if (found != null)
				{
					result = false;
				}
			}
			return result;
		}


		public virtual EcoElement SourceParent
		{
			get
			{
				return null;
			}
		}




		/// <summary>
		/// A collection of tagged value name-vaue pairs.
		/// This is the C# version of the tagged values.
		/// </summary>
		public TaggedValueDictionary TaggedValues
		{
			get
			{
				return m_taggedValues;
			}
		}
		private TaggedValueDictionary m_taggedValues;

		private string m_stereotype;


		/// <summary>
		/// Virtual funtion called when the tagged values have changed from
		/// the .Net side and the changes need to be reflected in the source.
		/// </summary>
		internal virtual void TaggedValueChanged()
		{
			DomHelper helper = CreateHelper();
			CodeAttributeDeclarationCollection attributes
				= EffectiveAttributeCollection(helper);
			Hashtable existing = new Hashtable();

			if (attributes != null)
			{
				foreach (CodeAttributeDeclaration d in attributes)
				{
					if (SciHelper.IsUmlTaggedValue(d))
					{
						// Hashtable.Add throws on a duplicate key, so two tagged-value attributes
						// with the same tag name in the source raise an ArgumentException here.
						existing.Add(SciHelper.GetTaggedValueTag(d), d);
					}
				}
			}
			Hashtable defs = DefaultTaggedValues.Instance.GetDefinitions(UmlElementType);
			foreach (DictionaryEntry de in this.TaggedValues)
			{
				string name = (string)de.Key;
				string value = (string)de.Value;
				int foundpos = -1;
				TaggedValueDefinition tagdef = (TaggedValueDefinition) defs[name];
				CodeAttributeDeclaration cad = (CodeAttributeDeclaration) existing[name];
				// A value equal to its declared default is never written, and any attribute
				// already holding it is removed. The source therefore carries only values that
				// differ from the defaults.
				if (tagdef != null && value == tagdef.DefaultValue)
				{
					if (cad != null)
					{
						// Remove the default tagged value from the source code
						attributes.Remove(cad);
					}
					// Regardless, don't add the default value.
					continue;
				}

				if (cad != null)
				{
					if (cad.Arguments.Count == 1 &&
					   cad.Arguments[0].Value is CodePrimitiveExpression &&
					   ((CodePrimitiveExpression)cad.Arguments[0].Value).Value.ToString() == value)
					{
						// Ok, the current CAD is already correct so skip this.
						continue;
					}
					// There was an existing CAD but it is not the same as the current value
					// so remove the original and save the position.
					foundpos = attributes.IndexOf(cad);
					// The position is kept so the replacement is inserted where the old attribute
					// stood.
					attributes.RemoveAt(foundpos);
				}
				// By this point we are adding a new tagged value that supplants an existing
				// tagged value or the old value.
				CodeAttributeDeclaration attribute = new CodeAttributeDeclaration("UmlTaggedValue");
				attribute.Arguments.Add(new CodeAttributeArgument(
					new CodePrimitiveExpression(name)));
				attribute.Arguments.Add(new CodeAttributeArgument(
					new CodePrimitiveExpression(value)));
				if (foundpos == -1)
				{
					attributes.Add(attribute);
				}
				else
				{
					attributes.Insert(foundpos, attribute);
				}
			}
			helper.WriteDom();
			MaintainAutoCode(); // Anyone affected by the tagged value should recalc.
		}

		public virtual bool CanDelete()
		{
			return true;
		}
	}

	public class EcoFeature : EcoElement
	{
		public EcoFeature(SciElement el)
			:base(el)
		{
		}

		public VisibilityKind Visibility
		{
			get
			{
				SciProperties pr = GetSciElement().SciProperties;
				// The order of these checks decides which visibility wins when several flags are
				// set. With no flag set, the result is Public.
				if (pr[SciProperty.PUBLIC])
				{
					return VisibilityKind.Public;
				}
				if (pr[SciProperty.PROTECTED])
				{
					return VisibilityKind.Protected;
				}
				if (pr[SciProperty.PACKAGE])
				{
					return VisibilityKind.Package;
				}
				if (pr[SciProperty.INTERNAL])
				{
					return VisibilityKind.Friend;
				}
				if (pr[SciProperty.PRIVATE])
				{
					return VisibilityKind.Private;
				}
				return VisibilityKind.Public;
			}
			set
			{
				SciProperties pr = GetSciElement().SciProperties;
				// All flags are cleared first so that exactly one visibility flag is set
				// afterwards.
				pr[SciProperty.PUBLIC] = false;
				pr[SciProperty.PROTECTED] = false;
				pr[SciProperty.PACKAGE] = false;
				pr[SciProperty.INTERNAL] = false;
				pr[SciProperty.PRIVATE] = false;

				switch (value)
				{
				case VisibilityKind.Public:
					pr[SciProperty.PUBLIC] = true;
					break;
				case VisibilityKind.Protected:
					pr[SciProperty.PROTECTED] = true;
					break;
				case VisibilityKind.Package:
					pr[SciProperty.PACKAGE] = true;
					break;
				case VisibilityKind.Friend:
					pr[SciProperty.INTERNAL] = true;
					break;
				case VisibilityKind.Private:
					pr[SciProperty.PRIVATE] = true;
					break;
				default:
					pr[SciProperty.PUBLIC] = true;
					break;
				}
			}
		}
	}

	public class EcoStructuralFeature : EcoFeature
	{
		public EcoStructuralFeature(SciElement el)
			:base(el)
		{
		}

		internal int m_StorageIndex;
		public virtual bool IsSettable
		{
			get
			{
				return true;
			}
		}

	}
}
