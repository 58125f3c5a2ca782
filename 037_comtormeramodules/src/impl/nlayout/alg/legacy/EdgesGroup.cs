/*
 * An EdgeBase that bundles several Edge objects in myEdges. The array starts null and must be
 * filled before IconSpacing reads it.
 */
using com.ms.vjsharp.cor;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public sealed class EdgesGroup : EdgeBase
	{
		public int id;

		public Edge[] myEdges;

		public int mostLeft;

		public int mostRight;

		public EdgesGroup()
		{
			myEdges = null;
		}
	}
}
