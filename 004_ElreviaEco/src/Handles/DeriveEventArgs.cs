namespace Elrevia.Eco.Handles
{
    /// <summary>
    /// Signature for handlers that receive a DeriveEventArgs.
    /// </summary>
    public delegate void DeriveEventHandler(object sender, DeriveEventArgs e);

    /// <summary>The arguments of a DeriveEventHandler (nothing raises one).</summary>
    public class DeriveEventArgs : System.EventArgs
    {
    }
}
