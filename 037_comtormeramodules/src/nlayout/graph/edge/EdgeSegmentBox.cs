/*
 * A box-shaped edge segment with a size, separate in and out attach permissions, and corner lookup
 * by an sbyte name.
 */
using java.awt;
using com.tormera.modules.nlayout.geometry;
namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentBox : EdgeSegment
	{
		void setSize(java.awt.Dimension size);
		java.awt.Dimension getSize();
		void setInAttachPermission(BoxAttachPermission inAttachPermission);
		BoxAttachPermission getInAttachPermission();
		void setOutAttachPermission(BoxAttachPermission outAttachPermission);
		BoxAttachPermission getOutAttachPermission();
		java.awt.Point getCorner(sbyte cornerName);
	}
}
