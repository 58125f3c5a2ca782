/*
 * Read-only shared colors for the debug painters; PaintableEdge and PaintableVertex switch to
 * DARK_GRAY while drawing and then restore the graphics context's earlier color.
 */
namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug
{
	public class Const
	{
		public static readonly java.awt.Color ORANGE;
		public static readonly java.awt.Color DARK_GRAY;
		public static readonly java.awt.Color LIGHT_GREEN;
		public static readonly java.awt.Color PURPLE;
		
		public static readonly java.awt.Color BACKGROUND_1;
		public static readonly java.awt.Color BACKGROUND_2;
		public static readonly java.awt.Color BACKGROUND_3;
		public static readonly java.awt.Color BACKGROUND_4;
	}
}
