using System;
using java.util;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.uc
{
	/// <summary> This class is able to store Graph Element data and can clear it.
	/// It can restore previously stored data.
	/// </summary>
	public class DataSaver
	{
		/// <summary> stored objects.
		/// </summary>
		private HashMap data;

		/// <summary> Save the Graph Element data.
		/// </summary>
		public virtual void  saveData(GraphElement element)
		{
			// Keys are the elements themselves; saving the same element again overwrites what was
			// stored before.
			data.put(element, element.getData());
		}

		/// <summary> Save and clear the Graph Element data.
		/// </summary>
		public virtual void  saveAndNullData(GraphElement element)
		{
			// The data is stored before it is cleared, so a later restore can bring it back.
			data.put(element, element.getData());
			element.setData(null);
		}

		/// <summary> Restore the Graph Element data.
		/// </summary>
		public virtual void  restoreData(GraphElement element)
		{
			// An element that was never saved keeps its current data instead of being set to null.
			if (data.containsKey(element))
			{
				element.setData(data.get(element));
			}
		}

		public virtual void  saveData(Iterator graphElements)
		{
			while (graphElements.hasNext())
			{
				saveData((GraphElement) graphElements.next());
			}
		}

		public virtual void  restoreData(Iterator graphElements)
		{
			while (graphElements.hasNext())
			{
				restoreData((GraphElement) graphElements.next());
			}
		}

		/// <summary> Restore the Graph Element data.
		/// </summary>
		public virtual void  restoreData()
		{
			// Writes back every saved entry, including ones stored as null.
			Iterator it = data.keySet().iterator();
			while (it.hasNext())
			{
				GraphElement element = (GraphElement) it.next();
				element.setData(data.get(element));
			}
		}

		/// <summary> Default constructor.
		/// </summary>
		public DataSaver()
		{
			data = new HashMap();
		}

		/// <summary> Memberwise clone.
		/// </summary>
		public new virtual object MemberwiseClone()
		{
			// The clone shares the same map, so saves made through either instance are seen by
			// both.
			DataSaver newInstance = (DataSaver) base.MemberwiseClone();
			return newInstance;
		}

		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
