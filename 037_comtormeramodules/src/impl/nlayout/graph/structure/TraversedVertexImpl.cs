/*
 * Wraps a vertex with links to the traversed vertices before and after it, forming the chain a
 * traversal builds. The walks set the predecessor at creation; the successor is set only through
 * setSuccessor.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph.structure;
using java.lang;

namespace com.tormera.modules.impl.nlayout.graph.structure{


public class TraversedVertexImpl : TraversedGraphElementImpl, TraversedVertex
{

    /// <summary>
    /// The predecessor points toward the start of the walk. The successor stays null until it is
    /// set, for example by TraverseImpl.attachVertexToProcess.
    /// </summary>
    private TraversedVertex m_predecessor, m_successor;


    public TraversedVertexImpl(Vertex vertex, TraversedVertex predecessor) : base(vertex)
    {
        m_predecessor = predecessor;
    }

    /**
	 * @see TraversedVertex#getVertex()
	 */
	public virtual Vertex getVertex()
	{
		return (Vertex)getGraphElement();
	}

    /**
     * @see TraversedVertex#getPredecessor()
     */
    public virtual TraversedVertex getPredecessor()
    {
        return m_predecessor;
    }

    /**
     * @see TraversedVertex#setPredecessor(TraversedVertex)
     */
    public virtual void setPredecessor(TraversedVertex predecessor)
    {
        m_predecessor = predecessor;
    }

    /**
     * @see TraversedVertex#getSuccessor()
     */
    public virtual TraversedVertex getSuccessor()
    {
        return m_successor;
    }

    /**
     * @see TraversedVertex#setSuccessor(TraversedVertex)
     */
    public virtual void setSuccessor(TraversedVertex successor)
    {
        m_successor = successor;
    }

    /**
     * @see TraversedVertex#isStart()
     */
    public virtual bool isStart()
    {
        // A null predecessor marks the start of a walk, as the walks pass null for their root
        // vertices.
        return  m_predecessor != null ? false : true;
    }

    /**
     * @see TraversedVertex#isLeaf()
     */
    public virtual bool isLeaf()
    {
        // A leaf here means no successor was set, not that the vertex has no edges.
        return  m_successor != null ? false : true;
    }

    public override System.String ToString()
    {
        // Format is id;succ=id;pred=..., where pred embeds the predecessor's full ToString, so the
        // chain is printed back to the start. Example: for B after start A, both without
        // successors, the result is B;succ=null;pred=A;succ=null;pred=null; followed by two
        // newlines.
        StringBuffer myResult = new StringBuffer(base.ToString()).append(";");
        if (m_successor == null)
            myResult.append("succ=null;");
        else myResult.append(new StringBuffer().append("succ=").append(((TraversedGraphElement)m_successor).getId()).ToString()).append(";");
        if (m_predecessor == null)
            myResult.append("pred=null;");
        else myResult.append(new StringBuffer().append("pred=").append(m_predecessor).ToString());
        return myResult.append("\n").ToString();
    }

}

}
