/*
 * Static helpers that measure how much room an edge's icons need. Icons are sorted by getHorPos (1
 * is counted for the source end, 2 for the destination end, 3 as medium) and by getVertPos
 * (10–15). Sizes come from the icon's GRectangle height or width, and each method picks between
 * the two in its own way. The EdgesGroup overloads take the largest value over myEdges rather than
 * a sum.
 */
using com.ms.vjsharp.cor;
using System.Drawing;
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public class IconSpacing
	{
		public const int Above = 1;

		public const int Under = 2;

		public const int Left = 3;

		public const int Right = 4;

		public static int calculateInjectionIconsSpace(Edge edge, bool srcFlag, int where)
		{
			// The value -1 means no icon was counted and becomes 0 before the first addition. A
			// single counted icon of size 0 therefore returns 0, not -1.
			int space = - (1);
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon icon = edge.getIconAt(i);
				int horPos = icon.getHorPos();
				if (srcFlag)
				{
					if (horPos != 1)
						continue;
				}
				else
				{
					if (horPos != 2)
						continue;
				}

				int vertPos = icon.getVertPos();

				// Skips icons placed on the far side of where: vertPos 12 and 13 for where 3, 10
				// and 11 for 4, 11 and 13 for 1, and 10 and 12 for 2. Other values of where skip
				// nothing.
				int side = where;
				if (side.Equals(3))
				{
					if (vertPos == 12 || vertPos == 13)
						continue;
				}
				else if (side.Equals(4))
				{
					if (vertPos == 10 || vertPos == 11)
						continue;
				}
				else if (side.Equals(1))
				{
					if (vertPos == 11 || vertPos == 13)
						continue;
				}
				else if (side.Equals(2))
				{
					if (vertPos == 10 || vertPos == 12)
						continue;
				}
				// The measured size is the height when the icon is directed or where is 1 or 2,
				// and the width otherwise.
				int height;
				if (icon.isDirected() == true)
				{
					height = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getHeight();
				}
				else if (where == 1 || where == 2)
				{
					height = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getHeight();
				}
				else
				{
					height = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getWidth();
				}
				if (vertPos == 15)
				{
					// A vertPos 15 icon counts about half plus one: size 9 gives (9+1)/2+1 = 6,
					// and size 10 also gives 6.
					height = (height + 1) / 2 + 1;
				}

				if (space == - (1))
					space = 0;
				space += height;
			}
			return space;
		}

		public static int calculateInjectionIconsSpace(EdgesGroup group, int where)
		{
			// Takes maxima, not sums: the largest destination-end space of any edge, and the
			// largest single medium icon after the same filter and sizing. Example: end sums 7 and
			// -1 with a medium icon of 5 give 7. A group where no icon counts returns -1, and a
			// null myEdges throws.
			int space = - (1);
			Edge[] myEdges = group.myEdges;
			for (int t = 0; t < myEdges.Length; t++)
			{
				Edge edge = myEdges[t];
				space = java.lang.Math.max(space, calculateInjectionIconsSpace(edge, false, where));

				for (int i = 0; i < edge.getIconCount(); i++)
				{
					Icon icon = edge.getIconAt(i);
					if (icon.getHorPos() != 3)
						continue;
					int vertPos = icon.getVertPos();

					int side = where;
					if (side.Equals(3))
					{
						if (vertPos == 12 || vertPos == 13)
							continue;
					}
					else if (side.Equals(4))
					{
						if (vertPos == 10 || vertPos == 11)
							continue;
					}
					else if (side.Equals(1))
					{
						if (vertPos == 11 || vertPos == 13)
							continue;
					}
					else if (side.Equals(2))
					{
						if (vertPos == 10 || vertPos == 12)
							continue;
					}
					int height;
					if (icon.isDirected() == true)
					{
						height = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getHeight();
					}
					else if (where == 1 || where == 2)
					{
						height = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getHeight();
					}
					else
					{
						height = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getWidth();
					}
					if (vertPos == 15)
					{
						height = (height + 1) / 2 + 1;
					}
					space = java.lang.Math.max(space, height);
				}
			}
			return space;
		}

		public static int calculateMediumIconsSpace(Edge edge)
		{
			// Adds up the widths of all medium icons, whatever their vertPos or direction. The
			// result is 0 when there are none.
			int space = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon icon = edge.getIconAt(i);
				if (icon.getHorPos() == 3)
				{
					space += ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getWidth();
				}
			}
			return space;
		}

		public static int calculateMediumIconsHeight(EdgeBase edgeBase, int where)
		{
			// Only Edge and EdgesGroup are handled, so any other subtype and null both reach
			// ICSP001.
			if (edgeBase is Edge)
				return calculateMediumIconsHeight((Edge)edgeBase, where);
			if (edgeBase is EdgesGroup)
				return calculateMediumIconsHeight((EdgesGroup)edgeBase, where);
			throw new java.lang.RuntimeException("ICSP001");
		}

		public static int calculateMediumIconsHeight(EdgesGroup group, int where)
		{
			Edge[] edges = group.myEdges;
			// The result is the tallest edge in the group, and 0 for an empty array.
			int mediumIconsHeight = 0;
			for (int i = 0; i < edges.Length; i++)
			{
				mediumIconsHeight = java.lang.Math.max(mediumIconsHeight, calculateMediumIconsHeight(edges[i], where));
			}
			return mediumIconsHeight;
		}

		public static int calculateMediumIconsHeight(Edge edge, int where)
		{
			// For medium icons, tracks the largest size above (vertPos 10, 12), under (11, 13),
			// both (14) and centred (15). A directed icon uses the larger of its height and width.
			// Any other vertPos throws ICSP002.
			int above = 0;
			int under = 0;
			int center = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon icon = edge.getIconAt(i);
				if (icon.getHorPos() == 3)
				{
					int height = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getHeight();
					{
						if (icon.isDirected() == true)
						{
							height = java.lang.Math.max(height, ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getWidth());
						}
					}

					int vertPos = icon.getVertPos();

					int position = vertPos;
					if (position.Equals(10) || position.Equals(12))
					{
						above = java.lang.Math.max(above, height);
					}
					else if (position.Equals(11) || position.Equals(13))
					{
						under = java.lang.Math.max(under, height);
					}
					else if (position.Equals(14))
					{
						above = java.lang.Math.max(above, height);
						under = java.lang.Math.max(under, height);
					}
					else if (position.Equals(15))
					{
						center = java.lang.Math.max(center, height);
					}
					else
					{
						throw new java.lang.RuntimeException("ICSP002");
					}
				}
			}
			int mediumIconsHeight = 0;
			// Positive where counts only the upper part, negative only the lower part, and zero
			// counts both, with a centred icon giving half its size to each part. Example: above
			// 4, under 0, center 10 and where 0 give max(4,5)+max(0,5) = 10.
			if (where >= 0)
			{
				mediumIconsHeight += java.lang.Math.max(above, center / 2);
			}
			if (where <= 0)
			{
				mediumIconsHeight += java.lang.Math.max(under, center / 2);
			}
			return mediumIconsHeight;
		}

		public static int calculateSrcIconHeight(Edge edge)
		{
			int h = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon icon = edge.getIconAt(i);
				if (icon.getHorPos() == 1)
				{
					// Takes the largest source-end icon, measured by width when it is directed and
					// by height otherwise. The result is 0 when there is none.
					int t = icon.isDirected() == false ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getHeight() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getWidth();
					h = java.lang.Math.max(h, t);
				}
			}
			return h;
		}

		public static int calculateDstIconHeight(Edge edge)
		{
			int h = 0;
			for (int i = 0; i < edge.getIconCount(); i++)
			{
				Icon icon = edge.getIconAt(i);
				if (icon.getHorPos() == 2)
				{
					// Follows the same rule as calculateSrcIconHeight, for destination-end icons
					// with horPos 2.
					int t = icon.isDirected() == false ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getHeight() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle)icon).getWidth();
					h = java.lang.Math.max(h, t);
				}
			}
			return h;
		}

		public IconSpacing()
		{
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
