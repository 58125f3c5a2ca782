/*
 * A serializable class under the LinkRouter name whose constructor, setters, route and remove all
 * have empty bodies, so calling them has no effect.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[Serializable()]
	public class LinkRouter
	{
		public LinkRouter()
		{
		}
		public virtual void setLayoutingQueue(LayoutingQueue queue)
		{
		}
		public virtual void setLevels(Vertex[][] levels)
		{
		}
		public virtual void setLevelsTop(int[] levelsTop)
		{
		}
		public virtual void setLevelsBottom(int[] levelsBottom)
		{
		}
		public virtual void route(Edge edge)
		{
		}
		public virtual void remove(Edge edge)
		{
		}
    }
}
