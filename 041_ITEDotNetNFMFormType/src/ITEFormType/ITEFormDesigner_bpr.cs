/*
 * Implements the design-time hook for a live VCL form: it decides which window messages the
 * designer consumes, turns mouse input on child controls into calls on a TGrabHandles selection
 * helper, and handles Tab, Escape and arrow keys for moving between, nudging and resizing
 * controls. State is shared through the fields designForm, grabHandles, systemMenuHandle,
 * gridStep, showGrid, snapEnabled and isEnabled. The constructor must run first, because it
 * creates the grab handles, adds the system-menu item that toggles designing, and hooks the form's
 * OnShow. Outside callers reach it through interface methods that forward to protected internal
 * members, such as setting a component property by name from a string. A COM-visible form-type
 * interface and a byte-sized stream-format enum are declared alongside.
 */
#pragma warning disable 3021
#pragma warning disable 109
#pragma warning disable 169
#pragma warning disable 649

namespace ITEFormType {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// COM-visible contract with a fixed interface GUID, so COM clients can ask for a designer form and
/// query whether a property is localizable.
/// </summary>
[GuidAttribute("FD53AD9F-5971-4CDB-ACBF-B7F1C18A6243")]
[ComVisibleAttribute(true)]
public interface IITEFormType
{
  IITEDesignerForm CreateForm ();
  bool IsLocalizableProperty ([In] string AClassName, [In] string APropName, [In] string AID);
}

}  // namespace ITEFormType
namespace ITEFormUtils {

/// <summary>
/// The byte base type keeps each value to one byte.
/// </summary>
public enum TITEFormStreamFormat : byte
{
  fsSame, 
  fsBinary, 
  fsResource, 
  fsText
}

}  // namespace ITEFormUtils
namespace ITEDotNetNFMDesigner {

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Forms;

internal partial class TITEFormDesigner : Elrevia.Vcl.Forms.IDesignerHook, ITEFormDesigner.IITEFormDesigner, ITEFormDesigner.IITEFormDesignerOptions, Elrevia.Vcl.Classes.IDesignerNotify
{
  /// <summary>
  /// Wired to OnShow by the constructor. It turns designing back on and routes form resizes to the
  /// grab handles. This replaces any OnResize handler already set, and only TForm instances get it.
  /// </summary>
  internal void HandleFormShow (object ASender)
  {
    Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designForm, true, false);
    if (designForm is Elrevia.Vcl.Forms.TForm)
      (designForm as Elrevia.Vcl.Forms.TForm).OnResize = new Elrevia.Vcl.Classes.TNotifyEvent(grabHandles.HandleFormResize);
  }

  protected internal void Modified ()
  {
  }

  void Elrevia.Vcl.Classes.IDesignerNotify.Modified ()
  {
    this.Modified();
  }

  protected internal void Notification (MarshalByRefObject AnObject, Elrevia.Vcl.Classes.TOperation Operation)
  {
  }

  void Elrevia.Vcl.Classes.IDesignerNotify.Notification (MarshalByRefObject AnObject, Elrevia.Vcl.Classes.TOperation Operation)
  {
    this.Notification(AnObject, Operation);
  }

  protected internal Elrevia.Vcl.Forms.TCustomForm GetCustomForm () => designForm;

  Elrevia.Vcl.Forms.TCustomForm Elrevia.Vcl.Forms.IDesignerHook.GetCustomForm ()
   { return this.GetCustomForm(); }

  protected internal void SetCustomForm (Elrevia.Vcl.Forms.TCustomForm Value)
  {
  }
    
  void Elrevia.Vcl.Forms.IDesignerHook.SetCustomForm (Elrevia.Vcl.Forms.TCustomForm Value)
   { this.SetCustomForm(Value); }

  /// <summary>
  /// Always reports the designed root as a form rather than a control.
  /// </summary>
  protected internal bool GetIsControl () => false;

  bool Elrevia.Vcl.Forms.IDesignerHook.GetIsControl ()
   { return this.GetIsControl(); }

  protected internal void SetIsControl (bool Value)
  {
  }
    
  void Elrevia.Vcl.Forms.IDesignerHook.SetIsControl (bool Value)
   { this.SetIsControl(Value); }

  /// <summary>
  /// A true result reports the message as handled by the designer. A false result leaves it to the
  /// control. Behaviour splits first on isEnabled, then on whether the sender is the form itself or
  /// a control on it.
  /// </summary>
  protected internal bool IsDesignMsg (Elrevia.Vcl.Controls.TControl Sender, ref Elrevia.Vcl.Messages.TMessage Message)
  {
    Elrevia.Vcl.Controls.TControl wSender;
    System.Boolean Result;
    Elrevia.Vcl.Types.TPoint pt;
    // While designing is disabled, nearly every message passes through, so the form behaves as at
    // run time.
    if (!isEnabled)
    {
      switch (Message.Msg)
      {
        // Message 16 is WM_CLOSE: designing is switched off so that the form closes as it would
        // at run time.
        case 16 : 
          Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designForm, false, false);
          break;
        // The masked WParam is compared with 16, the id the constructor gave the appended
        // system-menu item. Choosing that item here turns designing back on.
        case 274 : 
          if ((Message.WParam & 65520) == 16)
            this.Enabled = true;
          break;
      }
      Result = false;
    }
    else
    {
      Result = true;
      // Messages sent to the form itself: choosing the menu item disables designing, keys go to
      // keyboard navigation, and a left click on empty form area clears the selection.
      if (Sender is Elrevia.Vcl.Forms.TCustomForm)
      {
        switch (Message.Msg)
        {
          case 16 : 
            Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designForm, false, false);
            Result = false;
            break;
          case Elrevia.Vcl.Messages.Unit.WM_KEYDOWN : 
            TITEFormDesigner.HandleKeyDown(this, new TWMKey(Message));
            break;
          case 274 : 
            // Only the designer's own menu item is consumed. Any other command of this message
            // falls through to the form with a false result.
            if ((Message.WParam & 65520) == 16)
            {
              this.Enabled = false;
              break;
            }
            else
              Result = false;
            break;
          case Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN : 
            grabHandles.Selection = null;
            break;
          default : 
            Result = false;
            break;
        }
      }
      else
      {
        // Unnamed inner controls hand their input to the nearest named ancestor. A named ancestor
        // must exist, or the walk reaches a null Parent.
        wSender = Sender;
        while (string.IsNullOrEmpty(wSender.Name))
          wSender = wSender.Parent;
        switch (Message.Msg)
        {
          case Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN : 
          case Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP : 
          case Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE : 
            // Mouse positions arrive in the sender's client coordinates. They are mapped through
            // screen coordinates into the design form's client area, which the grab handles
            // expect. Shift state is always passed as empty.
            pt = Sender.ClientToScreen(Elrevia.Vcl.Windows.Unit.SmallPointToPoint(new TWMMouse(Message).Pos));
            pt = designForm.ScreenToClient(pt);
            switch (Message.Msg)
            {
              case Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN : 
                grabHandles.GrabMouseDown(wSender, Elrevia.Vcl.Controls.TMouseButton.mbLeft, new Elrevia.Vcl.Classes.TShiftState(), pt.X, pt.Y);
                break;
              case Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP : 
                grabHandles.GrabMouseUp(wSender, Elrevia.Vcl.Controls.TMouseButton.mbLeft, new Elrevia.Vcl.Classes.TShiftState(), pt.X, pt.Y);
                break;
              case Elrevia.Vcl.Messages.Unit.WM_MOUSEMOVE : 
                grabHandles.GrabMouseMove(wSender, new Elrevia.Vcl.Classes.TShiftState(), pt.X, pt.Y);
                break;
            }
            break;
          default : 
            Result = false;
            break;
        }
      }
    }
    return Result;
  }

  protected internal void PaintGrid ()
  {
    // Draws one dot per grid point, starting at GridOffset and stepping by GridSize, until the
    // form's width and height are passed. Both GridSize components must be positive, or the loops
    // never advance.
    if (isEnabled)
    {
      if (this.DisplayGrid)
      {
        System.Int32 x;
        System.Int32 y;
        Elrevia.Vcl.Forms.TCustomForm w_Form;
        System.Drawing.Point GridOffset;
        GridOffset = this.GridOffset;
        w_Form = designForm;
        w_Form.Canvas.Pen.Mode = Elrevia.Vcl.Graphics.TPenMode.pmXor;
        y = GridOffset.Y;
        while (y < w_Form.Height)
        {
          x = GridOffset.X;
          while (x < w_Form.Width)
          {
            w_Form.Canvas.set_Pixels(x, y, (Elrevia.Vcl.Graphics.TColor)0xFFD8CE);
            x += this.GridSize.X;
          }
          y += this.GridSize.Y;
        }
      }
    }
  }

  void Elrevia.Vcl.Forms.IDesignerHook.PaintGrid ()
   { this.PaintGrid(); }

  protected internal void PaintMenu ()
  {
  }

  void Elrevia.Vcl.Forms.IDesignerHook.PaintMenu ()
   { this.PaintMenu(); }

  protected internal void ValidateRename (System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName)
  {
  }
    
  void Elrevia.Vcl.Forms.IDesignerHook.ValidateRename (System.ComponentModel.Component AComponent, string CurName, string NewName)
   { this.ValidateRename(AComponent, CurName, NewName); }

  protected internal string UniqueName ([In] string BaseName)
  {
    return null;
  }
    
  string Elrevia.Vcl.Forms.IDesignerHook.UniqueName (string BaseName)
   { return this.UniqueName(BaseName); }

  protected internal System.ComponentModel.Component GetRoot () => null;

  System.ComponentModel.Component Elrevia.Vcl.Forms.IDesignerHook.GetRoot ()
   { return this.GetRoot(); }

  protected internal bool DisplayGrid
  {
    get => showGrid;
    set
    {
      if (showGrid != value)
      {
        showGrid = value;
        designForm.Invalidate();
      }
    }
  }

  /// <summary>
  /// Puts grid dots on scroll-independent positions. With a step of 8 and ScrollPos 13: 8 - 13 % 8
  /// = 3. With ScrollPos 16: 8 - 0 = 8, which equals the step and is reset to 0.
  /// </summary>
  protected internal System.Drawing.Point GridOffset
  {
    get
    {
      System.Drawing.Point Result = new System.Drawing.Point();
      Result.X = this.GridSize.X - designForm.HorzScrollBar.ScrollPos % this.GridSize.X;
      if (Result.X == this.GridSize.X)
        Result.X = 0;
      Result.Y = this.GridSize.Y - designForm.VertScrollBar.ScrollPos % this.GridSize.Y;
      if (Result.Y == this.GridSize.Y)
        Result.Y = 0;
      return Result;
    }
  }

  /// <summary>
  /// The setter invalidates the form only on a real change. Components are used as divisors in
  /// GridOffset, so they must not be zero.
  /// </summary>
  protected internal System.Drawing.Point GridSize
  {
    get => gridStep;
    set
    {
      if (!gridStep.Equals(value))
      {
        gridStep = value;
        designForm.Invalidate();
      }
    }
  }

  protected internal bool SnapToGrid
  {
    get => snapEnabled;
    set => snapEnabled = value;
  }
    
  /// <summary>
  /// On a change it updates the check state of the designer's system-menu item, shows or hides the
  /// grab handles only when something is selected, and repaints so PaintGrid can add or drop the
  /// grid.
  /// </summary>
  protected internal bool Enabled
  {
    get => isEnabled;
    set
    {
      if (isEnabled != value)
      {
        isEnabled = value;
        System.UInt32 Flags;
        if (value)
          Flags = 0;
        else
          Flags = 8;
        Elrevia.Vcl.Windows.Unit.CheckMenuItem(systemMenuHandle, 16, Flags);
        if (grabHandles.Selection != null)
          grabHandles.GrabVisible = value;
        designForm.Invalidate();
      }
    }
  }
    
  protected internal void SetNotifier ([In] ITEFormDesigner.IITEFormDesignerNotifier Value) => grabHandles.SetNotifier(Value);

  void ITEFormDesigner.IITEFormDesigner.SetNotifier (ITEFormDesigner.IITEFormDesignerNotifier Value)
   { this.SetNotifier(Value); }

  /// <summary>
  /// Only a TControl found by name becomes the selection. An unknown name or a non-control
  /// component leaves the current selection unchanged.
  /// </summary>
  protected internal void SelectComponent ([In] string AName)
  {
    System.ComponentModel.Component wComponent;
    wComponent = designForm.FindComponent(AName);
    if ((wComponent != null) && (wComponent is Elrevia.Vcl.Controls.TControl))
      grabHandles.Selection = wComponent as Elrevia.Vcl.Controls.TControl;
  }
    
  void ITEFormDesigner.IITEFormDesigner.SelectComponent (string AName)
   { this.SelectComponent(AName); }

  /// <summary>
  /// A name matching the grab handles' FormName, compared case-insensitively, targets the form
  /// itself. Any other name is looked up among the form's components.
  /// </summary>
  protected internal void UpdateComponent ([In] string AName, [In] string APropertyName, [In] string AValue)
  {
    System.ComponentModel.Component comp;
    if (Elrevia.Vcl.SysUtils.Unit.SameText(AName, grabHandles.FormName))
      comp = designForm;
    else
      comp = designForm.FindComponent(AName);
    if (comp != null)
    {
      System.ComponentModel.PropertyDescriptorCollection colProps;
      colProps = TypeDescriptor.GetProperties(comp.GetType());
      if (colProps != null)
      {
        System.ComponentModel.PropertyDescriptor propDesc;
        // The second argument makes the property-name lookup ignore case.
        propDesc = colProps.Find(APropertyName, true);
        if (propDesc != null)
        {
          // The string is converted to the property's type before assignment. Any exception from
          // conversion or assignment is swallowed, so the caller gets no error and the property
          // keeps whatever value it then has.
          try
          {
            propDesc.SetValue(comp, Elrevia.ITE.DotNetUtils.StringToObject(propDesc, AValue));
          }
          catch (System.Exception)
          {
          }
        }
      }
    }
  }
    
  void ITEFormDesigner.IITEFormDesigner.UpdateComponent (string AName, string APropertyName, string AValue)
   { this.UpdateComponent(AName, APropertyName, AValue); }

  /// <summary>
  /// designForm must be assigned before the GridSize and DisplayGrid setters run, since both call
  /// designForm.Invalidate.
  /// </summary>
  public TITEFormDesigner (Elrevia.Vcl.Forms.TCustomForm AForm, [In] string ARootName)
  {
    isEnabled = true;
    designForm = AForm;
    systemMenuHandle = Elrevia.Vcl.Windows.Unit.GetSystemMenu(designForm.Handle, false);
    Elrevia.Vcl.Windows.Unit.AppendMenu(systemMenuHandle, Elrevia.Vcl.Windows.Unit.MF_SEPARATOR, 0, "-");
    // Menu id 16 is the value IsDesignMsg checks in the masked WParam to toggle designing.
    Elrevia.Vcl.Windows.Unit.AppendMenu(systemMenuHandle, Elrevia.Vcl.Windows.Unit.MF_STRING, 16, Unit.SFormDesignerTestMenu);
    Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designForm, true, true);
    // The second call leaves designing cleared until HandleFormShow sets it again when the form is
    // shown.
    Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designForm, false, false);
    if (designForm is Elrevia.Vcl.Forms.TForm)
      (designForm as Elrevia.Vcl.Forms.TForm).OnShow = new Elrevia.Vcl.Classes.TNotifyEvent(this.HandleFormShow);
    // Grab handles are parented to the design form, so they appear among its Controls. This is why
    // the Find*Named helpers skip them.
    grabHandles = new TGrabHandles(null, this, ARootName);
    grabHandles.Parent = designForm;
    GridSize = new System.Drawing.Point(8, 8);
    DisplayGrid = true;
    SnapToGrid = true;
  }

  /// <summary>
  /// Tab navigation backwards, in reverse pre-order. A previous named sibling is entered and
  /// descended to its deepest last named child. With no earlier sibling, the parent is selected, or
  /// at form level it wraps to the form's deepest last descendant.
  /// </summary>
  private static void SelectPrevious ([In] TITEFormDesigner AConstructor, Elrevia.Vcl.Controls.TControl AControl, [DefaultParameterValue(false)] bool bCycle)
  {
    Elrevia.Vcl.Controls.TWinControl wWinControl;
    Elrevia.Vcl.Controls.TControl wControl;
    System.Int32 I;
    if ((bCycle) || (AControl == null))
    {
      if (AControl == null)
        wControl = AConstructor.designForm;
      else
        wControl = AControl;
      // Descends through last named children while the current control can hold children. It stops
      // at a control with no named child, and that control becomes the selection.
      while (wControl is Elrevia.Vcl.Controls.TWinControl)
      {
        wWinControl = wControl as Elrevia.Vcl.Controls.TWinControl;
        I = wWinControl.ControlCount - 1;
        if (!TITEFormDesigner.FindPreviousNamed(wWinControl, ref I))
          break;
        wControl = wWinControl.get_Controls(I);
      }
      AConstructor.grabHandles.Selection = wControl;
    }
    else
      if (AControl.Parent != null)
      {
        wWinControl = AControl.Parent;
        for (I = 0; I < wWinControl.ControlCount; I ++)
          if (Equals(wWinControl.get_Controls(I), AControl))
          {
            // Starts the backward search at the sibling just before AControl.
            -- I;
            if (TITEFormDesigner.FindPreviousNamed(wWinControl, ref I))
              TITEFormDesigner.SelectPrevious(AConstructor, wWinControl.get_Controls(I), true);
            else
              if (wWinControl is Elrevia.Vcl.Forms.TCustomForm)
              {
                TITEFormDesigner.SelectPrevious(AConstructor, AConstructor.designForm, true);
              }
              else
              {
                AConstructor.grabHandles.Selection = wWinControl;
              }
            break;
          }
      }
  }

  private static System.Boolean FindPreviousNamed ([In] Elrevia.Vcl.Controls.TWinControl AControl, ref System.Int32 I)
  {
    while (I > -1)
    {
      if (!(AControl.get_Controls(I) is TITEGrabHandle) && !(AControl.get_Controls(I) is TGrabHandles))
        if (!string.IsNullOrEmpty(AControl.get_Controls(I).Name))
          break;
      I--;
    }
    return !(I == -1);
  }

  /// <summary>
  /// Tab navigation forwards in pre-order. With bCycle, a control with a named child is entered
  /// first. Otherwise the next named sibling is taken. When none is left, the parent's following
  /// sibling is sought with bCycle false, and at form level it wraps to the form's first control.
  /// </summary>
  private static void SelectNext ([In] TITEFormDesigner AConstructor, Elrevia.Vcl.Controls.TControl AControl, [DefaultParameterValue(true)] bool bCycle)
  {
    Elrevia.Vcl.Controls.TWinControl wWinControl;
    System.Int32 I;
    I = 0;
    // With no selection, the first entry of the form's Controls list is chosen directly, without
    // the name or grab-handle checks.
    if (AControl == null)
      AConstructor.grabHandles.Selection = AConstructor.designForm.get_Controls(0);
    else
      if (bCycle && (AControl is Elrevia.Vcl.Controls.TWinControl) && (TITEFormDesigner.FindNextNamed(AControl as Elrevia.Vcl.Controls.TWinControl, ref I)))
        AConstructor.grabHandles.Selection = (AControl as Elrevia.Vcl.Controls.TWinControl).get_Controls(I);
      else
        if (AControl.Parent != null)
        {
          wWinControl = AControl.Parent;
          for (I = 0; I < wWinControl.ControlCount; I ++)
            if (Equals(wWinControl.get_Controls(I), AControl))
            {
              // Starts the forward search at the sibling just after AControl.
              I ++;
              if (TITEFormDesigner.FindNextNamed(wWinControl, ref I))
                AConstructor.grabHandles.Selection = wWinControl.get_Controls(I);
              else
                if (wWinControl is Elrevia.Vcl.Forms.TCustomForm)
                  TITEFormDesigner.SelectNext(AConstructor, null, false);
                else
                  TITEFormDesigner.SelectNext(AConstructor, wWinControl, false);
              break;
            }
        }
  }

  private static System.Boolean FindNextNamed ([In] Elrevia.Vcl.Controls.TWinControl AControl, ref System.Int32 I)
  {
    while (I < AControl.ControlCount)
    {
      if (!(AControl.get_Controls(I) is TITEGrabHandle) && !(AControl.get_Controls(I) is TGrabHandles))
        if (!string.IsNullOrEmpty(AControl.get_Controls(I).Name))
          break;
      I++;
    }
    return !(I == AControl.ControlCount);
  }

  /// <summary>
  /// Direction is 0 to 3, taken from the arrow key code, and indexes DirectionOffsets.Offsets. The
  /// modifiers pick the action: none moves the selection to a neighbour, Ctrl moves the selected
  /// control, and Shift alone resizes it.
  /// </summary>
  private static void HandleArrowKey ([In] TITEFormDesigner AConstructor, System.Int32 Direction, Elrevia.Vcl.Classes.TShiftState Shift)
  {
    GrabState wState = new GrabState();
    Elrevia.Vcl.Controls.TControl wControl;
    Elrevia.Vcl.Controls.TControl wNextControl;
    Elrevia.Vcl.Types.TPoint wPoint;
    wState.Direction = Direction;
    wPoint = DirectionOffsets.Offsets[wState.Direction];
    if (((int)Shift & ((int)TShiftState.ssShift | (int)TShiftState.ssCtrl)) == 0)
      TITEFormDesigner.SelectNeighbour(AConstructor, ref wState, AConstructor.grabHandles.Selection);
    else
      if (((int)Shift & (int)TShiftState.ssCtrl) != 0)
      {
        // With Ctrl and Shift together, each offset component is multiplied by the matching
        // GridSize component, so the control moves a whole grid step.
        if (((int)Shift & (int)TShiftState.ssShift) != 0)
        {
          wPoint.X = wPoint.X * AConstructor.GridSize.X;
          wPoint.Y = wPoint.Y * AConstructor.GridSize.Y;
        }
        wControl = AConstructor.grabHandles.Selection;
        AConstructor.grabHandles.SetSelectionBounds(wControl.Left + wPoint.X, wControl.Top + wPoint.Y, wControl.Width, wControl.Height);
      }
      else
      {
        wNextControl = AConstructor.grabHandles.Selection;
        AConstructor.grabHandles.SetSelectionBounds(wNextControl.Left, wNextControl.Top, wNextControl.Width + wPoint.X, wNextControl.Height + wPoint.Y);
      }
  }

  /// <summary>
  /// Picks the named sibling that lies most nearly in the arrow direction from ACurrent and is
  /// closest. If none qualifies, the selection stays. ACurrent must have a parent.
  /// </summary>
  private static void SelectNeighbour ([In] TITEFormDesigner AConstructor, [In] ref GrabState AGrabMove, [In] Elrevia.Vcl.Controls.TControl ACurrent)
  {
    Elrevia.Vcl.Controls.TControl wControl;
    System.Int32 I;
    System.Int32 J;
    Elrevia.Vcl.Controls.TWinControl wParent;
    Elrevia.Vcl.Types.TRect rt;
    Elrevia.Vcl.Types.TRect wRect;
    Elrevia.Vcl.Types.TPoint pt;
    Elrevia.Vcl.Types.TPoint wChkPoint1;
    Elrevia.Vcl.Types.TPoint wChkPoint2;
    Elrevia.Vcl.Controls.TControl wControlResult;
    System.Int32 wDelta;
    System.Int32 wDeltaResult;
    // pt is the centre of the current control. It is used both for the side test and for the final
    // distance.
    rt = ACurrent.BoundsRect;
    pt.X = (rt.Left + rt.Right) / 2;
    pt.Y = (rt.Top + rt.Bottom) / 2;
    wParent = ACurrent.Parent;
    wControlResult = null;
    wDeltaResult = Int32.MaxValue;
    J = wParent.ControlCount - 1;
    for (I = 0; I <= J; I++)
    {
      wControl = wParent.get_Controls(I);
      if ((!Equals(ACurrent, wControl)) && (!string.IsNullOrEmpty(wControl.Name)))
      {
        wRect = wControl.BoundsRect;
        // wChkPoint1 is the candidate's centre offset, whose sign tells the side. wChkPoint2 holds
        // the gaps between the two bounds ranges on each axis, 0 where they overlap.
        wChkPoint1.X = (wRect.Left + wRect.Right) / 2 - pt.X;
        wChkPoint1.Y = (wRect.Top + wRect.Bottom) / 2 - pt.Y;
        wChkPoint2.X = TITEFormDesigner.RangeDistance(rt.Left, rt.Right, wRect.Left, wRect.Right);
        wChkPoint2.Y = TITEFormDesigner.RangeDistance(rt.Top, rt.Bottom, wRect.Top, wRect.Bottom);
        System.Boolean wMatch = false;
        // Horizontal directions (0 and 2) need the horizontal gap to be at least the vertical one.
        // Vertical directions (1 and 3) need the reverse. This keeps diagonal controls with the
        // axis they are mostly along.
        switch (AGrabMove.Direction)
        {
          case 0 : 
            wMatch = (wChkPoint1.X < 0) && ((wChkPoint2.X) >= (wChkPoint2.Y));
            break;
          case 1 : 
            wMatch = (wChkPoint1.Y < 0) && ((wChkPoint2.X) <= (wChkPoint2.Y));
            break;
          case 2 : 
            wMatch = (wChkPoint1.X > 0) && ((wChkPoint2.X) >= (wChkPoint2.Y));
            break;
          case 3 : 
            wMatch = (wChkPoint1.Y > 0) && ((wChkPoint2.X) <= (wChkPoint2.Y));
            break;
        }
        if (wMatch)
        {
          // The gap along the movement axis is replaced by the distance from the current centre to
          // the candidate's range. Example: current x 0..20 (centre 10), candidate x 30..50 to the
          // right, rows overlapping: the X gap becomes 30 - 10 = 20 and the Y gap stays 0, so the
          // score is 400.
          if (((AGrabMove.Direction) & 1) != 0)
            wChkPoint2.Y = TITEFormDesigner.RangeDistance(wRect.Top, wRect.Bottom, pt.Y, pt.Y);
          else
            wChkPoint2.X = TITEFormDesigner.RangeDistance(wRect.Left, wRect.Right, pt.X, pt.X);
          // Squared distance. Only a strictly smaller score replaces the best, so on ties the
          // earlier control in the Controls list wins.
          wDelta = wChkPoint2.X * wChkPoint2.X + wChkPoint2.Y * wChkPoint2.Y;
          if (wDelta < wDeltaResult)
          {
            wControlResult = wControl;
            wDeltaResult = wDelta;
          }
        }
      }
    }
    if (wControlResult != null)
      AConstructor.grabHandles.Selection = wControlResult;
  }

  /// <summary>
  /// Gap between ranges A..B and C..D, 0 when they touch or overlap. For A=0, B=10, C=15, D=20: D
  /// is not below A, and C exceeds B, so the result is 15 - 10 = 5.
  /// </summary>
  private static System.Int32 RangeDistance ([In] System.Int32 A, System.Int32 B, System.Int32 C, System.Int32 D)
  {
    if (D < A)
      return A - D;
    else
      if (C > B)
        return C - B;
      else
        return 0;
  }

  /// <summary>
  /// Keyboard navigation for the design form, called from IsDesignMsg for key-down messages sent to
  /// the form itself.
  /// </summary>
  private static void HandleKeyDown ([In] TITEFormDesigner AConstructor, Elrevia.Vcl.Messages.TWMKey AKey)
  {
    System.UInt16 wCharCode;
    wCharCode = AKey.CharCode;
    switch (wCharCode)
    {
      case Elrevia.Vcl.Windows.Unit.VK_TAB : 
        // Shift+Tab walks backwards without descending from the current control. Tab walks
        // forwards and may enter the selected control's children.
        if ((((int)Elrevia.Vcl.Forms.Unit.KeyboardStateToShiftState()) & (int)(TShiftState.ssShift)) != 0)
          TITEFormDesigner.SelectPrevious(AConstructor, AConstructor.grabHandles.Selection, false);
        else
          TITEFormDesigner.SelectNext(AConstructor, AConstructor.grabHandles.Selection, true);
        break;
      // Escape climbs one level: from a direct child of the form it clears the selection, and
      // otherwise it selects the parent.
      case Elrevia.Vcl.Windows.Unit.VK_ESCAPE : 
        if (AConstructor.grabHandles.Selection == null)
          break;
        if (Equals(AConstructor.grabHandles.Selection.Parent, AConstructor.designForm))
          AConstructor.grabHandles.Selection = null;
        else
          AConstructor.grabHandles.Selection = AConstructor.grabHandles.Selection.Parent;
        break;
      case Elrevia.Vcl.Windows.Unit.VK_LEFT : 
      case Elrevia.Vcl.Windows.Unit.VK_UP : 
      case Elrevia.Vcl.Windows.Unit.VK_RIGHT : 
      case Elrevia.Vcl.Windows.Unit.VK_DOWN : 
        // The four arrow virtual-key codes are consecutive, so subtracting VK_LEFT gives 0 to 3 in
        // the order left, up, right, down. This matches the cases in SelectNeighbour.
        if (AConstructor.grabHandles.Selection != null)
          TITEFormDesigner.HandleArrowKey(AConstructor, AKey.CharCode - Elrevia.Vcl.Windows.Unit.VK_LEFT, Elrevia.Vcl.Forms.Unit.KeyboardStateToShiftState());
        break;
    }
  }
}
}  // namespace ITEDotNetNFMDesigner

#pragma warning restore 3002
#pragma warning restore 1591
