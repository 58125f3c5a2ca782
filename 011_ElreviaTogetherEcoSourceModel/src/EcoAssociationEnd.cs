/*
 * Models one side of an association and keeps the property generated for it in source in step with
 * its model state. The constructor reads multiplicity, aggregation, stereotype and tagged values
 * from the member's custom attributes. For a compound member it also resolves the class the
 * property's type points at, going through the indexer when that type is an array. When no
 * association is passed in, the end keeps the association name and index until SetAssociation
 * binds it. The Navigable, Multiplicity, Class and Aggregation setters rewrite meta tags and,
 * through UpdateFromEco and FillMethod, regenerate the property body before asking the owning
 * classes to maintain their auto code. The FQ... methods pick the type names used in generated
 * code, switching to IList or System.Object for delphi projects when the related classes sit in
 * different files.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;

using Elrevia.SCI;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for EcoAssociationEnd.
	/// </summary>
	public class EcoAssociationEnd : EcoStructuralFeature
	{
		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/constructor/*'/>
		public EcoAssociationEnd(SciElement el, CodeTypeMember member, EcoAssociation assoc, EcoClass c, int index) : base(el) 
		{
			// assoc is null when reading from a C# or Java file because we read associations in to EcoClasses first and then add the associations
			// but not the associationends to the association.  We have to add the assocationends when localizing associations.
			association = assoc;
			// With an association given, the end registers itself in that association's slot index
			// (0 is read back as ClientEnd, 1 as SupplierEnd). Otherwise the name and index are
			// parked here for SetAssociation to use later.
			if (assoc != null) 
			{
				assoc.SetAssociationEnd(this, index);
			}
			else 
			{
				// Kept unqualified because SetAssociation compares it with the association's plain
				// Name; a qualified name would never match.
				tempAssocName = UnqualifiedName(SciHelper.GetUmlAssociationName(member));
				tempIndex = index;
			}

			// With no multiplicity attribute the default "0..1" gives an upper limit of 1, so
			// IsMulti is false.
			multiplicity = SciHelper.GetMetaAttribute("multiplicity", member.CustomAttributes, "0..1");

			// Only a field reference such as AggregationKind.Composite is recognised. An unknown
			// field name matches no case, so the aggregation field keeps its default value.
			CodeExpression codeaggr = SciHelper.GetMetaAttribute2("aggregation", member.CustomAttributes);
			if (codeaggr != null && codeaggr is CodeFieldReferenceExpression)
			{
				switch (((CodeFieldReferenceExpression)codeaggr).FieldName)
				{
					case "None": 
						aggregation = AggregationKind.None;
						break;
					case "Aggregate":
						aggregation = AggregationKind.Aggregate;
						break;
					case "Composite":
						aggregation = AggregationKind.Composite;
						break;
				}
			}
			else
			{
				aggregation = AggregationKind.None;
			}

			eclass = c;
			navigable = true;

			// A compound member is the navigable form, a property whose type names the other
			// side's class. A SciClass element is the non-navigable form, which takes its name
			// from the "name" attribute.
			if (el is SciCompoundMember) 
			{
				SciCompoundMember scom = (SciCompoundMember) el;
				SciElement ce = scom.Type.ReferencedElement;
				if (ce is SciClass) 
				{
					SciClass sc = (SciClass) ce;

					// For an array type the element class comes from an indexed property or from a
					// method named "Item". If several members match, the last one found wins.
					if (sc.Kind == SciElementKind.SCI_ET_ARRAY)
					{
						// resolve the collection class 
						foreach (SciElement item in sc.Members) 
						{
							if (item is SciCompoundMember) 
							{
								SciCompoundMember smem = (SciCompoundMember) item;

								if ((smem.Kind == SciElementKind.SCI_EK_INDEXEDPROPERTY) || ((smem.Kind == SciElementKind.SCI_EK_METHOD) && (smem.Name == "Item"))) 
								{
									SciElement iteme = smem.Type.ReferencedElement;
									if (iteme != null) 
									{
										collectionClass = (SciClass) iteme;
									}
								}
							}
						}
					}
					else  
					{
						// The other end's Class getter reads collectionClass to find its own
						// EcoClass lazily.
						collectionClass = sc;
					}
				}
				SciHelper.GetTaggedValues(member.CustomAttributes, TaggedValues);
				InternalSetStereotype(SciHelper.GetMetaAttribute("stereotype", member.CustomAttributes, ""));
			}
			else if (el is SciClass) 
			{
				// Keeps the current Name when no "name" attribute is present.
				InternalSetName(SciHelper.GetMetaAttribute("name", member.CustomAttributes, Name));
				navigable = false;
			}
		}

		#region Properties...

		private AggregationKind aggregation;
		private bool navigable;
		private SciClass collectionClass;
		/// <summary>
		/// tempAssocName and tempIndex hold a pending binding. Once SetAssociation binds the end,
		/// tempAssocName is set back to null.
		/// </summary>
		private string tempAssocName;
		private int tempIndex;
		private EcoAssociation association = null;
		private EcoClass eclass = null;
		private string multiplicity = null;

		protected override string UmlElementType { get { return "AssociationEnd"; }}
		public override EcoModel Model { get { return Association.Model; } }

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/SetAssociation/*'/>
		internal void SetAssociation(EcoAssociation assoc)
		{
			// This can happen if the class is loaded from the source code before the association
			if (association == null && tempAssocName == assoc.Name)
			{
				// Both the null check on association and the cleared tempAssocName stop a second
				// association with the same name from binding this end again.
				association = assoc;
				assoc.SetAssociationEnd(this, tempIndex);
				tempAssocName = null;
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/Aggregation/*'/>
		public AggregationKind Aggregation
		{
			get
			{
				return aggregation;
			}
			set
			{
				// None removes the tag instead of writing AggregationKind.None. The constructor
				// reads a missing tag as None, so the value survives a round trip.
				aggregation = value;
				switch (value) 
				{
					case AggregationKind.None:
						RemoveMetaTag("aggregation");
						break;
					case AggregationKind.Aggregate:
						SetMetaTag("aggregation", new CodeFieldReferenceExpression(new CodeTypeReferenceExpression("AggregationKind"), "Aggregate"), null);
						break;
					case AggregationKind.Composite:
						SetMetaTag("aggregation", new CodeFieldReferenceExpression(new CodeTypeReferenceExpression("AggregationKind"), "Composite"), null);
						break;
				}

			}
		}


		/// <summary>
		/// Writes the "association" tag as the association path plus this end's slot, which is 1
		/// for the supplier slot and 0 otherwise. Without a link class the path is Owner.Name + "."
		/// + Name, for example "Pkg.Owns"; with one it is just Name.
		/// </summary>
		internal void SetAssociationPointer() 
		{
			int assocEnd = 0;
			if (Association.GetAssociationEnd(1) == this)  // Is it really the supplier end property?
			{
				assocEnd = 1;
			}
			// For delphi, when this end and the association live in different files, the path is
			// written as a string literal rather than a typeof expression.
			if (this.GetSciElement().Project.Language == "delphi" && this.GetSciElement().ContainingFile != this.Association.GetSciElement().ContainingFile)
			{
				SetMetaTag("association", new CodePrimitiveExpression(Association.AssociationSciPathName()), new CodePrimitiveExpression(assocEnd)); 
			}
			else 
			{
				SetMetaTag("association", new CodeTypeOfExpression(new CodeTypeReference(Association.AssociationSciPathName())), new CodePrimitiveExpression(assocEnd)); 
			}
			SetMetaTag("multiplicity", multiplicity);
		}

		/// <summary>
		/// Regenerates the auto code of the owning class and of any link class.
		/// UpdateFromEco(false) then rewrites the property only if it is marked auto-maintained.
		/// </summary>
		internal override void NameChanged(string oldname) 
		{
			// This is very unfortunate: the SCI will always rename links starting in the AssocationClass instead of the Property so we
			// have to fix up the code instead of just letting it rename.
			Class.MaintainAutoCode();
			if (Association.LinkClass != null) 
			{
				Association.LinkClass.MaintainAutoCode();
			}
			UpdateFromEco(false);
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/Navigable/*'/>
		public bool Navigable 
		{
			set 
			{
				// Acts only when the value changes. Becoming navigable replaces the standalone
				// element with a new auto-maintained property on Class, typed by the other end's
				// class. Becoming non-navigable deletes the property and creates a class element
				// in the association's package.
				if (navigable != value) 
				{
					Model.StartTransaction();
					try
					{
						if (value) 
						{
							// we're currently not navigable and we're being asked to become navigable
							if (this.GetSciElement() != null) 
							{
								GetSciElement().Delete();
							}
							CodeMemberProperty prop = Class.AddAutoMaintainedProperty(Name, OtherEndClass.Name, MemberAttributes.Public|MemberAttributes.Final, "AssociationEnd"); 
							SciCompoundMember smem = Class.FindCompoundMember(prop);
							this.SetSciElement(smem);
							UpdateFromEco(true);
							Class.MaintainAutoCode();
						}
						else 
						{
							GetSciElement().Delete();
							this.SetSciElement(Association.Owner.AddNewClassToSci(Name, "AssociationEnd"));
						}
						// update attributes
						SetAssociationPointer();
						// Assigned after the element swap and before SetOtherProperties, which
						// checks Navigable. The other end is regenerated as well, because its type
						// names depend on whether this end is navigable.
						navigable = value;
						Association.MaintainAutoCode();
						OtherAssociationEnd.SetOtherProperties();
						SetOtherProperties();
					}
					finally
					{
						Model.EndTransaction();
					}
				}
			}
			get 
			{
				return navigable;
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/Association/*'/>
		public EcoAssociation Association 
		{
			get 
			{
				return association;
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/Class/*'/>
		public EcoClass Class 
		{
			get 
			{
				// With no class set, the class is derived from the other end's collectionClass,
				// since the type of that end's property is this end's class. This end is then
				// registered with the class it found.
				if (eclass == null && OtherAssociationEnd != null && OtherAssociationEnd.collectionClass != null) 
				{
					eclass = Model.EnsuredEcoClassForSciClass(OtherAssociationEnd.collectionClass, null);
					eclass.AddAssociationEnd(this);
				}

				return eclass;
			}

			set 
			{
				// this should virtually never happen but could when newly created processes rename other classes.  

				if (Navigable) 
				{
					DomHelper dh = new DomHelper(GetSciElement(), Model.Project);
					DomHelper newdh = new DomHelper(value.GetSciClass(), Model.Project);
					CodeMemberProperty oldmeth = (CodeMemberProperty) dh.GetMember();
					CodeMemberProperty newmeth = new CodeMemberProperty();
					EcoCodeDomUtil.AssignMethod(oldmeth, newmeth);
					// remove the line pragmas so a new set will be added.
					foreach (CodeStatement cs in oldmeth.GetStatements)
					{
						cs.LinePragma = null;
					}
					foreach (CodeStatement cs in oldmeth.SetStatements)
					{
						cs.LinePragma = null;
					}
					newmeth.GetStatements.AddRange(oldmeth.GetStatements);
					newmeth.SetStatements.AddRange(oldmeth.SetStatements);
					
					// add the property to the new class
					newdh.GetType().Members.Add(newmeth);
					newdh.WriteDom();

					dh = null;
					newdh = null;
					// then remove it from the old class
					dh = new DomHelper(GetSciElement(), Model.Project);
					dh.GetType().Members.Remove(dh.GetMember());
					dh.WriteDom();
					dh = null;

					// get this from the new EcoClass
					SciCompoundMember newsmem = value.FindCompoundMember(Name);   
					SetSciElement(newsmem);
				}
				this.eclass = value;
				// The other end's generated type names come from this end's Class, so its property
				// is rebuilt.
				OtherAssociationEnd.SetOtherProperties();
			}
		}
		
		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/SourceParent/*'/>
		public override EcoElement SourceParent 
		{
			get 
			{
				return Class;
			}
		}
		#endregion

		/// <summary>
		/// Only navigable ends own a property to regenerate.
		/// </summary>
		internal void SetOtherProperties()
		{
			if (Navigable) 
			{
				UpdateFromEco(true);
			}
		}

		private void UpdateFromEco(bool force)
		{
			DomHelper dh = new DomHelper(GetSciElement(), Model.Project);
			CodeMemberProperty oldmeth = (CodeMemberProperty) dh.GetMember();
			// force skips the auto-maintained check. The rebuilt property is inserted at the old
			// index, so the class keeps its member order.
			if (force || SciHelper.IsUmlElementAutoMaintained(oldmeth))
			{
				CodeMemberProperty newmeth = new CodeMemberProperty();
				EcoCodeDomUtil.AssignMethod(oldmeth, newmeth);
				newmeth.Name = Name;
				int ind = dh.GetType().Members.IndexOf(oldmeth);
				dh.GetType().Members.RemoveAt(ind);
				FillMethod(newmeth);
				dh.GetType().Members.Insert(ind, newmeth);
				dh.WriteDom();
				Class.MaintainAutoCode();
			}
		}

		private void FillMethod(CodeMemberProperty newmeth) 
		{
			// The backing member is "_" plus the end name, for example this._Orders for an end
			// named Orders.
			CodePropertyReferenceExpression returnproperty = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(),"_"+Name);
			/***************************************************************/
			/******** add the method statements ****************************/
			/***************************************************************/
			CodeCommentStatement comment = new CodeCommentStatement(EcoSourceModelResources.GetString("sUserCodeHere"));
			CodeCommentStatement sectioncomment = new CodeCommentStatement(EcoSourceModelResources.GetString("sInterfaceSectionProperty"));
			CodeTypeReference returnType = new CodeTypeReference(FQReturnTypeName());
			newmeth.Type = returnType;
			// A multi end returns a new adapter wrapping the backing member and gets no setter. A
			// single end returns the member directly and gets a setter only when IsSettable is
			// true.
			if (IsMulti) 
			{
				CodeTypeReference collectionType = new CodeTypeReference(AdapterName());
				CodeMethodReturnStatement statement = new CodeMethodReturnStatement(new CodeObjectCreateExpression(collectionType, returnproperty));
				newmeth.GetStatements.Add(comment);
				// Only delphi projects get the interface-section comment.
				if (GetSciElement().SciProject.Language == "delphi")
				{
					newmeth.GetStatements.Add(sectioncomment);
				}
				newmeth.GetStatements.Add(statement);
			} 
			else 
			{
				newmeth.GetStatements.Add(comment);
				if (GetSciElement().SciProject.Language == "delphi")
				{
					newmeth.GetStatements.Add(sectioncomment);
				}
				newmeth.GetStatements.Add(new CodeMethodReturnStatement(returnproperty));
				if (IsSettable)
				{
					newmeth.SetStatements.Add(new CodeAssignStatement(returnproperty, new CodePropertySetValueReferenceExpression()));
				}
			}
		}
		

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/SetClassOnly/*'/>
		private void SetClassOnly(EcoClass value)
		{
			// Unlike the Class setter, this moves no code and does not notify the other end.
			this.eclass = value;
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/OtherAssociationEnd/*'/>
		public EcoAssociationEnd OtherAssociationEnd 
		{
			get 
			{
				if (Association != null) 
				{
					// Ends are compared by reference. Any end that is not in slot 0 gets slot 0
					// back.
					if (Association.GetAssociationEnd(0) == this) 
					{
						return Association.GetAssociationEnd(1);
					}
					else 
					{
						return Association.GetAssociationEnd(0);
					}
				}
				return null;
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/OtherEndClass/*'/>
		public EcoClass OtherEndClass 
		{
			get 
			{
				EcoAssociationEnd EcoAssociationEnd = OtherAssociationEnd;
				if (EcoAssociationEnd != null) 
				{
					return EcoAssociationEnd.Class;
				} 
				else 
				{
					return null;
				}
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/Multiplicity/*'/>
		public String Multiplicity
		{
			get 
			{
				return multiplicity;
			}
			set 
			{
				Model.StartTransaction();
				try 
				{
					// A rebuild happens only when the value crosses between single and multi. For
					// example, "0..1" to "1" keeps the property as it is, while "0..1" to "0..*"
					// turns it into a list.
					bool wasMulti = IsMulti;
					multiplicity = value;
					SetMetaTag("multiplicity", multiplicity);
					if (wasMulti != IsMulti && Navigable) // do not re-model when multiplicity value does not change the size
					{
						UpdateFromEco(true);
					}
					MaintainAutoCode();
					Class.MaintainAutoCode();
				}
				finally
				{
					Model.EndTransaction();
				}
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/IsMulti/*'/>
		public bool IsMulti 
		{
			get 
			{
				return GetUpperLimitForMultiplicity(Multiplicity) > 1;
			}
		}


		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/GetUpperLimitForMultiplicity/*'/>
		public static int GetUpperLimitForMultiplicity(string multiplicity) 
		{
			// Examples: null or blank gives 1, "0..*" gives MaxValue, "1..5" gives 5, and "3"
			// gives 3. An unparsable value such as "abc" and a negative value such as "-2" both
			// give MaxValue.
			if (multiplicity == null || multiplicity.Trim() == "") 
			{
				return 1;
			}
			else 
			{
				int idx = multiplicity.IndexOf("..");
				string upper;
				if (idx == -1) 
				{
					upper = multiplicity.Trim();
				}
				else 
				{
					// The length idx+2 short of the end takes everything after "..".
					upper = multiplicity.Substring(idx+2, (multiplicity.Length-idx)-2).Trim();
				}
				// set the limit to a very large number if the string can't be computed properly
				if (upper == "n" || upper == "*") 
				{
					return System.Int32.MaxValue;
				} 
				else 
				{
					int limit = 0;
					try 
					{
						limit = System.Int32.Parse(upper);
					}
					catch 
					{
						limit = System.Int32.MaxValue;
					}
					if (limit < 0) 
					{
						limit = System.Int32.MaxValue;
					}
					return limit;
				}
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/HasLinkRole/*'/>
		public bool HasLinkRole
		{
			get 
			{
				return (Association != null && Association.LinkClass != null);
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociationEnd"]/IsSettable/*'/>
		public override bool IsSettable
		{
			get 
			{
				// Multi ends and ends of derived associations get no setter in FillMethod.
				return base.IsSettable && !IsMulti && !Association.Derived;
			}
		}

		internal string FQReturnTypeName() 
		{
			// Same file, or a language other than delphi: ListName or Name. For delphi across
			// files, a navigable other end yields IList or System.Object; a non-navigable one
			// yields the qualified names.
			if (OtherEndClass == null) 
			{
				return "System.Object";
			}
			if (Class.GetSciElement().ContainingFile != OtherEndClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi")
			{
				if (OtherAssociationEnd.Navigable)
				{
					if (IsMulti)
					{
						return "IList";
					}
					else
					{
						return "System.Object";
					}
				}
				else 
				{
					if (IsMulti) 
					{
						return OtherEndClass.QualifiedListName;
					}
					else
					{
						return OtherEndClass.QualifiedName;
					}
				}
			}
			else	
			{
				if (IsMulti) 
				{
					return OtherEndClass.ListName;
				}
				else 
				{
					return OtherEndClass.Name;
				}
			}
		}

		internal string AdapterName()
		{
			// ObjectListAdapter pairs with the IList return type that FQReturnTypeName picks for
			// the same delphi cross-file case.
			if (Class.GetSciElement().ContainingFile != OtherEndClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi" && OtherAssociationEnd.Navigable)
			{
				return "ObjectListAdapter";
			}
			else 
			{
				return OtherEndClass.QualifiedListAdapterName;
			}
		}
		
		
		/// <summary>
		/// This method uses the method type dependencies setup in EcoAssociationEnd to return the appropriate
		/// class field type depending on where the class is stored and where the associaiton is stored.
		/// </summary>
		/// <returns>The name of the class</returns>
		internal string FQFieldName() 
		{
			if (OtherEndClass == null) 
			{
				return "System.Object";
			}
			// Differs from FQReturnTypeName only in the single, same-file case, where it returns
			// QualifiedName instead of Name.
			if (Class.GetSciElement().ContainingFile != OtherEndClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi")
			{
				if (OtherAssociationEnd.Navigable)
				{
					if (IsMulti)
					{
						return "IList";
					}
					else
					{
						return "System.Object";
					}
				}
				else 
				{
					if (IsMulti) 
					{
						return OtherEndClass.QualifiedListName;
					}
					else
					{
						return OtherEndClass.QualifiedName;
					}
				}
			}
			else	
			{
				if (IsMulti) 
				{
					return OtherEndClass.ListName;
				}
				else 
				{
					return OtherEndClass.QualifiedName;
				}
			}
		}

		internal string FQGetTypeName()
		{
			if (OtherEndClass == null) 
			{
				return "System.Object";
			}
			// Whenever OtherEndClass is set, a multi end yields IList here. For delphi across
			// files, a single end yields System.Object when the other end is navigable and
			// QualifiedName otherwise.
			if (Class.GetSciElement().ContainingFile != OtherEndClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi")
			{
				if (IsMulti)
				{
					return "IList";
				}
				else
				{
					if (OtherAssociationEnd.Navigable)
					{
						return "System.Object";
					}
					else 
					{
						return OtherEndClass.QualifiedName;
					}
				}
			}
			else	
			{
				if (IsMulti) 
				{
					return "IList";
				}
				else 
				{
					return OtherEndClass.Name;
				}
			}
		}

		internal string FQGetUseTypeName()
		{
			if (OtherEndClass == null) 
			{
				return "System.Object";
			}
			// Here the navigability test is part of the file condition, so a non-navigable other
			// end takes the else branch with QualifiedName.
			if (Class.GetSciElement().ContainingFile != OtherEndClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi"  && OtherAssociationEnd.Navigable)
			{
				if (IsMulti) 
				{
					return "IList";
				}
				else
				{
					return "System.Object";
				}
			}
			else	
			{
				if (IsMulti) 
				{
					return "IList";
				}
				else 
				{
					return OtherEndClass.QualifiedName;
				}
			}
		}


		// link class types
		internal string FQLinkReturnTypeName() 
		{
			if (OtherEndClass == null) 
			{
				return "System.Object";
			}
			// Dereferences Association.LinkClass once OtherEndClass is set, so a link class must
			// exist before this is called.
			if (Class.GetSciElement().ContainingFile != Association.LinkClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi")
			{
				if (IsMulti)
				{
					return "IList";
				}
				else
				{
					if (OtherAssociationEnd.Navigable)
					{
						return "System.Object";
					}
					else 
					{
						return Association.LinkClass.QualifiedName;
					}
				}
			}
			else	
			{
				if (IsMulti) 
				{
					return "IList";
				}
				else 
				{
					return Association.LinkClass.Name;
				}
			}
		}

		internal string FQLinkFieldTypeName() 
		{
			if (OtherEndClass == null) 
			{
				return "System.Object";
			}
			if (Class.GetSciElement().ContainingFile != Association.LinkClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi" && OtherAssociationEnd.Navigable)
			{
				if (IsMulti)
				{
					return "IList";
				}
				else
				{
					return "System.Object";
				}
			}
			else	
			{
				if (IsMulti) 
				{
					return "IList";
				}
				else 
				{
					return Association.LinkClass.QualifiedName;
				}
			}
		}

		internal string FQLinkSetParameterTypeName()
		{
			if (OtherEndClass == null) 
			{
				return "System.Object";
			}
			// Compares the other end's class file with the link class file, not this end's class
			// file.
			if (OtherEndClass.GetSciElement().ContainingFile != Association.LinkClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi" && OtherAssociationEnd.Navigable)
			{
				return "System.Object";
			}
			else
			{
				return OtherEndClass.QualifiedName;
			}
		}

		internal string FQLinkAdapterName() 
		{
			if (Class.GetSciElement().ContainingFile != Association.LinkClass.GetSciElement().ContainingFile && GetSciElement().Project.Language == "delphi" && OtherAssociationEnd.Navigable)
			{
				return "ObjectListAdapter";
			}
			else
			{
				return Association.LinkClass.QualifiedListAdapterName;
			}
		}

		internal string FQLinkMemberName() 
		{
			if (this.Association.LinkClass != null ) 
			{
				// When both ends belong to the same class, the end name is appended to tell the
				// members apart. For example, link class "Marriage" with end "Husband" gives
				// "Marriage_Husband"; otherwise the result is "Marriage".
				return (this.OtherEndClass == this.Class) ? this.Association.LinkClass.Name + '_' + this.Name : this.Association.LinkClass.Name;
			}
			else 
			{
				return "";
			}
		}
	}
}
