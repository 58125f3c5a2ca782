using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public partial class RubberBandTool
  {
    /// <summary>
    /// Draws the band between the two corners (in any order) and remembers it for
    /// EraseRubberBand.
    /// </summary>
    protected void drawRubberBand(Point anchor, Point corner)
    {
      _selectedRect = Rectangle.FromLTRB(Math.Min(anchor.X, corner.X), Math.Min(anchor.Y, corner.Y),
        Math.Max(anchor.X, corner.X), Math.Max(anchor.Y, corner.Y));
      DrawXORRect(_selectedRect);
    }
  }
}
