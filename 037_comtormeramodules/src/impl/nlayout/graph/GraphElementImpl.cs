/*
 * Shared base for graph elements: it stores an id, an arbitrary data object and a parent vertex.
 * It answers questions about the element's ancestry by walking getParent upward from the parent.
 * Geometry, copying, validation, scanning, translation and painting are left abstract for each
 * element kind.
 */
using System;

using com.tormera.modules.nlayout.graph;
using java.awt;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph
{

public abstract class GraphElementImpl: GraphElement {
    public GraphElementImpl(GraphElementId id) {
        myId = id;
    }
    
    public virtual void setId(GraphElementId id) {
        myId = id;
    }

    public virtual GraphElementId getId() {
        return myId;
    }
    
    public virtual void setData(Object data) {
        myData = data;
    }
    
    public virtual Object getData() {
        return myData;
    }
    
    public virtual Vertex getParent() {
        return myParent;
    }
    
    public virtual void setParent(Vertex parent) {
        myParent = parent;
    }
    
    /// <summary>
    /// The walk starts at the parent, not this element, so a Graph never returns itself; the result
    /// is the nearest enclosing Graph, or null when no ancestor is one.
    /// </summary>
    public virtual Graph getParentGraph() {
        for(Vertex current = myParent; current != null; current = current.getParent()) {
            if(current is Graph) {
				return (Graph)current;
            }
        }
		
        return null;
    }
    
    /// <summary>
    /// True when elementId matches the id of any ancestor, compared with compareTo; this element's
    /// own id is not checked. The id must implement java.lang.Comparable, or the cast below throws.
    /// </summary>
    public virtual bool isElementVerticalRelative(GraphElementId elementId) {
		if (elementId==null) return false;
            for(Vertex current = myParent; current != null; current = current.getParent()) {
                if(((java.lang.Comparable)elementId).compareTo(current.getId()) == 0) {
                    return true;
                }
            }
			
            return false;
    }
    
    public abstract Rectangle getBounds();
    
    public abstract GraphElement getCopy();
    
    public abstract bool isValid();
    
    public abstract void scan(GraphElement elementToScan);
    
    public abstract void applyParallelTranslation(Point moveVector);
    
    public abstract void paint(Graphics g);
    
    public GraphElementId myId;
    public Object  myData;
    public Vertex myParent;
}
}
