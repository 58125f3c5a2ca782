namespace Elrevia.Vcl.Db
{
    public abstract partial class TDataSet
    {
        /// <summary>State handed through the recursive field binding.</summary>
        private struct BindContext
        {
            public bool Binding;
        }

        /// <summary>The event being raised and its argument.</summary>
        private struct DataEventContext
        {
            public TDataEvent Event;
            public object Info;
        }

        /// <summary>The data set's old and new name while its fields are renamed.</summary>
        private struct NameChangeContext
        {
            public string OldName;
            public string Value;
        }
    }
}
