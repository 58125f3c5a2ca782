/*
 * Base for parser handlers: it implements the handler contract, leaves the element, attribute and
 * error-handler events abstract for subclasses, and keeps the model entity being built in
 * myRwiElement. The parameterless constructor starts with no entity, and the other seeds it with a
 * parent entity. setValue has an empty default body, so handlers that ignore element text need not
 * override it.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.handlers
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;Elrevia/Together/XMIExchange/handlers/XMLParserHandler;")]
	public abstract class AbstractXMLParserHandler : XMLParserHandler
	{
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public Elrevia.Together.OpenAPI3.Model.Elements.Entity myRwiElement;
		public AbstractXMLParserHandler()
		{
			myRwiElement = null;
		}
		public AbstractXMLParserHandler(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent)
		{
			myRwiElement = parent;
		}
		public abstract void  endElement(System.String uri, System.String localName, System.String qName);
		public abstract XMLParserErrorHandler getErrorHandler();
		public abstract void  setAttribute(System.String url, System.String localName, System.String value);
		public abstract XMLParserHandler startElement(System.String uri, System.String localName, System.String qName);
		public virtual void  setValue(System.String value)
		{
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
