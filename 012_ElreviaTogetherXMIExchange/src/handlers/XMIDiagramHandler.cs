/*
 * Carries diagrams between the two passes by pairing each XMIDiagram with the package that owns
 * it. Pass 1 appends the pair to the diagram order list. Pass 2 reads the next pair back, ignoring
 * the argument, and runs partition processing each time a diagram is reached.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIDiagramHandler : XMIHandler
    {
        private Entity rwiPackage;

        public XMIDiagramHandler(Entity rwiPackage)
        {
            if (XMI11Import.getPass() == 1)
            {
                this.rwiPackage = rwiPackage;
                myXMIElement = new XMIDiagram();
                Object[] ary = new Object[2];
                ary[0] = this.rwiPackage;
                ary[1] = myXMIElement;
                XMI11Import.addDiagramInOrder(ary);
            }
            else
            {
                Object[] ary = (Object[])XMI11Import.getDiagramInOrder();
                rwiPackage = (Entity)ary[0];
                myXMIElement = (XMIElement)ary[1];
                XMI11Import.processPartitions();
            }
        }
    }
}
