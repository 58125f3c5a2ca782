// Stand-in for the ComCtrls unit's list view and tool bar, as the design-time editors use them: a list view keeps
// its items (caption, selection) and finds the item at a point; a tool bar holds its buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.ComCtrls
{

    public class TListItem : MarshalByRefObject
    {
        internal TListItems FOwner;
        public string Caption = "";
        public object Data;
        public bool Selected, Focused;
        public int Index => FOwner.FItems.IndexOf(this);
    }

    public class TListItems : MarshalByRefObject
    {
        internal readonly List<TListItem> FItems = new List<TListItem>();
        public int Count => FItems.Count;
        public TListItem this[int Index] => FItems[Index];
        public TListItem Add() { var item = new TListItem { FOwner = this }; FItems.Add(item); return item; }
        public void Clear() => FItems.Clear();
        public void Delete(int Index) => FItems.RemoveAt(Index);
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    public partial class TListView : TWinControl
    {
        public readonly TListItems Items = new TListItems();
        public bool MultiSelect, ReadOnly, HideSelection;
        public TNotifyEvent OnChange;
        public TListView(Component AOwner) : base(AOwner) { }
        public int ItemHeight = 17;
        public TListItem Selected
        {
            get { foreach (TListItem i in Items.FItems) if (i.Selected) return i; return null; }
            set { foreach (TListItem i in Items.FItems) i.Selected = i == value; }
        }
        public int SelCount { get { int n = 0; foreach (TListItem i in Items.FItems) if (i.Selected) n++; return n; } }
        /// <summary>The item whose row holds Y, rows ItemHeight high from the top; null below the last.</summary>
        public TListItem GetItemAt(int X, int Y)
        {
            int i = Y / ItemHeight;
            return Y >= 0 && i < Items.Count ? Items[i] : null;
        }
        public void ClearSelection() { foreach (TListItem i in Items.FItems) i.Selected = false; }
    }

    public partial class TToolBar : TWinControl
    {
        public bool Flat;
        public ImgList.TCustomImageList Images;
        public TToolBar(Component AOwner) : base(AOwner) { }
    }

    public enum TToolButtonStyle : byte { tbsButton, tbsCheck, tbsDropDown, tbsSeparator, tbsDivider }

    public partial class TToolButton : TGraphicControl
    {
        public TToolButtonStyle Style;
        public int ImageIndex = -1;
        public TToolButton(Component AOwner) : base(AOwner) { }
    }
}
