/*
 * Drives the NFM form type through its interfaces against sample.nfm, which sits beside the test
 * assembly. A form type creates a designer form and InitForm loads the file into it. The designer
 * it hands out changes properties by component name and reports selections and moves to a host
 * notifier. The underlying form is read by reflection from a private field to check the results.
 * TITEFormStream is used on its own to load, edit and save the form's properties in binary, text
 * and resource formats, and to reload from a file or a memory stream.
 */
using System;
using System.Drawing;
using System.IO;
using ITEDotNetNFMFormType;
using ITEFormDesigner;
using ITEFormType;
using ITEFormUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The form type as the translation tool uses it: forms from form files, designed, changed, saved in each format and read back.</summary>
public class FormTypeTests
{
    static readonly string Sample = Path.Combine(Path.GetDirectoryName(typeof(FormTypeTests).Assembly.Location), "sample.nfm");

    /// <summary>
    /// Appends each notification as text in call order, so a test compares the whole sequence with
    /// one string.
    /// </summary>
    class Notifier : IITEFormDesignerNotifier
    {
        public string Log = "";
        public void ComponentMoved(string AObjID, Point APosition) => Log += $"moved {AObjID} {APosition.X},{APosition.Y};";
        public void ComponentResized(string AObjID, Point ASize) => Log += $"resized {AObjID} {ASize.X},{ASize.Y};";
        public void ComponentSelected(string AObjID) => Log += $"selected {AObjID};";
    }

    [Fact]
    public void FormTypeMakesTheFormFromItsFileAndItsDesignerChangesAndMovesComponents()
    {
        IITEFormType formType = new TITEFormType();
        // The form type reports a TLabel's Caption as localizable for the component named
        // CustomerLabel.
        Assert.True(formType.IsLocalizableProperty("TLabel", "Caption", "CustomerLabel"));
        IITEDesignerForm designerForm = formType.CreateForm();
        designerForm.InitForm(Sample, 0, false);
        IITEFormDesigner designer = designerForm.GetFormDesigner();
        var notifier = new Notifier();
        designer.SetNotifier(notifier);

        // The form's own caption is changed through its object name, OrderForm. Neither update
        // notifies: after the selection, the log holds only that one entry.
        designer.UpdateComponent("CustomerLabel", "Caption", "&Client:");
        designer.UpdateComponent("OrderForm", "Caption", "Order (copy)");
        designer.SelectComponent("Customer");
        IITEFormDesignerOptions options = designerForm.GetFormDesignerOptions();
        Assert.Equal(new Point(8, 8), options.GridSize);
        Assert.True(options.SnapToGrid);
        Assert.Equal("selected Customer;", notifier.Log);

        // The form sits in the private designerForm field of TITEDesignerForm. Reflection reads it
        // so the caption and components the designer changed can be checked.
        var form = (Elrevia.Vcl.Forms.TForm)typeof(TITEFormType).Assembly.GetType("ITEDotNetNFMFormType.TITEDesignerForm")
            .GetField("designerForm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(designerForm);
        Assert.Equal("Order (copy)", form.Caption);
        var label = (Elrevia.Vcl.StdCtrls.TLabel)form.FindComponent("CustomerLabel");
        Assert.Equal("&Client:", label.Caption);
        Assert.Equal(2, ((Elrevia.Vcl.ExtCtrls.TRadioGroup)form.FindComponent("Kind")).Items.Count);
        designerForm.DestroyForm();
    }

    [Theory]
    [InlineData(TITEFormStreamFormat.fsBinary)]
    [InlineData(TITEFormStreamFormat.fsText)]
    [InlineData(TITEFormStreamFormat.fsResource)]
    public void CaptionChangedIsSavedInEachFormatAndReadBack(TITEFormStreamFormat format)
    {
        // Each run saves to its own unique temp path and deletes it in finally, so the three
        // formats never read each other's file.
        string saved = Path.Combine(Path.GetTempPath(), "ite" + Guid.NewGuid().ToString("N") + ".nfm");
        try
        {
            var stream = new TITEFormStream(0);
            stream.LoadFromFile(Sample);
            Assert.Equal("TOrderForm", stream.FormClassName);
            Assert.Equal("OrderForm", stream.FormObjectName);
            Assert.Equal("Order", stream["Caption"]);
            // Indexing the stream by property name reads and writes the form's own properties.
            // ClientWidth is not touched and must survive the round trip as 300.
            stream["Caption"] = "Bestellung";
            stream.SaveToFile(saved, format);

            var again = new TITEFormStream(0);
            again.LoadFromFile(saved);
            Assert.Equal("Bestellung", again["Caption"]);
            Assert.Equal(300, again["ClientWidth"]);
            // Only the text format writes readable property assignments, so only its file is
            // searched for the caption line.
            if (format == TITEFormStreamFormat.fsText) Assert.Contains("Caption = 'Bestellung'", File.ReadAllText(saved));
        }
        finally { File.Delete(saved); }
    }

    [Fact]
    public void AnotherFormLoadedIntoTheSameStreamGivesItsOwnNames()
    {
        string other = Path.Combine(Path.GetTempPath(), "ite" + Guid.NewGuid().ToString("N") + ".nfm");
        try
        {
            // The second file is the sample with only its header line renamed, so any class or
            // object name left over from the first load would show.
            File.WriteAllBytes(other, System.Text.Encoding.UTF8.GetBytes(File.ReadAllText(Sample).Replace("object OrderForm: TOrderForm", "object InvoiceForm: TInvoiceForm")));
            var stream = new TITEFormStream(0);
            stream.LoadFromFile(Sample);
            Assert.Equal("TOrderForm", stream.FormClassName);
            stream.LoadFromFile(other);
            Assert.Equal("TInvoiceForm", stream.FormClassName);
            Assert.Equal("InvoiceForm", stream.FormObjectName);
            // Loading from a memory stream replaces the names again, so neither load path keeps
            // names from the previous load.
            var file = new Elrevia.Vcl.Classes.TMemoryStream();
            file.LoadFromFile(Sample);
            stream.LoadFromStream(file);
            Assert.Equal("TOrderForm", stream.FormClassName);
            Assert.Equal("OrderForm", stream.FormObjectName);
        }
        finally { File.Delete(other); }
    }

    [Fact]
    public void DraggingAComponentOnTheShownFormMovesItOnTheGridAndTellsTheHost()
    {
        IITEDesignerForm designerForm = ((IITEFormType)new TITEFormType()).CreateForm();
        designerForm.InitForm(Sample, 0, false);
        var notifier = new Notifier();
        designerForm.GetFormDesigner().SetNotifier(notifier);
        var form = (Elrevia.Vcl.Forms.TForm)typeof(TITEFormType).Assembly.GetType("ITEDotNetNFMFormType.TITEDesignerForm")
            .GetField("designerForm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(designerForm);
        form.Show();
        var customer = (Elrevia.Vcl.Controls.TControl)form.FindComponent("Customer");
        // lParam packs x in the low 16 bits and y in the high 16, so 5 | (5 << 16) is the point
        // 5,5 in the edit.
        customer.Perform(Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN, 1, 5 | (5 << 16));
        // 18 minus 5 and 21 minus 5 give the drag offset 13,16 from the press point.
        customer.Perform(Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE, 1, 18 | (21 << 16));
        // The mouse stays where it is; the edit has moved under it, so the point is 2,5 in the edit now.
        customer.Perform(Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP, 0, 2 | (5 << 16));
        // 80,8 moved by 13,16 is 93,24, on the 8-pixel grid 96,24.
        Assert.Equal(96, customer.Left);
        Assert.Equal(24, customer.Top);
        // The selection comes first, from the press, and the move reports the snapped position.
        // Text confirms the dragged control is still the edit loaded from the file.
        Assert.StartsWith("selected Customer;moved Customer 96,24;", notifier.Log);
        Assert.Equal("Ada", ((Elrevia.Vcl.StdCtrls.TEdit)customer).Text);
        designerForm.DestroyForm();
    }
}
