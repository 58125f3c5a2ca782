/*
 * Describes a link between two layout nodes, holding its route as ordered points read by index,
 * its attached icons, a direction mode, a group id and a selected point.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
	public interface LayoutLink:LayoutElement
	{
		
		
		/// <summary>
		/// Direction modes taken by setDirected(int) and returned by getDirected.
		/// </summary>
		const int UNDIRECTED = 0;
		const int DIRECTED = 1;
		const int REVERSED = 2;
		
		
		void        setFromNode(LayoutNode from);
		void        setToNode(LayoutNode to);
		LayoutNode  getFromNode();
		LayoutNode  getToNode();
		
		void        addPoint(LayoutPoint p);
		int         getPointCount();
		LayoutPoint getPoint(int index);
		
		void        addIcon(LayoutIcon icon);
		int         getIconCount();
		LayoutIcon  getIcon(int index);
		
		[Obsolete]
		void setVertical(bool vertical);
		[Obsolete]
		bool isVertical();
		
		void   setDirected(int directed);
		int    getDirected();
		
		void   setGroupId(int id);
		int    getGroupId();
		
		void   setYLink(bool yLink);
		bool   isYLink();
		
		void   setSelectedPoint(LayoutPoint p);
		LayoutPoint getSelectedPoint();
	}
}
