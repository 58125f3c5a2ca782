/*
 * A box segment placed by a position point, with no rotation.
 */
using java.awt;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentStableBox : EdgeSegmentBox
	{
		void setPosition(java.awt.Point position);
		java.awt.Point getPosition();
	}
}
