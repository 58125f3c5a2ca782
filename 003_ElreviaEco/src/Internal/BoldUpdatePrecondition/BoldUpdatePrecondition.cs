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

		public static string ClassName(hq Self) => TObjectHelper.ClassName(Self);

		public class hq : ClassReference
		{
			public hq() { FInstanceTypeHandle = typeof(TBoldUpdatePrecondition).TypeHandle; }
		}
	}

	/// <summary>The precondition of optimistic locking: the stored values are still those that were read.</summary>
	public class TBoldOptimisticLockingPrecondition : TBoldUpdatePrecondition
	{
		internal Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingValueSpace fValueSpace;
		internal Elrevia.Eco.Internal.BoldId.TBoldObjectIdList fFailureList;

		public override string get_StreamName() => "OptimisticLockingPrecondition";

		/// <summary>The values each object had when it was read, which the store must still hold for the update to go ahead.</summary>
		public Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingValueSpace ValueSpace =>
			fValueSpace ?? (fValueSpace = new Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingValueSpace());

		public bool HasOptimisticLocks
		{
			get
			{
				if (fValueSpace == null) return false;
				var ids = new Elrevia.Eco.Internal.BoldId.TBoldObjectIdList();
				fValueSpace.AllObjectIds(ids, true);
				return ids.Count > 0;
			}
		}

		/// <summary>The objects whose stored values no longer matched.</summary>
		public Elrevia.Eco.Internal.BoldId.TBoldObjectIdList FailureList => fFailureList ?? (fFailureList = new Elrevia.Eco.Internal.BoldId.TBoldObjectIdList());

		public string FailureReason;
	}

	public static class TBoldUpdatePreconditionHelper
	{
		/// <summary>Frees a precondition; a missing one (nil) is let be, as Free does.</summary>
		public static void Free(this TBoldUpdatePrecondition Self) { }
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
