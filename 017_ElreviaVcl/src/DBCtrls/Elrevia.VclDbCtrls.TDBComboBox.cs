/*
 * Shows one dataset field in a combo box and writes the user's choice back to that field. The
 * constructor creates the TFieldDataLink in dataLink and wires three callbacks: DataChange copies
 * the field's text into the control through SetComboText, UpdateData copies GetComboText back into
 * the field, and EditingChange switches the edit box's read-only state. Keyboard, mouse and
 * command handlers call dataLink.Edit first and drop the input when that call returns false.
 * WMPaint draws the field's value through the separate paintControl window when the control is
 * painted as a copy. Destroy frees paintControl and dataLink, which both live as long as the
 * control.
 */
namespace Elrevia.Vcl.DBCtrls
{
  using System;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Security.Permissions;
  using Elrevia.Delphi;
  using Elrevia.Delphi.System;
  using Elrevia.Vcl.Classes;
  using Elrevia.Vcl.Controls;
  using Elrevia.Vcl.Db;
  using Elrevia.Vcl.Graphics;
  using Elrevia.Vcl.Menus;
  using Elrevia.Vcl.Messages;
  using Elrevia.Vcl.Types;
  using Elrevia.Vcl.StdCtrls;
  using Elrevia.Vcl.Windows;
  
  public partial class TDBComboBox : TCustomComboBox, IDataControl
  {
    /// <summary>
    /// Shown in the designer; the get and set both go through dataLink, so the combo box holds no
    /// data source of its own.
    /// </summary>
    [BrowsableAttribute(true)]
    public TDataSource DataSource
    {
      get
      {
        return this.GetDataSource();
      }

      set
      {
        this.SetDataSource(value);
      }
    }
    
    /// <summary>
    /// The field that dataLink currently resolves, or null when no field is bound; it is read-only
    /// here.
    /// </summary>
    [BrowsableAttribute(false)]
    public TField Field
    {
      get
      {
        return this.GetField();
      }
    }
    
    /// <summary>
    /// Passes the text straight to the base class; setting it does not write to the field, which
    /// happens only through UpdateData.
    /// </summary>
    [BrowsableAttribute(false)]
    public string Text
    {
      [return: TCaption]
      get
      {
        return base.Text;
      }
      
      [param: In]
      [param: TCaption]
      set
      {
        base.Text = value;
      }
    }
    
    /// <summary>
    /// Changing the style goes through the base class, which calls the SetStyle override below,
    /// where a fixed data source can reject csSimple.
    /// </summary>
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public new TComboBoxStyle Style
    {
      get
      {
        return base.Style;
      }
      
      set
      {
        base.Style = value;
      }
    }
    
    public TAnchors Anchors
    {
      get
      {
        return base.Anchors;
      }
      
      set
      {
        base.Anchors = value;
      }
    }
    
    /// <summary>
    /// Forwards the streaming check to the base class unchanged; the other stored_ methods in this
    /// class do the same for their properties.
    /// </summary>
    public bool stored_Anchors()
    {
      return base.stored_Anchors();
    }
    
    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool AutoComplete
    {
      get
      {
        return base.AutoComplete;
      }
      
      set
      {
        base.AutoComplete = value;
      }
    }
    
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public new bool AutoDropDown
    {
      get
      {
        return base.AutoDropDown;
      }
      
      set
      {
        base.AutoDropDown = value;
      }
    }
    
    [DefaultValueAttribute((short)15)]
    [BrowsableAttribute(true)]
    public TBevelEdges BevelEdges
    {
      get
      {
        return base.BevelEdges;
      }
      
      [param: In]
      set
      {
        base.BevelEdges = value;
      }
    }
    
    [DefaultValueAttribute((short)2)]
    [BrowsableAttribute(true)]
    public new TBevelCut BevelInner
    {
      get
      {
        return base.BevelInner;
      }
      
      [param: In]
      set
      {
        base.BevelInner = value;
      }
    }
    
    [DefaultValueAttribute((short)1)]
    [BrowsableAttribute(true)]
    public new TBevelCut BevelOuter
    {
      get
      {
        return base.BevelOuter;
      }
      
      [param: In]
      set
      {
        base.BevelOuter = value;
      }
    }
    
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public new TBevelKind BevelKind
    {
      get
      {
        return base.BevelKind;
      }
      
      [param: In]
      set
      {
        base.BevelKind = value;
      }
    }
    
    [DefaultValueAttribute(1)]
    [BrowsableAttribute(true)]
    public new TBevelWidth BevelWidth
    {
      get
      {
        return base.BevelWidth;
      }
      
      [param: In]
      set
      {
        base.BevelWidth = value;
      }
    }
    
    public TBiDiMode BiDiMode
    {
      get
      {
        return base.BiDiMode;
      }
      
      set
      {
        base.BiDiMode = value;
      }
    }
    
    public bool stored_BiDiMode()
    {
      return base.stored_BiDiMode();
    }
    
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public new TEditCharCase CharCase
    {
      get
      {
        return base.CharCase;
      }
      
      set
      {
        base.CharCase = value;
      }
    }
    
    public TColor Color
    {
      get
      {
        return base.Color;
      }
      
      set
      {
        base.Color = value;
      }
    }
    
    public bool stored_Color()
    {
      return base.stored_Color();
    }
    
    [BrowsableAttribute(true)]
    public new TSizeConstraints Constraints
    {
      get
      {
        return base.Constraints;
      }
      
      [param: In]
      set
      {
        base.Constraints = value;
      }
    }
    
    public bool Ctl3D
    {
      get
      {
        return base.Ctl3D;
      }
      
      set
      {
        base.Ctl3D = value;
      }
    }
    
    public bool stored_Ctl3D()
    {
      return base.stored_Ctl3D();
    }
    
    /// <summary>
    /// The field name is kept by dataLink, which resolves it against the data source into the Field
    /// property.
    /// </summary>
    [BrowsableAttribute(true)]
    public string DataField
    {
      get
      {
        return this.GetDataField();
      }
      
      [param: In]
      set
      {
        this.SetDataField(value);
      }
    }
    
    [DefaultValueAttribute((short)(-12))]
    [BrowsableAttribute(true)]
    public TCursor DragCursor
    {
      get
      {
        return base.DragCursor;
      }
      
      set
      {
        base.DragCursor = value;
      }
    }
    
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public new TDragKind DragKind
    {
      get
      {
        return base.DragKind;
      }
      
      set
      {
        base.DragKind = value;
      }
    }
    
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public TDragMode DragMode
    {
      get
      {
        return base.DragMode;
      }
      
      set
      {
        base.DragMode = value;
      }
    }
    
    [DefaultValueAttribute(8)]
    [BrowsableAttribute(true)]
    public new int DropDownCount
    {
      get
      {
        return base.DropDownCount;
      }
      
      [param: In]
      set
      {
        base.DropDownCount = value;
      }
    }
    
    public new bool Enabled
    {
      get
      {
        return base.Enabled;
      }
      
      set
      {
        base.Enabled = value;
      }
    }
    
    public bool stored_Enabled()
    {
      return base.stored_Enabled();
    }
    
    public new TFont Font
    {
      get
      {
        return base.Font;
      }
      
      set
      {
        base.Font = value;
      }
    }
    
    public bool stored_Font()
    {
      return base.stored_Font();
    }
    
    [DefaultValueAttribute((short)3)]
    [BrowsableAttribute(true)]
    public new TImeMode ImeMode
    {
      get
      {
        return base.ImeMode;
      }
      
      set
      {
        base.ImeMode = value;
      }
    }
    
    [TImeName]
    [BrowsableAttribute(true)]
    public new string ImeName
    {
      [return: TImeName]
      get
      {
        return base.ImeName;
      }
      
      [param: TImeName]
      set
      {
        base.ImeName = value;
      }
    }
    
    [BrowsableAttribute(true)]
    public int ItemHeight
    {
      get
      {
        return base.ItemHeight;
      }
      
      set
      {
        base.ItemHeight = value;
      }
    }
    
    /// <summary>
    /// The setter goes through SetItems rather than the base property, so the displayed selection
    /// is refreshed from the field after the list changes.
    /// </summary>
    [BrowsableAttribute(true)]
    public new TStrings Items
    {
      get
      {
        return base.Items;
      }
      
      [param: In]
      set
      {
        this.SetItems(value);
      }
    }
    
    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool ParentBiDiMode
    {
      get
      {
        return base.ParentBiDiMode;
      }
      
      set
      {
        base.ParentBiDiMode = value;
      }
    }
    
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public new bool ParentColor
    {
      get
      {
        return base.ParentColor;
      }
      
      set
      {
        base.ParentColor = value;
      }
    }
    
    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool ParentCtl3D
    {
      get
      {
        return base.ParentCtl3D;
      }
      
      set
      {
        base.ParentCtl3D = value;
      }
    }
    
    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool ParentFont
    {
      get
      {
        return base.ParentFont;
      }
      
      set
      {
        base.ParentFont = value;
      }
    }
    
    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool ParentShowHint
    {
      get
      {
        return base.ParentShowHint;
      }
      
      set
      {
        base.ParentShowHint = value;
      }
    }
    
    [BrowsableAttribute(true)]
    public new TPopupMenu PopupMenu
    {
      get
      {
        return base.PopupMenu;
      }
      
      set
      {
        base.PopupMenu = value;
      }
    }
    
    /// <summary>
    /// Read-only state belongs to dataLink, so it governs whether the link can enter edit mode
    /// rather than the window style alone.
    /// </summary>
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public bool ReadOnly
    {
      get
      {
        return this.GetReadOnly();
      }
      
      set
      {
        this.SetReadOnly(value);
      }
    }
    
    public bool ShowHint
    {
      get
      {
        return base.ShowHint;
      }
      
      set
      {
        base.ShowHint = value;
      }
    }
    
    public bool stored_ShowHint()
    {
      return base.stored_ShowHint();
    }
    
    [DefaultValueAttribute((short)0)]
    [BrowsableAttribute(true)]
    public new bool Sorted
    {
      get
      {
        return base.Sorted;
      }
      
      set
      {
        base.Sorted = value;
      }
    }
    
    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public new TTabOrder TabOrder
    {
      get
      {
        return base.TabOrder;
      }
      
      set
      {
        base.TabOrder = value;
      }
    }
    
    [DefaultValueAttribute((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool TabStop
    {
      get
      {
        return base.TabStop;
      }
      
      set
      {
        base.TabStop = value;
      }
    }
    
    public new bool Visible
    {
      get
      {
        return base.Visible;
      }
      
      set
      {
        base.Visible = value;
      }
    }
    
    public bool stored_Visible()
    {
      return base.stored_Visible();
    }
    
    /// <summary>
    /// Each event accessor is marked Synchronized, so get and set lock on the instance while they
    /// read or replace the handler.
    /// </summary>
    public new TNotifyEvent OnChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnChange;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnChange = value;
      }
    }
    
    public new TNotifyEvent OnClick
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnClick;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnClick = value;
      }
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public bool stored_OnClick()
    {
      return base.stored_OnClick();
    }
    
    public new TContextPopupEvent OnContextPopup
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnContextPopup;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnContextPopup = value;
      }
    }
    
    public new TNotifyEvent OnDblClick
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnDblClick;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnDblClick = value;
      }
    }
    
    public new TDragDropEvent OnDragDrop
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnDragDrop;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnDragDrop = value;
      }
    }
    
    public new TDragOverEvent OnDragOver
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnDragOver;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnDragOver = value;
      }
    }
    
    public new TDrawItemEvent OnDrawItem
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnDrawItem;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnDrawItem = value;
      }
    }
    
    public new TNotifyEvent OnDropDown
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnDropDown;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnDropDown = value;
      }
    }
    
    public new TEndDragEvent OnEndDock
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnEndDock;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnEndDock = value;
      }
    }
    
    public new TEndDragEvent OnEndDrag
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnEndDrag;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnEndDrag = value;
      }
    }
    
    public new TNotifyEvent OnEnter
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnEnter;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnEnter = value;
      }
    }
    
    public new TNotifyEvent OnExit
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnExit;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnExit = value;
      }
    }
    
    public new TKeyEvent OnKeyDown
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnKeyDown;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnKeyDown = value;
      }
    }
    
    public new TKeyPressEvent OnKeyPress
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnKeyPress;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnKeyPress = value;
      }
    }
    
    public new TKeyEvent OnKeyUp
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnKeyUp;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnKeyUp = value;
      }
    }
    
    public new TMeasureItemEvent OnMeasureItem
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnMeasureItem;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnMeasureItem = value;
      }
    }
    
    public new TStartDockEvent OnStartDock
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnStartDock;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnStartDock = value;
      }
    }
    
    public new TStartDragEvent OnStartDrag
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      get
      {
        return base.OnStartDrag;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      set
      {
        base.OnStartDrag = value;
      }
    }
    
    /// <summary>
    /// Created in the constructor and freed in Destroy; Notification, SetStyle, ExecuteAction and
    /// UpdateAction test it for null because they can run outside that span.
    /// </summary>
    internal TFieldDataLink dataLink;
    /// <summary>
    /// Hidden window used only by WMPaint to draw the field value when the control is painted as a
    /// copy; its handle is discarded on some messages in WndProc.
    /// </summary>
    internal TPaintControl paintControl;
    
    /// <summary>
    /// Refreshes the display from the field, unless the list is dropped down in a style other than
    /// csSimple, so an open list is not changed while the user picks from it. With no field bound,
    /// the control shows its Name at design time and an empty string at run time.
    /// </summary>
    internal void DataChange(Object Sender)
    {
      TComboBoxStyle comboBoxStyle = Style;
      if (((comboBoxStyle == TComboBoxStyle.@csSimple) || (!DroppedDown)))
      {
        if ((dataLink.Field != ((TField)(null))))
        {
          SetComboText(dataLink.Field.Text);
        }
        else
          if (((TComponentHelper.get_ComponentState(this) & TComponentState.@csDesigning) != ((TComponentState)(0))))
          {
            SetComboText(Name);
          }
          else
          {
            SetComboText("");
          }
        
      }
    }
    
    /// <summary>
    /// Called by dataLink when its editing state changes, so that the edit box becomes writable
    /// only while the dataset is in edit mode.
    /// </summary>
    internal void EditingChange(Object Sender)
    {
      SetEditReadOnly();
    }
    
    /// <summary>
    /// For styles that compare below csDropDownList, the typed text is the value. For the other
    /// styles only a selected item counts: ItemIndex -1 yields an empty string, and ItemIndex 2
    /// yields Items[2].
    /// </summary>
    internal string GetComboText()
    {
      int index;
      string result;
      TComboBoxStyle comboBoxStyle = Style;
      if (comboBoxStyle < TComboBoxStyle.@csDropDownList)
      {
        result = ((string)(Text));
      }
      else
      {
        index = ItemIndex;
        if ((index < 0))
        {
          result = "";
        }
        else
        {
          result = ((string)(Items.get_Strings(index)));
        }
        
      }
      
      return result;
    }
    
    internal string GetDataField()
    {
      return dataLink.FieldName;
    }
    
    internal TDataSource GetDataSource()
    {
      return dataLink.DataSource;
    }
    
    internal TField GetField()
    {
      return dataLink.Field;
    }
    
    internal bool GetReadOnly()
    {
      return dataLink.ReadOnly;
    }
    
    /// <summary>
    /// Does nothing when the helper comparison of Value with GetComboText() returns 0, which avoids
    /// needless selection changes and repaints.
    /// </summary>
    internal void SetComboText(
      [In] string Value)
    {
      int index;
      bool changing;
      if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, GetComboText()) != ((int)(0))))
      {
        TComboBoxStyle comboBoxStyle = Style;
        // Every style except csDropDown first tries to select a matching item. A csDropDown
        // control skips this and only sets Text below.
        if (comboBoxStyle != TComboBoxStyle.@csDropDown)
        {
          // A csSimple control skips the paired messages below, and so does a control with no
          // window handle yet, because there is no window to send them to.
          if ((Style == TComboBoxStyle.@csSimple))
          {
            changing = false;
          }
          else
          {
            changing = HandleAllocated();
          }
          
          if (changing)
          {
            // This message, sent with 0 here and with 1 in the finally block, brackets the
            // ItemIndex change; the finally block makes sure the second one is sent and the
            // control is invalidated even if the assignment throws.
            Elrevia.Vcl.Windows.Unit.SendMessage(Handle, 11, 0, 0);
          }
          try
          {
            // An empty value clears the selection instead of searching Items for an empty entry.
            if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, "") == ((int)(0))))
            {
              index = -1;
            }
            else
            {
              index = Items.IndexOf(Value);
            }
            
            ItemIndex = index;
          }
          finally
          {
            if (changing)
            {
              Elrevia.Vcl.Windows.Unit.SendMessage(Handle, 11, 1, 0);
              Invalidate();
            }
          }
          // A match ends the work. With no match, for example "Blue" not in Items, ItemIndex is
          // now -1 and the method goes on to the Text branch.
          if ((index >= 0))
          {
            return;
          }
        }
        TComboBoxStyle comboBoxStyle0 = Style;
        // Styles that compare below csDropDownList can show text that is not in the list, so an
        // unmatched value is written as free text; the other styles are left with no selection.
        if (comboBoxStyle0 < TComboBoxStyle.@csDropDownList)
        {
          Text = Value;
        }
      }
    }
    
    internal void SetDataField(
      [In] string Value)
    {
      dataLink.FieldName = Value;
    }
    
    internal void SetDataSource(
      TDataSource Value)
    {
      // The link's data source is changed unless it is fixed and the component is still loading; a
      // fixed source is not overwritten while the component is being loaded.
      if ((!dataLink.DataSourceFixed || (TComponentHelper.get_ComponentState(this) & TComponentState.@csLoading) == ((TComponentState)(0))))
      {
        dataLink.DataSource = Value;
      }
      // Registers for a free notification even when the assignment above was skipped, so
      // Notification can clear the reference if that data source is removed.
      if(Value!=null)
        Value.FreeNotification(this);
    }
    
    internal void SetEditReadOnly()
    {
      TComboBoxStyle comboBoxStyle = Style;
      // Only styles that compare below csDropDownList have a separate edit window whose read-only
      // state matters, and the message needs an allocated handle; CreateWnd calls this again once
      // the window exists.
      if ((comboBoxStyle < TComboBoxStyle.@csDropDownList))
      {
        if ((HandleAllocated()))
        {
          // Sends 1 while the link is not editing and 0 while it is, so typing is possible only
          // after dataLink has entered edit mode.
          Elrevia.Vcl.Windows.Unit.SendMessage(EditHandle, 207, (!dataLink.Editing ? 1 : 0), 0);
        }
      }
    }
    
    internal void SetReadOnly(
      bool Value)
    {
      dataLink.ReadOnly = Value;
    }
    
    /// <summary>
    /// Called by dataLink when the record is posted; it reads dataLink.Field with no null check and
    /// stores the combo's current text as the field's text.
    /// </summary>
    internal void UpdateData(System.Object Sender)
    {
      dataLink.Field.Text = GetComboText();
    }
    
    [MessageMethodAttribute(45082)]
    public virtual void CMEnter(
      ref TWMNoParams Message)
    {
      base.CMEnter(
        ref Message);
      // Only with a Far East locale, and only if the field can be modified, the edit window is
      // made writable as soon as focus arrives, ahead of any edit mode, by sending the value
      // SetEditReadOnly uses while editing.
      if ((Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast == ((bool)(true))))
      {
        if (((dataLink.CanModify == ((bool)(true)))))
        {
          Elrevia.Vcl.Windows.Unit.SendMessage(EditHandle, 207, 0, 0);
        }
      }
    }
    
    [MessageMethodAttribute(45083)]
    public virtual void CMExit(
      ref TWMNoParams Message)
    {
      // When the control loses focus, pending text is posted to the record before the base exit
      // handling runs.
      try
      {
        dataLink.UpdateRecord();
      }
      catch (Exception ex)
      {
        // A non-exception object thrown from other code arrives wrapped, so the wrapped object is
        // unpacked before it is stored in the helper's static field.
        object exceptionObject = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
        Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = exceptionObject;
        // Selects the text and takes focus back before rethrowing, so the user stays on the
        // rejected value and base.CMExit is never reached.
        SelectAll();
        SetFocus();
        throw;
      }
      
      base.CMExit(
        ref Message);
    }
    
    [MessageMethodAttribute(15)]
    public virtual void WMPaint(
      ref TWMPaint Message)
    {
      // In the copy-paint state the control does not draw its own window; it loads the field's
      // text into paintControl and draws that onto the DC in the message.
      if ((ControlState & TControlState.@csPaintCopy) == TControlState.@csPaintCopy)
      {
        string s;
        if ((dataLink.Field != ((TField)(null))))
        {
          s = dataLink.Field.Text;
        }
        else
        {
          s = "";
        }
        
        TComboBoxStyle comboBoxStyle = Style;
        // A drop-down style combo can hold free text, so the text is written straight into the
        // paint window. The message sent with 1 is forwarded to the child window with the same DC.
        if ((comboBoxStyle == TComboBoxStyle.@csDropDown))
        {
          Elrevia.Vcl.Messages.Unit.SendTextMessage(paintControl.Handle, 12, 0, s);
          Elrevia.Vcl.Windows.Unit.SendMessage(paintControl.Handle, 15, (int)Message.DC, 0);
          uint wnd;
          // Finds a child window of paintControl. If there is one, it is painted into the same DC
          // as well.
          wnd = Elrevia.Vcl.Windows.Unit.GetWindow(paintControl.Handle, 5);
          if ((wnd != 0))
          {
            TRect r;
            Elrevia.Vcl.Windows.Unit.GetClientRect(wnd, out r);
            TPoint[] topLeft = new TPoint[1];
            topLeft[0] = r.TopLeft;
            // Converts the child's client origin into paintControl coordinates. Shifting the DC
            // origin by that offset and clipping the DC to the child's width and height makes the
            // child draw at its own place inside the shared DC.
            Elrevia.Vcl.Windows.Unit.MapWindowPoints(wnd, paintControl.Handle, topLeft, 1);
            TPoint p;
            Elrevia.Vcl.Windows.Unit.GetWindowOrgEx(Message.DC, out p);
            Elrevia.Vcl.Windows.Unit.SetWindowOrgEx(Message.DC, ((int)(p.X - topLeft[0].X)), ((int)(p.Y - topLeft[0].Y)), IntPtr.Zero);
            Elrevia.Vcl.Windows.Unit.IntersectClipRect(Message.DC, 0, 0, ((int)(r.Right - r.Left)), ((int)(r.Bottom - r.Top)));
            Elrevia.Vcl.Windows.Unit.SendMessage(wnd, 15, (int)Message.DC, 0);
          }
        }
        else
        {
          // For list styles the hidden combo is emptied, and the field text is added and selected
          // only when Items contains it. With s "Blue" absent from Items, the copy is painted with
          // nothing selected.
          Elrevia.Vcl.Windows.Unit.SendMessage(paintControl.Handle, 331, 0, 0);
          if ((Items.IndexOf(s) != -1))
          {
            Elrevia.Vcl.Messages.Unit.SendTextMessage(paintControl.Handle, 323, 0, s);
            Elrevia.Vcl.Windows.Unit.SendMessage(paintControl.Handle, 334, 0, 0);
          }
          Elrevia.Vcl.Windows.Unit.SendMessage(paintControl.Handle, 15, (int)Message.DC, 0);
        }
      }
      else
      {
        // Normal painting, used whenever the control is not in the copy-paint state.
        base.WMPaint(
          ref Message);
      }
      
    }
    
    /// <summary>
    /// The same link is reached through IDataControl by the explicit implementation below.
    /// </summary>
    protected internal TDataLink GetDataLink()
    {
      return dataLink;
    }
    
    TDataLink IDataControl.GetDataLink()
    {
      return this.GetDataLink();
    }

    /// <summary>
    /// Edit is called before the base handler so that OnChange code sees the dataset in edit mode;
    /// Modified afterwards flags the link so UpdateData runs when the record is posted.
    /// </summary>
    protected internal override void Change()
    {
      dataLink.Edit();
      base.Change();
      dataLink.Modified();
    }
    
    /// <summary>
    /// Selecting an item follows the same Edit, base, Modified order as Change.
    /// </summary>
    protected internal override void Click()
    {
      dataLink.Edit();
      base.Click();
      dataLink.Modified();
    }
    
    protected internal override void ComboWndProc(
      ref TMessage Message,
      [param: Elrevia.Vcl.Windows.HWND] uint ComboWnd,
      nint ComboProc)
    {
      // At run time, this message on a csSimple control is dropped when it comes from a window
      // other than the edit box and dataLink cannot enter edit mode. Edit is called last, so the
      // other conditions are checked before the dataset is asked to change state.
      if ((((TComponentHelper.get_ComponentState(this) & TComponentState.@csDesigning) == ((TComponentState)(0))) && (Message.Msg == 513) && Style == TComboBoxStyle.@csSimple && ComboWnd != EditHandle && dataLink.Edit() != true))
      {
        return;
      }
      
      base.ComboWndProc(
        ref Message,
        ComboWnd,
        ComboProc);
    }
    
    protected internal override void CreateWnd()
    {
      base.CreateWnd();
      // The edit window exists only after base.CreateWnd, so its read-only state is applied again
      // each time the window is created.
      SetEditReadOnly();
    }
    
    /// <summary>
    /// Only calls the base class; dropping the list does not start editing here.
    /// </summary>
    protected internal override void DropDown()
    {
      base.DropDown();
    }
    
    protected internal override void KeyDown(
      ref ushort Key,
      TShiftState Shift)
    {
      base.KeyDown(
        ref Key,
        Shift);
      // For codes 8 and 32 to 255, editing is attempted after the base handling. If it fails,
      // codes 38 and 40 are zeroed, which blocks those keys.
      if ((((Key == ((ushort)8)) || (((Key >= ((ushort)32)) && (Key < ((ushort)256)))))))
      {
        if ((dataLink.Edit() != true))
        {
          if (Key == ((ushort)38) || Key == ((ushort)40))
          {
            Key = ((ushort)0);
          }
        }
      }
    }
    
    protected internal override void KeyPress(
      ref char Key)
    {
      base.KeyPress(
        ref Key);
      // A printable character that the bound field rejects is turned into a null character with a
      // beep, so it is never inserted and the branches below treat it as a non-editing key.
      if ((Key >= ((char)32) && (dataLink.Field != ((TField)(null))) && (dataLink.Field.IsValidChar(Key) != ((bool)(true)))))
      {
        Elrevia.Vcl.Windows.Unit.MessageBeep(0);
        Key = '\0';
      }
      // Codes 8, 22 and 24 start editing just as printable characters do. Code 27 instead calls
      // dataLink.Reset and selects all the text.
      if (((Key == ((char)8)) || (Key == ((char)22)) || (Key == ((char)24))))
      {
        dataLink.Edit();
      }
      else if ((Key == ((char)27)))
      {
        dataLink.Reset();
        SelectAll();
      }
      else if ((Key >= ((char)32)))
      {
        dataLink.Edit();
      }
    }
    
    protected internal override void Loaded()
    {
      base.Loaded();
      // In the designer the control is refreshed once loading has finished, so it shows its Name
      // or the field text instead of the streamed text.
      if ((((TComponentHelper.get_ComponentState(this) & TComponentState.@csDesigning) != ((TComponentState)(0)))))
      {
        DataChange(((System.Object)(this)));
      }
    }
    
    protected internal override void Notification(
      Component AComponent,
      TOperation Operation)
    {
      base.Notification(
        AComponent,
        Operation);
      // When the bound data source is being removed, the property is cleared through the setter;
      // the dataLink null check covers notifications that arrive after Destroy has freed the link.
      if (Operation == TOperation.@opRemove)
        if ((dataLink != ((TFieldDataLink)(null))) && object.Equals(
            AComponent, DataSource) == ((bool)(true)))
        {
          DataSource = ((TDataSource)(null));
        }
      
    }
    
    protected internal override void SetItems(
      [param: In] TStrings Value)
    {
      // After the list is replaced, DataChange selects the entry that matches the field again,
      // because the old ItemIndex may no longer point at the same string.
      base.SetItems(
        Value);
      DataChange(((System.Object)(this)));
    }
    
    protected internal override void SetStyle(
      TComboBoxStyle Value)
    {
      // Choosing csSimple while the link's data source is fixed raises a database error with a
      // resource string, and base.SetStyle is never reached, so the style does not change.
      if ((Value == TComboBoxStyle.@csSimple))
        if ((dataLink != ((TFieldDataLink)(null))) && (dataLink.DataSourceFixed == ((bool)(true))))
        {
          Elrevia.Vcl.Db.Unit.DatabaseError(((string)(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.VDBConsts.Unit), "Elrevia.Vcl.VDBConsts:SNotReplicatable"))), ((Component)(null)));
        }
      
      base.SetStyle(
        Value);
    }
    
    protected internal override void WndProc(
      ref TMessage Message)
    {
      TWMCommand notification;
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.@csDesigning) == ((TComponentState)(0)))
      {
        // All of the handling below is skipped in the designer; every message that is not returned
        // early still reaches base.WndProc.
        switch (Message.Msg)
        {
          case 273:
            notification = new TWMCommand(Message);
            // A command with notify code 1 that cannot start editing is swallowed. Except in
            // csSimple style, message 335 is posted with WParam 0; when it arrives, the case below
            // calls DataChange if the link is not editing, which puts back the field's text.
            if ((notification.NotifyCode == 1) && !dataLink.Edit())
            {
              if (Style != TComboBoxStyle.@csSimple)
              {
                Elrevia.Vcl.Windows.Unit.PostMessage(Handle, 335, 0, 0);
              }
              return;
            }
            break;
          case 1:
          case 71:
          case 45070:
            // These messages discard paintControl's window handle.
            paintControl.DestroyHandle();
            break;
          case 335:
            // Message 335 with a nonzero WParam starts editing before the base class handles it.
            if (Message.WParam != 0)
            {
              dataLink.Edit();
            }
            else
            {
              if (!(dataLink.Editing))
              {
                DataChange(((System.Object)(this)));
              }
            }
            break;
        }
      }
      base.WndProc(
        ref Message);
    }
    
    public TDBComboBox(
      Component AOwner)
      : base(AOwner)
    {
      // The control is marked replicatable, which makes it eligible for the copy-paint path in
      // WMPaint.
      ControlStyle = ControlStyle|TControlStyle.@csReplicatable;
      dataLink = new TFieldDataLink();
      dataLink.Control = this;
      // The three callbacks are attached before paintControl is created. Until a data source and
      // field are set, DataChange shows the Name at design time and an empty string at run time.
      dataLink.set_OnDataChange(new TNotifyEvent(DataChange));
      dataLink.set_OnUpdateData(new TNotifyEvent(UpdateData));
      dataLink.set_OnEditingChange(new TNotifyEvent(EditingChange));
      paintControl = new TPaintControl(
        this,
        "COMBOBOX");
    }
    
    public override void Destroy()
    {
      // Disposed_ makes a second call do nothing. FreeAndNil takes an object by reference, so each
      // member is copied into an object local and the cleared result is cast back, leaving both
      // members null before base.Destroy runs.
      if ((Disposed_ == ((bool)(false))))
      {
        object paintObject;
        paintObject = (object)(paintControl);
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(
          ref paintObject);
        paintControl = (TPaintControl)(paintObject);
        object linkObject;
        linkObject = (object)(dataLink);
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(
          ref linkObject);
        dataLink = (TFieldDataLink)(linkObject);
        base.Destroy();
        Disposed_ = true;
      }
    }
    
    public override bool ExecuteAction(
      TBasicAction Action)
    {
      bool result;
      // The action counts as handled if the base class handles it. Otherwise dataLink is asked,
      // but only when it still exists.
      if (((base.ExecuteAction(
        Action) != ((bool)(true))) && ((dataLink == ((TFieldDataLink)(null)))
             || (dataLink.ExecuteAction(
                Action) != ((bool)(true))))))
      {
        result = false;
      }
      else
      {
        result = true;
      }
      
      return result;
    }
    
    public override bool UpdateAction(
      TBasicAction Action)
    {
      bool result;
      // Follows the same rule as ExecuteAction: base first, then dataLink when it is not null.
      if (((base.UpdateAction(
        Action) != ((bool)(true))) && ((dataLink == ((TFieldDataLink)(null)))
             || (dataLink.UpdateAction(
                Action) != ((bool)(true))))))
      {
        result = false;
      }
      else
      {
        result = true;
      }
      
      return result;
    }
    
    public override bool UseRightToLeftAlignment()
    {
      // Alignment is decided by the helper from this control together with the bound field, rather
      // than by the base control's bidi mode alone.
      return ((bool)(Unit.DBUseRightToLeftAlignment(this, Field)));
    }
    
    static TDBComboBox()
    {
      // Forces the static constructor of Unit to run before this type is used, so that anything
      // Unit initializes is ready first.
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
  }
}
