/*
 * Describes the "Pattern" node metaclass to the module manager. It declares four non-relational
 * properties and two outgoing link kinds: "Pattern Link" to classes or interfaces, and "Note Link"
 * to notes.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DesignPatterns.Model.Performers
{
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
	

	internal class PatternInfo : NodeMetaData 
		{
		#region PatternInfo
		public PatternInfo() : base("Pattern")
		{
			//	        Non-relational properties
			this.addProperty("$name",false);
			this.addProperty("Description",false);
			this.addProperty("PatternUPID",false);
			this.addProperty("PatternParameters",false);

			//	        Relationships
			this.addOutgoing("Pattern Link",new string[] {"Class","Interface"});
			this.addOutgoing("Note Link",new string[] {"Note"});
			
		}
		#endregion
		
	}
}
