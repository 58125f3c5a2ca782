using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldQueue
{
	/// <summary>
	/// The display queue of an environment: the environment activates it, and while active it shows one or all of
	/// its entries when the application is idle. No part built so far puts entries in it.
	/// </summary>
	public abstract class TBoldQueue
	{
		public TBoldQueueDisplayMode DisplayMode;

		protected internal virtual void PerformPreDisplayQueue() { }
		protected internal virtual void DisplayOne() { }
		protected internal virtual void DisplayAll() { }
		public abstract void ActivateDisplayQueue();
		public abstract void DeActivateDisplayQueue();

		public static string ClassName(ClassReference Self) => TObjectHelper.ClassName(Self);
	}
}
