/*
 * Plain record of a label's position, size, affixment, orientation and rotation, mirroring Label.
 */
using java.awt;
using com.tormera.modules.nlayout.geometry;
namespace com.tormera.modules.nlayout.graph.info
{
	public interface LabelInfo
	{
		void setPosition(java.awt.Point position);
		void setPosition(int x, int y);
		int getX();
		int getY();
		void setSize(java.awt.Dimension size);
		void setSize(int width, int height);
		int getWidth();
		int getHeight();
		void setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo);
		sbyte getAffixmentGroup();
		bool getEdgeRelativePositioning();
		int getOrderingNoInGroup();
		bool isOriented();
		void setOriented(bool orientation);
		/// <summary>
		/// Rotation is read back only as cosine and sine but set as a Rotation.
		/// </summary>
		double getCos();
		double getSin();
		void setRotation(Rotation rotation);
		void setCalculateRotation(bool calculateRotation);
		bool getCalculateRotation();
	}
}
