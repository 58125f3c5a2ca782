/*
 * Carries diagram elements between the two passes by pairing each one with its diagram. Pass 1
 * stores the diagram and a new XMIDiagramElement as a two-slot array in the diagram-element order
 * list. Pass 2 reads the next pair back and uses the diagram stored in pass 1 instead of the
 * argument.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIDiagramElementHandler : XMIHandler
    {
        private Entity rwiDiagram;

        public XMIDiagramElementHandler(Entity rwiDiagram)
                                        : base(null)
        {
            if (XMI11Import.getPass() == 1)
            {
                this.rwiDiagram = rwiDiagram;
                myXMIElement =
                        new XMIDiagramElement(this.rwiDiagram);
                Object[] ary = new Object[2];
                ary[0] = this.rwiDiagram;
                ary[1] = myXMIElement;
                XMI11Import.addDiagramElementInOrder(ary);
            }
            else
            {
                Object[] ary = (Object[])XMI11Import.getDiagramElementInOrder();
                rwiDiagram = (Entity)ary[0];
                myXMIElement = (XMIElement)ary[1];
            }
        }
    }
}
