/*
 * Copies configuration values into a diagram options object, one known option name at a time, and
 * reports which parts of the diagram are affected. Assigning DiagramService also replaces
 * DiagramOptions with that service's Options, so the service should be set before loading, because
 * the font and 3D-look options also write to the service's Style. Both load overloads walk their
 * options, pass each one to checkOption and OR the returned flags together. Flag 1 comes from
 * grid, page-border, snap and 3D options, 2 from node options, 4 from link options and 6 from
 * options that touch both, while print options and unknown names add nothing.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics
{
	/// <summary>
	/// This class is responsible for setting config values
	/// (diagram, view and print options) into the diagram options.
	/// </summary>
	public class BaseConfigLoader : IConfigLoader
	{
		/// <summary>
		/// Target of every setOption call; it stays null until it is assigned directly or through
		/// DiagramService.
		/// </summary>
		private IDiagramOptions diagramOptions;

		private IDiagramService diagramService;
		
		public IDiagramOptions DiagramOptions
		{
			set
			{
				diagramOptions = value;
			}
			get
			{
				return diagramOptions;
			}
		}

		public IDiagramService DiagramService
		{
			set
			{
				diagramService = value;
				// Keeps the options in step with the new service; a later direct assignment to
				// DiagramOptions breaks that pairing.
				DiagramOptions = diagramService.Options;
			}
			get
			{
				return diagramService;
			}
		}
		
		/// <summary>
		/// Looks up each name the level lists and checks that option; with no names the result is
		/// 0. Example: Diagram.ShowGrid and ViewManag.ShowAssociationLinks give 1 | 4 = 5.
		/// </summary>
		public virtual int load(IConfigLevel cfgLevel)
		{
			StringEnumerator names = cfgLevel.getOptionNames();
			int result = 0;
			while (names.MoveNext()) 
			{
				IConfigOption cfgOpt = cfgLevel.getOption(names.Current);
				result |= checkOption(cfgOpt);
			}
			
			return result; 
		}

		/// <summary>
		/// Each element is cast to IConfigOption, so an element of another type throws
		/// InvalidCastException midway, after the earlier options have already been applied.
		/// </summary>
		public virtual int load(IEnumerator cfgOptEnum)
		{			
			int result = 0;
			while (cfgOptEnum.MoveNext()) 
			{
				IConfigOption cfgOpt = (IConfigOption)cfgOptEnum.Current;
				result |= checkOption(cfgOpt);
			}
			
			return result; 
		}

		/// <summary>
		/// Checks the name of a configoption and sets it accordingly (into this.diagramOptions).
		/// </summary>
		protected virtual int checkOption(IConfigOption cfgOpt)
		{			
			int result = 0;
			// Names must match exactly, including case; a name with no case sets nothing and
			// returns 0.
			switch (cfgOpt.Name)
			{
				case "Diagram.ShowGrid":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 1;
					break;
				}
				case "Diagram.GridHeight":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
					result |= 1;
					break;
				}
				case "Diagram.GridWidth":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
					result |= 1;
					break;
				}
				case "ViewManag.ShowNotes":
				{
					// Goes through the node helper, so it adds flag 2 like other node options.
					result = setNodeBoolOption(result, cfgOpt);
					break;
				}
				case "Diagram.SnapToGrid":
				{
					bool value = cfgOpt.ValueAsBoolean;
					DiagramOptions.setOption(cfgOpt.Name, value);
					result |= 1;
					break;
				}
				case "Diagram.DefaultFont":
				{
					Font fnt = cfgOpt.ValueAsFont;
					DiagramOptions.setOption(cfgOpt.Name, fnt);
					// The same font is also applied to the service's style using its name, point
					// size and style; DiagramService must be set or this throws, and 6 is the node
					// flag 2 combined with the link flag 4.
					DiagramService.Style.setFontPT(fnt.Name, 
						fnt.Size,
						fnt.Style);
					result |= 6;
					break;
				}
				case "Diagram.ShowPageBorders":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 1;
					break;
				}
				case "Diagram.CompartmentAsLine":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 6;
					break;
				}
				case "Diagram.3DLook":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					// Also switches drop shadows on the shared style, so this option needs
					// DiagramService as well as DiagramOptions.
					DiagramService.Style.NeedDropShadow = cfgOpt.ValueAsBoolean;
					result |= 1;
					break;
				}
				case "UML.ShowReferencedClassNames":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 6;
					break;
				}
				case "ViewManag.ShowShortcuts":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 6;
					break;
				}
				case "ViewManag.ShowAssociationLinks":
				{
					// The association, dependency, generalisation and implementation link options
					// all go through setLinkBoolOption and so add flag 4.
					result = setLinkBoolOption(result, cfgOpt);
					break;
				}
				case "ViewManag.ShowDependencyLinks":
				{
					result = setLinkBoolOption(result, cfgOpt);
					break;
				}
				case "ViewManag.ShowGeneralisationLinks":
				{
					result = setLinkBoolOption(result, cfgOpt);
					break;
				}
				case "ViewManag.ShowImplementationLinks":
				{
					result = setLinkBoolOption(result, cfgOpt);
					break;
				}
				case "Print.Zoom":
				{
					// Like every Print option below, the value is stored but 0 is ORed in, so
					// printing settings never add a flag to the result.
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFloat);
					result |= 0;
					break;
				}
				case "Print.EmptyPages":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
				case "Print.Font":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFont);
					result |= 0;
					break;
				}
				case "Print.FitToPage":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
				case "Print.PrintBorder":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
				case "Print.Orientation":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
					result |= 0;
					break;
				}
				case "Print.PaperSize":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
					result |= 0;
					break;
				}
				case "Print.CustomHeight":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFloat);
					result |= 0;
					break;
				}
				case "Print.CustomWidth":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFloat);
					result |= 0;
					break;
				}
				case "Print.PrintPageNumbers":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
				case "Print.PageNumbersAlign":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
					result |= 0;
					break;
				}
				case "Print.PrintHeader":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
				case "Print.Header":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsString);
					result |= 0;
					break;
				}
				case "Print.HeaderAlign":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
					result |= 0;
					break;
				}
				case "Print.PrintFooter":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
				case "Print.Footer":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsString);
					result |= 0;
					break;
				}
				case "Print.FooterAlign":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
					result |= 0;
					break;
				}
				case "Print.MarginBottom":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFloat);
					result |= 0;
					break;
				}
				case "Print.MarginLeft":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFloat);
					result |= 0;
					break;
				}
				case "Print.MarginTop":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFloat);
					result |= 0;
					break;
				}
				case "Print.MarginRight":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsFloat);
					result |= 0;
					break;
				}
				case "Print.CompartmentAsLine":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
				case "Print.Shadows":
				{
					DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
					result |= 0;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// ORs in the node flag 2; for example, an oldResult of 1 becomes 3.
		/// </summary>
		protected int setNodeBoolOption(int oldResult, IConfigOption cfgOpt)
		{
			DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
			return oldResult | 2;
		}

		protected int setNodeIntegerOption(int oldResult, IConfigOption cfgOpt)
		{
			DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsInteger);
			return oldResult | 2;
		}

		/// <summary>
		/// ORs in the link flag 4; for example, an oldResult of 2 becomes 6, the same value the
		/// combined options set directly.
		/// </summary>
		protected int setLinkBoolOption(int oldResult, IConfigOption cfgOpt)
		{
			DiagramOptions.setOption(cfgOpt.Name, cfgOpt.ValueAsBoolean);
			return oldResult | 4;
		}

		/// <summary>
		/// Plain bitwise OR of the two values; for example, 1 and 4 give 5, and repeating a flag
		/// leaves the result unchanged.
		/// </summary>
		protected int updateResult(int oldResult, int newValue)
		{
			return oldResult | newValue;
		}
	}

}
