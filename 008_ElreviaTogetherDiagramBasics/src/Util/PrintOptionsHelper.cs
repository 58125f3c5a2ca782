using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using System.Text;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary>
	/// Helper class for printing features
	/// </summary>
	/// <remarks>
	/// Intended to standard print options operations handling
	/// </remarks>
	public partial class PrintOptionsHelper
	{
		/// <summary>
		/// DPIX value
		/// </summary>
		public static float DPIX { get { return 72; } }

		/// <summary>
		/// DPIY value
		/// </summary>
		public static float DPIY { get { return 72; } }

		/// <summary>
		/// Where the rectangular bounds of page are stored
		/// </summary>
		private RectangleF bounds = new RectangleF(); // Page borders

		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool print_header = true;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool print_footer = true;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool print_border = true;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool print_numbers = true;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool print_empty = false;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private System.Drawing.Font print_font = new Font("Microsoft Sans Serif", 9.75f);
		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool fit_topage = false;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private float zoom = 1f;

		/// <summary>
		/// header and footer align  corresponding config value
		/// </summary>
		private const int ALIGN_LEFT = 1;
		/// <summary>
		/// header and footer align  corresponding config value
		/// </summary>
		private const int ALIGN_CENTER = 2;
		/// <summary>
		/// header and footer align  corresponding config value
		/// </summary>
		private const int ALIGN_RIGHT = 3;
		/// <summary>
		/// page numbers align corresponding config value
		/// </summary>
		private int page_numbers_align = ALIGN_LEFT;

		/// <summary>
		/// corresponding config value
		/// </summary>
		private int paper_size = 6;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private float custom_width = 8.40f; // unattainable width
		/// <summary>
		/// corresponding config value
		/// </summary>
		private float custom_height = 11.88f; // unattainable height
		/// <summary>
		/// corresponding config value
		/// </summary>
		private int orientation = 1;

		/// <summary>
		/// corresponding config value
		/// </summary>
		private string header = "%PROJECT%, %DiAgraM%";
		/// <summary>
		/// corresponding config value
		/// </summary>
		private int header_align = ALIGN_LEFT;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private string footer = "Printed by %user% (%longdate%)";
		/// <summary>
		/// corresponding config value
		/// </summary>
		private int footer_align = ALIGN_LEFT;

		/// <summary>
		/// corresponding config value
		/// </summary>
		private float margin_left = 1; // inches
		/// <summary>
		/// corresponding config value
		/// </summary>
		private float margin_right = 1; // inches
		/// <summary>
		/// corresponding config value
		/// </summary>
		private float margin_top = 1; // inches
		/// <summary>
		/// corresponding config value
		/// </summary>
		private float margin_bottom = 1; // inches
		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool compartment_as_line = false;
		/// <summary>
		/// corresponding config value
		/// </summary>
		private bool shadows = true;

		/// <summary>
		/// Vertical offset of the header above the bounds
		/// </summary>
		private float header_offset = 0f;

		/// <summary>
		/// Where the page number is printed
		/// </summary>
		private PointF page_numbers_origin = new PointF();

		/// <summary>
		/// auxiliary output point
		/// </summary>
		private PointF header_origin = PointF.Empty;

		/// <summary>
		/// auxiliary output point
		/// </summary>
		private PointF footer_origin = PointF.Empty;

		/// <summary>
		/// Determines whether to print header
		/// </summary>
		public bool PrintHeader { get { return print_header; } }
		/// <summary>
		/// Determines whether to print footer
		/// </summary>
		public bool PrintFooter { get { return print_footer; } }
		/// <summary>
		/// Determines whether to print border or not
		/// </summary>
		public bool PrintBorder { get { return print_border; } }
		/// <summary>
		/// Determines whether to print page numbers
		/// </summary>
		public bool PrintNumbers { get { return print_numbers; } }
		/// <summary>
		/// Determines whether to print empty pages or not
		/// </summary>
		public bool PrintEmpty { get { return print_empty; } }
		/// <summary>
		/// Determines font used in the printing
		/// </summary>
		public System.Drawing.Font PrintFont { get { return print_font; } }
		/// <summary>
		/// Determines whether the output to fit to page
		/// </summary>
		public bool FitToPage { get { return fit_topage; } }
		/// <summary>
		/// Determines whether to print shadows
		/// </summary>
		public bool PrintShadows {get {return shadows;}}

		/// <summary>
		/// Creates the helper for the given document and configuration scope
		/// </summary>
		public PrintOptionsHelper(PrintDocument document, int scope) {
			// Resource strings replace the field defaults. Options loaded afterward can still
			// override them.
			printDocument = document;
			IResProvider resEnv = ResourcesAccess.ResManager.CallerResourceProvider();
			header = resEnv.GetString("PrintOptionsHelper_Header");
			footer = resEnv.GetString("PrintOptionsHelper_Footer");

			// The level must be set before loadOptions, which reads every option from it.
			printOptionLevel = getLevel(scope);

			loadOptions();
			// Runs after loadOptions so the page settings reflect the loaded paper size, margins
			// and orientation.
			setupPageSettings();
		}

		/// <summary>
		/// Function should be called on graphics device to initialize
		/// attributes of the helper class
		/// </summary>
		public void startHelp(Graphics g) {
			// setupStartValues is defined outside this file and presumably fills bounds and the
			// output origins.
			setupStartValues(g);
		}

		/// <summary>
		/// Calculates all the print options (paper size for instance) based
		/// on the default setup.
		/// </summary>
		///
		/// <remarks>
		/// Function call should be avoided if we should manage alter some default
		/// setup with another values using code
		/// </remarks>
		public void updateFromPageSettings() {
			// PrintDocument margins are in hundredths of an inch, so 100 becomes 1.0 inch.
			margin_left = printDocument.DefaultPageSettings.Margins.Left/100f;
			margin_top = printDocument.DefaultPageSettings.Margins.Top/100f;
			margin_right = printDocument.DefaultPageSettings.Margins.Right/100f;
			margin_bottom = printDocument.DefaultPageSettings.Margins.Bottom/100f;
			// Orientation codes are 1 for portrait and 2 for landscape. Any other stored value
			// prints as portrait.
			orientation = (printDocument.DefaultPageSettings.Landscape) ? 2 : 1;
		}

		/// <summary>
		/// Sets up page settings to the document according to options
		/// </summary>
		private void setupPageSettings() {
			// set up paper size
			TgPaperSize size = TgPaperSize.getPaperSize(paper_size);
			// An empty size marks CUSTOM. Its inch dimensions come from the custom fields times
			// 100, so 8.4 becomes 840.
			if( size.Size.IsEmpty ) {
				// size is undefined - custom size
				printDocument.DefaultPageSettings.PaperSize =
					new PaperSize( size.Name, (int)(custom_width * 100), (int)(custom_height * 100));
			} else {
				// size is predefined
				printDocument.DefaultPageSettings.PaperSize =
					new PaperSize(size.Name, size.InchWidth, size.InchHeight);
			}
			// setup margins
			printDocument.DefaultPageSettings.Margins =
				new Margins( (int)(margin_left*100), (int)(margin_right*100), (int)(margin_top*100), (int)(margin_bottom*100));
			// setup orientation
			printDocument.DefaultPageSettings.Landscape = (orientation == 2);
		}

		/// <summary>
		/// Scope value that selects the diagram configuration level
		/// </summary>
		private const int DIAGRAM_SCOPE = 0;

		/// <summary>
		/// Determines which level of configurations is chosen
		/// </summary>
		/// <param name="scope">config scope controll values</param>
		/// <returns>chosen level</returns>
		private static IConfigLevel getLevel(int scope) {
			// Only the first diagram returned for the scope decides the level.
			IDiagramService[] dss = DiagramManagerAccess.Manager.getDiagrams(scope);
			IDiagramService ds = null;
			if(dss.Length > 0) ds = dss[0];

			IConfigLevel plevel = null;
			// Diagram scope uses the diagram's own level. Otherwise, or if there is no diagram, it
			// falls back to the project level and then the default level.
			if(scope == DIAGRAM_SCOPE && ds != null)
				plevel = ConfigAccess.getInstance().getDiagramLevel(ds.DiagramReference.getUniqueName().getUin());
			else {
				Element project = null;
				if( ds != null ) project = ModelSearchHelper.FindParentByMetaclass(ds.DiagramReference, "Project");
				if(project != null)
					plevel = ConfigAccess.getInstance().getProjectLevel(project.getUniqueName().getUin());
				else plevel = ConfigAccess.getInstance().getDefaultLevel();
			}

			return plevel;
		}

		/// <summary>
		/// Loads options with determined level.
		/// If level is not set or option's value is not valid, default would be chosen
		/// </summary>
		/// <seealso cref="printOptionLevel"/>
		private void loadOptions() {
			// Missing options keep the defaults. Only custom size (>0), margins (>=0) and font
			// (non-null) are range checked. Orientation, paper size, alignments and zoom are taken
			// as stored.
			IConfigOption option = printOptionLevel.getOption("Print.EmptyPages");
			if(option != null) print_empty = option.ValueAsBoolean;
			option = printOptionLevel.getOption("Print.FitToPage");
			if(option != null) fit_topage = option.ValueAsBoolean;
			option = printOptionLevel.getOption("Print.Zoom");
			if(option != null) zoom = option.ValueAsFloat;
			option = printOptionLevel.getOption("Print.Font");
			if(option != null && option.ValueAsFont != null) print_font = option.ValueAsFont;
			option = printOptionLevel.getOption("Print.PrintBorder");
			if(option != null) print_border = option.ValueAsBoolean;
			option = printOptionLevel.getOption("Print.Orientation");
			if(option != null) orientation = option.ValueAsInteger;
			option = printOptionLevel.getOption("Print.PaperSize");
			// This is a 1-based index into TgPaperSize.ITEMS. A value outside 1..12 throws in
			// setupPageSettings.
			if(option != null) paper_size = option.ValueAsInteger;
			option = printOptionLevel.getOption("Print.CustomWidth");
			if(option != null && option.ValueAsFloat > 0) custom_width = option.ValueAsFloat;
			option = printOptionLevel.getOption("Print.CustomHeight");
			if(option != null && option.ValueAsFloat > 0) custom_height = option.ValueAsFloat;

			option = printOptionLevel.getOption("Print.PrintPageNumbers");
			if(option != null) print_numbers = option.ValueAsBoolean;
			option = printOptionLevel.getOption("Print.PageNumbersAlign");
			if(option != null) page_numbers_align = option.ValueAsInteger;

			option = printOptionLevel.getOption("Print.PrintHeader");
			if(option != null) print_header = option.ValueAsBoolean;
			option = printOptionLevel.getOption("Print.Header");
			if(option != null) header = option.ValueAsString;
			option = printOptionLevel.getOption("Print.HeaderAlign");
			if(option != null) header_align = option.ValueAsInteger;

			option = printOptionLevel.getOption("Print.PrintFooter");
			if(option != null) print_footer = option.ValueAsBoolean;
			option = printOptionLevel.getOption("Print.Footer");
			if(option != null) footer = option.ValueAsString;
			option = printOptionLevel.getOption("Print.FooterAlign");
			if(option != null) footer_align = option.ValueAsInteger;

			option = printOptionLevel.getOption("Print.MarginLeft");
			if(option != null && option.ValueAsFloat >= 0) margin_left = option.ValueAsFloat;
			option = printOptionLevel.getOption("Print.MarginRight");
			if(option != null && option.ValueAsFloat >= 0) margin_right = option.ValueAsFloat;
			option = printOptionLevel.getOption("Print.MarginTop");
			if(option != null && option.ValueAsFloat >= 0) margin_top = option.ValueAsFloat;
			option = printOptionLevel.getOption("Print.MarginBottom");
			if(option != null && option.ValueAsFloat >= 0) margin_bottom = option.ValueAsFloat;

			option = printOptionLevel.getOption("Print.CompartmentAsLine");
			if(option != null) compartment_as_line = option.ValueAsBoolean;
			option = printOptionLevel.getOption("Print.Shadows");
			if(option != null) shadows = option.ValueAsBoolean;
		}

		/// <summary>
		/// Handles header and footer conversion
		/// </summary>
		private string resolveHeaderFooter(string value, IDiagramService ds) {
			StringBuilder result = new StringBuilder();

			// Splitting on '%' makes every token a candidate placeholder, whether or not it was
			// inside percent signs. Names are matched case-insensitively, and unmatched tokens are
			// written back without their '%'. For example, "%user% (x)" becomes the user name
			// followed by " (x)".
			string[] tokens = value.Split('%');

			for(int i=0; i<tokens.Length; ++i) {
				// IsInterned returns null for strings not in the intern pool. Every case label is
				// a literal and so interned, so the switch matches exactly as a direct comparison
				// would.
				switch(string.IsInterned(tokens[i].ToUpper())) {
					case "TIME": result.Append( DateTime.Now.ToShortTimeString() ); break;
					case "LONGTIME": result.Append( DateTime.Now.ToLongTimeString() ); break;
					case "DATE": result.Append( DateTime.Today.ToShortDateString() ); break;
					case "LONGDATE": result.Append( DateTime.Today.ToLongDateString() ); break;
					case "PROJECT":
						// A diagram without a parent Project contributes nothing here.
						Element project = ModelSearchHelper.FindParentByMetaclass(ds.DiagramReference, "Project");
						if(project != null) result.Append( ((PropertyMap)project).getPropertyValue("$name") );
						break;
					case "DIAGRAM": result.Append( ((PropertyMap)ds.DiagramReference).getPropertyValue("$name") ); break;
					case "USER": result.Append( SystemInformation.UserName ); break;
					case "COMP": result.Append( SystemInformation.ComputerName ); break;
					default: result.Append( tokens[i] ); break;
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Returns the x-coordinate of the string after alignment
		/// </summary>
		private float alignText(Graphics g, string s, RectangleF bounds, int align) {
			// Left alignment and any unknown code use the left edge.
			float x = bounds.X;
			switch(align) {
				case ALIGN_CENTER:
					float textWidth = g.MeasureString(s, print_font).Width;
					x = bounds.X + bounds.Width/2 - textWidth / 2;
					break;
				case ALIGN_RIGHT:
					float width = g.MeasureString(s, print_font).Width;
					x = bounds.Right - width;
					break;
			}
			return x;
		}

		/// <summary>
		/// Return the header alignment position
		/// </summary>
		public PointF getHeaderPosition(Graphics g, IDiagramService ds) {
			// The header sits header_offset above the bounds and the footer starts at the bottom
			// edge of the bounds, so both are drawn outside the printable area.
			return new PointF(
				alignText(g, getHeader(ds), bounds, header_align),
				bounds.Y - header_offset );
		}

		/// <summary>
		/// Returns the header text after possible substitution
		/// </summary>
		public string getHeader(IDiagramService ds) {
			return resolveHeaderFooter(header, ds);
		}

		/// <summary>
		/// Return the footer alignment position
		/// </summary>
		public PointF getFooterPosition(Graphics g, IDiagramService ds) {
			return new PointF(
				alignText(g, getFooter(ds), bounds, footer_align),
				bounds.Y + bounds.Height );
		}

		/// <summary>
		/// Returns the footer text after possible substitution
		/// </summary>
		public string getFooter(IDiagramService ds) {
			return resolveHeaderFooter(footer, ds);
		}

		/// <summary>
		/// Determines the center position of page number with consideration of
		///  header and footer appearance
		/// </summary>
		public PointF PageNumberPosition { get { return page_numbers_origin; } }

		/// <summary>
		/// Determines whether to print compartments as line
		/// </summary>
		public bool	CompartmentAsLine { get {return compartment_as_line;} }

		/// <summary>
		/// Determines the zoom value
		/// </summary>
		public float Zoom {get {return zoom;}}

		/// <summary>
		/// Determines if any error occurred at query of printing settings
		/// </summary>
		public bool SettingsFailure { get {return settings_failure;} }

		/// <summary>
		/// Determines the available (inner) bounds for print output
		/// </summary>
		public RectangleF Bounds {get {return bounds;}}

		/// <summary>
		/// Determines page size for specified document view
		/// </summary>
		/// <returns>size of page in inches</returns>
		public static SizeF getPageSize(IDiagramService ds, IDiagramGraphics g) {
			// Defaults match the instance fields. Options here are raw objects, and a value stored
			// with a different type makes the casts throw.
			int paper_size = 6;
			float custom_width = 8.40f; // unattainable width
			float custom_height = 11.88f; // unattainable height

			object option = ds.Options.getOption("Print.PaperSize");
			if(option != null) paper_size = (int) option;
			option = ds.Options.getOption("Print.CustomWidth");
			if(option != null && (float)option > 0) custom_width = (float)option;
			option = ds.Options.getOption("Print.CustomHeight");
			if(option != null && (float)option > 0) custom_height = (float)option;

			SizeF result = SizeF.Empty;

			TgPaperSize size = TgPaperSize.getPaperSize(paper_size);
			if( size.Size.IsEmpty ) {
				result = new SizeF(custom_width, custom_height);
			} else {
				// Paper table sizes are in 1/72 inch, so A4 width gives 595 / 72 ≈ 8.26 inches.
				result = new SizeF(size.Width / DPIX, size.Height / DPIY);
			}
			result = calculateAvailableBox(ds, result, g);

			return result;
		}

		/// <summary>
		/// Returns minus overlapping boundary values
		/// </summary>
		private static SizeF calculateAvailableBox(IDiagramService ds, SizeF size, IDiagramGraphics g) {
			System.Drawing.Font print_font = new Font("Microsoft Sans Serif", 9.75f);
			bool print_numbers = true;
			bool print_header = true;
			bool print_footer = true;
			float margin_left = 1; // inches
			float margin_right = 1; // inches
			float margin_top = 1; // inches
			float margin_bottom = 1; // inches

			object option = ds.Options.getOption("Print.Font");
			if(option != null) print_font = (System.Drawing.Font) option;
			option = ds.Options.getOption("Print.PrintPageNumbers");
			if(option != null) print_numbers = (bool ) option;
			option = ds.Options.getOption("Print.PrintHeader");
			if(option != null) print_header = (bool) option;
			option = ds.Options.getOption("Print.PrintFooter");
			if(option != null) print_footer = (bool) option;

			option = ds.Options.getOption("Print.MarginLeft");
			if(option != null && (float)option >= 0) margin_left = (float)option;
			option = ds.Options.getOption("Print.MarginRight");
			if(option != null && (float)option >= 0) margin_right = (float)option;
			option = ds.Options.getOption("Print.MarginTop");
			if(option != null && (float)option >= 0) margin_top = (float)option;
			option = ds.Options.getOption("Print.MarginBottom");
			if(option != null && (float)option >= 0) margin_bottom = (float)option;

			// Everything is in inches. Each enabled header, footer or page-number line takes away
			// one text line height, which is the measured height divided by DpiY.
			size.Width -= (margin_left + margin_right);
			size.Height -= (margin_top + margin_bottom);
			float digit_height = g.MeasureString("0123456789", print_font).Height / g.DpiY;
			if(print_numbers) size.Height -= digit_height;
			if(print_header) size.Height -= digit_height;
			if(print_footer) size.Height -= digit_height;
			return size;
		}

		/// <summary>
		/// Print document instance
		/// </summary>
		private PrintDocument printDocument;
		/// <summary>
		/// Config level where printing options are stored
		/// </summary>
		private Elrevia.Together.OpenAPI3.Config.IConfigLevel printOptionLevel;
		/// <summary>
		/// If any error occurred at query of printing settings
		/// </summary>
		private bool settings_failure = false;
	}
}
