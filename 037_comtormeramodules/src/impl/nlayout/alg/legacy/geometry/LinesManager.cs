/*
 * Tracks placed points, lines, rectangles and GRectangles in four lattices and tells whether a new
 * element can be placed without conflicting with them. add and remove walk the cells an element
 * covers through visitCells, using a shared AddAction or RemoveAction, and store points and
 * rectangles with their spacing margin. isCorrect walks the candidate's own cells with CheckAction
 * against each lattice that is not ignored, and Geometer makes the pairwise test. The element that
 * caused the last failure is kept in ow and tested first on the next check. Any add, remove, clear
 * or flag change discards it.
 */
using java.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
public sealed partial class LinesManager
{
    // the element that failed the last check
    private Element ow;
  private Optioner optioner;
  private Geometer geometer;
  /// <summary>
  /// Margin used by extended point walks to pick neighbouring cells; every lattice's cell size must
  /// be larger than it.
  /// </summary>
  private int linesSpace;
  /// <summary>
  /// Padding added on each side of a rectangle when it is stored or removed, so checks see the
  /// padded area.
  /// </summary>
  private int rectanglesSpace;
  /// <summary>
  /// Padding for GRectangles, applied the same way as rectanglesSpace.
  /// </summary>
  private int iconsSpace;
  private Lattice pointsLattice;
  private Lattice linesLattice;
  private Lattice rectanglesLattice;
  private Lattice gRectanglesLattice;
  /// <summary>
  /// One reusable instance of each action, reconfigured before every walk, so a walk must finish
  /// before the next one reconfigures them.
  /// </summary>
  private AddAction addAction;
  private RemoveAction removeAction;
  private CheckAction checkAction;
  /// <summary>
  /// Incremented at the start of each single-element check and passed to CheckAction; added
  /// elements and a cached conflict that passes the fast test are stamped with it.
  /// </summary>
  private int currentMark;
  private int currentFlags;
  /// <summary>
  /// Bits 1 to 8 skip stored points when checking a point, line, rectangle or GRectangle; bits 16
  /// to 128, 256 to 2048 and 4096 to 32768 do the same for stored lines, rectangles and
  /// GRectangles.
  /// </summary>
  public const int IgnorePointsWithPoint = 1;
  public const int IgnorePointsWithLine = 2;
  public const int IgnorePointsWithRectangle = 4;
  public const int IgnorePointsWithGRectangle = 8;
  public const int IgnorePoints = (int) (1 | 2 | 4 | 8);
  public const int IgnoreLinesWithPoint = 16;
  public const int IgnoreLinesWithLine = 32;
  public const int IgnoreLinesWithRectangle = 64;
  public const int IgnoreLinesWithGRectangle = 128;
  public const int IgnoreLines = (int) (16 | 32 | 64 | 128);
  public const int IgnoreRectanglesWithPoint = 256;
  public const int IgnoreRectanglesWithLine = 512;
  public const int IgnoreRectanglesWithRectangle = 1024;
  public const int IgnoreRectanglesWithGRectangle = 2048;
  public const int IgnoreRectangles = (int) (256 | 512 | 1024 | 2048);
  public const int IgnoreGRectanglesWithPoint = 4096;
  public const int IgnoreGRectanglesWithLine = 8192;
  public const int IgnoreGRectanglesWithRectangle = 16384;
  public const int IgnoreGRectanglesWithGRectangle = 32768;
  public const int IgnoreGRectangles = (int) (4096 | 8192 | 16384 | 32768);
  /// <summary>
  /// These bits turn add and remove of that kind into no-ops, so its lattice stays unchanged.
  /// </summary>
  public const int IgnoreAddRemovePoint = 65536;
  public const int IgnoreAddRemoveLine = 131072;
  public const int IgnoreAddRemoveRectangle = 262144;
  public const int IgnoreAddRemoveGRectangle = 524288;
  public LinesManager(Optioner optioner)
  {
    addAction = new AddAction();
    removeAction = new RemoveAction();
    checkAction = new CheckAction();
    currentMark = 0;
    ow = null;
    currentFlags = 0;
    this.optioner = optioner;
    linesSpace = this.optioner.nLinesSpace;
    rectanglesSpace = this.optioner.nRectanglesSpace;
    iconsSpace = this.optioner.nIconsSpace;
    geometer = new Geometer(this.optioner);
    pointsLattice = new Lattice(this.optioner.pointsCellSize);
    linesLattice = new Lattice(this.optioner.linesCellSize);
    rectanglesLattice = new Lattice(this.optioner.rectanglesCellSize);
    gRectanglesLattice = new Lattice(this.optioner.gRectanglesCellSize);
    // An extended point walk reaches only the eight neighbouring cells, so a margin of linesSpace
    // has to fit inside one cell.
    if (this.optioner.pointsCellSize <= linesSpace)
    {
      throw new RuntimeException("LMGR001");
    }
    if (this.optioner.linesCellSize <= linesSpace)
    {
      throw new RuntimeException("LMGR002");
    }
    if (this.optioner.rectanglesCellSize <= linesSpace)
    {
      throw new RuntimeException("LMGR003");
    }
    if (this.optioner.gRectanglesCellSize <= linesSpace)
    {
      throw new RuntimeException("LMGR004");
    }
  }
  /// <summary>
  /// Replaces every flag, unlike setFlags, which ORs bits in; the cached conflict is dropped
  /// because it was found under the old flags.
  /// </summary>
  public void assignFlags(int flags)
  {
    currentFlags = flags;
    ow = null;
  }
  public int getFlags()
  {
    return currentFlags;
  }
  public void setFlags(int flags)
  {
    currentFlags |= flags;
    ow = null;
  }
  public void clearFlags(int flags)
  {
    // flags ^ -1 is the bitwise complement, so only the given bits are cleared: current 1011 with
    // flags 0010 leaves 1001.
    currentFlags &= flags ^ -1;
    ow = null;
  }
  public void setCrossPermitter(CrossPermitter crossPermitter)
  {
    geometer.setCrossPermitter(crossPermitter);
  }
  public CrossPermitter getCrossPermitter()
  {
    return geometer.getCrossPermitter();
  }
  public void setConflictIgnorerBefore(ConflictIgnorer conflictIgnorer)
  {
    geometer.setConflictIgnorerBefore(conflictIgnorer);
  }
  public ConflictIgnorer getConflictIgnorerBefore()
  {
    return geometer.getConflictIgnorerBefore();
  }
  public void setConflictIgnorerAfter(ConflictIgnorer conflictIgnorer)
  {
    geometer.setConflictIgnorerAfter(conflictIgnorer);
  }
  public ConflictIgnorer getConflictIgnorerAfter()
  {
    return geometer.getConflictIgnorerAfter();
  }
  public void clear()
  {
    clearPoints();
    clearLines();
    clearRectangles();
    clearGRectangles();
  }
  public void clearPoints()
  {
    pointsLattice.clear();
    ow = null;
  }
  public void clearLines()
  {
    linesLattice.clear();
    ow = null;
  }
  public void clearRectangles()
  {
    rectanglesLattice.clear();
    ow = null;
  }
  public void clearGRectangles()
  {
    gRectanglesLattice.clear();
    ow = null;
  }
  /// <summary>
  /// Points are stored with the linesSpace margin, so a point near a cell edge also goes into the
  /// neighbouring cells.
  /// </summary>
  public void add(Point point)
  {
    if ((currentFlags & IgnoreAddRemovePoint) == 0)
    {
      addAction.setLattice(pointsLattice);
      addAction.setElement(point);
      visitCells(point, addAction, true);
      // Stamped with the current mark; the next isCorrect increments past it, so this mark will
      // not equal that check's mark.
      point.mark = currentMark;
      ow = null;
    }
  }
  public void add(Line line)
  {
    if ((currentFlags & IgnoreAddRemoveLine) == 0)
    {
      addAction.setLattice(linesLattice);
      addAction.setElement(line);
      // Lines are stored in every cell the segment crosses, with no margin.
      visitCells(line, addAction);
      line.mark = currentMark;
      ow = null;
    }
  }
  public void add(Rectangle rectangle)
  {
    if ((currentFlags & IgnoreAddRemoveRectangle) == 0)
    {
      addAction.setLattice(rectanglesLattice);
      addAction.setElement(rectangle);
      visitCells(rectangle, addAction, true);
      rectangle.mark = currentMark;
      ow = null;
    }
  }
  public void add(GRectangle grect)
  {
    if ((currentFlags & IgnoreAddRemoveGRectangle) == 0)
    {
      addAction.setLattice(gRectanglesLattice);
      addAction.setElement(grect);
      visitCells(grect, addAction, true);
      grect.mark = currentMark;
      ow = null;
    }
  }
  /// <summary>
  /// Uses the same walk and margin as add, so it reaches the same cells provided the point has not
  /// moved since it was added; Lattice.remove throws on a cell that was never created.
  /// </summary>
  public void remove(Point point)
  {
    if ((currentFlags & IgnoreAddRemovePoint) == 0)
    {
      removeAction.setLattice(pointsLattice);
      removeAction.setElement(point);
      visitCells(point, removeAction, true);
      ow = null;
    }
  }
  public void remove(Line line)
  {
    if ((currentFlags & IgnoreAddRemoveLine) == 0)
    {
      removeAction.setLattice(linesLattice);
      removeAction.setElement(line);
      visitCells(line, removeAction);
      ow = null;
    }
  }
  public void remove(Rectangle rectangle)
  {
    if ((currentFlags & IgnoreAddRemoveRectangle) == 0)
    {
      removeAction.setLattice(rectanglesLattice);
      removeAction.setElement(rectangle);
      visitCells(rectangle, removeAction, true);
      ow = null;
    }
  }
  public void remove(GRectangle grect)
  {
    if ((currentFlags & IgnoreAddRemoveGRectangle) == 0)
    {
      removeAction.setLattice(gRectanglesLattice);
      removeAction.setElement(grect);
      visitCells(grect, removeAction, true);
      ow = null;
    }
  }
  /// <summary>
  /// Dispatches on the runtime type; any other Element subtype throws LMGR005.
  /// </summary>
  public bool isCorrect(Element elem)
  {
    if (elem is Point)
    {
      return isCorrect((Point)elem);
    }
    if (elem is Line)
    {
      return isCorrect((Line)elem);
    }
    if (elem is Rectangle)
    {
      return isCorrect((Rectangle)elem);
    }
    if (elem is GRectangle)
    {
      return isCorrect((GRectangle)elem);
    }
    if (elem is ElementGroup)
    {
      return isCorrect((ElementGroup)elem);
    }
    throw new RuntimeException("LMGR005");
  }
  public bool isCorrect(Point point)
  {
    currentMark++;
    // Fast path: the previous conflicting element is tested directly with Geometer before any
    // walk, and if it still conflicts it stays cached as the reason.
    if (ow != null)
    {
      // If the flags now ignore the cached element's kind against points, the element is dropped
      // and the lattice walks decide.
      if (((currentFlags & IgnoreRectanglesWithPoint) != 0 && ow is Rectangle) || ((currentFlags & IgnoreLinesWithPoint) != 0 && ow is Line) || ((currentFlags & IgnorePointsWithPoint) != 0 && ow is Point) || ((currentFlags & IgnoreGRectanglesWithPoint) != 0 && ow is GRectangle))
      {
        ow = null;
      }
      else
      {
        if (!geometer.mayCombine(point, ow))
        {
          return false;
        }
        // It passed, so it gets this check's mark and the cache is cleared before the walks.
        ow.mark = currentMark;
        ow = null;
      }
    }
    checkAction.setCurrentMark(currentMark);
    checkAction.setGeometer(geometer);
    checkAction.setElement(point);
    // Lattices are checked in the order rectangles, lines, points, GRectangles. Each is skipped
    // when its ignore bit is set or it has never been filled, and the first failure ends the
    // check.
    if ((currentFlags & IgnoreRectanglesWithPoint) == 0 && !rectanglesLattice.isEmpty())
    {
      checkAction.setLattice(rectanglesLattice);
      checkAction.start();
      // The candidate is walked without a margin, because stored points already carry theirs.
      visitCells(point, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        // CheckAction's reason becomes the cached conflict, which getReason returns and the next
        // check tests first.
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreLinesWithPoint) == 0 && !linesLattice.isEmpty())
    {
      checkAction.setLattice(linesLattice);
      checkAction.start();
      visitCells(point, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnorePointsWithPoint) == 0 && !pointsLattice.isEmpty())
    {
      checkAction.setLattice(pointsLattice);
      checkAction.start();
      visitCells(point, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreGRectanglesWithPoint) == 0 && !gRectanglesLattice.isEmpty())
    {
      checkAction.setLattice(gRectanglesLattice);
      checkAction.start();
      visitCells(point, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    return true;
  }
  /// <summary>
  /// Same fast path, order and skip rules as the point check, using the WithLine bits; the
  /// candidate walk follows the segment's crossed cells.
  /// </summary>
  public bool isCorrect(Line line)
  {
    currentMark++;
    if (ow != null)
    {
      if (((currentFlags & IgnoreRectanglesWithLine) != 0 && ow is Rectangle) || ((currentFlags & IgnoreLinesWithLine) != 0 && ow is Line) || ((currentFlags & IgnorePointsWithLine) != 0 && ow is Point) || ((currentFlags & IgnoreGRectanglesWithLine) != 0 && ow is GRectangle))
      {
        ow = null;
      }
      else
      {
        if (!geometer.mayCombine(line, ow))
        {
          return false;
        }
        ow.mark = currentMark;
        ow = null;
      }
    }
    checkAction.setCurrentMark(currentMark);
    checkAction.setGeometer(geometer);
    checkAction.setElement(line);
    if ((currentFlags & IgnoreRectanglesWithLine) == 0 && !rectanglesLattice.isEmpty())
    {
      checkAction.setLattice(rectanglesLattice);
      checkAction.start();
      visitCells(line, checkAction);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreLinesWithLine) == 0 && !linesLattice.isEmpty())
    {
      checkAction.setLattice(linesLattice);
      checkAction.start();
      visitCells(line, checkAction);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnorePointsWithLine) == 0 && !pointsLattice.isEmpty())
    {
      checkAction.setLattice(pointsLattice);
      checkAction.start();
      visitCells(line, checkAction);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreGRectanglesWithLine) == 0 && !gRectanglesLattice.isEmpty())
    {
      checkAction.setLattice(gRectanglesLattice);
      checkAction.start();
      visitCells(line, checkAction);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    return true;
  }
  /// <summary>
  /// Same as the point check with the WithRectangle bits; the candidate rectangle is walked without
  /// rectanglesSpace, since only stored rectangles are padded.
  /// </summary>
  public bool isCorrect(Rectangle rectangle)
  {
    currentMark++;
    if (ow != null)
    {
      if (((currentFlags & IgnoreRectanglesWithRectangle) != 0 && ow is Rectangle) || ((currentFlags & IgnoreLinesWithRectangle) != 0 && ow is Line) || ((currentFlags & IgnorePointsWithRectangle) != 0 && ow is Point) || ((currentFlags & IgnoreGRectanglesWithRectangle) != 0 && ow is GRectangle))
      {
        ow = null;
      }
      else
      {
        if (!geometer.mayCombine(rectangle, ow))
        {
          return false;
        }
        ow.mark = currentMark;
        ow = null;
      }
    }
    checkAction.setCurrentMark(currentMark);
    checkAction.setGeometer(geometer);
    checkAction.setElement(rectangle);
    if ((currentFlags & IgnoreRectanglesWithRectangle) == 0 && !rectanglesLattice.isEmpty())
    {
      checkAction.setLattice(rectanglesLattice);
      checkAction.start();
      visitCells(rectangle, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreLinesWithRectangle) == 0 && !linesLattice.isEmpty())
    {
      checkAction.setLattice(linesLattice);
      checkAction.start();
      visitCells(rectangle, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnorePointsWithRectangle) == 0 && !pointsLattice.isEmpty())
    {
      checkAction.setLattice(pointsLattice);
      checkAction.start();
      visitCells(rectangle, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreGRectanglesWithRectangle) == 0 && !gRectanglesLattice.isEmpty())
    {
      checkAction.setLattice(gRectanglesLattice);
      checkAction.start();
      visitCells(rectangle, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    return true;
  }
  /// <summary>
  /// Same as the point check with the WithGRectangle bits, walking the candidate without
  /// iconsSpace.
  /// </summary>
  public bool isCorrect(GRectangle grect)
  {
    currentMark++;
    if (ow != null)
    {
      if (((currentFlags & IgnoreRectanglesWithGRectangle) != 0 && ow is Rectangle) || ((currentFlags & IgnoreLinesWithGRectangle) != 0 && ow is Line) || ((currentFlags & IgnorePointsWithGRectangle) != 0 && ow is Point) || ((currentFlags & IgnoreGRectanglesWithGRectangle) != 0 && ow is GRectangle))
      {
        ow = null;
      }
      else
      {
        if (!geometer.mayCombine(grect, ow))
        {
          return false;
        }
        ow.mark = currentMark;
        ow = null;
      }
    }
    checkAction.setCurrentMark(currentMark);
    checkAction.setGeometer(geometer);
    checkAction.setElement(grect);
    if ((currentFlags & IgnoreRectanglesWithGRectangle) == 0 && !rectanglesLattice.isEmpty())
    {
      checkAction.setLattice(rectanglesLattice);
      checkAction.start();
      visitCells(grect, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreLinesWithGRectangle) == 0 && !linesLattice.isEmpty())
    {
      checkAction.setLattice(linesLattice);
      checkAction.start();
      visitCells(grect, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnorePointsWithGRectangle) == 0 && !pointsLattice.isEmpty())
    {
      checkAction.setLattice(pointsLattice);
      checkAction.start();
      visitCells(grect, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    if ((currentFlags & IgnoreGRectanglesWithGRectangle) == 0 && !gRectanglesLattice.isEmpty())
    {
      checkAction.setLattice(gRectanglesLattice);
      checkAction.start();
      visitCells(grect, checkAction, false);
      if (!checkAction.getContinueFlag())
      {
        ow = checkAction.getReason();
        return false;
      }
    }
    return true;
  }
  /// <summary>
  /// Checks members in order and stops at the first failure, leaving that member's conflict as the
  /// reason; an empty group passes.
  /// </summary>
  public bool isCorrect(ElementGroup group)
  {
    for (int i = 0; i < group.getElementCount(); i++)
    {
      if (!isCorrect(group.getElement(i)))
      {
        return false;
      }
    }
    return true;
  }
  /// <summary>
  /// Null after a check that returned true, and after any add, remove, clear or flag change.
  /// </summary>
  public Element getReason()
  {
    return ow;
  }
  /// <summary>
  /// Visits the point's own cell, then, when extended, any neighbour whose edge lies within
  /// linesSpace. With cell size 10 and linesSpace 3, inner x 2 adds the left cell and inner x 7
  /// adds the right one (10 - 7 = 3); meeting both an x and a y condition adds the diagonal cell.
  /// It stops as soon as the action clears its continue flag.
  /// </summary>
  private void visitCells(Point point, CellAction action, bool extended)
  {
    Lattice lat = action.getLattice();
    int row = lat.calculateRow(point.y);
    int col = lat.calculateCol(point.x);
    action.process(row, col);
    if (!action.getContinueFlag())
    {
      return;
    }
    if (extended)
    {
      int x = lat.calculateInnerX(point.x);
      int y = lat.calculateInnerY(point.y);
      if (x < linesSpace)
      {
        action.process(row, col - 1);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
      int width = lat.getCellWidth();
      if (((int) (width - x)) <= linesSpace)
      {
        action.process(row, col + 1);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
      if (y < linesSpace)
      {
        action.process(row - 1, col);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
      int height = lat.getCellHeight();
      if (((int) (height - y)) <= linesSpace)
      {
        action.process(row + 1, col);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
      if (x < linesSpace && y < linesSpace)
      {
        action.process(row - 1, col - 1);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
      if (((int) (width - x)) <= linesSpace && y < linesSpace)
      {
        action.process(row - 1, col + 1);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
      if (x < linesSpace && ((int) (height - y)) <= linesSpace)
      {
        action.process(row + 1, col - 1);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
      if (((int) (width - x)) <= linesSpace && ((int) (height - y)) <= linesSpace)
      {
        action.process(row + 1, col + 1);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
    }
  }
  /// <summary>
  /// Steps cell by cell from the start point's cell to the end point's cell, processing each cell
  /// the segment passes through, and stops early when the action clears its continue flag.
  /// </summary>
  private void visitCells(Line line, CellAction action)
  {
    Lattice lat = action.getLattice();
    int startRow = lat.calculateRow(line.y1);
    int startCol = lat.calculateCol(line.x1);
    int endRow = lat.calculateRow(line.y2);
    int endCol = lat.calculateCol(line.x2);
    action.process(startRow, startCol);
    int dx = line.x2 - line.x1;
    int dy = line.y2 - line.y1;
    int width = lat.getCellWidth();
    int height = lat.getCellHeight();
    while (action.getContinueFlag() && (startRow != endRow || startCol != endCol))
    {
      if (dx > 0)
      {
        // Right edge of the current column; if the line meets that vertical inside the current
        // row, the next cell lies to the right.
        int x = (startCol + 1) * width;
        int y = line.calculateIntersectionWithVertical(x);
        int top = startRow * height;
        if (top <= y && y < top + height)
        {
          action.process(startRow, ++startCol);
          continue;
        }
      }
      if (dx < 0)
      {
        // Last pixel of the previous column, because the current column starts at startCol *
        // width.
        int x = startCol * width - 1;
        int y = line.calculateIntersectionWithVertical(x);
        int top = startRow * height;
        if (top <= y && y < top + height)
        {
          action.process(startRow, --startCol);
          continue;
        }
      }
      if (dy > 0)
      {
        int y = (startRow + 1) * height;
        int x = line.calculateIntersectionWithHorizontal(y);
        int left = startCol * width;
        if (left <= x && x < left + width)
        {
          action.process(++startRow, startCol);
          continue;
        }
      }
      if (dy < 0)
      {
        int y = startRow * height - 1;
        int x = line.calculateIntersectionWithHorizontal(y);
        int left = startCol * width;
        if (left <= x && x < left + width)
        {
          action.process(--startRow, startCol);
          continue;
        }
      }
      // No single-axis step matched, and an axis-parallel segment cannot take the diagonal step
      // below, so it throws LMGR006.
      if (dx == 0 || dy == 0)
      {
        throw new RuntimeException("LMGR006");
      }
      // The line passes through a cell corner, so the walk moves diagonally.
      startCol += dx <= 0 ? -1 : 1;
      startRow += dy <= 0 ? -1 : 1;
      action.process(startRow, startCol);
    }
  }
  /// <summary>
  /// Visits every cell of the bounding box row by row, inclusive at both ends; extended grows the
  /// box by rectanglesSpace on each side. Example: cell size 10, left 5, right 25 and spacing 2
  /// give 3..27, which covers columns 0 to 2.
  /// </summary>
  private void visitCells(Rectangle rectangle, CellAction action, bool extended)
  {
    int top = rectangle.getTop();
    int bottom = rectangle.getBottom();
    int left = rectangle.getLeft();
    int right = rectangle.getRight();
    if (extended)
    {
      top -= rectanglesSpace;
      bottom += rectanglesSpace;
      left -= rectanglesSpace;
      right += rectanglesSpace;
    }
    Lattice lat = action.getLattice();
    int topRow = lat.calculateRow(top);
    int leftCol = lat.calculateCol(left);
    int bottomRow = lat.calculateRow(bottom);
    int rightCol = lat.calculateCol(right);
    for (int i = topRow; i <= bottomRow; i++)
    {
      for (int j = leftCol; j <= rightCol; j++)
      {
        action.process(i, j);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
    }
  }
  /// <summary>
  /// Same walk as for rectangles, padded by iconsSpace.
  /// </summary>
  private void visitCells(GRectangle grect, CellAction action, bool extended)
  {
    int top = grect.getTop();
    int bottom = grect.getBottom();
    int left = grect.getLeft();
    int right = grect.getRight();
    if (extended)
    {
      top -= iconsSpace;
      bottom += iconsSpace;
      left -= iconsSpace;
      right += iconsSpace;
    }
    Lattice lat = action.getLattice();
    int topRow = lat.calculateRow(top);
    int leftCol = lat.calculateCol(left);
    int bottomRow = lat.calculateRow(bottom);
    int rightCol = lat.calculateCol(right);
    for (int i = topRow; i <= bottomRow; i++)
    {
      for (int j = leftCol; j <= rightCol; j++)
      {
        action.process(i, j);
        if (!action.getContinueFlag())
        {
          return;
        }
      }
    }
  }
}
}
