/*
 * Holds an XMI 1.1 expression, meaning its kind (used as the element tag), its language and its
 * body. On export it writes them as one element with language and body attributes and no children.
 * On import it fills language and body from attributes. init normalizes export input: init("Foo",
 * null, "OCL") gives myName "Expression", body "" and language "OCL".
 */
namespace Elrevia.Together.XMIExchange.elements
{
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Export = Elrevia.Together.XMIExchange.util.XMI11Export;
	using XMLWriter = Elrevia.Together.XMIExchange.util.XMLWriter;
	using System;
	
	public class XMIExpression:XMIAbstractElement
	{
		public const System.String EXPRESSION = "Expression";
		public const System.String ITERATIONEXPRESSION = "IterationExpression";
		public const System.String OBJECTSETEXPRESSION = "ObjectSetExpression";
		public const System.String ACTIONEXPRESSION = "ActionExpression";
		public const System.String ARGLISTSEXPRESSION = "ArgListsExpression";
		public const System.String BOOLEANEXPRESSION = "BooleanExpression";
		public const System.String LANGUAGE = "language";
		public const System.String BODY = "body";
		/// <summary>XMI 1.1 language </summary>
		private System.String language;
		/// <summary>XMI 1.1 body.</summary>
		private System.String body;
		
		// for reader
		public XMIExpression(System.String name)
		{
			// Reader constructor: language and body stay null until setProperty sets them.
			myName = name;
		}
		public XMIExpression(XMLWriter writer, System.String value):base(writer)
		{
			init(null, value, null);
		}
		
		public XMIExpression(XMLWriter writer, System.String value, System.String lang):base(writer)
		{
			init(null, value, lang);
		}
		
		public XMIExpression(XMLWriter writer, System.String type, System.String value, System.String lang):base(writer)
		{
			init(type, value, lang);
		}
		private void  init(System.String type, System.String value, System.String lang)
		{
			// The type must equal one of the six kinds exactly (case-sensitive). Anything else,
			// including null, falls back to Expression.
			if (ITERATIONEXPRESSION.Equals(type) || BOOLEANEXPRESSION.Equals(type) || OBJECTSETEXPRESSION.Equals(type) || ACTIONEXPRESSION.Equals(type) || ARGLISTSEXPRESSION.Equals(type) || EXPRESSION.Equals(type))
			{
				myName = type;
			}
			else
			{
				myName = EXPRESSION;
			}
			// Null body and language become empty strings, so the writer always gets a string for
			// them.
			if (value == null)
			{
				body = "";
			}
			else
			{
				body = value;
			}
			if (lang == null)
			{
				language = "";
			}
			else
			{
				language = lang;
			}
		}
		
		/// <summary> Method for writing out XMI 1.1 element.
		/// </summary>
		/// <exception cref="Exception">
		/// </exception>
		public override void  writeXMI11Element()
		{
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute(LANGUAGE, language, true);
			myWriter.writeAttribute(BODY, body);
			myWriter.writeCloseBrasket(true);
		}
		
		/// <summary>
		/// Returns the element tag, i.e. the expression kind.
		/// </summary>
		public virtual System.String getType()
		{
			return myName;
		}
		
		public virtual System.String getLanguage()
		{
			return language;
		}
		
		public virtual System.String getBody()
		{
			return body;
		}
		
		/// <summary>
		/// Unlike init, these setters store null as given.
		/// </summary>
		public virtual void  setLanguage(System.String lang)
		{
			language = lang;
		}
		
		public virtual void  setBody(System.String value)
		{
			body = value;
		}
		
		/// <summary> Method for seting entity property.
		/// </summary>
		/// <param name="name">
		/// </param>
		/// <param name="value">
		/// </param>
		/// <exception cref="XMIException">
		/// </exception>
		public override OpenAPI3.Model.Elements.Entity setProperty(System.String name, System.String value)
		{
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}
			
			// Only language and body are accepted. Any other attribute throws, naming the
			// attribute and the tag, e.g. "UML:BooleanExpression".
			if (name.Equals(LANGUAGE))
			{
				language = value;
			}
			else if (name.Equals(BODY))
			{
				body = value;
			}
			else
			{
				throw new XMIException("xmi.import.error.unsupported.attribute.in", name, "UML" + ":" + myName);
			}
			
			// Returns null because no RWI entity is built for an expression.
			return null;
		}
	}
}
