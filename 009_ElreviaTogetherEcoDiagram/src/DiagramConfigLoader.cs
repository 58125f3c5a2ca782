/*
 * Maps configuration options to node settings for the Eco diagrams. checkOption first takes the
 * base class's status for the option. For the two "Diagram." options it then applies an integer
 * setting, and for the nine "ViewManag.Show..." options a boolean setting, passing the base status
 * through each time. Any other option name returns the base status unchanged. A single shared
 * instance is available through getInstance.
 */
namespace Elrevia.Together.EcoDiagram
{
	using System;
	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Config;
	using Elrevia.Together.DiagramBasics;
	using Elrevia.Together.EcoPerformers;
	
	public class DiagramConfigLoader : BaseConfigLoader
	{
		/// <summary>
		/// The constructor is public, and DiagramModule registers its own new instance rather than
		/// the one returned by getInstance.
		/// </summary>
		public DiagramConfigLoader(): base()
		{}
		
		/// <summary>
		/// Creates the instance on the first call and returns that same object on every later call.
		/// </summary>
		public static IConfigLoader getInstance() 
		{
			if (_instance == null) {_instance = new DiagramConfigLoader();}
			return _instance;
		}
		
		protected override int checkOption(IConfigOption cfgOpt)
		{
			// The base status is computed before the switch, so the option-specific setter
			// receives and may replace it.
			int status = base.checkOption(cfgOpt);
			String optionName = cfgOpt.Name;
			switch(optionName)
			{
				case "Diagram.DetailLevel":
				{
					status = setNodeIntegerOption(status, cfgOpt);
					break;
				}
				
				
				case "Diagram.MemberFormat":
				{
					status = setNodeIntegerOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowAttributes":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowClasses":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowInterfaces":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowMembers":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowNonPublicClasses":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowNonPublicMembers":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowOperations":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

				
				case "ViewManag.ShowPackages":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}

					
				case "ViewManag.ShowProperties":
				{
					status = setNodeBoolOption(status, cfgOpt);
					break;
				}
			}
			
			return status;
		} // checkOption
		
		/// <summary>
		/// Holds the instance created by getInstance; it stays null until the first call.
		/// </summary>
		private static IConfigLoader _instance = null;
	} // DiagramConfigLoader
}
