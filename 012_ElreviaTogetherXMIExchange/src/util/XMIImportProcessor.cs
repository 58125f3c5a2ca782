using System;using Elrevia.Together.OpenAPI3.Model.Utils.Batch;using Elrevia.Together.XMIExchange.Framework;using Elrevia.Together.XMIExchange.handlers;using com.ms.vjsharp.cor;using com.ms.vjsharp.lang;namespace Elrevia.Together.XMIExchange.util{public class XMIImportProcessor:BatchActionProcessor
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

private System.Exception exception;

/// <summary>
/// Reads the document in this processor's pass; the second pass then finishes the elements
/// (XMI11Import.afterImport, afterImport2). What stops it is kept for the caller.
/// </summary>
public BatchActionResult ProcessElement(Elrevia.Together.OpenAPI3.Model.Elements.Element objElement)
{
try
{
XMI11Import.setPass(pass);
mParser.parse(stream, rootHandler);
if (pass == 2)
{
XMI11Import.afterImport();
XMI11Import.afterImport2();
}
return BatchActionResult.SUCCESS;
}
catch (System.Exception exc)
{
exception = exc;
return BatchActionResult.ERROR;
}
}

public System.Exception getException()
{
return exception;
}
}}
