/*
 * Two-pass handler for action states. In pass 1 it builds an XMIActionState of the given type and
 * records it with XMI11Import. In any other pass it takes a recorded element back and creates its
 * model entity under the parent that findParent returns.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.parser;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.handlers
{
	public class XMIActionStateHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIActionStateHandler(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent, System.String type):base(parent)
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new Elrevia.Together.XMIExchange.elements.XMIActionState(type);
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
