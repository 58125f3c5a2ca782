namespace Elrevia.Together.EcoPerformers.Basics{
	using System;
	using System.Collections;
	using Elrevia.Together.Core.Util;

	/// <summary> Implementation of <code>IPropValueConverter</code> interface.</summary>
	public class SciPropConverter : IPropValueConverter {

		/// <summary>
		/// Created on first call to getInstance and shared by all callers afterwards.
		/// </summary>
		private static SciPropConverter m_singleInstance = null;

		// Hashtables that actually do the encoding and decoding lookups
        private Hashtable m_bool2str = new Hashtable();
        private Hashtable m_str2bool = new Hashtable();
        private Hashtable m_type2str = new Hashtable();
        private Hashtable m_str2type = new Hashtable();
        private Hashtable m_classStereotype2str = new Hashtable();
        private Hashtable m_str2classStereotype = new Hashtable();
        private Hashtable m_operationStereotype2str = new Hashtable();
        private Hashtable m_str2operationStereotype = new Hashtable();
        private Hashtable m_association2str = new Hashtable();
        private Hashtable m_str2association = new Hashtable();
        private Hashtable m_associationType2str = new Hashtable();
        private Hashtable m_str2associationType = new Hashtable();
        private Hashtable m_linkStereotype2str = new Hashtable();
        private Hashtable m_str2linkStereotype = new Hashtable();
        private Hashtable m_actorStereotype2str = new Hashtable();
        private Hashtable m_useCaseStereotype2str = new Hashtable();
        private Hashtable m_packageStereotype2str = new Hashtable();
        private Hashtable m_objectStereotype2str = new Hashtable();
        private Hashtable m_componentStereotype2str = new Hashtable();

		public static SciPropConverter getInstance()
		{
			// The instance is built lazily, so every table is filled on the first call.
			if (m_singleInstance == null)
			{
				m_singleInstance = new SciPropConverter();
			}
			return m_singleInstance;
		}

		/// <summary>
		/// Returns the code unchanged. Unlike LinkCardinality2Str, it does no table lookup.
		/// </summary>
		public string getLinkCardinalityName(string sCode)
		{
			return sCode;
		}

		/// <summary>
		/// Wraps the given text as it is, without a lookup: "call" gives "&lt;&lt;call&gt;&gt;".
		/// Empty input gives "", and null input throws on Length.
		/// </summary>
		public string getLinkStereotypeName(string sCode)
		{
			string result = "";
			if (sCode.Length > 0)
				result = "<<" + sCode + ">>";
			
			return result;
		}

		/// <summary>
		/// Looks up the code, then wraps the result: "3" gives "&lt;&lt;manager&gt;&gt;". "0" gives
		/// "&lt;&lt;undefined&gt;&gt;", because ActorStereotype2Str does not skip "0". Unknown
		/// codes give "".
		/// </summary>
		public string getActorStereotypeName(string sCode)
		{
			string result = "";
			string sStereotypeName = ActorStereotype2Str(sCode);
			if (sStereotypeName.Length > 0)
				result = "<<" + sStereotypeName + ">>";
			
			return result;
		}

		/// <summary>
		/// Same pattern with the use-case table: "13" gives "&lt;&lt;role&gt;&gt;". Unknown codes
		/// give "".
		/// </summary>
		public string getUseCaseStereotypeName(string sCode)
		{
			string result = "";
			string sStereotypeName = UseCaseStereotype2Str(sCode);
			if (sStereotypeName.Length > 0)
				result = "<<" + sStereotypeName + ">>";
			
			return result;
		}

		/// <summary>
		/// Wraps the text directly. It does not use ClassStereotype2Str, so numeric codes are not
		/// translated here: "8" gives "&lt;&lt;8&gt;&gt;".
		/// </summary>
		public string getClassStereotypeName(string sCode)
		{
			string result = "";
			if (sCode.Length > 0)
				result = "<<" + sCode + ">>";
			
			return result;
		}

		/// <summary>
		/// Wraps the text directly. PackageStereotype2Str is not used.
		/// </summary>
		public string getPackageStereotypeName(string sCode)
		{
			string result = "";
			if (sCode.Length > 0)
				result = "<<" + sCode + ">>";
			
			return result;
		}

		/// <summary>
		/// Looks up the object table before wrapping: "7" gives "&lt;&lt;Database&gt;&gt;".
		/// </summary>
		public string getObjectStereotypeName(string sCode)
		{
			string result = "";
			string sStereotypeName = ObjectStereotype2Str(sCode);
			if (sStereotypeName.Length > 0)
				result = "<<" + sStereotypeName + ">>";
			
			return result;
		}

		/// <summary>
		/// Looks up the component table before wrapping: "8" gives "&lt;&lt;test
		/// component&gt;&gt;".
		/// </summary>
		public string getComponentStereotypeName(string sCode)
		{
            string result = "";
			string sStereotypeName = ComponentStereotype2Str(sCode);
			if (sStereotypeName.Length > 0)
				result = "<<" + sStereotypeName + ">>";
			
			return result;
		}

		
		/// <summary> Protected constructor that prevents anyone from instantiating this class. Creates the encoding tables.</summary>
		protected SciPropConverter()
		{
			// Each method below fills its tables with Hashtable.Add. A duplicate key throws
			// ArgumentException, so a repeated entry breaks construction and getInstance with it.
			BoolEncDec();
			TypeEncDec();
			IdlClassStereotypeEncDec();
			OperationStereotypeEncDec();
			AssociationEncDec();
			AssociationTypeEncDec();
			LinkStereotypeEncDec();
            ActorStereotypeEncDec();
            UseCaseStereotypeEncDec();
            PackageStereotypeEncDec();
            ObjectStereotypeEncDec();
            ComponentStereotypeEncDec();
		}

		/// <returns> Returns the String representation of the specified boolean  value.</returns>
		public string Bool2Str(bool blnValue)
		{
			// Both bool values are in the table, so this gives "0" for false and "1" for true.
			return (string) m_bool2str[blnValue];
		}

		/// <returns> Returns the boolean equivalent for the specified string.</returns>
		public bool Str2Bool(string sValue)
		{
			// Only "0" and "1" are keys. Any other string looks up null, and the unboxing cast
			// then throws NullReferenceException. A null key throws ArgumentNullException.
			return (bool) m_str2bool[sValue];
		}

		/// <returns> Returns the string representation of the type.</returns>
		/// <summary> Converts the id of a type (CC 3.0 string) to a CoolDesigner string.  If it is not recognized, it returns "8". </summary>
		public string Type2Str(string sValue)
		{
			string result=null;
			// Maps a type name to its code, e.g. "int" gives "6". The key is case sensitive, so
			// "Int" is not found.
			result = m_type2str[sValue] as string;
			if (result == null)
			{
				// The fallback "8" is the code of "object" in m_str2type, so unknown names come
				// back as "object".
				result = "8"; //"Object"
			}
			return result;
		}

		/// <returns> Returns a CoolDesigner 2.x id of the given string. If it is not recognized, it returns "object".</returns>
		/// <summary> Converts the type (string) to a CoolDesigner 2.x id</summary>
		public string Str2Type(string sValue)
		{
			string result=null;
			// Maps a code to its type name, e.g. "11" gives "string". A code outside 0..15 falls
			// back to "object", which agrees with the fallback in Type2Str.
			result = m_str2type[sValue] as string;
			if (result == null)
			{
				result = "object";
			}
			return result;
		}

		/// <returns> Returns the string representation of the class' stereotype</returns>
		/// <summary> Converts the CoolDesigner 2.x id of a class stereotype to a CC 3.0 string. If it is not recognized, returns a "".</summary>
		public string ClassStereotype2Str(string sValue)
		{
			string result=null;
			// "0" is skipped on purpose of the check, so it gives "" rather than "undefined",
			// although the table has a "0" entry.
			if (!sValue.Equals("0"))
				result=(string) m_classStereotype2str[sValue];
			if (result == null)
				result = "";
			return result;
		}

		/// <returns> Returns a CoolDesigner 2.x id of the given string. If it is not recognized, it returns "".</returns>
		/// <summary> Converts the class stererotype (string) to a CoolDesigner 2.x id</summary>
		public string Str2ClassStereotype(string sValue)
		{
			// Unknown names give "". The operation and link lookups below give "0" instead, so
			// callers must not assume a common fallback.
			string result= (string) m_str2classStereotype[sValue];
			if (result == null)
				result = "";
			return result;
		}

		/// <returns> Returns the string representation of the operation's stereotype</returns>
		/// <summary> Converts the CoolDesigner 2.x id of an operation stereotype to a CC 3.0 string. If it is not recognized, returns a "".</summary>
		public string OperationStereotype2Str(string sValue)
		{
			string result=null;
			// As with classes, "0" gives "", not "undefined".
			if (!sValue.Equals("0"))
				result=(string) m_operationStereotype2str[sValue];
			if (result == null)
				result = "";
			return result;
		}

		/// <returns> Returns a CoolDesigner 2.x id of the given string. If it is not recognized, it returns "0".</returns>
		/// <summary> Converts the operation stererotype (string) to a CoolDesigner 2.x id</summary>
		public string Str2OperationStereotype(string sValue)
		{
			// Unknown names fall back to "0", the same code as "undefined".
			string result= (string) m_str2operationStereotype[sValue];
			if (result == null)
				result = "0";
			return result;
		}


		/// <returns> Returns the string representation of the link's cardinality</returns>
		/// <summary> Converts the CoolDesigner 2.x id of a link's cardinality to a CC 3.0 string. If it is not recognized, returns a "".</summary>
		public string LinkCardinality2Str(string sValue)
		{
			string result=null;
			// Maps a code to its cardinality text, e.g. "2" gives "0..*" and "3" gives "1..*".
			// Codes outside 0..3 give "".
			result = (string) m_association2str[sValue];
			if (result == null)
				result = "";
			return result;
		}

		/// <returns> Returns a CoolDesigner 2.x id of the given string. If it is not recognized, it returns "".</returns>
		/// <summary> Converts the link's cardinality (string) to a CoolDesigner 2.x id</summary>
		public string Str2LinkCardinality(string sValue)
		{
			// The reverse lookup: "0..1" gives "0". Text not written exactly as in the table, such
			// as "*", gives "".
			string result= (string) m_str2association[sValue];
			if (result == null)
				result = "";
			return result;
		}

		/// <returns> Returns the string representation of the link's type</returns>
		/// <summary> Converts the CoolDesigner 2.x id of a link's type to a CC 3.0 string. If it is not recognized, returns a "".</summary>
		public string LinkType2Str(string sValue)
		{
			string result=null;
			// "1" gives "Aggregation". Codes outside 0..2 give "".
			result = (string) m_associationType2str[sValue];
			if (result == null)
				result = "";
			return result;
		}

		/// <returns> Returns a CoolDesigner 2.x id of the given string. If it is not recognized, it returns "0".</returns>
		/// <summary> Converts the link's type (string) to a CoolDesigner 2.x id</summary>
		public string Str2LinkType(string sValue)
		{
			// Unknown kinds fall back to "0", which is the code of "Association".
			string result= (string) m_str2associationType[sValue];
			if (result == null)
				result = "0";
			return result;
		}

		/// <returns> Returns the string representation of the link stereotype</returns>
		/// <summary> Converts the CoolDesigner 2.x id of a link stereotype to a CC 3.0 string. If it is not recognized, returns a "".</summary>
		public string LinkStereotype2Str(string sValue)
		{
			string result=null;
			// "17" gives "trace". Unknown codes give "".
			result = (string) m_linkStereotype2str[sValue];
			if (result == null)
				result = "";
			return result;
		}

		/// <returns> Returns a CoolDesigner 2.x id of the given string. If it is not recognized, it returns "0".</returns>
		/// <summary> Converts the link stereotype (string) to a CoolDesigner 2.x id</summary>
		public string Str2LinkStereotype(string sValue)
		{
			// Unknown names fall back to "0", which is also the code of "access", so the two
			// cannot be told apart afterwards.
			string result= (string) m_str2linkStereotype[sValue];
			if (result == null)
				result = "0";
			return result;
		}

		/// <returns> Returns the string representation of the actor's stereotype.</returns>
		/// <summary> Converts a CoolDesigner 2.x actor stereotype id into a CC 3.0 string. If it is not recognized, returns "".</summary>
		public string ActorStereotype2Str(string sValue)
		{
			// No special case for "0": it gives "undefined". The class and operation lookups
			// return "" for "0".
			string result=(string) m_actorStereotype2str[sValue];
			if (result == null)
				return "";
			return result;
		}

		/// <returns> Returns the string representation of the use case's stereotype.</returns>
		/// <summary> Converts a  CoolDesigner 2.x use case stereotype id into a CC 3.0 string. If it is not recognized, returns "".</summary>
		public string UseCaseStereotype2Str(string sValue)
		{
			string result=(string) m_useCaseStereotype2str[sValue];
			if (result == null)
				return "";
			return result;
		}

		/// <returns> Returns the string representation of the package's stereotype.</returns>
		/// <summary> Converts a  CoolDesigner 2.x package stereotype id into a CC 3.0 string. If it is not recognized, returns "".</summary>
		public string PackageStereotype2Str(string sValue)
		{
			string result=(string) m_packageStereotype2str[sValue];
			if (result == null)
				return "";
			return result;
		}

		/// <returns> Returns the string representation of the object's stereotype.</returns>
		/// <summary> Converts a  CoolDesigner 2.x object stereotype id into a CC 3.0 string. If it is not recognized, returns "".</summary>
		public string ObjectStereotype2Str(string sValue)
		{
			string result=(string) m_objectStereotype2str[sValue];
			if (result == null)
				return "";
			return result;
		}

		/// <returns> Returns the string representation of the component's stereotype.</returns>
		/// <summary> Converts a  CoolDesigner 2.x component stereotype id into a CC 3.0 string. If it is not recognized, returns "".</summary>
		public string ComponentStereotype2Str(string sValue)
		{
			string result=(string) m_componentStereotype2str[sValue];
			if (result == null)
				return "";
			return result;
		}

		/// <summary>
		/// Every pair of tables must stay mirrored. Adding a code to one direction only breaks
		/// round trips.
		/// </summary>
		private void BoolEncDec()
		{
			m_bool2str.Add(false,"0");
			m_bool2str.Add(true,"1");
			
			m_str2bool.Add("0",false);
			m_str2bool.Add("1",true);
		}

		/// <summary>
		/// Codes run from 0 to 15 in alphabetical order of the names. m_str2type below must hold
		/// the same pairs in reverse.
		/// </summary>
		private void TypeEncDec()
		{
			m_type2str.Add("bool","0");
			m_type2str.Add("byte","1");
			m_type2str.Add("char","2");
			m_type2str.Add("decimal","3");
			m_type2str.Add("double","4");
			m_type2str.Add("float","5");
			m_type2str.Add("int","6");
			m_type2str.Add("long","7");
			m_type2str.Add("object","8");
			m_type2str.Add("sbyte","9");
			m_type2str.Add("short","10");
			m_type2str.Add("string","11");
			m_type2str.Add("uint","12");
			m_type2str.Add("ulong","13");
			m_type2str.Add("ushort","14");
			m_type2str.Add("void","15");


			m_str2type.Add("0","bool");
			m_str2type.Add("1","byte");
			m_str2type.Add("2","char");
			m_str2type.Add("3","decimal");
			m_str2type.Add("4","double");
			m_str2type.Add("5","float");
			m_str2type.Add("6","int");
			m_str2type.Add("7","long");
			m_str2type.Add("8","object");
			m_str2type.Add("9","sbyte");
			m_str2type.Add("10","short");
			m_str2type.Add("11","string");
			m_str2type.Add("12","uint");
			m_str2type.Add("13","ulong");
			m_str2type.Add("14","ushort");
			m_str2type.Add("15","void");
		}

		/// <summary>
		/// 31 entries, codes 0..30, in both directions. Keep both lists in step when adding a
		/// stereotype.
		/// </summary>
		private void IdlClassStereotypeEncDec()
		{
			m_str2classStereotype.Add("undefined","0");
			m_str2classStereotype.Add("Idl-Interface","1");
			m_str2classStereotype.Add("abstractfactory","2");
			m_str2classStereotype.Add("actor","3");
			m_str2classStereotype.Add("boundary","4");
			m_str2classStereotype.Add("container","5");
			m_str2classStereotype.Add("control","6");
			m_str2classStereotype.Add("description","7");
			m_str2classStereotype.Add("entity","8");
			m_str2classStereotype.Add("enumeration","9");
			m_str2classStereotype.Add("exception","10");
			m_str2classStereotype.Add("factory","11");
			m_str2classStereotype.Add("implementationClass","12");
			m_str2classStereotype.Add("interface","13");
			m_str2classStereotype.Add("metaclass","14");
			m_str2classStereotype.Add("mi-detail","15");
			m_str2classStereotype.Add("moment-interval","16");
			m_str2classStereotype.Add("party","17");
			m_str2classStereotype.Add("place","18");
			m_str2classStereotype.Add("plug-in point","19");
			m_str2classStereotype.Add("powertype","20");
			m_str2classStereotype.Add("process","21");
			m_str2classStereotype.Add("role","22");
			m_str2classStereotype.Add("stereotype","23");
			m_str2classStereotype.Add("struct","24");
			m_str2classStereotype.Add("thing","25");
			m_str2classStereotype.Add("thread","26");
			m_str2classStereotype.Add("type","27");
			m_str2classStereotype.Add("union","28");
			m_str2classStereotype.Add("utility","29");
			m_str2classStereotype.Add("visitor","30");

			m_classStereotype2str.Add("0","undefined");
			m_classStereotype2str.Add("1","Idl-Interface");
			m_classStereotype2str.Add("2","abstractfactory");
			m_classStereotype2str.Add("3","actor");
			m_classStereotype2str.Add("4","boundary");
			m_classStereotype2str.Add("5","container");
			m_classStereotype2str.Add("6","control");
			m_classStereotype2str.Add("7","description");
			m_classStereotype2str.Add("8","entity");
			m_classStereotype2str.Add("9","enumeration");
			m_classStereotype2str.Add("10","exception");
			m_classStereotype2str.Add("11","factory");
			m_classStereotype2str.Add("12","implementationClass");
			m_classStereotype2str.Add("13","interface");
			m_classStereotype2str.Add("14","metaclass");
			m_classStereotype2str.Add("15","mi-detail");
			m_classStereotype2str.Add("16","moment-interval");
			m_classStereotype2str.Add("17","party");
			m_classStereotype2str.Add("18","place");
			m_classStereotype2str.Add("19","plug-in point");
			m_classStereotype2str.Add("20","powertype");
			m_classStereotype2str.Add("21","process");
			m_classStereotype2str.Add("22","role");
			m_classStereotype2str.Add("23","stereotype");
			m_classStereotype2str.Add("24","struct");
			m_classStereotype2str.Add("25","thing");
			m_classStereotype2str.Add("26","thread");
			m_classStereotype2str.Add("27","type");
			m_classStereotype2str.Add("28","union");
			m_classStereotype2str.Add("29","utility");
			m_classStereotype2str.Add("30","visitor");
			return;
		}

		/// <summary>
		/// Codes 0..4. Code 1, "constructor", is matched by text elsewhere through these tables.
		/// </summary>
		private void OperationStereotypeEncDec()
		{
			m_str2operationStereotype.Add("undefined","0");
			m_str2operationStereotype.Add("constructor","1");
			m_str2operationStereotype.Add("external","2");
			m_str2operationStereotype.Add("query","3");
			m_str2operationStereotype.Add("update","4");

			m_operationStereotype2str.Add("0","undefined");
			m_operationStereotype2str.Add("1","constructor");
			m_operationStereotype2str.Add("2","external");
			m_operationStereotype2str.Add("3","query");
			m_operationStereotype2str.Add("4","update");
		}

		/// <summary>
		/// Only four cardinalities are known. Any other multiplicity text has no code.
		/// </summary>
		private void AssociationEncDec()
		{
			m_str2association.Add("0..1","0");
			m_str2association.Add("1","1");
			m_str2association.Add("0..*","2");
			m_str2association.Add("1..*","3");

			m_association2str.Add("0","0..1");
			m_association2str.Add("1","1");
			m_association2str.Add("2","0..*");
			m_association2str.Add("3","1..*");
		}

		private void AssociationTypeEncDec()
		{
			m_str2associationType.Add("Association","0");
			m_str2associationType.Add("Aggregation","1");
            m_str2associationType.Add("Composition","2");

			m_associationType2str.Add("0","Association");
			m_associationType2str.Add("1","Aggregation");
			m_associationType2str.Add("2","Composition");
		}

		/// <summary>
		/// Codes 0..18, alphabetical except that "instanceOf" comes before "instantiate".
		/// </summary>
		private void LinkStereotypeEncDec()
		{
			m_str2linkStereotype.Add("access","0");
			m_str2linkStereotype.Add("becomes","1");
			m_str2linkStereotype.Add("bind","2");
			m_str2linkStereotype.Add("call","3");
			m_str2linkStereotype.Add("compilation","4");
			m_str2linkStereotype.Add("derive","5");
			m_str2linkStereotype.Add("friend","6");
			m_str2linkStereotype.Add("import","7");
			m_str2linkStereotype.Add("include","8");
			m_str2linkStereotype.Add("information","9");
			m_str2linkStereotype.Add("instanceOf","10");
			m_str2linkStereotype.Add("instantiate","11");
			m_str2linkStereotype.Add("powertype","12");
			m_str2linkStereotype.Add("refine","13");
			m_str2linkStereotype.Add("run-time","14");
			m_str2linkStereotype.Add("send","15");
			m_str2linkStereotype.Add("supports","16");
			m_str2linkStereotype.Add("trace","17");
			m_str2linkStereotype.Add("use","18");

			m_linkStereotype2str.Add("0","access");
			m_linkStereotype2str.Add("1","becomes");
			m_linkStereotype2str.Add("2","bind");
			m_linkStereotype2str.Add("3","call");
			m_linkStereotype2str.Add("4","compilation");
			m_linkStereotype2str.Add("5","derive");
			m_linkStereotype2str.Add("6","friend");
			m_linkStereotype2str.Add("7","import");
			m_linkStereotype2str.Add("8","include");
			m_linkStereotype2str.Add("9","information");
			m_linkStereotype2str.Add("10","instanceOf");
			m_linkStereotype2str.Add("11","instantiate");
			m_linkStereotype2str.Add("12","powertype");
			m_linkStereotype2str.Add("13","refine");
			m_linkStereotype2str.Add("14","run-time");
			m_linkStereotype2str.Add("15","send");
			m_linkStereotype2str.Add("16","supports");
			m_linkStereotype2str.Add("17","trace");
			m_linkStereotype2str.Add("18","use");
		}

		/// <summary>
		/// Actor, use-case, package, object and component tables have no reverse table, so these
		/// stereotypes only convert from code to text.
		/// </summary>
		private void ActorStereotypeEncDec()
		{
			m_actorStereotype2str.Add("0","undefined");
			m_actorStereotype2str.Add("1","case worker");
			m_actorStereotype2str.Add("2","internal worker");
			m_actorStereotype2str.Add("3","manager");
			m_actorStereotype2str.Add("4","worker");
			return;
		}

		private void UseCaseStereotypeEncDec()
		{
			m_useCaseStereotype2str.Add("0","undefined");
			m_useCaseStereotype2str.Add("1","idl-interface");
			m_useCaseStereotype2str.Add("2","abstractfactory");
			m_useCaseStereotype2str.Add("3","actor");
			m_useCaseStereotype2str.Add("4","description");
			m_useCaseStereotype2str.Add("5","factory");
			m_useCaseStereotype2str.Add("6","implementationClass");
			m_useCaseStereotype2str.Add("7","metaclass");
			m_useCaseStereotype2str.Add("8","mi-detail");
			m_useCaseStereotype2str.Add("9","moment-interval");
			m_useCaseStereotype2str.Add("10","party");
			m_useCaseStereotype2str.Add("11","place");
			// Spelled "plug-in-point" here but "plug-in point" in the class table. The two are not
			// interchangeable as keys.
			m_useCaseStereotype2str.Add("12","plug-in-point");
			m_useCaseStereotype2str.Add("13","role");
			m_useCaseStereotype2str.Add("14","thing");
			m_useCaseStereotype2str.Add("15","thread");
			m_useCaseStereotype2str.Add("16","type");
			m_useCaseStereotype2str.Add("17","utility");
			m_useCaseStereotype2str.Add("18","visitor");
			return;
		}

		private void PackageStereotypeEncDec()
		{
			m_packageStereotype2str.Add("0","undefined");
			m_packageStereotype2str.Add("1","data management");
			m_packageStereotype2str.Add("2","facade");
			m_packageStereotype2str.Add("3","framework");
			m_packageStereotype2str.Add("4","human interaction");
			m_packageStereotype2str.Add("5","problem domain");
			m_packageStereotype2str.Add("6","stub");
			m_packageStereotype2str.Add("7","subsystem");
			m_packageStereotype2str.Add("8","system");
			m_packageStereotype2str.Add("9","system interaction");
			return;
		}

		private void ObjectStereotypeEncDec()
		{
			m_objectStereotype2str.Add("0","undefined");
			m_objectStereotype2str.Add("1","actor");
			m_objectStereotype2str.Add("2","boundary");
			m_objectStereotype2str.Add("3","control");
			m_objectStereotype2str.Add("4","entity");
			m_objectStereotype2str.Add("5","worker");
			m_objectStereotype2str.Add("6","case worker");
			// The capital D is part of the value and appears as it is in the wrapped name.
			m_objectStereotype2str.Add("7","Database");
			return;
		}

		private void ComponentStereotypeEncDec()
		{
			m_componentStereotype2str.Add("0","undefined");
			m_componentStereotype2str.Add("1","application");
			m_componentStereotype2str.Add("2","document");
			m_componentStereotype2str.Add("3","executable");
			m_componentStereotype2str.Add("4","file");
			m_componentStereotype2str.Add("5","library");
			m_componentStereotype2str.Add("6","page");
			m_componentStereotype2str.Add("7","table");
			m_componentStereotype2str.Add("8","test component");
			return;
		}
	}
}
