/*
 * Turns a diagram entity into an XMIDiagram by matching its metaclass string. The match also picks
 * the kind argument for the constructor. Interaction diagrams use "CollaborationDiagram" or
 * "SequenceDiagram" depending on their ViewType property, component diagrams use "ModuleDiagram",
 * and every other supported type uses an empty string. Only class and package diagrams get an ID
 * set here, taken from XMI11Export.getElementID. An unknown metaclass, or an interaction diagram
 * whose ViewType is unrecognised, returns null and logs a failure.
 */
using System;
namespace Elrevia.Together.XMIExchange.util
{
	
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.XMIExchange.elements;
	
	public class DiagramFactory
	{
		public static XMIDiagram createDiagram(XMLWriter writer, Entity rwiDiagram)
		{
			if (rwiDiagram == null)
			{
				// Returns null immediately, without logging anything.
				return null;
			}
			System.String type = rwiDiagram.getUniqueName().getMetaclass();
			XMIDiagram diagram = null;
			
			// These are independent if statements rather than else-if. A metaclass string can
			// equal at most one of the literals, so at most one branch assigns the diagram.
			if (type.Equals("Class Diagram"))
			{
				Diagnostic.print("Writing class diagram");
				diagram = new XMIDiagram(writer, rwiDiagram, "");
				diagram.setId(XMI11Export.getElementID(rwiDiagram));
			}
			
			if (type.Equals("Package Diagram"))
			{
				Diagnostic.print("Writing package diagram");
				diagram = new XMIDiagram(writer, rwiDiagram, "");
				diagram.setId(XMI11Export.getElementID(rwiDiagram));
			}
			
			// Use case diagrams, and every branch below, get no explicit ID from this method.
			if (type.Equals("Use Case Diagram"))
			{
				Diagnostic.print("Writing usecase diagram");
				diagram = new XMIDiagram(writer, rwiDiagram, "");
			}
			
			if (type.Equals("Interaction Diagram"))
			{
				// A missing ViewType (null) is treated as a collaboration diagram. Any other
				// unrecognised value leaves diagram null.
				System.String viewType = rwiDiagram.getPropertyValue("ViewType");
				
				if ("Collaboration".Equals(viewType))
				{
					Diagnostic.print("Writing collaboration diagram");
					diagram = new XMIDiagram(writer, rwiDiagram, "CollaborationDiagram");
					Diagnostic.print("Writing collaboration diagram done");
				}
				else if ("Sequence".Equals(viewType))
				{
					Diagnostic.print("Writing sequence diagram");
					diagram = new XMIDiagram(writer, rwiDiagram, "SequenceDiagram");
					Diagnostic.print("Writing sequence diagram done");
				}
				else if (viewType == null)
				{
					Diagnostic.print("Writing collaboration diagram");
					diagram = new XMIDiagram(writer, rwiDiagram, "CollaborationDiagram");
					Diagnostic.print("Writing collaboration diagram done");
				}
			}
			
			// State and activity diagrams share a single constructor call with an empty kind.
			if (type.Equals("State Diagram") || type.Equals("Activity Diagram"))
			{
				Diagnostic.print("Writing statechart or activity diagram");
				diagram = new XMIDiagram(writer, rwiDiagram, "");
				Diagnostic.print("Writing statechart diagram done");
			}
			
			if (type.Equals("Component Diagram"))
			{
				Diagnostic.print("Writing Component diagram");
				diagram = new XMIDiagram(writer, rwiDiagram, "ModuleDiagram");
				Diagnostic.print("Writing Component diagram done.");
			}
			
			if (type.Equals("Deployment Diagram"))
			{
				Diagnostic.print("Writing Deployment diagram");
				diagram = new XMIDiagram(writer, rwiDiagram, "");
				Diagnostic.print("Writing Deployment diagram done.");
			}
			
			// Records the runtime class that was created, or the failure, which makes unsupported
			// metaclasses visible in the debug log.
			if (diagram != null)
			{
				Diagnostic.print("Diagram " + diagram.GetType().FullName + " created");
			}
			else
			{
				Diagnostic.print("Failed to create diagram");
			}
			return diagram;
		}
    }
}
