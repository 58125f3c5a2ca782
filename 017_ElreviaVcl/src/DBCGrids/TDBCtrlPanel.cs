/*
 * A child window of TDBCtrlGrid that draws one record panel by calling back into the grid. The
 * grid supplies the offscreen DC and bitmap, the data link that says which record is active, the
 * shared canvas, and the border and focus settings. It also receives notice whenever child
 * controls are added or removed. WMPaint passes the message to the inherited PaintHandler, and the
 * drawing itself happens in the PaintWindow override through the grid's PaintPanelRect and
 * PaintPanel. Most members dereference FDBCtrlGrid, which only the constructor taking a grid
 * assigns.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using Elrevia.Delphi.System;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBActns;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Graphics;


namespace Elrevia.Vcl.DBCGrids
{
    public class TDBCtrlPanel : TWinControl
    {
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_PAINT = 0x000F;
        private const int WM_NCHITTEST = 0x0084;
        private const int DesigningStateFlag = 16;
        private const int PanelControlStyle = 2251;

        /// <summary>
        /// Owning grid, assigned only by the constructor that takes a TDBCtrlGrid.
        /// </summary>
        internal TDBCtrlGrid FDBCtrlGrid;

        /// <summary>
        /// Returns 1 without erasing, so Windows treats the background as already erased and no
        /// separate erase happens before painting.
        /// </summary>
        [MessageMethod(WM_ERASEBKGND)]
        public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message)
        {
            Message.Result = 1;
        }

        [MessageMethod(WM_PAINT)]
        public virtual void WMPaint(ref TWMPaint Message)
        {
            uint PaintDC;
            tagPAINTSTRUCT PaintStruct = default(tagPAINTSTRUCT);

            // A zero DC means Windows itself sent the paint. The panel is drawn into the grid's
            // FPanelDC and then copied in a single Width×Height BitBlt between BeginPaint and
            // EndPaint. DC is set back to 0 before BeginPaint, and the finally frees the grid's
            // bitmap even if painting throws.
            if (Message.DC == 0)
            {
                this.FDBCtrlGrid.PanelCreateBitmap();
                try
                {
                    Message.DC = this.FDBCtrlGrid.FPanelDC;
                    this.PaintHandler(ref Message);
                    Message.DC = 0;
                    PaintDC = Elrevia.Vcl.Windows.Unit.BeginPaint(this.Handle, out PaintStruct);
                    Elrevia.Vcl.Windows.Unit.BitBlt(PaintDC, 0, 0, this.Width, this.Height, this.FDBCtrlGrid.FPanelDC, 0, 0, 0xCC0020);
                    Elrevia.Vcl.Windows.Unit.EndPaint(this.Handle, ref  PaintStruct);
                }
                finally
                {
                    this.FDBCtrlGrid.PanelFreeBitmap();
                }
            }
            else
            {
                // A DC supplied with the message is painted directly, with no offscreen bitmap.
                this.PaintHandler(ref Message);
            }
        }

        [MessageMethod(WM_NCHITTEST)]
        public virtual void WMNCHitTest(ref TWMPosition Message)
        {
            // Returns 1 when the designing flag is set in ComponentState and -1 otherwise, so the
            // panel answers hit tests differently at design time and at run time.
            if (((int)TComponentHelper.get_ComponentState(this) & DesigningStateFlag) != 0)
            {
                Message.Result = 1;
            }
            else
            {
                Message.Result = -1;
            }
        }

        /// <summary>
        /// Each child insert or removal is passed to the grid's UpdateDataLinks along with the
        /// child and the direction.
        /// </summary>
        protected internal override void ControlListChange(bool Inserting, TControl Child)
        {
            this.FDBCtrlGrid.UpdateDataLinks(Child, Inserting);
        }

        protected internal override void CreateParams(ref TCreateParams Params)
        {
            base.CreateParams(ref Params);
            unsafe {
                fixed (TWndClassInfo* ptr = &Params.WindowClass)
                {
                    // Masking with 4294967292u (0xFFFFFFFC) clears the two lowest bits of the
                    // window-class style and keeps all the others.
                    ptr->style = ptr->style & 4294967292u;
                    return;
                }
            }
        }

        /// <summary>
        /// Re-exposes the inherited method at protected internal access.
        /// </summary>
        protected internal void FixupTabList()
        {
            base.FixupTabList();
        }

        protected internal TWinControl FindNextControl(TWinControl CurControl, bool GoForward, bool CheckTabStop, bool CheckParent)
        {
            return base.FindNextControl(CurControl, GoForward, CheckTabStop, CheckParent);
        }

        protected internal override void PaintWindow([HDC] uint DC)
        {
            TDBCtrlGrid Grid = this.FDBCtrlGrid;
            if (Grid.FDataLink.Active)
            {
                // The panel counts as selected when the data link's active record equals the
                // grid's FPanelIndex.
                bool Selected = Grid.FDataLink.ActiveRecord == Grid.FPanelIndex;
                Grid.PaintPanelRect(DC, this.ClientRect, true, Selected);
                // The shared grid canvas is pointed at this DC only while PaintPanel runs, and the
                // finally sets Handle back to 0 so the canvas holds no DC after this call.
                Grid.FCanvas.Handle = DC;
                try
                {
                    Grid.FCanvas.Font = Grid.Font;
                    Grid.FCanvas.Brush.Style = TBrushStyle.bsSolid;
                    Grid.FCanvas.Brush.Color = Grid.Color;
                    Grid.PaintPanel(Grid.FDataLink.ActiveRecord);
                    if (Grid.FFocused && Grid.FShowFocus && Selected)
                    {
                        TRect FocusRect = this.ClientRect;
                        if (Grid.FPanelBorder == TDBCtrlGridBorder.gbRaised)
                        {
                            // With a raised border the focus rectangle is inset 2 pixels on each
                            // side, so a 100×40 client rect gives a 96×36 focus rect.
                            Elrevia.Vcl.Windows.Unit.InflateRect(ref FocusRect, -2, -2);
                        }
                        Grid.FCanvas.Brush.Color = Grid.Color;
                        Grid.FCanvas.DrawFocusRect(FocusRect);
                    }
                }
                finally
                {
                    Grid.FCanvas.Handle = 0;
                }
            }
            else
            {
                // With no active data link only the panel frame is drawn, shown as selected
                // exactly when the grid is in design state.
                Grid.PaintPanelRect(DC, this.ClientRect, true, ((int)TComponentHelper.get_ComponentState(Grid) & DesigningStateFlag) != 0);
            }
        }

        protected internal TColor get_Color()
        {
            return base.Color;
        }

        protected internal void set_Color(TColor Value)
        {
            base.Color = Value;
        }

        protected internal bool stored_Color()
        {
            return base.stored_Color();
        }

        public TDBCtrlPanel(TDBCtrlGrid DBCtrlGrid, [In] TOverloadMarker Marker = 0) : base(DBCtrlGrid)
        {
            this.ControlStyle = (TControlStyle)PanelControlStyle;
            this.FDBCtrlGrid = DBCtrlGrid;
            this.Parent = DBCtrlGrid;
        }

        public override void GetChildren(TGetChildProc Proc, Component Root)
        {
            base.GetChildren(Proc, Root);
        }

        static TDBCtrlPanel()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDBCtrlPanel(Component AOwner)
            : base(AOwner)
        {
        }

    }
}
