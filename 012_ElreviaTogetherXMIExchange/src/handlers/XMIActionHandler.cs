/*
 * Handler that starts every action with a fresh, empty XMIAction. One constructor passes the
 * parent entity to the base. The other passes no parent and only keeps the given name in name_.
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
	public class XMIActionHandler:XMIHandler
	{
		private System.String name_;
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIActionHandler(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent):base(parent)
		{
			myXMIElement = new Elrevia.Together.XMIExchange.elements.XMIAction();
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIActionHandler(System.String name)
		{
			name_ = name;
			myXMIElement = new Elrevia.Together.XMIExchange.elements.XMIAction();
		}
	}
}
