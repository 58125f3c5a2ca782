/*
 * Holds the settings of one column in a data-bound grid: the bound field, appearance (color,
 * width, font, alignment), input options (IME mode and name, read-only, pick list, button style,
 * popup menu) and nesting state (visible, expanded). Color, width, font, alignment, IME mode, IME
 * name and read-only each have a bit in FAssignedValues. Their getters return the stored value
 * only while that bit is set, and otherwise fall back to a Default* method that reads the owning
 * grid or the bound field. The grid is reached through the owning collection, and the field is
 * looked up lazily from FFieldName in the grid's dataset. ParentColumn, Showing, Visible and Depth
 * scan earlier columns to follow nested fields, and changes are reported through Changed.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.DBGrids
{
   public partial class TColumn : Elrevia.Vcl.Classes.TCollectionItem
   {
      /// <summary>
      /// Cached bound field; stays null until GetField finds it by name or SetField assigns it.
      /// </summary>
      internal Elrevia.Vcl.Db.TField           FField;
      /// <summary>
      /// Name used to look up the field; SetField overwrites it with the field's FullName once a
      /// field is bound.
      /// </summary>
      internal System.String                   FFieldName;
      /// <summary>
      /// FColor, FWidth, FImeMode, FImeName, FAlignment and FReadOnly are returned by their getters
      /// only while the matching FAssignedValues bit is set; otherwise the Default* result is used.
      /// </summary>
      internal Elrevia.Vcl.Graphics.TColor     FColor;
      internal System.Int32                    FWidth;
      /// <summary>
      /// While cvFont is clear this font is copied back into line with DefaultFont by GetFont and
      /// RefreshDefaultFont; Dispose frees it.
      /// </summary>
      internal Elrevia.Vcl.Graphics.TFont      FFont;
      internal Elrevia.Vcl.Controls.TImeMode   FImeMode;
      internal System.String                   FImeName;
      /// <summary>
      /// Created on first read by GetPickList; freed by RestoreDefaults, by Dispose and when null
      /// is assigned.
      /// </summary>
      internal Elrevia.Vcl.Classes.TStrings    FPickList;
      internal Elrevia.Vcl.Menus.TPopupMenu    FPopupMenu;
      internal System.UInt32                   FDropDownRows;
      internal TColumnButtonStyle              FButtonStyle;
      internal Elrevia.Vcl.Classes.TAlignment  FAlignment;
      internal System.Boolean                  FReadOnly;
      /// <summary>
      /// Bit set of explicitly assigned properties; RestoreDefaults clears every bit at once.
      /// </summary>
      internal TColumnValues                   FAssignedValues;
      /// <summary>
      /// Raw flag; the Visible property also requires the parent column to be visible.
      /// </summary>
      internal System.Boolean                  FVisible;
      /// <summary>
      /// Raw flag; Expanded reports it only when the field is ADT or array.
      /// </summary>
      internal System.Boolean                  FExpanded;
      /// <summary>
      /// Chooses the branch taken in SetIndex and whether SetField resets defaults.
      /// </summary>
      internal System.Boolean                  FStored;

      /// <summary>
      /// The signature matches TNotifyEvent and Sender is unused; after this runs the font counts
      /// as explicitly set, so GetFont and RefreshDefaultFont stop copying the grid font over it.
      /// </summary>
      internal void FontChanged( System.Object Sender)
      {
         unchecked
         {
            // The widening casts OR in the cvFont bit and leave the other bits as they were.
            FAssignedValues = (TColumnValues)(((System.UInt32)FAssignedValues) | ((System.UInt16)TColumnValues.cvFont));
            Title.RefreshDefaultFont ();
            Changed (false);
         }
      }

      /// <summary>
      /// With cvAlignment clear, a column bound to a right-justified field reports right-justified;
      /// with no field it reports left-justified.
      /// </summary>
      internal Elrevia.Vcl.Classes.TAlignment GetAlignment()
      {
         if ((FAssignedValues & TColumnValues.cvAlignment) != 0)
            return FAlignment;
         return DefaultAlignment ();
      }

      /// <summary>
      /// With cvColor clear the grid's Color is returned, or a fixed constant when the column has
      /// no grid.
      /// </summary>
      internal Elrevia.Vcl.Graphics.TColor GetColor()
      {
         if ((FAssignedValues & TColumnValues.cvColor) != 0)
            return FColor;
         return DefaultColor ();
      }
      /// <summary>
      /// A column on a plain field keeps FExpanded as stored but reports false, because Expandable
      /// requires an ADT or array field.
      /// </summary>
      internal System.Boolean GetExpanded()
      {
         return FExpanded && Expandable;
      }
      /// <summary>
      /// The field is resolved on demand. If the lookup finds nothing, FField stays null and the
      /// lookup runs again on the next call.
      /// </summary>
      internal Elrevia.Vcl.Db.TField GetField()
      {
         TCustomDBGrid Grid                  = null;
         System.String Name                  = null;

         Grid                                = GetGrid();
         if (FField == null)
               {
               if (((Name=FFieldName)!= null ) && (Name.Length > 0)   &&
                   (Grid != null ) &&
                   (Grid.DataLink.DataSet != null))
                  {
                  // The lookup runs only when the dataset is active or its DefaultFields flag is
                  // false.
                  if ((Grid.DataLink.DataSet.Active) || (!Grid.DataLink.DataSet.DefaultFields))
                     {
                     // SetField caches the result, registers the grid for free notification and
                     // replaces FFieldName with the field's FullName.
                     SetField (Grid.DataLink.DataSet.FindField (FieldName));
                     }
                  }
               }
         return FField;
      }
      /// <summary>
      /// The Handle comparison is a quick test for whether the copy already matches the grid font.
      /// </summary>
      internal Elrevia.Vcl.Graphics.TFont GetFont()
      {
         Elrevia.Vcl.Classes.TNotifyEvent Handler = null;

         if (((FAssignedValues & TColumnValues.cvFont) == 0) && (FFont.Handle != DefaultFont ().Handle))
            {
            // OnChange is detached during the copy and put back afterwards, so the copy is not
            // reported as a change to the font.
            Handler        = FFont.OnChange;
            FFont.OnChange = null;
            FFont.Assign (DefaultFont ());
            FFont.OnChange = Handler;
            }
         return FFont;
      }
      internal Elrevia.Vcl.Controls.TImeMode GetImeMode()
      {
         if ((FAssignedValues & TColumnValues.cvImeMode) != 0)
            return FImeMode;
         return DefaultImeMode ();
      }

      [return : Elrevia.Vcl.Controls.TImeName]
      internal System.String GetImeName()
      {
         if ((FAssignedValues & TColumnValues.cvImeName) !=  0)
            return FImeName;
         return DefaultImeName ();
      }

      /// <summary>
      /// Returns the nearest earlier column whose field is this field's ParentField, or null. For
      /// example, if a child column at index 1 has the field at index 0 as its parent, the scan
      /// checks index 0, finds the match and stops. A parent column placed after its child is never
      /// found.
      /// </summary>
      internal TColumn GetParentColumn()
      {
         TColumn                Column = null;
         Elrevia.Vcl.Db.TField  ColumnField = null;
         TColumn                Result = null;
         System.Int32           I                         ;

         Result                             = null;
         ColumnField                        = Field;
         if ((ColumnField != null) && (ColumnField.ParentField != null) && (Collection != null))
            {
            I                               = Index - 1;
            // The scan runs backwards from Index - 1 down to 0 and stops at the first match.
            if (I >= 0)
               do
                  {
                  Column                    = Collection.get_Items (I) as TColumn;
                  // Object.Equals also copes with a column whose Field is null.
                  if (System.Object.Equals (ColumnField.ParentField, Column.Field))
                     {
                     Result                 = Column;
                     break;
                     }
                  I--;
                  }
               while (I != -1);
            }
         return Result;
      }

      /// <summary>
      /// Lazy creation means PickList never returns null.
      /// </summary>
      internal Elrevia.Vcl.Classes.TStrings GetPickList()
      {
         if (FPickList == null)
            FPickList = new Elrevia.Vcl.Classes.TStringList ();
         return FPickList;
      }

      internal System.Boolean GetReadOnly()
      {
         if ((FAssignedValues & TColumnValues.cvReadOnly) != 0)
            return FReadOnly;
         return DefaultReadOnly ();
      }

      /// <summary>
      /// A column shows when it is visible, is not itself expanded and every ancestor is expanded.
      /// The loop climbs while the ancestor is expanded, so ending at null means the whole chain is
      /// expanded. A child of a collapsed parent stops at that parent, which is non-null, and so it
      /// does not show.
      /// </summary>
      internal System.Boolean GetShowing()
      {
         TColumn Column                ;

         if (!Expanded && Visible)
            {
            Column                      = this;
            do
               {
               Column                   = Column.ParentColumn;
               }
            while (Column?.Expanded == true);

            return Column == null;
            }
         return false;
      }

      /// <summary>
      /// Columns that are not showing report -1, whatever FWidth holds.
      /// </summary>
      internal System.Int32 GetWidth()
      {
         unchecked
         {
            if (Showing)
               {
               if ((FAssignedValues & TColumnValues.cvWidth) !=  0)
                  return FWidth;
               return DefaultWidth ();
               }
            else
               return -1;
         }
      }

      /// <summary>
      /// The check recurses up the chain through ParentColumn.Visible; a top-level column has a
      /// null parent, and null != false is true.
      /// </summary>
      internal System.Boolean GetVisible()
      {
         if (FVisible == true)
            {
            // Any hidden ancestor hides this column even when FVisible is true.
            return FVisible && (ParentColumn?.Visible != false);
            }
         return FVisible;
      }

      /// <summary>
      /// A value is written out only if it was assigned and differs from the current default; an
      /// alignment set explicitly to the field's own alignment is not stored.
      /// </summary>
      internal System.Boolean IsAlignmentStored()
      {
         unchecked
         {
            if ((FAssignedValues & TColumnValues.cvAlignment) ==  0 ||
                FAlignment == DefaultAlignment ())
               return false;
            else
               return true;
         }
      }
      internal System.Boolean IsColorStored()
      {
         unchecked
         {
            if (((FAssignedValues & TColumnValues.cvColor) == 0) ||
                (FColor == DefaultColor()))
               return false;
            else
               return true;
         }
      }

      /// <summary>
      /// Unlike the other Is*Stored checks, the font is stored whenever its bit is set, even if it
      /// equals the grid font.
      /// </summary>
      internal System.Boolean IsFontStored()
      {
         return (FAssignedValues & TColumnValues.cvFont) != 0;
      }
      internal System.Boolean IsImeModeStored()
      {
         unchecked
         {
            if ((FAssignedValues & TColumnValues.cvImeMode) == 0 ||
                (FImeMode == DefaultImeMode()))
               return false;
            else
               return true;
         }
      }

      /// <summary>
      /// Null and empty names compare as equal because both sides are mapped to "".
      /// </summary>
      internal System.Boolean IsImeNameStored()
      {
         unchecked
         {
            if ((FAssignedValues & TColumnValues.cvImeName) == 0 ||
                (System.String.CompareOrdinal(FImeName ?? "", DefaultImeName() ?? "") == 0))
               return false;
            else
               return true;
         }
      }
      internal System.Boolean IsReadOnlyStored()
      {
         unchecked
         {
            if ((FAssignedValues & TColumnValues.cvReadOnly) == 0 ||
                (FReadOnly == DefaultReadOnly()))
               return false;
            else
               return true;
         }
      }
      internal System.Boolean IsWidthStored()
      {
         unchecked
         {
            if ((FAssignedValues & TColumnValues.cvWidth) == 0 ||
                (FWidth == DefaultWidth()))
               return false;
            else
               return true;
         }
      }

      /// <summary>
      /// Assigning the current style is a no-op, so no change is reported.
      /// </summary>
      internal void SetButtonStyle( TColumnButtonStyle Value)
      {
         unchecked
         {
            if (Value != FButtonStyle)
               {
               FButtonStyle = Value;
               Changed (false);
               }
         }
      }
      /// <summary>
      /// Before the change it records whether the selected column shows. If that column stops
      /// showing after the change, the grid moves its selection with MoveCol, using a step taken
      /// from z.a by the new expanded state. Changed(true) is used because expanding or collapsing
      /// alters which columns show.
      /// </summary>
      internal void SetExpanded( System.Boolean Value)
      {
         unchecked
         {
            if (Value != FExpanded)
               {
               TCustomDBGrid Grid         = null;
               System.Boolean WasShowing     ;

               Grid                          = GetGrid();
               // The ?. check means Grid.Columns is indexed only when a grid exists.
               WasShowing                    = (Grid?.Columns[Grid.SelectedIndex].Showing == true);

               FExpanded                     = Value;
               Changed (true);
               if ((Grid != null) && WasShowing && !Grid.Columns[Grid.SelectedIndex].Showing)
                  Grid.MoveCol (Grid.Col, (System.Int32)z.a [FExpanded?1:0]);
               }
         }

      }
      /// <summary>
      /// The old field's free notification is removed before FField is overwritten, because the old
      /// reference is gone afterwards.
      /// </summary>
      internal virtual void SetField( Elrevia.Vcl.Db.TField Value)
      {
         unchecked
         {
            if (!System.Object.Equals (FField, Value))
               {
               if ((FField != null) && (GetGrid() != null))
                  FField.RemoveFreeNotification (GetGrid());

               // A field already being destroyed is treated as null, so the column keeps no
               // reference to it.
               if (Value != null && ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState (Value) & Elrevia.Vcl.Classes.TComponentState.csDestroying) !=  0))
                  Value                         = null;
               FField                           = Value;
               if (Value != null )
                  {
                  if (GetGrid() != null)
                     FField.FreeNotification (GetGrid());
                  FFieldName                    = Value.FullName;
                  }
               // A column that is not stored loses every assigned value whenever its field
               // changes, and its name is cleared when it is unbound.
               if (!IsStored)
                  {
                  if (Value == null)
                     FFieldName                 = "";
                  RestoreDefaults ();
                  }
               Changed (false);
               }
         }
      }
      /// <summary>
      /// The name is resolved at once only when the grid has a dataset and is not loading. While
      /// loading, Field stays null and GetField resolves it later.
      /// </summary>
      internal void SetFieldName([In] System.String Value)
      {
         TCustomDBGrid     Grid        = null;
         Elrevia.Vcl.Db.TField Field       = null;
         System.String     Name        = null;

         Grid                          = GetGrid();
         if ((Grid != null) && (Grid.DataLink.DataSet != null) && ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState (Grid) & Elrevia.Vcl.Classes.TComponentState.csLoading) ==  0))
            {
            if (((Name=Value)!= null) && (Name.Length > 0))
               {
               Field                   = Grid.DataLink.DataSet.FindField (Value);
               }
            }
         // FFieldName is set before SetField so that SetField can replace it with the field's
         // FullName or clear it.
         FFieldName                    = Value;
         SetField (Field);
         Changed (false);
      }
      /// <summary>
      /// The font is copied with Assign rather than kept as a reference, and cvFont is then set so
      /// the grid font no longer replaces it.
      /// </summary>
      internal void SetFont( Elrevia.Vcl.Graphics.TFont Value)
      {
         unchecked
         {
            FFont.Assign (Value);
            FAssignedValues                    = (TColumnValues)(((System.UInt32)FAssignedValues) | ((System.UInt16)TColumnValues.cvFont));
            Changed (false);
         }
      }
      /// <summary>
      /// Null frees the list; any other value is copied into the column's own list, which the
      /// PickList getter creates when needed.
      /// </summary>
      internal void SetPickList( Elrevia.Vcl.Classes.TStrings Value)
      {
         if (Value == null)
            {
            FPickList?.Free ();
            FPickList                   = null;
            }
         else
            PickList.Assign (Value);
      }
      internal void SetPopupMenu( Elrevia.Vcl.Menus.TPopupMenu Value)
      {
         FPopupMenu                = Value;
         // The grid, not the column, is registered for free notification of the menu.
         Value?.FreeNotification (GetGrid());
      }
      internal void SetTitle( TColumnTitle Value)
      {
         gj.Assign (Value);
      }
      /// <summary>
      /// Passes true because hiding or showing a column also changes Visible and Showing of its
      /// child columns.
      /// </summary>
      internal void SetVisible( System.Boolean Value)
      {
         unchecked
         {
            if (Value != FVisible)
               {
               FVisible                  = Value;
               Changed (true);
               }
         }
      }
      /// <summary>
      /// Only ADT and array fields count as expandable; a column with no field is not expandable.
      /// </summary>
      internal System.Boolean TestExpandable()
      {
         Elrevia.Vcl.Db.TField Field;
         Elrevia.Vcl.Db.TFieldType DataType;

         Field             = this.Field;
         if (Field != null)
            {
            DataType     = Field.DataType;
            if ((DataType == Elrevia.Vcl.Db.TFieldType.ftADT) || (DataType == Elrevia.Vcl.Db.TFieldType.ftArray))
               return true;
            }
         return false;
      }

      protected internal void Changed( System.Boolean AllItems)
      {
         unchecked
         {
            base.Changed (AllItems);
         }
      }

      /// <summary>
      /// Virtual so that a descendant can supply its own title type.
      /// </summary>
      protected internal virtual TColumnTitle CreateTitle()
      {
         return new TColumnTitle (this);
      }

      /// <summary>
      /// The grid is found only when the owning collection is a TDBGridColumns. In any other
      /// collection this returns null, and every Default* method uses its fallback.
      /// </summary>
      protected internal TCustomDBGrid GetGrid()
      {
         if ((Collection != null) && ((Collection) is Elrevia.Vcl.DBGrids.TDBGridColumns))
            return (((Collection) as Elrevia.Vcl.DBGrids.TDBGridColumns)).Grid;
         return null;
      }

      /// <summary>
      /// Falls back to the base name when FFieldName is null or empty.
      /// </summary>
      protected internal override System.String GetDisplayName()
      {
         System.String Result = null;

         Result = FFieldName;
         if (System.String.IsNullOrEmpty (Result))
            Result = base.GetDisplayName ();
         return Result;
      }

      /// <summary>
      /// OnChange is put back in finally, so the handler is restored even if Assign throws.
      /// </summary>
      protected internal void RefreshDefaultFont()
      {
         unchecked
         {
            if ((FAssignedValues & TColumnValues.cvFont) ==  0)
               {
               Elrevia.Vcl.Classes.TNotifyEvent Handler   = null;

               Handler                                    = FFont.OnChange;
               FFont.OnChange                             = null;
               try
                  {
                  FFont.Assign(DefaultFont ());
                  }
               finally
                  {
                  FFont.OnChange                          = Handler;
                  }
               }
         }
      }

      /// <summary>
      /// A column moves together with the child columns that follow it, as one block.
      /// </summary>
      protected internal override void SetIndex( System.Int32 Value)
      {
         System.Int32 FieldCount                     ;
         System.Int32 NewIndex                       ;
         System.Int32 i                              ;

         NewIndex                                    = Index;
         // For stored columns, BeginLayout and EndLayout bracket the block move.
         if (IsStored)
            {
            Grid.BeginLayout();
            try
               {
               i                                     = Index + 1;
               // Runs past the consecutive columns whose ParentColumn is this one; FieldCount
               // becomes the index of the last child.
               while ((i < Collection.Count) && System.Object.Equals ((Collection.get_Items (i) as TColumn).ParentColumn, this))
                  {
                  i++;
                  }
               FieldCount                         = i - 1;
               // Moving left, with this at 5, children at 6 and 7, and Value 2: item 7 moves to 2,
               // then the new item 7 moves to 2, then base.SetIndex moves this from 7 to 2. The
               // order is then this, child 6, child 7.
               if (NewIndex > Value)
                  {
                  while (!(FieldCount <= NewIndex))
                     {
                     Collection.get_Items (FieldCount).Index = Value;
                     NewIndex++;
                     }
                  base.SetIndex (Value);
                  }
               else
                  {
                  base.SetIndex (Value);
                  // Moving right, this moves first; each child, now sitting at the old index, is
                  // then moved to Value behind it until FieldCount reaches NewIndex.
                  while (!(FieldCount <= NewIndex))
                     {
                     Collection.get_Items (NewIndex).Index = Value;
                     FieldCount--;
                     }
                  }
               }
            finally
               {
               Grid.EndLayout();
               }
            }
         else
            {
            // When the column is not stored and the link is active, the dataset field is moved to
            // the index of the field shown at the target position and the same depth, so field
            // order follows column order. EndLayout in finally balances the acquired lock.
            if ((Grid?.DataLink.Active == true) && (Grid.AcquireLayoutLock()))
               {
               try
                  {
                  TColumn       Column              = null;
                  Elrevia.Vcl.Db.TField NewField             = null;

                  Column                              = Grid.ColumnAtDepth (Grid.Columns[Value], Depth());
                  if (Column != null)
                     {
                     NewField                         = Column.Field;
                     if (NewField != null)
                        Field.set_Index(NewField.get_Index());
                     }
                  }
               finally
                  {
                  Grid.EndLayout();
                  }
               }
            base.SetIndex (Value);
            }
      }
      protected internal System.Boolean IsStored
      {
         get
         {
            return FStored;
         }
         set
         {
            FStored = value;
         }
      }
      /// <summary>
      /// Frees the title (the object Title returns), the font and the pick list, then the base.
      /// FreeAndNil takes a ref object, so each member goes through Obj and is read back as null.
      /// Disposed_ makes later calls no-ops.
      /// </summary>
      public override void Dispose()
      {
         unchecked
         {
            if (!Disposed_)
               {
               System.Object Obj;

               Obj                   = gj;
               Elrevia.Vcl.SysUtils.Unit.FreeAndNil (ref Obj);
               gj                    = Obj as TColumnTitle;
               Obj                   = FFont;
               Elrevia.Vcl.SysUtils.Unit.FreeAndNil (ref Obj);
               FFont                 = Obj as Elrevia.Vcl.Graphics.TFont;
               Obj                   = FPickList;
               Elrevia.Vcl.SysUtils.Unit.FreeAndNil (ref Obj);
               FPickList             = Obj as Elrevia.Vcl.Classes.TStrings;
               base.Dispose ();
               Disposed_             = true;
               }
         }
      }
      /// <summary>
      /// Copying runs inside BeginUpdate and EndUpdate so the collection handles the changes as one
      /// batch. RestoreDefaults clears every bit first, and then only properties the source set
      /// explicitly are copied, so the others keep following this column's own defaults. FVisible
      /// and FExpanded are copied raw, which skips Changed and the selection move in SetExpanded.
      /// </summary>
      public override void Assign( System.MarshalByRefObject Source)
      {
         unchecked
         {
            if (Source is Elrevia.Vcl.DBGrids.TColumn)
               {
               if (Collection != null)
                  Collection.BeginUpdate();
               try
                  {
                  RestoreDefaults();
                  FieldName               = (Source as TColumn).FieldName;
                  if (((Source as TColumn).AssignedValues & TColumnValues.cvColor) !=  0)
                     Color                = (Source as TColumn).Color;
                  if (((Source as TColumn).AssignedValues & TColumnValues.cvWidth) !=  0)
                     Width                = (Source as TColumn).Width;
                  if (((Source as TColumn).AssignedValues & TColumnValues.cvFont) !=  0)
                     Font                 = (Source as TColumn).Font;
                  if (((Source as TColumn).AssignedValues & TColumnValues.cvImeMode) !=  0)
                     ImeMode              = (Source as TColumn).ImeMode;
                  if (((Source as TColumn).AssignedValues & TColumnValues.cvImeName) !=  0)
                     ImeName              = (Source as TColumn).ImeName;
                  if (((Source as TColumn).AssignedValues & TColumnValues.cvAlignment) !=  0)
                     Alignment            = (Source as TColumn).Alignment;
                  if (((Source as TColumn).AssignedValues & TColumnValues.cvReadOnly) !=  0)
                     ReadOnly             = (Source as TColumn).ReadOnly;
                  Title                   = (Source as TColumn).Title;
                  DropDownRows            = (Source as TColumn).DropDownRows;
                  ButtonStyle             = (Source as TColumn).ButtonStyle;
                  PickList                = (Source as TColumn).PickList;
                  PopupMenu               = (Source as TColumn).PopupMenu;
                  FVisible                = (Source as TColumn).FVisible;
                  FExpanded               = (Source as TColumn).FExpanded;
                  }
               finally
                  {
                  if (Collection != null)
                     Collection.EndUpdate();
                  }
               return ;
               }
            // Sources that are not TColumn go to the base Assign.
            base.Assign (Source);  return ;
         }
      }
      public Elrevia.Vcl.Classes.TAlignment DefaultAlignment()
      {
         if (Field != null )
            return FField.Alignment;
         else
            return Elrevia.Vcl.Classes.TAlignment.taLeftJustify;
      }
      public Elrevia.Vcl.Graphics.TColor DefaultColor()
      {
         unchecked
         {
            TCustomDBGrid Grid          ;

            Grid                        = GetGrid();
            if (Grid != null)
               return Grid.Color;
            else
               return ((Elrevia.Vcl.Graphics.TColor)(-16777211));
         }
      }
      /// <summary>
      /// With no grid the column's own font is returned, so GetFont finds the handles equal and
      /// copies nothing.
      /// </summary>
      public Elrevia.Vcl.Graphics.TFont DefaultFont()
      {
         TCustomDBGrid Grid          ;

         Grid                        = GetGrid();
         if (Grid != null)
            return Grid.Font;
         else
            return FFont;
      }
      /// <summary>
      /// With no grid the stored IME mode is its own default.
      /// </summary>
      public Elrevia.Vcl.Controls.TImeMode DefaultImeMode()
      {
         TCustomDBGrid Grid          ;

         Grid                        = GetGrid();
         if (Grid != null)
            return Grid.ImeMode;
         else
            return FImeMode;
      }
      [return : Elrevia.Vcl.Controls.TImeName]
      public System.String DefaultImeName()
      {
         // With no grid the stored IME name is its own default.
         TCustomDBGrid Grid          ;

         Grid                        = GetGrid();
         if (Grid != null)
            return Grid.ImeName;
         else
            return FImeName;
      }
      /// <summary>
      /// The column is read-only by default when either the grid or the bound field is read-only.
      /// </summary>
      public System.Boolean DefaultReadOnly()
      {
         TCustomDBGrid Grid          ;
         Elrevia.Vcl.Db.TField  ColumnField  ;

         Grid                        = GetGrid();
         if ((Grid?.ReadOnly == true) || ((ColumnField = Field) != null && ColumnField.ReadOnly == true))
            return true;
         else
            return false;
      }
      /// <summary>
      /// With a grid and a field, the width is DisplayWidth digit widths plus overhang and 4
      /// pixels. For example, DisplayWidth 10, a "0" of 7 pixels and no overhang give 10 * 7 + 0 +
      /// 4 = 74. With titles on, a 90-pixel caption raises this to 94. With no field the grid's
      /// DefaultColWidth is used; with no grid, 64.
      /// </summary>
      public System.Int32 DefaultWidth()
      {
         unchecked
         {
            System.Int32 Result                       ;
            System.UInt32 DC                          ;
            TCustomDBGrid Grid                        = null;
            System.Int32 TitleWidth                   ;
            System.Boolean HandleNeeded               ;
            Elrevia.Vcl.Windows.tagTEXTMETRIC   Metrics;

            if (GetGrid() != null)
               {
               Grid                   = GetGrid();
               if (Field != null )
                  {
                  HandleNeeded        = !Grid.HandleAllocated();
                  // With no window handle yet, the canvas measures on a borrowed screen DC.
                  if (HandleNeeded)
                     Grid.Canvas.Handle = Elrevia.Vcl.Windows.Unit.GetDC (0u);
                  try
                     {
                     Grid.Canvas.Font  = Font;
                     Elrevia.Vcl.Windows.Unit.GetTextMetrics (Grid.Canvas.Handle, out Metrics);
                     Result            = Field.get_DisplayWidth() * (Grid.Canvas.TextWidth("0") - Metrics.tmOverhang) + Metrics.tmOverhang + 4;
                     if ((Grid.Options & TDBGridOptions.dgTitles) !=  0)
                        {
                        Grid.Canvas.Font = Title.Font;
                        TitleWidth    = Grid.Canvas.TextWidth (Title.Caption) + 4;
                        if (Result < TitleWidth)
                           Result     = TitleWidth;
                        }
                     }
                  finally
                     {
                     // The canvas handle is reset to 0 before the borrowed DC is released, so the
                     // canvas never holds a released DC.
                     if (HandleNeeded)
                        {
                        DC                         = Grid.Canvas.Handle;
                        Grid.Canvas.Handle         = 0u;
                        Elrevia.Vcl.Windows.Unit.ReleaseDC (0u, DC);
                        }
                     }
                  }
               else
                  Result                 = Grid.DefaultColWidth;
               }
            else
               Result                    = 64;
            return Result;
         }
      }
      /// <summary>
      /// Counts ancestors through ParentColumn recursively: a top-level column is 0 and its child
      /// is 1.
      /// </summary>
      public System.Int32 Depth()
      {
         Elrevia.Vcl.DBGrids.TColumn Column = null;
         System.Int32 Result;

         Result                        = 0;
         Column                        = ParentColumn;
         if (Column != null)
            Result                     = Column.Depth () + 1;
         return Result;
      }
      /// <summary>
      /// Whether the font was explicitly set is read before the bits are cleared. Clearing the bits
      /// before RefreshDefaultFont is needed, because with cvFont still set the refresh would skip.
      /// Changed receives true only when an explicit font was dropped.
      /// </summary>
      public virtual void RestoreDefaults()
      {
         System.Boolean FontWasSet                  ;

         FontWasSet                   = (FAssignedValues & TColumnValues.cvFont) != 0;
         gj.RestoreDefaults();
         FAssignedValues              = (TColumnValues)0;
         RefreshDefaultFont ();
         FPickList?.Free ();
         FPickList                    = null;
         // Reset through the setter, so a change notification is raised if the style differs.
         ButtonStyle                  = TColumnButtonStyle.cbsAuto;
         Changed (FontWasSet);
      }
      [Browsable (false)]
      public TCustomDBGrid Grid
      {
         get
         {
            return GetGrid();
         }
      }
      /// <summary>
      /// Read-only; the bits change only through setters, FontChanged and RestoreDefaults.
      /// </summary>
      [Browsable (false)]
      public unsafe TColumnValues AssignedValues
      {
         get
         {
            return FAssignedValues;
         }
      }
      [Browsable (false)]
      public System.Boolean Expandable
      {
         get
         {
            return TestExpandable();
         }
      }
      [Browsable (false)]
      public unsafe Elrevia.Vcl.Db.TField Field
      {
         get
         {
            return GetField();
         }
         set
         {
            SetField(value);
         }
      }
      [Browsable (false)]
      public TColumn ParentColumn
      {
         get
         {
            return GetParentColumn();
         }
      }
      [Browsable (false)]
      public unsafe System.Boolean Showing
      {
         get
         {
            return GetShowing();
         }
      }
      public unsafe Elrevia.Vcl.Classes.TAlignment Alignment
      {
         get
         {
            return GetAlignment();
         }
         set
         {
            SetAlignment(value);
         }
      }
      /// <summary>
      /// Each stored_* method exposes its Is*Stored check, which decides whether the matching
      /// property is written out.
      /// </summary>
      public System.Boolean stored_Alignment()
      {
         return IsAlignmentStored();
      }
      [Browsable (true)]
      [DefaultValue ((System.Int16)0)]
      public unsafe TColumnButtonStyle ButtonStyle
      {
         get
         {
            return FButtonStyle;
         }
         set
         {
            SetButtonStyle (value);
         }
      }
      public unsafe Elrevia.Vcl.Graphics.TColor Color
      {
         get
         {
            return GetColor();
         }
         set
         {
            SetColor(value);
         }
      }
      public System.Boolean stored_Color()
      {
         return IsColorStored();
      }
      /// <summary>
      /// Setting DropDownRows raises no change notification.
      /// </summary>
      [DefaultValue (7)]
      [Browsable (true)]
      public unsafe System.UInt32 DropDownRows
      {
         get
         {
            return FDropDownRows;
         }
         set
         {
            FDropDownRows                      = value;
         }
      }
      [Browsable (true)]
      [DefaultValue ((System.Int16)(- 1))]
      public unsafe System.Boolean Expanded
      {
         get
         {
            return GetExpanded();
         }
         set
         {
            SetExpanded (value);
         }
      }
      /// <summary>
      /// Reading returns the raw name even when no field is bound.
      /// </summary>
      [Browsable (true)]
      public unsafe System.String FieldName
      {
         get
         {
            return FFieldName;
         }
         [param: In]
         set
         {
            SetFieldName(value);
         }
      }
      public unsafe Elrevia.Vcl.Graphics.TFont Font
      {
         get
         {
            return GetFont();
         }
         set
         {
            SetFont(value);
         }
      }
      public System.Boolean stored_Font()
      {
         return IsFontStored();
      }
      public unsafe Elrevia.Vcl.Controls.TImeMode ImeMode
      {
         get
         {
            return GetImeMode();
         }
         set
         {
            SetImeMode(value);
         }
      }
      public System.Boolean stored_ImeMode()
      {
         return IsImeModeStored();
      }
      public unsafe System.String ImeName
      {
         [return : Elrevia.Vcl.Controls.TImeName]
         get
         {
            return GetImeName();
         }
         [param : Elrevia.Vcl.Controls.TImeName]
         set
         {
            SetImeName(value);
         }
      }
      public System.Boolean stored_ImeName()
      {
         return IsImeNameStored();
      }
      [Browsable (true)]
      public unsafe Elrevia.Vcl.Classes.TStrings PickList
      {
         get
         {
            return GetPickList();
         }
         set
         {
            SetPickList (value);
         }
      }
      [Browsable (true)]
      public unsafe Elrevia.Vcl.Menus.TPopupMenu PopupMenu
      {
         get
         {
            return FPopupMenu;
         }
         set
         {
            SetPopupMenu (value);
         }
      }
      public unsafe System.Boolean ReadOnly
      {
         get
         {
            return GetReadOnly();
         }
         set
         {
            SetReadOnly(value);
         }
      }
      public System.Boolean stored_ReadOnly()
      {
         return IsReadOnlyStored();
      }
      [Browsable (true)]
      public unsafe Elrevia.Vcl.DBGrids.TColumnTitle Title
      {
         get
         {
            return gj;
         }
         set
         {
            SetTitle (value);
         }
      }
      /// <summary>
      /// Reads -1 whenever the column is not showing.
      /// </summary>
      public unsafe System.Int32 Width
      {
         get
         {
            return GetWidth();
         }
         set
         {
            SetWidth(value);
         }
      }
      public System.Boolean stored_Width()
      {
         return IsWidthStored();
      }
      [Browsable (true)]
      public unsafe System.Boolean Visible
      {
         get
         {
            return GetVisible();
         }
         set
         {
            SetVisible (value);
         }
      }
      /// <summary>
      /// Forces the class constructor of Elrevia.Vcl.DBGrids.Unit to run before TColumn is first
      /// used.
      /// </summary>
      static TColumn()
      {
         System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBGrids.Unit).TypeHandle);

      }
   }
}
