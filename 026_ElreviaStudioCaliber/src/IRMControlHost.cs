/*
 * COM callback that lets the hosted control push status-line text to its host.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Elrevia.Studio.Caliber
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRMControlHost
	{
		void SetStatusLine(string text);
	}
}
