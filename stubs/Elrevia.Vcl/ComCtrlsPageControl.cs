// Stand-in for the component library's ComCtrls unit, what the Interbase update SQL editor calls of a page control
// (its tab sheets, the active one, moving to the next) and of a memo (where the caret stands).
using System.Collections.Generic;

namespace Elrevia.Vcl.ComCtrls
{
    public partial class TPageControl
    {
        TTabSheet activePage;

        /// <summary>The tab sheets among the control's children, in their order.</summary>
        List<TTabSheet> Pages()
        {
            var pages = new List<TTabSheet>();
            for (int i = 0; i < ControlCount; i++) if (get_Controls(i) is TTabSheet sheet) pages.Add(sheet);
            return pages;
        }

        public int PageCount => Pages().Count;
        public TTabSheet get_Pages(int Index) => Pages()[Index];

        /// <summary>The sheet shown: the first one until another is chosen.</summary>
        public TTabSheet ActivePage
        {
            get => activePage ?? (PageCount > 0 ? get_Pages(0) : null);
            set { activePage = value; foreach (TTabSheet sheet in Pages()) sheet.Visible = sheet == ActivePage; }
        }

        /// <summary>Shows the next enabled sheet (the previous one when GoForward is false), wrapping round.</summary>
        public void SelectNextPage(bool GoForward, bool CheckTabVisible = true)
        {
            List<TTabSheet> pages = Pages();
            int index = pages.IndexOf(ActivePage);
            for (int step = 1; step <= pages.Count; step++)
            {
                TTabSheet next = pages[((index + (GoForward ? step : -step)) % pages.Count + pages.Count) % pages.Count];
                if (next.Enabled) { ActivePage = next; return; }
            }
        }
    }
}

namespace Elrevia.Vcl.StdCtrls
{
    public partial class TCustomMemo
    {
        /// <summary>The caret's column (X) and line (Y), from where the selection starts.</summary>
        public Types.TPoint CaretPos
        {
            get
            {
                string before = Text.Substring(0, System.Math.Min(SelStart, Text.Length)).Replace("\r\n", "\n");
                int line = before.Split('\n').Length - 1;
                return new Types.TPoint(before.Length - before.LastIndexOf('\n') - 1, line);
            }
        }
    }
}
