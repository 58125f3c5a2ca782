// Example of 011: plays the IDE around the ECO source model.
//   Elrevia.Together.EcoSourceModel.Example.exe DIRECTORY
// Opens a C# project DIRECTORY/Shop.bdsproj, builds an ECO model in it through the model (a package, classes, an
// attribute, a generalisation, an association, a tagged value), prints the model and the package unit the model
// wrote, then renames an attribute in the code as a user would, and reopens the project to read the model back.
using System;
using System.CodeDom;
using System.IO;
using System.Linq;
using Elrevia.SCI;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Studio.ToolsAPI.StandIn;
using Elrevia.Together.EcoSourceModel;

class Program
{
    class Service : IOTAService
    {
        public string BaseRegistryKey => @"Software\Elrevia\BDS\4.0";
        public string BinDirectory => AppDomain.CurrentDomain.BaseDirectory;
        public event FileNotificationHandler FileNotification;
    }

    static void Changed(EcoElement element) =>
        Console.WriteLine("  changed: " + (element == null ? "the whole model" : element.GetType().Name + " " + element.Name));

    static void Print(EcoModel model)
    {
        foreach (EcoPackage package in model.Packages)
        {
            Console.WriteLine("package " + package.Name);
            foreach (EcoClass cls in package.Classes)
            {
                Console.WriteLine("  class " + cls.Name + (cls.SuperClass != null ? " : " + cls.SuperClass.Name : ""));
                foreach (EcoAttribute attribute in cls.Attributes)
                    Console.WriteLine("    attribute " + attribute.Name + ": " + attribute.Type + Tags(attribute));
                foreach (EcoAssociationEnd end in cls.AssociationEnds)
                    Console.WriteLine("    association end " + end.Name + ": " + end.OtherEndClass?.Name + " [" + end.Multiplicity + "] of " + end.Association?.Name);
            }
            foreach (EcoAssociation association in package.Associations)
                Console.WriteLine("  association " + association.Name);
        }
    }

    static string Tags(EcoElement element) =>
        string.Concat(element.TaggedValues.Cast<System.Collections.DictionaryEntry>().Select(e => " {" + e.Key + "=" + e.Value + "}"));

    static void Main(string[] args)
    {
        string dir = Path.GetFullPath(args[0]);
        Directory.CreateDirectory(dir);
        foreach (string old in Directory.GetFiles(dir, "*.cs")) File.Delete(old);

        // The IDE's part: its services, a project group with one C# project, and the code-insight model's change
        // notification wired to the model's change listener, as the diagram module does.
        var modules = new ModuleServices();
        var project = new Project(Path.Combine(dir, "Shop.bdsproj"), OTAIDEPersonalities.sCSharpPersonality);
        modules.Group.Projects.Add(project);
        ElreviaIDE.AddService(typeof(IOTAService), new Service());
        ElreviaIDE.AddService(typeof(IOTAModuleServices), modules);
        SciModelAccess.Model.Changed += new SciChangeHandler(new EcoChangeListener(Changed).HandleChanges);

        var model = new EcoModel(project.Sci, Changed);
        EcoPackage package = model.AddNewPackage();
        EcoClass person = package.AddNewClass();
        EcoClass customer = package.AddNewClass();
        EcoClass company = package.AddNewClass();
        Console.WriteLine("new classes: " + person.Name + ", " + customer.Name + ", " + company.Name);
        person.Name = "Person";
        customer.Name = "Customer";
        company.Name = "Company";
        EcoAttribute name = person.AddNewAttribute();
        name.Name = "Name";
        name.Type = "string";
        name.TaggedValues.SetTaggedValue("Ts.Alias", "FullName");
        EcoAttribute taken = company.AddNewAttribute();
        taken.Name = "Person";
        customer.SuperClass = person;
        EcoAssociation employment = package.AddNewAssociation(person, company);
        Console.WriteLine("Company already has an attribute Person; the new association end is named " +
            employment.SupplierEnd.Name);
        SciModelAccess.Model.NotifyChanges();
        Print(model);

        Console.WriteLine("--- " + Path.GetFileName(project.GetModuleInfo(0).FileName));
        Console.Write(File.ReadAllText(project.GetModuleInfo(0).FileName));

        // The user renames the property Name to FullName in the code; the IDE parses the file again.
        Console.WriteLine("--- renamed Person.Name to FullName in the code");
        SciClass personClass = project.Sci.FindClass(person.QualifiedName);
        foreach (CodeNamespace ns in personClass.ContainingFile.Dom.Namespaces)
            foreach (CodeTypeDeclaration type in ns.Types)
                foreach (CodeTypeMember member in type.Members)
                    if (type.Name == "Person" && member.Name == "Name") member.Name = "FullName";
        project.Sci.Synchronize();
        SciModelAccess.Model.NotifyChanges();
        Console.WriteLine("attributes of Person: " + string.Join(", ", person.Attributes.Cast<EcoAttribute>().Select(a => a.Name)));

        // The IDE opens the project again: a new model reads everything from the code.
        Console.WriteLine("--- reopened");
        var reopened = new Project(project.FileName, project.Personality);
        for (int i = 0; i < project.ModuleCount; i++)
            if (project.Sci.FindFile(project.GetModuleInfo(i).FileName) is SciFile file) reopened.AddFile(file.QualifiedName, file.Dom);
        modules.Group.Projects[0] = reopened;
        Print(new EcoModel(reopened.Sci, Changed));
    }
}
