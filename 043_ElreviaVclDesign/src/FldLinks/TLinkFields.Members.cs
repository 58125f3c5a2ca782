namespace Elrevia.Vcl.Design.FldLinks
{
    using Elrevia.Vcl.Classes;

    public partial class TLinkFields
    {
        /// <summary>
        /// OK: the bindings become the link Edit writes back, each "detail -> master" pair adding its detail field to the
        /// index fields and its master field to the master fields, in the list's order; an index-based data set keeps the
        /// chosen index's name instead of a field list.
        /// </summary>
        public void Button1Click(object Sender)
        {
            var details = new TStringList();
            var masters = new TStringList();
            try
            {
                for (int i = 0; i < this.BindList.Items.Count; i++)
                {
                    details.Add(Unit.LinkSourceName(this.BindList.Items.get_Strings(i)));
                    masters.Add(Unit.LinkTargetName(this.BindList.Items.get_Strings(i)));
                }
                this.indexFieldNames = string.Join(";", ToArray(details));
                this.masterFields = string.Join(";", ToArray(masters));
                this.indexName = this.DataSetProxy.IndexBased ? this.IndexList.Text : "";
            }
            finally
            {
                details.Free();
                masters.Free();
            }
        }

        static string[] ToArray(TStrings List)
        {
            var result = new string[List.Count];
            for (int i = 0; i < result.Length; i++) result[i] = List.get_Strings(i);
            return result;
        }
    }
}
