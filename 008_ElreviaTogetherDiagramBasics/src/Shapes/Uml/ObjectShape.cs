/*
 * An object node that holds, in a GridBagLayout, a hidden icon node, the stereotype, the name, a
 * "[state]" line and a "{persistence}" line, the last two edited in place. setPropertyValue
 * formats those texts, picks a single or a double rectangle outline and sets the border width. For
 * an icon stereotype it makes the shape transparent, shows the icon node and gives it the matching
 * figure; other properties go to the base shape.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.InplaceEditor;
//open api
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Properties;

namespace Elrevia.Together.DiagramBasics.Shapes.Uml
{
	public class ObjectShape : NamedStereoTopShape
	{
		/// <summary>
		/// constructor
		/// </summary>
		public ObjectShape()
		{
			LayoutManager = new GridBagLayout();

			// The icon node starts hidden; the "@stereotype" case shows it only for one of the six
			// icon stereotypes.
			objShape = new NodeShape();
			objShape.setPreferredSize( new Size(60, 60 ));
			objShape.setMinimumSize( new Size(20, 20));
			objShape.Style.UseDefaultBackColor = true;
			objShape.Visible = false;

			stateShape= new TextShape();
			// State and persistence text is drawn 2 pt smaller than the inherited size.
			stateShape.Style.FontSizeDiffPT = -2;
			stateShape.Alignment = TextShape.CENTER_ALIGNMENT;

			persistShape = new TextShape();
			persistShape.Style.FontSizeDiffPT = -2;
			persistShape.Alignment = TextShape.RIGHT_ALIGNMENT;
            
			add( objShape , new GridBagConstraints( 0, 0, 1, 1, 1,1, 18, 1, 
				new Insets(0,0,0,0), 0, 0));
			add( StereotypeShape, new GridBagConstraints	( 0, 1, 1, 1,1, 0, 11, 2, 
				new Insets(0,0,0,0), 0, 0));
			add( NameLabelShape , new GridBagConstraints	( 0, 2, 1, 1,1, 0, 18, 2, 
				new Insets(0,0,0,0), 0, 0));
			add( stateShape , new GridBagConstraints		( 0, 3, 1, 1,1, 0, 18, 2, 
				new Insets(0,0,0,0), 0, 0));
			add( persistShape , new GridBagConstraints		( 0, 4, 1, 1,1, 0, 18, 2, 
				new Insets(0,0,0,0), 0, 0));

			// The edited property names match the "$persistence" and "$state" cases below.
			IShapeInplace shapeInplace = new PropertyShapeInplace(
				persistShape, "TextField", "$persistence"
				);
			addShapeInplace( shapeInplace );
			shapeInplace = new PropertyShapeInplace( 
				stateShape, "TextField", "$state"
				);
			addShapeInplace( shapeInplace );
		}
        

		public override bool setPropertyValue( string propertyName, string propertyValue )
		{
			string propNewValue;
			switch( propertyName )
			{
				case "$name": 
					NameLabelShape.Text = propertyValue;
					return true;
				case "$state":
					// Non-blank values are bracketed as given, untrimmed: "idle" shows as
					// "[idle]", while null or whitespace clears the line.
					if( propertyValue != null && propertyValue.Trim().Length != 0)
						stateShape.Text = "["+propertyValue+"]";
					else
						stateShape.Text = "";
					return true;
				case "$persistence":
					if( propertyValue != null && propertyValue.Trim().Length != 0)
						persistShape.Text = "{"+propertyValue+"}";
					else
						persistShape.Text = "";
					return true;
				case "$multiple_instance":
					// Null or "0" gives a single rectangle; any other value, such as "1", gives
					// two rectangles.
					if( propertyValue == null || "0".Equals(propertyValue) )
						GeomFigure = new RectangleFigure();
					else
						GeomFigure = new TwoRectanglesFigure();
					changed( 3 );
					return true;
				case "$active":
					// While the shape is transparent the width goes to the icon node's style,
					// otherwise to this shape's; null or "0" means width 1, and anything else 2.
					if( Transparent )
						objShape.Style.BorderWidth = ( propertyValue == null || "0".Equals(propertyValue) ) ? 1:2;
					else
						Style.BorderWidth = ( propertyValue == null || "0".Equals(propertyValue) ) ? 1:2;
					changed( 3 );
					return true;
				case "@stereotype":
					if( propertyValue != null && propertyValue.Trim().Length != 0)
						StereotypeShape.Text = propertyValue;
					else
						StereotypeShape.Text = "";
                    
					// A null value only clears the text: transparency, icon visibility and icon
					// figure stay as they were.
					if( propertyValue != null )
					{
						Transparent = isUmlObjStereo( propertyValue );
						objShape.Visible = Transparent;
                        
						propNewValue = propertyValue;
						// One leading "<<" and one trailing ">>" are stripped, so "<<X>>" becomes
						// "X" and "<<<<X>>" becomes "<<X"; if no constant matches, the icon figure
						// keeps its previous value. The same stripping is repeated in
						// isUmlObjStereo, so the two must change together.
						if( propNewValue.StartsWith("<<") )
							propNewValue = propNewValue.Substring(2);
						if( propNewValue.EndsWith(">>") )
							propNewValue = propNewValue.Substring(0, propNewValue.Length-2);
						if( PropertiesValue.ObjectStereotype.ACTOR.Equals(propNewValue) )
							objShape.GeomFigure = new Node.Figure.Uml.ActorFigure();
						else if( PropertiesValue.ObjectStereotype.BOUNDARY.Equals( propNewValue ) )
							objShape.GeomFigure = new Node.Figure.Uml.BoundaryFigure();
						else if( PropertiesValue.ObjectStereotype.CONTROL.Equals( propNewValue ) )
							objShape.GeomFigure = new Node.Figure.Uml.ControlFigure();
						else if( PropertiesValue.ObjectStereotype.ENTITY.Equals( propNewValue ) )
							objShape.GeomFigure = new Node.Figure.Uml.EntityFigure();
						else if( PropertiesValue.ObjectStereotype.WORKER.Equals( propNewValue ) )
							objShape.GeomFigure = new Node.Figure.Uml.WorkerFigure();
						else if( PropertiesValue.ObjectStereotype.CASEWORKER.Equals( propNewValue ) )
							objShape.GeomFigure = new Node.Figure.Uml.CaseWorkerFigure();
					}
					return true;
			}
			return base.setPropertyValue(propertyName, propertyValue);
		}

		/// <summary>
		/// True when the value, after one leading "&lt;&lt;" and one trailing "&gt;&gt;" are
		/// stripped, equals one of the six object stereotype constants; the only caller passes
		/// non-null values.
		/// </summary>
		private bool isUmlObjStereo( string propertyValue )
		{
			string propNewValue = propertyValue;
			if( propNewValue.StartsWith("<<") )
				propNewValue = propNewValue.Substring(2);
			if( propNewValue.EndsWith(">>") )
				propNewValue = propNewValue.Substring(0, propNewValue.Length-2);
			if( PropertiesValue.ObjectStereotype.ACTOR.Equals(propNewValue) ||
				PropertiesValue.ObjectStereotype.BOUNDARY.Equals( propNewValue ) ||
				PropertiesValue.ObjectStereotype.CONTROL.Equals( propNewValue ) ||
				PropertiesValue.ObjectStereotype.ENTITY.Equals( propNewValue ) ||
				PropertiesValue.ObjectStereotype.WORKER.Equals( propNewValue ) ||
				PropertiesValue.ObjectStereotype.CASEWORKER.Equals( propNewValue )
				)
				return true;
			return false;
		}

		// private register
		TextShape stateShape = null, persistShape = null;
		NodeShape objShape = null;


	}
}
