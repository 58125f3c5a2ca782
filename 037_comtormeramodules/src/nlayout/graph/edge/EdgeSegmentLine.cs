using System.Drawing;
namespace com.tormera.modules.nlayout.graph.edge
{
	/// <summary>
	/// A straight segment from its out point to its in point.
	/// </summary>
	public interface EdgeSegmentLine : EdgeSegment
	{
		System.Drawing.Point getInPoint();
		System.Drawing.Point getOutPoint();
		void setOutPoint(System.Drawing.Point outPoint);
		void setInPoint(System.Drawing.Point inPoint);
		double getLength();
		/// <summary>
		/// proximity is the allowed distance, so a point close to the line, and not only on it,
		/// counts as lying on it.
		/// </summary>
		bool pointDealsWithSegment(System.Drawing.Point point, int proximity);
		bool isVertical();
		bool isHorizontal();
	}
}
