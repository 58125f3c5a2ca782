// Stand-in for the component library's Menus unit: menu items in a tree, popup menus that remember the component
// they popped up for (no menu is shown: Popup runs OnPopup), shortcuts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Menus
{
    public class TMenuItem : Component
    {
        internal readonly List<TMenuItem> FItems = new List<TMenuItem>();
        public string Caption = "";
        public bool Enabled = true, Visible = true, Checked;
        public TNotifyEvent OnClick;
        public TMenuItem(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public int Count => FItems.Count;
        public TMenuItem get_Items(int Index) => FItems[Index];
        public void Add(TMenuItem Item) => FItems.Add(Item);
        public virtual void Click() => OnClick?.Invoke(this);
    }

    public class TMenu : Component
    {
        public readonly TMenuItem Items;
        public TMenu(Component AOwner) { TComponentHelper.Create(this, AOwner); Items = new TMenuItem(null); }
        public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);
    }

    public class TMainMenu : TMenu
    {
        public TMainMenu(Component AOwner) : base(AOwner) { }
    }

    public class TPopupMenu : TMenu
    {
        public bool AutoPopup = true;
        public Component PopupComponent;
        public TNotifyEvent OnPopup;
        public TPopupMenu(Component AOwner) : base(AOwner) { }
        /// <summary>No menu is shown: the popup is announced to OnPopup.</summary>
        public virtual void Popup(int X, int Y) => OnPopup?.Invoke(this);
    }

    public class Unit
    {
        public static TShortCut ShortCut(ushort Key, TShiftState Shift)
        {
            int result = Key & 0xFF;
            if ((Shift & TShiftState.ssShift) != 0) result |= 0x2000;
            if ((Shift & TShiftState.ssCtrl) != 0) result |= 0x4000;
            if ((Shift & TShiftState.ssAlt) != 0) result |= 0x8000;
            return (TShortCut)result;
        }
    }
}
