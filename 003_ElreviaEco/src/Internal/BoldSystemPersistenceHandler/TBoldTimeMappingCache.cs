using System.Collections.Generic;

namespace Elrevia.Eco.Internal.BoldSystemPersistenceHandler
{
	/// <summary>
	/// The times of the stamps that the persistence handler has asked its controller for, at most Capacity of
	/// them: the oldest entry goes when a new one comes. Written from the handler's calls.
	/// </summary>
	public class TBoldTimeMappingCache
	{
		readonly int capacity;
		readonly Dictionary<int, System.DateTime> times = new Dictionary<int, System.DateTime>();
		readonly Queue<int> order = new Queue<int>();

		public TBoldTimeMappingCache(int Capacity)
		{
			capacity = Capacity;
		}

		public bool TimeForTimestamp(int Timestamp, ref System.DateTime Time)
		{
			return times.TryGetValue(Timestamp, out Time);
		}

		public void Add(int Timestamp, System.DateTime Time)
		{
			if (times.ContainsKey(Timestamp))
				return;
			if (order.Count >= capacity)
				times.Remove(order.Dequeue());
			order.Enqueue(Timestamp);
			times[Timestamp] = Time;
		}
	}
}
