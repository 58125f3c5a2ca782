/*
 * Describes a node box with position, size, reshape and resize flags, and an optional containing
 * node, so nodes can be nested.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
	public interface LayoutNode:LayoutElement
	{
		void   setX(int x);
		void   setY(int y);
		int    getX();
		int    getY();
		
		void   setWidth(int w);
		void   setHeight(int h);
		int    getWidth();
		int    getHeight();
		
		void   setReshaped(bool   reshaped);
		bool   isReshaped();
		
		void   setContainingNode(LayoutNode node);
		LayoutNode  getContainingNode();
		
		bool   isShouldBeResized();
		void   setShouldBeResized(bool shouldberesized);
	}
}
