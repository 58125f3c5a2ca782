// Stand-in for the requirements server SDK (Starbase.CaliberRM.Interop): its list type and factories.
using System.Collections;

namespace Starbase.CaliberRM.Interop
{
	public class Collection : IEnumerable
	{
		private readonly ArrayList items = new ArrayList();

		public int Count { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } }
		public void Add(object item) { items.Add(item); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public class CollectionFactory
	{
		public Collection Create() { return new Collection(); }
	}

	/// <summary>Names an object on the server by its number.</summary>
	public class CaliberObjectID
	{
		internal CaliberObjectID(int id) { IDNumber = id; }
		public int IDNumber { get; private set; }
	}

	public class ProjectID : CaliberObjectID { internal ProjectID(int id) : base(id) { } }

	public class AttributeID : CaliberObjectID { internal AttributeID(int id) : base(id) { } }

	/// <summary>One version of a requirement as seen in one baseline.</summary>
	public class RequirementID : CaliberObjectID
	{
		internal RequirementID(int id, int major, int minor, int baseline) : base(id)
		{
			MajorVersionNumber = major;
			MinorVersionNumber = minor;
			BaselineIDNumber = baseline;
		}
		public int MajorVersionNumber { get; private set; }
		public int MinorVersionNumber { get; private set; }
		public int BaselineIDNumber { get; private set; }
	}

	public class RequirementIDFactoryClass
	{
		public RequirementID Create1(int id, int majorVersion, int minorVersion, int baselineID)
		{
			return new RequirementID(id, majorVersion, minorVersion, baselineID);
		}
	}

	public class AttributeIDFactoryClass
	{
		public AttributeID Create(int id) { return new AttributeID(id); }
	}

	/// <summary>A cache of fetched objects, one per kind of object in a session.</summary>
	public class ObjectCache
	{
		internal readonly Hashtable Items = new Hashtable();
		public void clear() { Items.Clear(); }
	}

	public class CaliberObjectManager
	{
		private readonly ObjectCache cache = new ObjectCache();
		public ObjectCache Cache { get { return cache; } }
	}
}
