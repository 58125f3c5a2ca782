namespace CaliberRMAddin.Control
{
    /// <summary>
    /// Sets the status bar on IDE
    /// </summary>
    public delegate void SetStatusBarTextDelegate(string text);
}
