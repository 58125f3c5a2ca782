using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    public partial class ScrollHandle
    {
        /// <summary>
        /// Lays out the bar: the up and down buttons at its ends, the track between them, and in
        /// the track the knob, placed and sized by the content's offset and the viewport's share
        /// of the content (factor is track pixels per content pixel).
        /// </summary>
        protected void computeRects()
        {
            fDisplayBox = DisplayBox;
            upButton = new Rectangle(fDisplayBox.X, fDisplayBox.Y, SCROLL_BT_WIDTH, SCROLL_BT_HEIGHT);
            downButton = new Rectangle(fDisplayBox.X, fDisplayBox.Bottom - SCROLL_BT_HEIGHT, SCROLL_BT_WIDTH, SCROLL_BT_HEIGHT);
            int track = Math.Max(0, downButton.Y - upButton.Bottom);
            factor = (float)track / Math.Max(1, SOwner.ContentBox.Height);
            int knobHeight = Math.Min(track, Math.Max(SCROLL_BT_HEIGHT, (int)(SOwner.ViewPort.Height * factor)));
            int knobY = Math.Min(upButton.Bottom + (int)(SOwner.Offset * factor), downButton.Y - knobHeight);
            knobButton = new Rectangle(fDisplayBox.X, knobY, SCROLL_BT_WIDTH, knobHeight);
            aboveKnob = new Rectangle(fDisplayBox.X, upButton.Bottom, SCROLL_BT_WIDTH, knobY - upButton.Bottom);
            belowKnob = new Rectangle(fDisplayBox.X, knobButton.Bottom, SCROLL_BT_WIDTH, downButton.Y - knobButton.Bottom);
        }
    }
}
