using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Model.Managers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements.Specialized;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Utils.ModelSupport;
using Elrevia.Together.OpenAPI3.Utils;

using Elrevia.Together.OpenAPI3.Utils.ModelSupport.Utils;

namespace Elrevia.Together.Platform.Command
{
	/// <summary>
	/// Command Handler
	/// </summary>
	internal class ToolboxCommandHandler : CommandListener
	{
		static ToolboxCommandHandler mInstance = null;

		#region Constructor
		/// <summary>
		/// constructor
		/// </summary>
		public ToolboxCommandHandler()
		{
			//Subscribe tools
			RegisterSubscribeTools();

			mInstance = this;
		}//end CommandHandle
		#endregion

		#region implement methods from CommandListener
		/// <summary>
		/// process commands forwarded from other plugins
		/// </summary>
		/// <param name="objCommand">OpenAPI Command object</param>
		/// <returns>zero=PLUGIN_EXEC_NOT_SUCCESSFUL
		///			 non-zero=PLUGIN_EXEC_SUCCESSFUL</returns>
		public int Execute(TgCommand objCommand) 
		{
			//Successful
			int nRet = 1;

			//get command category
			int category=objCommand.Category;

			//get message id
			int nMessageID=objCommand.Message;

			//check category/message for tool box only (toolbox category, create element message)
			if(category==2 &&
				nMessageID==3)
			{
				//get parameter
				CommandParamParser objParMap=new CommandParamParser((string)objCommand.Parameters);			
            
				// Element types other than interface, package and entity are ignored.
				switch(objParMap.ElementType)
				{
					case DIAGRAM_CREATEELEMENT_TYPE.INTERFACE:
						CreateInterface(objParMap);
						break;
					case DIAGRAM_CREATEELEMENT_TYPE.PACKAGE:
						CreatePackage(objParMap);
						break;
					case DIAGRAM_CREATEELEMENT_TYPE.ENTITY:
						CreateEntity(objParMap);
						break;
					default:
						break;
				}//end switch
			}//end if
			//end command
			return nRet;
		}//end Execute

		/// <summary>
		/// Return unique listener's ID
		/// </summary>
		/// <returns>An identifier string</returns>
		public string GetCommandListenerID() 
		{
			// The listener ID is the full type name, so it is the same for every instance of this
			// handler.
			return base.GetType().FullName;
		}//end GetCommandListernerID

		/// <summary>
		/// Return the type of this listener
		///     NORMAL = 0;
		///     MODAL_NORMAL = 1;
		///     NOT_DISABLEABLE = 2
		/// </summary>
		/// <returns>Listener's kind start from 0</returns>
		public int GetCommandListenerKind() 
		{
			//return normal
			return 0;
		}//end GetCommandListenerKind
		#endregion

		/// <summary>
		/// Register to listen to toolbox events.
		/// </summary>
		private void RegisterSubscribeTools()
		{
			//register specified toolbox category
			NotificationControllerAccess.GetInstance().SubscribeToCommands(
				2,this);
		}//end RegisterSubscribeTools

		#region Private methods for implement add element actions
		/// <summary>
		/// Create interface
		/// </summary>
		/// <param name="objParMap">Parameter map</param>
		private void CreateInterface(CommandParamParser objParMap) 
		{
			Entity objParent = MakeSureContianerIsValid(objParMap);

			if(objParent != null)
			{
				objParent.createChildEntity("Interface",null);
			}//end if
		}//end CreateInterface

		/// <summary>
		/// Create package
		/// </summary>
		/// <param name="objParMap">Parameter Map</param>
		private void CreatePackage(CommandParamParser objParMap) 
		{
			Entity objParent = MakeSureContianerIsValid(objParMap);

			if(objParent != null)
			{
				objParent.createChildEntity("Package",null);
			}//end if
		}//end CreatePackage

		/// <summary>
		/// Create entity class
		/// </summary>
		/// <param name="objParMap">Parameter map</param>
		private void CreateEntity(CommandParamParser objParMap) 
		{
			Entity objParent = MakeSureContianerIsValid(objParMap);

			if(objParent != null)
			{
				objParent.createChildEntity("Class",null);
			}//end if
		}//end CreateClass

		/// <summary>
		/// Returns null when no model instance exists, or when the command's diagram UIN names no
		/// diagram.
		/// </summary>
		private Entity MakeSureContianerIsValid(CommandParamParser objParMap)
		{
			//Get the model instance
			Elrevia.Together.OpenAPI3.Model.Elements.Model objModel = ModelAccess.getInstance();

			if(objModel == null) {
				return null;
			}

			//Find diagram & container of new element
			Element objContainer   =  objModel.findElement(objParMap.DiagramUIN);

			Entity objParent = null;

			// Only a container that is a ReferenceCollection yields a parent; the new element is
			// added under that container's parent.
			if(objContainer != null && 
				objContainer as ReferenceCollection != null) {
				objParent  = objContainer.getParent();
			}

			return objParent;
		}//end MakeSureContianerIsValid
	}//end ToolboxCommandHandle
	#endregion
}
