/*
 * Builds an event element, named by the constructor's argument, and fills it from attributes. Each
 * constructor creates a fresh XMIEvent outside the ordered element list, and the second one also
 * takes the parent as its current model element. setAttribute hands attributes to the base handler
 * and turns an idref into the event's reference. Any XMIException is logged and reported.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIEventHandler : XMIHandler
    {
        private int tag_num;
        private XMIParameter parameter;

        public XMIEventHandler(String name)
        {
            myXMIElement = new XMIEvent(name);
            tag_num = 0;
        }

        public XMIEventHandler(Entity parent, String name) : base(parent)
        {
            myXMIElement = new XMIEvent(name);
            tag_num = 0;
        }

        public override void setAttribute(String url, String localName, String value)
        {
            try
            {
                if (tag_num == 1)
                {
                    if (localName.Equals("name"))
                    {
                        if (parameter != null)
                        {
                            ((XMIEvent)myXMIElement).setArgument(value);
                        }
                    }
                }
                else
                {
                    base.setAttribute(url, localName, value);
                    // An idref names the element this event refers to. It is stored on the event
                    // after the base handler has seen it.
                    if (localName.Equals("xmi.idref"))
                    {
                        ((XMIEvent)myXMIElement).setReference(value);
                    }
                }
            }
            catch (XMIException exc)
            {
                Diagnostic.printError(exc);
                error(exc);
            }
        }
    }
}
