// Stand-in for the J# runtime's java.awt geometry (vjslib): Point, Dimension and Rectangle with
// Java's integer semantics, and the drawing classes (Graphics, Color, Font) that the layouts only
// hand on; no renderer stands behind Graphics.
using System;

namespace java.awt
{
    public class Point : java.lang.Cloneable
    {
        public int x;
        public int y;

        public Point(int x, int y) { this.x = x; this.y = y; }
        public Point(Point p) { x = p.x; y = p.y; }

        public void setLocation(Point p) { x = p.x; y = p.y; }
        public void setLocation(int x, int y) { this.x = x; this.y = y; }
        public void translate(int dx, int dy) { x += dx; y += dy; }
        public override bool Equals(object o) { return o is Point p && p.x == x && p.y == y; }
        public override int GetHashCode() { return unchecked(x * 31 + y); }
        public override string ToString() { return "java.awt.Point[x=" + x + ",y=" + y + "]"; }
    }

    public class Dimension : java.lang.Cloneable
    {
        public int width;
        public int height;

        public Dimension(int width, int height) { this.width = width; this.height = height; }
        public Dimension(Dimension d) { width = d.width; height = d.height; }

        public override bool Equals(object o) { return o is Dimension d && d.width == width && d.height == height; }
        public override int GetHashCode() { return unchecked(width * 31 + height); }
        public override string ToString() { return "java.awt.Dimension[width=" + width + ",height=" + height + "]"; }
    }

    /// <summary>Java's rectangle: add stretches it over a point.</summary>
    public class Rectangle : java.lang.Cloneable
    {
        public int x;
        public int y;
        public int width;
        public int height;

        public Rectangle() { }
        public Rectangle(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rectangle(Point p, Dimension d) : this(p.x, p.y, d.width, d.height) { }
        public Rectangle(Rectangle r) : this(r.x, r.y, r.width, r.height) { }

        public Rectangle getBounds() { return new Rectangle(x, y, width, height); }
        public Point getLocation() { return new Point(x, y); }
        public Dimension getSize() { return new Dimension(width, height); }
        public void setBounds(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public void setLocation(int x, int y) { this.x = x; this.y = y; }
        public void setSize(int width, int height) { this.width = width; this.height = height; }
        public void translate(int dx, int dy) { x += dx; y += dy; }
        public void add(int px, int py)
        {
            int x1 = System.Math.Min(x, px), y1 = System.Math.Min(y, py);
            int x2 = System.Math.Max(x + width, px), y2 = System.Math.Max(y + height, py);
            setBounds(x1, y1, x2 - x1, y2 - y1);
        }

        public void add(Point p) { add(p.x, p.y); }
        public override bool Equals(object o) { return o is Rectangle r && r.x == x && r.y == y && r.width == width && r.height == height; }
        public override int GetHashCode() { return unchecked(((x * 31 + y) * 31 + width) * 31 + height); }
        public override string ToString() { return "java.awt.Rectangle[x=" + x + ",y=" + y + ",width=" + width + ",height=" + height + "]"; }
    }

    public class Color
    {
        public static readonly Color red = new Color(255, 0, 0);
        public static readonly Color blue = new Color(0, 0, 255);
        private readonly int rgb;

        public Color(int r, int g, int b) { rgb = (255 << 24) | ((r & 255) << 16) | ((g & 255) << 8) | (b & 255); }

        public override bool Equals(object o) { return o is Color c && c.rgb == rgb; }
        public override int GetHashCode() { return rgb; }
    }

    /// <summary>Only handed on to a Graphics; nothing reads it back.</summary>
    public class Font
    {
        /// <summary>
        /// The name, style and size are dropped here, whereas java.awt.Font keeps them and returns
        /// them from getName, getStyle and getSize.
        /// </summary>
        public Font(string name, int style, int size) { }
    }

    /// <summary>A drawing surface; the host that paints is not here, so subclasses decide what drawing does.</summary>
    public abstract class Graphics
    {
        public abstract Color getColor();
        public abstract void setColor(Color c);
        public abstract Font getFont();
        public abstract void setFont(Font f);
        public abstract void drawLine(int x1, int y1, int x2, int y2);
        public abstract void drawRect(int x, int y, int width, int height);
        public abstract void fillOval(int x, int y, int width, int height);
        public abstract void drawString(string s, int x, int y);
    }
}
