using System;
using System.Collections.Generic;
using Elrevia.Eco.Internal.BoldNameExpander;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using Elrevia.Eco.Internal.BoldUMLTypes;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Vcl.Classes;
using TaggedValues = Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit;

namespace Elrevia.Eco.Internal.BoldMeta
{
	/// <summary>
	/// The elements of a model, found by name. Names are compared exactly, so names that differ only in case are
	/// two elements, as the validator expects to find them.
	/// </summary>
	public class TMoldElementList<T> : List<T> where T : TMoldElement
	{
		public T get_ItemsByName(string Name) => Find(element => element.name == Name);
	}

	/// <summary>
	/// An element of the model: its name, its tagged values and its constraints. A tagged value that was not set
	/// reads as the default its kind of element has for the tag.
	/// </summary>
	public abstract class TMoldElement
	{
		public string name;
		public readonly TStringList Constraints = new TStringList();
		readonly Dictionary<string, string> taggedValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		protected TMoldElement(string Name)
		{
			name = Name;
		}

		public abstract TMoldModel Model { get; }

		public bool HasTaggedValue(string Tag) => taggedValues.ContainsKey(Tag);
		public string get_TVByName(string Tag) => taggedValues.TryGetValue(Tag, out string value) ? value : TaggedValues.DefaultValue(this, Tag);
		public void set_TVByName(string Tag, string Value) => taggedValues[Tag] = Value;

		public string this[string Tag]
		{
			get => get_TVByName(Tag);
			set => set_TVByName(Tag, value);
		}

		/// <summary>Whether the persistence tag says persistent, in any case.</summary>
		protected bool PersistenceTagged =>
			string.Equals(this[TaggedValues.TAG_PERSISTENCE], Elrevia.Eco.Internal.BoldUMLTaggedValues.Unit.TV_PERSISTENCE_PERSISTENT, StringComparison.OrdinalIgnoreCase);

		/// <summary>The name the element goes by in expressions: its ExpressionName tag with the name put in.</summary>
		public string ExpandedExpressionName =>
			Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandName(this[TaggedValues.TAG_EXPRESSIONNAME], name, TExpansionType.xtExpression, -1);

		/// <summary>The tagged values set on the element, as "tag=value" lines, for the runtime's elements to show.</summary>
		public TStringList GetAllNonBoldTaggedValues()
		{
			TStringList result = new TStringList();
			foreach (KeyValuePair<string, string> taggedValue in taggedValues)
				result.Add(taggedValue.Key + "=" + taggedValue.Value);
			return result;
		}
	}

	public class TMoldModel : TMoldElement
	{
		public readonly TMoldElementList<TMoldClass> Classes = new TMoldElementList<TMoldClass>();
		public readonly TMoldElementList<TMoldAssociation> Associations = new TMoldElementList<TMoldAssociation>();
		public bool LoopBackIndexesValid;
		public string Stereotype = "";

		/// <summary>Owner is the element the model belongs to; a model read on its own has none.</summary>
		public TMoldModel(TMoldElement Owner, string Name) : base(Name) { }

		public override TMoldModel Model => this;

		/// <summary>The one class without a superclass; null while there is none or more than one.</summary>
		public TMoldClass RootClass
		{
			get
			{
				List<TMoldClass> roots = Classes.FindAll(moldClass => moldClass.SuperClass == null);
				return roots.Count == 1 ? roots[0] : null;
			}
		}

		public bool HasVersionedClass => Classes.Exists(moldClass => TaggedValues.TVIsTrue(moldClass[TaggedValues.TAG_VERSIONED]));

		public string RegionDefinitions => this[TaggedValues.TAG_REGIONDEFINITIONS];

		public bool GenerateDefaultRegions => TaggedValues.TVIsTrue(this["GenerateDefaultRegions"]);

		/// <summary>The structural faults that keep a type system from being built (an association without two ends), as comma text; empty when there are none.</summary>
		public string SanityCheck()
		{
			TStringList errors = new TStringList();
			foreach (TMoldAssociation association in Associations)
				if (association.Roles.Count != 2)
					errors.Add(Elrevia.Eco.Internal.BoldMoldConsts.Unit.sNot2Ends + " (" + association.name + ")");
			return errors.CommaText;
		}

		public bool IsSane => SanityCheck() == "";

		/// <summary>Orders the classes so that each comes after its superclass, the root first; classes keep their order otherwise.</summary>
		public void EnsureTopSorted()
		{
			List<TMoldClass> sorted = new List<TMoldClass>();
			while (sorted.Count < Classes.Count)
				foreach (TMoldClass moldClass in Classes)
					if (!sorted.Contains(moldClass) && (moldClass.SuperClass == null || sorted.Contains(moldClass.SuperClass) || !Classes.Contains(moldClass.SuperClass)))
						sorted.Add(moldClass);
			Classes.Clear();
			Classes.AddRange(sorted);
		}

		/// <summary>
		/// Completes a model that was read: an association end declared without its class takes the class the other
		/// end refers to, and every end whose embedding was not given is embedded when it is single. An association
		/// with a link class gets its link roles.
		/// </summary>
		public void Boldify()
		{
			foreach (TMoldAssociation association in Associations)
			{
				foreach (TMoldRole role in association.Roles)
				{
					if (role.MoldClass == null && role.OtherEnd?.ReferredClass != null)
						role.MoldClass = role.OtherEnd.ReferredClass;
					if (!role.HasTaggedValue(TaggedValues.TAG_EMBED))
						role[TaggedValues.TAG_EMBED] = role.Multi ? TaggedValues.TV_FALSE : TaggedValues.TV_TRUE;
				}
				if (association.LinkClass != null && association.Roles.Count == 2 && association.Roles.TrueForAll(role => role.MoldClass != null))
					AddLinkRoles(association);
			}
		}

		/// <summary>
		/// A link object links one object of each end: the link class gets an inner link role for each end (single,
		/// embedded, under the end's name, leading where the end leads), and each end a link role beside it that leads
		/// from its class to its link objects (named after the link class, and after the end too when both ends are of
		/// one class). A link role and the inner link role that leads back to its class are each other's other end.
		/// </summary>
		static void AddLinkRoles(TMoldAssociation association)
		{
			TMoldRole[] inner = new TMoldRole[2];
			for (int i = 0; i < 2; i++)
			{
				TMoldRole end = association.Roles[i];
				inner[i] = new TMoldRole(null, end.name) { RoleType = TBoldRoleType.rtInnerLinkRole, Multiplicity = "1", MoldClass = association.LinkClass };
				inner[i][TaggedValues.TAG_EXPRESSIONNAME] = end[TaggedValues.TAG_EXPRESSIONNAME];
				inner[i][TaggedValues.TAG_COLUMNNAME] = end[TaggedValues.TAG_COLUMNNAME];
				inner[i][TaggedValues.TAG_EMBED] = TaggedValues.TV_TRUE;
			}
			for (int i = 0; i < 2; i++)
			{
				TMoldRole end = association.Roles[i];
				string name = end.MoldClass == end.OtherEnd.MoldClass ? association.LinkClass.name + "_" + end.name : association.LinkClass.name;
				end.LinkRole = new TMoldRole(null, name) { RoleType = TBoldRoleType.rtLinkRole, Multiplicity = end.Multiplicity, Ordered = end.Ordered, Navigable = end.Navigable, MoldClass = end.MoldClass };
				end.LinkRole[TaggedValues.TAG_EMBED] = TaggedValues.TV_FALSE;
				end.LinkRole.SetLinkAssociation(association, inner[1 - i]);
				inner[1 - i].SetLinkAssociation(association, end.LinkRole);
			}
		}
	}

	public class TMoldClass : TMoldElement
	{
		readonly TMoldModel model;
		TMoldClass superClass;
		public TMoldAssociation Association;
		public bool IsAbstract;
		public Type ObjectType;
		public readonly TMoldElementList<TMoldClass> SubClasses = new TMoldElementList<TMoldClass>();
		public readonly TMoldElementList<TMoldAttribute> Attributes = new TMoldElementList<TMoldAttribute>();
		public readonly TMoldElementList<TMoldRole> Roles = new TMoldElementList<TMoldRole>();
		/// <summary>The roles that associations with a link class add to the class (link roles, and inner link roles of a link class); they are not ends of an association.</summary>
		public readonly TMoldElementList<TMoldRole> LinkRoles = new TMoldElementList<TMoldRole>();
		public readonly TMoldElementList<TMoldMethod> Methods = new TMoldElementList<TMoldMethod>();

		/// <summary>True for the class itself and for each class below it.</summary>
		public bool ChildTo(TMoldClass MoldClass)
		{
			for (TMoldClass moldClass = this; moldClass != null; moldClass = moldClass.SuperClass)
				if (moldClass == MoldClass)
					return true;
			return false;
		}

		/// <summary>The class enters its model's classes at once, so that it is found by name while it is read.</summary>
		public TMoldClass(TMoldModel Model, string Name) : base(Name)
		{
			model = Model;
			Model.Classes.Add(this);
		}

		public override TMoldModel Model => model;

		public TMoldClass SuperClass
		{
			get => superClass;
			set
			{
				superClass?.SubClasses.Remove(this);
				superClass = value;
				superClass?.SubClasses.Add(this);
			}
		}

		/// <summary>The members of the class and of its superclasses, the superclasses' first: its attributes, its roles (each followed by its link role), its inner link roles.</summary>
		public List<TMoldMember> AllBoldMembers
		{
			get
			{
				List<TMoldMember> members = SuperClass?.AllBoldMembers ?? new List<TMoldMember>();
				members.AddRange(Attributes);
				foreach (TMoldRole role in Roles)
				{
					members.Add(role);
					if (role.HasLinkRole)
						members.Add(role.LinkRole);
				}
				members.AddRange(LinkRoles.FindAll(role => role.RoleType == TBoldRoleType.rtInnerLinkRole));
				return members;
			}
		}

		public bool Persistent => PersistenceTagged;
		/// <summary>The name of the class's table, before expansion.</summary>
		public string TableName => this[TaggedValues.TAG_TABLENAME];
		public bool Versioned => TaggedValues.TVIsTrue(this[TaggedValues.TAG_VERSIONED]);

		/// <summary>The class's locking mode, else its superclass's, else the model's; off when none is given.</summary>
		public TBoldOptimisticLockingMode EffectiveOptimisticLocking
		{
			get
			{
				TBoldOptimisticLockingMode mode = TaggedValues.OptimisticLockingMode(this[TaggedValues.TAG_OPTIMISTICLOCKING]);
				if (mode == TBoldOptimisticLockingMode.bolmDefault)
					mode = SuperClass?.EffectiveOptimisticLocking ?? TaggedValues.OptimisticLockingMode(model[TaggedValues.TAG_OPTIMISTICLOCKING]);
				return mode == TBoldOptimisticLockingMode.bolmDefault ? TBoldOptimisticLockingMode.bolmOff : mode;
			}
		}
	}

	public abstract class TMoldMember : TMoldElement
	{
		TMoldClass moldClass;
		public int LoopbackIndex = -1;
		public TVisibilityKind Visibility = TVisibilityKind.vkPublic;

		protected TMoldMember(TMoldClass MoldClass, string Name) : base(Name)
		{
			this.MoldClass = MoldClass;
		}

		/// <summary>The list of a class that holds members of this kind.</summary>
		protected abstract System.Collections.IList MembersOf(TMoldClass MoldClass);

		/// <summary>The class the member belongs to; the member moves to that class's list.</summary>
		public TMoldClass MoldClass
		{
			get => moldClass;
			set
			{
				if (moldClass != null) MembersOf(moldClass).Remove(this);
				moldClass = value;
				if (moldClass != null) MembersOf(moldClass).Add(this);
			}
		}

		public override TMoldModel Model => MoldClass?.Model;

		public virtual bool Derived => TaggedValues.TVIsTrue(this[TaggedValues.TAG_DERIVED]);
		public bool Persistent => PersistenceTagged;
		public virtual bool EffectivePersistent => Persistent && !Derived && MoldClass != null && MoldClass.Persistent;
		/// <summary>The name of the member's column, before expansion.</summary>
		public string ColumnName => this[TaggedValues.TAG_COLUMNNAME];
	}

	public class TMoldAttribute : TMoldMember
	{
		public Type BoxedType;
		public string BoldType;
		public string InitialValue;
		public bool AllowNull => TaggedValues.TVIsTrue(this[TaggedValues.TAG_ALLOWNULL]);
		/// <summary>The value a new column takes in the rows already stored.</summary>
		public string DefaultDBValue => this["DefaultDBValue"];
		/// <summary>The length of a string attribute's column (255 when not given).</summary>
		public int Length => int.TryParse(this["Length"], out int length) ? length : 255;

		public TMoldAttribute(TMoldClass MoldClass, string Name) : base(MoldClass, Name) { }

		protected override System.Collections.IList MembersOf(TMoldClass MoldClass) => MoldClass.Attributes;
	}

	public class TMoldMethod : TMoldMember
	{
		public TMoldMethod(TMoldClass MoldClass, string Name) : base(MoldClass, Name) { }

		protected override System.Collections.IList MembersOf(TMoldClass MoldClass) => MoldClass.Methods;
	}

	public class TMoldQualifier : TMoldElement
	{
		public TMoldRole Role;

		public TMoldQualifier(TMoldRole Role, string Name) : base(Name)
		{
			this.Role = Role;
			Role.Qualifiers.Add(this);
		}

		public override TMoldModel Model => Role?.Model;
	}

	/// <summary>
	/// An association end. It is a member of MoldClass, the class it is navigated from; the class it leads to is the
	/// other end's MoldClass.
	/// </summary>
	public class TMoldRole : TMoldMember
	{
		TMoldAssociation association;
		public TMoldClass ReferredClass;
		public string Multiplicity = "0..1";
		public bool Navigable = true;
		public bool Ordered;
		public TAggregationKind Aggregation;
		public TChangeableKind Changeability;
		public Type BoxedType;
		public TBoldRoleType RoleType = TBoldRoleType.rtRole;
		/// <summary>The role beside this end that leads from its class to the link objects of the association's link class; none without a link class.</summary>
		public TMoldRole LinkRole;
		TMoldRole linkOtherEnd;
		public TDeleteAction DeleteAction;
		public TBoldAssociationEndDefaultRegionMode DefaultRegionMode;
		public readonly TMoldElementList<TMoldQualifier> Qualifiers = new TMoldElementList<TMoldQualifier>();

		public TMoldRole(TMoldClass MoldClass, string Name) : base(MoldClass, Name) { }

		protected override System.Collections.IList MembersOf(TMoldClass MoldClass) => RoleType == TBoldRoleType.rtRole ? MoldClass.Roles : MoldClass.LinkRoles;

		public TMoldAssociation Association => association;

		/// <summary>Makes a link role or inner link role part of the association (not one of its ends), with the given other end.</summary>
		internal void SetLinkAssociation(TMoldAssociation Association, TMoldRole OtherEnd)
		{
			association = Association;
			linkOtherEnd = OtherEnd;
		}

		/// <summary>Puts the role at its end (0 or 1) of the association.</summary>
		public void SetAssociation(TMoldAssociation Association, int EndIndex)
		{
			association?.Roles.Remove(this);
			association = Association;
			Association.Roles.Insert(Math.Max(0, Math.Min(EndIndex, Association.Roles.Count)), this);
		}

		public TMoldRole OtherEnd =>
			linkOtherEnd ?? (association == null || association.Roles.Count != 2 ? null : association.Roles[association.Roles[0] == this ? 1 : 0]);

		public bool Multi => Elrevia.Eco.Internal.BoldUtils.Unit.GetUpperLimitForMultiplicity(Multiplicity) > 1;
		public bool Mandatory => Elrevia.Eco.Internal.BoldUtils.Unit.GetLowerLimitForMultiplicity(Multiplicity) > 0;
		public bool QualifiedMulti => Qualifiers.Count > 0 && Multi;
		public bool HasLinkRole => LinkRole != null;
		public bool EffectiveEmbedded => TaggedValues.TVIsTrue(this[TaggedValues.TAG_EMBED]);
		public bool EffectiveOrdered => Ordered;

		/// <summary>Unless given, a composite's parts go with it: its end cascades, the others allow the deletion.</summary>
		public TDeleteAction EffectiveDeleteAction =>
			DeleteAction != TDeleteAction.daDefault ? DeleteAction : Aggregation == TAggregationKind.akComposite ? TDeleteAction.daCascade : TDeleteAction.daAllow;

		/// <summary>Unless given, a composite's end cascades its regions, the others add none.</summary>
		public TBoldAssociationEndDefaultRegionMode EffectiveDefaultRegionMode =>
			DefaultRegionMode != TBoldAssociationEndDefaultRegionMode.aedrmDefault ? DefaultRegionMode
			: Aggregation == TAggregationKind.akComposite ? TBoldAssociationEndDefaultRegionMode.aedrmCascade : TBoldAssociationEndDefaultRegionMode.aedrmNone;
		public override bool Derived => association != null && association.Derived;
		public override bool EffectivePersistent => association != null && association.EffectivePersistent;
	}

	public class TMoldAssociation : TMoldElement
	{
		readonly TMoldModel model;
		public TMoldClass LinkClass;
		public string Stereotype = "";
		public TBoldEvolutionState EvolutionState;
		public readonly TMoldElementList<TMoldRole> Roles = new TMoldElementList<TMoldRole>();

		public TMoldAssociation(TMoldModel Model, string Name) : base(Name)
		{
			model = Model;
			Model.Associations.Add(this);
		}

		public override TMoldModel Model => model;

		public bool Derived => TaggedValues.TVIsTrue(this[TaggedValues.TAG_DERIVED]);
		public bool Persistent => PersistenceTagged;

		/// <summary>Stored when persistent, not derived, and both end classes are persistent.</summary>
		public bool EffectivePersistent =>
			Persistent && !Derived && Roles.TrueForAll(role => role.MoldClass == null || role.MoldClass.Persistent);
	}
}
