/*
 * Signals that a route hit an existing element, carrying the objects behind both elements and a
 * Conflict built from them.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[JavaFlags(0x30)]
	public sealed class RelayoutException : java.lang.Exception
	{
		public object obj;

		public object reason;

		/// <summary>
		/// Built from the same two elements, in the same order as the constructor's arguments.
		/// </summary>
		public Conflict myConflict;

		public RelayoutException(Element e, Element reason)
		{
			obj = e.getObject();
			this.reason = reason.getObject();
			myConflict = new Conflict(e, reason);
		}

		[JavaFlags(0x408004)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public new object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
