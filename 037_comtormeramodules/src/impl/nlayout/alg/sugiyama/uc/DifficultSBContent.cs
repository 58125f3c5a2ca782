using System;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using java.util;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.uc
{

	/// <summary>
	/// Wraps a GraphSubset for a box vertex: each element added through it gets its own data saved,
	/// and the data is then replaced by the box vertex. Removing an element restores that data.
	/// </summary>
	public class DifficultSBContent:GraphSubset
	{
		/// <summary>
		/// The real content of the vertex.
		/// </summary>
		private GraphSubset realContent;
		/// <summary>
		/// Sugiyama Box vertex itself
		/// </summary>
		private Vertex sbVertex;
		/// <summary>
		/// Data saver to process elements' data.
		/// </summary>
		private DataSaver dataSaver;

		public DifficultSBContent(GraphSubset content, Vertex sb, DataSaver dataSaver)
		{
			realContent = null;
			sbVertex = null;
			this.dataSaver = null;

			realContent = content;
			sbVertex = sb;
			this.dataSaver = dataSaver;
		}

		/// <summary>
		/// Add all GraphElements from graphSubset to ArrayList.
		/// </summary>
		public override void  addAllTo(ArrayList elements, System.SByte someCase)
		{
			// Only the elements appended by this call are processed; any the caller had
			// already put there keep their data.
			int start = elements.size();
			realContent.addAllTo(elements, someCase);

			for (int i = start; i < elements.size(); i++)
			{
				process((GraphElement) elements.get(i));
			}
		}

		private void  process(GraphElement element)
		{
			// The save must come before the overwrite, or the original data would be lost.
			dataSaver.saveData(element);
			element.setData(sbVertex);
		}

		/// <summary>
		/// Add this element  to the graph subset of specified case.
		/// </summary>
		public override void  addTo(GraphElement element, System.SByte someCase)
		{
			realContent.addTo(element, someCase);
			process(element);
		}

		/// <summary>
		/// Add this element to this graph with the default case.
		/// </summary>
		public override void  addTo(GraphElement element)
		{
			realContent.addTo(element);
			process(element);
		}

		public override bool contains(GraphElementId elementId, System.SByte someCase)
		{
			return realContent.contains(elementId, someCase);
		}

		public override GraphElement get(GraphElementId elementId, System.SByte someCase)
		{
			return realContent.get(elementId, someCase);
		}

		public override Iterator get(System.SByte someCase)
		{
			return realContent.get(someCase);
		}

		public override int getSize(System.SByte someCase)
		{
			return realContent.getSize(someCase);
		}

		public override bool isInane(System.SByte someCase)
		{
			return realContent.isInane(someCase);
		}

		public override bool isEmpty()
		{
			return realContent.isEmpty();
		}

		public override void  removeFrom(GraphElement element, System.SByte someCase)
		{
			realContent.removeFrom(element, someCase);
			// Data is restored only for explicit removals; elements dropped through set or
			// replenish keep the box vertex as their data.
			dataSaver.restoreData(element);
		}

		public override void  replenish(GraphSubset replenisher)
		{
			realContent.replenish(replenisher);
		}

		public override void  set(ArrayList initArray, System.SByte someCase)
		{
			realContent.set(initArray, someCase);
		}
	}
}
