using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Elrevia.Eco.Internal.BoldSystemRT;

namespace Elrevia.Eco.Internal.BoldRegionDefinitions
{
	/// <summary>
	/// The lock regions of a model, written from their callers: the start-up fills them through the region parser
	/// from the model's RegionDefinitions and hands them to the region factory. Each region is known by its name
	/// (a core definition) and is defined for one or more root classes (its concrete definitions).
	/// </summary>
	public class TBoldRegionDefinitions
	{
		static TBoldRegionDefinitions() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		internal readonly List<TBoldRegionCoreDefinition> fCoreDefinitions = new List<TBoldRegionCoreDefinition>();

		public int Count => fCoreDefinitions.Count;

		public TBoldRegionCoreDefinition this[int index] => fCoreDefinitions[index];

		/// <summary>The region of that name (names compare as the model's names do, ignoring case), or null.</summary>
		public TBoldRegionCoreDefinition FindCoreDefinition(string Name)
		{
			foreach (TBoldRegionCoreDefinition core in fCoreDefinitions)
				if (string.Compare(core.Name, Name, true) == 0)
					return core;
			return null;
		}

		/// <summary>The region of that name, made when it is named for the first time (a reference may come before its definition).</summary>
		public TBoldRegionCoreDefinition EnsureCoreDefinition(string Name)
		{
			TBoldRegionCoreDefinition result = FindCoreDefinition(Name);
			if (result == null)
			{
				result = new TBoldRegionCoreDefinition(this, Name);
				fCoreDefinitions.Add(result);
			}
			return result;
		}
	}

	/// <summary>A region by name: its definitions for each root class, and the references that make it a subregion of others.</summary>
	public class TBoldRegionCoreDefinition
	{
		internal readonly List<TBoldConcreteRegionDefinition> fConcreteDefinitions = new List<TBoldConcreteRegionDefinition>();
		internal readonly List<TBoldSubregionReference> fParentReferences = new List<TBoldSubregionReference>();

		public TBoldRegionCoreDefinition(TBoldRegionDefinitions Definitions, string Name)
		{
			this.Definitions = Definitions;
			this.Name = Name;
		}

		public TBoldRegionDefinitions Definitions { get; }

		public string Name { get; }

		public IList<TBoldConcreteRegionDefinition> ConcreteDefinitions => fConcreteDefinitions;

		/// <summary>The references (in other regions' definitions) through which this region is a subregion.</summary>
		public IList<TBoldSubregionReference> ParentReferences => fParentReferences;

		/// <summary>The definition for objects of the class: the one for that class, else for its nearest superclass that has one; null if none.</summary>
		public TBoldConcreteRegionDefinition GetConcreteDefinition(TBoldClassTypeInfo ClassTypeInfo)
		{
			for (TBoldClassTypeInfo c = ClassTypeInfo; c != null; c = c.SuperClassTypeInfo)
				foreach (TBoldConcreteRegionDefinition definition in fConcreteDefinitions)
					if (definition.RootClass == c)
						return definition;
			return null;
		}
	}

	/// <summary>A region's definition for one root class: the members of the root object in it and the subregions reached through its roles.</summary>
	public class TBoldConcreteRegionDefinition
	{
		internal readonly List<TBoldMemberRTInfo> fMembers = new List<TBoldMemberRTInfo>();
		internal readonly List<TBoldSubregionReference> fSubregionReferences = new List<TBoldSubregionReference>();

		public TBoldConcreteRegionDefinition(TBoldRegionCoreDefinition CoreDefinition, TBoldClassTypeInfo RootClass)
		{
			this.CoreDefinition = CoreDefinition;
			this.RootClass = RootClass;
			CoreDefinition.fConcreteDefinitions.Add(this);
		}

		public TBoldRegionCoreDefinition CoreDefinition { get; }

		public TBoldClassTypeInfo RootClass { get; }

		public IList<TBoldMemberRTInfo> Members => fMembers;

		public IList<TBoldSubregionReference> SubregionReferences => fSubregionReferences;

		/// <summary>Whether the member (of the root class or a subclass: inherited members keep their index) is in the region.</summary>
		public bool IncludesMember(TBoldMemberRTInfo Member)
		{
			foreach (TBoldMemberRTInfo m in fMembers)
				if (m.Index == Member.Index)
					return true;
			return false;
		}

		public void AddMember(TBoldMemberRTInfo Member)
		{
			if (!IncludesMember(Member))
				fMembers.Add(Member);
		}

		public TBoldSubregionReference AddSubregionReference(TBoldRoleRTInfo Role, TBoldRegionCoreDefinition SubregionCoreDefinition)
		{
			TBoldSubregionReference reference = new TBoldSubregionReference(this, Role, SubregionCoreDefinition);
			fSubregionReferences.Add(reference);
			SubregionCoreDefinition.fParentReferences.Add(reference);
			return reference;
		}
	}

	/// <summary>The objects reached from a region's root object through a role have their region of the named kind as subregions.</summary>
	public class TBoldSubregionReference
	{
		public TBoldSubregionReference(TBoldConcreteRegionDefinition ParentDefinition, TBoldRoleRTInfo Role, TBoldRegionCoreDefinition SubregionCoreDefinition)
		{
			this.ParentDefinition = ParentDefinition;
			this.Role = Role;
			this.SubregionCoreDefinition = SubregionCoreDefinition;
		}

		public TBoldConcreteRegionDefinition ParentDefinition { get; }

		public TBoldRoleRTInfo Role { get; }

		public TBoldRegionCoreDefinition SubregionCoreDefinition { get; }
	}
}
