// Stand-in for the IDE's interop window API (Elrevia.Studio.Interop): a plain wrapper that hands
// a Windows Forms control to the hosting environment, which docks it in one of its windows.
using System.Windows.Forms;

namespace Elrevia.Studio.Interop
{
	public interface IInteropWindow
	{
		Control Control { get; }
	}

	public class InteropWindow : IInteropWindow
	{
		private readonly Control control;

		/// <param name="ownsControl">Whether the host disposes the control with its window; this stand-in keeps no window.</param>
		public InteropWindow(Control control, bool ownsControl)
		{
			this.control = control;
		}

		public Control Control { get { return control; } }
	}
}
