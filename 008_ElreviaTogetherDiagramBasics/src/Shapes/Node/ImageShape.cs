/*
 * Node shape that shows a bitmap loaded by resource name. Each size query returns the explicitly
 * set size if there is one, otherwise the image size plus a one-pixel margin on each side, or an
 * empty size when there is no image.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public class ImageShape: NodeShape
{
    private Bitmap image = null;
    
    public ImageShape(string resName)
    {
        image = ResManager.CoreResourceProvider().GetBitmap(resName);
    }

    /// <summary>
    /// For example, a 16x16 image with no explicit minimum size gives 18x18.
    /// </summary>
    public override Size getMinimumSize(int width)
    {
        if (minimumSize.IsEmpty)
        {
            if (image == null)
            {
                return Size.Empty;
            }
            return new Size(image.Width + 2, image.Height + 2);
        }
        return minimumSize;
    }

    public override Size getPreferredSize(int width)
    {
        if (preferredSize.IsEmpty)
        {
            if (image == null)
            {
                return Size.Empty;
            }
            return new Size(image.Width + 2, image.Height + 2);
        }
        return preferredSize;
    }
    
    public override Size getMaximumSize(int width)
    {
        if (maximumSize.IsEmpty)
        {
            if (image == null)
            {
                return Size.Empty;
            }
            return new Size(image.Width + 2, image.Height + 2);
        }
        return maximumSize;
    }

    protected override void paintSelf(IDiagramGraphics g)
    {
        base.paintSelf(g);
        // The offset of 1 places the image inside the one-pixel margin that the size methods add.
        g.DrawImage(image, Location.X + 1, Location.Y + 1);
    }
}
}
