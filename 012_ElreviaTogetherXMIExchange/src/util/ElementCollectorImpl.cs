/*
 * Holds an ordered list of model entities, optionally rejecting duplicates. It writes them in
 * insertion order through ElementWriter, passing the collector's diagram as context. The
 * uniqueness flag is fixed when the collector is constructed. The constructor that takes only a
 * bool leaves the diagram null.
 */
using System;
namespace Elrevia.Together.XMIExchange.util
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.XMIExchange.elements;
	
	public class ElementCollectorImpl:System.Object, ElementCollector
	{
		/// <summary>
		/// The list is public, so subclasses can add items that are not entities. The write method
		/// below casts every item to Entity.
		/// </summary>
		public java.util.Vector myElements;
		public bool myUnique;
		public XMIDiagram myDiagram;
		
		public ElementCollectorImpl(XMIDiagram diagram)
		{
			myElements = new java.util.Vector();
			myDiagram = diagram;
			myUnique = false;
		}
		
		public ElementCollectorImpl(XMIDiagram diagram, bool unique)
		{
			myElements = new java.util.Vector();
			myDiagram = diagram;
			myUnique = unique;
		}
		
		public ElementCollectorImpl(bool unique)
		{
			myElements = new java.util.Vector();
			myUnique = unique;
		}
		
		public virtual void  addElement(Elrevia.Together.OpenAPI3.Model.Elements.Entity element)
		{
			if (element == null)
			{
				return ;
			}
			
			// The duplicate check uses Vector.contains, which compares by equals and scans the
			// whole list on every add.
			if (myUnique && myElements.contains(element))
			{
				return ;
			}
			
			myElements.addElement(element);
		}
		
		public virtual bool getUnique()
		{
			return myUnique;
		}
		
		public virtual void  write(XMLWriter writer)
		{
			for (int i = 0; i < myElements.size(); i++)
			{
				Diagnostic.print("Collector, element " + i);
				// ElementWriter returns null and writes nothing for deleted entities or
				// unsupported metaclasses. The loop still logs their index.
				ElementWriter.writeElement(writer, ((Elrevia.Together.OpenAPI3.Model.Elements.Entity) myElements.elementAt(i)), myDiagram);
			}
		}
		
		public virtual bool isEmpty()
		{
			return myElements.isEmpty();
		}
		
		public virtual int getCount()
		{
			return myElements.size();
		}
    }
}
