/*
 * Describes a partial layout request as an info store of elements plus resize permissions for each
 * vertex. The permissions live in a map that is created by the first forbid or allow call. A
 * vertex with no entry, or any vertex while the map does not exist yet, falls back to the default
 * permission. That default is true unless it is set otherwise. A later forbid or allow for the
 * same vertex overwrites the earlier entry.
 */
using System;
using java.util;
using java.lang;

using com.tormera.modules.impl.nlayout.graph.info;
using com.tormera.modules.impl.nlayout.identification;
using com.tormera.modules.impl.nlayout.util.operation;

using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.ms.vjsharp.cor;
using com.tormera.modules.nlayout.@event;

namespace com.tormera.modules.impl.nlayout.@event
{
	
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/PartialLayoutRequest;")]
	public class PartialLayoutRequestImpl:PartialLayoutRequest
	{
		private bool defaultResizePermission;
		/// <summary>
		/// Maps vertex ids to java.lang.Boolean values and stays null until the first forbid or
		/// allow call.
		/// </summary>
		private HashMap resizePermitions;
		private InfoStore info;
		
		public PartialLayoutRequestImpl()
		{
			// чтобы избежать ошибок при добавлении и удалении элементов - объект создается
			// безусловно и по умолчанию
			defaultResizePermission = true;
			resizePermitions = null;
			info = null;
			info = new InfoStoreImpl();
		}
		
		public PartialLayoutRequestImpl(bool defaultResizePermission)
		{
			// Example: new PartialLayoutRequestImpl(false) makes isVertexAllowedToBeResized return
			// false for every vertex without an explicit entry.
			this.defaultResizePermission = true;
			this.resizePermitions = null;
			this.info = new InfoStoreImpl();
			// The default permission is set here. The info store is also created by this
			// constructor.
			this.defaultResizePermission = defaultResizePermission;
		}
		
		/// <summary>
		/// Changing the default later affects only vertices without an explicit entry. Entries
		/// already put keep their own value.
		/// </summary>
		public virtual void  setDefaultResizePermission(bool defaultResizePermission)
		{
			this.defaultResizePermission = defaultResizePermission;
		}
		
		public virtual bool getDefaultResizePermission()
		{
			return this.defaultResizePermission;
		} // getDefaultResizePermission
		
		public virtual void  forbidResizeVertex(GraphElementId vertexId)
		{
			createResizePermitions();
			resizePermitions.put(vertexId, java.lang.Boolean.FALSE);
		} // forbidResizeVertex
		
		public virtual void  allowResizeVertex(GraphElementId vertexId)
		{
			createResizePermitions();
			resizePermitions.put(vertexId, java.lang.Boolean.TRUE);
		} // allowResizeVertex
		
		public virtual bool isVertexAllowedToBeResized(GraphElementId vertexId)
		{
			if (resizePermitions == null)
			{
				return defaultResizePermission;
			}
			// Example: with the default true, after forbidResizeVertex(a) the id a yields false
			// and every other id yields true.
			object permission = resizePermitions.get(vertexId);
			if (permission == null)
			{
				return defaultResizePermission;
			}
			return ((java.lang.Boolean) permission).booleanValue();
		} // isVertexAllowedToBeResized
		
		public virtual bool isVertexFordibbenToBeResized(GraphElementId vertexId)
		{
			// Always the opposite of isVertexAllowedToBeResized.
			return !isVertexAllowedToBeResized(vertexId);
		}
		
		/// <summary>
		/// Returns the live store created in the constructor, so callers add elements directly into
		/// it.
		/// </summary>
		public virtual InfoStore getInfoStore()
		{
			return info;
		}
		
		private void  createResizePermitions()
		{
			if (resizePermitions == null)
			{
				resizePermitions = new HashMap();
			}
		}
		
		public override System.String ToString()
		{
			java.lang.StringBuffer sb = new java.lang.StringBuffer(" Partial layout request: ");
			sb.append("\n\t info store\n");
			sb.append(this.info);
			sb.append("\n\t vertex resize permissions: \n");
			// The map here may still be null if no vertex permission was ever set.
			sb.append(CollectionUtil.printMap(resizePermitions, null, null));
			sb.append("\n\t default resize permission = ");
			sb.append(this.defaultResizePermission);
			sb.append("\n");
			return sb.ToString();
		}
	}
}
