using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldXMLStreaming;

// The global ids' unit, written from its callers: the start-up starts the unit and registers its XML streamer. A
// global id names an object by a text that holds across object spaces; it streams after the base id's data.
namespace Elrevia.Eco.Internal.BoldGlobalId
{
	public class Unit
	{
		/// <summary>Set once the global id streamer is registered.</summary>
		internal static bool registered;
	}

	public class TBoldGlobalIdXMLStreamersInitialization
	{
		public class me : Elrevia.Delphi.System.ClassReference
		{
			public static readonly me bon = new me();
			public me() { FInstanceTypeHandle = typeof(TBoldGlobalIdXMLStreamersInitialization).TypeHandle; }
		}

		public static void RegisterStreamers(me Self)
		{
			if (Unit.registered)
				return;
			TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldXMLStreamerRegistry.en.bgz).RegisterStreamer(new TBoldXMLGlobalIdStreamer());
			Unit.registered = true;
		}
	}

	internal class TBoldXMLGlobalIdStreamer : TBoldXMLObjectIdStreamer
	{
		public override string get_StreamName() => "BoldGlobalId";

		public override void WriteObject(object Obj, TBoldXMLNode Node)
		{
			base.WriteObject(Obj, Node);
			Node.WriteSubNodeString("GlobalId", ((TBoldGlobalId)Obj).GlobalId);
		}

		public override void ReadObject(object Obj, TBoldXMLNode Node)
		{
			base.ReadObject(Obj, Node);
			((TBoldGlobalId)Obj).GlobalId = Node.ReadSubNodeString("GlobalId");
		}

		public override object CreateObject() => new TBoldGlobalId(0, false, "");
	}

	public class TBoldGlobalId : TBoldExternalObjectID
	{
		public TBoldGlobalId(int TopSortedIndex, bool Exact, string GlobalId) : base(TopSortedIndex, Exact) { this.GlobalId = GlobalId; }

		public string GlobalId { get; internal set; }

		public override string get_StreamName() => "BoldGlobalId";

		public override uint GetHash() => (uint)(GlobalId ?? "").GetHashCode();

		public override bool GetIsEqual(TBoldObjectId MatchID) =>
			MatchID is TBoldGlobalId other && other.GetType() == typeof(TBoldGlobalId) && string.CompareOrdinal(GlobalId ?? "", other.GlobalId ?? "") == 0;

		public override string GetAsString() => GlobalId;

		public override TBoldObjectId CloneWithClassId(int TopSortedIndex, bool Exact) => new TBoldGlobalId(TopSortedIndex, Exact, GlobalId);
	}
}
