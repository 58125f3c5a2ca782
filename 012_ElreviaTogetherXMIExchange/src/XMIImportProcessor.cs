using System;using Elrevia.Together.OpenAPI3.Model.Utils.Batch;using Elrevia.Together.XMIExchange.Framework;using Elrevia.Together.XMIExchange.handlers;using com.ms.vjsharp.cor;using com.ms.vjsharp.lang;using org.xml.sax;using org.xml.sax.helpers;namespace Elrevia.Together.XMIExchange.util{public class XMIImportProcessor:BatchActionProcessor
{
private int pass;

private XMLParser mParser;

private InputSource stream;

private XMIHandler rootHandler;

/// <summary>
/// This only stores the pass number, parser, input and root handler; none are checked for null.
/// </summary>
public XMIImportProcessor(int pass, XMLParser parser, InputSource stream, XMIHandler root)
{
this.pass = pass;
this.mParser = parser;
this.stream = stream;
this.rootHandler = root;
}
}}
