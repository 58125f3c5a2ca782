/*
 * Handler for qualifiers on an association end. It keeps the XMI element it is given and reacts
 * only to an xmi.idref attribute: when that element is an XMIAssociationEnd, the referenced id
 * goes to the owning association through setAttributeID. Other attributes, null values and non-end
 * elements are ignored.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.parser;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;
using XMIAssociationEnd = Elrevia.Together.XMIExchange.elements.XMIAssociationEnd;
namespace Elrevia.Together.XMIExchange.handlers
{
	public class XMIAssociationEndQualifierHandler:XMIHandler
	{
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public XMIAssociationEndQualifierHandler(Elrevia.Together.XMIExchange.elements.XMIElement xmiAssociation)
		{
			myXMIElement = xmiAssociation;
		}
		public override void  setAttribute(System.String url, System.String localName, System.String value)
		{
			if (StringImpl.@equals("xmi.idref", localName) && value != null && myXMIElement != null && myXMIElement is XMIAssociationEnd)
			{
				((XMIAssociationEnd) myXMIElement).getAssociation().setAttributeID(value);
			}
		}
	}
}
