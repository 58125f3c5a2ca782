/*
 * Draws a pattern node as an ellipse with a custom line style, its name label, and an expandable
 * "participants" section. That section lists each participant link's supplier role and supplier
 * name. setParticipants rebuilds the listed text from scratch on every call.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Model.Shapes {
	internal class PatternShape : NamedStereoTopShape
	{
		private MultiTextShape MultiTextShape;
		private ExpandableShape ExpandableShape;

		public PatternShape() : base()
		{
			GeomFigure = new EllipseFigure();
			Style.LineStyle = DashStyle.Custom;
			
			add( NameLabelShape );

			ExpandableShape = new ExpandableShape(false);
			ExpandableShape.AutoExpand = false;
			ExpandableShape.Visible = true;
			ExpandableShape.LabelShape.Style.setFontPT("Arial",7,FontStyle.Regular);
			ExpandableShape.LabelShape.Alignment = TextShape.LEFT_ALIGNMENT;
			ExpandableShape.LabelShape.Text = DPResources.GetString("$pattern_object_participants");
			add(ExpandableShape);

			MultiTextShape = new MultiTextShape ();
			MultiTextShape.Style.setFontPT("Arial",8,FontStyle.Regular);
			
			// The text sits inside the expandable section, so it shows and hides with that
			// section.
			ExpandableShape.addToContent(MultiTextShape);
		}

		public void setParticipants(Entity[] participants)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (Entity part in participants)
			{
				// The separator goes only between entries, so the text has no trailing line break.
				if (sb.Length>0)
					sb.Append("\r\n");

				sb.Append(StringUtils.removeLeadingUnderscore((string)part.getPropertyValue("@supplierRole")));
				sb.Append(':');
				sb.Append(' ');
				ElementEnumeration e = ((Link)part).participants("Supplier");
				if (e.hasMoreElements())
					sb.Append((string)((PropertyMap)e.next()).getPropertyValue("$name"));
			}
			MultiTextShape.Text = sb.ToString();
			ExpandableShape.Visible = true;
		}
	}
}
