// Stand-in for the IDE's design API, unit DesignWindows: the base of the editor windows that the packages open
// beside a designer (a form that listens to the IDE's design notices), with the IDE's component clipboard.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.DesignWindows
{
    public class TDesignWindow : TForm, IDesignNotification
    {
        IDesigner designer;

        /// <summary>The components copied last: each one's class and its properties written as a form stream.</summary>
        static readonly List<KeyValuePair<Type, byte[]>> clipboard = new List<KeyValuePair<Type, byte[]>>();

        public TDesignWindow(Component AOwner) : base(AOwner) { DesignIntf.Unit.RegisterDesignNotification(this); }
        public TDesignWindow(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d Kind) : base(AOwner, Dummy, Kind) { DesignIntf.Unit.RegisterDesignNotification(this); }

        public new IDesigner Designer { get => designer; set => designer = value; }

        public override void Destroy()
        {
            if (Disposed_) return;
            DesignIntf.Unit.UnregisterDesignNotification(this);
            base.Destroy();
        }

        /// <summary>Told when the window becomes the active one.</summary>
        protected internal virtual void Activated() { }
        protected internal virtual string UniqueName(Component Component) => designer.UniqueName(TObjectHelper.ClassName(TObjectHelper.ClassType(Component)));
        /// <summary>Hands a typed key to the object inspector; the stand-in IDE has no inspector window to focus.</summary>
        public void ActivateInspector(char Ch) { }

        public virtual void ItemDeleted(IDesigner ADesigner, MarshalByRefObject AItem) { }
        public virtual void ItemsModified(IDesigner ADesigner) { }
        public virtual void SelectionChanged(IDesigner ADesigner, IDesignerSelections ASelection) { }
        public virtual TEditState GetEditState() => 0;
        public virtual bool EditAction(TEditAction Action) => false;

        public bool ClipboardComponents() => clipboard.Count > 0;

        public void CopyComponents(Component Root, IDesignerSelections Components)
        {
            clipboard.Clear();
            for (int i = 0; i < Components.GetCount(); i++)
            {
                var stream = new TMemoryStream();
                stream.WriteComponent((Component)Components.Get(i));
                var bytes = new byte[stream.Size];
                stream.Position = 0;
                stream.ReadBuffer(bytes, bytes.Length);
                clipboard.Add(new KeyValuePair<Type, byte[]>(Components.Get(i).GetType(), bytes));
            }
        }

        /// <summary>Makes a copy of each copied component, owned by Owner, its parent Parent; Pasted receives them.</summary>
        public void PasteComponents(Component Owner, Component Parent, IDesignerSelections Pasted)
        {
            foreach (KeyValuePair<Type, byte[]> entry in clipboard)
            {
                var c = (Component)Activator.CreateInstance(entry.Key, (Component)null);
                var stream = new TMemoryStream();
                stream.WriteBuffer(entry.Value, entry.Value.Length);
                stream.Position = 0;
                stream.ReadComponent(c);
                TComponentHelper.SetName(c, designer.UniqueName(entry.Key.Name));
                TComponentHelper.InsertComponent(Owner, c);
                TComponentHelper.SetComponentParent(c, Parent);
                Pasted.Add(c);
            }
        }

        public class DesignWindowClassRef : ClassReference
        {
            public static DesignWindowClassRef ClassValue = new DesignWindowClassRef();
            public DesignWindowClassRef() { FInstanceTypeHandle = typeof(TDesignWindow).TypeHandle; }
            public virtual object CreateInstance(Component AOwner) => new TDesignWindow(AOwner);
            public virtual object CreateInstance(Component AOwner, int Dummy = 0, __n5282dcb73b7e25acd120ba7d Flags = default) => new TDesignWindow(AOwner, Dummy, Flags);
        }
    }

    public class Unit { }
}
