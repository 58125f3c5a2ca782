/*
 * A tree node that pairs an entity with the ID that XMI11Import assigns when the node is built.
 * addChild wraps the child in a new node, appends it and returns it, so callers can build deeper
 * levels from that node. Children are enumerated in the order they were added.
 */
using System;
namespace Elrevia.Together.XMIExchange.util
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
	
	public class EntityNode
	{
		private java.util.Vector childList;
		private Entity entity;
		private System.String id;
		public EntityNode(Entity entity)
		{
			this.entity = entity;
			// The ID is looked up once here and stored. getID returns this stored value and does
			// not query XMI11Import again.
			this.id = XMI11Import.getElementID(entity);
			this.childList = new java.util.Vector();
		}
		
		public virtual EntityNode addChild(Entity child)
		{
			EntityNode childNode = new EntityNode(child);
			childList.addElement(childNode);
			return childNode;
		}
		
		public virtual java.util.Enumeration getChilds()
		{
			return childList.elements();
		}
		
		public virtual Entity getEntity()
		{
			return this.entity;
		}
		
		public virtual System.String getID()
		{
			return this.id;
		}
	}
}
