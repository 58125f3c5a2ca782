using System;
#pragma warning disable 169
#pragma warning disable 219
using System.Collections;

using Elrevia.Together.OpenAPI3.Utils;
using Elrevia.Together.OpenAPI3.Utils.ModelSupport;

using Elrevia.Together.OpenAPI3.Model;

using Elrevia.Together.OpenAPI3.Model.Managers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Specialized;

using Elrevia.Together.OpenAPI3.Ui.Viewers;
using Elrevia.Together.OpenAPI3.Ui.Viewers.View;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors;
using Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors.Connector;
using Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors.EntityConnectors;
using Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors.DependencyConnectors;

using Elrevia.Together.Platform;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Events;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.ModelView;

using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.Platform.Planner
{
	/// <summary>
	/// Summary description for TaskPlanner.
	/// </summary> 
	internal class TaskPlanner: EventListener
	{ 
		static TaskPlanner mInstance = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public TaskPlanner()
		{
			//Subscribe to notifications
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(
				3,this); //solution events
			// Each category here must match a case in Notify; a category subscribed without a case
			// is silently dropped.
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(
				5,this); //model manager events
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(
				9,this); //master operation events
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(
				11, this); //project events

			// Instance is null until the constructor has run, and each new TaskPlanner replaces
			// it.
			mInstance = this;
				
		}

		public static TaskPlanner Instance
		{
			get{ return mInstance; }
		}

		public int Notify(TgEvent evt) 
		{
			// Always returns 1, for every category and message.
			int retVal=1;

			switch(evt.Category)
			{
				case 3: //solution
					Solution_Notify(evt);		
					break;

				case 5: //model manager
					ModelManager_Notify(evt);
					break;

				case 9: //master operation
					MasterOperation_Notify(evt);
					break;

				case 11: //project
					//option value changed
					if(evt.Message == 2)
						Config_OptionValueChanged((System.Collections.IEnumerator)evt.Parameters);
					break;
			}

			return retVal;
		}
		//end Notify

		///////////////////////
		///  NOTIFY
		///////////////////////
		public string GetEventListenerID()
		{
			// Uses Object.ToString, which here gives the type name, so all instances share one ID.
			return(ToString());
		}

		public int GetEventListenerKind()
		{
			return 0;
		}

		///////////////////////////////////////
		///  SEND NOTIFICATIONS ON  EVENTS FROM
		/// SolutionManager
		///////////////////////////////////////
		private void Solution_Notify(TgEvent evt) {
			switch(evt.Message)
			{
				
				// Message numbers are not in numeric order; case 5 is handled deliberately as a
				// no-op.
				case 1://open events
					Solution_Opened();
					break;

				case 4://close operation time will be closed
					Solution_QueryCloseSolution();
					break;

				case 2://BeforeClosingSolution event of SolutionManager
					Solution_BeforeClosing();
					break;

				case 3://After closing solution
					Solution_AfterClosing();
					break;

				case 6://Project was added to solution
					Solution_ProjectAdded(evt);
					break;

				case 7://Project was removed from solution
					Solution_ProjectRemoved(evt);
					break;

				case 5://Refresh
					break;

				case 8://Project was renamed
					Solution_ProjectRenamed(evt);
					break;

			}//end switch
		}//end 

		private void ModelManager_Notify(TgEvent evt) {
			switch(evt.Message) {
				case 1://NON_USE
					break;

				case 2://NON_USE
					break;

				case 3://NON_USE
					break;
			}//end switch
		}

		private void MasterOperation_Notify(TgEvent evt) {
			switch(evt.Message) {
				case 2://master start
					StartMasterOperation();
					break;

				case 3://master end
					EndMasterOperation();
					break;
			}//end switch
		}

		private void Config_OptionValueChanged(IEnumerator parameters)
		{
			bool autoDependencyChanged = false;

			// Reset is called first because the same enumerator may already have been walked by
			// other listeners.
			parameters.Reset();
			while(parameters.MoveNext()) {
				IConfigOption option = parameters.Current as IConfigOption;
				// Throws if an item is not an IConfigOption. A single match is enough, so the loop
				// stops at the first one.
				if("SourceCode.AutoDependency".Equals(option.Name)) {
					autoDependencyChanged = true;
					break;
				}
			}
			if(autoDependencyChanged) {
				// A full model update runs only when the auto-dependency option is among the
				// changed options.
				ModelAccess.getInstance().ForceTotalUpdate(); 
			}
		}

		#region CASE methods for solution events events

		protected void Solution_Opened() 
		{
			//refresh state of current project 
			//it is important to store it at the end of Solution_Opened
			IdeCoreAccess.ProjectGroup.RefreshState();

			// Model support is added after the project state has been refreshed, so
			// HasModelSupport reflects the opened solution.
			AddTgSupportForOpenedProjects();

			// This notify the synchronizer that a project associated to a
            // modeler has been opened in VS. The synchronizer waits 10s for
            // the model to be loaded and then synchronize
			Elrevia.Together.DesignModel.DSModel.TgSupport.Synchronizer.getInstance().Synchronize();
		}//end CASE_SolutionOpened

		protected void Solution_QueryCloseSolution() 
		{
		}//end Solution_QueryCloseSolution

		/// <summary>
		/// Diagrams are saved before their views close and the model is cleared; reversing the
		/// order would lose unsaved diagram content.
		/// </summary>
		protected void Solution_BeforeClosing() 
		{ 
			//Save all diagrams
			Elrevia.Together.DesignModel.DSModel.DSDiagramStorageAccess.getInstance().SaveAllDiagrams();	
			//close all IDE Diagram View
			DiagramManagerAccess.Manager.closeAllDiagrams();
			//notify Model Manager to clear content of the old model
			ModelAccess.getInstance().ClearContent();
			//rebuild tree set model to null
			ModelViewAccess.GetInstance().RebuildTree();
			//refresh state of current project, solution will refresh too
			IdeCoreAccess.ProjectGroup.RefreshState();
		}//end Solution_BeforeClosing

		protected void Solution_AfterClosing() 
		{
			//refresh state of current project, solution will refresh too
			IdeCoreAccess.ProjectGroup.RefreshState();
		}//end Solution_AfterClosing
 
		protected void Solution_ProjectAdded(TgEvent evt) 
		{
			// refresh state of current projects
			IdeCoreAccess.ProjectGroup.RefreshState();

			// Parameters must be the project name as a string.
			AddTgSupportForNewlyCreatedProject((string)evt.Parameters);

			Elrevia.Together.DesignModel.DSModel.TgSupport.Synchronizer.getInstance().Synchronize();
		}//end Solution_ProjectAdded

		protected void Solution_ProjectRemoved(TgEvent evt) 
		{
			// refresh state of current projects
			IdeCoreAccess.ProjectGroup.RefreshState();

			Elrevia.Together.DesignModel.DSModel.TgSupport.Synchronizer.getInstance().Synchronize();
		}//end Solution_ProjectRemoved


		protected void Solution_ProjectRenamed(TgEvent evt) 
		{
			// refresh state of current projects
			IdeCoreAccess.ProjectGroup.RefreshState();

			Elrevia.Together.DesignModel.DSModel.TgSupport.Synchronizer.getInstance().Synchronize();
		}//end Solution_ProjectRenamed
		#endregion//CASE methods for solution events events


		#region CASE methods for master events
		protected void StartMasterOperation() 
		{ 
			// notify about this
			IdeCoreAccess.ProjectGroup.SetCacheModeOn(true);
		}//end CASE_MasterStart

		protected void EndMasterOperation() 
		{ 
			// notify about this
			IdeCoreAccess.ProjectGroup.SetCacheModeOn(false);
		}//end CASE_MasterEnd
		#endregion

		/// <summary>
		/// Reads only the default configuration level. Returns null when that level, or the option,
		/// is missing.
		/// </summary>
		protected IConfigOption GetDeafultLevelOption(string OptionName)
		{
			IConfigLevel defLevel = ConfigAccess.getInstance().getDefaultLevel();
			if(defLevel == null)
				return null;

			return defLevel.getOption(OptionName);
		}


		protected bool HasProjectsWithModelerSupport()
		{
			bool result = false;
			IIdeProjectGroup objPrjGrp = IdeCoreAccess.ProjectGroup;
			if(objPrjGrp == null) 
				return result;
			// An empty or missing project group counts as having no modeler support.
			int iprCnt = objPrjGrp.Count;
			if(iprCnt == 0) 
				return result;
			for(int i=0;i<iprCnt;i++) 
			{
				IIdeProject objProject = IdeCoreAccess.ProjectGroup[i];
				if((objProject != null) && objProject.HasModelSupport)
				{
					result = true;
					break;
				}
			}
			return result;
		}




		protected void AddTgSupportForOpenedProjects()
		{
			IConfigOption specificOption = GetDeafultLevelOption("General.AddTgSupportForOpenedProjects");
			if(specificOption == null)
				return;

			if(!specificOption.ValueAsBoolean)
				return;
				
			// Support is added to opened projects only when none has it yet. Projects that had it
			// before are skipped, so removed support is not added back.
			if(HasProjectsWithModelerSupport())
				return;

			int iprCnt = IdeCoreAccess.ProjectGroup.Count;

			for(int i=0; i<iprCnt; i++)
			{
				IIdeProject objProject = IdeCoreAccess.ProjectGroup[i];  
				if((objProject != null) && (!objProject.HasModelSupport) && (!objProject.HadModelSupport))
					objProject.AddModelSupport();
			}
		}//end AddTgSupportForOpenedProjects



		protected void AddTgSupportForNewlyCreatedProject(string ProjectName)
		{
			IConfigOption specificOption = GetDeafultLevelOption("General.AddTgSupportForNewProjects");
			if(specificOption == null)
				return;

			if(!specificOption.ValueAsBoolean)
				return;

			// Nothing happens if no project matches the name.
			IIdeProject objProject = IdeCoreAccess.ProjectGroup.FindProject(ProjectName);
			if(objProject != null)
				objProject.AddModelSupport();
		}//end AddTgSupportForNewlyCreatedProject
	}//end TaskPlanner
}
