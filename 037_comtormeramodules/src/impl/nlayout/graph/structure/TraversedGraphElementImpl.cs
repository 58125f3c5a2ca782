/*
 * Holds one graph element for traversal results. The id, ToString and both subclasses read it
 * through the single stored field, which setGraphElement can replace.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using com.ms.vjsharp;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph.structure;
using java.lang;

namespace com.tormera.modules.impl.nlayout.graph.structure{


public class TraversedGraphElementImpl : TraversedGraphElement
{

    //The attached GraphElement
    private GraphElement m_element;


    public TraversedGraphElementImpl(GraphElement element)
    {
        m_element = element;
    }

    /**
     * @see TraversedGraphElement#getGraphElement()
     */
    public virtual GraphElement getGraphElement(){
        return m_element;
    }

    /**
     * @see TraversedGraphElement#setGraphElement(GraphElement)
     */
    public virtual void setGraphElement(GraphElement element){
        m_element = element;
    }

    /**
     * @see TraversedGraphElement#getId()
     */
    public virtual GraphElementId getId(){
        // Delegates to the stored element, so the element must be non-null before getId or
        // ToString is called.
        return m_element.getId();
    }

    public override System.String ToString()
    {
      // Gives just the element id as text. TraversedVertexImpl prepends this to its own output.
      return new StringBuffer().append("").append(getId()).ToString();
    }
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
}

}
