using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldStreams;
using Elrevia.Eco.Internal.BoldXMLStreaming;

namespace Elrevia.Eco.Internal.BoldUpdatePrecondition
{
	/// <summary>
	/// A check that the persistence layer makes before it writes an update; Failed tells the caller
	/// that it did not hold and nothing was written.
	/// </summary>
	public abstract class TBoldUpdatePrecondition : IBoldNamedStreamable
	{
		public bool Failed;
		public abstract string get_StreamName();
		string IBoldNamedStreamable.StreamName => get_StreamName();
	}

	/// <summary>The precondition of optimistic locking: the stored values are still those that were read.</summary>
	public class TBoldOptimisticLockingPrecondition : TBoldUpdatePrecondition
	{
		public override string get_StreamName() => "OptimisticLockingPrecondition";
	}

	internal class TBoldXMLOptimisticLockingPreconditionStreamer : TBoldXMLObjectStreamer
	{
		public override string get_StreamName() => "OptimisticLockingPrecondition";
		public override object CreateObject() => new TBoldOptimisticLockingPrecondition();
		public override void WriteObject(object Obj, TBoldXMLNode Node) => Node.WriteSubNodeBoolean("Failed", ((TBoldUpdatePrecondition)Obj).Failed);
		public override void ReadObject(object Obj, TBoldXMLNode Node) => ((TBoldUpdatePrecondition)Obj).Failed = Node.ReadSubNodeBoolean("Failed");
	}

	public class TBoldUpdatePreconditionXMLStreamersInitialization
	{
		public static void RegisterStreamers(hm Self) =>
			TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldXMLStreamerRegistry.en.bgz).RegisterStreamer(new TBoldXMLOptimisticLockingPreconditionStreamer());

		public class hm : ClassReference
		{
			public static readonly hm bjy = new hm();
			public hm() { FInstanceTypeHandle = typeof(TBoldUpdatePreconditionXMLStreamersInitialization).TypeHandle; }
		}
	}
}
