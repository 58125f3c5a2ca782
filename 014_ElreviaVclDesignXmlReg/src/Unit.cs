/*
 * Registers design-time property editors for TXMLDocument. The static constructor first runs the
 * static setup of the design-interface and XML DOM units. Register then looks up the document's
 * class reference and binds four of its properties, each by property type and name, to an editor's
 * Factory. Each Factory's single ClassValue carries that editor's type handle.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.XmlDoc;
using Elrevia.Vcl.XmlDom;

namespace Elrevia.Vcl.Design.XmlReg
{
	/// <summary>
	/// The package's unit: the keys of the texts its editors show, and Register, which gives the XML document's
	/// vendor, file name, indent and XML properties their editors.
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// Each key is the namespace, a colon and the constant's own name; as const values they are
		/// compiled into every caller, so changing one means rebuilding those callers.
		/// </summary>
		[TResourceKeyString] public const string SXMLFilter = "Elrevia.Vcl.Design.XmlReg:SXMLFilter";
		[TResourceKeyString] public const string SOpenXMLTitle = "Elrevia.Vcl.Design.XmlReg:SOpenXMLTitle";
		[TResourceKeyString] public const string STab = "Elrevia.Vcl.Design.XmlReg:STab";
		[TResourceKeyString] public const string SSpace = "Elrevia.Vcl.Design.XmlReg:SSpace";
		[TResourceKeyString] public const string SSpacePlural = "Elrevia.Vcl.Design.XmlReg:SSpacePlural";

		/// <summary>
		/// RunClassConstructor runs a type's static constructor at most once, so the two units'
		/// static setup is done before Register or any member here is used, and repeating the call
		/// elsewhere does no harm.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignIntf.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.XmlDom.Unit).TypeHandle);
		}

		public static void Register()
		{
			ClassReference document = Elrevia.Delphi.System.Unit.GetClassReference(typeof(TXMLDocument).TypeHandle);
			// Each call pairs a property type, the document class and a property name with an
			// editor class; string serves both FileName and NodeIndentStr, which only the name
			// tells apart.
			Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TDOMVendor), document, "DOMVendor", TXMLDocumentDOMVendorProperty.Factory.ClassValue);
			Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), document, "FileName", TXMLDocumentFileProperty.Factory.ClassValue);
			Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), document, "NodeIndentStr", TXMLNodeIndentStrProperty.Factory.ClassValue);
			Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), document, "XML", TXMLProperty.Factory.ClassValue);
		}
	}

	internal partial class TXMLDocumentDOMVendorProperty
	{
		public class Factory : TBasePropertyEditor.TPropertyEditorClass
		{
			public static Factory ClassValue = new Factory();
			/// <summary>
			/// Records only the editor type's handle and no parent reference; ClassValue is made
			/// once, on first use of Factory, and is what Register passes.
			/// </summary>
			public Factory() { FInstanceTypeHandle = typeof(TXMLDocumentDOMVendorProperty).TypeHandle; }
		}
	}

	internal partial class TXMLDocumentFileProperty
	{
		public class Factory : TBasePropertyEditor.TPropertyEditorClass
		{
			public static Factory ClassValue = new Factory();
			public Factory() { FInstanceTypeHandle = typeof(TXMLDocumentFileProperty).TypeHandle; }
		}
	}

	internal partial class TXMLNodeIndentStrProperty
	{
		public class Factory : TBasePropertyEditor.TPropertyEditorClass
		{
			public static Factory ClassValue = new Factory();
			public Factory() { FInstanceTypeHandle = typeof(TXMLNodeIndentStrProperty).TypeHandle; }
		}
	}

	internal partial class TXMLProperty
	{
		public class Factory : TBasePropertyEditor.TPropertyEditorClass
		{
			public static Factory ClassValue = new Factory();
			public Factory() { FInstanceTypeHandle = typeof(TXMLProperty).TypeHandle; }
		}
	}
}
