/*
 * Wraps one vertex with the adjacency data PithyStructure keeps for it: incoming and outgoing
 * edges, neighbouring wrappers and child vertices. Each list stays null until its first add.
 * Readers get the lists through CollectionUtil.getNonNullArray, while the add and remove methods
 * change the fields directly.
 */
using System;
using System.Collections;

namespace com.tormera.modules.impl.nlayout.graph.structure.impl.pithy
{
	
	public class PithyVertex
	{
		private com.tormera.modules.nlayout.graph.Vertex wrappedVertex;
		private java.util.ArrayList incomingEdges;
		private java.util.ArrayList outgoingEdges;
		private java.util.ArrayList incidentVertices;
		private java.util.ArrayList children;
		
		public PithyVertex(com.tormera.modules.nlayout.graph.Vertex vertex)
		{
			incomingEdges = null;
			outgoingEdges = null;
			incidentVertices = null;
			children = null;
			wrappedVertex = vertex;
		}
		
		public virtual com.tormera.modules.nlayout.graph.Vertex getVertex()
		{
			return wrappedVertex;
		}
		
		public virtual java.util.ArrayList getIncomingEdges()
		{
			return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getNonNullArray(incomingEdges);
		}
		
		public virtual java.util.ArrayList getOutgoingEdges()
		{
			return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getNonNullArray(outgoingEdges);
		}
		
		public virtual java.util.ArrayList getIncidentVertices()
		{
			return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getNonNullArray(incidentVertices);
		}
		
		public virtual java.util.ArrayList getChildren()
		{
			return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getNonNullArray(children);
		}
		
		/// <summary>
		/// No duplicate check: adding the same edge twice records it twice.
		/// </summary>
		public virtual void  addIncomingEdge(com.tormera.modules.nlayout.graph.Edge edge)
		{
			if (incomingEdges == null)
				incomingEdges = new java.util.ArrayList();
			incomingEdges.add(edge);
		}
		
		public virtual void  addOutgoingEdge(com.tormera.modules.nlayout.graph.Edge edge)
		{
			if (outgoingEdges == null)
				outgoingEdges = new java.util.ArrayList();
			outgoingEdges.add(edge);
		}
		
		/// <summary>
		/// The duplicate check uses contains, so a wrapper that is equal to one already listed is
		/// not added again.
		/// </summary>
		public virtual void  addIncidentVertex(PithyVertex vert)
		{
			if (incidentVertices == null)
				incidentVertices = new java.util.ArrayList();
			if (!incidentVertices.contains(vert))
				incidentVertices.add(vert);
		}
		
		/// <summary>
		/// Keeps children ordered by getChildNo and ignores a vertex whose id is already listed.
		/// The new vertex goes before the first child whose number is equal or greater. For
		/// example, with numbers 1, 3, 5 a new 3 goes in at index 1, ahead of the existing 3; when
		/// no child has an equal or greater number it is appended.
		/// </summary>
		public virtual void  addChild(com.tormera.modules.nlayout.graph.Vertex vertex)
		{
			if (vertex == null)
				return ;
			if (children == null)
				children = new java.util.ArrayList();
			if (!GraphUtil.arrayContainsGraphElement(children, ((com.tormera.modules.nlayout.graph.GraphElement) vertex).getId()))
			{
				int childNo;
				int vertChildNo = vertex.getChildNo();
				for (childNo = 0; childNo < children.size(); childNo++)
				{
					com.tormera.modules.nlayout.graph.Vertex curChild = (com.tormera.modules.nlayout.graph.Vertex) children.get(childNo);
					if (curChild.getChildNo() >= vertChildNo)
					    break;
				}
				if (childNo == children.size())
					children.add(vertex);
				else
					children.add(childNo, vertex);
			}
		}
				
		public virtual void  removeIncomingEdge(com.tormera.modules.nlayout.graph.Edge edge)
		{
			if (incomingEdges != null)
				com.tormera.modules.nlayout.geometry.ListUtil.remove(incomingEdges, edge);
		}
		
		public virtual void  removeOutgoingEdge(com.tormera.modules.nlayout.graph.Edge edge)
		{
			com.tormera.modules.nlayout.geometry.ListUtil.remove(outgoingEdges, edge);
		}
		
		public virtual void  removeIncidentVertex(PithyVertex vert)
		{
			com.tormera.modules.nlayout.geometry.ListUtil.remove(incidentVertices, vert);
		}
		
		public virtual void  removeChild(com.tormera.modules.nlayout.graph.Vertex vertex)
		{
			com.tormera.modules.nlayout.geometry.ListUtil.remove(children, vertex);
		}
		
		/// <summary>
		/// Builds a new list of the outgoing edges followed by incoming edges not already present,
		/// so an edge held in both lists, such as a self-loop, appears once.
		/// </summary>
		public virtual java.util.ArrayList getIncidentEdges()
		{
			java.util.ArrayList res = new java.util.ArrayList();
			com.tormera.modules.nlayout.geometry.ListUtil.addAll(res, getOutgoingEdges());
			java.util.Iterator iit = getIncomingEdges().iterator();
			System.Object curIn;
			while (iit.hasNext())
			{
				curIn = iit.next();
				if (!res.contains(curIn))
					res.add(curIn);
			}
			return res;
		}
		
		/// <summary>
		/// Prints ids in four groups, for example e_in{e1;} e_out{e2;} v_inc{B;} children{}.
		/// </summary>
		public override System.String ToString()
		{
			System.Text.StringBuilder buf = new System.Text.StringBuilder("e_in{");
			java.util.Iterator it = getIncomingEdges().iterator();
			while (it.hasNext())
			{
				buf.Append(((com.tormera.modules.nlayout.graph.GraphElement) (com.tormera.modules.nlayout.graph.Edge) it.next()).getId());
				buf.Append(';');
			}
			buf.Append("} e_out{");
			it = getOutgoingEdges().iterator();
			while (it.hasNext())
			{
				buf.Append(((com.tormera.modules.nlayout.graph.GraphElement) (com.tormera.modules.nlayout.graph.Edge) it.next()).getId());
				buf.Append(';');
			}
			buf.Append("} v_inc{");
			it = getIncidentVertices().iterator();
			while (it.hasNext())
			{
				buf.Append(((com.tormera.modules.nlayout.graph.GraphElement) ((PithyVertex) it.next()).getVertex()).getId());
				buf.Append(';');
			}
			buf.Append("} children{");
			it = getChildren().iterator();
			while (it.hasNext())
			{
				buf.Append(((com.tormera.modules.nlayout.graph.GraphElement) (com.tormera.modules.nlayout.graph.Vertex) it.next()).getId());
				buf.Append(';');
			}
			buf.Append('}');
			return buf.ToString();
		}
		
		/// <summary>
		/// base.MemberwiseClone makes a shallow copy, so the clone shares all four lists with this
		/// wrapper.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
