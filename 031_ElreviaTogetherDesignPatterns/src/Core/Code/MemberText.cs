/*
 * Parses the source text of a field, property or method into visibility, modifier flags, type,
 * name, parameters, body and initializer, and writes those pieces back as separate model
 * properties. SetProperty first records the entity's metaclass as the shape type. It then runs the
 * text through ParseProperty, which hands the "text" name to parseText. Finally it pushes each
 * parsed piece through PropertyFactory, so any registered provider for that property does the
 * writing. constructMember goes the other way and rebuilds one declaration from the same fields
 * for the current shape type. The parsed state lives in instance fields, so an instance holds the
 * result of its last parse.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using Elrevia.Together;
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;
	using Elrevia.SCI;


/// <summary>class MemberText 
/// </summary>
public class MemberText : PropertyProvider
{
	public const string TEXT = "text";
	public const string NL = "\n";
	/// <summary>
	/// Shared by every instance and built on first use in ParseProperty; maps a property name to
	/// the case number of its switch.
	/// </summary>
	private static System.Collections.Hashtable props;
	private string shapeType;
	private string name;
	/// <summary>
	/// Holds a C# keyword such as "public" or "protected internal", not the entity's stored
	/// visibility string. The Visibility setter converts its input, while parseText assigns
	/// keywords to this field directly.
	/// </summary>
	private string visibility = "public";
	private string typeName = "void";
	private bool isStatic = false;
	private bool isConst = false;
	private bool isOverride = false;
	private bool isVirtual = false;
	private bool isAbstract = false;
	private bool isReadOnly = false;
	private string parameters;
	private string body;
	private string initValue;
	public override string[] Metaclasses
	{
		get	
		{
			return new string[] {"Operation","Attribute","Property"};
		}
	}

	public override string PropertyName
	{
		get	
		{
			return TEXT;
		}
	}

	/// <summary>
	/// For metaclasses other than Attribute, Property and Operation it returns false without
	/// writing, although the text has already been parsed into the fields. The result of each
	/// individual write is ignored, so one failing property does not stop the writes after it.
	/// </summary>
	public override bool  SetProperty(Entity entity, string propertyValue)
	{
		// Must come first: the branches below and constructMember both choose their output by this
		// shape type.
		ShapeType = entity.getUniqueName().getMetaclass();
		ParseProperty(TEXT, propertyValue);
		if ("Attribute".Equals(shapeType))
		{
			setProperty(entity, "Visibility", this.visibility);
			if (isStatic)
				setProperty(entity, "Static", "1");
			if (isConst)
				setProperty(entity, "Const", "1");
			if (isReadOnly)
				setProperty(entity, "ReadOnlyModifier", "1");
			setProperty(entity, "TypeName", this.typeName);
			setProperty(entity, "$name", this.name);
			// An empty initializer, which parseText produces for any member without a top-level
			// '=', is not written.
			if (this.initValue != null && this.initValue.Length>0)
				setProperty(entity, "InitialValue", this.initValue);
			return true;
		}
		else if ("Property".Equals(shapeType))
		{
			setProperty(entity, "Visibility", this.visibility);
			if (isStatic)
				setProperty(entity, "Static", "1");
			if (isAbstract)
				setProperty(entity, "$abstract", "1");
			if (isVirtual)
				setProperty(entity, "Virtual", "1");
			if (isOverride)
				setProperty(entity, "Override", "1");
			setProperty(entity, "TypeName", this.typeName);
			setProperty(entity, "$name", this.name);
			// A null body, meaning the text had no brace block after the head, is not written.
			if (this.body != null)
				setProperty(entity, "Body", this.body);
			return true;
		}
		else if ("Operation".Equals(shapeType))
		{
			setProperty(entity, "Visibility", this.visibility);
			if (isStatic)
				setProperty(entity, "Static", "1");

			if (isAbstract)
				setProperty(entity, "$abstract", "1");
			if (isVirtual)
				setProperty(entity, "Virtual", "1");
			if (isOverride)
				setProperty(entity, "Override", "1");

			setProperty(entity, "TypeName", this.typeName);
			setProperty(entity, "$name", this.name);

			// An empty parameter string, as parsed from a head without parentheses, is not
			// written.
			if (this.parameters != null && this.parameters.Length > 0)
				setProperty(entity, "Params", this.parameters);

			if (this.body != null)
				setProperty(entity, "Body", this.body);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Routes the write through PropertyFactory so that a registered provider handles it. A -1
	/// result is turned into an exception, which is caught here like any other exception, so a
	/// failure only shows as a false return.
	/// </summary>
	private bool setProperty(Entity entity, string propertyName, string val)
	{
		try
		{
			if (PropertyFactory.SetPropertyValue(entity, propertyName, val) < 0)
			{
				throw new Exception(DPResources.FormatString("$error_membertext_can_not_set_property", propertyName, val));
			}
			val.Equals(PropertyFactory.GetPropertyValue(entity, propertyName));
			return true;
		}
		catch (System.Exception)
		{
		}
		return false;
	}

	/// <summary>
	/// Returns the full source text of the bound code element, or null when the entity has no code
	/// element.
	/// </summary>
	public override string GetProperty(Entity entity)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element == null)
			return null;
		return element.GetText();
	}

	/// <summary>method setShapeType 
	/// </summary>
	/// <param name="value">: String
	///    </param>
	public string ShapeType
	{
		set
		{
			shapeType = value;
		}
	}
	/// <summary>method setName 
	/// </summary>
	/// <param name="value">: String
	///    </param>
	public string Name
	{
		set
		{
			name = value;
		}
	}

	/// <summary>method setVisibility 
	/// </summary>
	/// <param name="value">: String
	///    </param>
	public string Visibility
	{
		set
		{
			// Stores the converted keyword; null or empty input becomes an empty string.
			this.visibility = MethodVisibility.code(value);
		}
	}
	/// <summary>method setTypeName 
	/// </summary>
	/// <param name="value">: String
	///    </param>
	public string TypeName
	{
		set
		{
			this.typeName = value;
		}
	}
	/// <summary>method setParameters 
	/// </summary>
	/// <param name="value">: String
	///    </param>
	public string Parameters
	{
		set
		{
			this.parameters = value;
		}
	}
	public string Body
	{
		set
		{
			// Text that starts with an access keyword is reduced to its brace contents, with the
			// declaration commented out; see MethodBody.commentMethodDeclaration.
			this.body = MethodBody.commentMethodDeclaration(value);
		}
	}
	public string InitValue
	{
		set
		{
			this.initValue = value;
		}
	}

	/// <summary>method setStatic 
	/// </summary>
	/// <param name="value">: String
	///    </param>
	public bool Static
	{
		set
		{
			isStatic = value;
		}
	}
	public bool Const
	{
		set
		{
			isConst = value;
		}
	}
	public bool Override
	{
		set
		{
			isOverride = value;
		}
	}
	public bool Virtual
	{
		set
		{
			isVirtual = value;
		}
	}
	public bool Abstract
	{
		set
		{
			isAbstract = value;
		}
	}

	public bool ReadOnly
	{
		set
		{
			isReadOnly = value;
		}
	}
	/// <summary>
	/// Unknown or null property names map to -1, match no case and are ignored. Boolean flags
	/// become true only for the exact value "1". The "text" name starts a full parse of a
	/// declaration.
	/// </summary>
	public void  ParseProperty(string propertyName, string propertyValue)
	{
		if (props == null)
		{
			props = new System.Collections.Hashtable(26, 0.5f);
			props["Body"] = 0;
			props["$name"] = 1;
			props["ReadOnlyModifier"] = 2;
			props["TypeName"] = 3;
			props["Visibility"] = 4;
			props["InitialValue"] = 5;
			props["Params"] = 6;
			props["$abstract"] = 7;
			props["Override"] = 8;
			props["Virtual"] = 9;
			props["Const"] = 10;
			props["Static"] = 11;
			props["text"] = 12;
		}

		switch (propertyName != null && props[propertyName] != null?((System.Int32) props[propertyName]):- 1)
		{
			
			case 0: 
				Body = propertyValue;
				break;
			
			case 1: 
				Name = propertyValue;
				break;
			
			case 2: 
				ReadOnly = "1".Equals(propertyValue);
				break;
			
			case 3: 
				TypeName = propertyValue;
				break;
			
			case 4: 
				Visibility = propertyValue;
				break;
			
			case 5: 
				InitValue = propertyValue;
				break;
			
			case 6: 
				Parameters = propertyValue;
				break;
			
			case 7: 
				Abstract = "1".Equals(propertyValue);
				break;
			
			case 8: 
				Override = "1".Equals(propertyValue);
				break;
			
			case 9: 
				Virtual = "1".Equals(propertyValue);
				break;
			
			case 10: 
				Const = "1".Equals(propertyValue);
				break;
			
			case 11: 
				Static = "1".Equals(propertyValue);
				break;
			
			case 12: 
				parseText(propertyValue);
				break;
		}
	} //.method ParseProperty

	/// <summary>
	/// Returns the first '=' that lies outside all parentheses, so default parameter values are
	/// skipped. For "void F(int a = 1) { x = 2; }" the counter is 1 at the first '=', and the next
	/// '=' at depth zero lies after the '{', so parseText picks the brace as the split point.
	/// </summary>
	private int IndexOfEqualAtEndOfMember(string text)
	{
		int j = 0;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '(')
			{
				//increasing the counter
				j++;
			}
			else if (text[i] == ')')
			{
				//decreasing the counter
				j--;
			}
			else if (text[i] == '=' && j == 0)
			{
				//the '=' is at the end of the member
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Drops spaces inside angle brackets and collapses runs of spaces. For example,
	/// "Dictionary&lt;int, string&gt;  map" becomes "Dictionary&lt;int,string&gt; map" and splits
	/// into exactly a type and a name.
	/// </summary>
	private static string normalizeSpaces(string s)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		int depth = 0;
		foreach (char c in s)
		{
			if (c == '<')
				depth++;
			else if (c == '>')
				depth--;
			if (c == ' ' && (depth > 0 || (sb.Length > 0 && sb[sb.Length - 1] == ' ')))
				continue;
			sb.Append(c);
		}
		return sb.ToString();
	}
	/// <summary>
	/// Splits the text at i, which is the earlier of the top-level '=' and the first '{', or the
	/// ';' when neither exists. The head before i holds modifiers, type, name and parameters; what
	/// follows is the initializer or body. Example: "public static int Count = 5;" gives visibility
	/// public, Static true, InitValue "5", Parameters "", TypeName int and Name Count.
	/// </summary>
	private void  parseText(string text)
	{
		/////////////////////find the size///////////////////////////
		/*
		Attribute
		access Type name [= 2]
		*/
		int i = -1;
		// A member typed without its closing ';' is read as if it had one.
		if (text.IndexOf(";") < 0)
			text += ";";
		int j = IndexOfEqualAtEndOfMember(text);
		int k = text.IndexOf("{");
		if (j > 0 && k > 0)
		{
			if (j < k)
			{
				i = j;
			}
			else
			{
				i = k;
			}
		}
		else if (j > 0)
		{
			i = j;
		}
		else if (k > 0)
		{
			i = k;
		}
		else
		{
			i = text.IndexOf(";");
		}
		/////////////////////find the size ended////////////////////////////

		string head = text.Substring(0, i);
		//remove unwanted charactors
		head = head.Replace((Convert.ToChar(9)).ToString(), " ");
		head = head.Replace("\n", " ");
		head = head.Replace((Convert.ToChar(13)).ToString(), " ");

		// From here on, rest loses each recognised keyword, while head stays intact for the
		// keyword searches.
		string rest = head;

		/////////////protected internal has the high priority than internal,protected /////////
		if (head.IndexOf("protected internal ") >= 0)
		{
			visibility = "protected internal";
		}
		else if (head.IndexOf("protected ") >= 0)
		{
			visibility = "protected";
		}
		else if (head.IndexOf("internal ") >= 0)
		{
			visibility = "internal";
		}
		else if (head.IndexOf("private ") >= 0)
		{
			visibility = "private";
		}
		else if (head.IndexOf("public ") >= 0)
		{
			visibility = "public";
		}
		else
		{
			visibility = "";
		}

		// Removes the keyword and its trailing space everywhere in rest; an empty visibility means
		// none of the keywords was found.
		if (visibility.Length > 0)
			rest = rest.Replace(visibility + " ", "");
		////////////////////////////

		ReadOnly = head.IndexOf("readonly ") >= 0;
		// Each flag is set by a keyword-plus-space search in head and then stripped from rest,
		// until only type, name and parameter list remain.
		if (isReadOnly)
			rest = rest.Replace("readonly ", "");
		Abstract = head.IndexOf("abstract ") >= 0;
		if (isAbstract)
			rest = rest.Replace("abstract ", "");
		Override = head.IndexOf("override ") >= 0;
		if (isOverride)
			rest = rest.Replace("override ", "");
		Virtual = head.IndexOf("virtual ") >= 0;
		if (isVirtual)
			rest = rest.Replace("virtual ", "");
		Static = head.IndexOf("static ") >= 0;
		if (isStatic)
			rest = rest.Replace("static ", "");
		Const = head.IndexOf("const ") >= 0;
		if (isConst)
			rest = rest.Replace("const ", "");

		// An '=' before any '{' means a field initializer: everything up to the last ';' is taken.
		if (text[i] == '=')
		{
			String initialValue = text.Substring(i + 1);
			initialValue = initialValue.Substring(0, initialValue.LastIndexOf(";"));
			InitValue = initialValue.Trim();
		}
		else
		{
			InitValue = "";
			// The body is the text between the split point and the last '}', so "void Run() {
			// go(); }" gives " go(); ". Text with no '}' after the split gives a null body.
			String bodyText = text.Substring(i + 1);
			if (bodyText.Length > 0 && bodyText.IndexOf("}") > 0)
				Body = bodyText.Substring(0, bodyText.LastIndexOf("}"));
			else
				Body = null;
		}
		// Parameters are the text between the first '(' and the last ')' of the head, and the
		// whole parenthesised part is then removed from rest. For "void Run(int a)" Parameters is
		// "int a" and rest becomes "void Run".
		j = head.IndexOf("(");
		k = head.LastIndexOf(")");
		if (j > 0 && k > 0)
		{
			Parameters = head.Substring(j + 1, (k) - (j + 1));
			rest = rest.Replace(head.Substring(j, (k + 1) - j), "");
		}
		else
		{
			Parameters = "";
		}

		rest = rest.Trim();

		/////////////////////////type and name///////////////// 
		String[] max = normalizeSpaces(rest).Split(new Char[]{' '});
		// The last token is the name and the one before it is the type. A single token, as from
		// the head "public Foo()", is taken as a name with an empty type.
		if (max.Length >= 2)
		{
			Name = max[max.Length - 1];
			TypeName = max[max.Length - 2];
		}
		else if (max.Length >= 1)
		{
			Name = max[max.Length - 1];
			TypeName = "";
		}
            /////////////////////////type and name done//////////////// 
        } //.method parseText


        /// <summary>
        /// Rebuilds one declaration from the fields for the current shape type and returns null for
        /// any other shape. Example: an Attribute with visibility public, static, type int, name
        /// Count and initializer 5 gives "public static int Count = 5;". An empty visibility leaves
        /// a leading space.
        /// </summary>
        public string constructMember()
	{
		if ("Attribute".Equals(shapeType))
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			buffer.Append(visibility);
			if (isStatic)
				buffer.Append(" static");
			if (isConst)
				buffer.Append(" const");
			if (isReadOnly)
				buffer.Append(" readonly");
			buffer.Append(" " + typeName);
			buffer.Append(" " + name);
			if (this.initValue != null && this.initValue.Length > 0)
				buffer.Append(" = " + initValue);
			buffer.Append(";");

			return buffer.ToString();
		}
		else if ("Property".Equals(shapeType))
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			buffer.Append(visibility);
			if (isStatic)
				buffer.Append(" static");
			if (isAbstract)
				buffer.Append(" abstract");
			if (isVirtual)
				buffer.Append(" virtual");
			if (isOverride)
				buffer.Append(" override");
			buffer.Append(" " + typeName);
			buffer.Append(" " + name);

			// Properties and operations end either in a brace block around the stored body or,
			// when there is no body, in ';'.
			if (this.body != null)
				buffer.Append("\n{\n" + body + "\n}");
			else
				buffer.Append(";");
			return buffer.ToString();
		}
		else if ("Operation".Equals(shapeType))
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			buffer.Append(visibility);
			if (isStatic)
				buffer.Append(" static");

			if (isAbstract)
				buffer.Append(" abstract");
			if (isVirtual)
				buffer.Append(" virtual");
			if (isOverride)
				buffer.Append(" override");
			buffer.Append(" " + typeName);
			buffer.Append(" " + name);
			// A null parameter string concatenates as empty, giving "()".
			buffer.Append("(" + parameters + ")");
			if (this.body != null)
				buffer.Append("\n{\n" + body + "\n}");
			else
				buffer.Append(";");
			return buffer.ToString();
		}
		return null;

	}
}
}
