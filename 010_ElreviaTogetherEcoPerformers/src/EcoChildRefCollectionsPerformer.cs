using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils.UniqueName;
using Elrevia.Together.OpenAPI3.Model.Enums;
using System.Collections;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for EcoChildRefCollectionsPerformer.
	/// </summary>
	public class EcoChildRefCollectionsPerformer : BasicPerformer
	{
		/// <summary>
		/// Both fields are reused across calls; Get clears the descriptor list and DoGet resets the
		/// flag.
		/// </summary>
		bool isPackageDiagramAdded = false;
		ArrayList resultDescriptors = new ArrayList();

		public EcoChildRefCollectionsPerformer()
		{
		}

		/// <summary>
		/// Builds a backslash-separated path from the outermost package or project down to this
		/// one, e.g. Project "P" containing package "A" gives "P\A". Stops at the first ancestor
		/// that is neither.
		/// </summary>
		protected string GetProjectPackagePath(Entity objEntity)
		{
			string sPath = null;

			if (objEntity != null)
			{

				string sMetaClass = objEntity.getUniqueName().getMetaclass();
				if (sMetaClass.Equals("EcoPackage") || sMetaClass.Equals("Project"))
				{
					//If it's a package add its UN to the path and see what it is embedded in.
					sPath =  objEntity.getUniqueName().getName();
					if (sPath != null)
					{
						string sParentPath = GetProjectPackagePath(objEntity.getParent());
						if (sParentPath != null)
						{
							sPath = sParentPath + "\\" + sPath;
						}
					}
				}
			}
			return sPath;
		}

		protected override void DoPerform(int nAction)
		{
			switch(nAction)
			{
				// Only action 1 is handled; every other action does nothing.
				case 1:
					Get();
					break;
			}		
		}

		protected Entity GetParent()
		{
			return this.PerformerInput.getData(1) as Entity;
		}

		protected void AddDescriptor(UniqueNameDescriptor objUNDescriptor)
		{
			if (objUNDescriptor != null)
			{
				resultDescriptors.Add(objUNDescriptor);
			}
		}

		/// <summary>
		/// Lists the diagrams of a package or project; other metaclasses add nothing.
		/// </summary>
		protected virtual void DoGet(Entity objEntity)
		{
			string sMetaClass = objEntity.getUniqueName().getMetaclass();
			if (!(Metaclass.IsPackage(sMetaClass) || sMetaClass.Equals("Project"))) 
			{
				return;
			}
			isPackageDiagramAdded = false;

			string path = GetProjectPackagePath(objEntity);

			//Get package own diagrams
			Elrevia.Together.DesignModel.DSModel.IDSDiagramStorage diagramStorage = Elrevia.Together.DesignModel.DSModel.DSDiagramStorageAccess.getInstance();
			
			IEnumerator diagramEnumeration = null;
			// if the package has no child reference collections yet, initialize the collections by trying to load all package diagrams stored in the DS package;
			//otherwise, get the diagrams by their parent UIN
			if (objEntity.childReferenceCollections().getCount() == 0) 
			{
				diagramEnumeration = diagramStorage.LoadPackageDiagrams(path, objEntity.getUniqueName().getID(), null);
			}
			else
			{
				diagramEnumeration = diagramStorage.getDiagramsByParentId(objEntity.getUniqueName().getID());
			}


			//Get diagrams of the package
			while (diagramEnumeration.MoveNext())
			{
				//Assume is a diagram, it was just created and has a UIN
				Elrevia.Together.DesignModel.DSModel.IDSDiagram objDiagram = diagramEnumeration.Current as Elrevia.Together.DesignModel.DSModel.IDSDiagram;

				// it may be null if a non-diagram object is found in the dsgraph file, 
				// e.g. "Queries" (hard to reproduce)
				if (objDiagram != null) 
				{
					DesignUniqueNameDescriptorAdapter diagramUNDescriptor = new DesignUniqueNameDescriptorAdapter(objDiagram);

					// The package diagram gets the owner's ID as additional data so it can be
					// traced back to its package.
					if ("Package Diagram".Equals(objDiagram.getProperty("$metaclass"))) 
					{
						diagramUNDescriptor.setAdditionalData(objEntity.getUniqueName().getID());				
						isPackageDiagramAdded = true;
					}

					AddDescriptor(diagramUNDescriptor);
				}
			}

			// Every package ends up with exactly one package diagram; one is created when none was
			// found.
			if (!isPackageDiagramAdded)
			{
				Elrevia.Together.DesignModel.DSModel.IDSDiagram packageDiagram = diagramStorage.CreateDiagram(objEntity.getUniqueName().getID(), "Package Diagram", "Package Diagram");
				
				DesignUniqueNameDescriptorAdapter packageDiagramUN = new DesignUniqueNameDescriptorAdapter(packageDiagram, "Package Diagram");
				packageDiagramUN.setAdditionalData(objEntity.getUniqueName().getID());
				
				AddDescriptor(packageDiagramUN);
			}
		}


		protected override void DoAfterPerform(UniqueName objUniqueName, int nId)
		{
			base.DoAfterPerform (objUniqueName, nId);
		}

		private void Get(Entity objEntity)
		{
			
		}

		/// <summary>
		/// Clears the last results first so repeated calls do not pile up descriptors.
		/// </summary>
		private void Get()
		{
			resultDescriptors.Clear();
			this.DoGet(this.GetParent());
			this.PerformerOutput.AsObject = EnumerationConverter.CreateUniqueNameDescriptorEnumeration(resultDescriptors);
		}
	}
}
