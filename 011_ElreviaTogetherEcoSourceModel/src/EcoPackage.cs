/*
 * Represents a UML package backed by a source class and keeps cached lists of its sub-packages,
 * classes and associations, rebuilt from the class's CodeDom metadata by RefreshCache.
 * Construction registers the package with the model, reads its tagged values and stereotype, then
 * fills the caches of the whole subtree. Update is deferred while the model is in a transaction;
 * otherwise it rebuilds the cache, reports itself and new children, and recurses into the rest.
 * The Add methods edit the CodeDom inside a transaction, write it back with WriteDom, and record
 * ownership as UmlMetaAttribute("ownedElement", typeof(...)) on the package class.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Specialized;
using Elrevia.SCI;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for EcoPackage.
	/// </summary>
	public class EcoPackage : EcoElement
	{
		/// <summary>
		/// Null for a package built with the EcoModel constructor; otherwise the containing
		/// package, which RefreshCache of another package may reassign through SetOwner.
		/// </summary>
		private EcoPackage m_Owner;
		private EcoModel m_Model;

		private void SetSciClass(SciClass cls, EcoModel Model, EcoPackage owner)
		{
			m_Owner = owner;

			m_Model = Model;
			// Registration happens before RefreshCache, so the model's package cache already holds
			// this package while its own subtree is scanned.
			m_Model.AddPackageToCache(this);

			CodeTypeDeclaration ctd = DomHelper.GetCodeDomType(cls, m_Model.Project);
			SciHelper.GetTaggedValues(ctd.CustomAttributes, TaggedValues);
			InternalSetStereotype(SciHelper.GetMetaAttribute("stereotype", ctd.CustomAttributes, ""));

			// Both calls get no change list, so nothing built during construction is reported as a
			// change.
			RefreshCache(null);
			RefreshChildCache(null);
		}

		private ArrayList m_Associations = new ArrayList();
		private ArrayList m_Classes = new ArrayList();
		private ArrayList m_Packages = new ArrayList();

		public EcoPackage(SciElement el, EcoModel Model) : base(el)
		{
			SetSciClass((SciClass)el, Model, null);
		}

		public EcoPackage(SciElement el, EcoPackage package) : base(el)
		{
			SetSciClass((SciClass)el, package.Model, package);
		}

		protected override string UmlElementType
		{
			get { return "Package"; }
		}

		public EcoPackage Owner
		{
			get { return m_Owner; }
		}

		internal void SetOwner(EcoPackage owner)
		{
			m_Owner = owner;
		}

		public override EcoModel Model
		{
			get { return m_Model; }
		}

		internal SciClass GetSciClass()
		{
			return (SciClass)GetSciElement();
		}

		/// <summary>
		/// Depth-first search by simple name: direct classes of the namespace first, then each
		/// nested namespace in order; the first match wins, or null if there is none.
		/// </summary>
		private SciClass FindClassByNameInNamespace(string name, SciNamespace sn)
		{
			foreach (SciClass sc in sn.Classes)
			{
				if (((SciElement)sc).Name == name)
				{
					return sc;
				}
			}
			foreach (SciNamespace tsn in sn.Namespaces)
			{
				SciClass sc = FindClassByNameInNamespace(name, tsn);
				if (sc != null)
				{
					return sc;
				}
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the three caches from the names listed on the package class. Existing wrappers
		/// are reused, keyed by their SciClass, so object identity survives a refresh, and each
		/// newly created wrapper is added to changes when a list is given.
		/// </summary>
		private void RefreshCache(IList changes)
		{
			DomHelper helper = new DomHelper(GetSciClass(), Model.Project);
			StringCollection scoped = SciHelper.GetUmlElementProperty(helper.GetType());

			Hashtable old = new Hashtable();
			foreach (EcoPackage ep in m_Packages)
			{
				old[ep.GetSciClass()] = ep;
			}
			m_Packages = new ArrayList();

			Hashtable oldClasses = new Hashtable();
			foreach (EcoClass ec in m_Classes)
			{
				oldClasses[ec.GetSciClass()] = ec;
			}
			m_Classes = new ArrayList();

			Hashtable oldAssociations = new Hashtable();
			foreach (EcoAssociation ea in m_Associations)
			{
				oldAssociations[ea.GetSciElement()] = ea;
			}
			m_Associations = new ArrayList();

			foreach (string name in scoped)
			{
				// For "Core.Model.Person" the short name is "Person"; a name without a dot is used
				// as is.
				string sname = name;
				if (sname.LastIndexOf('.') != -1)
				{
					sname = sname.Substring(sname.LastIndexOf('.') + 1);
				}
				// Resolution order: the full name in the project, then the short name under the
				// package's own namespace, then under the root namespace. Names that still don't
				// resolve are skipped.
				SciClass sc = Model.Project.GetSciProject().FindClass(name);
				if (sc == null)
				{
					sc = FindClassByNameInNamespace(sname, GetSciClass().ContainingNamespace);
				}
				if (sc == null)
				{
					sc = FindClassByNameInNamespace(sname, Model.Project.GetSciProject().RootNamespace);
				}
				if (sc != null)
				{
					helper = new DomHelper(sc, Model.Project);
					if (SciHelper.IsPackage(helper.GetType()))
					{
						// A package the model already knows is reparented to this package instead
						// of being wrapped again. Otherwise the previous wrapper is reused, and
						// only a truly new one is reported.
						EcoPackage p = Model.GetEcoPackageForSciClass(sc);
						if (p != null)
						{
							p.SetOwner(this);
						}
						else
						{
							p = old[sc] as EcoPackage;
							if (p == null)
							{
								p = new EcoPackage(sc, this);
								if (changes != null)
								{
									changes.Add(p);
								}
							}
						}
						m_Packages.Add(p);
					}
					else
					{
						// Classes come from the model's own cache, so an EcoClass is shared with
						// the model; only one created here is reported.
						EcoClass c = Model.GetEcoClassForSciClass(sc);
						if (c == null)
						{
							c = Model.EnsuredEcoClassForSciClass(sc, this);
							if (changes != null)
							{
								changes.Add(c);
							}
						}
						m_Classes.Add(c);

						// A link class (marked "AssociationClass" by EcoAssociation.LinkClass) is
						// also its association, so it appears in both lists.
						helper = new DomHelper(sc, Model.Project);
						if (SciHelper.IsAssociationClass(helper.GetType()))
						{
							EcoAssociation a = oldAssociations[sc] as EcoAssociation;
							if (a == null)
								a = new EcoAssociation(sc, helper.GetType(), this, c);
							m_Associations.Add(a);
						}
					}
				}
			}

			// Read once and used by both nested-type passes below.
			CodeTypeDeclaration ctd = DomHelper.GetCodeDomType(GetSciClass(), Model.Project);
			// Nested types declared as associations (as AddNewAssociation writes them) become
			// associations. The inner break stops at the first member whose name matches, whether
			// or not it qualifies.
			foreach (SciClass sub in this.GetSciClass().Classes)
			{
				foreach (CodeTypeMember ctm in ctd.Members)
				{
					if (ctm is CodeTypeDeclaration && ctm.Name == sub.Name)
					{
						CodeTypeDeclaration tdecl = ctm as CodeTypeDeclaration;
						if(!SciHelper.IsAssociation( tdecl ))
							break;
						EcoAssociation ea = oldAssociations[sub] as EcoAssociation;
						if (ea == null)
							ea = new EcoAssociation(sub, tdecl, this);
						m_Associations.Add(ea);
						break;
					}
				}
			}

			// Nested types marked as association ends attach to the model's association found by
			// the name from GetUmlAssociationName, at the end number from GetMultiplicity. An end
			// is created only when that slot is still empty, and the new EcoAssociationEnd is not
			// stored in this package's lists.
			foreach (SciClass sub in this.GetSciClass().Classes)
			{
				foreach (CodeTypeMember ctm in ctd.Members)
				{
					if (ctm is CodeTypeDeclaration && ctm.Name == sub.Name)
					{
						CodeTypeDeclaration tdecl = ctm as CodeTypeDeclaration;
						if(!SciHelper.IsAssociationEnd( tdecl ))
							break;
						string assocname = SciHelper.GetUmlAssociationName( tdecl );
						int endnum = SciHelper.GetMultiplicity( tdecl );
						EcoAssociation ea = Model.GetAssociationWithRole( assocname );
						if(ea == null || ea.GetAssociationEnd(endnum) != null )
							break;
						new EcoAssociationEnd(sub, ctm, ea, null, endnum);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Recurses depth-first: each sub-package refreshes its own cache and then its children,
		/// and each direct class rebuilds its member lists, all reporting into the same change
		/// list.
		/// </summary>
		private void RefreshChildCache(IList changes)
		{
			foreach (EcoPackage ep in m_Packages)
			{
				ep.RefreshCache(changes);
				ep.RefreshChildCache(changes);
			}
			foreach (EcoClass ec in m_Classes)
			{
				ec.RebuildMemberLists(changes);
			}
		}

		/// <summary>
		/// Returns true when this package counts as changed. Inside a transaction the package is
		/// queued with the model and false is returned without touching the caches.
		/// </summary>
		public override bool Update(IList changes)
		{
			if (Model.InTransaction)
			{
				Model.AddToUpdateModel(this);
				return false;
			}

			// The counts catch removals that leave modified empty, e.g. 3 classes before the
			// refresh and 2 after.
			int OldPCount = m_Packages.Count;
			int OldCCount = m_Classes.Count;
			int OldACount = m_Associations.Count;

			bool retval = base.Update(changes);

			ArrayList modified = new ArrayList();
			RefreshCache(modified);

			if (!retval &&
				(modified.Count > 0 || OldPCount != m_Packages.Count || OldCCount != m_Classes.Count || OldACount != m_Associations.Count))
			{
				changes.Add(this);
				retval = true;
			}

			foreach (EcoPackage ep in m_Packages)
			{
				// Children created during this refresh are skipped; only pre-existing ones are
				// updated, and they report into the caller's list.
				if (modified.IndexOf(ep) < 0)
				{
					ep.Update(changes);
				}
			}

			foreach (EcoClass ec in m_Classes)
			{
				if (modified.IndexOf(ec) < 0)
				{
					ec.Update(changes);
				}
			}

			foreach (EcoAssociation ea in m_Associations)
			{
				if (modified.IndexOf(ea) < 0)
				{
					ea.Update(changes);
				}
			}

			return retval;
		}

		/// <summary>
		/// Depth-first by simple name: this package's classes first, then each sub-package in
		/// order; null if none matches.
		/// </summary>
		public EcoClass FindClassByName(string name)
		{
			foreach (EcoClass ec in m_Classes)
			{
				if (ec.Name == name)
				{
					return ec;
				}
			}
			foreach (EcoPackage ep in m_Packages)
			{
				EcoClass ret = ep.FindClassByName(name);
				if (ret != null)
				{
					return ret;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a public nested class with [UmlElement] to the package class, giving id as its only
		/// argument unless id is null or empty. After the write, the new SciClass is looked up
		/// among the nested classes and the last same-named one wins; if the SCI model doesn't show
		/// it, an exception is thrown.
		/// </summary>
		internal SciClass AddNewClassToSci(string name, string id)
		{
			DomHelper helper = new DomHelper(this.GetSciClass(), Model.Project);
			CodeNamespace ctn = helper.GetNamespace();

			CodeTypeDeclaration ctd = new CodeTypeDeclaration(name);
			ctd.IsClass = true;
			ctd.Attributes = MemberAttributes.Public;
			CodeAttributeDeclaration cad = new CodeAttributeDeclaration("UmlElement");
			if(id != null && id != "")
				cad.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(id)));
			ctd.CustomAttributes.Add(cad);
			helper.GetType().Members.Add(ctd);
			helper.WriteDom();

			SciClass scls = GetSciClass();
			SciClass retval = null;
			foreach(SciClass sc in scls.Classes)
			{
				if (((SciElement)sc).Name == name)
					retval = sc;
			}

			if(retval == null)
				throw new Exception("Internal: Unable to locate a SciClass after creating a CodeTypeDeclaration" );
			return retval;
		}

		/// <summary>
		/// Like AddNewClassToSci, but the type comes from EcoCodeDomUtil.CreatePackageCodeDom, is
		/// added as a top-level type of the package's namespace, and is looked up among that
		/// namespace's classes.
		/// </summary>
		internal SciClass AddNewClassToSciNamespace(string name, string id)
		{
			DomHelper helper = new DomHelper(this.GetSciClass(), Model.Project);
			CodeNamespace ctn = helper.GetNamespace();

			CodeTypeDeclaration ctd = EcoCodeDomUtil.CreatePackageCodeDom(name, id);
			ctn.Types.Add(ctd);
			helper.WriteDom();

			SciClass scls = GetSciClass();
			SciClass retval = null;
			foreach(SciClass sc in scls.ContainingNamespace.Classes)
			{
				if (((SciElement)sc).Name == name)
					retval = sc;
			}

			if(retval == null)
				throw new Exception("Internal: Unable to locate a SciClass after creating a CodeTypeDeclaration" );
			return retval;
		}

		/// <summary>
		/// The class is created beside the package class in its namespace and linked by an
		/// ownedElement attribute with its simple name. EndTransaction runs in finally even if a
		/// step throws.
		/// </summary>
		public EcoClass AddNewClass()
		{
			EcoClass retval = null;

			Model.StartTransaction();
			try
			{
				retval = new EcoClass(AddNewClassToSciNamespace(UniqueNameDigits("Class"), ""), this);
				DomHelper helper = new DomHelper(this.GetSciClass(), Model.Project);
				helper.GetType().CustomAttributes.Add(GetCreateAttribute(retval.Name));
				helper.WriteDom();
				retval.MaintainAutoCode();
			}
			finally
			{
				Model.EndTransaction();
			}

			return retval;
		}

		public EcoPackage AddNewPackage()
		{
			EcoPackage retval = null;

			Model.StartTransaction();
			try
			{
				// The name starts from the package name plus "_Sub", e.g. "Core_Sub" for package
				// Core, made unique by UniqueName. A null result returns null, and the finally
				// block still ends the transaction.
				retval = Model.CreateNewPackageIn(base.UniqueName(Name + "_Sub", false), this);
				if (retval == null)
					return null;
				DomHelper helper = new DomHelper(this.GetSciClass(), Model.Project);
				// The qualified name is recorded here, whereas AddNewClass records the simple
				// class name.
				helper.GetType().CustomAttributes.Add(GetCreateAttribute(retval.GetSciElement().QualifiedName));
				helper.WriteDom();
				retval.MaintainAutoCode();
			}
			finally
			{
				Model.EndTransaction();
			}

			Model.SynchronizeModel(null);
			return retval;
		}

		/// <summary>
		/// These keep the cache in step and regenerate the auto-maintained code at once.
		/// </summary>
		internal void AddAssociation(EcoAssociation ea)
		{
			m_Associations.Add(ea);
			MaintainAutoCode();
		}

		internal void RemoveAssociation(EcoAssociation ea)
		{
			m_Associations.Remove(ea);
			MaintainAutoCode();
		}

		/// <summary>
		/// Creates a nested association class, then one auto-maintained property on each end class.
		/// end1 gets end number 0, typed as end2, and end2 gets end number 1, typed as end1.
		/// </summary>
		public EcoAssociation AddNewAssociation(EcoClass end1, EcoClass end2)
		{
			EcoAssociation ret = null;
			Model.StartTransaction();
			try
			{
				SciClass scls = AddNewClassToSci(UniqueNameDigits("Association"), "Association");

				ret = new EcoAssociation(scls, null, this);

				string end2name = end2.Name;
				string end1name = end1.Name;

				// A self-association would give both properties the same name. With end1 and end2
				// both Person, end1's property becomes "Person_1" and end2's "Person_2" before
				// UniqueName checks each class.
				if (end2.Name == end1.Name)
				{
					end2name = end2name + "_1";
					end1name = end1name + "_2";
				}

				m_Associations.Add(ret);

				string end2type = end2.Name;
				string end1type = end1.Name;

				// For Delphi projects whose two end classes live in different files, both property
				// types become System.Object.
				if(GetSciElement().Project.Language == "delphi" &&
					end1.GetSciElement().ContainingFile != end2.GetSciElement().ContainingFile)
				{
					end2type = "System.Object";
					end1type = "System.Object";
				}

				CodeMemberProperty cmp1 = end1.AddAutoMaintainedProperty(end1.UniqueName(end2name, true), end2type, MemberAttributes.Public | MemberAttributes.Final, "AssociationEnd"); 

				SciCompoundMember cm1 = end1.FindCompoundMember(cmp1);				
				EcoAssociationEnd ae1 = new EcoAssociationEnd(cm1, cmp1, ret, end1, 0);
				ae1.SetAssociationPointer();

				CodeMemberProperty cmp2 = end2.AddAutoMaintainedProperty(end2.UniqueName(end1name, true), end1type, MemberAttributes.Public | MemberAttributes.Final, "AssociationEnd"); 

				SciCompoundMember cm2 = end2.FindCompoundMember(cmp2);
				EcoAssociationEnd ae2 = new EcoAssociationEnd(cm2, cmp2, ret, end2, 1);
				ae2.SetAssociationPointer();

				MaintainAutoCode();
			}
			finally
			{
				Model.EndTransaction();
			}
			return ret;
		}

		/// <summary>
		/// Keyed by name, so Hashtable.Add throws if two children share a name. Associations with a
		/// LinkClass are left out because their class is already listed.
		/// </summary>
		public override Hashtable GetAllChildren()
		{
			Hashtable retval = new Hashtable();
			foreach (EcoClass nextclass in m_Classes)
			{
				retval.Add(nextclass.Name, nextclass);
			}

			foreach (EcoPackage nextns in m_Packages)
			{
				retval.Add(nextns.Name, nextns);
			}

			foreach (EcoAssociation nextassoc in m_Associations)
			{
				if (nextassoc.LinkClass == null)
				{
					retval.Add(nextassoc.Name, nextassoc);
				}
			}

			return retval;
		}

		internal override Hashtable GetAllOccupiedNames()
		{
			// The base table is cloned so that adding names doesn't change it. Names of all
			// classes in the package's namespace, where AddNewClass creates classes, count as
			// taken.
			Hashtable retval = base.GetAllOccupiedNames();
			retval = retval.Clone() as Hashtable;
			SciClass scls = GetSciClass();
			foreach(SciClass sc in scls.ContainingNamespace.Classes)
			{
				if( retval[ sc.Name ] == null )
					retval.Add( sc.Name, sc );
			}
			return retval;
		}

		/// <summary>
		/// Builds [UmlMetaAttribute("ownedElement", typeof(name))], which RemoveConnection,
		/// RemoveClass and RemovePackage match by unqualified type name.
		/// </summary>
		private CodeAttributeDeclaration GetCreateAttribute(string name)
		{
			return 
			new CodeAttributeDeclaration( "UmlMetaAttribute", 
				new CodeAttributeArgument( new CodePrimitiveExpression( "ownedElement" ) ),
				new CodeAttributeArgument( new CodeTypeOfExpression( name ) ));
		}

		/// <summary>
		/// NameChanged passes the element's previous name as newname, while the local oldname holds
		/// its current name. Scanning backwards from the last attribute, the first UmlMetaAttribute
		/// naming either one decides: a previous-name attribute is removed, and a current-name
		/// attribute marks the link as present. If no current-name attribute was met, one is added.
		/// Renaming Foo to Bar thus replaces typeof(Foo) with typeof(Bar).
		/// </summary>
		internal void RemoveConnection(EcoElement ee, string newname)
		{
			DomHelper helper = new DomHelper(this.GetSciClass(), Model.Project);

			bool exists = false;
			string oldname = UnqualifiedName(ee.Name);
			for (int i = helper.GetType().
				CustomAttributes.Count - 1; i >= 0; i--)
			{
				CodeAttributeDeclaration cad =
					helper.GetType().CustomAttributes[i];
				if (SciHelper.IsUmlMetaAttribute(cad))
				{
					string name = UnqualifiedName(SciHelper.GetTypeOfFromAttribute(cad));
					if (name == newname)
					{
						helper.GetType().CustomAttributes.Remove(cad);
						break;
					}
					else if (name == oldname)
					{
						exists = true;
						break;
					}
				}
			}

			if (!exists)
			{
				helper.GetType().CustomAttributes.Add(GetCreateAttribute(oldname));
			}
			helper.WriteDom();
		}

		public EcoAssociation GetAssociations(int index)
		{
			return (EcoAssociation)m_Associations[index];
		}

		public int GetAssociationCount()
		{
			return m_Associations.Count;
		}

		public System.Collections.IEnumerable Associations
		{
			get { return m_Associations; }
		}

		public EcoClass GetClasses(int index)
		{
			return (EcoClass)m_Classes[index];
		}

		public int GetClassCount()
		{
			return m_Classes.Count;
		}

		public System.Collections.IEnumerable Classes
		{
			get { return m_Classes; }
		}

		public EcoPackage GetPackages(int index)
		{
			return (EcoPackage)m_Packages[index];
		}

		public int GetPackageCount()
		{
			return m_Packages.Count;
		}

		public System.Collections.IEnumerable Packages
		{
			get { return m_Packages; }
		}

		/// <summary>
		/// Removes every UmlMetaAttribute whose typeof matches the class's simple name; iterating
		/// backwards keeps the indexes valid during removal.
		/// </summary>
		internal void RemoveClass(EcoClass eci)
		{
			DomHelper helper = new DomHelper(this.GetSciClass(), Model.Project);
			for (int i = helper.GetType().CustomAttributes.Count - 1; i >= 0; i--)
			{
				CodeAttributeDeclaration cad = 
					helper.GetType().CustomAttributes[i];
				if (SciHelper.IsUmlMetaAttribute(cad))
				{
					if (UnqualifiedName(SciHelper.GetTypeOfFromAttribute(cad))
						== eci.Name)
					{
						helper.GetType().CustomAttributes.Remove(cad);
					}
				}
			}
			helper.WriteDom();
		}

		/// <summary>
		/// Same as RemoveClass, but matching the package's name.
		/// </summary>
		internal void RemovePackage(EcoPackage ens)
		{
			DomHelper helper = new DomHelper(this.GetSciClass(), Model.Project);
			for (int i = helper.GetType().CustomAttributes.Count - 1; i >= 0; i--)
			{
				CodeAttributeDeclaration cad = 
					helper.GetType().CustomAttributes[i];
				if (SciHelper.IsUmlMetaAttribute(cad))
				{
					if (UnqualifiedName(SciHelper.GetTypeOfFromAttribute(cad))
						== ens.Name)
					{
						helper.GetType().CustomAttributes.Remove(cad);
					}
				}
			}
			helper.WriteDom();
		}

		/// <summary>
		/// Owner must be non-null; its ownedElement link to this package is removed after the base
		/// deletion.
		/// </summary>
		public override void Delete()
		{
			base.Delete();
			Owner.RemovePackage(this);
		}

		/// <summary>
		/// Regenerates auto-maintained code for this package's direct classes only, not for classes
		/// in sub-packages.
		/// </summary>
		public void ForceTotalUpdate()
		{
			foreach (EcoClass ec in m_Classes)
			{
				ec.MaintainAutoCode();
			}
		}

		/// <summary>
		/// Built from the Owner chain, not from the source namespace: package Sub inside Core
		/// inside Root gives "Root.Core.Sub".
		/// </summary>
		public override string QualifiedName
		{
			get
			{
				string name = Name;
				if (Owner != null)
				{
					name = Owner.QualifiedName + "." + name;
				}
				return name;
			}
		}

		internal override void NameChanged(string oldname)
		{
			if (Owner != null)
				Owner.RemoveConnection(this, oldname);
		}
	}
}
