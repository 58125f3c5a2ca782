/*
 * Registers the pattern model metadata. This covers the Pattern node, the Pattern Link, and, for
 * every metaclass in PatternConstants.DiagramMetaclasses, a diagram description that admits
 * "Pattern" children.
 */
using Elrevia.Together.DesignPatterns.Core;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.ModuleManager;

namespace Elrevia.Together.DesignPatterns.Model.Performers
{
	public class PatternModelExtensionProvider : ModelExtensionProvider
	{
		public PatternModelExtensionProvider()
        	{
			addMetaData ( new PatternInfo() );
          
			addMetaData ( new PatternLinkInfo() );
			  
			foreach (string metaclass in PatternConstants.DiagramMetaclasses)
		      	this.addMetaData(new PatternDiagramData(metaclass));
		}
		
		private class PatternDiagramData:MetaData
		{   
			public PatternDiagramData(string DiagramMetaClass) :
				base(DiagramMetaClass, "Category_Diagram")
				{
				this.addChild("Pattern");
				}
		}
	}
}
