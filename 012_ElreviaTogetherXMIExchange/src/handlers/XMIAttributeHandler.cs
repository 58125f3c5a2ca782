/*
 * Two-pass handler for attributes. Pass 1 creates an XMIAttribute and records it with XMI11Import.
 * Later passes take it back and create its model entity under findParent(parent). The parent is
 * not passed to the base constructor, so only the later pass uses it.
 */
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.parser;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.handlers
{
	public class XMIAttributeHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIAttributeHandler(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent)
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new Elrevia.Together.XMIExchange.elements.XMIAttribute();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				myXMIElement = (Elrevia.Together.XMIExchange.elements.XMIElement) XMI11Import.getXMIElementInOrder();
				myRwiElement = myXMIElement.createRwiElement(findParent(parent));
			}
		}
	}
}
