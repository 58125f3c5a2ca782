// Stand-in for the IDE itself (a host that can't be had): a project group whose projects keep their source files as
// CodeDom in the code-insight stand-in (Elrevia.SCI). Whoever plays the IDE creates these and offers the module
// services through ElreviaIDE.AddService. A C# file that exists on disk is written there again as C# whenever its
// code is written back; a file that the IDE can't parse starts as an empty compile unit.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elrevia.SCI;
using Elrevia.Studio.Languages;
using Microsoft.CSharp;

namespace Elrevia.Studio.ToolsAPI.StandIn
{
    public class ModuleServices : IOTAModuleServices
    {
        public ProjectGroup Group { get; } = new ProjectGroup();
        public IOTAProjectGroup MainProjectGroup => Group;
        readonly Dictionary<string, Module> open = new Dictionary<string, Module>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Opens a file of a project of the group; throws for any other file.</summary>
        public IOTAModule OpenModule(string fileName)
        {
            if (open.TryGetValue(fileName, out Module module)) return CurrentModule = module;
            Project project = Group.Projects.FirstOrDefault(p => p.Sci.FindFile(fileName) != null);
            if (project == null) throw new FileNotFoundException(fileName);
            return CurrentModule = open[fileName] = new Module(fileName, project);
        }

        /// <summary>The module last opened.</summary>
        public IOTAModule CurrentModule { get; private set; }

        /// <summary>An open file's module, or a project of the group by its file.</summary>
        public IOTAModule FindModule(string fileName) => open.TryGetValue(fileName, out Module module) ? module
            : (IOTAModule)Group.Projects.FirstOrDefault(p => string.Equals(p.FileName, fileName, StringComparison.OrdinalIgnoreCase));
    }

    public class ProjectGroup : IOTAProjectGroup
    {
        public List<Project> Projects { get; } = new List<Project>();
        public int ProjectCount => Projects.Count;
        public IOTAProject this[int index] => Projects[index];
    }

    public class Module : IOTAModule, IOTAServiceProvider, IOTADotNetModule
    {
        internal Module(string fileName, Project project) { FileName = fileName; Project = project; }
        public string FileName { get; }
        public Project Project { get; }

        public object GetService(Type serviceType) =>
            serviceType == typeof(CodeDomProvider) && Project.Personality == OTAIDEPersonalities.sCSharpPersonality ? new CSharpCodeProvider()
            : serviceType == typeof(IOTADotNetModule) ? this : (object)null;

        /// <summary>No editor is shown.</summary>
        public void ShowFileName(string fileName) { }
        public IOTAModule GetOwnerModule(int index) => Project;
        public void ShowCodeOffset(int offset) { }
    }

    class ModuleInfo : IOTAModuleInfo
    {
        public string FileName { get; set; }
        public string ClassName { get; set; }
    }

    /// <summary>Builds a project's C# files that are on disk into an assembly beside the project file.</summary>
    class ProjectBuilder : IOTAProjectBuilder
    {
        readonly Project project;
        public ProjectBuilder(Project project) { this.project = project; }
        public bool ShouldBuild => project.Changed;

        public bool BuildProject(OTACompileMode compileMode, bool wait)
        {
            string[] sources = Enumerable.Range(0, project.ModuleCount).Select(i => project.GetModuleInfo(i).FileName)
                .Where(f => f.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) && File.Exists(f)).ToArray();
            var parameters = new CompilerParameters { OutputAssembly = Path.ChangeExtension(project.FileName, ".dll") };
            bool built = new CSharpCodeProvider().CompileAssemblyFromFile(parameters, sources).Errors.HasErrors == false;
            project.Changed &= !built;
            return built;
        }
    }

    public class Project : IOTAProject, IOTAServiceProvider, IProject
    {
        readonly List<string> files = new List<string>();

        /// <summary>personality is one of OTAIDEPersonalities'; the code-insight project is named after the file.</summary>
        public Project(string fileName, string personality)
        {
            FileName = fileName;
            Personality = personality;
            Sci = new SciProject(Path.GetFileNameWithoutExtension(fileName), personality == OTAIDEPersonalities.sCSharpPersonality ? "csharp" : "delphi");
        }

        public string FileName { get; }
        public string Personality { get; }
        public SciProject Sci { get; }
        public int ModuleCount => files.Count;
        /// <summary>Whether files were added or written since the project was last built.</summary>
        public bool Changed { get; set; }
        public IOTAProjectBuilder ProjectBuilder => new ProjectBuilder(this);
        public IOTAModule GetOwnerModule(int index) => null;

        public IOTAModuleInfo GetModuleInfo(int index)
        {
            CodeNamespace ns = (Sci.FindFile(files[index])?.Dom?.Namespaces.Cast<CodeNamespace>() ?? Enumerable.Empty<CodeNamespace>()).FirstOrDefault(n => n.Types.Count > 0);
            return new ModuleInfo { FileName = files[index], ClassName = ns == null ? "" : (ns.Name == "" ? "" : ns.Name + ".") + ns.Types[0].Name };
        }

        public void AddFile(string fileName) => AddFile(fileName, new CodeCompileUnit());

        /// <summary>The host's part: a source file joins the project with its code; any other file (an assembly) is only listed.</summary>
        public void AddFile(string fileName, CodeCompileUnit code)
        {
            files.Add(fileName);
            Changed = true;
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == ".cs" || ext == ".pas") Sci.AddFile(fileName, code);
        }

        public object GetService(Type serviceType) => serviceType == typeof(IProject) ? this : null;

        /// <summary>A project's file is shown by opening it.</summary>
        public void ShowFileName(string fileName) { }

        public IOTACodeDomFile GetDomFile(IOTAModule module) => new CodeDomFile(Sci.FindFile(((Module)module).FileName), this);

        /// <summary>The code-insight model reads the project's code again and tells its handlers what changed.</summary>
        public void SynchronizeModel()
        {
            Sci.Synchronize();
            SciModelAccess.Model.NotifyChanges();
        }

        public SciProject GetSciProject() => Sci;
    }

    public class CodeDomFile : IOTACodeDomFile
    {
        readonly SciFile file;
        readonly Project project;

        internal CodeDomFile(SciFile file, Project project) { this.file = file; this.project = project; }

        public CodeObject GetDom() => file.Dom;

        public void WriteDom(CodeObject dom, IOTACodeDomGeneratorOptions options)
        {
            file.Dom = (CodeCompileUnit)dom;
            project.Changed = true;
            if (project.Personality != OTAIDEPersonalities.sCSharpPersonality || !File.Exists(file.QualifiedName)) return;
            var generatorOptions = new CodeGeneratorOptions { BracingStyle = "C", IndentString = "\t" };
            if (options != null)
            {
                generatorOptions.BlankLinesBetweenMembers = options.BlankLinesBetweenMembers;
                generatorOptions.BracingStyle = options.BracingStyle;
                generatorOptions.ElseOnClosing = options.ElseOnClosing;
                generatorOptions.IndentString = options.IndentString;
            }
            using (var writer = new StreamWriter(file.QualifiedName))
                new CSharpCodeProvider().GenerateCodeFromCompileUnit(file.Dom, writer, generatorOptions);
        }
    }
}
