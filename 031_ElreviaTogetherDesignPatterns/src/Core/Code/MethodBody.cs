/*
 * Reads and writes the body text of methods and properties on their bound code elements. For a
 * method, the whole body is replaced by one code block. For a property, each get and set accessor
 * receives the block that follows its keyword in the given text, which getBody locates.
 * GetProperty produces the reverse layout, each accessor body wrapped as "get{...}" or "set{...}"
 * on its own line. commentMethodDeclaration is also used by MemberText to reduce a full
 * declaration to its body.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
using System.Collections;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;		
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.SCI;


	/// <summary>class MethodBody 
/// </summary>
public class MethodBody : PropertyProvider
{
	public override string[] Metaclasses
	{
		get	
		{
			return new string[] {"Operation","Property"};
		}
	}

	public override string PropertyName
	{
		get	
		{
			return "Body";
		}
	}

	/// <summary>
	/// Returns false when no code element is bound, or when it is neither a method nor a compound
	/// member. The property branch returns true even when the text has no matching block, in which
	/// case getBody yields an empty string.
	/// </summary>
	public override bool  SetProperty(Entity entity, string propertyValue)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element != null)
		{
			if (element is SciMethod)
			{
				SciMethod method = element as SciMethod;
				SciModel myExamplesSciModel = SciModelAccess.Model;
      			SciGenericFactory sciGenericFactory = myExamplesSciModel.GetGenericFactory("csharp");
                // The block comes from the model's C# generic factory, after the text has passed
                // through commentMethodDeclaration.
                method.Body = sciGenericFactory.NewCodeBlock(commentMethodDeclaration(propertyValue));
				return true;
			}
			else if (element is SciCompoundMember)
			{
				SciCompoundMember method = element as SciCompoundMember;
				SciModel myExamplesSciModel = SciModelAccess.Model;
      			SciGenericFactory sciGenericFactory = myExamplesSciModel.GetGenericFactory("csharp");
				System.Collections.IEnumerator accessors = ((SciCompoundMember)method).Accessors.GetEnumerator();
				while(accessors.MoveNext())
				{
					SciAccessor acc = (accessors.Current as SciAccessor);
					if (acc != null)
					{
						if (acc.Kind.Equals(SciElementKind.FUNCTION_SCI_PROPERTY_GET))
						{
							String body = getBody(propertyValue,"get");
							// Tries first to parse the text as a whole accessor and take its body;
							// if that yields nothing, the text is parsed as a plain code block
							// instead.
							SciAccessor accNew = sciGenericFactory.NewAccessor(body);
							if (accNew != null)
							{
                                acc.Body = accNew.Body;
							}
							else
							{
								SciCodeBlock accNewBlock =sciGenericFactory.NewCodeBlock(body);
								if (accNewBlock != null)
								{
									acc.Body = accNewBlock;
								}
							
							}
						}
						else if (acc.Kind.Equals(SciElementKind.FUNCTION_SCI_PROPERTY_SET))
						{
							String body = getBody(propertyValue,"set");
							SciAccessor accNew = sciGenericFactory.NewAccessor(body);
							if (accNew != null)
							{
								acc.Body = accNew.Body;
							}
							else
							{
								SciCodeBlock accNewBlock =sciGenericFactory.NewCodeBlock(body);
								if (accNewBlock != null)
								{
									acc.Body = accNewBlock;
								}
							}

						}
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the contents of the first top-level brace block whose preceding non-blank text ends
	/// with str. For "get { return x; } set { x = value; }" with "set" it returns " x = value;
	/// ". Returns empty when nothing matches.
	/// </summary>
	private String getBody(String body,String str)
	{
		int layer = 0;
		char[] rs = body.ToCharArray();
		String stemp = "";
		int mystart = 0;
		for(int i=0;i<rs.Length;i++)
		{
                  char r = rs[i];
                  if(r=='{')
                  {
                      if(layer==0)
                          mystart = i;
                      layer++;
                  }
                  else if(r=='}')
                  {
                      // Closing a top-level block either returns its contents, when the collected
                      // text before it ends with the keyword, or clears the collected text so that
                      // the next block is judged by its own prefix.
                      layer--;
                      if(layer==0)
                      {
                          if(stemp.EndsWith(str))
                          return body.Substring(mystart+1,(i)-(mystart+1));
                          else
                              stemp="";
                      }
                  }
                  else if(layer==0)
                  { 
                      // Only non-whitespace characters outside any braces are collected, so "get
                      // {" and "get{" match alike and nested blocks never add to the prefix.
                      if(!Char.IsWhiteSpace(r))
                          stemp += r;
                  }
		}
		return "";
	}
	public static string commentMethodDeclaration(string text)
	{
		if (text != null && text.Length > 0)
		{
			String tmpStr = text.Trim();
			if (tmpStr.StartsWith("private ") || tmpStr.StartsWith("public ") || tmpStr.StartsWith("internal ") || tmpStr.StartsWith("protected "))
			{
				int i = text.IndexOf("{");
				int j = text.LastIndexOf("}");
				if (i > 0 && j > 0)
				{
					//comment out the declaration
					text = "/*" + text.Substring(0, i - 0) + "*/" + text.Substring(i + 1, (j) - (i + 1));
				}
				else
					text = null;
			}
		}
		return text;
	}

	/// <summary>
	/// Exceptions raised while reading are swallowed and lead to the final null.
	/// </summary>
	public override string GetProperty(Entity entity)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element != null)
		{
			if (element is SciMethod)
			{
				SciMethod method = element as SciMethod;
				try{
					return method.Body.GetText();
				}catch(Exception)
				{
				}
			}
			else if (element is SciCompoundMember)
			{
				try{
					SciCompoundMember method = element as SciCompoundMember;
					System.Collections.IEnumerator accessors = ((SciCompoundMember)method).Accessors.GetEnumerator();
					String tmpbody = "";
					while(accessors.MoveNext())
					{
						SciAccessor acc = (accessors.Current as SciAccessor);
						// Accessor bodies are labelled with their keyword, wrapped in braces and joined
						// with newlines, in the order the accessors are listed.
						if (acc != null)
						{
							String label = acc.Kind.Equals(SciElementKind.FUNCTION_SCI_PROPERTY_GET) ? "get" : (acc.Kind.Equals(SciElementKind.FUNCTION_SCI_PROPERTY_SET) ? "set" : "");
							tmpbody = tmpbody+label+"{"+acc.Body.GetText()+"}\n";
						}
					}
					return tmpbody;
				}catch(Exception)
				{
				}
			
			}
		}
		return null;
	}
}
}
