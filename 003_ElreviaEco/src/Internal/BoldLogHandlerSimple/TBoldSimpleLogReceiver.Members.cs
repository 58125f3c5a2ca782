/*
 * Routes the receiver's ILogReceiver property setters to its own set_ methods, beside the string
 * bag it holds.
 */
using System.Collections.Specialized;
using Elrevia.Eco.Logging;

namespace Elrevia.Eco.Internal.BoldLogHandlerSimple
{
	public partial class TBoldSimpleLogReceiver
	{
		internal StringCollection bag;

		int ILogReceiver.Progress { set => set_Progress(value); }
		int ILogReceiver.ProgressMax { set => set_ProgressMax(value); }
		string ILogReceiver.LogHeader { set => set_LogHeader(value); }

		public partial class yq
		{
			public static yq cax;
		}
	}

	public class Unit
	{
		static Unit()
		{
			// Makes sure the Delphi system unit's static constructor has run when this unit is
			// first initialized.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		}
	}
}
