/*
 * Two-pass handler for association ends. Pass 1 creates an XMIAssociationEnd tied to the given
 * association and records it with XMI11Import. Later passes take a recorded element back instead,
 * and the cast throws if that element is not an association end.
 */
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.parser;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.handlers
{
	public class XMIAssociationEndHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIAssociationEndHandler(Elrevia.Together.XMIExchange.elements.XMIElement xmiAssociation)
		{
			if (XMI11Import.getPass() == 1)
			{
				myXMIElement = new Elrevia.Together.XMIExchange.elements.XMIAssociationEnd((Elrevia.Together.XMIExchange.elements.XMIAssociation) xmiAssociation);
				XMI11Import.addXMIElementInOrder(myXMIElement);
			}
			else
			{
				myXMIElement = (Elrevia.Together.XMIExchange.elements.XMIAssociationEnd) XMI11Import.getXMIElementInOrder();
			}
		}
	}
}
