// Example for 041, the translation tool's form type for .nfm forms. The program plays the translation tool (the host):
// it makes the form from a form file through IITEFormType, sets a component's caption through the form designer,
// then works on the form file itself: the root caption changed, the form saved as binary and as text, each read back.
using System;
using System.Drawing;
using System.IO;
using ITEDotNetNFMFormType;
using ITEFormDesigner;
using ITEFormType;
using ITEFormUtils;

static class Program
{
    class Notifier : IITEFormDesignerNotifier
    {
        public void ComponentMoved(string AObjID, Point APosition) => Console.WriteLine($"  host told: {AObjID} moved to {APosition.X},{APosition.Y}");
        public void ComponentResized(string AObjID, Point ASize) => Console.WriteLine($"  host told: {AObjID} sized {ASize.X}x{ASize.Y}");
        public void ComponentSelected(string AObjID) => Console.WriteLine($"  host told: {AObjID} selected");
    }

    static int Main(string[] args)
    {
        if (args.Length < 3) { Console.Error.WriteLine("usage: ITEDotNetNFMFormType.Example <form.nfm> <new caption> <output folder>"); return 2; }
        string file = args[0], caption = args[1], folder = args[2];
        Directory.CreateDirectory(folder);

        IITEFormType formType = new TITEFormType();
        IITEDesignerForm designerForm = formType.CreateForm();
        designerForm.InitForm(file, 0, false);
        IITEFormDesigner designer = designerForm.GetFormDesigner();
        designer.SetNotifier(new Notifier());
        Console.WriteLine("form made from " + file + "; grid " + designerForm.GetFormDesignerOptions().GridSize);
        designer.SelectComponent("OK");
        designer.UpdateComponent("OK", "Caption", caption);
        designer.UpdateComponent("OK", "Left", "160");
        designerForm.DestroyForm();

        var stream = new TITEFormStream(0);
        stream.LoadFromFile(file);
        Console.WriteLine($"{stream.FormObjectName}: {stream.FormClassName}, caption '{stream["Caption"]}'");
        stream["Caption"] = caption;
        foreach (var format in new[] { TITEFormStreamFormat.fsBinary, TITEFormStreamFormat.fsText })
        {
            string saved = Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + (format == TITEFormStreamFormat.fsBinary ? ".bin.nfm" : ".txt.nfm"));
            stream.SaveToFile(saved, format);
            var again = new TITEFormStream(0);
            again.LoadFromFile(saved);
            Console.WriteLine($"saved as {format} to {saved} ({new FileInfo(saved).Length} bytes); read back: caption '{again["Caption"]}'");
        }
        Console.Write(File.ReadAllText(Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + ".txt.nfm")));
        return 0;
    }
}
