/*
 * Holds the drawing settings of a shape (colors, font, border, shadow, opacity, line dash), where
 * each value is either the style's own or, while its UseDefault flag is set and a default style is
 * attached, read from that default style. Setting a color, font, border, shadow, opacity or line
 * value stores it as own, clears its flag and raises StyleChanged. setDefaultStyle can subscribe
 * to the default's StyleChanged, so a change there clears the cached Font and is passed on to this
 * style's listeners. Colors are resolved raw through the WOOpacity properties, and wrapAlpha then
 * applies this style's Opacity once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class AbstractShapeStyle : IShapeStyle
	{
		//life cycle
		public AbstractShapeStyle() {
			// The handler is built once and kept, so setDefaultStyle can detach the very delegate
			// it attached.
			stylechgh = new StyleChangedHandler(onStyleChanged);
		}

		//public methods
		public event StyleChangedHandler StyleChanged;

        /// <summary>
        /// Reads the raw color from the default style while inheriting, or else the own one, then
        /// applies this style's Opacity; the setter makes the color own.
        /// </summary>
        public virtual Color BackgroundColor
		{
			get {
				if( defStyle != null && UseDefaultBackColor ) 
					return wrapAlpha(defStyle.BackgroundColorWOOpacity);
				return wrapAlpha(back);
			}
			set {
				back = value;
				UseDefaultBackColor = false;
				fireStyleChanged();
			}
		}
        
        /// <summary>
        /// Raw color without opacity, read by styles that inherit from this one; they apply their
        /// own Opacity, so alpha is scaled once rather than once per level.
        /// </summary>
        public Color BackgroundColorWOOpacity
        {
            get {
                if( defStyle != null && UseDefaultBackColor) 
                    return defStyle.BackgroundColorWOOpacity;
                return back;
            }
        }

        public virtual Color ForegroundColor
		{
			get {
				if( defStyle != null && UseDefaultForeColor )
					return wrapAlpha(defStyle.ForegroundColorWOOpacity);
				return wrapAlpha(fore);
			}
			set {
				fore = value;
				UseDefaultForeColor = false;
				fireStyleChanged();
			}
		}

        public Color ForegroundColorWOOpacity
        {
            get {
                if( defStyle != null && UseDefaultForeColor )
                    return defStyle.ForegroundColorWOOpacity;
                return fore;
            }
        }

        /// <summary>
        /// Checked in order: the follow-background flag wins and returns BackgroundColor with
        /// opacity already applied, then the inherited selection color, then the own one. Setting a
        /// value turns off both flags.
        /// </summary>
        public virtual Color SelectionBackgroundColor
		{
			get {
				if( UseBackAsSelectionBack )
					return BackgroundColor;
				if( defStyle != null && UseDefaultSBackColor )
					return wrapAlpha(defStyle.SelectionBackgroundColorWOOpacity);
				return wrapAlpha(sback);
			}
			set {
				sback = value;
                UseBackAsSelectionBack  = false;
				UseDefaultSBackColor = false;
				fireStyleChanged();
			}
		}

        public Color SelectionBackgroundColorWOOpacity
        {
            get {
                if( defStyle != null && UseDefaultSBackColor ) 
                    return defStyle.SelectionBackgroundColorWOOpacity;
                return sback;
            }
        }

        public virtual Color SelectionForegroundColor
		{
			get {
				if( UseForeAsSelectionFore )
					return ForegroundColor;
				if( defStyle != null && UseDefaultSForeColor )
					return wrapAlpha(defStyle.SelectionForegroundColorWOOpacity);
				return wrapAlpha(sfore);
			}
			set {
				sfore = value;
                UseForeAsSelectionFore  = false;
				UseDefaultSForeColor = false;
				fireStyleChanged();
			}
		}

        public Color SelectionForegroundColorWOOpacity
        {
            get {
                if( defStyle != null && UseDefaultSForeColor )
                    return defStyle.SelectionForegroundColorWOOpacity;
                return sfore;
            }
        }

		/// <summary>
		/// Each of the three property setters raises StyleChanged, so one call raises it three
		/// times; the size is given in points and stored as pixels.
		/// </summary>
		public virtual void setFontPT( string name, float size, FontStyle style) { 
			FontName = name; FontSizePT = size; FontStyle = style;
			font = null;
		}

		public virtual void setFontPX( string name, float size, FontStyle style ) { 
			FontName = name; FontSizePX = size; FontStyle = style;
			font = null;
		}
        
		/// <summary>
		/// Returns null only while no default style is attached and UseDefaultFont is still true;
		/// otherwise builds a pixel-unit Font from the resolved name, size (diff included) and
		/// style, and caches it until a font setter or a default-style change clears it.
		/// </summary>
		public virtual Font Font
		{
			get {
				if( defStyle == null && UseDefaultFont)
					return null;
				if( font == null )
					font = new Font( FontName, FontSizePX, FontStyle, GraphicsUnit.Pixel );
				return font; 
			}
		}

		public virtual String FontName {
			// Setting the name, size or style clears the cached font.
			set { font_name = value; UseDefaultFont=false; font = null; fireStyleChanged();}
			get { 
				if( defStyle != null && UseDefaultFont )
					return defStyle.FontName;
				return font_name; 
			}		
		}

		public virtual float FontSizePT {
			set { 
				// Points to pixels: 10 pt at a DpiY of 96 gives 10/72*96 = 13.33 px, so font_size
				// always holds pixels.
				font_size = value/72*DEUtil.DpiY; UseDefaultFont=false; font = null;
				fireStyleChanged();
			}
			get { 
				if( defStyle != null && UseDefaultFont ) 
					return defStyle.FontSizePT + fontSizeDiffPX/DEUtil.DpiY*72f;
				// Example: own 12 px, diff -4 px, DpiY 96 gives (12-4)/96*72 = 6 pt.
				return (font_size+fontSizeDiffPX)/DEUtil.DpiY*72f; 
			}
		}

		public virtual float FontSizePX {
			set { font_size = value; UseDefaultFont=false;font = null;fireStyleChanged();}
			get { 
				// The default's FontSizePX already carries that style's own diff, so along a chain
				// of default styles every level's diff adds up.
				if( defStyle != null && UseDefaultFont )
					return defStyle.FontSizePX + fontSizeDiffPX;
				return font_size+fontSizeDiffPX; 
			}
		}

		public virtual FontStyle FontStyle {
			set { font_style = value;useDefaultFontStyle=false;font = null;fireStyleChanged();}
			// Uses its own flag, not UseDefaultFont, so the style can be inherited while name and
			// size are own, or the other way round.
			get { 
				if( defStyle != null && useDefaultFontStyle )
					return defStyle.FontStyle; 
				return font_style; 
			}
		}

		public virtual void updateStyle( FontStyle style, bool toAdd ) {
			// While the style is still inherited, the inherited style becomes the start value, so the
			// add or remove below acts on it.
			if( useDefaultFontStyle ) 
				FontStyle = FontStyle;
			if( toAdd )
				FontStyle = FontStyle | style;
			else
				FontStyle = FontStyle & ~style;
		}

		/// <summary>
		/// Border, shadow, opacity and line values follow one pattern: the setter makes the value
		/// own and notifies, and the getter reads the default's value while the flag is set.
		/// </summary>
		public virtual bool NeedDrawBorder {
			set {borderNeeded = value; UseDefaultNeedDrawBorder=false;fireStyleChanged();}
			get {
				if( defStyle != null && UseDefaultNeedDrawBorder)
					return defStyle.NeedDrawBorder;
				return borderNeeded;
			}
		}           
		public virtual float BorderWidth {
			set {borderWidth = value; UseDefaultBorderWidth = false; fireStyleChanged();}
			get {
				if( defStyle != null && UseDefaultBorderWidth)
					return defStyle.BorderWidth;
				return borderWidth;
			}
		}
		public virtual bool NeedDropShadow {
			set {shadowNeeded = value; UseDefaultNeedDropShadow = false; fireStyleChanged();}
			get {
				if( defStyle != null && UseDefaultNeedDropShadow)
					return defStyle.NeedDropShadow;
				return shadowNeeded;
			}
		}           
		public virtual int ShadowDistance {
			set {shadowDistance = value; UseDefaultShadowDistance = false; fireStyleChanged();}
			get {
				if( defStyle != null && UseDefaultShadowDistance)
					return defStyle.ShadowDistance;
				return shadowDistance;
			}
		}
		/// <summary>
		/// Opacity also scales the shadow alpha: alpha 70 at Opacity 0.5 gives 35.
		/// </summary>
		public virtual Color ShadowColor {
			set {shadowColor = value; UseDefaultShadowColor = false; fireStyleChanged();}
			get {
				if( defStyle != null && UseDefaultShadowColor)
					return wrapAlpha( defStyle.ShadowColorWOOpacity );
				return wrapAlpha(shadowColor);
			}
		}

        public Color ShadowColorWOOpacity
        {
            get {
                if( defStyle != null && UseDefaultShadowColor)
                    return defStyle.ShadowColorWOOpacity;
                return shadowColor;
            }
        }

		public virtual float Opacity {
			set {
				opacity = value;
				// Clamped to 0..1: 1.5 is stored as 1, and -0.2 as 0.
				if( opacity > 1 ) opacity = 1;
				if( opacity < 0 ) opacity = 0;
				UseDefaultOpacity = false; 
				fireStyleChanged();
			}
			get {
				if( defStyle != null && UseDefaultOpacity)
					return defStyle.Opacity;
				return opacity;
			}
		}

		public virtual DashStyle LineStyle {
			set {
				lineStyle = value;
				UseDefaultLineStyle = false;
				fireStyleChanged();
			}
			get {
				if( defStyle != null && UseDefaultLineStyle)
					return defStyle.LineStyle;
				return lineStyle;
			}
		}

		/// <summary>
		/// The array is stored and returned by reference, so editing its elements changes the
		/// pattern without a StyleChanged event.
		/// </summary>
		public virtual float[] LinePattern {
			set {
				linePattern = value;
				UseDefaultLinePattern = false;
				fireStyleChanged();
			}
			get {
				if( defStyle != null && UseDefaultLinePattern)
					return defStyle.LinePattern;
				return linePattern;
			}
		}
		
		/// <summary>
		/// Write-only offset added to the font size in the size getters; it neither clears the
		/// cached font nor raises StyleChanged.
		/// </summary>
		public virtual float FontSizeDiffPX{
			set {fontSizeDiffPX = value;}
		}

		/// <summary>
		/// Converted to pixels like FontSizePT: -3 pt at a DpiY of 96 gives -4 px.
		/// </summary>
		public virtual float FontSizeDiffPT{
			set {fontSizeDiffPX = value/72*DEUtil.DpiY;}
		}

        /// <summary>
        /// True by default, so selection colors follow the normal ones until a selection color is
        /// set; changing the flag raises no event.
        /// </summary>
        public bool UseBackAsSelectionBack
        {
            get { return useBackAsSelectBack; }
            set {
                useBackAsSelectBack = value;
            }
        }
        public bool UseForeAsSelectionFore
        {
            get { return useForeAsSelectFore; }
            set 
			{
                useForeAsSelectFore = value;
            }
        }

        //3rd and open API field
        public bool UseDefaultFont { get {return useDefaultFont;} set {useDefaultFont = value;} }
        /// <summary>
        /// Each of these flags, while true and a default style is attached, makes its getter read
        /// the default's value; setting a flag raises no StyleChanged and does not clear the cached
        /// font.
        /// </summary>
        public bool UseDefaultBackColor { get {return useDefaultBackColor;} set {useDefaultBackColor = value;} }
        public bool UseDefaultForeColor { get {return useDefaultForeColor;} set {useDefaultForeColor = value;} }
        public bool UseDefaultSBackColor { get {return useDefaultSBackColor;} set {useDefaultSBackColor = value;} }
        public bool UseDefaultSForeColor { get {return useDefaultSForeColor;} set {useDefaultSForeColor = value;} }
        public bool UseDefaultNeedDrawBorder { get {return useDefaultNeedDrawBorder;} set {useDefaultNeedDrawBorder = value;} }
        public bool UseDefaultBorderWidth { get {return useDefaultBorderWidth;} set {useDefaultBorderWidth = value;} }
        public bool UseDefaultNeedDropShadow { get {return useDefaultNeedDropShadow;} set {useDefaultNeedDropShadow = value;} }
        public bool UseDefaultShadowDistance { get {return useDefaultShadowDistance;} set {useDefaultShadowDistance = value;} }
        public bool UseDefaultShadowColor { get {return useDefaultShadowColor;} set {useDefaultShadowColor = value;} }
        public bool UseDefaultOpacity { get {return useDefaultOpacity;} set {useDefaultOpacity = value;} }
        public bool UseDefaultLineStyle { get {return useDefaultLineStyle;} set {useDefaultLineStyle = value;} }
        public bool UseDefaultLinePattern { get {return useDefaultLinePattern;} set {useDefaultLinePattern = value;} }

		//internal methods
		protected void fireStyleChanged() {
			// The event field is null while nothing is subscribed, so it is checked first.
			if( StyleChanged != null )
				StyleChanged();
		}
        
		/// <summary>
		/// Detaches from the previous default before replacing it, so that default's changes stop
		/// reaching this style. The cached font is dropped because name and size may now resolve
		/// differently. With subscribe true the new style must be non-null; it is attached and
		/// listeners are notified at once, while with subscribe false no event is raised.
		/// </summary>
		public virtual void setDefaultStyle(IShapeStyle style, bool subscribe) {
			if( defStyle != null )
				defStyle.StyleChanged -= stylechgh;
			defStyle = style;
			font = null;
			if( subscribe ){
				defStyle.StyleChanged += stylechgh;
				onStyleChanged();
			}
		}
		
		/// <summary>
		/// Runs when the default style changes: it drops the cached font, since inherited font
		/// values may differ, and passes the event on, which also reaches styles that use this one
		/// as their default.
		/// </summary>
		private void onStyleChanged() {
			font = null;
			fireStyleChanged();
		}

		private Color wrapAlpha(Color color){
			// Scales the color's own alpha by Opacity: alpha 255 at Opacity 0.5 gives (int)127.5 =
			// 127.
			int alpha = (int)(color.A*Opacity);
			return Color.FromArgb(alpha, color);
		}

		//fields
		private StyleChangedHandler stylechgh;
		private Font font;

        private IShapeStyle defStyle = null;

		private string font_name = "Arial";
		private float font_size = 12f;
		private FontStyle font_style;
        private bool useDefaultFontStyle = true;
	    private bool borderNeeded;
		private float borderWidth;
		private bool shadowNeeded;
		private int shadowDistance;
		private Color shadowColor;
		private float opacity = 1.0f;
		private DashStyle lineStyle;
		private float[] linePattern = {10, 10};

		private bool useDefaultFont = true;//otherwise use default'sown
		private bool useDefaultBackColor = true;
		private bool useDefaultForeColor = true;
        private bool useDefaultSBackColor = true;
        private bool useDefaultSForeColor = true;
        private bool useBackAsSelectBack = true;
        private bool useForeAsSelectFore = true;
        private bool useDefaultNeedDrawBorder = true;
        private bool useDefaultBorderWidth = true;
        private bool useDefaultNeedDropShadow = true;
        private bool useDefaultShadowDistance = true;
        private bool useDefaultShadowColor = true;
        private bool useDefaultOpacity = true;
        private bool useDefaultLineStyle = true;
        private bool useDefaultLinePattern = true;


		private float fontSizeDiffPX;//size of font = this.font_size + fontsizeDiffPX;

		/// <summary>
		/// Unset colors are default(Color), whose alpha is 0, so with no default style they draw
		/// fully transparent.
		/// </summary>
		private Color back;
		private Color fore;
		private Color sback;
		private Color sfore;
	}
}
