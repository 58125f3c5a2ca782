/*
 * Checks the XML document's property editors through a TFormDesigner. The static constructor
 * registers them once. For each test, Document builds a fresh data module, a named TXMLDocument on
 * it and a designer over the module. Each test then reads or writes one property through its
 * editor. Editors that open a dialog are driven by a static hook set just before Edit and cleared
 * in finally, so a failed assertion cannot leave the hook set for the next test.
 */
using System.Collections.Generic;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.Design.StrEdit;
using Elrevia.Vcl.XmlDoc;
using Xunit;
using XmlReg = Elrevia.Vcl.Design.XmlReg.Unit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The XML document's property editors (014), registered in the stand-in IDE and worked on a document.</summary>
public class XmlEditorTests
{
    static XmlEditorTests() => XmlReg.Register();

    static (TFormDesigner, TXMLDocument) Document()
    {
        var module = new TDataModule(null);
        var document = new TXMLDocument(module);
        TComponentHelper.SetName(document, "XMLDocument1");
        return (new TFormDesigner(module), document);
    }

    static List<string> Values(TPropertyEditor editor)
    {
        var list = new List<string>();
        editor.GetValues(s => list.Add(s));
        return list;
    }

    [Fact]
    public void VendorEditorListsTheRegisteredVendorsAndAnEmptyChoiceClearsIt()
    {
        var (designer, document) = Document();
        TPropertyEditor editor = designer.GetPropertyEditor("DOMVendor", document);
        // Exactly one vendor is registered, and it is also the current value. Setting an empty
        // string makes DOMVendor null, and setting the vendor's name restores the first registered
        // vendor object.
        Assert.Equal(new[] { Elrevia.Vcl.XmlDom.Unit.SXmlNetVendor }, Values(editor));
        Assert.Equal(Elrevia.Vcl.XmlDom.Unit.SXmlNetVendor, editor.GetValue());
        editor.SetValue("");
        Assert.Null(document.DOMVendor);
        editor.SetValue(Elrevia.Vcl.XmlDom.Unit.SXmlNetVendor);
        Assert.Same(Elrevia.Vcl.XmlDom.Unit.DOMVendors.get_Vendors(0), document.DOMVendor);
    }

    [Fact]
    public void IndentEditorOffersATabAndKeepsAValueOfItsOwn()
    {
        var (designer, document) = Document();
        TPropertyEditor editor = designer.GetPropertyEditor("NodeIndentStr", document);
        List<string> values = Values(editor);
        // The editor offers nine choices, the first being STab in angle brackets. Choosing it
        // stores a real tab, and GetValue shows the bracketed form again. Any other string, such
        // as "--", is stored as typed.
        Assert.Equal(9, values.Count);
        Assert.Equal("<" + XmlReg.STab + ">", values[0]);
        editor.SetValue(values[0]);
        Assert.Equal("\t", document.NodeIndentStr);
        Assert.Equal(values[0], editor.GetValue());
        editor.SetValue("--");
        Assert.Equal("--", document.NodeIndentStr);
    }

    [Fact]
    public void XmlIsEditedInTheStringListDialogAndShownInUpperCaseWhenHeldInline()
    {
        var (designer, document) = Document();
        TPropertyEditor editor = designer.GetPropertyEditor("XML", document);
        // GetValue shows (xml) while XML is empty, (XML) once it holds lines and no FileName is
        // set, and (xml) again after a FileName is given.
        Assert.Equal("(xml)", editor.GetValue());
        Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = form =>
        {
            var dialog = (TStrEditDlg)form;
            dialog.Memo.Lines.Add("<shop/>");
            dialog.ModalResult = Elrevia.Vcl.Controls.Unit.mrOk;
        };
        try { editor.Edit(); }
        finally { Elrevia.Vcl.Forms.Unit.Application.OnModalBegin = null; }
        Assert.Equal("<shop/>", document.XML.get_Strings(0));
        Assert.Equal("(XML)", editor.GetValue());
        document.FileName = "shop.xml";
        Assert.Equal("(xml)", editor.GetValue());
    }

    [Fact]
    public void FileNameIsChosenInTheOpenDialog()
    {
        var (designer, document) = Document();
        TPropertyEditor editor = designer.GetPropertyEditor("FileName", document);
        // The hook takes the place of running the open dialog: it sets FileName and returns true,
        // as if a file had been chosen.
        Elrevia.Vcl.Dialogs.TCommonDialog.OnExecute = d => { ((Elrevia.Vcl.Dialogs.TOpenDialog)d).FileName = "/tmp/shop.xml"; return true; };
        try { editor.Edit(); }
        finally { Elrevia.Vcl.Dialogs.TCommonDialog.OnExecute = null; }
        Assert.Equal("/tmp/shop.xml", document.FileName);
    }
}
