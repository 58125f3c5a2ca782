/*
 * Runs one XMI export as a batch action: the constructor stores the export settings,
 * ProcessElement hands them to XMI11Export.write, and an exception is kept so the caller can read
 * it through getException after an ERROR result.
 */
using System;using Elrevia.Together.OpenAPI3.Model.Utils.Batch;using Elrevia.Together.XMIExchange.Framework;using Elrevia.Together.XMIExchange.handlers;using com.ms.vjsharp.cor;using com.ms.vjsharp.lang;namespace Elrevia.Together.XMIExchange.util{public class XMIExportProcessor:BatchActionProcessor
{
public string m_Output;

public bool m_Extensions;

public bool m_RoseSpecific;

public bool m_TccSpecific;

public string m_LogFile;

public XMIExportProcessor(string output, bool extensions, bool roseSpecific, bool tccSpecific, string logFile)
{
this.m_Output = output;
this.m_Extensions = extensions;
this.m_RoseSpecific = roseSpecific;
this.m_TccSpecific = tccSpecific;
this.m_LogFile = logFile;
}

private System.Exception m_Exception;

/// <summary>
/// Writes the document (XMI11Export.write); what stops it is kept for the caller.
/// </summary>
public BatchActionResult ProcessElement(Elrevia.Together.OpenAPI3.Model.Elements.Element objElement)
{
// The element argument is ignored; each call writes the whole export with the same stored
// settings.
try
{
XMI11Export.write(m_Output, m_Extensions, m_RoseSpecific, m_TccSpecific, m_LogFile);
return BatchActionResult.SUCCESS;
}
catch (System.Exception exc)
{
m_Exception = exc;
return BatchActionResult.ERROR;
}
}

/// <summary>
/// Returns null until a call fails; a later successful call does not clear it.
/// </summary>
public System.Exception getException()
{
return m_Exception;
}
}}
