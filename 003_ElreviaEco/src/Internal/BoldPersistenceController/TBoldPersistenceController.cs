using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Services;

namespace Elrevia.Eco.Internal.BoldPersistenceController
{
	/// <summary>
	/// What stores the object space's objects; the system holds one, or none when it keeps its objects in memory
	/// only. Written from the calls of the object space's persistence handler and of the controllers that derive
	/// from it (the file controllers, the database controller).
	/// </summary>
	public abstract class TBoldPersistenceController
	{
		/// <summary>Whether an update writes every member of an object, not only the changed ones.</summary>
		public bool UpdateWholeObjects;

		public abstract void PMFetch(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, TBoldMemberIdList MemberIdList, int FetchMode, int BoldClientID);
		public abstract void PMFetchIDListWithCondition(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, int FetchMode, AbstractCondition Condition, int BoldClientID);
		public abstract void PMUpdate(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, IBoldValueSpace Old_Values, TBoldUpdatePrecondition Precondition, TBoldIDTranslationList TranslationList, ref int TimeStamp, int BoldClientID);
		public abstract void PMExactifyIds(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList);
		public abstract void PMTranslateToGlobalIds(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList);
		public abstract void PMTranslateToLocalIds(TBoldObjectIdList GlobalIdList, TBoldIDTranslationList TranslationList);
		public abstract void PMSetReadOnlyness(TBoldObjectIdList ReadOnlyList, TBoldObjectIdList WriteableList);
		public abstract void ReserveNewIds(IBoldValueSpace ValueSpace, TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList);
		public virtual bool MultilinksAreStoredInObject() => false;
		internal readonly System.Collections.Generic.List<Elrevia.Eco.Subscription.ISubscriber> fSubscribers = new System.Collections.Generic.List<Elrevia.Eco.Subscription.ISubscriber>();

		/// <summary>A subscriber is told of each persistence event (the codes of BoldPersistenceController.Unit).</summary>
		public virtual void SubscribeToPeristenceEvents(object Subscriber)
		{
			if (Subscriber is Elrevia.Eco.Subscription.ISubscriber subscriber)
				fSubscribers.Add(subscriber);
		}

		protected internal void SendEvent(int EventCode) => SendExtendedEvent(EventCode, null);

		protected internal void SendExtendedEvent(int EventCode, object[] Args)
		{
			foreach (Elrevia.Eco.Subscription.ISubscriber subscriber in fSubscribers.ToArray())
				subscriber.Receive(this, new TBoldPersistenceEventArgs(EventCode, Args));
		}
		/// <summary>A store that keeps no clock log has no time for a stamp: the time stays as it is.</summary>
		public virtual void PMTimestampForTime(System.DateTime ClockTime, ref int Timestamp) { }
		public virtual void PMTimeForTimestamp(int Timestamp, ref System.DateTime ClockTime) { }

		public static string ClassName(aet Self) => Elrevia.Delphi.System.TObjectHelper.ClassName(Self);

		public class aet : __na21253d601aa31a4612b438b
		{
			public aet() { FInstanceTypeHandle = typeof(TBoldPersistenceController).TypeHandle; }
		}
	}

	/// <summary>A persistence event: its code and what it concerns.</summary>
	public class TBoldPersistenceEventArgs : System.EventArgs
	{
		public readonly int EventCode;
		public readonly object[] Args;
		public TBoldPersistenceEventArgs(int EventCode, object[] Args) { this.EventCode = EventCode; this.Args = Args; }
	}
}
