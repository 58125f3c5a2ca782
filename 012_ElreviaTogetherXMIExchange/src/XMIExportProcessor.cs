using System;using Elrevia.Together.OpenAPI3.Model.Utils.Batch;using Elrevia.Together.XMIExchange.Framework;using Elrevia.Together.XMIExchange.handlers;using com.ms.vjsharp.cor;using com.ms.vjsharp.lang;using org.xml.sax;using org.xml.sax.helpers;namespace Elrevia.Together.XMIExchange.util{public class XMIExportProcessor:BatchActionProcessor
{
public string m_Output;

public bool m_Extensions;

public bool m_RoseSpecific;

public bool m_TccSpecific;

public string m_LogFile;

/// <summary>
/// This only stores the settings in public fields; nothing is checked here, so null paths are kept
/// and fail only where they are used.
/// </summary>
public XMIExportProcessor(string output, bool extensions, bool roseSpecific, bool tccSpecific, string logFile)
{
this.m_Output = output;
this.m_Extensions = extensions;
this.m_RoseSpecific = roseSpecific;
this.m_TccSpecific = tccSpecific;
this.m_LogFile = logFile;
}
}}
