namespace Elrevia.Vcl.Design.FldLinks
{
    using System.Collections.Generic;

    public partial class TLinkFields
    {
        /// <summary>
        /// OK: the bindings become the link Edit writes back, each "detail -> master" pair adding its detail field to the
        /// index fields and its master field to the master fields, in the list's order; an index-based data set keeps the
        /// chosen index's name instead of a field list.
        /// </summary>
        public void Button1Click(object Sender)
        {
            var details = new List<string>();
            var masters = new List<string>();
            for (int i = 0; i < this.BindList.Items.Count; i++)
            {
                details.Add(Unit.LinkSourceName(this.BindList.Items.get_Strings(i)));
                masters.Add(Unit.LinkTargetName(this.BindList.Items.get_Strings(i)));
            }
            this.indexFieldNames = string.Join(";", details);
            this.masterFields = string.Join(";", masters);
            this.indexName = this.DataSetProxy.IndexBased ? this.IndexList.Text : "";
        }
    }
}
