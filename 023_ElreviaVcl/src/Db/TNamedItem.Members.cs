using System;
using System.ComponentModel;
using SystemUnit = Elrevia.Delphi.System.Unit;

namespace Elrevia.Vcl.Db
{
    /// <summary>A collection item with a name that is unique within its definition collection.</summary>
    public partial class TNamedItem
    {
        internal string a = "";

        public TNamedItem(Elrevia.Vcl.Classes.TCollection Collection) : base(Collection) { }

        /// <summary>A name already held by another item of the collection raises an error.</summary>
        protected internal virtual void SetName(string Value)
        {
            if (SystemUnit.CompareStrings(a, Value) == 0) return;
            if (Collection is TDefCollection defs && !string.IsNullOrEmpty(Value) && defs.IndexOf(Value) >= 0)
                Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConsts.Unit), DBConsts.Unit.SDuplicateName),
                    new object[] { Value, defs.GetType().Name }, defs.DataSet);
            a = Value ?? "";
            Changed(false);
        }

        protected internal override string GetDisplayName() => a;

        [Browsable(true)]
        public string Name
        {
            get => a;
            set => SetName(value);
        }
    }
}
