using System;using System.Windows.Forms;using Elrevia.Together.OpenAPI3.Resources;using com.ms.vjsharp.lang;namespace Elrevia.Together.XMIExchange.util{/// <summary> This XMIInterchangeMessages provides an easy access of I18N resources for this project.
/// 
/// </summary>
public class XMIInterchangeMessages
{/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="keyValue">key for a resource value
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
private static string _getString(string keyValue)
{
// The resource provider is looked up for the calling assembly, so the same key can resolve
// differently depending on the caller.
string resValue = ResourcesAccess.ResManager.CallerResourceProvider().GetString(keyValue);
if (resValue != null && resValue.Length > 0)
return resValue;
// A missing or empty resource comes back as the key between exclamation marks, for example
// "!ERR_X!", so a lost key shows in the text instead of throwing. This result has no braces, so
// the formatting overloads return it unchanged.
return "!" + keyValue + "!";
}


/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="key">key for a resource value
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
public static string getString(string key)
{
return _getString(key);
}


/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="key">key for a resource value
/// 
/// </param>
/// <param name="arg">value for {0}
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
public static string getFormattedString(string key, System.Object arg)
{
string pattern = _getString(key);
// Null is replaced by an empty string so that {0} renders as nothing rather than as "null".
if (arg == null)
arg = "";
System.Object[] arguments = new System.Object[]{arg};

// MessageFormat treats a single quote in the pattern as an escape, so a resource text needs '' to
// show one apostrophe. Placeholders with no matching argument stay as literal text.
return java.text.MessageFormat.format(pattern, arguments);
}


/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="key">key for a resource value
/// 
/// </param>
/// <param name="arg1">value for {0}
/// 
/// </param>
/// <param name="arg2">value for {1}
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
public static string getFormattedString(string key, System.Object arg1, System.Object arg2)
{
string pattern = _getString(key);
// Every argument is defaulted on its own, so a null in any position renders empty while the others
// keep their values.
if (arg1 == null)
arg1 = "";
if (arg2 == null)
arg2 = "";
System.Object[] arguments = new System.Object[]{arg1, arg2};

return java.text.MessageFormat.format(pattern, arguments);
}


/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="key">key for a resource value
/// 
/// </param>
/// <param name="arg1">value for {0}
/// 
/// </param>
/// <param name="arg2">value for {1}
/// 
/// </param>
/// <param name="arg3">value for {2}
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
public static string getFormattedString(string key, System.Object arg1, System.Object arg2, System.Object arg3)
{
string pattern = _getString(key);
if (arg1 == null)
arg1 = "";
if (arg2 == null)
arg2 = "";
if (arg3 == null)
arg3 = "";
System.Object[] arguments = new System.Object[]{arg1, arg2, arg3};

return java.text.MessageFormat.format(pattern, arguments);
}


/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="key">key for a resource value
/// 
/// </param>
/// <param name="arg1">value for {0}
/// 
/// </param>
/// <param name="arg2">value for {1}
/// 
/// </param>
/// <param name="arg3">value for {2}
/// 
/// </param>
/// <param name="arg4">value for {3}
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
public static string getFormattedString(string key, System.Object arg1, System.Object arg2, System.Object arg3, System.Object arg4)
{
string pattern = _getString(key);
if (arg1 == null)
arg1 = "";
if (arg2 == null)
arg2 = "";
if (arg3 == null)
arg3 = "";
if (arg4 == null)
arg4 = "";

System.Object[] arguments = new System.Object[]{arg1, arg2, arg3, arg4};

return java.text.MessageFormat.format(pattern, arguments);
}


/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="key">key for a resource value
/// 
/// </param>
/// <param name="arg">value for {0}
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
public static string getFormattedString(string key, bool arg)
{
string pattern = _getString(key);
// The flag is passed as the literal "true" or "false", which keeps MessageFormat from applying its
// own boolean or locale handling.
System.Object[] arguments = new System.Object[]{(arg?"true":"false")};

return java.text.MessageFormat.format(pattern, arguments);
}


/// <summary> This static function returns the value in Resource file for the key keyValue.
/// <b>Parameters: </b>keyValue: The string that specifies which resource must be obtained. 
/// The result is the String value for the key.
/// </summary>
/// <param name="key">key for a resource value
/// 
/// </param>
/// <param name="arg">value for {}
/// 
/// </param>
/// <returns> returns the value whth the key
/// 
/// </returns>
public static string getFormattedString(string key, System.Object[] arg)
{
string pattern = _getString(key);

// Unlike the fixed-count overloads, null entries and a null array are passed straight to
// MessageFormat.
return java.text.MessageFormat.format(pattern, arg);
}
}}
