// Stand-in for the IDE's code-insight API (Elrevia.SCI): the IDE is a host that can't be had. A project keeps its
// files as CodeDom compile units (the form in which the IDE's code-dom files hand source out and take it back) and
// indexes them into namespaces, classes and members. Renames, deletions, visibility, type and parameter changes
// go to that CodeDom. Each Synchronize reads the files again, keeps the elements it finds again (by their CodeDom
// object, else by name) with their UserData, and records what was added, deleted or changed; SciModel.NotifyChanges
// hands that to the Changed handlers, as the IDE does once it has parsed the edited source.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.CSharp;

namespace Elrevia.SCI
{
    public delegate void SciChangeHandler(IEnumerable updates);

    public enum SciChangeKind { sckModified }

    public enum SciDeltaObjectKind { sdoTop }

    /// <summary>OperationKind is a constructor; SCI_ET_ARRAY a type with an indexer.</summary>
    public enum SciElementKind { SCI_ET_CLASS, SCI_ET_ARRAY, SCI_EK_FIELD, SCI_EK_PROPERTY, SCI_EK_INDEXEDPROPERTY, SCI_EK_METHOD, OperationKind, CONSTRUCTOR = OperationKind, CLASS = SCI_ET_CLASS, INTERFACE, FUNCTION_SCI_PROPERTY_GET, FUNCTION_SCI_PROPERTY_SET }

    /// <summary>Access flags, then the scope flags: ABSTRACT, FINAL (sealed), OVERRIDE, VIRTUAL (none
    /// of the others) and INSTANCE, set while the element is not static.</summary>
    public enum SciProperty { PUBLIC, PROTECTED, PACKAGE, INTERNAL, PRIVATE, sp_IsFinalClass, ABSTRACT, FINAL, OVERRIDE, VIRTUAL, INSTANCE, OVERRIDE_MODIFIER = OVERRIDE }

    public static class SciModelAccess
    {
        public static SciModel Model { get; } = new SciModel();
    }

    public class SciModel
    {
        internal readonly List<SciProject> projects = new List<SciProject>();

        public event SciChangeHandler Changed;

        /// <summary>The host's part: reports every project whose files changed since the last call.</summary>
        public void NotifyChanges()
        {
            var updates = new ArrayList();
            foreach (SciProject p in projects)
                if (!p.pending.IsEmpty)
                {
                    updates.Add(new SciProjectChange(p, p.pending));
                    p.pending = new SciDelta();
                }
            if (updates.Count > 0) Changed?.Invoke(updates);
        }

        public IEnumerable Projects() => projects;

        /// <summary>The projects this one references: none here, as projects are not linked.</summary>
        public IEnumerable GetDependencies(SciProject project) => new SciProject[0];

        /// <summary>The factory that makes code objects from text: none, as no source text is parsed here.</summary>
        public SciGenericFactory GetGenericFactory(string language) => null;
    }

    /// <summary>Makes code objects from source text in a language; GetGenericFactory gives none here.</summary>
    public abstract class SciGenericFactory
    {
        public abstract SciCodeBlock NewCodeBlock(string text);
        public abstract SciAccessor NewAccessor(string text);
        public abstract SciClass NewClass(string text);
        public abstract SciMember NewMember(string text, SciClass container);
    }

    /// <summary>An element that takes pasted code objects (a namespace or class).</summary>
    public interface SciContainer
    {
        SciObject Paste(SciObject element, SciObject before, bool cut);
    }

    /// <summary>The statements of a method's or accessor's body.</summary>
    public class SciCodeBlock : SciObject
    {
        internal readonly CodeStatementCollection statements;
        internal SciCodeBlock(CodeStatementCollection statements) { this.statements = statements; }
        public override string GetText() => string.Join("\n", statements.OfType<CodeSnippetStatement>().Select(st => st.Value));
    }

    /// <summary>A property's get or set accessor.</summary>
    public class SciAccessor : SciObject
    {
        readonly CodeStatementCollection statements;
        internal SciAccessor(SciElementKind kind, CodeStatementCollection statements, SciProject project) { Kind = kind; this.statements = statements; Project = project; }
        public SciElementKind Kind { get; }
        public override string GetText() => Body.GetText();

        public SciCodeBlock Body
        {
            get => new SciCodeBlock(statements);
            set { SciMethod.Replace(statements, value); Project.Synchronize(); }
        }
    }

    public class SciProjectChange
    {
        internal SciProjectChange(SciProject project, SciDelta delta) { Project = project; Delta = delta; }
        public SciProject Project { get; }
        public SciChangeKind Kind => SciChangeKind.sckModified;
        public SciDelta Delta { get; }
    }

    /// <summary>The top objects added or deleted (a new class, not also its members) and the changed ones.</summary>
    public class SciDelta
    {
        internal readonly List<SciObject> added = new List<SciObject>(), deleted = new List<SciObject>(), changed = new List<SciObject>();
        internal bool IsEmpty => added.Count + deleted.Count + changed.Count == 0;
        public IEnumerable Added(SciDeltaObjectKind kind) => added;
        public IEnumerable Deleted(SciDeltaObjectKind kind) => deleted;
        public IEnumerable Changed(SciDeltaObjectKind kind) => changed;
    }

    public abstract class SciObject
    {
        Hashtable userData;
        public Hashtable UserData => userData ?? (userData = new Hashtable());
        public bool IsDeleted { get; internal set; }
        public SciProject Project { get; internal set; }
        public string Text { get => GetText(); set => SetText(value); }
        public virtual string GetText() => "";
        public virtual void SetText(string text) => throw new NotSupportedException();
        public virtual void Delete() => throw new NotSupportedException();
    }

    public class SciPositions
    {
        public int StartOffset { get; }
    }

    /// <summary>A source file of the project; Dom is its code.</summary>
    public class SciFile : SciObject
    {
        internal SciFile(string name, CodeCompileUnit dom) { QualifiedName = name; Dom = dom; }
        public string QualifiedName { get; }
        public CodeCompileUnit Dom { get; set; }
    }

    public abstract class SciElement : SciObject
    {
        internal CodeObject code;
        internal SciElement parent;
        internal string name, signature;

        public SciProject SciProject => Project;
        public SciFile ContainingFile { get; internal set; }
        public SciProperties SciProperties => new SciProperties(this);
        public SciElementKind Kind => this is SciMember m ? m.Kind : this is SciClass c ? c.Kind : SciElementKind.SCI_ET_CLASS;
        /// <summary>Where the element's text is in its file: no text is parsed, so every element starts at 0.</summary>
        public SciPositions Positions => new SciPositions();

        public string Name
        {
            get => name;
            set { Rename(value); Project.Synchronize(); }
        }

        internal virtual void Rename(string value) => throw new NotSupportedException();

        public virtual string QualifiedName => parent == null || parent.QualifiedName == "" ? name : parent.QualifiedName + "." + name;

        public override void Delete()
        {
            RemoveCode();
            Project.Synchronize();
        }

        internal virtual void RemoveCode() => throw new NotSupportedException();
    }

    public class SciNamespace : SciElement
    {
        internal readonly List<SciNamespace> namespaces = new List<SciNamespace>();
        internal readonly List<SciClass> classes = new List<SciClass>();
        public IEnumerable Namespaces => namespaces;
        public IEnumerable Classes => classes;
    }

    public class SciClass : SciElement, SciContainer
    {
        /// <summary>No code object can be made from text here (no factory), so there is none to paste.</summary>
        public SciObject Paste(SciObject element, SciObject before, bool cut) => throw new NotSupportedException();

        internal readonly List<SciClass> classes = new List<SciClass>();
        internal readonly List<SciMember> members = new List<SciMember>();
        internal readonly List<SciInheritance> inheritances = new List<SciInheritance>();
        internal CodeTypeDeclaration Decl => (CodeTypeDeclaration)code;

        public SciElementKind Kind => members.Any(m => m.Kind == SciElementKind.SCI_EK_INDEXEDPROPERTY) ? SciElementKind.SCI_ET_ARRAY : SciElementKind.SCI_ET_CLASS;
        public SciClass ContainingClass => parent as SciClass;
        public SciNamespace ContainingNamespace => ContainingClass != null ? ContainingClass.ContainingNamespace : (SciNamespace)parent;
        public string Namespace => ContainingNamespace.QualifiedName;
        public IEnumerable Classes => classes;
        public IEnumerable Members => members;
        public IEnumerable Methods => members.OfType<SciMethod>();
        public IEnumerable Inheritances => inheritances;

        internal override void Rename(string value) => Decl.Name = value;

        internal override void RemoveCode()
        {
            if (ContainingClass != null) { ContainingClass.Decl.Members.Remove(Decl); return; }
            foreach (CodeNamespace ns in ContainingFile.Dom.Namespaces) if (ns.Types.Contains(Decl)) ns.Types.Remove(Decl);
        }
    }

    public abstract class SciMember : SciElement
    {
        internal SciElementKind kind;
        public SciClass ContainingClass => (SciClass)parent;
        public SciElementKind Kind => kind;
        internal CodeTypeMember Member => (CodeTypeMember)code;

        internal override void Rename(string value)
        {
            if (!(code is CodeConstructor)) Member.Name = value;
        }

        internal override void RemoveCode() => ContainingClass.Decl.Members.Remove(Member);
    }

    /// <summary>A field, property or method: a member with a type.</summary>
    public class SciCompoundMember : SciMember
    {
        internal string snippetType;
        public SciReference Type => new SciReference(this, () =>
            code is CodeMemberProperty p ? p.Type : code is CodeMemberField f ? f.Type : code is CodeMemberMethod m ? m.ReturnType : new CodeTypeReference(snippetType),
            t => { if (code is CodeMemberProperty p) p.Type = t; else if (code is CodeMemberField f) f.Type = t; else ((CodeMemberMethod)code).ReturnType = t; });

        /// <summary>A property's get and set accessors (none for other members).</summary>
        public IEnumerable Accessors => code is CodeMemberProperty p
            ? new[] { p.HasGet ? new SciAccessor(SciElementKind.FUNCTION_SCI_PROPERTY_GET, p.GetStatements, Project) : null, p.HasSet ? new SciAccessor(SciElementKind.FUNCTION_SCI_PROPERTY_SET, p.SetStatements, Project) : null }.Where(a => a != null).ToList()
            : new List<SciAccessor>();
    }

    public class SciFunction : SciCompoundMember
    {
        public SciFunctionParameterList ParameterList => new SciFunctionParameterList(this);
    }

    public class SciFunctionParameterList : SciParameterList
    {
        internal SciFunctionParameterList(SciFunction function) : base(function) { }
    }

    /// <summary>A field: a member with a type and no body.</summary>
    public class SciField : SciCompoundMember
    {
    }

    public class SciMethod : SciFunction
    {
        public SciReference ReturnType => Type;

        /// <summary>The method's statements; a new body is kept as the text of its statements.</summary>
        public SciCodeBlock Body
        {
            get => new SciCodeBlock(((CodeMemberMethod)code).Statements);
            set { Replace(((CodeMemberMethod)code).Statements, value); Project.Synchronize(); }
        }

        internal static void Replace(CodeStatementCollection statements, SciCodeBlock body)
        {
            var kept = new CodeStatementCollection(body.statements);
            statements.Clear();
            statements.AddRange(kept);
        }
    }

    /// <summary>Its text is what stands between the parentheses: "int a, string b", or "a: Integer; b: string" in Delphi.</summary>
    public class SciParameterList : SciObject
    {
        readonly SciFunction function;
        internal SciParameterList(SciFunction function) { this.function = function; }
        CodeParameterDeclarationExpressionCollection Code => ((CodeMemberMethod)function.code).Parameters;
        bool Delphi => function.Project.Language == "delphi";

        public IEnumerable Parameters => Code.Cast<CodeParameterDeclarationExpression>().Select(p => new SciParameter(function, p)).ToList();

        public override string GetText() => string.Join(Delphi ? "; " : ", ", Code.Cast<CodeParameterDeclarationExpression>()
            .Select(p => Delphi ? p.Name + ": " + SciReference.TextOf(p.Type) : SciReference.TextOf(p.Type) + " " + p.Name));

        public override void SetText(string text)
        {
            text = text.Trim();
            if (text.StartsWith("(") && text.EndsWith(")")) text = text.Substring(1, text.Length - 2);
            Code.Clear();
            foreach (string part in text.Split(Delphi ? ';' : ',').Select(s => s.Trim()).Where(s => s != ""))
            {
                string type, name;
                if (Delphi)
                {
                    int colon = part.IndexOf(':');
                    name = colon < 0 ? part : part.Substring(0, colon).Trim();
                    type = colon < 0 ? "Integer" : part.Substring(colon + 1).Trim();
                }
                else
                {
                    int blank = part.LastIndexOf(' ');
                    type = part.Substring(0, blank).Trim();
                    name = part.Substring(blank + 1);
                }
                var words = name.Split(' ');
                var p = new CodeParameterDeclarationExpression(SciReference.TypeOf(type, function.Project), words[words.Length - 1]);
                string modifier = words.Length > 1 ? words[0].ToLowerInvariant() : "";
                if (modifier == "var" || modifier == "ref") p.Direction = FieldDirection.Ref;
                else if (modifier == "out") p.Direction = FieldDirection.Out;
                Code.Add(p);
            }
            function.Project.Synchronize();
        }
    }

    public class SciVariable : SciElement
    {
        internal CodeParameterDeclarationExpression declaration;
        public SciReference Type => new SciReference(this, () => declaration.Type, t => declaration.Type = t);
    }

    public class SciParameter : SciVariable
    {
        internal SciParameter(SciFunction function, CodeParameterDeclarationExpression p)
        {
            declaration = p; name = p.Name; parent = function; Project = function.Project; ContainingFile = function.ContainingFile;
        }
    }

    /// <summary>A use of a type, such as a member's type or a base type; ReferencedElement is the project's class it names, if any.</summary>
    public class SciReference : SciElement
    {
        readonly Func<CodeTypeReference> get;
        readonly Action<CodeTypeReference> set;

        internal SciReference(SciElement owner, Func<CodeTypeReference> get, Action<CodeTypeReference> set)
        {
            this.get = get; this.set = set; parent = owner; Project = owner.Project; ContainingFile = owner.ContainingFile;
            name = GetText().Split('.').Last();
        }

        internal static string TextOf(CodeTypeReference t) =>
            t.ArrayRank > 0 ? TextOf(t.ArrayElementType) + "[" + new string(',', t.ArrayRank - 1) + "]" : t.BaseType;

        /// <summary>C#'s type keywords and the types they name: "int" and "System.Int32".</summary>
        static readonly Dictionary<string, string> Keywords = new[] { typeof(bool), typeof(byte), typeof(sbyte), typeof(char), typeof(decimal),
            typeof(double), typeof(float), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(short), typeof(ushort), typeof(object),
            typeof(string), typeof(void) }.ToDictionary(t => new CSharpCodeProvider().GetTypeOutput(new CodeTypeReference(t)), t => t.FullName);

        /// <summary>The type a text names: in C#, a keyword's type (the code then reads "int", not "@int").</summary>
        internal static CodeTypeReference TypeOf(string text, SciProject project)
        {
            var t = new CodeTypeReference(text);
            if (project.Language != "delphi")
                for (var e = t; e != null; e = e.ArrayElementType)
                    if (Keywords.TryGetValue(e.BaseType, out string full)) e.BaseType = full;
            return t;
        }

        /// <summary>The type as the source writes it: in C#, a keyword's type by the keyword.</summary>
        public override string GetText()
        {
            string text = TextOf(get());
            return Project.Language == "delphi" ? text : Keywords.FirstOrDefault(k => k.Value == text).Key ?? text;
        }

        public string CanonicalText => GetText();

        public override void SetText(string text)
        {
            set(TypeOf(text, Project));
            Project.Synchronize();
        }

        public SciElement ReferencedElement
        {
            get
            {
                string text = GetText();
                SciElement scope = parent;
                while (scope != null && !(scope is SciClass)) scope = scope.parent;
                return Project.FindClass(text)
                    ?? (scope == null ? null : Project.FindClass(((SciClass)scope).Namespace + "." + text))
                    ?? Project.AllClasses().FirstOrDefault(c => c.name == text);
            }
        }
    }

    public class SciInheritance : SciReference
    {
        internal SciInheritance(SciClass owner, CodeTypeReference reference) : base(owner, () => reference, null) { }
    }

    /// <summary>An element's flags, read from and written to its CodeDom attributes.</summary>
    public class SciProperties
    {
        readonly SciElement element;
        internal SciProperties(SciElement element) { this.element = element; }

        static MemberAttributes Access(SciProperty p)
        {
            switch (p)
            {
                case SciProperty.PUBLIC: return MemberAttributes.Public;
                case SciProperty.PROTECTED: return MemberAttributes.Family;
                case SciProperty.PACKAGE: return MemberAttributes.FamilyOrAssembly;
                case SciProperty.INTERNAL: return MemberAttributes.Assembly;
                default: return MemberAttributes.Private;
            }
        }

        static MemberAttributes Scope(SciProperty p)
        {
            switch (p)
            {
                case SciProperty.ABSTRACT: return MemberAttributes.Abstract;
                case SciProperty.FINAL: return MemberAttributes.Final;
                case SciProperty.OVERRIDE: return MemberAttributes.Override;
                case SciProperty.INSTANCE: return MemberAttributes.Static;
                default: return 0;
            }
        }

        static System.Reflection.TypeAttributes TypeFlag(SciProperty p) =>
            p == SciProperty.sp_IsFinalClass || p == SciProperty.FINAL ? System.Reflection.TypeAttributes.Sealed
            : p == SciProperty.ABSTRACT ? System.Reflection.TypeAttributes.Abstract
            : p == SciProperty.PUBLIC ? System.Reflection.TypeAttributes.Public : 0;

        public bool this[SciProperty property]
        {
            get
            {
                if (property >= SciProperty.ABSTRACT)
                {
                    if (element.code is CodeTypeDeclaration type)
                        return TypeFlag(property) != 0 && (type.TypeAttributes & TypeFlag(property)) != 0;
                    return ((((CodeTypeMember)element.code).Attributes & MemberAttributes.ScopeMask) == Scope(property)) != (property == SciProperty.INSTANCE);
                }
                if (element.code is CodeTypeDeclaration t)
                    return property == SciProperty.sp_IsFinalClass ? (t.TypeAttributes & System.Reflection.TypeAttributes.Sealed) != 0
                        : property == SciProperty.PUBLIC && (t.TypeAttributes & System.Reflection.TypeAttributes.VisibilityMask) == System.Reflection.TypeAttributes.Public;
                var m = (CodeTypeMember)element.code;
                return property == SciProperty.sp_IsFinalClass ? false : (m.Attributes & MemberAttributes.AccessMask) == Access(property);
            }
            set
            {
                if (property >= SciProperty.ABSTRACT && !(element.code is CodeTypeDeclaration) && element.code is CodeTypeMember member)
                {
                    // A scope is one value of the member's scope bits: set it, or clear it (a method
                    // that stops being virtual or static becomes final); INSTANCE set clears static.
                    MemberAttributes scope = member.Attributes & MemberAttributes.ScopeMask;
                    if (value != (property == SciProperty.INSTANCE)) scope = Scope(property);
                    else if (scope == Scope(property)) scope = property == SciProperty.VIRTUAL || property == SciProperty.INSTANCE ? MemberAttributes.Final : 0;
                    member.Attributes = (member.Attributes & ~MemberAttributes.ScopeMask) | scope;
                }
                else if (element.code is CodeTypeDeclaration t)
                {
                    var flag = TypeFlag(property);
                    t.TypeAttributes = value ? t.TypeAttributes | flag : t.TypeAttributes & ~flag;
                }
                else if (property != SciProperty.sp_IsFinalClass)
                {
                    var m = (CodeTypeMember)element.code;
                    if (value) m.Attributes = (m.Attributes & ~MemberAttributes.AccessMask) | Access(property);
                    else if ((m.Attributes & MemberAttributes.AccessMask) == Access(property)) m.Attributes &= ~MemberAttributes.AccessMask;
                }
                element.Project.Synchronize();
            }
        }
    }

    public class SciProject
    {
        internal readonly List<SciFile> files = new List<SciFile>();
        internal SciDelta pending = new SciDelta();
        readonly SciNamespace root;
        Dictionary<object, SciElement> byCode = new Dictionary<object, SciElement>();
        Dictionary<string, SciElement> byKey = new Dictionary<string, SciElement>();
        Dictionary<string, SciNamespace> namespaces = new Dictionary<string, SciNamespace>();

        /// <summary>language is "csharp" or "delphi".</summary>
        public SciProject(string name, string language)
        {
            Name = name;
            Language = language;
            root = new SciNamespace { name = "", Project = this };
            SciModelAccess.Model.projects.Add(this);
        }

        public string Name { get; }
        public string Language { get; }
        public SciNamespace RootNamespace => root;

        /// <summary>The host's part: a file joins the project with its code.</summary>
        public SciFile AddFile(string fileName, CodeCompileUnit dom)
        {
            var file = new SciFile(fileName, dom);
            files.Add(file);
            Synchronize();
            return file;
        }

        public SciFile FindFile(string fileName) => files.FirstOrDefault(f => string.Equals(f.QualifiedName, fileName, StringComparison.OrdinalIgnoreCase));

        public SciClass FindClass(string qualifiedName) => AllClasses().FirstOrDefault(c => c.QualifiedName == qualifiedName);

        internal IEnumerable<SciClass> AllClasses() => byCode.Values.OfType<SciClass>();

        // Used once each sync: old elements are looked up by their CodeDom object first, then by a key of parent, kind and name.
        Dictionary<object, SciElement> newByCode;
        Dictionary<string, SciElement> newByKey;
        HashSet<SciElement> reused;
        SciDelta delta;

        /// <summary>Reads every file again and records the differences from the last reading.</summary>
        public void Synchronize()
        {
            newByCode = new Dictionary<object, SciElement>();
            newByKey = new Dictionary<string, SciElement>();
            reused = new HashSet<SciElement>();
            delta = new SciDelta();
            newIsNew.Clear();
            var oldNamespaces = namespaces;
            namespaces = new Dictionary<string, SciNamespace> { [""] = root };
            root.namespaces.Clear();
            root.classes.Clear();
            foreach (SciFile file in files)
                foreach (CodeNamespace ns in file.Dom.Namespaces)
                {
                    SciNamespace sns = EnsureNamespace(ns.Name ?? "", oldNamespaces);
                    foreach (CodeTypeDeclaration type in ns.Types)
                        sns.classes.Add(ReadClass(type, sns, file));
                }
            foreach (SciElement old in byCode.Values.Where(e => !reused.Contains(e)))
            {
                old.IsDeleted = true;
                if (reused.Contains(old.parent) || old.parent is SciNamespace ns && namespaces.ContainsValue(ns)) delta.deleted.Add(old);
            }
            foreach (var ns in oldNamespaces.Where(n => !namespaces.ContainsKey(n.Key)))
            {
                ns.Value.IsDeleted = true;
                if (namespaces.ContainsValue((SciNamespace)ns.Value.parent)) delta.deleted.Add(ns.Value);
            }
            byCode = newByCode;
            byKey = newByKey;
            pending.added.AddRange(delta.added);
            pending.deleted.AddRange(delta.deleted);
            pending.changed.AddRange(delta.changed.Where(c => !pending.changed.Contains(c)));
        }

        SciNamespace EnsureNamespace(string qualified, Dictionary<string, SciNamespace> old)
        {
            if (namespaces.TryGetValue(qualified, out SciNamespace ns)) return ns;
            int dot = qualified.LastIndexOf('.');
            SciNamespace parent = EnsureNamespace(dot < 0 ? "" : qualified.Substring(0, dot), old);
            if (!old.TryGetValue(qualified, out ns))
            {
                ns = new SciNamespace { name = qualified.Substring(dot + 1), Project = this };
                if (!newIsNew.Contains(parent)) delta.added.Add(ns);
                newIsNew.Add(ns);
            }
            ns.parent = parent;
            ns.namespaces.Clear();
            ns.classes.Clear();
            parent.namespaces.Add(ns);
            namespaces[qualified] = ns;
            return ns;
        }

        T Reuse<T>(object code, string key, SciElement parent, SciFile file, string name, Func<T> create) where T : SciElement
        {
            T e = null;
            if (byCode.TryGetValue(code, out SciElement found) && found is T && !reused.Contains(found)) e = (T)found;
            else if (byKey.TryGetValue(key, out found) && found is T && !reused.Contains(found)) e = (T)found;
            bool isNew = e == null;
            if (isNew) e = create();
            reused.Add(e);
            string oldSignature = e.signature;
            e.code = code as CodeObject; e.parent = parent;
            e.Project = this; e.ContainingFile = file; e.name = name;
            e.signature = Signature(code);
            if (isNew) { if (!newIsNew.Contains(parent)) delta.added.Add(e); newIsNew.Add(e); }
            else if (oldSignature != e.signature) delta.changed.Add(e);
            newByCode[code] = e;
            newByKey[key] = e;
            return e;
        }

        readonly HashSet<SciElement> newIsNew = new HashSet<SciElement>();

        SciClass ReadClass(CodeTypeDeclaration type, SciElement parent, SciFile file)
        {
            string key = (parent.QualifiedName ?? "") + "|class:" + type.Name;
            SciClass c = Reuse(type, key, parent, file, type.Name, () => new SciClass());
            c.classes.Clear(); c.members.Clear(); c.inheritances.Clear();
            foreach (CodeTypeReference b in type.BaseTypes)
                c.inheritances.Add(Reuse(b, key + "|base:" + b.BaseType, c, file, b.BaseType.Split('.').Last(), () => new SciInheritance(c, b)));
            foreach (CodeTypeMember m in type.Members)
            {
                if (m is CodeTypeDeclaration nested) { c.classes.Add(ReadClass(nested, c, file)); continue; }
                SciMember member = ReadMember(m, c, key, file);
                if (member != null) c.members.Add(member);
            }
            return c;
        }

        static readonly Regex Indexer = new Regex(@"^\s*(?:new\s+)?(?:public\s+)?([\w.]+)\s+this\s*\[");

        SciMember ReadMember(CodeTypeMember m, SciClass c, string classKey, SciFile file)
        {
            string name = m.Name;
            SciElementKind kind;
            Func<SciMember> create = () => new SciCompoundMember();
            string snippetType = null;
            if (m is CodeConstructor ctor)
            {
                kind = SciElementKind.OperationKind;
                name = Language == "delphi" ? "Create" : c.name;
                create = () => new SciMethod();
            }
            else if (m is CodeMemberMethod && !(m is CodeTypeConstructor)) { kind = SciElementKind.SCI_EK_METHOD; create = () => new SciMethod(); }
            else if (m is CodeMemberProperty p) kind = p.Parameters.Count > 0 ? SciElementKind.SCI_EK_INDEXEDPROPERTY : SciElementKind.SCI_EK_PROPERTY;
            else if (m is CodeMemberField) { kind = SciElementKind.SCI_EK_FIELD; create = () => new SciField(); }
            else if (m is CodeSnippetTypeMember s && Indexer.IsMatch(s.Text))
            {
                kind = SciElementKind.SCI_EK_INDEXEDPROPERTY;
                name = "Item";
                snippetType = Indexer.Match(s.Text).Groups[1].Value;
            }
            else return null;
            string key = classKey + "|" + kind + ":" + name;
            if (m is CodeMemberMethod method)
                key += "(" + string.Join(",", method.Parameters.Cast<CodeParameterDeclarationExpression>().Select(x => SciReference.TextOf(x.Type))) + ")";
            SciMember member = Reuse(m, key, c, file, name, create);
            member.kind = kind;
            if (member is SciCompoundMember cm) cm.snippetType = snippetType;
            return member;
        }

        static readonly CSharpCodeProvider provider = new CSharpCodeProvider();

        /// <summary>What, when it differs from the last reading, makes an element count as changed.</summary>
        static string Signature(object code)
        {
            var w = new StringWriter();
            if (code is CodeTypeDeclaration t)
            {
                w.Write(t.Name + "|" + t.TypeAttributes + "|" + string.Join(",", t.BaseTypes.Cast<CodeTypeReference>().Select(SciReference.TextOf)));
                foreach (CodeAttributeDeclaration a in t.CustomAttributes)
                {
                    w.Write("|" + a.Name);
                    foreach (CodeAttributeArgument arg in a.Arguments) { w.Write("," + arg.Name + "="); provider.GenerateCodeFromExpression(arg.Value, w, new CodeGeneratorOptions()); }
                }
            }
            else if (code is CodeTypeMember m)
                provider.GenerateCodeFromMember(m, w, new CodeGeneratorOptions());
            else if (code is CodeTypeReference r)
                w.Write(SciReference.TextOf(r));
            return w.ToString();
        }
    }
}
