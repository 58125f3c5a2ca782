/*
 * Describes an icon attached to a layout link: its box position and size, a rotation given as a
 * sine and cosine pair, horizontal and vertical placement codes, and flags for direction and
 * grouping.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
	public interface LayoutIcon:LayoutElement
	{
		
		
		/// <summary>
		/// Placement codes fall in two separate ranges, 1 to 3 and 10 to 15.
		/// </summary>
		const int NearSrcPos = 1;
		const int NearDstPos = 2;
		const int MediumPos = 3;
		const int AboveLeftPos = 10;
		const int UnderLeftPos = 11;
		const int AboveRightPos = 12;
		const int UnderRightPos = 13;
		const int AsidePos = 14;
		const int OnPos = 15;
		
		void   setX(int x);
		void   setY(int y);
		int    getX();
		int    getY();
		void   setWidth(int w);
		void   setHeight(int h);
		int    getWidth();
		int    getHeight();
		void   setSin(float sin);
		void   setCos(float cos);
		float  getSin();
		float  getCos();
		void   setHorPos(int pos);
		int    getHorPos();
		void   setVertPos(int pos);
		int    getVertPos();
		void   setDirected(bool directed);
		bool   isDirected();
		void   setGrouped(bool grouped);
		bool   isGrouped();
		void   setIconsDistCorrection(int correction);
		int    getIconsDistCorrection();
		
		/// <summary>
		/// Derived geometry that has getters only, with no matching setters.
		/// </summary>
		LayoutPoint getBasePoint();
		LayoutPoint getInnerVector();
		float       getDirectedSin();
		float       getDirectedCos();
	}
}
