/*
 * COM-visible IUnknown callback interface that passes one text string into the IDE.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Studio.Caliber
{
	[ComVisible(true) ]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRMControlIDECallback
	{
		void DoSomethingInTheIDE(string someTextToPass);
	}
}
