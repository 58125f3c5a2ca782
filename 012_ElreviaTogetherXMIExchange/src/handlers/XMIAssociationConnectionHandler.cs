/*
 * Handler that reuses the association XMI element it is handed, so nothing new is created and the
 * given association is the element this handler works on.
 */
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.parser;
namespace Elrevia.Together.XMIExchange.handlers
{
	public class XMIAssociationConnectionHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIAssociationConnectionHandler(Elrevia.Together.XMIExchange.elements.XMIElement xmiAssociation)
		{
			myXMIElement = xmiAssociation;
		}
	}
}
