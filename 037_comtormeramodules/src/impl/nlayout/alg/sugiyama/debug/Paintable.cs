using System;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug
{
	/// <summary>This interface must be implemented by any class that wish to be used with
	/// PaintableViewPort.
	/// 
	/// 
	/// </summary>
	/// <seealso cref="com.tormera.modules.impl.nlayout.alg.sugiyama.debug.PaintableViewPort">
	/// 
	/// </seealso>
	public interface Paintable
	{
		/// <summary>
		/// The bounds tell a viewport how much area the paint call covers.
		/// </summary>
		void  paint(java.awt.Graphics g);
		
		System.Int32 getPaintableXBound();
		System.Int32 getPaintableYBound();
	}
}
