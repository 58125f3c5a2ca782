using System;
using System.Collections;
using System.Collections.Specialized;

using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Compiler
{
	/// <summary>
	/// Translates templet sample names to model elements names. Also contains other tables
	/// used by compiler.
	/// </summary>
	internal class CompilerTables
	{
		/// <summary>
		/// Keys are the link metaclass names; a shape type counts as a link only if it is a key
		/// here, and the stored value is never read.
		/// </summary>
		private static StringDictionary m_metaclassTable;
		private static StringCollection m_containerInputNameTable;
		private static StringCollection m_changeInputNameTable;
		private static StringCollection m_linkInputNameTable;
		private static StringCollection m_callInputNameTable;
		private static Hashtable m_elementProperties;
		/// <summary>
		/// Reverse of the element property table, mapping element property name back to sample
		/// name, so every element property name may be added only once.
		/// </summary>
		private static Hashtable m_templetProperties;
		/// <summary>
		/// Holds only the sample names whose value is Boolean; lookups must use the sample name,
		/// not the element name.
		/// </summary>
		private static Hashtable m_booleanTempletProperties;
		private static Hashtable m_elementMetaclasses;
		private static Hashtable m_templetMetaclasses;
		/// <summary>
		/// Filled from the container node metaclass list in the static constructor; a duplicate
		/// name in that list makes StringDictionary.Add throw and the type fails to initialise.
		/// </summary>
		private static StringDictionary m_nonDiagramContainers;
		/// <summary>
		/// Entries are metaclass name followed directly by element property name with no separator,
		/// for example "Note Link@clientCardinality"; the prefix "link" stands for every link
		/// metaclass.
		/// </summary>
		private static StringCollection m_unsupportedSetProperties;

		public const string BODY               = "body";
		public const string VISIBILITY         = "visibility";
		/// <summary>
		/// The constant name is spelled INITIAL_VALIE and is used under that spelling elsewhere, so
		/// renaming it means changing every use.
		/// </summary>
		public const string INITIAL_VALIE      = "initialValue";
		public const string INIT_CONSTRUCTOR   = "constructorInit";
		public const string PARAMS             = "params";
		public const string TYPE_NAME          = "typeName";

		public const string ABSTRACT           = "abstract";
		public const string OVERRIDE           = "override";
		public const string STATIC             = "static";
		public const string VIRTUAL            = "virtual";
		public const string READONLY           = "readOnly";
		public const string CONST              = "const";
		public const string CONSTRUCTOR        = "constructor";
		public const string DESTRUCTOR         = "destructor";
		public const string SEALED             = "sealed";

        public const string DESCRIPTION        = "description";

        public const string PATTERN_UPID       = "patternUPID";
        public const string PATTERN_PARAMETERS = "patternParameters";
        public const string LINK_SUPPLIER_ROLE = "supplierRole";
        public const string POSITIONS			 = "positions";
        public const string BG_COLOR			 = "backgroundColor";
	    public const string FG_COLOR			 = "foregroundColor";
	
		/// <summary>
		/// Checks whether the input shape is a link
		/// </summary>
		/// <param name="sShapetype">Shapetype value</param>
		/// <returns>True if the input shape is a link; False if not.</returns>
		public static bool IsLinkMetaclass (string sShapetype)
		{
			// StringDictionary keys ignore case, so "note link" also counts as a link; a null
			// argument makes ContainsKey throw.
			return( m_metaclassTable.ContainsKey(sShapetype));
		}

		/// <summary>
		/// Returns the collection of templet variables that can be input to Create operation
		/// </summary>
		public static StringEnumerator GetInNamesForCreate()
		{
			// Every call returns a fresh enumerator over the shared collection; callers consume it
			// once with MoveNext.
			return( m_containerInputNameTable.GetEnumerator() );
		}

		/// <summary>
		/// Returns the collection of templet variables that can be input to Modify operation
		/// </summary>
		public static StringEnumerator GetInNamesForModify()
		{
			return( m_changeInputNameTable.GetEnumerator() );
		}

		/// <summary>
		/// Returns the collection of templet variables that can be input to CreateLink operation
		/// </summary>
		public static StringEnumerator GetInNamesForCreateLink()
		{
			return( m_linkInputNameTable.GetEnumerator() );
		}

		/// <summary>
		/// Returns the collection of templet variables that can be input to Call operation
		/// </summary>
		public static StringEnumerator GetInNamesForCall()
		{
			return( m_callInputNameTable.GetEnumerator() );
		}

		/// <summary>
		/// Translates element property sample name to element property name
		/// </summary>
		/// <param name="name">Element property sample name</param>
		/// <returns>Element property name or null if not found</returns>
		public static string GetElementPropertyName(string name)
		{
			string res = null;
			// Hashtable.ContainsKey throws on a null key, so callers must not pass null; an
			// unknown name yields null.
			if (m_elementProperties.ContainsKey(name))
				res = m_elementProperties[name] as string;
			return res;
		}

		/// <summary>
		/// Translates templet variable sample name to element property name
		/// </summary>
		/// <param name="name">Templet variable sample name</param>
		/// <returns>Element property name or null if not found</returns>
		public static string GetTempletPropertyName(string name)
		{
			string res = null;
			if (m_templetProperties.ContainsKey(name))
				res = m_templetProperties[name] as string;
			return res;
		}

		/// <summary>
		/// Checks whether element property type is Boolean.
		/// </summary>
		/// <param name="name">Element's property name.</param>
		/// <returns>True if the specified property type is Boolean; False if not.</returns>
		public static bool IsBooleanTemplateProperty(string name)
		{
			return m_booleanTempletProperties.ContainsKey(name);
		}

		/// <summary>
		/// Translates metaclass sample name to metaclass name
		/// </summary>
		/// <param name="name">Metaclass sample name</param>
		/// <returns>Metaclass name or null if not found</returns>
		public static string GetElementMetaclass(string name)
		{
			string res = null;
			if (m_elementMetaclasses.ContainsKey(name))
				res = m_elementMetaclasses[name] as string;
			return res;
		}

		/// <summary>
		/// Translates metaclass name to metaclass sample name
		/// </summary>
		/// <param name="name">Metaclass name</param>
		/// <returns>Metaclass sample name or null if not found</returns>
		public static string GetTempletMetaclass(string name)
		{
			string res = null;
			if (m_templetMetaclasses.ContainsKey(name))
				res = m_templetMetaclasses[name] as string;
			return res;
		}

		/// <summary>
		/// Checks whether the shape type is a non diagram container, such as Project, Package, Class, Interface.
		/// </summary>
		/// <param name="sShapetype">Shapetype value</param>
		/// <returns>True if the shape type is a non diagram container; False if not.</returns>
		public static bool IsNonDiagramContainer(string sShapetype)
		{
			// Case-insensitive, like every StringDictionary lookup.
			return( m_nonDiagramContainers.ContainsKey(sShapetype));
		}


        /// <summary>
		/// Checks whether setting the property is unsupported for the metaclass
		/// </summary>
		/// <param name="metaclass">Metaclass sample name</param>
		/// <param name="property">Property name</param>
		/// <returns>True if unsupported, otherwise false</returns>
		public static bool IsUnsupportedSetProperty(string metaclass, string property)
		{
			// Link metaclasses share the "link" entries, so "link$name" blocks setting the name on
			// every link type, in addition to any entry for the metaclass itself.
			if(IsLinkMetaclass(metaclass) && m_unsupportedSetProperties.Contains("link"+property))
				return true;
			// The key is the plain concatenation, so the property must be the element name such as
			// "@clientCardinality", not the sample name "clientCardinality".
			return m_unsupportedSetProperties.Contains(metaclass+property);
		}

		// adds a property to tables
		private static void AddProperty(string templProp, string elementProp, bool isBoolean)
		{
			// Both Hashtable.Add calls throw on a duplicate key, so a repeated sample name or a
			// repeated element name stops type initialisation.
			m_elementProperties.Add(templProp, elementProp);
			m_templetProperties.Add(elementProp, templProp);
			// Boolean entries are keyed by sample name, which IsBooleanTemplateProperty expects.
			if (isBoolean) m_booleanTempletProperties.Add(templProp, elementProp);
		}

		/// <summary>
		/// Fills tables with element and templet properties names sample equivalents
		/// </summary>
		private static void FillProperties()
		{
			m_elementProperties = new Hashtable();
			m_templetProperties = new Hashtable();
			m_booleanTempletProperties = new Hashtable();

			AddProperty("name",               				"$name", false);
			AddProperty("alias",              				"Alias", false);
			AddProperty("author",             				"@author", false);
			AddProperty(STATIC,           							"Static", true);
			AddProperty(TYPE_NAME,           					"TypeName", false);
			AddProperty(VISIBILITY,           					"Visibility", false);
			AddProperty("stereotype",         				"@stereotype", false);
			AddProperty(ABSTRACT,           				"$abstract", true);
			AddProperty(SEALED,           						"Sealed", true);
			AddProperty("persistent",       					"$persistence", false);
			AddProperty("version",          					"Version", false);
			AddProperty("since",              					"Since", false);
			AddProperty(CONST,							    	"Const", true);
			AddProperty(READONLY,           				"ReadOnlyModifier", true);
			AddProperty("associates",       					"Associates", false);
			AddProperty("new",              					"New", true);
			AddProperty(INITIAL_VALIE,          				"InitialValue", false);
			AddProperty(PARAMS,            							"Params", false);
			AddProperty(VIRTUAL,            				"Virtual", true);
			AddProperty(OVERRIDE,           				"Override", true);
			AddProperty("input",            					"Input", false);
			AddProperty("output",           					"Output", false);
			AddProperty("time",             					"Time", false);
			AddProperty("preCondition",     				"PreCondition", false);
			AddProperty("postCondition",    				"PostCondition", false);
			AddProperty("semantics",        				"Semantics", false);
			AddProperty(BODY,						    		"Body", false);
			AddProperty(CONSTRUCTOR,        				"Constructor", true);
			AddProperty(DESTRUCTOR,         				"Destructor", true);
			AddProperty(INIT_CONSTRUCTOR,   			"$constructorInitializer", false);
			AddProperty("setter",           					"Setter", true);
			AddProperty("getter",           					"Getter", true);
			AddProperty("text",             				"$note_text", false);			
			AddProperty("explanation",      			"$explanation", false);
			AddProperty("label",            					"@label", false);
			AddProperty("clientRole",       				"@clientRole", false);
			// Client and supplier cardinality are deliberately crossed: sample "clientCardinality"
			// sets "@supplierCardinality" and the reverse on the next mapping; keep both lines
			// paired when editing.
			AddProperty("clientCardinality", 			"@supplierCardinality", false);
			AddProperty(LINK_SUPPLIER_ROLE,              		"@supplierRole", false);
			AddProperty("supplierCardinality",			"@clientCardinality", false);
			AddProperty("chainNumber",      				"ChainNumber", false);
			AddProperty("nonatomicDelivery",			"NonatomicDelivery", true);
			AddProperty("returnArrow",      				"ReturnArrow", true);
            AddProperty(DESCRIPTION,                    "Description", false);
            AddProperty(PATTERN_UPID,               	"PatternUPID", false);
            AddProperty(PATTERN_PARAMETERS,      		"PatternParameters", false);
            // Sample and element name are the same string here, which is allowed because the two
            // tables are separate.
            AddProperty(POSITIONS,			          	POSITIONS, false);
            AddProperty(BG_COLOR,			          		"background_color", false);
			AddProperty(FG_COLOR,			          		"foreground_color", false);
		}

		// adds an element metaclass to tables
		private static void AddElementMetaclass(string templMetaclass, string elementMetaclass)
		{
			// Metaclass sample and element names are currently identical, but lookups still go
			// through the table so the two may diverge.
			m_elementMetaclasses.Add(templMetaclass, elementMetaclass);
			m_templetMetaclasses.Add(elementMetaclass, templMetaclass);
		}

		/// <summary>
		/// Fills tables with templet and element metaclasses sample equivalents
		/// </summary>
		private static void FillMetaclasses()
		{
			// Both tables are recreated each call, so calling this a second time discards earlier
			// entries instead of throwing on duplicates.
			m_elementMetaclasses = new Hashtable();
			m_templetMetaclasses = new Hashtable();

			AddElementMetaclass("Project",              "Project");
			AddElementMetaclass("Package",              "Package");
			AddElementMetaclass("Class",                "Class");
			AddElementMetaclass("Interface",            "Interface");
			AddElementMetaclass("Attribute",            "Attribute");
			AddElementMetaclass("Operation",            "Operation");
			AddElementMetaclass("Property",             "Property");
			AddElementMetaclass("Generalization Link",  "Generalization Link");
			AddElementMetaclass("Implementation Link",  "Implementation Link");
			AddElementMetaclass("Association Link",     "Association Link");
			AddElementMetaclass("Dependency Link",      "Dependency Link");
			AddElementMetaclass("Package Diagram",      "Package Diagram");
			AddElementMetaclass("Class Diagram",        "Class Diagram");
			AddElementMetaclass("Use Case Diagram",     "Use Case Diagram");
			AddElementMetaclass("Interaction Diagram",  "Interaction Diagram");
			AddElementMetaclass("State Diagram",        "State Diagram");
			AddElementMetaclass("Activity Diagram",     "Activity Diagram");
			AddElementMetaclass("Component Diagram",    "Component Diagram");
			AddElementMetaclass("Deployment Diagram",   "Deployment Diagram");
			AddElementMetaclass("Note",                 "Note");
			AddElementMetaclass("Object",               "Object");
			AddElementMetaclass("Actor",                "Actor");
			AddElementMetaclass("Use Case",             "Use Case");
			AddElementMetaclass("Extension Point",      "Extension Point");
			AddElementMetaclass("System Boundary",      "System Boundary");
			AddElementMetaclass("State",                "State");
			AddElementMetaclass("Start State",          "Start State");
			AddElementMetaclass("End State",            "End State");
			AddElementMetaclass("History",              "History");
			AddElementMetaclass("Internal Transition",  "Internal Transition");
			AddElementMetaclass("Deferred Event",       "Deferred Event");
			AddElementMetaclass("Synchronization Bar",  "Synchronization Bar");
			AddElementMetaclass("Activity",             "Activity");
			AddElementMetaclass("Decision",             "Decision");
			AddElementMetaclass("Signal Receipt",       "Signal Receipt");
			AddElementMetaclass("Signal Sending",       "Signal Sending");
			AddElementMetaclass("Swimlane",             "Swimlane");
			AddElementMetaclass("Subsystem",            "Subsystem");
			AddElementMetaclass("Component",            "Component");
			AddElementMetaclass("Node",                 "Node");
			AddElementMetaclass("Activation",           "Activation");
			AddElementMetaclass("Conditional Block",    "Conditional Block");
			AddElementMetaclass("Note Link",            "Note Link");
			AddElementMetaclass("Communicates Link",    "Communicates Link");
			AddElementMetaclass("Extends Link",         "Extends Link");
			AddElementMetaclass("Includes Link",        "Includes Link");
			AddElementMetaclass("Message Link",         "Message Link");
			AddElementMetaclass("Return Link",          "Return Link");
			AddElementMetaclass("Collaboration Link",   "Collaboration Link");
			AddElementMetaclass("Aggregates Link",      "Aggregates Link");
			AddElementMetaclass("Transition",           "Transition");
			AddElementMetaclass("Object Flow",          "Object Flow");
			AddElementMetaclass("Supports Link",        "Supports Link");
            AddElementMetaclass("Pattern",              "Pattern");
            AddElementMetaclass("Pattern Link",        "Pattern Link");
		}

		/// <summary>
		/// Fills container with metaclasses for which "set" operation is not sypported
		/// </summary>
		private static void FillUnsupportedSetProperties()
		{
			// These keys must use element property names and exact metaclass names, as
			// IsUnsupportedSetProperty builds its key that way; StringCollection.Contains is
			// case-sensitive.
			m_unsupportedSetProperties.Add("link$name");
			m_unsupportedSetProperties.Add("Extends Link@clientCardinality");
			m_unsupportedSetProperties.Add("Extends Link@supplierCardinality");
			m_unsupportedSetProperties.Add("Generalization Link@clientCardinality");
			m_unsupportedSetProperties.Add("Generalization Link@supplierCardinality");
			m_unsupportedSetProperties.Add("Implementation Link@clientCardinality");
			m_unsupportedSetProperties.Add("Implementation Link@supplierCardinality");
			m_unsupportedSetProperties.Add("Note Link@clientCardinality");
			m_unsupportedSetProperties.Add("Note Link@supplierCardinality");
		}

		// static constructor
		static CompilerTables()
		{
			m_metaclassTable = new StringDictionary();
			m_metaclassTable.Add("Aggregates Link",     "Aggregates Link");
			m_metaclassTable.Add("Association Link",    "Association Link");
			m_metaclassTable.Add("Dependency Link",     "Dependency Link");
			m_metaclassTable.Add("Generalization Link", "Generalization Link");
			m_metaclassTable.Add("Implementation Link", "Implementation Link");
			m_metaclassTable.Add("Note Link",           "Note Link");
			m_metaclassTable.Add("Communicates Link",   "Communicates Link");
			m_metaclassTable.Add("Extends Link",        "Extends Link");
			m_metaclassTable.Add("Includes Link",       "Includes Link");
			m_metaclassTable.Add("Transition",          "Transition");
			m_metaclassTable.Add("Object Flow",         "Object Flow");
			m_metaclassTable.Add("Supports Link",       "Supports Link");
			m_metaclassTable.Add("Collaboration Link",  "Collaboration Link");
			m_metaclassTable.Add("Message Link",        "Message Link");
			m_metaclassTable.Add("Return Link",         "Return Link");
			m_metaclassTable.Add("Pattern Link",       	"Pattern Link");

			m_containerInputNameTable = new StringCollection();
			m_containerInputNameTable.Add("parent");
			m_containerInputNameTable.Add("shapetype");

			m_changeInputNameTable = new StringCollection();
			m_changeInputNameTable.Add("parent");

			m_linkInputNameTable = new StringCollection();
			m_linkInputNameTable.Add("client");
			m_linkInputNameTable.Add("supplier");

			m_callInputNameTable = new StringCollection();
			m_callInputNameTable.Add("upid");
			m_callInputNameTable.Add("parent");

			// These fields are set to null here and then filled by the Fill methods below, which
			// must run before any lookup.
			m_elementProperties = null;
			m_templetProperties = null;
			m_booleanTempletProperties = null;
			m_elementMetaclasses = null;
			m_templetMetaclasses = null;

			m_nonDiagramContainers = new StringDictionary();
			// fill using the information obtained from Pattern Registry Access
			foreach(string mc in PatternConstants.ContainerNodeMetaclasses)
			{
				// A duplicate metaclass in the constant list makes StringDictionary.Add throw here
				// and the type becomes unusable.
				m_nonDiagramContainers.Add(mc, mc);
			}

			m_unsupportedSetProperties = new StringCollection();

			// Order matters only in that each Fill must follow the creation of the collection it
			// writes to; the unsupported list is created just above.
			FillMetaclasses();
			FillUnsupportedSetProperties();
			FillProperties();
		}
	}
}
