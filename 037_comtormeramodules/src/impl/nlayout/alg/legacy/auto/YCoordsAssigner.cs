/*
 * Places level rows from top to bottom: each row starts at the lowest bottom of the row above plus
 * nSpaceV, plus room for edge icons between the two rows. Inside a row, vertices align to the top,
 * bottom or middle of the tallest vertex. When paging is on, the row band and each real vertex go
 * through pagination.
 */
using java.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/**
	 * Vertices' ordinate assigner.
	 */
	public sealed class YCoordsAssigner
	{
		private Optioner optioner;
		private Vertex[][] layers;
		/// <summary>
		/// Created only when pagingFlag is set, and all uses sit under that flag.
		/// </summary>
		private Paging paging;

		/**
		 * Public constructor.
		 * @param optioner user and default options keeper.
		 */
		public YCoordsAssigner(Optioner optioner)
		{
			paging = null;
			layers = null;
			this.optioner = optioner;
			if (this.optioner.pagingFlag)
			{
				paging = new Paging(this.optioner);
			}
		}
		/**
		 * Assigns vertices' ordinates.
		 * @param vertices vertices array.
		 * @param edges edges array.
		 * @param levels the 2D array of vertices arrays.
		 * @param startY minimal ordinate.
		 */
		public void assignYCoords(Vertex[] vertices, Edge[] edges, Vertex[][] levels, int startY)
		{
			layers = levels;
			int y = startY;
			for (int level = 0; level < layers.Length; level++)
			{
				assignYCoords(level, y);
				Vertex[] row = layers[level];
				int bottom = -2147483648;
				// An empty row throws YCAS001.
				if (row.Length == 0)
				{
					throw new RuntimeException("YCAS001");
				}
				for (int j = 0; j < row.Length; j++)
				{
					Vertex vertex = row[j];
					bottom = Math.max(bottom, vertex.getBottom() + vertex.bottomExt);
				}
				// Example: a lowest bottom of 120 with bottomExt and nSpaceV 30 give the next row
				// a start of 150, before icon room is added.
				y = bottom + optioner.nSpaceV;
			}
		}
		/**
		 * Assigns ordinates of vertices located at the specified level.
		 * @param level level.
		 * @param startY minimal ordinate.
		 */
		public void assignYCoords(int level, int startY)
		{
			Vertex[] row = layers[level];
			if (level > 0)
			{
				// Icon room between two rows is the larger of two totals: icons on edges going
				// down from the row above, and icons on edges going up from this row.
				int above = getIconsHeight(level - 1, 1);
				int below = getIconsHeight(level, -1);
				startY += Math.max(above, below);
			}
			int maxHeight = 0;
			int maxTopExt = 0;
			int maxBottomExt = 0;
			for (int h = 0; h < row.Length; h++)
			{
				Vertex vertex = row[h];
				maxHeight = Math.max(maxHeight, vertex.getHeight());
				maxTopExt = Math.max(maxTopExt, vertex.topExt);
				maxBottomExt = Math.max(maxBottomExt, vertex.bottomExt);
			}
			if (optioner.pagingFlag)
			{
				// The whole band, made of the tallest body plus the largest top and bottom
				// extensions, is paginated first, and startY becomes the result.
				int total = maxHeight + maxTopExt + maxBottomExt;
				startY = paging.paginate(startY, total, startY, 2147483647, true);
			}
			for (int k = 0; k < row.Length; k++)
			{
				Vertex vertex = row[k];
				// Dummies are always centred (3); real vertices use levelsJustification, where 4
				// chooses by link balance: more links to lower level numbers gives top (1), more
				// to higher gives bottom (2), and a tie gives centre.
				int justification = !vertex.isDummy ? optioner.levelsJustification : 3;
				if (justification == 4)
				{
					int balance = 0;
					foreach (Link link in vertex.myLinks)
					{
						int linkedLevel = link.myVertex.level;
						if (linkedLevel < level)
						{
							balance += -1;
						}
						else
						{
							if (linkedLevel > level)
							{
								balance++;
							}
						}
					}
					if (balance < 0)
					{
						justification = 1;
					}
					else
					{
						if (balance > 0)
						{
							justification = 2;
						}
						else
						{
							justification = 3;
						}
					}
				}
				int height = vertex.getHeight();
				int y;
				switch (justification)
				{
					case 1:
						// Example: with tallest 40, vertex 20, maxTopExt 5 and startY 100, y is
						// 105 for top, 125 for bottom and 115 for centre.
						y = startY + maxTopExt;
						break;
					case 2:
						y = startY + maxTopExt + maxHeight - height;
						break;
					case 3:
						y = startY + maxTopExt + (maxHeight - height) / 2;
						break;
					default:
						throw new RuntimeException("YCAS002");
				}
				// Real vertices are paginated again one by one, with the row start as the lower
				// limit; dummies keep their justified ordinate.
				if (optioner.pagingFlag && !vertex.isDummy)
				{
					int fullHeight = height + vertex.topExt + vertex.bottomExt;
					y = paging.paginate(y - vertex.topExt, fullHeight, startY, 2147483647, true) + vertex.topExt;
				}
				vertex.setY(y);
			}
		}
	
		private int getIconsHeight(int level, int direction)
		{
			Vertex[] row = layers[level];
			int total = 0;
			for (int f = 0; f < row.Length; f++)
			{
				Vertex vertex = row[f];
				for (int h = 0; h < vertex.myLinks.Length; h++)
				{
					Link link = vertex.myLinks[h];
					if (link.myVertex.level == level + direction)
					{
						Edge edge = link.myEdge;
						for (int k = 0; k < edge.getIconCount(); k++)
						{
							Icon icon = edge.getIconAt(k);
							int horPos = icon.getHorPos();
							// Only icons with horizontal position code 3 count; a directed icon
							// adds its width plus height, any other only its height.
							if (horPos == 3)
							{
								bool directed = icon.isDirected();
								int size = !directed ? icon.getHeight() : icon.getWidth() + icon.getHeight();
								total += size;
							}
						}
					}
				}
			}
			return total;
		}
	}
}
