namespace CaliberRMAddin.Control
{
    /// <summary>
    /// Method that will clear the Visual Studio Properties Window
    /// </summary>
    public delegate void ClearPropertiesWindowDelegate();
}
