// Stand-in for the IDE's design API, unit TreeIntf: the object tree view's nodes (sprigs). A sprig stands for an item
// of the designer (a component) or for something implied by the items (a transient sprig); the root holds them by
// their unique names, each sprig finds its parent (FigureParent) and takes or refuses what is dragged onto it.
using System;
using System.Collections.Generic;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Design.TreeIntf
{
    public class TSprig
    {
        readonly MarshalByRefObject item;
        TSprig parent, root;
        readonly List<TSprig> children = new List<TSprig>();

        public TSprig() { }
        public TSprig(MarshalByRefObject AItem) { item = AItem; }
        public TSprig(MarshalByRefObject AItem, TSprig AOwner) : this(AItem) { AOwner?.Add(this); }

        public MarshalByRefObject Item => item;
        public TSprig Parent => parent;
        /// <summary>The tree's root: the sprig with no parent above this one.</summary>
        public TSprig Root => root ?? (parent == null ? this : parent.Root);
        public int Count => children.Count;
        public TSprig get_Items(int Index) => children[Index];

        /// <summary>Puts the sprig under this one (out of its former parent); the sprig.</summary>
        public TSprig Add(TSprig ASprig)
        {
            ASprig.parent?.children.Remove(ASprig);
            ASprig.parent = this;
            ASprig.root = Root;
            children.Add(ASprig);
            return ASprig;
        }

        /// <summary>The sprig of that unique name in this one's subtree (below it only when ARecurse), else null.</summary>
        public TSprig Find(string AName, bool ARecurse = true)
        {
            foreach (TSprig child in children)
            {
                if (string.Equals(child.UniqueName(), AName, StringComparison.OrdinalIgnoreCase)) return child;
                TSprig found = child.Find(AName, ARecurse);
                if (found != null) return found;
            }
            return null;
        }

        public virtual string Name() => item is System.ComponentModel.Component c ? TComponentHelper.get_Name(c) : "";
        public virtual string UniqueName() => Name();
        public virtual string Caption() => CaptionFor(Name(), UniqueName(), "");
        /// <summary>The caption of a node: its name, with its kind after a colon where that adds to it.</summary>
        public string CaptionFor(string AName, string ALabel, string AClass)
        {
            string result = string.IsNullOrEmpty(AName) ? "<" + ALabel + ">" : AName;
            return string.IsNullOrEmpty(AClass) ? result : result + ": " + AClass;
        }
        public virtual bool AnyProblems() => false;
        /// <summary>Puts the sprig under its parent; the plain sprig goes under the root.</summary>
        public virtual void FigureParent() => Root.Add(this);
        public virtual bool DragOverTo(TSprig AItem) => false;
        public virtual bool DragDropTo(TSprig AItem) => false;
        /// <summary>Lets each child find its parent again after this one moved.</summary>
        public void ReparentChildren()
        {
            foreach (TSprig child in children.ToArray()) child.FigureParent();
        }
        public virtual ClassReference ItemClass() => item == null ? null : TObjectHelper.ClassType(item);
    }

    /// <summary>The sprig of a component of the designer.</summary>
    public class TComponentSprig : TSprig
    {
        public TComponentSprig() { }
        public TComponentSprig(MarshalByRefObject AItem) : base(AItem) { }
        public TComponentSprig(MarshalByRefObject AItem, TSprig AOwner) : base(AItem, AOwner) { }

        public class __n579396ff7e954fc65d7949df : ClassReference
        {
            public static __n579396ff7e954fc65d7949df __nb235c1e93c71e7796b98d39c = new __n579396ff7e954fc65d7949df();
            public __n579396ff7e954fc65d7949df() { FInstanceTypeHandle = typeof(TComponentSprig).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(MarshalByRefObject AItem) => new TComponentSprig(AItem);
            public virtual object __n44d8890f883820620ec58307(MarshalByRefObject AItem, TSprig AOwner) => new TComponentSprig(AItem, AOwner);
            public virtual object __n44d8890f883820620ec58307() => new TComponentSprig();
            /// <summary>Whether a component of AClass dropped from the palette onto AParent may go under it.</summary>
            public virtual bool PaletteOverTo(TSprig AParent, ClassReference AClass) => false;
        }
    }

    /// <summary>A sprig for something the components imply, with no component of its own.</summary>
    public class TTransientSprig : TSprig
    {
        public TTransientSprig() { }
        public TTransientSprig(MarshalByRefObject AItem) : base(AItem) { }

        public class __n7a66bf00b8dca44ee4260efa : ClassReference
        {
            public static __n7a66bf00b8dca44ee4260efa __nb235c1e93c71e7796b98d39c = new __n7a66bf00b8dca44ee4260efa();
            public __n7a66bf00b8dca44ee4260efa() { FInstanceTypeHandle = typeof(TTransientSprig).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(MarshalByRefObject AItem) => new TTransientSprig(AItem);
            public virtual object __n44d8890f883820620ec58307() => new TTransientSprig();
            public virtual bool PaletteOverTo(TSprig AParent, ClassReference AClass) => false;
        }
    }

    public class Unit { }
}

namespace Elrevia.Vcl.Design.DesignMenus { public class Unit { } }
