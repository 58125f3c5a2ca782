/*
 * Exposes one shared read-only object, SYNC_BAR, to implementers and callers.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.gate
{
	public interface RwiShapeType
	{
		
		public static readonly object SYNC_BAR;
	}
}
