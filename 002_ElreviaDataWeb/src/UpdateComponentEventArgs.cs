/*
 * Carries event data that pairs a component with an arbitrary object; both are set in the
 * constructor and are read-only afterwards.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Elrevia.Data.Web
{
//=== UpdateComponentEventArgs ===//

public class UpdateComponentEventArgs : System.EventArgs 
{
    private IComponent         component;
    private Object       eventObject;

    /// <summary>
    /// Neither argument is checked, so either property can be null.
    /// </summary>
    public UpdateComponentEventArgs(IComponent c, Object o) 
    {
        eventObject = o;
        component   = c;
    }

    public Object Object 
    {
        get 
        {
            return eventObject;
        }
    }

    public IComponent Component 
    {
        get 
        {
            return component;
        }
    }

}//=== UpdateComponentEventArgs class ===//

}
