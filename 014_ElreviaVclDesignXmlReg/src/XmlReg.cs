/*
 * Design-time property editors for an XML document component and a node indent setting. The vendor
 * editor lists the description of each registered DOM vendor and maps a chosen description back to
 * a vendor object, with an empty value meaning none. The file editor opens a file prompt that
 * starts from the current value. The indent editor shows a tab or a run of spaces as a readable
 * description and turns a picked description back into the literal text. The XML editor's label
 * changes case depending on the list contents and the file name.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;

using Elrevia.Vcl.Design.DesignIntf;
namespace Elrevia.Vcl.Design.XmlReg
{
	internal partial class TXMLDocumentDOMVendorProperty : Design.DesignEditors.TClassProperty
	{
		public TXMLDocumentDOMVendorProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
        public override TPropertyAttributes GetAttributes()
		{
			return TPropertyAttributes.paMultiSelect | TPropertyAttributes.paRevertable | TPropertyAttributes.paValueList;
		}
        public override void GetValues(Classes.TGetStrProc Proc)
		{
			int I = 0;
			// Last is Count - 1, so with no registered vendors Last is -1 and the guard skips the
			// do-while loop entirely.
			int Last = Elrevia.Vcl.XmlDom.Unit.DOMVendors.Count() - 1;
			if (I <= Last)
			do
			{
				Proc(Elrevia.Vcl.XmlDom.Unit.DOMVendors.get_Vendors(I).Description());
				++I;
			}
			while (!(I == Last + 1));
		}
        public override string GetValue()
		{
			// Only the first selected component is read and cast to TXMLDocument, even though the
			// attributes allow multi-select.
			if (!(((Elrevia.Vcl.XmlDoc.TXMLDocument)GetComponent(0)).DOMVendor == null))
			{
				return ((Elrevia.Vcl.XmlDoc.TXMLDocument)GetComponent(0)).DOMVendor.Description();
			}
			else
			{
				return "";
			}
		}
        public override void SetValue([In] string Value)
		{
            Elrevia.Vcl.XmlDom.TDOMVendor Vendor;
			// An empty value clears the vendor; any other value is looked up by description, which
			// matches the strings GetValues offers.
			if (string.IsNullOrEmpty(Value))
			{
				Vendor = null;
			}
			else
			{
				Vendor = Elrevia.Vcl.XmlDom.Unit.DOMVendors.Find(Value);
			}
			SetObjValue(Vendor);
		}
	}

	internal partial class TXMLDocumentFileProperty : Design.DesignEditors.TStringProperty
	{
		public TXMLDocumentFileProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
        public override Design.DesignIntf.TPropertyAttributes GetAttributes()
		{
			return Design.DesignIntf.TPropertyAttributes.paMultiSelect | Design.DesignIntf.TPropertyAttributes.paDialog | Design.DesignIntf.TPropertyAttributes.paRevertable;
		}
        public override void Edit()
		{
			string FileName;
			FileName = GetValue();
			// FileName is passed by ref, and it is stored only when the prompt returns true, so
			// cancelling leaves the property unchanged.
			if (Elrevia.Vcl.Dialogs.Unit.PromptForFileName(ref FileName, Unit.SXMLFilter, "xml", Unit.SOpenXMLTitle, (""), false))
			{
				SetValue(FileName);
			}
		}
	}

	internal partial class TXMLNodeIndentStrProperty : Design.DesignEditors.TStringProperty
	{
		public TXMLNodeIndentStrProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
    protected internal string LiteralToDesc([In] string Literal)
		{
			int I;
			string S;
            // A null literal counts as length 0.
            I = (Literal == null ? (int?)null : Literal.Length).GetValueOrDefault();
			if (Literal == "\t")
			{
				S = "<" + Unit.STab + ">";
			}
			else
			{
				// Matches only when the literal is all spaces, e.g. three spaces gives I = 3 and
				// SSpacePlural formatted with 3, while one space uses SSpace.
				if ((Elrevia.Delphi.System.Unit.StringOfChar(' ', I) ?? "") == (Literal ?? ""))
				{
					if (I >= 2)
					{
						S = Vcl.SysUtils.Unit.Format(Unit.SSpacePlural, new object[] { I });
					}
					else
					{
						S = Vcl.SysUtils.Unit.Format(Unit.SSpace, new object[] { I });
					}
				}
				else
				{
					S = "";
				}
			}
			// Any other literal, such as mixed characters, falls through with S empty and is
			// returned unchanged.
			if (!string.IsNullOrEmpty(S))
			{
				return S;
			}
			else
			{
				return Literal;
			}
		}
        public override TPropertyAttributes GetAttributes()
		{
			return TPropertyAttributes.paMultiSelect | TPropertyAttributes.paValueList;
		}
        public override void GetValues(Classes.TGetStrProc Proc)
		{
			Elrevia.Vcl.Classes.TGetStrProc tabProc = Proc;
            string tabFormat = "<%s>";
			int I;
            object[] tabArgs = new object[] { Unit.STab };
            tabProc(Vcl.SysUtils.Unit.Format(tabFormat, tabArgs));
			Elrevia.Vcl.Classes.TGetStrProc spaceProc = Proc;
            string spaceFormat = Unit.SSpace;
            object[] spaceArgs = new object[] { (byte)1 };
            spaceProc(Vcl.SysUtils.Unit.Format(spaceFormat, spaceArgs));
			I = 2;
			do
			{
				Elrevia.Vcl.Classes.TGetStrProc pluralProc = Proc;
                string pluralFormat = Unit.SSpacePlural;
                object[] pluralArgs = new object[] { I };
                pluralProc(Vcl.SysUtils.Unit.Format(pluralFormat, pluralArgs));
				++I;
			}
			while (!(I == 9));
		}
        public override string GetValue()
		{
			return LiteralToDesc(base.GetValue());
		}
        public override void SetValue([In] string Value)
		{
			int I;
			string S;
			// Each candidate literal is rebuilt and compared through LiteralToDesc, so a picked
			// description maps back to its text; unmatched input is stored as typed.
			if (LiteralToDesc("\t") == Value)
			{
				base.SetValue("\t");
			}
			else
			{
				I = 1;
				do
				{
					S = Elrevia.Delphi.System.Unit.StringOfChar(' ', I);
					if (LiteralToDesc(S) == Value)
					{
						base.SetValue(S);
						return;
					}
					++I;
				}
				while (!(I == 9));
				base.SetValue(Value);
			}
		}
	}

	internal partial class TXMLProperty : Vcl.Design.StrEdit.TStringListProperty
	{
		public TXMLProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
        public override string GetValue()
		{
			Elrevia.Vcl.XmlDoc.TXMLDocument XMLDocument;
			XMLDocument = (Elrevia.Vcl.XmlDoc.TXMLDocument)GetComponent(0);
			// The uppercase label appears only when the list has lines and FileName is empty; a
			// set file name gives lowercase even if lines exist.
			if (XMLDocument.XML.Count > 0 && string.IsNullOrEmpty(XMLDocument.FileName))
			{
				return "(XML)";
			}
			else
			{
				return "(xml)";
			}
		}
	}
}
