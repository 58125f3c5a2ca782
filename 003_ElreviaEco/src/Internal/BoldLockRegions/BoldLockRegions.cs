using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldRegionDefinitions;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.ObjectRepresentation;
using Keys = Elrevia.Eco.Internal.BORepresentationConst.Unit;

namespace Elrevia.Eco.Internal.BoldLockRegions
{
	/// <summary>
	/// A lock region: the members of one root object that a region definition names, written from its callers
	/// (the unit's navigation helpers, the expansion records, the region keys). Its subregions are the regions of
	/// the objects reached through the definition's roles; its parent regions those whose subregion it is.
	/// </summary>
	public class TBoldRegion
	{
		static TBoldRegion() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		readonly TBoldRegionFactory fFactory;

		/// <summary>Refuses a root object whose class the region is not defined for.</summary>
		public TBoldRegion(TBoldRegionFactory Factory, TBoldRegionCoreDefinition CoreDefinition, TBoldObject Root)
		{
			Definition = CoreDefinition.GetConcreteDefinition(Root.BoldClassTypeInfo);
			if (Definition == null)
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Keys.sRegionHasWrongRootClass + " (" + CoreDefinition.Name + ", " + Root.BoldClassTypeInfo.ExpressionName + ")");
			fFactory = Factory;
			this.CoreDefinition = CoreDefinition;
			RootLocator = Root.BoldObjectLocator;
		}

		public TBoldRegionCoreDefinition CoreDefinition { get; }

		public TBoldConcreteRegionDefinition Definition { get; }

		public TBoldObjectLocator RootLocator { get; }

		public TBoldObject Root => RootLocator.BoldObject;

		/// <summary>The region's name and its root object's id, which tell one region from another.</summary>
		public string AsString => MakeId(CoreDefinition, RootLocator);

		internal static string MakeId(TBoldRegionCoreDefinition CoreDefinition, TBoldObjectLocator Root) =>
			CoreDefinition.Name + "." + Root.BoldObjectID.AsString;

		/// <summary>The root object's members in the region.</summary>
		public IList<TBoldMember> Elements
		{
			get
			{
				List<TBoldMember> result = new List<TBoldMember>();
				foreach (Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberRTInfo member in Definition.Members)
					result.Add(Root.get_BoldMembers(member.Index));
				return result;
			}
		}

		/// <summary>Whether a change of the element (a member of the root object, or the root object itself) falls in the region.</summary>
		public bool IncludesElement(TBoldDomainElement Element)
		{
			if (Element is TBoldObject obj)
				return obj.BoldObjectLocator == RootLocator;
			TBoldMember member = Element as TBoldMember;
			return member != null && member.OwningObject != null && member.OwningObject.BoldObjectLocator == RootLocator && Definition.IncludesMember(member.BoldMemberRTInfo);
		}

		public TBoldRegionLookup SubRegions
		{
			get
			{
				TBoldRegionLookup result = new TBoldRegionLookup();
				foreach (TBoldSubregionReference reference in Definition.SubregionReferences)
					AddRegionsOf(result, Unit.NavigateObjectList(RootLocator, reference.Role, null), reference.SubregionCoreDefinition, null);
				return result;
			}
		}

		public TBoldRegionLookup ParentRegions
		{
			get
			{
				TBoldRegionLookup result = new TBoldRegionLookup();
				foreach (TBoldSubregionReference reference in CoreDefinition.ParentReferences)
					if (reference.Role.RoleRTInfoOfOtherEnd != null)
						AddRegionsOf(result, Unit.NavigateObjectList(RootLocator, reference.Role.RoleRTInfoOfOtherEnd, null), reference.ParentDefinition.CoreDefinition, reference.ParentDefinition);
				return result;
			}
		}

		/// <summary>Adds the region of each object that the region is defined for (by that definition, when one is given).</summary>
		void AddRegionsOf(TBoldRegionLookup Regions, IObjectList Objects, TBoldRegionCoreDefinition CoreDefinition, TBoldConcreteRegionDefinition Definition)
		{
			if (Objects == null)
				return;
			for (int i = 0; i < Objects.Count; i++)
			{
				TBoldObject obj = TBoldSystemUtils.BoldObjectForIObject(Objects[i]);
				TBoldConcreteRegionDefinition found = CoreDefinition.GetConcreteDefinition(obj.BoldClassTypeInfo);
				if (found != null && (Definition == null || found == Definition))
					Regions.AddRegion(fFactory.GetRegion(CoreDefinition, obj));
			}
		}
	}

	/// <summary>A set of regions, found by their id (first index) or their root object (second index).</summary>
	public class TBoldRegionLookup : TBoldUnOrderedIndexableList
	{
		class TRegionIdIndex : TBoldCaseSensitiveStringHashIndex
		{
			protected internal override string ItemAsKeyString(object Item) => ((TBoldRegion)Item).AsString;
		}

		class TRegionRootIndex : TBoldObjectHashIndex
		{
			protected internal override object ItemAsKeyObject(object Item) => ((TBoldRegion)Item).RootLocator;
		}

		public TBoldRegionLookup()
		{
			OwnsEntries = false;
			SetIndexCapacity(2);
			BoldIndexableList.Unit.SetIndexVariable(ref Unit.FirstIndexSlot, AddIndex(new TRegionIdIndex()));
			BoldIndexableList.Unit.SetIndexVariable(ref Unit.SecondIndexSlot, AddIndex(new TRegionRootIndex()));
		}

		public TBoldRegion GetRegionById(string Id) => ((TRegionIdIndex)GetIndex(Unit.FirstIndexSlot)).FindByString(Id) as TBoldRegion;

		public bool IncludesRegion(TBoldRegion Region) => GetRegionById(Region.AsString) != null;

		/// <summary>Adds the region unless it holds it already; true when it was added.</summary>
		public bool AddRegion(TBoldRegion Region)
		{
			if (IncludesRegion(Region))
				return false;
			Add(Region);
			return true;
		}

		public void AddRegions(TBoldRegionLookup Regions)
		{
			foreach (TBoldRegion region in Regions.Regions)
				AddRegion(region);
		}

		public IEnumerable<TBoldRegion> Regions
		{
			get
			{
				List<TBoldRegion> result = new List<TBoldRegion>();
				TBoldIndexableListTraverser traverser = CreateTraverser();
				for (; !traverser.EndOfList; traverser.Next())
					result.Add((TBoldRegion)traverser.Item);
				return result;
			}
		}
	}

	/// <summary>
	/// Makes the lock regions of a system's objects from the model's region definitions (the start-up hands it to
	/// the system): one region for each definition and root object, found again when asked for again.
	/// </summary>
	public class TBoldRegionFactory : TBoldAbstractRegionFactory
	{
		static TBoldRegionFactory() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		readonly TBoldRegionLookup fRegions = new TBoldRegionLookup();

		public TBoldRegionFactory(TBoldRegionDefinitions RegionDefinitions)
		{
			this.RegionDefinitions = RegionDefinitions;
		}

		public TBoldRegionDefinitions RegionDefinitions { get; }

		public TBoldSystem OwningSystem => FBoldSystem;

		public TBoldRegion GetRegion(TBoldRegionCoreDefinition CoreDefinition, TBoldObject Root)
		{
			TBoldRegion result = fRegions.GetRegionById(TBoldRegion.MakeId(CoreDefinition, Root.BoldObjectLocator));
			if (result == null)
			{
				result = new TBoldRegion(this, CoreDefinition, Root);
				fRegions.Add(result);
			}
			return result;
		}

		/// <summary>The regions that a change of the element (an object or a member of one) falls in.</summary>
		public TBoldRegionLookup GetRegionsForElement(TBoldDomainElement Element)
		{
			TBoldRegionLookup result = new TBoldRegionLookup();
			TBoldObject root = Element as TBoldObject ?? (Element as TBoldMember)?.OwningObject;
			if (root == null)
				return result;
			for (int i = 0; i < RegionDefinitions.Count; i++)
				if (RegionDefinitions[i].GetConcreteDefinition(root.BoldClassTypeInfo) != null)
				{
					TBoldRegion region = GetRegion(RegionDefinitions[i], root);
					if (region.IncludesElement(Element))
						result.AddRegion(region);
				}
			return result;
		}

		/// <summary>
		/// Adds to the regions all those they reach through their parents (Parents) or their subregions, again and
		/// again until no more are found; each round is logged to the unit's debug log when one is set.
		/// </summary>
		public void ExpandRegions(TBoldRegionLookup Regions, bool Parents)
		{
			RegionExpansionContext context;
			context.Regions = Regions;
			context.CoreDef = null;
			context.AlreadyExpandedRegions = new TBoldRegionLookup();
			context.AlreadyKnownRegions = new TBoldRegionLookup();
			context.AlreadyKnownRegions.AddRegions(Regions);
			Log(Parents ? Keys.sRegionLogExpandingParents : Keys.sRegionLogExpandingSubregions, Regions.Count);
			while (true)
			{
				AdditionalRegionsContext added;
				added.AdditionalRegions = new TBoldRegionLookup();
				foreach (TBoldRegion region in context.AlreadyKnownRegions.Regions)
				{
					if (!context.AlreadyExpandedRegions.AddRegion(region))
						continue;
					context.CoreDef = region.CoreDefinition;
					foreach (TBoldRegion found in (Parents ? region.ParentRegions : region.SubRegions).Regions)
						if (!context.AlreadyKnownRegions.IncludesRegion(found))
							added.AdditionalRegions.AddRegion(found);
				}
				if (added.AdditionalRegions.Count == 0)
					break;
				context.AlreadyKnownRegions.AddRegions(added.AdditionalRegions);
				context.Regions.AddRegions(added.AdditionalRegions);
				Log(Keys.sRegionLogAddedRegions, added.AdditionalRegions.Count);
			}
		}

		static void Log(string Key, int Count)
		{
			if (Unit.BoldRegionExpansionDebugLogHandler != null)
				Unit.BoldRegionExpansionDebugLogHandler.Log(Key + " (" + Count + ")");
		}
	}
}
