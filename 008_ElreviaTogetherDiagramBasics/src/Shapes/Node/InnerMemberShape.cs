/*
 * Text shape for an inner element of a node, given the inner-element style. It can attach an
 * in-place text editor bound to "$name". setPropertyValue maps named property values onto its text
 * and its style colors. Shortcut and Locked always read false and ignore any value set.
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Utils;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public class InnerMemberShape: TextShape, IElementNodeShape
{
    public InnerMemberShape(Boolean addDefaultInplace)
    {
        Style = StyleFactory.Instance.createInnerElementStyle();
        if (addDefaultInplace)
        {
            IShapeInplace shapeInplace = new PropertyShapeInplace(this, "TextField", "$name");
            this.addShapeInplace(shapeInplace);
        }
    }

    /// <summary>
    /// Always returns null, so this shape exposes no element container.
    /// </summary>
    public IElementShapeContainer ElementShapeContainer
    {
        get
        {
            return null;
        }
    }
    
    /// <summary>
    /// Returns true for the four handled names and false for any other name, which leaves the shape
    /// unchanged.
    /// </summary>
    public virtual bool setPropertyValue(string propertyName, string propertyValue)
    {
        switch (propertyName)
        {
        case "$name":
            Text = propertyValue;
            break;
        case "background_color":
            // A null or empty color value leaves the current color in place.
            if (propertyValue != null && propertyValue.Length != 0)
            {
                Color backColor = ColorUtils.getColorFromString(propertyValue);
                Style.BackgroundColor = backColor;
            }
            break;
        case "foreground_color":
            if (propertyValue != null && propertyValue.Length != 0)
            {
                Color foreColor = ColorUtils.getColorFromString(propertyValue);
                Style.ForegroundColor = foreColor;
            }
            break;
        case "@url":
            // A non-blank URL turns the text blue. A blank or null URL switches the shape back to
            // the style's default foreground color.
            if (propertyValue != null && propertyValue.Trim().Length > 0)
            {
                Style.ForegroundColor = Color.Blue;
            }
            else
            {
                Style.UseDefaultForeColor = true;
            }
            break;
        default:
            return false;
        }
        return true;
    }
    
    public virtual Boolean Shortcut
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    public virtual Boolean Locked
    {
        get
        {
            return false;
        }
        set
        {
        }
    }
}
}
