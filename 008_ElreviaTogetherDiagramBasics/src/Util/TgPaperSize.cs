using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary>
	/// Container class for paper size attributes
	/// </summary>
	public class TgPaperSize
	{
		/// <summary>
		/// private default constructor
		/// </summary>
		/// <param name="name">name of the paper size</param>
		/// <param name="width">width in 1/72 inch</param>
		/// <param name="height">height in 1/72 inch</param>
		///
		/// <remarks>
		///  If one of (width, height) is negative, the constructor assumes
		/// that the size is a custom size and assigns Size.Empty instead, assuming
		/// the size should be set manually.
		/// </remarks>
		private TgPaperSize(string name, int width, int height)	{
			this.name = name;
			// Negative sizes mark the custom entry with an empty size. Callers test Size.IsEmpty
			// to detect it.
			if(width < 0 || height < 0)	size = SizeF.Empty;
			else size = new Size(width, height);
		}

		/// <summary>
		/// predefined LETTER
		/// </summary>
		public static TgPaperSize LETTER = new TgPaperSize("letter", 612, 792);
		/// <summary>
		/// predefined LEGAL
		/// </summary>
		public static TgPaperSize LEGAL = new TgPaperSize("legal", 612, 1008);
		/// <summary>
		/// predefined EXEXUTIVE
		/// </summary>
		public static TgPaperSize EXECUTIVE = new TgPaperSize("executive", 522, 756);

		// A
		/// <summary>
		/// predefined A0
		/// </summary>
		public static TgPaperSize A0 = new TgPaperSize("A0", 2382, 3368);
		/// <summary>
		/// predefined A1
		/// </summary>
		public static TgPaperSize A1 = new TgPaperSize("A1", 1684, 2382);
		/// <summary>
		/// predefined A2
		/// </summary>
		public static TgPaperSize A2 = new TgPaperSize("A2", 1191, 1684);
		/// <summary>
		/// predefined A3
		/// </summary>
		public static TgPaperSize A3 = new TgPaperSize("A3", 841, 1191);
		/// <summary>
		/// predefined A4
		/// </summary>
		public static TgPaperSize A4 = new TgPaperSize("A4", 595, 841);
		/// <summary>
		/// predefined A5
		/// </summary>
		public static TgPaperSize A5 = new TgPaperSize("A5", 421, 595);

		// ANSI
		/// <summary>
		/// predefined A
		/// </summary>
		public static TgPaperSize A = new TgPaperSize("A", 612, 792);
		/// <summary>
		/// predefined B
		/// </summary>
		public static TgPaperSize B = new TgPaperSize("B", 792, 1224);
		/// <summary>
		/// predefined C
		/// </summary>
		public static TgPaperSize C = new TgPaperSize("C", 1224, 1584);
		/// <summary>
		/// predefined D
		/// </summary>
		public static TgPaperSize D = new TgPaperSize("D", 1584, 2448);
		/// <summary>
		/// predefined E
		/// </summary>
		public static TgPaperSize E = new TgPaperSize("E", 2448, 3168);

		// B
		/// <summary>
		/// predefined B5
		/// </summary>
		public static TgPaperSize B5 = new TgPaperSize("B5", 516, 726);

		// envelope
		/// <summary>
		/// predefined ENVELOPE DL
		/// </summary>
		public static TgPaperSize ENV_DL = new TgPaperSize("envDL", 296, 684);

		// newspaper
		/// <summary>
		/// predefined SUPER B
		/// </summary>
		public static TgPaperSize SUPER_B = new TgPaperSize("superB", 936, 1368);

		/// <summary>
		/// predefined CUSTOM SIZE
		/// </summary>
		public static TgPaperSize CUSTOM = new TgPaperSize("custom", -1, -1);

		/// <summary>
		/// all known sizes
		/// </summary>
		public static TgPaperSize[] ITEMS = { CUSTOM,
													A0, A1, A2, A3, A4, A5, B5,
													LETTER, LEGAL, EXECUTIVE, ENV_DL };

		/// <summary>
		/// size name
		/// </summary>
		private string name;
		/// <summary>
		/// size of paper in 1/72 inch
		/// </summary>
		private SizeF size;

		/// <summary>
		/// returns size name
		/// </summary>
		public string Name {get{return name;}}
		/// <summary>
		/// size of paper in 1/72 inch
		/// </summary>
		public SizeF Size { get { return size; } }
		/// <summary>
		/// returns width in 1/72 inch
		/// </summary>
		public float Width {get{return size.Width;}}
		/// <summary>
		/// returns height in 1/72 inch
		/// </summary>
		public float Height {get{return size.Height;}}

		/// <summary>
		/// returns width in inches (X 100)
		/// </summary>
		public int InchWidth {get{return (int)(size.Width/72*100);}}
		/// <summary>
		/// returns height in inches (X 100)
		/// </summary>
		public int InchHeight {get{return (int)(size.Height/72*100);}}

		/// <summary>
		/// returns pager size with the given name
		/// </summary>
		/// <param name="name">name of size we need</param>
		/// <returns>PageSize instance</returns>
		public static TgPaperSize getPaperSize(string name) {
			// Names are case-sensitive. An unknown name falls back to LETTER.
			for(int i=0; i<TgPaperSize.ITEMS.Length; ++i) {
				if(TgPaperSize.ITEMS[i].Name.Equals(name)) { return TgPaperSize.ITEMS[i]; }
			}
			return LETTER;
		}

		/// <summary>
		/// returns pager size with the given width and height
		/// </summary>
		/// <returns>PageSize instance</returns>
		public static TgPaperSize getPaperSize(Size size) {
			// Only entries in ITEMS can match, so the ANSI and SUPER_B sizes return CUSTOM. An
			// empty size matches CUSTOM first.
			for(int i=0; i<TgPaperSize.ITEMS.Length; ++i) {
				if(compare(TgPaperSize.ITEMS[i].Size, size)) { return TgPaperSize.ITEMS[i]; }
			}
			return CUSTOM;
		}

		/// <summary>
		/// returns pager size with the given 1-based index
		/// </summary>
		/// <returns>PageSize instance</returns>
		public static TgPaperSize getPaperSize(int idx) {
			// The index is 1-based, so 1 is CUSTOM and 6 is A4. Values outside 1..12 throw
			// IndexOutOfRangeException.
			return TgPaperSize.ITEMS[idx - 1];
		}

		/// <summary>
		/// Compares two sizes considering of 2 points precision
		/// </summary>
		private static bool compare(SizeF s1, SizeF s2) {
			// check equals
			if(s1 == s2) return true;
			// check empty size
			if(s1.IsEmpty || s2.IsEmpty) return false;
			// else check rotated sizes by 2 points precision of 1/72 inch
			return (Math.Abs(s1.Height - s2.Height) <= 2 && Math.Abs(s1.Width - s2.Width) <= 2) ||
				(Math.Abs(s1.Height - s2.Width) <= 2 && Math.Abs(s1.Width - s2.Height) <= 2);
		}
	}
}
