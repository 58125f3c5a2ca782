/*
 * Holds the state that vertex and edge infos share: an element id, an optional parent id, a
 * synchronized flag and a controlled-by-layout flag. The fields are public so that subclasses can
 * set them directly, as the EdgeInfoImpl and VertexInfoImpl constructors do with myIsSynchronized.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/info/GraphElementInfo;")]
	public class GraphElementInfoImpl : com.tormera.modules.nlayout.graph.info.GraphElementInfo
	{
		[JavaFlags(4)]
		public GraphElementId myId;
		/// <summary>
		/// Null until setParentId is called, because the constructor sets only the id.
		/// </summary>
		[JavaFlags(4)]
		public GraphElementId myParentId;
		[JavaFlags(4)]
		public bool myIsSynchronized;
		[JavaFlags(4)]
		public bool myIsControlledByLayout;
		public virtual GraphElementId getId()
		{
			return myId;
		}
		public virtual void  setId(GraphElementId id)
		{
			myId = id;
		}
		public virtual GraphElementId getParentId()
		{
			return myParentId;
		}
		public virtual void  setParentId(GraphElementId id)
		{
			myParentId = id;
		}
		public virtual bool isSynchronized()
		{
			return myIsSynchronized;
		}
		public virtual void  setSynchronized(bool isSynchronized)
		{
			myIsSynchronized = isSynchronized;
		}
		public virtual bool isControlledByLayout()
		{
			return myIsControlledByLayout;
		}
		public virtual void  setControlledByLayout(bool controlledByLayout)
		{
			myIsControlledByLayout = controlledByLayout;
		}
		/// <exception cref="java.lang.CloneNotSupportedException"></exception>
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		
		/// <summary>
		/// A new info starts unsynchronized and controlled by layout; subclass constructors can
		/// overwrite the synchronized flag right after this runs.
		/// </summary>
		public GraphElementInfoImpl(GraphElementId id)
		{
			myIsSynchronized = false;
			myIsControlledByLayout = true;
			myId = id;
		}
	}
}
