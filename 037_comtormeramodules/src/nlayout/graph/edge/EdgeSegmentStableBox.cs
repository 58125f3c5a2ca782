using System.Drawing;
namespace com.tormera.modules.nlayout.graph.edge
{
	/// <summary>
	/// A box with a fixed position that does not rotate.
	/// </summary>
	public interface EdgeSegmentStableBox : EdgeSegmentBox
	{
		void setPosition(System.Drawing.Point position);
		System.Drawing.Point getPosition();
	}
}
