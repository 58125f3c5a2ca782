/*
 * Carries a localized message built from a resource key: each constructor looks up the key through
 * XMIInterchangeMessages and fills {0}, {1} and so on with the parameters, so a key with no
 * resource yields a message like !key!.
 */
using System;using Elrevia.Together.XMIExchange.util;namespace Elrevia.Together.XMIExchange.util{public class XMIException:java.lang.Exception
{
    public XMIException(string keyValue) : base(XMIInterchangeMessages.getString(keyValue)){}
    public XMIException(string keyValue, string param1) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1)){}    
    public XMIException(string keyValue, string param1, string param2) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1, param2)){}    
    public XMIException(string keyValue, string param1, string param2, string param3) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1, param2, param3)){}    
    public XMIException(string keyValue, string param1, string param2, string param3, string param4) : base(XMIInterchangeMessages.getFormattedString(keyValue, param1, param2, param3, param4)){}    
    /// <summary>
    /// Unlike the fixed-count overloads, null entries in the array reach the formatter unchanged
    /// instead of becoming empty strings.
    /// </summary>
    public XMIException(string keyValue, string[] parameters) : base(XMIInterchangeMessages.getFormattedString(keyValue, (object[])parameters)){}
}
}
