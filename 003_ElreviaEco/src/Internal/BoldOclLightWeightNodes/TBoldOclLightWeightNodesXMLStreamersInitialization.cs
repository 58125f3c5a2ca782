using Elrevia.Eco.Internal.BoldXMLStreaming;

namespace Elrevia.Eco.Internal.BoldOclLightWeightNodes
{
	/// <summary>A node list (an operation's arguments) streams as its nodes, each with its own streamer, in order.</summary>
	internal class TBoldXMLOLWNodeListStreamer : TBoldXMLObjectStreamer
	{
		public override string get_StreamName() => "OLWNodeList";

		public override void WriteObject(object Obj, TBoldXMLNode Node)
		{
			TBoldOLWNodeList list = (TBoldOLWNodeList)Obj;
			for (int i = 0; i < list.Count; i++)
				Node.WriteSubNodeObject("Item", "", list[i]);
		}

		public override void ReadObject(object Obj, TBoldXMLNode Node)
		{
			foreach (TBoldXMLNode item in Node.GetSubNodes("Item"))
				((TBoldOLWNodeList)Obj).Add(item.ReadObject(""));
		}

		public override object CreateObject() => new TBoldOLWNodeList();
	}

	/// <summary>
	/// Registers the light-weight nodes' XML streamers in the main registry, once (the start-up and this unit call it),
	/// with the "Bindings" list that a stream's variable bindings are written to and read back from.
	/// </summary>
	public class TBoldOclLightWeightNodesXMLStreamersInitialization
	{
		public class ms : Elrevia.Delphi.System.ClassReference
		{
			public static readonly ms bpb = new ms();
			public ms() { FInstanceTypeHandle = typeof(TBoldOclLightWeightNodesXMLStreamersInitialization).TypeHandle; }
		}

		public static void RegisterStreamers(ms Self)
		{
			if (Unit.initializedFlag)
				return;
			TBoldXMLStreamerRegistry registry = TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldXMLStreamerRegistry.en.bgz);
			foreach (TBoldXMLObjectStreamer streamer in new TBoldXMLObjectStreamer[] {
				new TBoldXMLOLWTypeNodeStreamer(), new TBoldXMLOLWListCoercionStreamer(), new TBoldXMLOLWOperationStreamer(),
				new TBoldXMLOLWIterationStreamer(), new TBoldXMLOLWMemberStreamer(), new TBoldXMLOLWVariableBindingStreamer(),
				new TBoldXMLOLWVariableReferenceStreamer(), new TBoldXMLOLWStrLiteralStreamer(), new TBoldXMLOLWDateLiteralStreamer(),
				new TBoldXMLOLWTimeLiteralStreamer(), new TBoldXMLOLWFloatLiteralStreamer(), new TBoldXMLOLWIntLiteralStreamer(),
				new TBoldXMLOLWEnumLiteralStreamer(), new TBoldXMLOLWNodeListStreamer() })
				registry.RegisterStreamer(streamer);
			registry.RegisterStateObject("Bindings", () => new TBoldOLWNodeList());
			Unit.initializedFlag = true;
		}
	}
}
