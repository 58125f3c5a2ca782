/*
 * Draws a guide line across the whole canvas at one coordinate, vertical when orientation is true
 * and horizontal otherwise. It reports an extent only along the axis it marks.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug
{
    public class PaintableLine : Paintable
    {

        private int guide;
        private bool orientation;

        public PaintableLine(int guide, bool orientation)
        {
            this.guide = guide;
            this.orientation = orientation;
        }

        public virtual void paint(java.awt.Graphics g)
        {
            // True draws the line x = guide from y 0 to Int32.MaxValue; false draws y = guide
            // across the same span.
            if (orientation == true)
                g.drawLine(guide, 0, guide, System.Int32.MaxValue);
            else
                g.drawLine(0, guide, System.Int32.MaxValue, guide);
        }

        public virtual int getPaintableXBound()
        {
            // Reports 2 pixels past the guide: a vertical guide at 100 gives an X bound of 102 and
            // a Y bound of 0.
            if (orientation == true)
                return guide + 2;
            return 0;
        }

        public virtual int getPaintableYBound()
        {
            if (orientation != true)
                return guide + 2;
            return 0;
        }
    }
}
