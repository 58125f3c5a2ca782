/*
 * Two-pass handler for associations. Pass 1 creates an empty XMIAssociation and records it with
 * XMI11Import. Later passes take the recorded element back but create no model entity here, unlike
 * the attribute and action-state handlers.
 */
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.parser;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.handlers
{
	public class XMIAssociationHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIAssociationHandler(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent):base(parent)
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new Elrevia.Together.XMIExchange.elements.XMIAssociation();
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				myXMIElement = (Elrevia.Together.XMIExchange.elements.XMIAssociation) XMI11Import.getXMIElementInOrder();
			}
		}
	}
}
