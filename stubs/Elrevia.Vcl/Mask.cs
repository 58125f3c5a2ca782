// Stand-in for the component library's Mask unit: an edit with an edit mask. The text shown is the text laid
// into the mask (MaskUtils.FormatMaskText); a typed character goes into the mask's next place that is not a
// literal, only where it fits the place's class, else it is refused; ValidateEdit refuses a masked text with
// blanks left where the mask wants a character, or a character of the wrong class.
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
        /// <summary>The mask's place at each character of the edit text: its class (L l A a C c 0 9 #), or '\0' for a literal.</summary>
        string Places()
        {
            string mask = FEditMask.Split(';')[0], places = "";
            for (int i = 0; i < mask.Length; i++)
            {
                char m = mask[i];
                if (m == '!' || m == '<' || m == '>') continue;
                if (m == '\\') { i++; m = '\0'; }
                places += "LlAaCc09#".IndexOf(m) >= 0 ? m : '\0';
            }
            return places;
        }
        char Blank() { string[] parts = FEditMask.Split(';'); return parts.Length > 2 && parts[2].Length > 0 ? parts[2][0] : ' '; }
        static bool Fits(char place, char ch)
        {
            switch (char.ToUpper(place))
            {
                case 'L': return char.IsLetter(ch);
                case 'A': return char.IsLetterOrDigit(ch);
                case 'C': return true;
                case '#': return char.IsDigit(ch) || ch == '+' || ch == '-';
                default: return char.IsDigit(ch);
            }
        }
        /// <summary>A masked text must have every character the mask asks for (0, L, A, C), each place one of its class.</summary>
        public virtual void ValidateEdit()
        {
            if (!IsMasked) return;
            string places = Places(), text = FText;
            char blank = Blank();
            for (int t = 0; t < places.Length; t++)
            {
                char m = places[t];
                if (m == '\0') continue;
                bool isBlank = t >= text.Length || text[t] == ' ' || text[t] == blank;
                if (isBlank ? "0LAC".IndexOf(m) >= 0 : !Fits(m, text[t])) throw new EDBEditError("Invalid input value. Use escape key to abandon changes");
            }
        }
        /// <summary>Typing: the selection's places are blanked, and the character goes into the next place from the caret, if it fits.</summary>
        void TypeMasked(char ch)
        {
            string places = Places();
            char blank = Blank();
            char[] text = (FText.Length == places.Length ? FText : MaskUtils.Unit.FormatMaskText(FEditMask, FText)).ToCharArray();
            for (int i = FSelStart; i < FSelStart + FSelLength && i < text.Length; i++) if (places[i] != '\0') text[i] = blank;
            int at = FSelStart;
            while (at < places.Length && places[at] == '\0') at++;
            if (at >= places.Length || !Fits(places[at], ch)) return;
            text[at] = ch;
            FUndoText = FText;
            FText = new string(text);
            FSelStart = at + 1; FSelLength = 0;
            Perform(Messages.Unit.CM_TEXTCHANGED, 0, 0);
            Change();
        }
        /// <summary>Characters go in only when the edit may change, as the mask edit asks before each change.</summary>
        public override void DefaultHandler(ref object Message)
        {
            Messages.TMessage m = Messages.Unit.UnwrapMessage(Message);
            if ((m.Msg == Messages.Unit.WM_CHAR && m.WParam >= 32 || m.Msg == Messages.Unit.WM_CUT || m.Msg == Messages.Unit.WM_PASTE) && !FReadOnly && !EditCanModify()) return;
            if (m.Msg == Messages.Unit.WM_CHAR && m.WParam >= 32 && IsMasked) { if (!FReadOnly) TypeMasked((char)m.WParam); return; }
            base.DefaultHandler(ref Message);
        }
    }

    public partial class TMaskEdit : TCustomMaskEdit
    {
        public TMaskEdit(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit { }
}
