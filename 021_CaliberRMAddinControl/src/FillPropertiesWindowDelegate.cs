using System.ComponentModel;

namespace CaliberRMAddin.Control
{
    /// <summary>
    /// Method that will fill the Visual Studio Properties Window
    /// </summary>
    public delegate void FillPropertiesWindowDelegate(ICustomTypeDescriptor propDesc);
}
