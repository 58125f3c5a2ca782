/*
 * Defines fetch conditions and their XML streamers. TBoldCondition carries only Time, and
 * TBoldConditionWithClass adds TopSortedIndex. Each streamer's stream name matches its
 * condition's, and CreateObject makes an empty condition to read into. The subclass streamer
 * handles the base Time node before its own. RegisterStreamers adds both streamers to one main
 * registry.
 */
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldStreams;
using Elrevia.Eco.Internal.BoldXMLStreaming;
using Elrevia.Eco.Services;

namespace Elrevia.Eco.Internal.BoldCondition
{
	/// <summary>
	/// What a persistence controller is asked to fetch: objects as they stood at Time (the latest
	/// state by default).
	/// </summary>
	public class TBoldCondition : AbstractCondition, IBoldNamedStreamable
	{
		/// <summary>
		/// Defaults to BOLDMAXTIMESTAMP; the streamer writes and reads it as the Time sub-node.
		/// </summary>
		public int Time = Elrevia.Eco.Internal.BoldDefs.Unit.BOLDMAXTIMESTAMP;
		public virtual string get_StreamName() => "Condition";
		/// <summary>
		/// The interface's StreamName goes through the virtual getter, so a TBoldConditionWithClass
		/// answers "ConditionWithClass" through the interface too.
		/// </summary>
		string IBoldNamedStreamable.StreamName => get_StreamName();
	}

	/// <summary>All objects of the class at TopSortedIndex and of its subclasses.</summary>
	public class TBoldConditionWithClass : TBoldCondition
	{
		public int TopSortedIndex;
		public override string get_StreamName() => "ConditionWithClass";
	}

	public class TBoldXMLConditionStreamer : TBoldXMLObjectStreamer
	{
		public override string get_StreamName() => "Condition";
		public override object CreateObject() => new TBoldCondition();
		public override void WriteObject(object Obj, TBoldXMLNode Node) => Node.WriteSubNodeInteger("Time", ((TBoldCondition)Obj).Time);
		public override void ReadObject(object Obj, TBoldXMLNode Node) => ((TBoldCondition)Obj).Time = Node.ReadSubNodeInteger("Time");
	}

	public class TBoldXMLConditionWithClassStreamer : TBoldXMLConditionStreamer
	{
		public override string get_StreamName() => "ConditionWithClass";
		public override object CreateObject() => new TBoldConditionWithClass();

		public override void WriteObject(object Obj, TBoldXMLNode Node)
		{
			// Calling the base first keeps Time in the node, so a condition with class round-trips
			// both fields.
			base.WriteObject(Obj, Node);
			Node.WriteSubNodeInteger("TopSortedIndex", ((TBoldConditionWithClass)Obj).TopSortedIndex);
		}

		public override void ReadObject(object Obj, TBoldXMLNode Node)
		{
			base.ReadObject(Obj, Node);
			((TBoldConditionWithClass)Obj).TopSortedIndex = Node.ReadSubNodeInteger("TopSortedIndex");
		}
	}

	public class TBoldConditionXMLStreamersInitialization
	{
		public static void RegisterStreamers(hv Self)
		{
			TBoldXMLStreamerRegistry registry = TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldXMLStreamerRegistry.en.bgz);
			registry.RegisterStreamer(new TBoldXMLConditionStreamer());
			registry.RegisterStreamer(new TBoldXMLConditionWithClassStreamer());
		}

		public class hv : ClassReference
		{
			public static readonly hv bkh = new hv();
			public hv() { FInstanceTypeHandle = typeof(TBoldConditionXMLStreamersInitialization).TypeHandle; }
		}
	}
}
