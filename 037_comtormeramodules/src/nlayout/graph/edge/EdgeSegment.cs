/*
 * Common contract for one piece of an edge body: its kind, bounds, copy and template, in and out
 * plane segments, translation and rectangle hit test.
 */
using java.awt;
using com.tormera.modules.nlayout.geometry;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegment
	{
		/// <summary>
		/// Distinct tags for getType to report the segment kind; the values are meant only for
		/// comparison.
		/// </summary>
		const sbyte LINE = 5;
		const sbyte STABLE_BOX = 3;
		const sbyte ROTATED_BOX = 17;
		const sbyte ARC = 42;
		sbyte getType();
		bool isValid();
		java.awt.Rectangle getBounds();
		EdgeSegment getCopy();
		EdgeSegment getTemplate();
		PlaneSegment[] getInSegments();
		PlaneSegment[] getOutSegments();
		void applyParallelTranslation(Point moveVector);
		bool intersectsWithRectangle(java.awt.Rectangle rect);
	}
}
