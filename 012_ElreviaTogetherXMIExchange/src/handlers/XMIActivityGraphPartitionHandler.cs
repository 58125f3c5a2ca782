/*
 * Handler for a partition. It passes the parent entity to the base, creates no XMI element itself,
 * and overrides setAttribute with an empty body, so every attribute on the element is dropped.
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
	public class XMIActivityGraphPartitionHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIActivityGraphPartitionHandler(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent):base(parent)
		{
		}
		public override void  setAttribute(System.String url, System.String localName, System.String value)
		{
		}
	}
}
