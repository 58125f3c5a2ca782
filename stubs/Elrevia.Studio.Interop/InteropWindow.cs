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
		private readonly bool ownsControl;

		/// <param name="ownsControl">True when the window disposes the control with itself.</param>
		public InteropWindow(Control control, bool ownsControl)
		{
			this.control = control;
			this.ownsControl = ownsControl;
		}

		public Control Control { get { return control; } }
		public bool OwnsControl { get { return ownsControl; } }
	}
}
