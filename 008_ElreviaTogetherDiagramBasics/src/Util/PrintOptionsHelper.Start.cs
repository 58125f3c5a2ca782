using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
	public partial class PrintOptionsHelper
	{
		/// <summary>
		/// Lays out the page on the printer's graphics, in its units: the diagram's bounds are the
		/// paper inside the margins, less one text line at the top for the header and one at the
		/// bottom each for the footer and the page numbers, as printed.
		/// </summary>
		private void setupStartValues(Graphics g)
		{
			SizeF paper = new SizeF(printDocument.DefaultPageSettings.PaperSize.Width / 100f,
				printDocument.DefaultPageSettings.PaperSize.Height / 100f);
			if (printDocument.DefaultPageSettings.Landscape)
				paper = new SizeF(paper.Height, paper.Width);
			float line = g.MeasureString("0123456789", print_font).Height;
			float left = margin_left * g.DpiX, top = margin_top * g.DpiY;
			float width = (paper.Width - margin_left - margin_right) * g.DpiX;
			float height = (paper.Height - margin_top - margin_bottom) * g.DpiY;
			header_offset = print_header ? line : 0;
			float footer = print_footer ? line : 0;
			float numbers = print_numbers ? line : 0;
			bounds = new RectangleF(left, top + header_offset, width, height - header_offset - footer - numbers);
			header_origin = new PointF(left, top);
			footer_origin = new PointF(left, bounds.Bottom);
			page_numbers_origin = new PointF(left, bounds.Bottom + footer);
		}
	}
}
