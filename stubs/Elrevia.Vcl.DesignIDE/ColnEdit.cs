// Stand-in for the IDE's design API, unit ColnEdit: the collection editor, a design window listing the items of a
// component's collection property, which adds, deletes and moves them and selects them in the designer. Its layout
// is the text form file TCollectionEditor.dfm beside it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DesignWindows;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.ColnEdit
{
    [Flags]
    public enum TColOptions { coAdd = 1, coDelete = 2, coMove = 4 }

    public class TCollectionEditor : TDesignWindow
    {
        public TListView ListView1;
        public ActnList.TActionList ActionList1;
        public ActnList.TAction AddCmd, DeleteCmd, MoveUpCmd, MoveDownCmd, SelectAllCmd;

        TCollection collection;
        Component component;
        string propertyName = "";
        int lockCount;
        internal TColOptions FOptions = TColOptions.coAdd | TColOptions.coDelete | TColOptions.coMove;

        public TCollectionEditor(Component AOwner) : base(AOwner) { }
        public TCollectionEditor(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d Flags) : base(AOwner, Dummy, Flags) { }

        public TCollection Collection { get => collection; set => collection = value; }
        public Component Component { get => component; set => component = value; }
        public string PropertyName { get => propertyName; set => propertyName = value; }
        public TColOptions Options { get => FOptions; set => FOptions = value; }

        /// <summary>While locked, the list is not refilled from the collection.</summary>
        public void LockState() => lockCount++;
        public void UnlockState() => lockCount--;

        /// <summary>One list item a collection item, "index - display name", the selection kept by index.</summary>
        public void UpdateListbox()
        {
            if (lockCount > 0 || collection == null) return;
            var selected = new List<int>();
            for (int i = 0; i < ListView1.Items.Count; i++) if (ListView1.Items[i].Selected) selected.Add(i);
            ListView1.Items.Clear();
            for (int i = 0; i < collection.Count; i++)
            {
                TListItem item = ListView1.Items.Add();
                item.Caption = i + " - " + collection.get_Items(i).GetDisplayName();
                item.Data = collection.get_Items(i);
                item.Selected = selected.Contains(i);
            }
            UpdateCaption();
        }

        void UpdateCaption() => Caption = "Editing " + TComponentHelper.get_Name(component) + "." + propertyName;

        /// <summary>The selected items become the designer's selection; with none, the component does.</summary>
        public void SetSelection()
        {
            var selections = new TDesignerSelections();
            for (int i = 0; i < ListView1.Items.Count; i++)
                if (ListView1.Items[i].Selected) selections.Add(collection.get_Items(i));
            if (selections.GetCount() == 0 && component != null) selections.Add(component);
            Designer?.SetSelections(selections);
        }

        protected internal virtual bool CanAdd(int Index) => true;

        /// <summary>Items are dragged within the list only, onto another item.</summary>
        public virtual void ListView1DragOver(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept)
        {
            TListItem item = ListView1.GetItemAt(X, Y);
            Accept = Source is TDragControlObject d && d.Control == ListView1 && item != null && !item.Selected;
        }

        public void AddCmdExecute(object Sender)
        {
            if ((FOptions & TColOptions.coAdd) == 0 || !CanAdd(collection.Count)) return;
            LockState();
            try { collection.Add(); }
            finally { UnlockState(); }
            UpdateListbox();
            ListView1.Selected = ListView1.Items[ListView1.Items.Count - 1];
            SetSelection();
            Designer.Modified();
        }

        public void DeleteCmdExecute(object Sender)
        {
            if ((FOptions & TColOptions.coDelete) == 0) return;
            LockState();
            try
            {
                for (int i = ListView1.Items.Count - 1; i >= 0; i--)
                    if (ListView1.Items[i].Selected) collection.get_Items(i).Free();
            }
            finally { UnlockState(); }
            ListView1.ClearSelection();
            UpdateListbox();
            SetSelection();
            Designer.Modified();
        }

        void MoveSelected(int Delta)
        {
            if ((FOptions & TColOptions.coMove) == 0) return;
            var moved = new List<TCollectionItem>();
            for (int i = 0; i < ListView1.Items.Count; i++) if (ListView1.Items[i].Selected) moved.Add(collection.get_Items(i));
            if (Delta > 0) moved.Reverse();
            foreach (TCollectionItem item in moved)
            {
                int target = item.Index + Delta;
                if (target < 0 || target >= collection.Count) return;
                item.Index = target;
            }
            ListView1.ClearSelection();
            UpdateListbox();
            foreach (TCollectionItem item in moved) ListView1.Items[item.Index].Selected = true;
            SetSelection();
            Designer.Modified();
        }

        public void MoveUpCmdExecute(object Sender) => MoveSelected(-1);
        public void MoveDownCmdExecute(object Sender) => MoveSelected(1);
        public void SelectAllCmdExecute(object Sender)
        {
            for (int i = 0; i < ListView1.Items.Count; i++) ListView1.Items[i].Selected = true;
            SetSelection();
        }

        public override void ItemDeleted(IDesigner ADesigner, MarshalByRefObject AItem)
        {
            if (AItem == component) Release();
        }

        public override void ItemsModified(IDesigner ADesigner) => UpdateListbox();

        public class __n9fbb0441a8cfade813169120 : DesignWindowClassRef
        {
            public static new __n9fbb0441a8cfade813169120 __nb235c1e93c71e7796b98d39c = new __n9fbb0441a8cfade813169120();
            public __n9fbb0441a8cfade813169120() { FInstanceTypeHandle = typeof(TCollectionEditor).TypeHandle; FClassParent = DesignWindowClassRef.ClassValue; }
            public override object CreateInstance(Component AOwner) => Activator.CreateInstance(InstanceType, AOwner);
        }
    }

    public class Unit
    {
        static readonly List<TCollectionEditor> editors = new List<TCollectionEditor>();

        /// <summary>Shows the editor of the collection: the one already open for it, else a new one of the given class.</summary>
        public static TCollectionEditor ShowCollectionEditorClass(IDesigner ADesigner, TCollectionEditor.__n9fbb0441a8cfade813169120 CollectionEditorClass,
            Component AComponent, TCollection ACollection, string PropertyName, TColOptions ColOptions = TColOptions.coAdd | TColOptions.coDelete | TColOptions.coMove)
        {
            editors.RemoveAll(e => e.Disposed_);
            TCollectionEditor editor = editors.Find(e => e.Collection == ACollection && e.Designer == ADesigner);
            if (editor == null)
            {
                editor = (TCollectionEditor)CollectionEditorClass.CreateInstance(Forms.Unit.Application);
                editor.Designer = ADesigner;
                editor.Options = ColOptions;
                editor.Component = AComponent;
                editor.Collection = ACollection;
                editor.PropertyName = PropertyName;
                editor.UpdateListbox();
                editors.Add(editor);
            }
            editor.Show();
            return editor;
        }
    }
}
