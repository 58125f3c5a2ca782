/*
 * COM-visible contract that hands out the requirement tree window and accepts its host.
 */
using System.Runtime.InteropServices;
using Elrevia.Studio.Interop;

namespace Elrevia.Studio.Caliber
{
	[ComVisible(true) ]
	public interface IRMControl
	{
		IInteropWindow GetRMControl();
        void SetHost(IRMControlHost host);
	}
}
