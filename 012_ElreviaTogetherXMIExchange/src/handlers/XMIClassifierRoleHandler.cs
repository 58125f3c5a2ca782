/*
 * Imports a collaboration's classifier role over the two passes and records the messages it
 * references. Pass 1 creates the role and appends it to the ordered list. Pass 2 takes it back and
 * creates the model element under the resolved parent. The constructor sets myCurrentElement to
 * ClassifierRole, and startElement replaces it when a nested tag starts. This lets setAttribute
 * tell the role's own attributes from those inside a nested Message tag.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIClassifierRoleHandler : XMIHandler
    {
        public XMIClassifierRoleHandler(Entity parent)
        {
            if (XMI11Import.getPass() == 1)
            {
                myXMIElement = new XMIClassifierRole();
                XMI11Import.addXMIElementInOrder(myXMIElement);
            }
            else
            {
                myXMIElement =
                        (XMIElement)XMI11Import.getXMIElementInOrder();
                myRwiElement =
                        myXMIElement.createRwiElement(findParent(parent));
            }
            myCurrentElement = "ClassifierRole";
        }

        public override void setAttribute(String url, String localName, String value)
        {
            // This call sits outside the try, so the catch below does not cover it.
            base.setAttribute(url, localName, value);
            try
            {
                if (localName.Equals("xmi.id"))
                {
                    if (myCurrentElement.Equals("ClassifierRole"))
                    {
                        // Registers the role's model element under its id for later lookup. It
                        // skips a missing element and a null or empty id.
                        if (myRwiElement != null && value != null && value.Length != 0)
                        {
                            XMI11Import.addElement(value, myRwiElement);
                        }
                    }
                }

                if (localName.Equals("xmi.idref"))
                {
                    // An idref met while the nested Message tag is current is added to the role as
                    // a message reference.
                    if (myCurrentElement.Equals("Behavioral_Elements.Collaborations.Message"))
                    {
                        if (myXMIElement != null)
                        {
                            ((XMIClassifierRole)myXMIElement).addMessage(value);
                        }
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
