/*
 * Writes indented XML text to a file in the given encoding. The indentation string grows by one
 * space with each start tag and loses one with each end tag or empty-element close. An element is
 * therefore written as writeStartTag, then any writeAttribute calls, then writeCloseBrasket.
 * Unless it was closed as empty, its children and a matching writeEndTag follow.
 */
using System;using System.Windows.Forms;using Elrevia.Together.XMIExchange.handlers;using Elrevia.Together.XMIExchange.util;using com.ms.vjsharp.cor;using com.ms.vjsharp.lang;namespace Elrevia.Together.XMIExchange.util{/// <summary> XML writer which writes the document. Can be subclassed for Schema
/// specific syntax.
/// 
/// </summary>
public class XMLWriter:java.io.OutputStreamWriter
{
private string prefix;
public XMLWriter(string output, string enc):base(new java.io.FileOutputStream(output), enc)
{
prefix = "";
}


public virtual void  writeAttribute(string name, string value)
{
writeAttribute(name, value, false);
}


/// <summary>
/// nextString puts the attribute on a new line, four spaces past the current indentation. A null
/// value writes nothing at all, while an empty value writes name = ''.
/// </summary>
public virtual void  writeAttribute(string name, string value, bool nextString)
{
if (name == null || name.Length == 0)
return ;
if (value == null)
return ;

if (nextString)
{
  write("\n    ");
  write(prefix);
}
write(" ");
write(name);
write(" = '");
write(writeSpecialCharacters(value));
write("'");
}


public virtual void  writeStartTag(string name)
{
writeStartTag(null, name, false);
}


public virtual void  writeStartTag(string name, bool appendCloseBrasket)
{
writeStartTag(null, name, appendCloseBrasket);
}


public virtual void  writeStartTag(string prefix, string name)
{
writeStartTag(prefix, name, false);
}


public virtual void  writeStartTag(string prefix, string name, bool appendCloseBrasket)
{
if (name == null || name.Length == 0)
return ;

write("\n");
write(this.prefix);
write("<");
if (prefix != null && prefix.Length != 0)
{
write(prefix);
write(":");
}
write(name);

if (appendCloseBrasket)
write(">");
this.prefix = this.prefix + " ";
}


public virtual void  writeEndTag(string name)
{
writeEndTag(null, name);
}


public virtual void  writeEndTag(string prefix, string name)
{
if (name == null || name.Length == 0)
return ;

// Removes the space its start tag added before writing, so the end tag lines up with its start
// tag; each call therefore needs an earlier unmatched start tag.
this.prefix = this.prefix.Substring(0, this.prefix.Length - 1);

write("\n");
write(this.prefix);
write("</");
if (prefix != null && prefix.Length != 0)
{
write(prefix);
write(":");
}
write(name);

write(">");
}


public virtual void  writeCloseBrasket()
{
write(">");
}


public virtual void  writeCloseBrasket(bool emptyElement)
{
if (emptyElement)
{
write("/>");
this.prefix = this.prefix.Substring(0, this.prefix.Length - 1);
}
else
write(">");
}


public virtual void  writeCDATA(string cdata)
{
if (cdata == null)
return ;

write("\n");
write(prefix);
write("\t");
cdata = writeSpecialCharacters(cdata);
write(cdata);
}


public virtual void  writeComments(string comments)
{
writeComments(comments, true);
}


public virtual void  writeComments(string comments, bool nextString)
{
if (nextString)
{
write("\n");
write(prefix);
}
else
write("    ");

write("<!--");
write(comments);

write("-->");
}


private static string writeSpecialCharacters(string text)
{
if (text == null)
{
return "";
}
// The & is replaced first. If it were replaced later, the &lt; just produced for a < would become
// &amp;lt;.
text = TextUtil.replace(text, "&", "&amp;");
text = TextUtil.replace(text, "<", "&lt;");
text = TextUtil.replace(text, ">", "&gt;");
text = TextUtil.replace(text, "\"", "&quot;");
text = TextUtil.replace(text, "'", "&apos;");

return text;
}
}}
