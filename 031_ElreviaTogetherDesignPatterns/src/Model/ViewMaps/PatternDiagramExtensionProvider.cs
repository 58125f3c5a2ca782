/*
 * Registers the viewmaps for the pattern metaclasses: PatternViewMap for "Pattern" nodes and
 * PatternLinkViewMap for "Pattern Link" links.
 */
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DesignPatterns.Model.ViewMaps
{
	public class PatternDiagramExtensionProvider : DiagramExtensionProvider
	{
		public PatternDiagramExtensionProvider()
		{
			addViewmap(new DiagramFacilityDescription("Pattern"), new PatternViewMap());
			addViewmap(new DiagramFacilityDescription("Pattern Link"), new PatternLinkViewMap());
		}
	}
}
