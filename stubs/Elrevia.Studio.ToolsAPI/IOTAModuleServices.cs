// Stand-in for the IDE's tools API (Elrevia.Studio.ToolsAPI): its module services, projects and code-dom files, as
// the plug-ins call them. StandIn.cs holds a small in-memory IDE that implements them.
using System;
using System.CodeDom;

namespace Elrevia.Studio.ToolsAPI
{
    public interface IOTAServiceProvider
    {
        object GetService(Type serviceType);
    }

    /// <summary>A module open in the IDE; its services (GetService) include IOTADotNetModule for a .NET source file.</summary>
    public interface IOTAModule : IOTAServiceProvider
    {
        /// <summary>Brings the file's editor to the front.</summary>
        void ShowFileName(string fileName);
        /// <summary>The module that owns this one (a source file's project), or null.</summary>
        IOTAModule GetOwnerModule(int index);
    }

    public interface IOTADotNetModule
    {
        /// <summary>Puts the editor's cursor at the offset in the file.</summary>
        void ShowCodeOffset(int offset);
    }

    public interface IOTAModuleInfo
    {
        string FileName { get; }
        /// <summary>The full name of the class the file declares first, or "".</summary>
        string ClassName { get; }
    }

    public interface IOTAProject : IOTAModule
    {
        string FileName { get; }
        string Personality { get; }
        int ModuleCount { get; }
        IOTAModuleInfo GetModuleInfo(int index);
        void AddFile(string fileName);
        IOTAProjectBuilder ProjectBuilder { get; }
    }

    public interface IOTAProjectGroup
    {
        int ProjectCount { get; }
        IOTAProject this[int index] { get; }
    }

    public interface IOTAModuleServices
    {
        IOTAProjectGroup MainProjectGroup { get; }
        IOTAModule OpenModule(string fileName);
        IOTAModule FindModule(string fileName);
        /// <summary>The module whose editor is in front.</summary>
        IOTAModule CurrentModule { get; }
    }

    /// <summary>A source module's code as a CodeDom compile unit.</summary>
    public interface IOTACodeDomFile
    {
        CodeObject GetDom();
        void WriteDom(CodeObject dom, IOTACodeDomGeneratorOptions options);
    }

    public interface IOTACodeDomGeneratorOptions
    {
        bool BlankLinesBetweenMembers { get; }
        string BracingStyle { get; }
        bool ElseOnClosing { get; }
        string IndentString { get; }
        bool CaseSensitive { get; }
    }

    public static class OTAIDEPersonalities
    {
        public const string sDelphiDotNetPersonality = "DelphiDotNet.Personality";
        public const string sCSharpPersonality = "CSharp.Personality";
    }
}

namespace Elrevia.Studio.Languages
{
    using Elrevia.SCI;
    using Elrevia.Studio.ToolsAPI;

    /// <summary>A project's language service: its code-dom files and its code-insight model.</summary>
    public interface IProject
    {
        IOTACodeDomFile GetDomFile(IOTAModule module);
        void SynchronizeModel();
        SciProject GetSciProject();
    }
}
