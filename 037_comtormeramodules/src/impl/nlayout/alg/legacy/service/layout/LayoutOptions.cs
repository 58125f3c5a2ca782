/*
 * Groups the integer codes for layout type, link style, quality, direction and node justification,
 * plus setters that pass workspace settings such as start offset, print grid and user focus.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
	/// <summary> Specifies different parameters of workspace and have set some default values.</summary>
	public interface LayoutOptions
	{
		
		/// <summary>
		/// Layout type codes; IncrementalLayout (2) has no LAYOUTTYPE_ alias below.
		/// </summary>
		const int AutomaticLayout = 1;
		const int IncrementalLayout = 2;
		const int SemiautomaticLayout = 3;
		
		const int StraightLinks = 1;
		const int OrthogonalLinks = 2;
		
		/// <summary>
		/// Quality codes rise from 1 (draft) to 4 (super high).
		/// </summary>
		const int DraftQuality = 1;
		const int MediumQuality = 2;
		const int HighQuality = 3;
		const int SuperHighQuality = 4;
		
		/// <summary>
		/// The same codes under the names the layouter reads them by.
		/// </summary>
		const int LAYOUTTYPE_AUTO = AutomaticLayout;
		const int LAYOUTTYPE_SEMIAUTO = SemiautomaticLayout;
		const int LAYOUTQUALITY_DRAFT = DraftQuality;
		const int LAYOUTQUALITY_NORMAL = MediumQuality;
		const int LAYOUTQUALITY_GOOD = HighQuality;
		const int LAYOUTQUALITY_EXCELLENT = SuperHighQuality;
		
		/// <summary>
		/// Direction codes reuse the values 1 to 4, the same as the justification codes below, so a
		/// value's meaning depends on which setter receives it.
		/// </summary>
		const int FromBottomToTop = 1;
		const int FromTopToBottom = 2;
		const int FromRightToLeft = 3;
		const int FromLeftToRight = 4;
		
		const int Top = 1;
		const int Bottom = 2;
		const int Center = 3;
		const int Smart = 4;
		

		void   setLayoutQuality(int quality);
		void   setVerticalDirection(int direction);
		void   setNodeJustification(int just);
		void   setStartOffset(int x, int y);
		void   setPrintGrid(int w, int h);
		void   setUserFocus(int x, int y);
	}
}
