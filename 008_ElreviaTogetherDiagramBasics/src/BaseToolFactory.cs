using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Tool;

namespace Elrevia.Together.DiagramBasics
{
	/// <summary>
	/// Responsible for creating  the DiagramBasics basic tools 
	/// used in this dll.
	/// </summary>
	public class BaseToolFactory : IToolFactory
	{
		/// <summary>
		/// Create a basic tool.
		/// </summary>
		/// <param name="toolType"> The type of the tool to be created.</param>
		/// <returns> The constructed tool or null, if toolType is not known.</returns>
		public virtual ITool createTool(string toolType)
		{
			// Names must match exactly, case included; any other name, and null, returns null.
			ITool result = null;
			// Subclasses can override this, handle their own names and fall back to the base for
			// these.
			switch (toolType)
			{
				case "Handle_Event":
				{
					// A new instance is returned on every call; tools are never shared between
					// callers.
					result = new BaseEventHandler();
					break;
				}
				case "Resize_Element":
				{
					result = new BaseResizeTool();
					break;
				}
				case "Move_Node_Element":
				{
					result = new NodeDragTool();
					break;
				}
				case "Move_Link_Element":
				{
					result = new LinkDragTool();
					break;
				}
				case "Create_Node":
				{
					result = new BaseCreateNodeTool();
					break;
				}
				case "Create_Link":
				{
					result = new BaseCreateLinkTool();
					break;
				}
				case "Route_Link":
				{
					result = new BaseRouteLinkTool();
					break;
				}
				case "Select_Area":
				{
					result = new BaseSelectAreaTool();
					break;
				}
			}

			return result;
		}
	}
}
