/*
 * A straight segment from an out point to an in point, with length, point-proximity test and axis
 * checks.
 */
using java.awt;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentLine : EdgeSegment
	{
		java.awt.Point getInPoint();
		java.awt.Point getOutPoint();
		void setOutPoint(java.awt.Point outPoint);
		void setInPoint(java.awt.Point inPoint);
		double getLength();
		bool pointDealsWithSegment(java.awt.Point point, int proximity);
		bool isVertical();
		bool isHorizontal();
	}
}
