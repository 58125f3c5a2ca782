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
        Assert.True(formType.IsLocalizableProperty("TLabel", "Caption", "CustomerLabel"));
        IITEDesignerForm designerForm = formType.CreateForm();
        designerForm.InitForm(Sample, 0, false);
        IITEFormDesigner designer = designerForm.GetFormDesigner();
        var notifier = new Notifier();
        designer.SetNotifier(notifier);

        designer.UpdateComponent("CustomerLabel", "Caption", "&Client:");
        designer.UpdateComponent("OrderForm", "Caption", "Order (copy)");
        designer.SelectComponent("Customer");
        IITEFormDesignerOptions options = designerForm.GetFormDesignerOptions();
        Assert.Equal(new Point(8, 8), options.GridSize);
        Assert.True(options.SnapToGrid);
        Assert.Equal("selected Customer;", notifier.Log);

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
        string saved = Path.Combine(Path.GetTempPath(), "ite" + Guid.NewGuid().ToString("N") + ".nfm");
        try
        {
            var stream = new TITEFormStream(0);
            stream.LoadFromFile(Sample);
            Assert.Equal("TOrderForm", stream.FormClassName);
            Assert.Equal("OrderForm", stream.FormObjectName);
            Assert.Equal("Order", stream["Caption"]);
            stream["Caption"] = "Bestellung";
            stream.SaveToFile(saved, format);

            var again = new TITEFormStream(0);
            again.LoadFromFile(saved);
            Assert.Equal("Bestellung", again["Caption"]);
            Assert.Equal(300, again["ClientWidth"]);
            if (format == TITEFormStreamFormat.fsText) Assert.Contains("Caption = 'Bestellung'", File.ReadAllText(saved));
        }
        finally { File.Delete(saved); }
    }
}
