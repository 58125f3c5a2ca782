/*
 * Adds an order to the queue's base ordering, first marking a done first item as not done when the
 * cursor reaches second before it.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[Serializable()]
	public class LayoutingQueue : com.tormera.modules.impl.nlayout.alg.legacy.collections.MapSet
	{
		public LayoutingQueue() : base()
		{
		}
		public virtual bool setOrder(Processible first, Processible second)
		{
			if (first.done)
			{
				int step = 0;
				int count = size();
				Processible item = current();
				while (step < count)
				{
					if (item == second)
					{
						first.done = false;
						break;
					}
					if (item == first)
					{
						break;
					}
					advance();
					item = current();
					step++;
				}
				// Brings the number of advances up to size() in total, however the scan above
				// stopped.
				for (; step < count; step++)
				{
					advance();
				}
			}
			return base.setOrder(first, second);
		}
	}
}
