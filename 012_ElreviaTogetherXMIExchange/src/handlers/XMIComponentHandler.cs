/*
 * Imports UML components over the two passes and can mark them as interfaces. The one-argument
 * constructor creates or retrieves the element in list order. The two-argument constructor runs it
 * first, then sets the interface stereotype on the newly created model element when that property
 * accepts it.
 */
using Elrevia.Together.OpenAPI3.Model.Exceptions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIComponentHandler : XMIHandler
    {
        public XMIComponentHandler(Entity parent, bool isInterface) : this(parent)
        {
            // The pass check matters because in pass 1 myRwiElement is still the parent given to
            // the base constructor, so the stereotype would land on the parent.
            if (isInterface && XMI11Import.getPass() != 1
                    && myRwiElement.canSetPropertyValue("@stereotype", "interface"))
            {
                myRwiElement.setPropertyValue("@stereotype", "interface");
            }
        }

        public XMIComponentHandler(Entity parent) : base(parent)
        {
            if (XMI11Import.getPass() == 1)
            {
                myXMIElement = new XMIComponent();
                XMI11Import.addXMIElementInOrder(myXMIElement);
            }
            else
            {
                myXMIElement =
                        (XMIElement)XMI11Import.getXMIElementInOrder();
                myRwiElement =
                        myXMIElement.createRwiElement(findParent(parent));
            }
        }
    }
}
