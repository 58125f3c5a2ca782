/*
 * A note node whose text lives in a MultiTextShape inside a ScrollableShape, with the "$note_text"
 * property edited in place on the whole shape. A blank note still gets a preferred size big enough
 * for one line of sample text. setPropertyValue maps the name, text-only and URL properties onto
 * the text, transparency and foreground color, and passes every other property to the base shape.
 */
using System.Drawing;

using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Edge;
using Elrevia.Together.DiagramBasics.InplaceEditor;
//open api
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.DiagramBasics.Shapes.Styles;

namespace Elrevia.Together.DiagramBasics.Shapes.Uml
{
	public class NoteShape : WellSizedTopShape
	{
		/// <summary>
		/// constructor
		/// </summary>
		public NoteShape()
		{
			GeomFigure = new NoteFigure();
			textShape = new MultiTextShape(); 
			ScrollableShape sshape = new ScrollableShape(); 
			sshape.addToContent( textShape ) ;
			add( sshape );

			IShapeInplace shapeInplace = new PropertyShapeInplace(
						this, "TextArea", "$note_text"
						);
			addShapeInplace( shapeInplace );
		}
        
		public override Size getPreferredSize(int width)
		{
			Size size = base.getPreferredSize( width );
			// A blank note is measured as a throwaway TextShape holding "1234" at the same pixel
			// font size, and each dimension takes the larger of that and the base size, so an
			// empty note does not shrink below one text line.
			if( textShape != null && textShape.Text.Trim().Length == 0)
			{
				TextShape ts = new TextShape();
				ts.Style.FontSizePX = this.Style.FontSizePX; 
				ts.Text = "1234";
				Size emptyTs = ts.getPreferredSize( width );
				if( emptyTs.Width < size.Width )
					emptyTs.Width = size.Width;
				if( emptyTs.Height < size.Height )
					emptyTs.Height = size.Height;
				return emptyTs;
			}
			return size;
		}


		// private register
		MultiTextShape textShape;

		//setProperty
		private bool isHyperLink = false;
		private Color hyperColor = Color.Empty;
		public override bool setPropertyValue( string propertyName, string propertyValue )
		{
			switch( propertyName )
			{
				case "$name": 
					textShape.Text = propertyValue;
					return true;
				case "text_only":
					// Any non-blank value other than "0" makes the note transparent: "1" or "yes"
					// does, while null, "" or "0" do not.
					Transparent = ( propertyValue != null && propertyValue.Trim().Length != 0 && !"0".Equals( propertyValue ) );
					updateEventCategory( 3 );
					return true;
				case "@url":
					if( propertyValue != null && propertyValue.Trim().Length > 0)
					{
						// The flag keeps a second URL from saving blue as the color to restore.
						if( !isHyperLink )
						{
							isHyperLink = true;
							hyperColor = Style.ForegroundColor;
							Style.ForegroundColor = Color.Blue;
						}
					}
					else
					{
						if( isHyperLink )
						{
							// The restored color is written as the style's own foreground, so it
							// no longer follows the default style even if it did before.
							Style.ForegroundColor = hyperColor;
							isHyperLink = false;
						}
					}
					return true;
			}
			return base.setPropertyValue(propertyName, propertyValue);
		}
	}

}
