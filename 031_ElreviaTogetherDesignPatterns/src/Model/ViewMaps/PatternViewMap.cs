/*
 * Draws a "Pattern" diagram element with a PatternShape. On each update it copies the element's
 * name and description to the shape. It then rebuilds the participant list from the pattern
 * entity's child entities whose metaclass is "Pattern Link", in enumeration order.
 */
using System;
using System.Collections;
using System.Text;
using Elrevia.Together.DesignPatterns.Model.Shapes;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Model.ViewMaps
{
	using Elrevia.Together.DesignPatterns.Core;
	using Elrevia.Together.OpenAPI3.Diagram;

	internal class PatternViewMap : BaseViewmap
	{
		public PatternViewMap()
		{} 

		protected override IElementShape createShape(IDiagramElement diagel)
		{
            return new PatternShape();
		}

		protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged)
      	{
			shape.setPropertyValue("$name", getLabelText(diagel) );
			shape.setPropertyValue("Description",diagel.getProperty("Description"));
      
			Entity pattern = diagel.ElementEntity;
      
			PatternShape patternShape = shape as PatternShape;
			// A shape that is not a PatternShape gets only its name and description.
			if (patternShape != null)
			{
				IList list= new ArrayList();
				EntityEnumeration e = pattern.childEntities();
				while (e.hasMoreElements())
				{
					Entity p = e.next();
					// Only child links are collected, which matters because setParticipants casts
					// each entry to Link.
					if ("Pattern Link".Equals( (String) p.getPropertyValue("$metaclass") ))
						list.Add(p);
				}
				// The list is copied into an array because setParticipants takes Entity[]. An
				// empty array clears the participant text.
				Entity[] parts = new Entity[list.Count];
				list.CopyTo(parts,0);
				patternShape.setParticipants(parts);
			}

			}

		/// <summary>
		/// Returns the "$name" property as is. A null name yields an empty string because
		/// StringBuilder.Append ignores null.
		/// </summary>
		private string getLabelText(IDiagramElement diagel)
		{
			StringBuilder result = new StringBuilder();
			string name = diagel.getProperty("$name");
			result.Append(name);
			return result.ToString();
		}
	}
}
