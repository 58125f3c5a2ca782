/*
 * Places the icons attached to layout edges. placeIcons walks every edge once for each of eighteen
 * (horizontal, vertical) position pairs in a fixed order, so icons placed earlier are already
 * marked processed and can serve as neighbours for later ones. For each edge, placeEdgeIcons
 * collects the unprocessed icons that match the current pair, sometimes as one ElementGroup, and
 * placeElement sends them to vertex placement, to along-line placement with collision search, or
 * to the shared end of an edge group. The fields currentEdge, currentHorPos, currentVertPos,
 * pointCount, anchorPoint and segmentOffsets carry state between these steps, so calls on one
 * instance must not interleave. Each placed icon is marked processed and, unless
 * optioner.stupidIcons is set, handed to the LinesManager, whose isCorrect answers drive the shift
 * search.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
	using System;

	public sealed class IconsPlacer
	{
		private Optioner optioner;

		private LinesManager linesManager;

		/// <summary>
		/// When set, placeAtVertex swaps the coordinates of every shape it reads before computing
		/// and swaps them back afterwards, but only when a previous or central icon exists.
		/// </summary>
		private bool useTransponate;

		/// <summary>
		/// Edge being worked on; placeIconsAt sets it together with the two position fields, and
		/// every placement method reads these fields rather than taking parameters.
		/// </summary>
		private Edge currentEdge;

		private int currentHorPos;

		private int currentVertPos;

		/// <summary>
		/// Scratch point reused by placeIconAtSegment and placeAtGroupEnd for the anchor of the
		/// current icon; its value is only meaningful right after one of them sets it.
		/// </summary>
		private Point anchorPoint = new Point(0, 0, null);

		/// <summary>
		/// Reused for every grouped placement and reset at the start of each use, so a group must
		/// be fully placed before the next edge is visited.
		/// </summary>
		private ElementGroup iconGroup = new ElementGroup();

		/// <summary>
		/// Number of points of currentEdge, refreshed by placeElement before any placement method
		/// runs; segment indices range from 0 to pointCount - 2.
		/// </summary>
		private int pointCount;

		/// <summary>
		/// Cumulative path length at each point of the current edge, rebuilt on every
		/// placeOnBestSegment call; entry i is the distance from point 0 to point i.
		/// </summary>
		private int[] segmentOffsets = null;

		private int totalLength;

		/// <summary>
		/// Half of totalLength, used as the target position when segments are ranked by closeness
		/// to the middle of the edge.
		/// </summary>
		private int halfLength;

		public IconsPlacer(Optioner optioner, LinesManager linesManager, bool transponate)
		{
			this.optioner = optioner;
			this.linesManager = linesManager;
			useTransponate = transponate;
		}

		/// <summary>
		/// The order of the calls is part of the result: all edges finish horizontal position 1
		/// before position 2, and within each horizontal position vertical position 15 comes first,
		/// so a later icon can find the already placed icon at 15 as its central neighbour.
		/// </summary>
		public void placeIcons(Edge[] edges)
		{
			this.placeIconsAt(edges, 1, 15);
			this.placeIconsAt(edges, 1, 10);
			this.placeIconsAt(edges, 1, 12);
			this.placeIconsAt(edges, 1, 11);
			this.placeIconsAt(edges, 1, 13);
			this.placeIconsAt(edges, 1, 14);
			this.placeIconsAt(edges, 2, 15);
			this.placeIconsAt(edges, 2, 10);
			this.placeIconsAt(edges, 2, 12);
			this.placeIconsAt(edges, 2, 11);
			this.placeIconsAt(edges, 2, 13);
			this.placeIconsAt(edges, 2, 14);
			this.placeIconsAt(edges, 3, 15);
			this.placeIconsAt(edges, 3, 10);
			this.placeIconsAt(edges, 3, 12);
			this.placeIconsAt(edges, 3, 11);
			this.placeIconsAt(edges, 3, 13);
			this.placeIconsAt(edges, 3, 14);
		}

		/// <summary>
		/// Same placement sequence as the array overload for a Vector of Edge objects; both
		/// sequences must be changed together to keep the results identical.
		/// </summary>
		public void placeIcons(java.util.Vector edgesArray)
		{
			this.placeIconsAt(edgesArray, 1, 15);
			this.placeIconsAt(edgesArray, 1, 10);
			this.placeIconsAt(edgesArray, 1, 12);
			this.placeIconsAt(edgesArray, 1, 11);
			this.placeIconsAt(edgesArray, 1, 13);
			this.placeIconsAt(edgesArray, 1, 14);
			this.placeIconsAt(edgesArray, 2, 15);
			this.placeIconsAt(edgesArray, 2, 10);
			this.placeIconsAt(edgesArray, 2, 12);
			this.placeIconsAt(edgesArray, 2, 11);
			this.placeIconsAt(edgesArray, 2, 13);
			this.placeIconsAt(edgesArray, 2, 14);
			this.placeIconsAt(edgesArray, 3, 15);
			this.placeIconsAt(edgesArray, 3, 10);
			this.placeIconsAt(edgesArray, 3, 12);
			this.placeIconsAt(edgesArray, 3, 11);
			this.placeIconsAt(edgesArray, 3, 13);
			this.placeIconsAt(edgesArray, 3, 14);
		}

		/// <summary>
		/// The loop copies the pair into fields before each edge because placeEdgeIcons and
		/// everything below it read the pair from those fields.
		/// </summary>
		private void placeIconsAt(Edge[] edgesArray, int horPos, int vertPos)
		{
			for (int i = 0; i < edgesArray.Length; i++)
			{
				currentEdge = edgesArray[i];
				currentHorPos = horPos;
				currentVertPos = vertPos;
				placeEdgeIcons();
			}
		}

		private void placeIconsAt(java.util.Vector edgesArray, int horPos, int vertPos)
		{
			for (int i = 0; i < edgesArray.size(); i++)
			{
				currentEdge = (Edge)edgesArray.elementAt(i);
				currentHorPos = horPos;
				currentVertPos = vertPos;
				placeEdgeIcons();
			}
		}

		/// <summary>
		/// Edges without icons are skipped before any state is touched.
		/// </summary>
		private void placeEdgeIcons()
		{
			int iconCount = currentEdge.getIconCount();
			if (iconCount == 0)
				return;

			// Grouping applies only at horizontal position 3, for vertical positions other than
			// 15, and only when the edge has more than one icon; only unprocessed icons flagged as
			// grouped and matching the current pair join the group.
			if (currentHorPos == 3 && currentVertPos != 15 && currentEdge.getIconCount() > 1)
			{
				iconGroup.resetElements();
				for (int k = 0; k < currentEdge.getIconCount(); k++)
				{
					Icon icon = (Icon)currentEdge.getIconAt(k);
					if (!icon.isProcessed() && icon.getHorPos() == currentHorPos && icon.getVertPos() == currentVertPos && icon.isGrouped())
					{
						iconGroup.addElement(icon);
					}
				}

				// A group with a single member is not placed as a group; its icon stays
				// unprocessed and is placed on its own by the loop below.
				if (iconGroup.getElementCount() > 1)
				{
					placeElement(iconGroup);
					for (int l = 0; l < iconGroup.getElementCount(); l++)
					{
						Icon groupedIcon = (Icon)iconGroup.getElement(l);
						// Marking each member processed stops the single-icon loop and later
						// passes from placing it again.
						groupedIcon.process();
						if (!optioner.stupidIcons)
						{
							linesManager.add(groupedIcon);
						}
					}

					return;
				}
			}

			// Icons are placed in index order, so when placeAtVertex searches backwards for a
			// processed icon at the same pair, it finds the one placed just before.
			for (int j = 0; j < currentEdge.getIconCount(); j++)
			{
				Icon edgeIcon = (Icon)currentEdge.getIconAt(j);
				if (edgeIcon.isProcessed() || edgeIcon.getHorPos() != currentHorPos || edgeIcon.getVertPos() != currentVertPos)
					continue;

				placeElement(edgeIcon);
				// The icon is marked processed before the next one is placed, so it becomes that
				// icon's previous neighbour.
				edgeIcon.process();
				if (optioner.stupidIcons)
					continue;

				linesManager.add(edgeIcon);
			}
		}

		/// <summary>
		/// Groups are only formed at horizontal position 3, so placeAtVertex, chosen for positions
		/// 1 and 2, receives single icons; position 3 goes along the line on edges that are not
		/// groupable and to the group end on groupable ones.
		/// </summary>
		private void placeElement(Element element)
		{
			pointCount = currentEdge.getPointCount();
			if (currentHorPos != 3)
			{
				placeAtVertex(element);
			}
			else if (!currentEdge.isGroupable())
			{
				placeAlongLine(element);
			}
			else
			{
				placeAtGroupEnd(element);
			}
		}

		/// <summary>
		/// Places an icon beside the start vertex (horizontal position 1) or end vertex (otherwise)
		/// of the edge, fitting it against the vertex rectangle, the first or last segment, and any
		/// neighbouring icons already placed at the same end.
		/// </summary>
		private void placeAtVertex(Element element)
		{
			Icon icon = (Icon)element;

			// from start of Edge vertex
			Point point, nextPoint;
			Vertex vertex;
			// An icon may arrive with segment -1 or already set to the segment this end implies;
			// any other preset segment throws.
			int segment = icon.getSegment();
			if (currentHorPos == 1)
			{
				if (segment != -1 && segment != 0)
				{
					throw new java.lang.RuntimeException("ICPL001");
				}
				// The first two points define the segment leaving the start vertex, so the edge
				// must have at least two points.
				point = currentEdge.getPointAt(0);
				nextPoint = currentEdge.getPointAt(1);
				vertex = currentEdge.vertex1;
				icon.setSegment(0);
			}
			else
			{
				// to end of Edge vertex
				if (segment != -1 && segment != pointCount - 2)
				{
					throw new java.lang.RuntimeException("ICPL002");
				}
				// For the end vertex the points are taken in reverse, so point is always the one
				// on the vertex and nextPoint the one leading away from it.
				point = currentEdge.getPointAt(pointCount - 1);
				nextPoint = currentEdge.getPointAt(pointCount - 2);
				vertex = currentEdge.vertex2;
				icon.setSegment(pointCount - 2);
			}

			// The last processed icon with the same pair found from the top index down is the
			// neighbour stacked against; it is null for the first icon at this end and position.
			Icon previousIcon = null;
			for (int j = currentEdge.getIconCount() - 1; j >= 0; j--)
			{
				Icon candidate = (Icon)currentEdge.getIconAt(j);
				if (candidate.isProcessed() && candidate.getHorPos() == currentHorPos && candidate.getVertPos() == currentVertPos)
				{
					previousIcon = candidate;
					break;
				}
			}

			// The icon at vertical position 15 at the same end has already been placed in an
			// earlier pass, so side icons can keep clear of it.
			Icon centralIcon = null;
			if (currentVertPos != 15)
			{
				for (int k = currentEdge.getIconCount() - 1; k >= 0; k--)
				{
					Icon candidate = (Icon)currentEdge.getIconAt(k);
					if (candidate.isProcessed() && candidate.getHorPos() == currentHorPos && candidate.getVertPos() == 15)
					{
						centralIcon = candidate;
						break;
					}
				}
			}
			// Transponation is applied to every shape involved and undone by a second call at the
			// end. Any early return between the two calls must make that second call first.
			transponateShapes(icon, previousIcon, centralIcon, point, nextPoint, vertex);
			// The angle is taken after transponation so that it matches the coordinates used
			// below.
			icon.setSinCosForLine(point, nextPoint);
			int x = point.x;
			int y = point.y;
			int xx = nextPoint.x;
			int yy = nextPoint.y;
			int exitSide = -1;
			// exitSide records where the line leaves the rectangle: on the left or right border it
			// is 2 when xx >= x and 1 otherwise; on the top or bottom border it is 4 when yy >= y
			// and 3 otherwise.
			if (x == ((Rectangle)vertex).getLeft() || x == ((Rectangle)vertex).getRight())
			{
				exitSide = ((xx >= x) ? 2 : 1);
			}
			else
			{
				// A point on no border of the rectangle gets the icon centred on the segment, e.g.
				// (10,20) and (30,40) give (20,30); the transponation is undone before this early
				// return.
				if (y != ((Rectangle)vertex).getTop() && y != ((Rectangle)vertex).getBottom())
				{
					icon.setX((point.x + nextPoint.x) / 2);
					icon.setY((point.y + nextPoint.y) / 2);
					transponateShapes(icon, previousIcon, centralIcon, point, nextPoint, vertex);
					return;
				}
				exitSide = ((yy >= y) ? 4 : 3);
			}

			int vert_pos = currentVertPos;

			const int RIGHT_BOTTOM = 0;
			const int BOTTOM_LEFT = 1;
			const int LEFT_TOP = 2;
			const int TOP_RIGHT = 3;
			const int RIGHT_TOP = 4;

			// Vertical position 15 always uses RIGHT_BOTTOM; positions 10, 12, 11 and 13 choose by
			// whether the line leaves through a side border (exitSide 1 or 2) or through the top
			// or bottom; any other value, 14 included, throws, so icons at horizontal position 1
			// or 2 must not carry vertical position 14.
			int placement = -1;
			if (vert_pos == 15)
			{
				placement = RIGHT_BOTTOM;
			}
			else if (vert_pos == 10)
			{
				placement = ((exitSide == 1 || exitSide == 2) ? TOP_RIGHT : BOTTOM_LEFT);
			}
			else if (vert_pos == 12)
			{
				placement = ((exitSide == 1 || exitSide == 2) ? TOP_RIGHT : LEFT_TOP);
			}
			else if (vert_pos == 11)
			{
				placement = ((exitSide == 1 || exitSide == 2) ? RIGHT_TOP : BOTTOM_LEFT);
			}
			else if (vert_pos == 13)
			{
				placement = ((exitSide == 1 || exitSide == 2) ? RIGHT_TOP : LEFT_TOP);
			}
			else
			{
				throw new java.lang.RuntimeException("ICPL003");
			}
			switch (placement)
			{
				case RIGHT_BOTTOM:
					// Directed icons always put their left centre on the vertex point; the others
					// put the side facing the line on it.
					if (icon.isDirected())
					{
						icon.setLeftCenterAt(x, y);
						break;
					}
					switch (exitSide)
					{
						case 1:
							icon.setRightCenterAt(x, y);
							break;

						case 2:
							icon.setLeftCenterAt(x, y);
							break;

						case 3:
							icon.setCenterBottomAt(x, y);
							break;

						case 4:
							icon.setCenterTopAt(x, y);
							break;
					}
					break;

				case TOP_RIGHT:
					if (icon.isDirected())
					{
						placeDirectedIcon(icon, x, y, TOP_RIGHT, previousIcon);
						break;
					}
					// When the line leaves with yy < y and is not vertical, the bottom moves by
					// the icon width times the slope so the icon clears the line across its width;
					// e.g. width 20, y 100, yy 80, x 0, xx 40 gives 20 * -20 / 40 = -10 and a
					// bottom of 90, then kept no smaller than the rectangle top minus
					// nRectanglesSpace.
					int iconBottom = y;
					if (yy < y && x != xx)
					{
						iconBottom += icon.getWidth() * (yy - y) / System.Math.Abs(x - xx);
						iconBottom = System.Math.Max(iconBottom, ((Rectangle)vertex).getTop() - optioner.nRectanglesSpace);
					}
					if (previousIcon != null)
					{
						// The bottom may not pass the previous icon's top by more than the two
						// icons' distance corrections, so icons at the same end stack instead of
						// overlapping; the central icon limits it the same way.
						iconBottom = System.Math.Min(iconBottom, previousIcon.getTop() + previousIcon.getIconsDistCorrection() + icon.getIconsDistCorrection());
					}
					if (centralIcon != null)
					{
						iconBottom = System.Math.Min(iconBottom, centralIcon.getTop() + centralIcon.getIconsDistCorrection() + icon.getIconsDistCorrection());
					}
					if (exitSide == 1)
					{
						icon.setRightBottomAt(x, iconBottom);
					}
					else
					{
						icon.setLeftBottomAt(x, iconBottom);
					}
					// When the bottom was held at the rectangle limit and the line is not
					// horizontal, the icon is slid to touch the line, but x is reset to the corner
					// position if the slide would move it the wrong way: for exitSide 1 x may only
					// grow, otherwise only shrink.
					if (y != yy && iconBottom <= ((Rectangle)vertex).getTop() - optioner.nRectanglesSpace)
					{
						int oldX = icon.getX();
						if (exitSide == 1)
						{
							icon.setLeftAt(x, y, xx, yy);
							if (icon.getX() < oldX)
							{
								icon.setX(oldX);
							}
						}
						else
						{
							icon.setRightAt(x, y, xx, yy);
							if (icon.getX() > oldX)
							{
								icon.setX(oldX);
							}
						}
					}
					break;

				case RIGHT_TOP:
					if (icon.isDirected())
					{
						placeDirectedIcon(icon, x, y, RIGHT_TOP, previousIcon);
						break;
					}
					// Mirror of TOP_RIGHT: the top follows the slope when yy > y, is kept no
					// larger than the rectangle bottom plus nRectanglesSpace, and may not rise
					// above a neighbour's bottom by more than the combined distance corrections.
					int iconTop = y;
					if (yy > y && x != xx)
					{
						iconTop += icon.getWidth() * (yy - y) / System.Math.Abs(x - xx);
						iconTop = System.Math.Min(iconTop, ((Rectangle)vertex).getBottom() + optioner.nRectanglesSpace);
					}
					if (previousIcon != null)
					{
						iconTop = System.Math.Max(iconTop, previousIcon.getBottom() - previousIcon.getIconsDistCorrection() - icon.getIconsDistCorrection());
					}
					if (centralIcon != null)
					{
						iconTop = System.Math.Max(iconTop, centralIcon.getBottom() - centralIcon.getIconsDistCorrection() - icon.getIconsDistCorrection());
					}
					if (exitSide == 1)
					{
						icon.setRightTopAt(x, iconTop);
					}
					else
					{
						icon.setLeftTopAt(x, iconTop);
					}
					if (y != yy && iconTop >= ((Rectangle)vertex).getBottom() + optioner.nRectanglesSpace)
					{
						int oldX = icon.getX();
						if (exitSide == 1)
						{
							icon.setLeftAt(x, y, xx, yy);
							if (icon.getX() < oldX)
							{
								icon.setX(oldX);
							}
						}
						else
						{
							icon.setRightAt(x, y, xx, yy);
							if (icon.getX() >= oldX)
							{
								icon.setX(oldX);
							}
						}
					}
					break;

				case BOTTOM_LEFT:
					if (icon.isDirected())
					{
						placeDirectedIcon(icon, x, y, BOTTOM_LEFT, previousIcon);
						break;
					}
					// This placement is only chosen for exitSide 3 or 4, so only those two cases
					// are handled.
					switch (exitSide)
					{
						case 3:
							{
								// The corner starts at the vertex point, limited by the previous
								// icon's top in y and by the central icon's left in x, each with
								// both distance corrections.
								int iconY = y;
								if (previousIcon != null)
								{
									iconY = System.Math.Min(iconY, previousIcon.getTop() + previousIcon.getIconsDistCorrection() + icon.getIconsDistCorrection());
								}
								int iconX = x;
								if (centralIcon != null)
								{
									iconX = System.Math.Min(iconX, centralIcon.getLeft() + centralIcon.getIconsDistCorrection() + icon.getIconsDistCorrection());
								}
								icon.setRightBottomAt(iconX, iconY);
								// Axis-aligned segments need no fitting to the line, so the corner
								// position is final.
								if (x == xx || y == yy)
								{
									break;
								}
								int oldX = icon.getX();
								icon.setRightAt(x, y, xx, yy);
								if (icon.getX() > oldX)
								{
									icon.setX(oldX);
								}
								// The icon may not end up further left than the rectangle's left
								// minus nRectanglesSpace, or with a previous icon, than that
								// icon's left minus nIconsSpace; e.g. a limit of 50 and a right
								// edge of 42 give a gap of 8, the icon moves right by 8 and is
								// fitted to the line again with setTopAt.
								int limit = ((Rectangle)vertex).getLeft() - optioner.nRectanglesSpace;
								if (previousIcon != null)
								{
									limit = previousIcon.getLeft() + previousIcon.getIconsDistCorrection() + icon.getIconsDistCorrection() - optioner.nIconsSpace;
								}
								int gap = limit - icon.getRight();
								if (gap > 0)
								{
									icon.shift(gap, 0);
									icon.setTopAt(x, y, xx, yy);
								}
								break;
							}

						case 4:
							{
								int iconY = y;
								if (previousIcon != null)
								{
									// Same as case 3 with the previous icon's bottom as a lower
									// bound, so the stack grows the other way, and setBottomAt
									// refits the icon after a shift.
									iconY = System.Math.Max(iconY, previousIcon.getBottom() - previousIcon.getIconsDistCorrection() - icon.getIconsDistCorrection());
								}
								int iconX = x;
								if (centralIcon != null)
								{
									iconX = System.Math.Min(iconX, centralIcon.getLeft() + centralIcon.getIconsDistCorrection() + icon.getIconsDistCorrection());
								}
								icon.setRightTopAt(iconX, iconY);
								if (x == xx || y == yy)
								{
									break;
								}
								int oldX = icon.getX();
								icon.setRightAt(x, y, xx, yy);
								if (icon.getX() > oldX)
								{
									icon.setX(oldX);
								}
								int limit = ((Rectangle)vertex).getLeft() - optioner.nRectanglesSpace;
								if (previousIcon != null)
								{
									limit = previousIcon.getLeft() + previousIcon.getIconsDistCorrection() + icon.getIconsDistCorrection() - optioner.nIconsSpace;
								}
								int gap = limit - icon.getRight();
								if (gap > 0)
								{
									icon.shift(gap, 0);
									icon.setBottomAt(x, y, xx, yy);
								}
								break;
							}
					}
					break;

				case LEFT_TOP:
					if (icon.isDirected())
					{
						placeDirectedIcon(icon, x, y, LEFT_TOP, previousIcon);
						break;
					}
					switch (exitSide)
					{
						case 3:
							{
								// Mirror of BOTTOM_LEFT: the central icon bounds x from the other
								// side, the line fit may only keep x from shrinking, and a
								// negative gap moves the icon left so it does not overlap the
								// rectangle's right side or the previous icon.
								int iconY = y;
								if (previousIcon != null)
								{
									iconY = System.Math.Min(iconY, previousIcon.getTop() + previousIcon.getIconsDistCorrection() + icon.getIconsDistCorrection());
								}
								int iconX = x;
								if (centralIcon != null)
								{
									iconX = System.Math.Max(iconX, centralIcon.getRight() - centralIcon.getIconsDistCorrection() - icon.getIconsDistCorrection());
								}
								icon.setLeftBottomAt(iconX, iconY);
								if (x == xx || y == yy)
								{
									break;
								}
								int oldX = icon.getX();
								icon.setLeftAt(x, y, xx, yy);
								if (icon.getX() < oldX)
								{
									icon.setX(oldX);
								}
								int limit = ((Rectangle)vertex).getRight() + optioner.nRectanglesSpace;
								if (previousIcon != null)
								{
									limit = previousIcon.getRight() - previousIcon.getIconsDistCorrection() - icon.getIconsDistCorrection() + optioner.nIconsSpace;
								}
								int gap = limit - icon.getLeft();
								if (gap < 0)
								{
									icon.shift(gap, 0);
									icon.setTopAt(x, y, xx, yy);
									break;
								}
								break;
							}

						case 4:
							{
								// Mirror of case 3 with the previous icon's bottom as a lower
								// bound and setBottomAt after a shift.
								int iconY = y;
								if (previousIcon != null)
								{
									iconY = System.Math.Max(iconY, previousIcon.getBottom() - previousIcon.getIconsDistCorrection() - icon.getIconsDistCorrection());
								}
								int iconX = x;
								if (centralIcon != null)
								{
									iconX = System.Math.Max(iconX, centralIcon.getRight() - centralIcon.getIconsDistCorrection() - icon.getIconsDistCorrection());
								}
								icon.setLeftTopAt(iconX, iconY);
								if (x == xx || y == yy)
								{
									break;
								}
								int oldX = icon.getX();
								icon.setLeftAt(x, y, xx, yy);
								if (icon.getX() < oldX)
								{
									icon.setX(oldX);
								}
								int limit = ((Rectangle)vertex).getRight() + optioner.nRectanglesSpace;
								if (previousIcon != null)
								{
									limit = previousIcon.getRight() - previousIcon.getIconsDistCorrection() - icon.getIconsDistCorrection() + optioner.nIconsSpace;
								}
								int gap = limit - icon.getLeft();
								if (gap < 0)
								{
									icon.shift(gap, 0);
									icon.setBottomAt(x, y, xx, yy);
								}
								break;
							}
					}
					break;

				default:
					// Unreachable for values from the mapping above, which throws before this
					// point for unknown positions.
					throw new java.lang.RuntimeException("ICPL004");
			}
			// Every break in the switch reaches this second call, which undoes the transponation;
			// the throws leave the shapes transponated.
			transponateShapes(icon, previousIcon, centralIcon, point, nextPoint, vertex);
		}

		/// <summary>
		/// Transponates every shape placeAtVertex works on, or undoes it when called again, while
		/// transponation is in use and a neighbouring icon is there.
		/// </summary>
		private void transponateShapes(Icon icon, Icon previousIcon, Icon centralIcon, Point point, Point nextPoint, Vertex vertex)
		{
			// The condition depends only on a field and on arguments that the caller passes
			// unchanged both times, so the undoing call always takes the same branch as the first.
			if (useTransponate && (previousIcon != null || centralIcon != null))
			{
				icon.transponate();
				if (previousIcon != null)
				{
					previousIcon.transponate();
				}
				if (centralIcon != null)
				{
					centralIcon.transponate();
				}
				point.transponate();
				nextPoint.transponate();
				((Rectangle)vertex).transponate();
			}
		}

		/// <summary>
		/// A single icon is placed once; a group is first stacked along the line, then tried side
		/// by side, and the stacked layout is placed again when side by side is not strictly
		/// better, because each attempt leaves the element where it last put it; e.g. results 2 and
		/// 2 lead to a third, stacked placement.
		/// </summary>
		private void placeAlongLine(Element element)
		{
			if (element is Icon)
			{
				placeOnBestSegment(element, false);
				return;
			}
			int firstResult = placeOnBestSegment(element, true);
			if (firstResult == 0)
			{
				return;
			}
			int secondResult = placeOnBestSegment(element, false);
			if (secondResult < firstResult)
			{
				return;
			}
			placeOnBestSegment(element, true);
		}

		/// <summary>
		/// Cumulative lengths rank the segments: points (0,0), (30,40), (30,100) give offsets 0,
		/// 50, 110, total 110 and half 55, so segment 1 (50 to 110) has distance 0 and is tried
		/// before segment 0 at distance 5; ties go to the lower index.
		/// </summary>
		private int placeOnBestSegment(Element element, bool vertical)
		{
			int result;
			segmentOffsets = new int[pointCount];
			segmentOffsets[0] = 0;
			for (int i = 0; i < pointCount - 1; i++)
			{
				Point point = currentEdge.getPointAt(i);
				Point nextPoint = currentEdge.getPointAt(i + 1);
				int dx = nextPoint.x - point.x;
				int dy = nextPoint.y - point.y;
				int length = (int)System.Math.Round(System.Math.Sqrt((double)((dx * dx) + (dy * dy))));
				segmentOffsets[i + 1] = segmentOffsets[i] + length;
			}
			totalLength = segmentOffsets[pointCount - 1];
			halfLength = totalLength / 2;
			bool[] triedSegments = new bool[pointCount - 1];
			for (int j = 0; j < pointCount - 1; j++)
			{
				triedSegments[j] = false;
			}
			int remaining = pointCount - 1;
			// Results come from resolveCollisions, where lower is better and 0 is a placement
			// without compromise.
			int bestResult = 0x7fffffff;
			int bestSegment = -1;
			int bestSide = 0;
			while (remaining > 0)
			{
				int nearestSegment = -1;
				int nearestDistance = 0x7fffffff;
				for (int k = 0; k < pointCount - 1; k++)
				{
					if (triedSegments[k])
						continue;

					int distance = 0;
					if (halfLength < segmentOffsets[k])
					{
						distance = segmentOffsets[k] - halfLength;
					}
					else if (halfLength > segmentOffsets[k + 1])
					{
						distance = halfLength - segmentOffsets[k + 1];
					}
					if (distance >= nearestDistance)
						continue;

					nearestDistance = distance;
					nearestSegment = k;
				}

				if (nearestSegment == -1)
				{
					throw new java.lang.RuntimeException("ICPL005");
				}
				// Vertical position 14 tries both sides of each segment, all other positions only
				// side 0.
				for (int side = 0; side < ((currentVertPos != 14) ? 1 : 2); side++)
				{
					int sideResult = placeOnSegment(element, nearestSegment, vertical, side);
					// A result of 0 ends the search at once and leaves the element where that
					// attempt put it.
					if (sideResult == 0)
					{
						return 0;
					}
					if (sideResult < bestResult)
					{
						bestResult = sideResult;
						bestSegment = nearestSegment;
						bestSide = side;
					}
				}
				triedSegments[nearestSegment] = true;
				remaining--;
			}

			// Later attempts have moved the element, so the best segment and side are placed again
			// and that result is returned.
			result = placeOnSegment(element, bestSegment, vertical, bestSide);
			return result;
		}

		/// <summary>
		/// Places an icon, or lays out every member of a group, on one segment, then hands the
		/// element to resolveCollisions and returns its code.
		/// </summary>
		private int placeOnSegment(Element element, int segment, bool vertical, int side)
		{
			int dx;
			int dy;
			Point point;
			Point nextPoint;
			if (element is Icon)
			{
				placeIconAtSegment((Icon)element, segment, side);
			}
			else
			{
				point = currentEdge.getPointAt(segment + 1);
				nextPoint = currentEdge.getPointAt(segment);
				dx = nextPoint.x - point.x;
				dy = nextPoint.y - point.y;
				// A vertical segment forces stacking and a horizontal one forces side by side; the
				// horizontal check comes second, so it wins for a zero-length segment, which also
				// means dy is never zero in the stacking branch.
				if (dx == 0)
				{
					vertical = true;
				}
				if (dy == 0)
				{
					vertical = false;
				}
				ElementGroup elementGroup = (ElementGroup)element;
				if (vertical)
				{
					// Each member is placed at the segment middle and then shifted by the running
					// height sum in y and by the matching x along the segment; e.g. dx 10, dy 40
					// and offset 20 give a shift of (5, 20).
					int offset = 0;
					for (int i = 0; i < elementGroup.getElementCount(); i++)
					{
						Icon icon = (Icon)elementGroup.getElement(i);
						placeIconAtSegment(icon, segment, side);
						int shiftY = offset;
						int shiftX = (shiftY * dx) / dy;
						icon.shift(shiftX, shiftY);
						offset += icon.getHeight() - icon.getIconsDistCorrection();
					}

				}
				else
				{
					int startFromLast;
					// The same positions that put icons on the upper side in placeIconAtSegment
					// start from the last member and stack the rest with negative offsets; the
					// others start from the first and stack downwards.
					if (currentVertPos == 10 || currentVertPos == 12 || (currentVertPos == 14 && side == 0))
					{
						startFromLast = 1;
					}
					else
					{
						startFromLast = 0;
					}
					bool fromLast = startFromLast != 0;
					int index = fromLast ? elementGroup.getElementCount() - 1 : 0;
					Icon firstIcon = (Icon)elementGroup.getElement(index);
					placeIconAtSegment(firstIcon, segment, side);
					Icon previous = firstIcon;
					while (fromLast ? index > 0 : index < elementGroup.getElementCount() - 1)
					{
						if (fromLast)
						{
							index--;
						}
						else
						{
							index++;
						}
						Icon current = (Icon)elementGroup.getElement(index);
						// Each following member copies position, angle and inner vector from the
						// one placed before, offset by one height less the distance correction.
						int offsetY = fromLast ? -current.getHeight() + current.getIconsDistCorrection() : previous.getHeight() - current.getIconsDistCorrection();
						current.setX(previous.getX());
						current.setY(previous.getY() + offsetY);
						current.setSin(previous.getSin());
						current.setCos(previous.getCos());
						current.setInnerVector((Point)((Point)previous.getInnerVector()).MemberwiseClone());
						// Only the first placed member keeps a base point; resolveCollisions skips
						// members without one when it measures the group.
						current.setBasePoint(null);
						current.setSegment(segment);
						previous = current;
					}
				}
			}
			return resolveCollisions(element, segment);
		}

		/// <summary>
		/// Anchors an icon at the middle of a segment, with point and nextPoint taken in reverse
		/// order, and chooses which corner or edge of the icon touches the anchor.
		/// </summary>
		private void placeIconAtSegment(Icon icon, int segment, int side)
		{
			bool invert = true;
			Point point = currentEdge.getPointAt(segment + 1);
			Point nextPoint = currentEdge.getPointAt(segment);
			icon.setSinCosForLine(point, nextPoint);
			anchorPoint.set((point.x + nextPoint.x) / 2, (point.y + nextPoint.y) / 2, null);
			// The base point records the anchor before any shift; resolveCollisions measures the
			// segment ends from it.
			icon.setBasePoint((Point)anchorPoint.MemberwiseClone());
			icon.setSegment(segment);
			int dx = nextPoint.x - point.x;
			int dy = nextPoint.y - point.y;
			// Positions 10 and 11 count as the left side and 10 and 12 as the upper side; position
			// 14 is decided by the side argument, 1 for left and 0 for upper.
			bool leftSide = (currentVertPos == 10 || currentVertPos == 11 || (currentVertPos == 14 && side == 1));
			bool upperSide = (currentVertPos == 10 || currentVertPos == 12 || (currentVertPos == 14 && side == 0));
			if (currentVertPos == 15)
			{
				icon.setCenterAt(anchorPoint.x, anchorPoint.y);
				icon.setInnerVector(0, 0);
			}
			else if (!icon.isDirected())
			{
				if (dy == 0)
				{
					if (upperSide)
					{
						icon.setCenterBottomAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(0, -1);
					}
					else
					{
						icon.setCenterTopAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(0, 1);
					}
				}
				else if (dx == 0)
				{
					if (leftSide)
					{
						icon.setRightCenterAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(-1, 0);
					}
					else
					{
						icon.setLeftCenterAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(1, 0);
					}
				}
				else if (dx * dy > 0)
				{
					// For diagonals with dx and dy of the same sign, a steep segment (|dx| <=
					// |dy|) decides by the left side, inverted since invert is always true, and a
					// flat one by the upper side; e.g. dx 3, dy 5 at position 10 makes belowLeft
					// false and puts the right-top corner on the anchor.
					bool belowLeft = (System.Math.Abs(dx) <= System.Math.Abs(dy) ? leftSide ^ invert : upperSide);
					if (belowLeft)
					{
						icon.setLeftBottomAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(1, -1);
					}
					else
					{
						icon.setRightTopAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(-1, 1);
					}
				}
				else
				{
					bool belowRight = (System.Math.Abs(dx) <= System.Math.Abs(dy) ? leftSide : upperSide);
					if (belowRight)
					{
						icon.setRightBottomAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(-1, -1);
					}
					else
					{
						icon.setLeftTopAt(anchorPoint.x, anchorPoint.y);
						icon.setInnerVector(1, 1);
					}
				}
			}
			else
			{
				// Directed icons choose only between centre-bottom and centre-top by comparing cos
				// with sin, and position 13 reverses the choice made for all other positions.
				switch (currentVertPos)
				{
					case 10:
					case 12:
						if (icon.getCos() >= icon.getSin())
						{
							icon.setCenterBottomAt(anchorPoint.x, anchorPoint.y);
						}
						else
						{
							icon.setCenterTopAt(anchorPoint.x, anchorPoint.y);
						}
						break;

					case 13:
						if (icon.getCos() >= icon.getSin())
						{
							icon.setCenterTopAt(anchorPoint.x, anchorPoint.y);
						}
						else
						{
							icon.setCenterBottomAt(anchorPoint.x, anchorPoint.y);
						}
						break;

					default:
						if (icon.getCos() >= icon.getSin())
						{
							icon.setCenterBottomAt(anchorPoint.x, anchorPoint.y);
						}
						else
						{
							icon.setCenterTopAt(anchorPoint.x, anchorPoint.y);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Moves a freshly placed element to a position the LinesManager accepts and returns 0 when
		/// it fits, 1 when it needs page dividers, 2 when it must overlap lines, 3 when no shift
		/// along the segment works and 4 when the measured span runs against the segment direction;
		/// with stupidIcons the position is kept and 0 returned.
		/// </summary>
		private int resolveCollisions(Element element, int segment)
		{
			if (optioner.stupidIcons)
			{
				return 0;
			}

			Point farPoint = currentEdge.getPointAt(segment + 1);
			Point nearPoint = currentEdge.getPointAt(segment);
			int dx = nearPoint.x - farPoint.x;
			int dy = nearPoint.y - farPoint.y;
			int farX = 0;
			int farY = 0;
			int nearX = 0;
			int nearY = 0;
			int midX = 0;
			int midY = 0;
			if (element is Icon)
			{
				Point basePoint = (Point)((Icon)element).getBasePoint();
				// For a single icon, far and near are vectors from the base point to the two
				// segment ends, and mid points to their middle; e.g. ends (40,0) and (0,0) with
				// base (20,0) give far 20, near -20 and mid 0.
				farX = farPoint.x - basePoint.x;
				farY = farPoint.y - basePoint.y;
				nearX = nearPoint.x - basePoint.x;
				nearY = nearPoint.y - basePoint.y;
				midX = (farX + nearX) / 2;
				midY = (farY + nearY) / 2;
			}
			else if (element is ElementGroup)
			{
				ElementGroup elementGroup = (ElementGroup)element;
				// For a group, start values are set so that the scan keeps, per axis, the tightest
				// far and near offsets over all members with base points; an axis along which the
				// segment does not move stays 0.
				if (dx > 0)
				{
					farX = -2147483648;
					nearX = 2147483647;
				}
				else if (dx < 0)
				{
					farX = 2147483647;
					nearX = -2147483648;
				}
				if (dy > 0)
				{
					farY = -2147483648;
					nearY = 2147483647;
				}
				else if (dy < 0)
				{
					farY = 2147483647;
					nearY = -2147483648;
				}
				for (int i = 0; i < elementGroup.getElementCount(); i++)
				{
					Icon icon = (Icon)elementGroup.getElement(i);
					Point iconBase = (Point)icon.getBasePoint();
					if (iconBase != null)
					{
						int iconFarX = farPoint.x - iconBase.x;
						int iconFarY = farPoint.y - iconBase.y;
						int iconNearX = nearPoint.x - iconBase.x;
						int iconNearY = nearPoint.y - iconBase.y;
						if (dx > 0)
						{
							farX = System.Math.Max(farX, iconFarX);
							nearX = System.Math.Min(nearX, iconNearX);
						}
						else if (dx < 0)
						{
							farX = System.Math.Min(farX, iconFarX);
							nearX = System.Math.Max(nearX, iconNearX);
						}
						if (dy > 0)
						{
							farY = System.Math.Max(farY, iconFarY);
							nearY = System.Math.Min(nearY, iconNearY);
						}
						else if (dy < 0)
						{
							farY = System.Math.Min(farY, iconFarY);
							nearY = System.Math.Max(nearY, iconNearY);
						}
					}
				}

				midX = (farX + nearX) / 2;
				midY = (farY + nearY) / 2;
			}

			if ((nearX - farX) * dx < 0 || (nearY - farY) * dy < 0)
			{
				return 4;
			}

			// The element is moved to the middle of the allowed span, and far and near are
			// recomputed from that new position so that both search directions start from it.
			element.shift(midX, midY);
			farX -= midX;
			farY -= midY;
			nearX -= midX;
			nearY -= midY;
			bool overlapLines = false;
			bool usePageDividers = false;
			if (!linesManager.isCorrect(element) || crossesPageBorder(element))
			{
				// Both directions are searched, first normally, then allowing page dividers when
				// paging is on, then allowing overlaps with lines; a ratio above 1 means no
				// acceptable stop was found in that direction.
				double farRatio = findFreeShift(element, farX, farY, overlapLines, usePageDividers);
				double nearRatio = findFreeShift(element, nearX, nearY, overlapLines, usePageDividers);
				if (farRatio > 1d && nearRatio > 1d)
				{
					if (optioner.pagingFlag)
					{
						// now try to place symbols in page dividers
						usePageDividers = true;
						farRatio = findFreeShift(element, farX, farY, overlapLines, usePageDividers);
						nearRatio = findFreeShift(element, nearX, nearY, overlapLines, usePageDividers);
					}
					if (farRatio > 1d && nearRatio > 1d)
					{
						// now try to overlap the lines
						overlapLines = true;
						farRatio = findFreeShift(element, farX, farY, overlapLines, usePageDividers);
						nearRatio = findFreeShift(element, nearX, nearY, overlapLines, usePageDividers);
						if (farRatio > 1d && nearRatio > 1d)
						{
							return 3;
						}
					}
				}
				// Direction 1 uses the far shift and 2 the near shift; when both found a stop, the
				// shorter squared distance wins and ties go to far.
				int direction = 0;
				if (farRatio > 1d)
				{
					direction = 2;
				}
				else if (nearRatio > 1d)
				{
					direction = 1;
				}
				else
				{
					int farShiftX = (int)java.lang.Math.round((double)farX * farRatio);
					int farShiftY = (int)java.lang.Math.round((double)farY * farRatio);
					int nearShiftX = (int)java.lang.Math.round((double)nearX * nearRatio);
					int nearShiftY = (int)java.lang.Math.round((double)nearY * nearRatio);
					int farDistance = (farShiftX * farShiftX) + (farShiftY * farShiftY);
					int nearDistance = (nearShiftX * nearShiftX) + (nearShiftY * nearShiftY);
					direction = (farDistance <= nearDistance ? 1 : 2);
				}

				if (direction == 1)
				{
					dx = (int)java.lang.Math.round((double)farX * farRatio);
					dy = (int)java.lang.Math.round((double)farY * farRatio);
				}
				else
				{
					dx = (int)java.lang.Math.round((double)nearX * nearRatio);
					dy = (int)java.lang.Math.round((double)nearY * nearRatio);
				}
				element.shift(dx, dy);
			}

			// The codes report the loosest rule that was needed, overlapping lines ranking worse
			// than page dividers.
			if (overlapLines)
			{
				return 2;
			}
			if (usePageDividers)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Steps the element from its current place toward the given vector and returns the
		/// fraction of the vector at the first acceptable position, or the first ratio above 1 when
		/// none is found; the element is always moved back and the LinesManager flags restored.
		/// </summary>
		private double findFreeShift(Element element, int shiftX, int shiftY, bool overlapLines, bool ignorePages)
		{
			if (shiftX == 0 && shiftY == 0)
			{
				// A zero vector cannot be searched, so a value above 1 reports that no position
				// exists in this direction.
				return 2d;
			}
			int oldFlags = linesManager.getFlags();
			if (overlapLines)
			{
				linesManager.setFlags(oldFlags | 128 | 8);
			}
			double length = System.Math.Sqrt((double)((shiftX * shiftX) + (shiftY * shiftY)));
			// The step is nIconsShiftStep pixels expressed as a fraction of the vector, e.g.
			// length 50 and step 5 try 0.1, 0.2 and so on up to 1.
			double step = (double)optioner.nIconsShiftStep / length;
			int currentX = 0;
			int currentY = 0;
			int lastX = 0;
			int lastY = 0;
			double ratio = step;
			while (ratio <= 1d)
			{
				currentX = (int)java.lang.Math.round((double)shiftX * ratio);
				currentY = (int)java.lang.Math.round((double)shiftY * ratio);
				// Moving by the difference of rounded targets keeps the total movement equal to
				// the last target, so rounding errors do not add up and the final move back is
				// exact.
				element.shift(currentX - lastX, currentY - lastY);
				lastX = currentX;
				lastY = currentY;
				// The page test is skipped when paging is off or when page dividers are allowed.
				if (linesManager.isCorrect(element) && (!optioner.pagingFlag || ignorePages || !crossesPageBorder(element)))
				{
					break;
				}
				ratio += step;
			}

			element.shift(-currentX, -currentY);
			linesManager.setFlags(oldFlags);
			return ratio;
		}

		/// <summary>
		/// Compares page indices from integer division of the element's edges; e.g. page width 100
		/// with left 95 and right 105 gives pages 0 and 1, so the element crosses a border.
		/// </summary>
		private bool crossesPageBorder(Element element)
		{
			if (optioner.pagingFlag)
			{
				int left = element.getLeft();
				int right = element.getRight();
				if (left / optioner.pageWidth != right / optioner.pageWidth)
				{
					return true;
				}
				int top = element.getTop();
				int bottom = element.getBottom();
				if (top / optioner.pageHeight != bottom / optioner.pageHeight)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Places an icon at the end where the edges of a group meet, on the last segment, with the
		/// anchor at the before-last point moved to the closest before-last point of any group edge
		/// that ends at the same point and approaches along the same axis from the same side.
		/// </summary>
		private void placeAtGroupEnd(Element element)
		{
			Point point;
			Point prevPoint;
			int dx;
			int dy;
			Icon icon = (Icon)element;
			int segment = pointCount - 2;
			icon.setSegment(segment);
			point = currentEdge.getPointAt(segment + 1);
			prevPoint = currentEdge.getPointAt(segment);
			icon.setSinCosForLine(point, prevPoint);
			dx = prevPoint.x - point.x;
			dy = prevPoint.y - point.y;
			anchorPoint.set(prevPoint.x, prevPoint.y, null);
			EdgesGroup edgesGroup = currentEdge.myGroup;
			int matchCount = 0;
			if (edgesGroup != null)
			{
				foreach (Edge edge in edgesGroup.myEdges)
				{
					Point lastPoint = edge.getPointAt(edge.getPointCount() - 1);
					Point beforeLast = edge.getPointAt(edge.getPointCount() - 2);
					if (lastPoint.x != point.x || lastPoint.y != point.y)
					{
						continue;
					}
					int edgeDx = beforeLast.x - lastPoint.x;
					int edgeDy = beforeLast.y - lastPoint.y;
					// For a vertical last segment with dy <= 0 only edges with edgeDx 0 and edgeDy
					// < 0 match, and the larger y is kept; e.g. end (50,100), own before-last
					// (50,70) and another edge's (50,85) give an anchor y of 85.
					if (dx == 0)
					{
						if (dy <= 0)
						{
							if (edgeDx != 0 || edgeDy >= 0)
							{
								continue;
							}
							anchorPoint.y = System.Math.Max(anchorPoint.y, beforeLast.y);
							matchCount++;
						}
						else
						{
							if (edgeDx != 0 || edgeDy <= 0)
							{
								continue;
							}
							anchorPoint.y = System.Math.Min(anchorPoint.y, beforeLast.y);
							matchCount++;
						}
					}
					else if (dy != 0)
					{
						// A diagonal last segment throws only after a group edge sharing the end
						// point has been found.
						throw new java.lang.RuntimeException("ICPL006");
					}
					else
					{
						if (dx <= 0)
						{
							if (edgeDy != 0 || edgeDx >= 0)
							{
								continue;
							}
							anchorPoint.x = System.Math.Max(anchorPoint.x, beforeLast.x);
							matchCount++;
						}
						else
						{
							if (edgeDy != 0 || edgeDx <= 0)
							{
								continue;
							}
							anchorPoint.x = System.Math.Min(anchorPoint.x, beforeLast.x);
							matchCount++;
						}
					}
				}
			}
			// A two-point edge that matched at most one edge of the group is placed along the line
			// instead, using pointCount already set by placeElement.
			if (pointCount == 2 && matchCount <= 1)
			{
				placeAlongLine(icon);
				return;
			}

			// Only vertical positions 10, 13 and 15 are handled; 11, 12 and 14 throw, so icons on
			// groupable edges at horizontal position 3 must not use them.
			switch (currentVertPos)
			{
				case 10:
					if (icon.isDirected())
					{
						if (icon.getCos() >= icon.getSin())
						{
							icon.setCenterBottomAt(anchorPoint.x, anchorPoint.y);
						}
						else
						{
							icon.setCenterTopAt(anchorPoint.x, anchorPoint.y);
						}
					}
					else
					{
						if (dy == 0)
						{
							icon.setCenterBottomAt(anchorPoint.x, anchorPoint.y);
						}
						else if (dx == 0)
						{
							icon.setRightCenterAt(anchorPoint.x, anchorPoint.y);
						}
						else
						{
							throw new java.lang.RuntimeException("ICPL007");
						}
					}
					break;

				case 13:
					if (icon.isDirected())
					{
						if (icon.getCos() >= icon.getSin())
						{
							icon.setCenterTopAt(anchorPoint.x, anchorPoint.y);
						}
						else
						{
							icon.setCenterBottomAt(anchorPoint.x, anchorPoint.y);
						}
					}
					else
					{
						if (dy == 0)
						{
							icon.setCenterTopAt(anchorPoint.x, anchorPoint.y);
						}
						else if (dx == 0)
						{
							icon.setLeftCenterAt(anchorPoint.x, anchorPoint.y);
						}
						else
						{
							throw new java.lang.RuntimeException("ICPL008");
						}
					}
					break;

				case 15:
					icon.setRightCenterAt(anchorPoint.x, anchorPoint.y);
					break;

				default:
					throw new java.lang.RuntimeException("ICPL009");
			}
		}

		/// <summary>
		/// Places a directed icon's left centre next to a vertex point, offset by half the extent
		/// of its height along the line, by half that of the previous icon, and by delta pixels
		/// along the line direction.
		/// </summary>
		private void placeDirectedIcon(Icon icon, int x, int y, int direction, Icon previousIcon)
		{
			const int delta = 5;

			int offsetX = 0;
			int offsetY = 0;

			const int BOTTOM_LEFT = 1;
			const int LEFT_TOP = 2;
			const int TOP_RIGHT = 3;
			const int RIGHT_TOP = 4;

			switch (direction)
			{
				case BOTTOM_LEFT:
					// With sin 0.5 and height 10, (10 + 5) / 0.5 / 2 gives an offset of 15; a zero
					// sin or cos skips its term, so there is no division by zero.
					if (icon.getSin() != 0f)
						offsetX -= java.lang.Math.round((icon.getHeight() + delta) / System.Math.Abs(icon.getSin()) / 2f);

					if (previousIcon != null && previousIcon.getSin() != 0f)
						offsetX -= java.lang.Math.round(previousIcon.getHeight() / System.Math.Abs(previousIcon.getSin()) / 2f);

					offsetX -= java.lang.Math.round(delta * icon.getCos());
					offsetY += java.lang.Math.round(delta * icon.getSin());
					icon.setLeftCenterAt(x + offsetX, y + offsetY);
					break;

				case LEFT_TOP:
					if (icon.getSin() != 0f)
						offsetX += java.lang.Math.round((icon.getHeight() + delta) / System.Math.Abs(icon.getSin()) / 2f);

					if (previousIcon != null && previousIcon.getSin() != 0f)
						offsetX += java.lang.Math.round(previousIcon.getHeight() / System.Math.Abs(previousIcon.getSin()) / 2f);

					offsetX += java.lang.Math.round(delta * icon.getCos());
					offsetY += java.lang.Math.round(delta * icon.getSin());
					icon.setLeftCenterAt(x + offsetX, y + offsetY);
					break;

				case TOP_RIGHT:
				case RIGHT_TOP:
					// TOP_RIGHT first applies its own offsets and then also the RIGHT_TOP offsets
					// below, which add to it, and the last setLeftCenterAt call sets the final
					// position.
					if (direction == TOP_RIGHT)
					{
						if (icon.getCos() != 0f)
							offsetY -= java.lang.Math.round(icon.getHeight() / System.Math.Abs(icon.getCos()));

						if (previousIcon != null && previousIcon.getCos() != 0f)
							offsetY -= java.lang.Math.round((previousIcon.getHeight() + delta) / System.Math.Abs(previousIcon.getCos()));

						offsetX += java.lang.Math.round(delta * icon.getCos());
						offsetY -= java.lang.Math.round(delta * icon.getSin());
						icon.setLeftCenterAt(x + offsetX, y + offsetY);
					}

					if (icon.getCos() != 0f)
						offsetY += java.lang.Math.round(icon.getHeight() / System.Math.Abs(icon.getCos()) / 2f);

					if (previousIcon != null && previousIcon.getCos() != 0f)
						offsetY += java.lang.Math.round((previousIcon.getHeight() + delta) / System.Math.Abs(previousIcon.getCos()) / 2f);

					offsetX += java.lang.Math.round(delta * icon.getCos());
					offsetY += java.lang.Math.round(delta * icon.getSin());
					icon.setLeftCenterAt(x + offsetX, y + offsetY);
					break;
			}
		}

		/// <summary>
		/// Calls ObjectImpl.clone on this instance and then returns the result of
		/// Object.MemberwiseClone; the attributes declare CloneNotSupportedException as thrown.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
			return base.MemberwiseClone();
		}

		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			// Returns the text ObjectImpl.jloToString produces for this instance.
			return com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
		}
	}
}
