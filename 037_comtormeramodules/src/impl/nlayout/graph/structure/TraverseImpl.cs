using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using com.ms.vjsharp;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph.structure;
using java.util;

namespace com.tormera.modules.impl.nlayout.graph.structure{

/// <summary>
/// Keeps visited vertices and edges in one list, in the order they were attached; the iterators
/// filter that list by kind.
/// </summary>
public class TraverseImpl : Traverse
{
	//default order
	public const bool DEFAULT_TRAVERSAL_ORDER = true;//ascending


	//a list containing the processed Traversed objects
	private ArrayList m_processed;


	public TraverseImpl()
	{
		m_processed = new ArrayList();
	}


	/**
	 * @see Traverse#attachVertexToProcess(TraversedVertex)
	 */
	public virtual void attachVertexToProcess(TraversedVertex tVertex)
	{
		m_processed.add(tVertex);
		// Links the predecessor forward to this step. If a vertex has several children, the last
		// attached child wins the successor link.
		if (!tVertex.isStart())
			tVertex.getPredecessor().setSuccessor(tVertex);
	}

	/**
	 * @see Traverse#attachEdgeToProcees(TraversedEdge)
	 */
	public virtual void attachEdgeToProcees(TraversedEdge tEdge){
		m_processed.add(tEdge);
	}

	/**
	 * @see Traverse#attachElementToProcess(TraversedGraphElement)
	 */
	public virtual void attachGraphElementToProcess(TraversedGraphElement tElement){
		m_processed.add(tElement);
	}

	/**
	 * @see Traverse#verticesIterator(boolean)
	 */
	public virtual Iterator verticesIterator(bool traversalOrder)
	{
		// Every iterator shares the live list, so attaching while iterating changes what remains
		// to be returned.
		return new TraversedElementsIterator(this, m_processed, TraversedElementsIterator.VERTEX, traversalOrder);
	}

	/**
	 * @see Traverse#edgesIterator(boolean)
	 */
	public virtual Iterator edgesIterator(bool traversalOrder){
	
		return new TraversedElementsIterator(this, m_processed, TraversedElementsIterator.EDGE, traversalOrder);
	}

	/**
	 * @see Traverse#verticesIterator()
	 */
	public virtual Iterator verticesIterator()
	{
		return verticesIterator(DEFAULT_TRAVERSAL_ORDER);
	}

	/**
	 * @see Traverse#edgesIterator()
	 */
	public virtual Iterator edgesIterator(){
		return edgesIterator(DEFAULT_TRAVERSAL_ORDER);
	}

	/**
	 * @see Traverse#iterator()
	 */
	public virtual Iterator iterator()
	{
		return m_processed.iterator();
	}

	public override System.String ToString()
	{
		java.lang.StringBuffer out_buffer = new java.lang.StringBuffer("");
		Iterator processedElements = iterator();
		while (processedElements.hasNext())
			out_buffer.append(ObjectImpl.toString(processedElements.next()));
		return out_buffer.ToString();
	}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}


	[JavaFlags(34)]
	[JavaInterfaces("1;java/util/Iterator;")]
	[InnerAttribute]
	private class TraversedElementsIterator : Iterator
	{
		//Traversed Vertex type constant
		public const sbyte VERTEX = 44;

		//Traversed Edge type constant
		public const sbyte EDGE = 27;

		//internal fields
		private ArrayList m_processList;
		private sbyte m_type;
		private bool m_traversalOrder;
		private int currentPos;
		private TraverseImpl m_owner;

		/**
         * Constructs a custom iterator over the Traverse object
         * @param type int VERTEX or EDGE constant depending on the selected type
         * @param traversalOrder boolean true - ascending; false - descending
         */
		public TraversedElementsIterator(TraverseImpl  owner, ArrayList process, sbyte selectedElementsType, bool traversalOrder)
		{
			this.m_owner = owner;
			m_traversalOrder = true;
			m_processList = process;
			if (m_processList == null)
				m_processList = new ArrayList();
			m_type = selectedElementsType;
			m_traversalOrder = traversalOrder;
			// Descending iteration starts at the last index; with an empty list that is -1, which
			// is already out of range.
			if (m_traversalOrder)
				currentPos = 0;
			else currentPos = m_processList.size() - 1;
		}

		/**
         * @see java.util.Iterator#next()
         */
		public virtual Object next()
		{
			// Reads at currentPos without skipping, so next() must follow hasNext(), which moves
			// currentPos onto a matching element. It returns the underlying GraphElement, not the
			// traversal wrapper.
			Object result = ((TraversedGraphElement)m_processList.get(currentPos)).getGraphElement();
			currentPos = goToNext(currentPos);
			return result;
		}

		/**
         * @see java.util.Iterator#hasNext()
         */
		public virtual bool hasNext()
		{
			findNextType();
			return isInRange(currentPos);
		}

		/**
         * @see java.util.Iterator#remove()
         */
		public virtual void remove()
		{
			// Skips the next matching element and leaves the list unchanged.
			findNextType();
			currentPos = goToNext(currentPos);
		}

		//Finds the next object to start an iteration on
		private void findNextType()
		{
			TraversedGraphElement tElement;
			for (int i = currentPos; isInRange(i); i = goToNext(i))
			{
				tElement = (TraversedGraphElement)m_processList.get(i); 
				if (m_type == VERTEX)
				{
					if (tElement is TraversedVertex)
					{
						currentPos = i;
						return;
					}
					else
					{
						// Both i and currentPos move one step here, so currentPos stays equal to i
						// and stops on the first match.
						currentPos = goToNext(currentPos);
						continue;//go to the next element
					}
				}
				if (m_type == EDGE)
				{
					if (tElement is TraversedEdge)
					{
						currentPos = i;
						return; //start here
					}
					else
					{
						currentPos = goToNext(currentPos);
						continue;//go to the next element
					}
				}
			} //end for

		}

		/**
			 * Returns  the next position, dependently on the traversal order
			 * @param curPos int The current position
			 * @return int The next position
			 */
		private int goToNext(int curPos)
		{
			if (m_traversalOrder)
				++curPos;
			else --curPos;
			return curPos;
		}

		/**
		 * Checks if the specified position is out of bounds
		 * @param curPos The current position
		 * @return boolean <CODE>true</CODE> if the specified position is out of bounds, otherwise <CODE>false</CODE>
		 */
		private bool isInRange(int curPos)
		{
			if (m_traversalOrder)
			{
				if (curPos < m_processList.size())
					return true;
			}
			else
			{
				// Descending order stops below index 0; ascending order stops at size, so both
				// ends are exclusive.
				if (curPos > -1)
					return true;
			}
			return false;
		}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}


		[JavaFlags(4227073)]
		public override System.String ToString(){
			return ObjectImpl.jloToString(this);
		}
	}
}


}
