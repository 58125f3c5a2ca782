/*
 * Design-time designers that clear a handle's references when the component they point at is
 * removed from the designer. The abstract base attaches its OnComponentRemoved override to the
 * change service's ComponentRemoved event in Initialize and detaches it in Dispose. Each subclass
 * compares the removed component with the references its handle holds and nulls the matching
 * property through DesignUtils.SetPropertyValue, so the change goes through the property
 * descriptor rather than a direct assignment. CurrencyManagerHandleDesigner runs the
 * RootedHandleDesigner checks first, then its own.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Data.Common;
using Elrevia.Eco.Data.Uml;
using Elrevia.Eco;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Handles.Design;
using Elrevia.Eco.Services;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.ObjectSpace;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlCodeAttributes.Design;
using Elrevia.Eco.WinForm;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>Designer for Handles in the Handle.Design
	/// </summary>
	public abstract class HandlesDesigner : ComponentDesigner
	{
        private IComponentChangeService _iComponentChangeService;
        /// <summary>
        /// The stored delegate lets Dispose remove exactly the handler Initialize added; it stays
        /// null when no change service was found.
        /// </summary>
        private ComponentEventHandler _ceHandler;

        internal abstract void OnComponentRemoved(object sender, ComponentEventArgs e);

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // When the host offers no change service, no handler is attached and removal cleanup
            // never runs for this designer.
            _iComponentChangeService = (IComponentChangeService)GetService((typeof(IComponentChangeService)));
            if (null != _iComponentChangeService)
            {
                _ceHandler = new ComponentEventHandler(OnComponentRemoved);
                _iComponentChangeService.ComponentRemoved += _ceHandler;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both must be set, since a handler was only attached when the service existed.
                if ((_ceHandler != null) && (this._iComponentChangeService != null))
                {
                    _iComponentChangeService.ComponentRemoved -= _ceHandler;
                    _ceHandler = null;
                }
            }
            base.Dispose(disposing);
        }

	}

    /// <summary>Designer for RootedHandles in the Handle.Design
    /// </summary>
    public class RootedHandleDesigner : HandlesDesigner
    {
        internal override void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            // This runs for every removal in the designer, not only for components tied to this
            // handle, so each check compares references before clearing anything.
            if ((null != Component) && (null != e.Component))
            {
                RootedHandle h = Component as RootedHandle;
                // For example, deleting the ElementHandle set as this handle's RootHandle sets
                // RootHandle to null, while deleting any other handle leaves it untouched.
                if (e.Component is ElementHandle && h.RootHandle == (ElementHandle)e.Component)
                {
                    DesignUtils.SetPropertyValue(h, "RootHandle", null);
                }
                // This is checked independently of RootHandle, so deleting the OclVariables
                // component clears Variables even when RootHandle stays set.
                if (e.Component is OclVariables && ((ElementHandle)h).Variables == (OclVariables)e.Component)
                {
                    DesignUtils.SetPropertyValue(h, "Variables", null);
                }
            }
        }
    }

    /// <summary>Designer for CurrencyManagerHandle.</summary>
    public class CurrencyManagerHandleDesigner : RootedHandleDesigner
    {
        internal override void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            // The base call first clears RootHandle and Variables, and this override then adds the
            // BindingContext check.
            base.OnComponentRemoved(sender, e);
            if ((null != Component) && (null != e.Component))
            {
                CurrencyManagerHandle h = Component as CurrencyManagerHandle;
                // BindingContext holds a Control here, and deleting that exact control from the
                // designer nulls it.
                if (e.Component is System.Windows.Forms.Control && h.BindingContext == (System.Windows.Forms.Control)e.Component)
                {
                    DesignUtils.SetPropertyValue(h, "BindingContext", null);
                }
            }
        }
    }

    /// <summary>Designer for RootHandle in the Handle.Design</summary>
    public class RootHandleDesigner : HandlesDesigner
    {
        internal override void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            if ((null != Component) && (null != e.Component))
            {
                RootHandle h = Component as RootHandle;
                // Only the Variables reference is compared for this designer.
                if (e.Component is OclVariables && ((ElementHandle)h).Variables == (OclVariables)e.Component)
                {
                    DesignUtils.SetPropertyValue(h, "Variables", null);
                }
            }
        }
    }

    /// <summary>Designer for EcoActionExtenders in the Handle.Design</summary>
    public class EcoActionExtenderDesigner : HandlesDesigner
    {
        internal override void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            if ((null != Component) && (null != e.Component))
            {
                EcoActionExtender h = Component as EcoActionExtender;
                // Only RootHandle is tracked for the action extender, and it is cleared when that
                // handle is deleted.
                if (e.Component is ElementHandle && h.RootHandle == (ElementHandle)e.Component)
                {
                    DesignUtils.SetPropertyValue(h, "RootHandle", null);
                }
            }
        }
    }
}
