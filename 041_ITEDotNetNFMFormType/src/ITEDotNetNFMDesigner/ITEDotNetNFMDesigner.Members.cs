using System.ComponentModel;
using System.Drawing;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using ITEFormDesigner;

namespace ITEDotNetNFMDesigner
{
    /// <summary>The designer's state and its interfaces' members, which the host reaches through the interfaces.</summary>
    internal partial class TITEFormDesigner
    {
        internal TCustomForm designForm;
        internal uint systemMenuHandle;
        internal TGrabHandles grabHandles;
        internal bool isEnabled, showGrid, snapEnabled;
        internal Point gridStep;

        bool IITEFormDesigner.Enabled { get => Enabled; set => Enabled = value; }
        bool IITEFormDesignerOptions.DisplayGrid { get => DisplayGrid; set => DisplayGrid = value; }
        Point IITEFormDesignerOptions.GridOffset => GridOffset;
        Point IITEFormDesignerOptions.GridSize { get => GridSize; set => GridSize = value; }
        bool IITEFormDesignerOptions.SnapToGrid { get => SnapToGrid; set => SnapToGrid = value; }
        bool IDesignerHook.IsDesignMsg(TControl Sender, ref TMessage Message) => IsDesignMsg(Sender, ref Message);
    }

    /// <summary>The step of an arrow key, by direction: left, up, right, down.</summary>
    internal static class DirectionOffsets
    {
        internal static readonly TPoint[] Offsets = { new TPoint(-1, 0), new TPoint(0, -1), new TPoint(1, 0), new TPoint(0, 1) };
    }

    /// <summary>The form the designer works on, made without a form file (the form stream reads it).</summary>
    internal class THackForm : TForm
    {
        public THackForm(Component AOwner, int Dummy, GrabMode Mode) : base(AOwner, Dummy, 0) { }
    }

    /// <summary>One of the eight small squares around the selected control; dragging it resizes the control from that side.</summary>
    internal class TITEGrabHandle : TCustomControl
    {
        internal readonly TGrabLocation Location;
        internal readonly TGrabHandles Owner_;
        public TITEGrabHandle(TGrabHandles AOwner, TGrabLocation ALocation) : base(null)
        {
            Owner_ = AOwner;
            Location = ALocation;
            FWidth = 6; FHeight = 6;
            FColor = TColor.clBlack;
            Cursor = Unit.GrabCursors[(int)ALocation];
        }
        protected internal override void Paint()
        {
            Canvas.Brush.Color = TColor.clBlack;
            Canvas.FillRect(ClientRect);
        }
    }

    /// <summary>
    /// The selection of the form designer: the selected control with its grab handles. A press on a control selects it
    /// and starts moving it, a press on a handle starts sizing it; moves snap to the grid when asked; each selection,
    /// move and size is told to the host's notifier under the component's name (the form under the root name).
    /// </summary>
    internal class TGrabHandles : TCustomControl
    {
        readonly IITEFormDesignerOptions options;
        readonly TITEGrabHandle[] handles = new TITEGrabHandle[8];
        IITEFormDesignerNotifier notifier;
        TControl selection;
        bool visible = true;
        TPoint dragStart;
        TRect dragBounds;
        TITEGrabHandle sizing;
        bool dragging;
        public readonly string FormName;

        public TGrabHandles(Component AOwner, IITEFormDesignerOptions AOptions, string ARootName) : base(AOwner)
        {
            options = AOptions;
            FormName = ARootName ?? "";
            FVisible = false;
            for (int i = 0; i < 8; i++) handles[i] = new TITEGrabHandle(this, (TGrabLocation)i) { Visible = false };
        }

        public void SetNotifier(IITEFormDesignerNotifier Value) => notifier = Value;
        string NameOf(TControl control) => control is TCustomForm ? FormName : control?.Name ?? "";

        public TControl Selection
        {
            get => selection;
            set
            {
                selection = value;
                PlaceHandles();
                if (value != null) notifier?.ComponentSelected(NameOf(value));
            }
        }
        public bool GrabVisible { get => visible; set { visible = value; PlaceHandles(); } }

        /// <summary>The handles go around the selection, on its parent, at its corners and the middles of its sides.</summary>
        void PlaceHandles()
        {
            bool show = selection != null && visible && !(selection is TCustomForm) && selection.Parent != null;
            for (int i = 0; i < 8; i++)
            {
                TITEGrabHandle h = handles[i];
                if (!show) { h.Visible = false; continue; }
                TRect r = selection.BoundsRect;
                int x = i == 0 || i == 6 || i == 7 ? r.Left : i == 1 || i == 5 ? (r.Left + r.Right) / 2 : r.Right;
                int y = i <= 2 ? r.Top : i == 3 || i == 7 ? (r.Top + r.Bottom) / 2 : r.Bottom;
                h.Parent = selection.Parent;
                h.SetBounds(x - 3, y - 3, 6, 6);
                h.Visible = true;
                h.BringToFront();
            }
        }

        public void HandleFormResize(object Sender) => PlaceHandles();

        int Snap(int v, int step) => options != null && options.SnapToGrid && step > 0 ? (v + step / 2) / step * step : v;

        /// <summary>Moves or resizes the selection (kept at least one pixel wide and high) and tells the host.</summary>
        public void SetSelectionBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            if (selection == null) return;
            bool moved = ALeft != selection.Left || ATop != selection.Top, sized = AWidth != selection.Width || AHeight != selection.Height;
            selection.SetBounds(ALeft, ATop, System.Math.Max(1, AWidth), System.Math.Max(1, AHeight));
            PlaceHandles();
            if (moved) notifier?.ComponentMoved(NameOf(selection), new Point(selection.Left, selection.Top));
            if (sized) notifier?.ComponentResized(NameOf(selection), new Point(selection.Width, selection.Height));
        }

        /// <summary>X and Y are in the form's client space.</summary>
        public void GrabMouseDown(TControl Sender, TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            sizing = Sender as TITEGrabHandle;
            if (sizing == null && Sender != selection) Selection = Sender;
            if (selection == null || selection is TCustomForm) return;
            dragging = true;
            dragStart = new TPoint(X, Y);
            dragBounds = selection.BoundsRect;
        }

        public void GrabMouseMove(TControl Sender, TShiftState Shift, int X, int Y)
        {
            if (!dragging) return;
            int dx = X - dragStart.X, dy = Y - dragStart.Y;
            Point step = options?.GridSize ?? new Point(1, 1);
            TRect r = dragBounds;
            if (sizing == null)
            {
                int left = Snap(r.Left + dx, step.X), top = Snap(r.Top + dy, step.Y);
                SetSelectionBounds(left, top, r.Right - r.Left, r.Bottom - r.Top);
                return;
            }
            int l = (int)sizing.Location;
            if (l == (int)TGrabLocation.gTopLeft || l == (int)TGrabLocation.gLeft || l == (int)TGrabLocation.gBottomLeft) r.Left = Snap(r.Left + dx, step.X);
            if (l == (int)TGrabLocation.gTopRight || l == (int)TGrabLocation.gRight || l == (int)TGrabLocation.gBottomRight) r.Right = Snap(r.Right + dx, step.X);
            if (l == (int)TGrabLocation.gTopLeft || l == (int)TGrabLocation.gTop || l == (int)TGrabLocation.gTopRight) r.Top = Snap(r.Top + dy, step.Y);
            if (l == (int)TGrabLocation.gBottomLeft || l == (int)TGrabLocation.gBottom || l == (int)TGrabLocation.gBottomRight) r.Bottom = Snap(r.Bottom + dy, step.Y);
            SetSelectionBounds(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top);
        }

        public void GrabMouseUp(TControl Sender, TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (dragging) GrabMouseMove(Sender, Shift, X, Y);
            dragging = false;
            sizing = null;
        }
    }
}
