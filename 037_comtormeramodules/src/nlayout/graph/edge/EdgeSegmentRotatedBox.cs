/*
 * A box segment placed by its center and turned by a rotation whose cosine and sine are exposed;
 * it can be attached to a line segment and rotate points.
 */
using java.awt;
using com.tormera.modules.nlayout.geometry;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentRotatedBox : EdgeSegmentBox
	{
		/// <summary>
		/// Values passed to setAffixment and returned by getAffixment.
		/// </summary>
		const sbyte START_AFFIXMENT = 1;
		const sbyte END_AFFIXMENT = 2;
		void setCeneter(java.awt.Point center);
		java.awt.Point getCenter();
		int getX();
		int getY();
		double getCosRA();
		double getSinRA();
		void setRotation(com.tormera.modules.nlayout.geometry.Rotation rotation);
		void setDefaultRotation(double angle);
		double getDefaultRotation();
		void setAffixment(sbyte affixment);
		sbyte getAffixment();
		void attachToLineSegment(EdgeSegmentLine lineSegment);
		void rotatePoint(Point p);
	}
}
