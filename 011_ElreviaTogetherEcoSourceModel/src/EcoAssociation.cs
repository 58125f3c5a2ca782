using System;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;

using Elrevia.SCI;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for EcoAssociation.
	/// </summary>
	public class EcoAssociation : EcoElement
	{
		#region Properties...

		private EcoPackage package = null;
		private EcoClass associationclass = null;
		private EcoAssociationEnd[] ecoAssociationEnd = null;

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/Constructor_SciClass_CodeTypeDeclaration_EcoPackage_EcoClass/*'/>
		private void Constructor_SciClass_CodeTypeDeclaration_EcoPackage_EcoClass(SciClass el, CodeTypeDeclaration typedecl, EcoPackage owner, EcoClass linkClass) 
		{
			if (linkClass != null) 
			{
				// The link class is told about this association first, so it knows it is an
				// association class before anything else is read.
				linkClass.InitAssociation(this);
				associationclass = linkClass;
			}

			package = owner;

			// An association always has exactly two end slots: index 0 is the client, index 1 the
			// supplier.
			ecoAssociationEnd = new EcoAssociationEnd[2];
			
			// The name is registered once end storage and owner are set, because
			// AssociationSciPathName reads Owner.
			Model.NoteAssociationRoleSeen(this, AssociationSciPathName());

			if (typedecl != null) 
			{
				SciHelper.GetTaggedValues(typedecl.CustomAttributes, TaggedValues);
				InternalSetStereotype(SciHelper.GetMetaAttribute("stereotype", typedecl.CustomAttributes, ""));
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/Derived/*'/>
		public bool Derived 
		{
			get 
			{
				return TaggedValues.GetTaggedValueBool("derived");
			}
			set 
			{
				TaggedValues.SetTaggedValueBool("derived", value);
			}
		}

		protected override string UmlElementType { get { return "Association"; }}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/Delete/*'/>
		public override void Delete() 
		{
			Model.StartTransaction();
			try 
			{
				// The link class is detached first, so the association has its own element before
				// the ends and the element are deleted.
				if (LinkClass != null)
				{
					LinkClass = null;
				}
				SupplierEnd.Delete();
				ClientEnd.Delete();
				base.Delete();
				Owner.RemoveAssociation(this);
			}
			finally 
			{
				Model.EndTransaction();
			}
		}

		public override EcoModel Model 
		{
			get 
			{
				return Owner.Model;
			}
		}

		public EcoAssociation(SciClass el, CodeTypeDeclaration typedecl, EcoPackage owner) : base(el) 
		{
			Constructor_SciClass_CodeTypeDeclaration_EcoPackage_EcoClass(el, typedecl, owner, null);
		}

		internal EcoAssociation(SciClass el, CodeTypeDeclaration typedecl, EcoPackage owner, EcoClass linkClass) : base(el) 
		{
			Constructor_SciClass_CodeTypeDeclaration_EcoPackage_EcoClass(el, typedecl, owner, linkClass);
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/Owner/*'/>
		public EcoPackage Owner 
		{
			get 
			{
				return this.package;
			}
			set 
			{
				package.RemoveAssociation(this);
				package = value;
				package.AddAssociation(this);
				// The association's code is generated in its owning package, so it is regenerated
				// after a move.
				MaintainAutoCode();
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/SourceParent/*'/>
		public override EcoElement SourceParent 
		{
			get 
			{
				return Owner;
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/LinkClass/*'/>
		public EcoClass LinkClass 
		{
			get 
			{
				return associationclass;
			}
			set 
			{
				EcoClass oldclass = associationclass;
				// first handle the EcoClass side of the link:
				if (associationclass != null) 
				{
					// The old link class is told before the field is replaced, so it stops acting
					// as an association class.
					associationclass.SetAssociation(null); // tell the old class we're no longer an association class
				}
				associationclass = value; // set the new link class
				if (associationclass != null) 
				{
					associationclass.SetAssociation(this);// tell the new class we're an association class
				}

				// now deal with modifying this EcoAssociation object
				if (LinkClass != null) 
				{
					// An association with a link class always has the link class's name.
					InternalSetName(LinkClass.Name);
				}
				MaintainAutoCode();

				// deal with methods
				if (oldclass != null && LinkClass != oldclass) 
				{
					// make a new SCI Element 
					this.SetSciElement(Owner.AddNewClassToSci(Name,"Association"));
					TaggedValueChanged();
					oldclass.SetMetaTag(null);
				}
				if (oldclass != LinkClass && LinkClass != null) 
				{
					// now deal with changing the sci
					SciElement oldsci =  GetSciElement();
					SetSciElement(LinkClass.GetSciElement());
					SetMetaTag("AssociationClass");
					oldsci.Delete();

					// move the tagged values over
					LinkClass.TaggedValues.Clear();
					foreach (DictionaryEntry de in this.TaggedValues) 
					{
						string key = (string)de.Key;
						string val = (string)de.Value;
						LinkClass.TaggedValues.SetTaggedValue(key,val);
					}
					LinkClass.TaggedValues.Commit();
				}
				// update the association pointers in the associationEnds
				ClientEnd.SetAssociationPointer();
				SupplierEnd.SetAssociationPointer();

				ClientEnd.Class.MaintainAutoCode();
				SupplierEnd.Class.MaintainAutoCode();
			}
		}


		internal void RenameInternal(string newname) 
		{
			InternalSetName(newname);
			MaintainAutoCode();
			// also name-dependent elements should change as well:
			GetAssociationEnd(0).SetAssociationPointer();
			GetAssociationEnd(1).SetAssociationPointer();
		}


		internal override void NameChanged(string oldname) 
		{
			// set the name on the association class if appropriate
			if (LinkClass != null) 
			{
				// The link class and the association keep the same name.
				LinkClass.Name = Name;
			}
			MaintainAutoCode();
			// also name-dependent elements should change as well:
			GetAssociationEnd(0).SetAssociationPointer();  
			GetAssociationEnd(1).SetAssociationPointer();
		}
		#endregion

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/GetAssociationEnd/*'/>
		public EcoAssociationEnd GetAssociationEnd(int Index) 
		{
			// Index must be 0 or 1; any other index throws.
			return ecoAssociationEnd[Index];
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/GetAssociationEndCount/*'/>
		public int GetAssociationEndCount() 
		{
			// Ends are expected to be filled in order, so the count stops at the first empty slot.
			if (ecoAssociationEnd[0] == null) 
			{
				return 0;
			} 
			else if (ecoAssociationEnd[1] == null) 
			{
				return 1;
			} 
			else 
			{
				return 2;
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/SupplierEnd/*'/>
		public EcoAssociationEnd SupplierEnd 
		{
			get 
			{
				return this.GetAssociationEnd(1);
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/ClientEnd/*'/>
		public EcoAssociationEnd ClientEnd 
		{
			get 
			{
				return this.GetAssociationEnd(0);
			}
		}

		/// <include file='docs.xml' path='docs/members[@name="EcoAssociation"]/SetAssociationEnd/*'/>
		internal void SetAssociationEnd(EcoAssociationEnd value, int idx) 
		{
			ecoAssociationEnd[idx] = value;
		}


		/// <summary>Get the assembly qualified path name to this type depending on whether a link class was specified</summary>
		/// <returns>The name of the class suitable for casting</returns>
		internal string AssociationSciPathName() 
		{
			if (LinkClass == null) 
			{
				// Without a link class the association is a nested element of its package, for
				// example "Sales.Orders"; with one it is the link class's own name.
				return Owner.Name + '.' + Name;
			}
			else 
			{
				return Name;
			}
		}
	}
}
