// Stand-in for the component library's Mask unit: an edit with an edit mask. The text shown is the text laid
// into the mask (MaskUtils.FormatMaskText); typed characters go in as in a plain edit; ValidateEdit refuses a
// masked text with blanks left where the mask wants a character.
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Mask
{
    public class EDBEditError : Exception { public EDBEditError(string Msg) : base(Msg) { } }

    public class TCustomMaskEdit : TCustomEdit
    {
        internal string FEditMask = "";
        public TCustomMaskEdit(Component AOwner) : base(AOwner) { }
        public string EditMask { get => FEditMask; set { FEditMask = value ?? ""; if (IsMasked && FText.Length > 0) FText = MaskUtils.Unit.FormatMaskText(FEditMask, FText); } }
        public bool IsMasked => FEditMask.Length > 0;
        /// <summary>The text as the edit holds it, mask literals included.</summary>
        public string EditText { get => FText; set => SetText(value); }
        protected internal virtual bool EditCanModify() => true;
        protected internal virtual void Reset() { }
        protected internal void CheckCursor() { }
        /// <summary>A masked text must have every character the mask asks for (0, L, A, C).</summary>
        public virtual void ValidateEdit()
        {
            if (!IsMasked) return;
            string mask = FEditMask.Split(';')[0];
            string text = FText;
            for (int i = 0, t = 0; i < mask.Length && t <= text.Length; i++)
            {
                char m = mask[i];
                if (m == '\\') { i++; t++; continue; }
                if (m == '!' || m == '<' || m == '>') continue;
                bool required = m == '0' || m == 'L' || m == 'A' || m == 'C';
                if (required && (t >= text.Length || text[t] == ' ')) throw new EDBEditError("Invalid input value. Use escape key to abandon changes");
                t++;
            }
        }
        /// <summary>Characters go in only when the edit may change, as the mask edit asks before each change.</summary>
        public override void DefaultHandler(ref object Message)
        {
            Messages.TMessage m = Messages.Unit.UnwrapMessage(Message);
            if ((m.Msg == Messages.Unit.WM_CHAR && m.WParam >= 32 || m.Msg == Messages.Unit.WM_CUT || m.Msg == Messages.Unit.WM_PASTE) && !FReadOnly && !EditCanModify()) return;
            base.DefaultHandler(ref Message);
        }
    }

    public class TMaskEdit : TCustomMaskEdit
    {
        public TMaskEdit(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit { }
}
