/*
 * A positioned, sized graph element whose position and size are set whole or per field and read
 * per field or into caller-supplied storage; getInfo and scanInfo exchange state with a
 * VertexInfo, which holds the same fields.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface Vertex : GraphElement
	{
		void setPosition(java.awt.Point position);
		void setPosition(int x, int y);
		void setX(int x);
		void setY(int y);
		java.awt.Point getPositionTo(java.awt.Point positionStorage);
		int getX();
		int getY();
		void setSize(java.awt.Dimension size);
		void setSize(int width, int height);
		void setWidth(int width);
		void setHeight(int height);
		java.awt.Dimension getSizeTo(java.awt.Dimension sizeStorage);
		int getWidth();
		int getHeight();
		com.tormera.modules.nlayout.graph.info.VertexInfo getInfo();
		void scanInfo(com.tormera.modules.nlayout.graph.info.VertexInfo info);
		int getChildNo();
		void setChildNo(int childNo);
	}
}
