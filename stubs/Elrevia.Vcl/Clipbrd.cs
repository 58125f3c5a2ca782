// Stand-in for the component library's Clipbrd unit: a clipboard kept in this process (text and one picture).
using System;
using Elrevia.Vcl.Graphics;

namespace Elrevia.Vcl.Clipbrd
{
    public class TClipboard : MarshalByRefObject
    {
        public const ushort CF_TEXT = 1;
        string FText;
        TBitmap FBitmap;
        public string AsText { get => FText ?? ""; set { FText = value; FBitmap = null; } }
        public bool HasFormat(ushort Format) => Format == CF_TEXT ? FText != null : FBitmap != null;
        /// <summary>Copies a picture or graphic onto the clipboard.</summary>
        public void Assign(MarshalByRefObject Source)
        {
            var b = new TBitmap();
            if (Source is TPicture p) b.Assign(p.Graphic); else b.Assign(Source);
            FBitmap = b; FText = null;
        }
        /// <summary>Hands the clipboard's picture to a picture or graphic.</summary>
        public void AssignTo(MarshalByRefObject Dest)
        {
            if (Dest is TPicture p) p.Assign(FBitmap); else if (Dest is TGraphic g) g.Assign(FBitmap);
        }
    }

    public class Unit
    {
        static readonly TClipboard clipboard = new TClipboard();
        public static TClipboard Clipboard() => clipboard;
    }
}
