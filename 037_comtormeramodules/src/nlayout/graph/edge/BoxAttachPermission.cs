/*
 * Records, for each side of a box, whether edges may attach there and along which intervals, and
 * turns that into plane or line segments for a given rectangle.
 */
using com.tormera.modules.nlayout.geometry;
using java.util;
using java.awt;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface BoxAttachPermission
	{
		/*
		* now there are 4 side of a box, from 0 to 3 with step 1
		*/
		bool setSideAvailability(sbyte sideNo, bool available);
		bool isSideWhollyAvailable(sbyte sideNo);
		bool isBoxWhollyAvailable();
		bool isSideWhollyDepricated(sbyte sideNo);
		/// <summary>
		/// Intervals are added one LineSegment at a time for one side; getAttachIntervals returns
		/// the list for that side.
		/// </summary>
		bool addAttachIntervalToSide(sbyte sideNo, LineSegment newSegment);
		ArrayList getAttachIntervals(sbyte sideNo);
		ArrayList getSidePlaneSegments(java.awt.Rectangle rect, sbyte sideNo);
		ArrayList getSideLineSegments(java.awt.Rectangle rect, sbyte sideNo);
		ArrayList getSidesAvailableToAttach();
		BoxAttachPermission getCopy();
	}
}
