/*
 * Keeps the ECO view of one SCI project: root packages, a cache from SCI classes to packages,
 * association roles seen, and a static map from each SciProject to its EcoModel, filled at
 * construction. Edits are batched with nested StartTransaction and EndTransaction calls. While a
 * transaction is open, elements queue in ToUpdate and ToUpdateModel, and a full model resync is
 * only flagged. When the outermost transaction ends, ProcessChanges either resyncs packages or
 * updates the queued elements, regenerates code for changed classes and packages, and reports the
 * changes through the callback. CreateNewPackageIn writes a new source unit, adds it to the IDE
 * project and wraps its package class in an EcoPackage.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Studio.ToolsAPI;
using System.IO;
using Elrevia.Studio.Languages;
using System.CodeDom;

namespace Elrevia.Together.EcoSourceModel
{
    public class EcoModel
    {
        private IProject project;
        private SciProject sciproject;
        /// <summary>
        /// Nesting depth of open transactions; zero means none is open.
        /// </summary>
        int transactionCount = 0;
        /// <summary>
        /// Elements whose Update runs when the outermost transaction ends; AddToUpdate skips
        /// elements already queued.
        /// </summary>
        private ArrayList ToUpdate = new ArrayList();
        /// <summary>
        /// Only filled while a transaction is open, because AddToUpdateModel drops elements outside
        /// one.
        /// </summary>
        private ArrayList ToUpdateModel = new ArrayList();
        ArrayList rootPackages = new ArrayList();
        private EcoElementChanged changeCallback;
        /// <summary>
        /// Set when ProcessUpdateModel is called inside a transaction, so the full resync runs once
        /// at transaction end instead.
        /// </summary>
        private bool updateRequested = false;

        /// <summary>
        /// Maps a role name to the association most recently noted with it; a later note for the
        /// same name overwrites the earlier one.
        /// </summary>
        Hashtable associationRoleSeenHash;

        public IProject Project
        {
            get { return project; }
        }

        public SciProject SciProject
        {
            get { return sciproject; }
        }

        /// <summary>
        /// Shared across all models; the key is the SciProject and the value is the last EcoModel
        /// constructed for it.
        /// </summary>
        static System.Collections.Hashtable projectToEcoModelMap = new Hashtable();

        public EcoModel(SciProject sciproject, EcoElementChanged callback)
        {
            this.sciproject = sciproject;
            this.changeCallback = callback;
            project = SciHelper.GetIProjectForSciProject(sciproject);
            associationRoleSeenHash = new Hashtable();
            // Registration comes before the first SynchronizeModel, so the static lookup already
            // returns this model while that sync runs.
            projectToEcoModelMap[sciproject] = this;
            // A null change list means packages created on this first pass are not collected as
            // changes.
            this.SynchronizeModel(null);
        }

        public void StartTransaction()
        {
            transactionCount++;
        }

        internal IEnumerable UpdateModelElements()
        {
            return ToUpdateModel;
        }

        internal void AddToUpdate(EcoElement e)
        {
            if (!ToUpdate.Contains(e))
                ToUpdate.Add(e);
        }

        internal void AddToUpdateModel(EcoElement e)
        {
            // Outside a transaction the element is ignored rather than queued.
            if (InTransaction && !ToUpdateModel.Contains(e))
                ToUpdateModel.Add(e);
        }

        public bool InTransaction
        {
            get { return (transactionCount != 0); }
        }

        /// <summary>
        /// Each call must pair with an earlier StartTransaction; only the call that brings the
        /// count back to zero flushes the queues.
        /// </summary>
        public void EndTransaction()
        {
            transactionCount--;
            if (transactionCount == 0)
            {
                // The queues and the flag are swapped for fresh ones before ProcessChanges runs,
                // so anything queued while processing goes into new lists, not into the ones being
                // iterated.
                ArrayList tu = ToUpdate;
                ToUpdate = new ArrayList();
                ArrayList tum = ToUpdateModel;
                ToUpdateModel = new ArrayList();
                bool updateRequestedLocal = updateRequested;
                updateRequested = false;
                ProcessChanges(updateRequestedLocal, tum, tu);
            }


        }

        /// <summary>
        /// Removes repeated elements in place, keeping each first occurrence in its original order;
        /// for example [A, B, A, C, B] becomes [A, B, C]. The index advances only when nothing was
        /// removed, because RemoveAt shifts the next element into slot i.
        /// </summary>
        private void TrimDuplicates(ArrayList changedElements)
        {
            if (changedElements.Count > 1)
            {
                Hashtable hash = new Hashtable();
                int i = 0;
                while (i < changedElements.Count)
                {
                    object o = changedElements[i];
                    if (hash.ContainsKey(o))
                    {
                        changedElements.RemoveAt(i);
                    }
                    else
                    {
                        hash[o] = i;
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Either runs a full resync (updateModel) or calls Update on each queued element, and both
        /// fill changedElements. Classes and packages among those are merged into ChangedElements,
        /// whose members that are not deleted then regenerate their code. If the resync reports
        /// added or removed packages, the callback gets a single null; otherwise it gets each
        /// changed element once.
        /// </summary>
        public void ProcessChanges(bool updateModel, ICollection ElementsToUpdate, IList ChangedElements)
        {
            ArrayList changedElements = new ArrayList();
            // This local hides the field of the same name and is true only when the resync found a
            // structural change.
            bool updateRequested = false;
            if (updateModel)
                updateRequested = ProcessUpdateModel(changedElements);
            else
            {
                foreach (EcoElement e in ElementsToUpdate)
                {
                    e.Update(changedElements);
                }
            }

            foreach (EcoElement e in changedElements)
            {
                if (e is EcoClass || e is EcoPackage)
                    if (!ChangedElements.Contains(e))
                    {
                        ChangedElements.Add(e);
                    }
            }

            foreach (EcoElement e in ChangedElements)
            {
                if (!e.Deleted)
                    e.MaintainAutoCode();
            }

            if (updateRequested)
            {
                changeCallback(null);
            }
            else
            {
                TrimDuplicates(changedElements);
                foreach (EcoElement e in changedElements)
                {
                    changeCallback(e);
                }
            }
        }

        public EcoClass GetEcoClassForSciClass(SciClass sc)
        {
            // The link from a SciClass to its wrapper is kept in its UserData under the key "ECO";
            // the result is null when nothing is stored there or the value is not an EcoClass.
            return sc.UserData["ECO"] as EcoClass;
        }

        public EcoClass EnsuredEcoClassForSciClass(SciClass sc, EcoPackage owner)
        {
            EcoClass result = GetEcoClassForSciClass(sc);
            if (result == null)
                result = new EcoClass(sc, owner);
            return result;
        }

        internal void NoteAssociationRoleSeen(EcoAssociation a, string roleName)
        {
            associationRoleSeenHash[roleName] = a;
        }

        /// <summary>
        /// Falls back by stripping qualifiers from the left: for "A.B.role" it tries "A.B.role",
        /// then "B.role", then "role", stopping at the first match or when no dot remains.
        /// </summary>
        internal EcoAssociation GetAssociationWithRole(string roleName)
        {
            EcoAssociation result = (EcoAssociation)associationRoleSeenHash[roleName];
            while (result == null && roleName.IndexOf('.') != -1)
            {
                roleName = roleName.Substring(roleName.IndexOf('.') + 1);
                result = (EcoAssociation)associationRoleSeenHash[roleName];
            }
            return result;
        }

        public static EcoModel GetEcoModelForSciProject(SciProject sciproject)
        {
            return (EcoModel)projectToEcoModelMap[sciproject];
        }

        private System.Collections.Hashtable classpackagemapping = new Hashtable();

        internal EcoPackage GetEcoPackageForSciClass(SciClass sc)
        {
            return (EcoPackage)classpackagemapping[sc];
        }

        public System.Collections.IEnumerable Packages
        {
            get
            {
                return rootPackages;
            }
        }

        /// <summary>
        /// Rebuilds the root packages from the SCI classes that SciHelper.LocatePackages returns.
        /// For each class it reuses the EcoPackage from the old cache, then from the new one, and
        /// otherwise creates a package and adds it to changeList when one is given.
        /// </summary>
        internal void SynchronizeModel(IList changeList)
        {
            Hashtable oldclasspackagemapping = classpackagemapping;
            classpackagemapping = new Hashtable();
            rootPackages = new ArrayList();
            ArrayList classArray = SciHelper.LocatePackages(SciProject, Project);
            foreach (SciClass curSciClass in classArray)
            {
                EcoPackage thePackage = oldclasspackagemapping[curSciClass] as EcoPackage;
                if (thePackage == null)
                    thePackage = GetEcoPackageForSciClass(curSciClass);
                if (thePackage == null)
                {
                    thePackage = new EcoPackage(curSciClass, this);
                    if (changeList != null) changeList.Add(thePackage);
                }

                rootPackages.Add(thePackage);
                classpackagemapping[curSciClass] = thePackage;
            }
            // keep only packages that have no owner
            for (int i = rootPackages.Count - 1; i >= 0; i--)
            {
                // Backward iteration keeps RemoveAt from shifting entries that have not been
                // visited yet.
                EcoPackage p = (EcoPackage)rootPackages[i];
                if (p.Owner != null)
                    rootPackages.RemoveAt(i);
            }
        }

        /// <summary>
        /// Inside a transaction this only sets updateRequested and returns false, leaving the
        /// resync to EndTransaction. Otherwise it resyncs and returns true when the root count
        /// dropped or any package was newly created; for example, 3 roots before and 2 after gives
        /// true. Packages created in this pass are skipped, and every other root updates into
        /// changeList.
        /// </summary>
        internal bool ProcessUpdateModel(IList changeList)
        {
            bool changed = false;
            if (InTransaction)
            {
                updateRequested = true;
                return false;
            }
            int numpacks = rootPackages.Count;
            ArrayList temploc = new ArrayList();

            SynchronizeModel(temploc);
            if (rootPackages.Count < numpacks || temploc.Count > 0)
            {
                changed = true;
            }

            foreach (EcoPackage p in rootPackages)
            {
                if (temploc.IndexOf(p) < 0)
                    p.Update(changeList);
            }
            return changed;
        }

        /// <summary>
        /// Picks the first free numeric suffix starting at 1, checking only root package names:
        /// with roots Package_1 and Package_2, the name "Package" yields "Package_3".
        /// </summary>
        private string GetUniqueRootPackageName(string name)
        {
            Hashtable h = new Hashtable();
            foreach (EcoPackage p in Packages)
            {
                h.Add(p.Name, p);
            }

            int i = 1;
            {
                string normal_name = String.Format("{0}_{1}", name, i);
                while (h[normal_name] != null)
                {
                    i++;
                    normal_name = String.Format("{0}_{1}", name, i);
                }
                return normal_name;
            }
        }

        /// <summary>
        /// Returns the first root package, or null when there is none; nothing is created despite
        /// the name.
        /// </summary>
        public EcoPackage EnsuredRootPackage()
        {
            EcoPackage package;
            if (rootPackages.Count <= 0)
                package = null;
            else
                package = (EcoPackage)rootPackages[0];
            return package;
        }

        /// <summary>
        /// Finds the IDE project whose file name without extension equals the SciProject name, and
        /// returns null if there is none or if it is neither Delphi .NET nor C#. It writes a new
        /// unit file, adds it to the project and opens it. Through CodeDom it then adds a
        /// namespace, named after the project when the unit has none, along with ECO imports and a
        /// package class. Finally it resyncs and wraps the new class as an EcoPackage under
        /// parentPackage, which may be a package or this model.
        /// </summary>
        internal EcoPackage CreateNewPackageIn(string name, object parentPackage)
        {
            IOTAModuleServices ms = (IOTAModuleServices)ElreviaIDE.GetService(typeof(IOTAModuleServices));
            IOTAProject theProject = null;
            for (int i = 0; i < ms.MainProjectGroup.ProjectCount; i++)
            {
                IOTAProject pgp = ms.MainProjectGroup[i];
                if (Path.GetFileNameWithoutExtension(pgp.FileName) == SciProject.Name)
                {
                    theProject = pgp;
                    break;
                }
            }

            if (theProject == null)
                return null;
            string csu_dir = Path.GetDirectoryName(theProject.FileName) + Path.DirectorySeparatorChar;
            string newFilename = null;
            if (theProject.Personality == OTAIDEPersonalities.sDelphiDotNetPersonality)
            {
                newFilename = ".pas";
            }
            else if (theProject.Personality == OTAIDEPersonalities.sCSharpPersonality)
            {
                newFilename = ".cs";
            }
            else
            {
                return null; //only .NET supported
            }

            // Names step from <name>Unit to <name>Unit_1, <name>Unit_2 and so on until a file does
            // not exist; if PackageUnit.cs is taken, PackageUnit_1.cs is used.
            string temp_file_name = csu_dir + name + "Unit" + newFilename;
            int unitnum = 1;
            while (File.Exists(temp_file_name))
            {
                temp_file_name = csu_dir + name + "Unit_" + unitnum + newFilename;
                unitnum++;
            }

            // create the new file contents.
            TextWriter tw = File.CreateText(temp_file_name);
            // The Delphi unit is written out as text, while the C# unit starts from a resource
            // string; both are then filled through CodeDom below.
            if (theProject.Personality == OTAIDEPersonalities.sDelphiDotNetPersonality)
            {
                tw.Write("unit ");
                tw.Write(Path.GetFileNameWithoutExtension(temp_file_name));
                tw.WriteLine(";");
                tw.WriteLine();
                tw.WriteLine("interface");
                tw.WriteLine();
                tw.WriteLine("implementation");
                tw.WriteLine();
                tw.WriteLine("  [assembly: RuntimeRequiredAttribute(TypeOf(" + name + "))]");
                tw.WriteLine("end.");
            }
            else
            {
                tw.WriteLine(EcoSourceModelResources.GetString("sNewPackageFile"));
            }

            tw.Close();

            // add the file to the project
            theProject.AddFile(temp_file_name);

            // open module for edit in the IDE (for the package)
            IOTAModule newModule = ms.OpenModule(temp_file_name);
            // FindModule is the fallback when OpenModule returns null for the new file.
            if (newModule == null) newModule = ms.FindModule(temp_file_name);

            // get the CodeDom file for the module
            IOTACodeDomFile domFile = Project.GetDomFile(newModule);

            // get the CodeDom for the file
            CodeCompileUnit ccu = (CodeCompileUnit)domFile.GetDom();

            // generate the namespace
            string projectName = System.IO.Path.GetFileNameWithoutExtension(SciProject.Name);
            CodeNamespace cns;
            if (ccu.Namespaces.Count == 0)
            {
                cns = new CodeNamespace(projectName);
                ccu.Namespaces.Add(cns);
            }
            else
            {
                cns = ccu.Namespaces[0];
            }

            cns.Imports.Add(new CodeNamespaceImport("System"));
            cns.Imports.Add(new CodeNamespaceImport("System.ComponentModel"));
            cns.Imports.Add(new CodeNamespaceImport("System.Collections"));

            cns.Imports.Add(new CodeNamespaceImport("Elrevia.Eco.Services"));
            cns.Imports.Add(new CodeNamespaceImport("Elrevia.Eco.ObjectRepresentation"));
            cns.Imports.Add(new CodeNamespaceImport("Elrevia.Eco.ObjectImplementation"));
            cns.Imports.Add(new CodeNamespaceImport("Elrevia.Eco.UmlRt"));
            cns.Imports.Add(new CodeNamespaceImport("Elrevia.Eco.UmlCodeAttributes"));

            CodeTypeDeclaration ccc = EcoCodeDomUtil.CreatePackageCodeDom(name, "Package");
            cns.Types.Add(ccc);

            domFile.WriteDom(ccu, null);

            // The project model is resynced after WriteDom and before the new class is looked up
            // by its namespace-qualified name, for example MyProject.Package_1 when the namespace
            // was created here.
            project.SynchronizeModel();
            SciClass theClass = (SciClass)SciProject.FindClass(cns.Name + '.' + name);
            EcoPackage eco = null;
            if (parentPackage is EcoPackage)
            {
                eco = new EcoPackage(theClass, (EcoPackage)parentPackage);
            }
            else if (parentPackage is EcoModel)
            {
                eco = new EcoPackage(theClass, (EcoModel)parentPackage);
            }
            eco.MaintainAutoCode();
            addDependency(theProject, "Elrevia.Eco.Interfaces.dll");
            return eco;
        }

        /// <summary>
        /// Adds the assembly only when no project module already has that exact file name; the
        /// comparison is case-sensitive and ignores directories.
        /// </summary>
        void addDependency(IOTAProject theProject, String dependentAssembly)
        {
            for (int i = 0; i < theProject.ModuleCount; i++)
            {
                IOTAModuleInfo info = theProject.GetModuleInfo(i);
                String fileName = Path.GetFileName(info.FileName);
                if (fileName != null && fileName.Equals(dependentAssembly))
                {
                    return;
                }
            }
            theProject.AddFile(dependentAssembly);
        }

        public EcoPackage AddNewPackage()
        {
            EcoPackage result = CreateNewPackageIn(GetUniqueRootPackageName("Package"), this);
            // SynchronizeModel rebuilds rootPackages from the located SCI classes, so the list
            // afterwards reflects that sync rather than this Add.
            rootPackages.Add(result);
            SynchronizeModel(null);
            return result;
        }

        /// <summary>
        /// Searches preferredPackage first, then each root package in order, and returns the first
        /// match or null.
        /// </summary>
        public EcoClass FindClassByName(string name, EcoPackage preferredPackage)
        {
            EcoClass result = null;
            if (preferredPackage != null)
            {
                result = preferredPackage.FindClassByName(name);
            }
            if (result == null)
                foreach (EcoPackage child in Packages)
                {
                    result = child.FindClassByName(name);
                    if (result != null)
                        break;
                }
            return result;
        }

        /// <summary>
        /// Keys the cache by the package's SciClass, so the next SynchronizeModel can reuse this
        /// package instead of creating one.
        /// </summary>
        public void AddPackageToCache(EcoPackage package)
        {
            classpackagemapping[package.GetSciClass()] = package;
        }
    }
}
