using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elrevia.Studio.ToolsAPI;

// The IDE's part that the design job plays: its service, its type resolution, the property grid and the user at the
// dialogs. 005's tests build this file too.
static partial class Design
{
    internal class Service : IOTAService
    {
        public string BaseRegistryKey { get; set; } = @"Software\Elrevia\BDS\4.0";
        public string BinDirectory => AppDomain.CurrentDomain.BaseDirectory;
        public event FileNotificationHandler FileNotification;
        public void Notify(OTAFileNotification code, string file) => FileNotification?.Invoke(this, new FileNotificationEventArgs(code, file));
    }

    // The IDE's type resolution: the types of the project's assembly (here, the one this file is built into).
    internal class TypeResolution : ITypeResolutionService
    {
        public Type GetType(string name) => GetType(name, false, false);
        public Type GetType(string name, bool throwOnError) => GetType(name, throwOnError, false);
        public Type GetType(string name, bool throwOnError, bool ignoreCase) => typeof(Design).Assembly.GetType(name, throwOnError, ignoreCase) ?? Type.GetType(name, throwOnError, ignoreCase);
        public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name) => GetAssembly(name, false);
        public System.Reflection.Assembly GetAssembly(System.Reflection.AssemblyName name, bool throwOnError) => System.Reflection.Assembly.Load(name);
        public string GetPathOfAssembly(System.Reflection.AssemblyName name) => GetAssembly(name).Location;
        public void ReferenceAssembly(System.Reflection.AssemblyName name) { }
    }

    // The property grid's part: the context of a property being edited (counting the changes it reports), its editor
    // service, and the edit through the property's editor.
    internal class Context : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        readonly IComponent component;
        public Context(IComponent component, string property) { this.component = component; PropertyDescriptor = TypeDescriptor.GetProperties(component)[property]; }
        public IContainer Container => component.Site.Container;
        public object Instance => component;
        public PropertyDescriptor PropertyDescriptor { get; }
        public int Changed;
        public bool OnComponentChanging() { ChangeService.OnComponentChanging(component, PropertyDescriptor); return true; }
        public void OnComponentChanged() { Changed++; ChangeService.OnComponentChanged(component, PropertyDescriptor, null, null); }
        IComponentChangeService ChangeService => (IComponentChangeService)GetService(typeof(IComponentChangeService));
        public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : component.Site.GetService(serviceType);
        public void CloseDropDown() { }
        public void DropDownControl(Control control) { }
        public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();
        public object Edit(object value) => ((UITypeEditor)PropertyDescriptor.GetEditor(typeof(UITypeEditor))).EditValue(this, this, value);
    }

    // The user at a dialog: once it is open, acts on it and presses its OK (or Cancel) button.
    internal static void User<T>(Action<T> act, bool ok = true) where T : Form
    {
        EventHandler idle = null;
        idle = delegate
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (form == null || !form.Visible) return;
            Application.Idle -= idle;
            act(form);
            IButtonControl button = ok ? form.AcceptButton : form.CancelButton;
            // Mono disables a form in its own modal loop when it was shown and hidden before (as the evolution form
            // is): there the user's button gives the form the button's result, as the click would.
            if (((Control)button).CanSelect)
                button.PerformClick();
            else
                form.DialogResult = button.DialogResult;
        };
        Application.Idle += idle;
    }
}
