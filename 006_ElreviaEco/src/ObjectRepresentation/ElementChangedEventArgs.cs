using System;

namespace Elrevia.Eco.ObjectRepresentation
{
	#region ElementChangedEventArgs

  /// <summary>
  /// Used for ElementChanging and ElementChanged events. This event happens each time
  /// that an object is modified. 
  /// It is not advised to modify the object that is 
  /// changing within the event method.
  /// </summary>
	public class ElementChangedEventArgs : EventArgs
	{
    // Element that is changing or has changed.
    private IElement element;

    /// <summary>
    /// Element that is currently changing or has changed.
    /// </summary>
    public IElement Element
    {
      get { return this.element; }
    }

    /// <summary>
    /// Constructor for an ElementChangedEventArgument.
    /// </summary>
		public ElementChangedEventArgs(IElement element)
		{
      this.element = element;
		}
	}
	#endregion
}
