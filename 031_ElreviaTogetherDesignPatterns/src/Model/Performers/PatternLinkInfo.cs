/*
 * Describes the "Pattern Link" metaclass with a label plus role and cardinality properties for
 * each end. The link viewmap reads the label and supplier role, and the pattern shape also reads
 * the supplier role.
 */
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DesignPatterns.Model.Performers
{
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
	

	internal class PatternLinkInfo : LinkMetaData 
	{	
	#region PatternLinkInfo
	public PatternLinkInfo() : base("Pattern Link")
	{
		this.addProperty("@label",false);
		this.addProperty("@clientRole",false);
		this.addProperty("@clientCardinality",false);
		this.addProperty("@supplierRole",false);
		this.addProperty("@supplierCardinality",false);
	}
	#endregion
	
	}
}
