/*
 * Grants line crossings from a fixed budget. Every permitCrossing call counts one attempt,
 * whatever lines it gets, and answers false once the count passes maxCrossings. Both fields are
 * public and start at zero, so with the defaults even the first call is refused.
 */
using com.ms.vjsharp.cor;
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CrossPermitter;")]
	public sealed class CountCrossPermitter : com.tormera.modules.impl.nlayout.alg.legacy.geometry.CrossPermitter
	{
		public int maxCrossings;

		public int crossCounter;

		public bool permitCrossing(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l2)
		{
			int cond;
			// The counter rises on refused calls too. With maxCrossings 2 the answers run true,
			// true, false, false.
			if ((crossCounter += 1) > maxCrossings)
			{
				cond = 0;
			}
			else
			{
				cond = 1;
			}
			return cond != 0;
		}

		public CountCrossPermitter()
		{
			{
				maxCrossings = 0;
				crossCounter = 0;
			}
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
