/*
 * Holds shared defaults: a vertex size of 20 by 30, with resizing allowed.
 */
namespace  com.tormera.modules.impl.nlayout
{
	public abstract class CommonLayoutOptions
	{
		public const int DEFAULT_VERTEX_WIDTH = 20;
		public const int DEFAULT_VERTEX_HEIGHT = 30;
		public const bool VERTEX_RESIZE_AVAILABLE = true;
	}
}
