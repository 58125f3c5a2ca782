// Stand-in for the component library's ExtCtrls unit: panels and bevels that paint their frames, a radio group
// made of radio buttons for its items, a timer that keeps its settings (with no message loop, it does not fire), an
// image and a paint box.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Types;
using W = Elrevia.Vcl.Windows.Unit;
using M = Elrevia.Vcl.Messages.Unit;

namespace Elrevia.Vcl.ExtCtrls
{
    public enum TBevelShape : byte { bsBox, bsFrame, bsTopLine, bsBottomLine, bsLeftLine, bsRightLine, bsSpacer }
    public enum TBevelStyle : byte { bsLowered, bsRaised }

    /// <summary>A panel: its bevels, a caption in the middle, children inside its border.</summary>
    public class TCustomPanel : TCustomControl
    {
        internal TAlignment FAlignment = TAlignment.taCenter;
        internal Forms.TBorderStyle FBorderStyle;
        internal bool FFullRepaint = true, FLocked;
        public TCustomPanel(Component AOwner) : base(AOwner)
        {
            FWidth = 185; FHeight = 41;
            FControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csOpaque | TControlStyle.csDoubleClicks | TControlStyle.csReplicatable;
            FColor = TColor.clBtnFace;
            FBevelOuter = TBevelCut.bvRaised; FBevelInner = TBevelCut.bvNone;
        }
        public TAlignment Alignment { get => FAlignment; set { FAlignment = value; Invalidate(); } }
        public Forms.TBorderStyle BorderStyle { get => FBorderStyle; set => FBorderStyle = value; }
        public bool FullRepaint { get => FFullRepaint; set => FFullRepaint = value; }
        public bool Locked { get => FLocked; set => FLocked = value; }
        /// <summary>
        /// ClientRect itself shrinks by the border and both bevels, so a 185 by 41 panel with one
        /// raised outer bevel of width 1 gives (1, 1, 184, 40). The real panel keeps the full
        /// client area and narrows only the rectangle it aligns children in.
        /// </summary>
        public override TRect GetClientRect()
        {
            TRect r = base.GetClientRect();
            int b = FBorderWidth + (FBevelOuter != TBevelCut.bvNone ? FBevelWidth : 0) + (FBevelInner != TBevelCut.bvNone ? FBevelWidth : 0);
            W.InflateRect(ref r, -b, -b);
            return r;
        }
        protected internal override void Paint()
        {
            var r = new TRect(0, 0, FWidth, FHeight);
            Canvas.Brush.Color = FColor;
            Canvas.Brush.Style = TBrushStyle.bsSolid;
            Canvas.FillRect(r);
            if (FBevelOuter != TBevelCut.bvNone) W.DrawEdge(Canvas.Handle, ref r, FBevelOuter == TBevelCut.bvRaised ? 4u : 2u, W.BF_RECT | 0x2000);
            if (FBevelInner != TBevelCut.bvNone) W.DrawEdge(Canvas.Handle, ref r, FBevelInner == TBevelCut.bvRaised ? 4u : 2u, W.BF_RECT | 0x2000);
            string text = GetText();
            if (text.Length == 0) return;
            Canvas.Brush.Style = TBrushStyle.bsClear;
            Canvas.Font = FFont;
            int x = FAlignment == TAlignment.taLeftJustify ? r.Left + 2 : FAlignment == TAlignment.taRightJustify ? r.Right - Canvas.TextWidth(text) - 2 : (FWidth - Canvas.TextWidth(text)) / 2;
            Canvas.TextOut(x, (FHeight - Canvas.TextHeight(text)) / 2, text);
        }
    }

    public partial class TPanel : TCustomPanel
    {
        public TPanel(Component AOwner) : base(AOwner) { }
    }

    /// <summary>A bevel: a sunken or raised frame or line.</summary>
    public partial class TBevel : TGraphicControl
    {
        public TBevelShape Shape = TBevelShape.bsBox;
        public TBevelStyle Style = TBevelStyle.bsLowered;
        public TBevel(Component AOwner) : base(AOwner) { FWidth = 50; FHeight = 50; }
        /// <summary>
        /// bsFrame gets the same whole-rectangle edge as bsBox, where the real bevel draws a
        /// doubled, etched frame.
        /// </summary>
        protected internal override void Paint()
        {
            var r = new TRect(0, 0, FWidth, FHeight);
            uint flags = Shape == TBevelShape.bsTopLine ? 2u : Shape == TBevelShape.bsBottomLine ? 8u : Shape == TBevelShape.bsLeftLine ? 1u : Shape == TBevelShape.bsRightLine ? 4u : W.BF_RECT;
            if (Shape != TBevelShape.bsSpacer) W.DrawEdge(Canvas.Handle, ref r, Style == TBevelStyle.bsRaised ? 4u : 2u, flags);
        }
    }

    /// <summary>A group of radio buttons, one for each item; ItemIndex is the checked one.</summary>
    public class TCustomRadioGroup : TCustomGroupBox
    {
        internal readonly List<TRadioButton> FButtons = new List<TRadioButton>();
        internal readonly TStringList FItems = new TStringList();
        internal int FItemIndex = -1, FColumns = 1;
        internal bool FUpdating;
        public TCustomRadioGroup(Component AOwner) : base(AOwner)
        {
            FControlStyle &= ~(TControlStyle.csAcceptsControls);
            FItems.OnChange = ItemsChange;
        }
        public TStrings Items { get => FItems; set => FItems.Assign(value); }
        /// <summary>
        /// Columns is held to at least 1 but, unlike the real group's cap of 16, has no upper
        /// bound.
        /// </summary>
        public int Columns { get => FColumns; set { FColumns = global::System.Math.Max(1, value); ArrangeButtons(); } }
        public int ItemIndex { get => FItemIndex; set => SetItemIndex(value); }
        public TRadioButton get_Buttons(int Index) => FButtons[Index];
        protected internal virtual void SetItemIndex(int Value)
        {
            // An index past the last item becomes -1. With 3 items, ItemIndex 5 here leaves no
            // button checked, while the real group clamps it to 2.
            if (Value < -1 || Value >= FItems.Count) Value = -1;
            FItemIndex = Value;
            FUpdating = true;
            try
            {
                for (int i = 0; i < FButtons.Count; i++) { FButtons[i].ClicksDisabled = true; FButtons[i].Checked = i == Value; FButtons[i].ClicksDisabled = false; }
            }
            finally { FUpdating = false; }
        }
        protected internal virtual bool CanModify() => true;
        void ItemsChange(object Sender)
        {
            while (FButtons.Count < FItems.Count)
            {
                var b = new TRadioButton(null);
                b.OnClick = ButtonClick;
                b.Parent = this;
                FButtons.Add(b);
            }
            while (FButtons.Count > FItems.Count) { FButtons[FButtons.Count - 1].Free(); FButtons.RemoveAt(FButtons.Count - 1); }
            for (int i = 0; i < FButtons.Count; i++) FButtons[i].Caption = FItems.get_Strings(i);
            if (FItemIndex >= FItems.Count) FItemIndex = -1;
            SetItemIndex(FItemIndex);
            ArrangeButtons();
        }
        void ArrangeButtons()
        {
            if (FButtons.Count == 0) return;
            // The layout uses fixed offsets, not font metrics. With 5 buttons in 2 columns on a
            // 185 by 105 group, rows = 3, w = 87 and h = 28, so button 3 lands at (95, 16) with
            // size 85 by 17.
            int rows = (FButtons.Count + FColumns - 1) / FColumns, w = global::System.Math.Max(1, (FWidth - 10) / FColumns), h = global::System.Math.Max(1, (FHeight - 20) / global::System.Math.Max(1, rows));
            for (int i = 0; i < FButtons.Count; i++) FButtons[i].SetBounds(8 + (i / rows) * w, 16 + (i % rows) * h, w - 2, global::System.Math.Min(h, 17));
        }
        void ButtonClick(object Sender)
        {
            if (FUpdating) return;
            int i = FButtons.IndexOf((TRadioButton)Sender);
            if (!CanModify()) { SetItemIndex(FItemIndex); return; }
            FItemIndex = i;
            Click();
        }
        public override void GetChildren(TGetChildProc Proc, Component Root) { }
        public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight) { base.SetBounds(ALeft, ATop, AWidth, AHeight); ArrangeButtons(); }
    }

    public partial class TRadioGroup : TCustomRadioGroup
    {
        public TRadioGroup(Component AOwner) : base(AOwner) { }
    }

    /// <summary>A timer: its settings only (with no message loop behind the controls, it does not fire).</summary>
    public partial class TTimer : Component
    {
        public uint Interval = 1000;
        public bool Enabled = true;
        public TNotifyEvent OnTimer;
        public TTimer(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public void Free() => TObjectHelper.Free(this);
    }

    /// <summary>Shows a picture, stretched or centred.</summary>
    public partial class TImage : TGraphicControl
    {
        public readonly TPicture Picture = new TPicture();
        public bool Stretch, Center, Transparent;
        public TImage(Component AOwner) : base(AOwner) { FWidth = 105; FHeight = 105; }
        protected internal override void Paint()
        {
            if (Picture.Graphic == null) return;
            if (Stretch) Canvas.StretchDraw(ClientRect, Picture.Graphic);
            else Canvas.Draw(Center ? (FWidth - Picture.Width) / 2 : 0, Center ? (FHeight - Picture.Height) / 2 : 0, Picture.Graphic);
        }
    }

    public partial class TPaintBox : TGraphicControl
    {
        public TNotifyEvent OnPaint;
        public TPaintBox(Component AOwner) : base(AOwner) { }
        /// <summary>
        /// Only raises OnPaint. The real box first sets the canvas font and brush colour from its
        /// own and draws a dashed frame at design time.
        /// </summary>
        protected internal override void Paint() => OnPaint?.Invoke(this);
    }

    public partial class TSplitter : TGraphicControl
    {
        /// <summary>
        /// Draws nothing and resizes no neighbouring control when dragged, unlike the real
        /// splitter.
        /// </summary>
        public TSplitter(Component AOwner) : base(AOwner) { }
    }

    public partial class TShape : TGraphicControl
    {
        /// <summary>
        /// Has no pen, brush or shape kind and paints nothing, where the real control draws its
        /// figure.
        /// </summary>
        public TShape(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit { }
}

// The other classes of the unit that form files name: windows of their own with no behaviour beyond the base's
// (nothing in the parts calls more of them).
namespace Elrevia.Vcl.ExtCtrls
{
    public partial class TColorBox : StdCtrls.TCustomComboBox
    {
        public TColorBox(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n16ef67f946db47513c4e801b : TComponentClassRef
        {
            public static __n16ef67f946db47513c4e801b __nb235c1e93c71e7796b98d39c = new __n16ef67f946db47513c4e801b();
            public __n16ef67f946db47513c4e801b() { FInstanceTypeHandle = typeof(TColorBox).TypeHandle; }
        }
    }

    public partial class TColorListBox : StdCtrls.TCustomListBox
    {
        public TColorListBox(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __ne005522b56d183495f759d7f : TComponentClassRef
        {
            public static __ne005522b56d183495f759d7f __nb235c1e93c71e7796b98d39c = new __ne005522b56d183495f759d7f();
            public __ne005522b56d183495f759d7f() { FInstanceTypeHandle = typeof(TColorListBox).TypeHandle; }
        }
    }

    public partial class TControlBar : TCustomControl
    {
        public TControlBar(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n5066250e3132403620082af3 : TComponentClassRef
        {
            public static __n5066250e3132403620082af3 __nb235c1e93c71e7796b98d39c = new __n5066250e3132403620082af3();
            public __n5066250e3132403620082af3() { FInstanceTypeHandle = typeof(TControlBar).TypeHandle; }
        }
    }

    public partial class THeader : TCustomControl
    {
        public THeader(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n9f476caf058ee494cced5c1e : TComponentClassRef
        {
            public static __n9f476caf058ee494cced5c1e __nb235c1e93c71e7796b98d39c = new __n9f476caf058ee494cced5c1e();
            public __n9f476caf058ee494cced5c1e() { FInstanceTypeHandle = typeof(THeader).TypeHandle; }
        }
    }

    public partial class TLabeledEdit : StdCtrls.TCustomEdit
    {
        public TLabeledEdit(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nf619146c81d12b60f389d4de : TComponentClassRef
        {
            public static __nf619146c81d12b60f389d4de __nb235c1e93c71e7796b98d39c = new __nf619146c81d12b60f389d4de();
            public __nf619146c81d12b60f389d4de() { FInstanceTypeHandle = typeof(TLabeledEdit).TypeHandle; }
        }
    }

    public partial class TNotebook : TCustomControl
    {
        public TNotebook(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nf59cde7e8da6c51cae5e2e4d : TComponentClassRef
        {
            public static __nf59cde7e8da6c51cae5e2e4d __nb235c1e93c71e7796b98d39c = new __nf59cde7e8da6c51cae5e2e4d();
            public __nf59cde7e8da6c51cae5e2e4d() { FInstanceTypeHandle = typeof(TNotebook).TypeHandle; }
        }
    }
}
