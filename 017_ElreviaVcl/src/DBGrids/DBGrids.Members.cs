using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Grids;

namespace Elrevia.Vcl.DBGrids
{
    /// <summary>A column's title, its class reference, and the setters of the values a column keeps (each marks the value as set).</summary>
    public partial class TColumn
    {
        internal TColumnTitle gj;
        protected internal bool Disposed_;

        public TColumn(TCollection Collection) : base(Collection)
        {
            FFont = new TFont();
            FFont.Assign(DefaultFont());
            FFont.OnChange = FontChanged;
            gj = CreateTitle();
            FVisible = true;
            FExpanded = true;
            FStored = true;
        }

        /// <summary>The class reference a grid's column collection makes its columns from.</summary>
        public class az : TCollectionItem.CollectionItemClass
        {
            public az() { FInstanceTypeHandle = typeof(TColumn).TypeHandle; }
            public override object CreateInstance(TCollection Collection) => new TColumn(Collection);
        }

        public class TColumnClass : az
        {
            public static readonly TColumnClass Instance = new TColumnClass();
        }

        void SetValue(TColumnValues Flag) { FAssignedValues |= Flag; Changed(false); }
        internal void SetAlignment(TAlignment Value) { if ((FAssignedValues & TColumnValues.cvAlignment) != 0 && Value == FAlignment) return; FAlignment = Value; SetValue(TColumnValues.cvAlignment); }
        internal void SetColor(TColor Value) { if ((FAssignedValues & TColumnValues.cvColor) != 0 && Value == FColor) return; FColor = Value; SetValue(TColumnValues.cvColor); }
        internal void SetImeMode(TImeMode Value) { if ((FAssignedValues & TColumnValues.cvImeMode) != 0 && Value == FImeMode) return; FImeMode = Value; SetValue(TColumnValues.cvImeMode); }
        internal void SetImeName(string Value) { if ((FAssignedValues & TColumnValues.cvImeName) != 0 && Value == FImeName) return; FImeName = Value; SetValue(TColumnValues.cvImeName); }
        internal void SetReadOnly(bool Value) { if ((FAssignedValues & TColumnValues.cvReadOnly) != 0 && Value == FReadOnly) return; FReadOnly = Value; SetValue(TColumnValues.cvReadOnly); }
        internal void SetWidth(int Value) { if ((FAssignedValues & TColumnValues.cvWidth) != 0 && Value == FWidth) return; FWidth = Value; SetValue(TColumnValues.cvWidth); }
    }

    /// <summary>The values a title keeps, their setters (each marks the value as set), and its class reference.</summary>
    public partial class TColumnTitle
    {
        protected internal bool Disposed_;
        internal TColumn ga;
        internal string gb = "";
        internal TFont gc;
        internal TColor gd;
        internal TAlignment ge;
        internal static ay kq;

        void SetValue(TColumnValues Flag) { ga.FAssignedValues |= Flag; ga.Changed(false); }
        internal void SetAlignment(TAlignment Value) { if ((ga.FAssignedValues & TColumnValues.cvTitleAlignment) != 0 && Value == ge) return; ge = Value; SetValue(TColumnValues.cvTitleAlignment); }
        internal void SetColor(TColor Value) { if ((ga.FAssignedValues & TColumnValues.cvTitleColor) != 0 && Value == gd) return; gd = Value; SetValue(TColumnValues.cvTitleColor); }
        internal void SetCaption(string Value) { if ((ga.FAssignedValues & TColumnValues.cvTitleCaption) != 0 && Value == gb) return; gb = Value ?? ""; SetValue(TColumnValues.cvTitleCaption); }
    }

    public partial class TDBGridColumns
    {
        internal TCustomDBGrid ij;
        internal static bc ku;

        /// <summary>A change of the columns lays the grid out again; a column added to default columns takes their place (the columns become customized).</summary>
        protected internal override void Update(TCollectionItem Item)
        {
            if (State == TDBGridColumnsState.csDefault && Count > 0 && this[Count - 1].IsStored)
            {
                BeginUpdate();
                try { while (!this[0].IsStored) this[0].Free(); }
                finally { EndUpdate(); }
            }
            else ij?.LayoutChanged();
        }
    }

    /// <summary>The grid's parts that the first commit does not hold: its constructor and the arrows of expandable titles.</summary>
    public partial class TCustomDBGrid
    {
        internal TDBGridColumns FColumns;

        /// <summary>Moves to raw column RawCol (kept within the data columns); with a Direction, hidden columns are stepped over that way. The old column is exited and the new one entered.</summary>
        protected internal void MoveCol(int RawCol, int Direction)
        {
            FDataLink.UpdateData();
            if (RawCol >= ColCount) RawCol = ColCount - 1;
            if (RawCol < FIndicatorOffset) RawCol = FIndicatorOffset;
            if (Direction != 0)
            {
                while (RawCol < ColCount && RawCol >= FIndicatorOffset && get_ColWidths(RawCol) <= 0) RawCol += Direction;
                if (RawCol >= ColCount || RawCol < FIndicatorOffset) return;
            }
            int oldCol = Col;
            if (RawCol == oldCol) return;
            if (!FInColExit)
            {
                FInColExit = true;
                try { ColExit(); } finally { FInColExit = false; }
                if (Col != oldCol) return;
            }
            if ((FOptions & TDBGridOptions.dgAlwaysShowEditor) == 0) HideEditor();
            base.Col = RawCol;
            ColEnter();
        }

        /// <summary>
        /// Binds the columns to the fields the data link maps: default columns are made anew, one for each mapped field;
        /// customized columns keep their places and take the field of their name (none when the dataset has none).
        /// </summary>
        static void ResetColumnFieldBindings(TCustomDBGrid Grid)
        {
            TGridDataLink link = Grid.FDataLink;
            if (Grid.FColumns.State == TDBGridColumnsState.csDefault)
            {
                Grid.FColumns.BeginUpdate();
                try
                {
                    Grid.FColumns.Clear();
                    if (link.Active)
                        for (int i = 0; i < link.FFieldCount; i++)
                        {
                            TField field = link.GetFields(i);
                            if (field == null) continue;
                            TColumn column = Grid.FColumns.InternalAdd();
                            column.Field = field;
                        }
                }
                finally { Grid.FColumns.EndUpdate(); }
            }
            else
                for (int i = 0; i < Grid.FColumns.Count; i++)
                    Grid.FColumns[i].Field = link.Active ? link.GetFields(i) : null;
        }

        /// <summary>Lays each column's width and tab stop on the grid's raw columns; the indicator column is narrow and no tab stop.</summary>
        protected internal virtual void SetColumnAttributes()
        {
            for (int i = 0; i < FColumns.Count; i++)
            {
                TColumn column = FColumns[i];
                int raw = DataToRawColumn(i);
                set_ColWidths(raw, column.Showing ? column.Width : -1);
                set_TabStops(raw, column.Showing && !column.ReadOnly && FDataLink.Active && column.Field != null
                    && column.Field.FieldKind != TFieldKind.fkCalculated && !Unit.IsFieldReadOnly(column.Field));
            }
            if ((FOptions & TDBGridOptions.dgIndicator) != 0)
            {
                set_ColWidths(0, Unit.IndicatorWidth);
                set_TabStops(0, false);
            }
        }

        // The grid's events read and written through accessor methods, as the published grid calls them.
        protected internal TDBGridClickEvent get_OnCellClick() => FOnCellClick;
        protected internal void set_OnCellClick(TDBGridClickEvent Value) => FOnCellClick = Value;
        protected internal TDBGridClickEvent get_OnTitleClick() => FOnTitleClick;
        protected internal void set_OnTitleClick(TDBGridClickEvent Value) => FOnTitleClick = Value;
        protected internal TNotifyEvent get_OnColEnter() => FOnColEnter;
        protected internal void set_OnColEnter(TNotifyEvent Value) => FOnColEnter = Value;
        protected internal TNotifyEvent get_OnColExit() => FOnColExit;
        protected internal void set_OnColExit(TNotifyEvent Value) => FOnColExit = Value;
        protected internal TMovedEvent get_OnColumnMoved() => FOnColumnMoved;
        protected internal void set_OnColumnMoved(TMovedEvent Value) => FOnColumnMoved = Value;
        protected internal TDrawDataCellEvent get_OnDrawDataCell() => FOnDrawDataCell;
        protected internal void set_OnDrawDataCell(TDrawDataCellEvent Value) => FOnDrawDataCell = Value;
        protected internal TDrawColumnCellEvent get_OnDrawColumnCell() => FOnDrawColumnCell;
        protected internal void set_OnDrawColumnCell(TDrawColumnCellEvent Value) => FOnDrawColumnCell = Value;
        protected internal TNotifyEvent get_OnEditButtonClick() => FOnEditButtonClick;
        protected internal void set_OnEditButtonClick(TNotifyEvent Value) => FOnEditButtonClick = Value;

        /// <summary>The class reference of a grid class: Create makes a grid of the class it stands for.</summary>
        public class TCustomDBGridClass : TComponentClassRef { }

        public TCustomDBGrid(Component AOwner) : base(AOwner)
        {
            Unit.AcquireScratchBitmap();
            FAcquireFocus = true;
            FTitleOffset = 1;
            FIndicatorOffset = 1;
            FUpdateFields = true;
            FOptions = TDBGridOptions.dgEditing | TDBGridOptions.dgTitles | TDBGridOptions.dgIndicator | TDBGridOptions.dgColumnResize
                | TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines | TDBGridOptions.dgTabs | TDBGridOptions.dgConfirmDelete | TDBGridOptions.dgCancelOnExit;
            base.Options = TGridOptions.goFixedHorzLine | TGridOptions.goFixedVertLine | TGridOptions.goHorzLine | TGridOptions.goVertLine
                | TGridOptions.goColSizing | TGridOptions.goColMoving | TGridOptions.goTabs | TGridOptions.goEditing;
            FIndicators = new TImageList(this) { Width = Unit.IndicatorWidth, Height = Unit.IndicatorWidth };
            FColumns = CreateColumns();
            FVisibleColumns = new TList();
            base.RowCount = 2;
            base.ColCount = 2;
            FDataLink = CreateDataLink();
            FTitleFont = new TFont();
            FTitleFont.OnChange = TitleFontChanged;
            FUserChange = true;
            FDefaultDrawing = true;
            FBookmarks = new TBookmarkList(this);
            HideEditor();
        }
    }

    /// <summary>The direction a column's selection moves when it is expanded (right) or collapsed (left).</summary>
    internal static class z
    {
        internal static readonly int[] a = { -1, 1 };
    }

    /// <summary>A component that holds a column collection, so that columns stream to and from a file as a form does.</summary>
    public class TColumnsWrapper : Component
    {
        public TColumnsWrapper(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public TDBGridColumns Columns { get; set; }
        public void Free() => TObjectHelper.Free(this);
    }

    /// <summary>The expand arrow of a title, by right-to-left and expanded: DFCS_SCROLLLEFT (2) or DFCS_SCROLLRIGHT (3).</summary>
    internal static class TitleButtonStates
    {
        public static readonly int[,] Flags = { { 3, 2 }, { 2, 3 } };
    }

    /// <summary>The rows selected in a multi-select grid: their bookmarks, kept in the dataset's order.</summary>
    public class TBookmarkList : MarshalByRefObject, IDisposable
    {
        readonly List<string> FList = new List<string>();
        readonly TCustomDBGrid FGrid;
        string FCache;
        bool FCacheFind;
        int FCacheIndex;
        public TBookmarkList(TCustomDBGrid AGrid) { FGrid = AGrid; }
        TDataSet DataSet => FGrid.DataLink.DataSet;
        public int Count => FList.Count;
        public string get_Items(int Index) => FList[Index];
        public void Clear() { if (FList.Count == 0) return; FList.Clear(); FCache = null; FGrid.Invalidate(); }
        /// <summary>Compares two bookmarks in the dataset's order: -1, 0 or 1.</summary>
        public int Compare(string Item1, string Item2)
        {
            if (Item1 == Item2) return 0;
            if (Item1 == null) return -1;
            if (Item2 == null) return 1;
            IntPtr b1 = TDataSet.StrToBookmark(Item1), b2 = TDataSet.StrToBookmark(Item2);
            try { return DataSet.CompareBookmarks(b1, b2); }
            finally { Marshal.FreeHGlobal(b1); Marshal.FreeHGlobal(b2); }
        }
        public string CurrentRow()
        {
            if (!FGrid.DataLink.Active) throw new EInvalidGridOperation(Elrevia.Delphi.System.Unit.LoadResString(typeof(VDBConsts.Unit), DBConsts.Unit.SDataSetClosed));
            return DataSet.Bookmark;
        }
        public bool CurrentRowSelected
        {
            get { int index = 0; return FGrid.DataLink.Active && Find(CurrentRow(), ref index); }
            set
            {
                int index = 0;
                string current = CurrentRow();
                if (Find(current, ref index) == value) return;
                if (value) FList.Insert(index, current); else FList.RemoveAt(index);
                FCache = null;
                FGrid.InvalidateRow(FGrid.Row);
            }
        }
        /// <summary>Whether the bookmark is selected; Index is where it is or would go.</summary>
        public bool Find(string Item, ref int Index)
        {
            if (Item == FCache && FCache != null) { Index = FCacheIndex; return FCacheFind; }
            int lo = 0, hi = FList.Count - 1;
            bool found = false;
            while (lo <= hi)
            {
                int mid = (lo + hi) / 2, c = Compare(FList[mid], Item);
                if (c < 0) lo = mid + 1;
                else { hi = mid - 1; if (c == 0) { found = true; lo = mid; break; } }
            }
            Index = lo;
            FCache = Item; FCacheIndex = lo; FCacheFind = found;
            return found;
        }
        public int IndexOf(string Item) { int index = -1; return Find(Item, ref index) ? index : -1; }
        /// <summary>Deletes the selected rows from the dataset.</summary>
        public void Delete()
        {
            DataSet.DisableControls();
            try
            {
                for (int i = FList.Count - 1; i >= 0; i--)
                {
                    DataSet.Bookmark = FList[i];
                    DataSet.Delete();
                    FList.RemoveAt(i);
                }
            }
            finally { DataSet.EnableControls(); FCache = null; }
        }
        /// <summary>Drops the bookmarks of rows that are gone; true when any was dropped.</summary>
        public bool Refresh()
        {
            bool result = false;
            for (int i = FList.Count - 1; i >= 0; i--)
            {
                IntPtr b = TDataSet.StrToBookmark(FList[i]);
                try { if (!DataSet.BookmarkValid(b)) { FList.RemoveAt(i); result = true; } }
                finally { Marshal.FreeHGlobal(b); }
            }
            FCache = null;
            return result;
        }
        internal void LinkActive(bool Value) { Clear(); }
        public void Dispose() => FList.Clear();
    }

    /// <summary>The grid's cell editor: the field's text, with the grid's input method.</summary>
    public class TDBGridInplaceEdit : TInplaceEditList
    {
        internal bool FUseDataList;
        public TDBGridInplaceEdit(Component AOwner) : base(AOwner) { }
        public override void UpdateContents()
        {
            var grid = (TCustomDBGrid)Grid;
            EditStyle = grid.GetEditStyle(grid.Col, grid.Row);
            base.UpdateContents();
        }
    }
}

// 025's unit that TCustomDBGrid names in a using directive (nothing of it is called); 025 is not in the build yet.
namespace Elrevia.Vcl.MConnect { }
