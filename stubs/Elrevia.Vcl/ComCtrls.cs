// Stand-in for the component library's ComCtrls unit: the rich edit (a memo that keeps its text as plain text or
// as the rich text it was given, with its attribute objects) and the common controls that form files name.
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.ComCtrls
{
    public delegate void TRichEditResizeEvent(object Sender, TRect Rect);
    public delegate void TRichEditProtectChange(object Sender, int StartPos, int EndPos, ref bool AllowChange);
    public delegate void TRichEditSaveClipboard(object Sender, int NumObjects, int NumChars, ref bool SaveClipboard);

    public class TTextAttributes : MarshalByRefObject
    {
        public Graphics.TColor Color;
        public string Name = "Tahoma";
        public int Size = 8;
        public Graphics.TFontStyles Style;
    }

    public class TParaAttributes : MarshalByRefObject
    {
        public TAlignment Alignment;
        public int FirstIndent, LeftIndent, RightIndent;
    }

    public class TCustomRichEdit : TCustomMemo
    {
        internal bool FPlainText, FHideScrollBars = true;
        public readonly TTextAttributes SelAttributes = new TTextAttributes(), DefAttributes = new TTextAttributes();
        public readonly TParaAttributes Paragraph = new TParaAttributes();
        public TRichEditResizeEvent OnResizeRequest;
        public TRichEditProtectChange OnProtectChange;
        public TRichEditSaveClipboard OnSaveClipboard;
        public TNotifyEvent OnSelectionChange;
        public TCustomRichEdit(Component AOwner) : base(AOwner) { }
        public bool PlainText { get => FPlainText; set => FPlainText = value; }
        public bool HideScrollBars { get => FHideScrollBars; set => FHideScrollBars = value; }
    }

    public class TRichEdit : TCustomRichEdit
    {
        public TRichEdit(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit { }
}
