/*
 * Streams value-space objects to and from XML. The manager writes an Object node per id that the
 * space holds contents for, with an ObjectId node and a Contents node filled by the
 * BoldObjectContents streamer. Reading walks the Object nodes and hands each Contents node to that
 * streamer, found in the registry by name. Association-end values go through the id-contents
 * streamers. Unit's static constructor registers all of these streamers, and the manager's static
 * constructor makes sure it has run.
 */
using System;
using System.Globalization;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldXMLStreaming;

namespace Elrevia.Eco.Internal.BoldDefaultXMLStreaming
{
	/// <summary>The registry of the value streamers; it is the main registry.</summary>
	public class TBoldDefaultXMLStreamerRegistry : TBoldXMLStreamerRegistry
	{
		public class ew : ClassReference
		{
			public static readonly ew bhi = new ew();
			public ew() { FInstanceTypeHandle = typeof(TBoldDefaultXMLStreamerRegistry).TypeHandle; }
		}
	}

	/// <summary>
	/// Writes the objects of a value space, each as its id and its contents, and reads them into a
	/// value space. Only members whose persistence state is in PersistenceStatesToBeStreamed are
	/// written; on reading, a member already in the space is overwritten only when its state is in
	/// PersistenceStatesToOverwrite. With IgnorePersistenceState the states are not streamed and what
	/// is read becomes current.
	/// </summary>
	public class TBoldDefaultXMLStreamManager : TBoldXMLStreamManager
	{
		public readonly TMoldModel MoldModel;
		public bool IgnorePersistenceState;
		public TBoldValuePersistenceStateSet PersistenceStatesToBeStreamed = AllStates;
		public TBoldValuePersistenceStateSet PersistenceStatesToOverwrite = AllStates;
		internal TBoldMemberIdList MemberIdList;

		/// <summary>
		/// All four states are set, so by default every member is streamed and any existing member
		/// may be overwritten.
		/// </summary>
		const TBoldValuePersistenceStateSet AllStates = TBoldValuePersistenceStateSet.bvpsCurrent | TBoldValuePersistenceStateSet.bvpsModified | TBoldValuePersistenceStateSet.bvpsInvalid | TBoldValuePersistenceStateSet.bvpsTransient;

		/// <summary>
		/// Running Unit's static constructor before any manager exists ensures the contents and id
		/// streamers are already in the main registry.
		/// </summary>
		static TBoldDefaultXMLStreamManager() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		public TBoldDefaultXMLStreamManager(TBoldXMLStreamerRegistry Registry, TMoldModel MoldModel) : base(Registry)
		{
			this.MoldModel = MoldModel;
		}

		/// <summary>
		/// Each state is one bit at its enum position; a state with value 2 tests bit 1 &lt;&lt; 2
		/// = 4 of Set. This relies on the set's flags following the order of
		/// TBoldValuePersistenceState.
		/// </summary>
		internal static bool StateIn(TBoldValuePersistenceState State, TBoldValuePersistenceStateSet Set) =>
			(Set & (TBoldValuePersistenceStateSet)(1 << (int)State)) != 0;

		public void WriteValueSpace(IBoldValueSpace ValueSpace, TBoldObjectIdList ObjectIdList, TBoldMemberIdList MemberIdList, TBoldXMLNode Node)
		{
			// Kept on the manager so the contents streamer, which reaches it through Node.Manager,
			// can filter members; null means no filter. It stays set after this call.
			this.MemberIdList = MemberIdList;
			for (int i = 0; i < ObjectIdList.Count; i++)
			{
				TBoldObjectId id = ObjectIdList.get_ObjectIds(i);
				IBoldObjectContents contents = ValueSpace.get_ObjectContentsByObjectId(id);
				// Ids the value space has no contents for are skipped, so there may be fewer
				// Object nodes than ids.
				if (contents == null) continue;
				TBoldXMLNode objectNode = Node.NewSubNode("Object");
				objectNode.WriteSubNodeObject("ObjectId", "", id);
				objectNode.WriteSubNodeObject("Contents", "BoldObjectContents", contents);
			}
		}

		public void ReadValueSpace(IBoldValueSpace ValueSpace, TBoldXMLNode Node)
		{
			foreach (TBoldXMLNode objectNode in Node.GetSubNodes("Object"))
			{
				TBoldObjectId id = (TBoldObjectId)objectNode.ReadSubNodeObject("ObjectId", "");
				IBoldObjectContents contents = ValueSpace.get_EnsuredObjectContentsByObjectId(id);
				// MemberIdList plays no part in reading; the contents streamer reads every Member
				// node present.
				Registry.get_FindStreamer("BoldObjectContents").ReadObject(contents, objectNode.GetSubNode("Contents"));
			}
		}
	}

	/// <summary>An object's states and its members, each member with its index and type.</summary>
	internal class TBoldXMLObjectContentsStreamer : TBoldXMLObjectStreamer
	{
		public override string get_StreamName() => "BoldObjectContents";

		public override void WriteObject(object Obj, TBoldXMLNode Node)
		{
			IBoldObjectContents contents = (IBoldObjectContents)Obj;
			TBoldDefaultXMLStreamManager manager = (TBoldDefaultXMLStreamManager)Node.Manager;
			Node.WriteSubNodeString("ExistenceState", contents.BoldExistenceState.ToString());
			if (!manager.IgnorePersistenceState) Node.WriteSubNodeString("PersistenceState", contents.BoldPersistenceState.ToString());
			for (int i = 0; i < contents.BoldMemberCount; i++)
			{
				IBoldValue value = contents[i];
				// Skipped members leave gaps, but each written Member keeps its own index
				// attribute, so reading puts values back in the right slots.
				if (value == null || !TBoldDefaultXMLStreamManager.StateIn(value.BoldPersistenceState, manager.PersistenceStatesToBeStreamed)) continue;
				// With a member id list, only indexes listed in it are written; the list is
				// scanned again for each member.
				if (manager.MemberIdList != null && !manager.MemberIdList.Exists(memberId => memberId.MemberIndex == i)) continue;
				TBoldXMLNode memberNode = Node.NewSubNode("Member");
				memberNode.set_Attribute("index", i.ToString(CultureInfo.InvariantCulture));
				memberNode.set_Attribute("type", value.BoxedType.FullName);
				if (!manager.IgnorePersistenceState) memberNode.set_Attribute("state", value.BoldPersistenceState.ToString());
				WriteContent(value.BoxedContent, memberNode);
			}
		}

		static void WriteContent(object Content, TBoldXMLNode Node)
		{
			// Null and DBNull are marked by attributes, and association ends become an object
			// sub-node. Dates use the round-trip "o" format and everything else invariant-culture
			// text, so values read back the same on any locale.
			if (Content == null) Node.set_Attribute("null", "true");
			else if (Content is DBNull) Node.set_Attribute("dbnull", "true");
			else if (Content is TBoldBoxedAssociationEnd) Node.WriteSubNodeObject("Content", "", Content);
			else if (Content is DateTime time) Node.Text = time.ToString("o", CultureInfo.InvariantCulture);
			else Node.Text = Convert.ToString(Content, CultureInfo.InvariantCulture);
		}

		static object ReadContent(Type BoxedType, TBoldXMLNode Node)
		{
			if (Node.get_Attribute("null") != null) return null;
			if (Node.get_Attribute("dbnull") != null) return DBNull.Value;
			if (typeof(TBoldBoxedAssociationEnd).IsAssignableFrom(BoxedType)) return Node.ReadSubNodeObject("Content", "");
			// RoundtripKind keeps the Kind that the "o" format wrote, so a UTC time reads back as
			// UTC.
			if (BoxedType == typeof(DateTime)) return DateTime.Parse(Node.Text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			if (BoxedType == typeof(TimeSpan)) return TimeSpan.Parse(Node.Text, CultureInfo.InvariantCulture);
			// Enums were written with Convert.ToString, which gives the member name, and
			// Enum.Parse reads it back. This check comes before ChangeType, which cannot convert a
			// string to an enum.
			if (BoxedType.IsEnum) return Enum.Parse(BoxedType, Node.Text);
			return Convert.ChangeType(Node.Text, BoxedType, CultureInfo.InvariantCulture);
		}

		static Type FindType(string Name)
		{
			// Type.GetType finds an unqualified name only in the calling assembly or the core
			// library. After that, each loaded assembly is tried until one knows the name; if none
			// does, the result is null.
			Type result = Type.GetType(Name);
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				result ??= assembly.GetType(Name);
			return result;
		}

		public override void ReadObject(object Obj, TBoldXMLNode Node)
		{
			IBoldObjectContents contents = (IBoldObjectContents)Obj;
			TBoldDefaultXMLStreamManager manager = (TBoldDefaultXMLStreamManager)Node.Manager;
			contents.BoldExistenceState = (TBoldExistenceState)Enum.Parse(typeof(TBoldExistenceState), Node.ReadSubNodeString("ExistenceState"));
			// No PersistenceState node is written in that mode, so parsing one here would fail.
			contents.BoldPersistenceState = manager.IgnorePersistenceState ? TBoldValuePersistenceState.bvpsCurrent
				: (TBoldValuePersistenceState)Enum.Parse(typeof(TBoldValuePersistenceState), Node.ReadSubNodeString("PersistenceState"));
			foreach (TBoldXMLNode memberNode in Node.GetSubNodes("Member"))
			{
				int index = int.Parse(memberNode.get_Attribute("index"), CultureInfo.InvariantCulture);
				// An index past the member count counts as no existing member, so that member is
				// always read.
				IBoldValue existing = index < contents.BoldMemberCount ? contents[index] : null;
				// A member that already exists is kept when its state is outside
				// PersistenceStatesToOverwrite. With the default set, every member is overwritten.
				if (existing != null && !TBoldDefaultXMLStreamManager.StateIn(existing.BoldPersistenceState, manager.PersistenceStatesToOverwrite)) continue;
				Type boxedType = FindType(memberNode.get_Attribute("type"));
				IBoldValue value = contents.EnsureMemberByType(index, boxedType);
				value.BoxedContent = ReadContent(boxedType, memberNode);
				value.BoldPersistenceState = manager.IgnorePersistenceState ? TBoldValuePersistenceState.bvpsCurrent
					: (TBoldValuePersistenceState)Enum.Parse(typeof(TBoldValuePersistenceState), memberNode.get_Attribute("state"));
			}
		}
	}

	/// <summary>The four contents of an association end; ids are written with their own streamers.</summary>
	internal class TBoldXMLIdContentsStreamer : TBoldXMLObjectStreamer
	{
		readonly string streamName;
		public TBoldXMLIdContentsStreamer(string StreamName) { streamName = StreamName; }
		public override string get_StreamName() => streamName;

		/// <summary>
		/// One class serves the four stream names. The name decides which empty contents
		/// CreateObject returns, and any unknown name falls to the list-pair contents.
		/// </summary>
		public override object CreateObject() => streamName switch
		{
			"BoldIdContents" => new TBoldIdContents(null, -1),
			"BoldIdListContents" => new TBoldIdListContents(null),
			"BoldIdPairContents" => new TBoldIdPairContents(null, null),
			_ => (object)new TBoldIdListPairContents(),
		};

		static void WriteList(TBoldXMLNode Node, string Name, TBoldObjectIdList List)
		{
			TBoldXMLNode listNode = Node.NewSubNode(Name);
			for (int i = 0; i < List.Count; i++) listNode.WriteSubNodeObject("Id", "", List.get_ObjectIds(i));
		}

		static void ReadList(TBoldXMLNode Node, string Name, TBoldObjectIdList List)
		{
			// Ids are appended to whatever the list already holds; nothing is cleared first.
			foreach (TBoldXMLNode idNode in Node.GetSubNode(Name).GetSubNodes("Id")) List.Add((TBoldObjectId)idNode.ReadObject(""));
		}

		public override void WriteObject(object Obj, TBoldXMLNode Node)
		{
			switch (Obj)
			{
				case TBoldIdContents single:
					Node.WriteSubNodeObject("Id", "", single.Id);
					Node.WriteSubNodeInteger("OrderNo", single.OrderNo);
					break;
				case TBoldIdListContents multi:
					WriteList(Node, "List", multi.List);
					break;
				case TBoldIdPairContents pair:
					Node.WriteSubNodeObject("Id1", "", pair.Id1);
					Node.WriteSubNodeObject("Id2", "", pair.Id2);
					break;
				case TBoldIdListPairContents pairs:
					WriteList(Node, "List1", pairs.List1);
					WriteList(Node, "List2", pairs.List2);
					break;
			}
		}

		public override void ReadObject(object Obj, TBoldXMLNode Node)
		{
			switch (Obj)
			{
				case TBoldIdContents single:
					single.Id = (TBoldObjectId)Node.ReadSubNodeObject("Id", "");
					single.OrderNo = Node.ReadSubNodeInteger("OrderNo");
					break;
				case TBoldIdListContents multi:
					ReadList(Node, "List", multi.List);
					break;
				case TBoldIdPairContents pair:
					pair.Id1 = (TBoldObjectId)Node.ReadSubNodeObject("Id1", "");
					pair.Id2 = (TBoldObjectId)Node.ReadSubNodeObject("Id2", "");
					break;
				case TBoldIdListPairContents pairs:
					ReadList(Node, "List1", pairs.List1);
					ReadList(Node, "List2", pairs.List2);
					break;
			}
		}
	}

	public class Unit
	{
		/// <summary>Registers the streamers of object contents and association ends.</summary>
		static Unit()
		{
			TBoldXMLStreamerRegistry registry = TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldDefaultXMLStreamerRegistry.ew.bhi);
			registry.RegisterStreamer(new TBoldXMLObjectContentsStreamer());
			// Each name gets its own id-contents streamer instance, so the registry can find each
			// of the four by its stream name.
			foreach (string name in new[] { "BoldIdContents", "BoldIdListContents", "BoldIdPairContents", "BoldIdListPairContents" })
				registry.RegisterStreamer(new TBoldXMLIdContentsStreamer(name));
		}
	}
}
