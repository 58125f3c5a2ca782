using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Elrevia.Data.Web
{
    public class ClassUtils
    {
        //***************************************************************
        //                            Constructor
        //***************************************************************

        private ClassUtils()
        {

        }

        //***************************************************************
        //                          Public Functions
        //***************************************************************

        // copy a DataSet, DataTable or DataView

        public static Object CopyDataSource(Object o)
        {
            // The copy is an independent snapshot, so edits made to it never reach the caller's
            // data. Any type other than DataSet, DataTable or DataView gives null.
            if (o is DataSet)
            {
                return (o as DataSet).Copy();
            }
            else if (o is DataTable)
            {
                // The whole owning DataSet is copied, not just the table, so relations and sibling
                // tables come along. The table must belong to a DataSet, or DataSet is null here
                // and this throws. The copy is then found again by TableName, so the name must be
                // unique within that set.
                DataSet ds = (o as DataTable).DataSet.Copy();
                return ds.Tables[(o as DataTable).TableName];
            }
            else if (o is DataView)
            {
                // The view's table must belong to a DataSet, as for a table. Only RowFilter and
                // Sort are carried over to the new view on the copied table.
                DataSet ds = (o as DataView).Table.DataSet.Copy();
                DataView NewView = new DataView();
                NewView.Table = ds.Tables[(o as DataView).Table.TableName];
                NewView.RowFilter = (o as DataView).RowFilter;
                NewView.Sort = (o as DataView).Sort;
                return NewView;
            }
            else
                return null;
        }

        // check for an empty Setting

        public static bool IsEmpty(String Setting)
        {
            return Setting == null || Setting == "";
        }

        // Performs a case insensitive comparison between s1 and s2. Returns 
        // true if both are found to be equivalent boolean values according
        // to the "TrueValues" string in resources.
        protected static bool BooleanCompare(String s1, String s2)
        {

            // Two empty strings are equal. An empty s1 never matches a non-empty s2.
            if (s1 == "")
                return s2 == "";

            String TrueValues = BdwResources.GetString("TrueValues");

            // This is a substring search in the resource text, with s1 and s2 lower-cased first.
            // When s1 is a true value, the result is whether s2 is one too.
            s2 = s2.ToLower();
            if (TrueValues.IndexOf(s1.ToLower()) >= 0)
                return TrueValues.IndexOf(s2) >= 0;

            // From here s1 is not a true value. An empty s2 counts as different, a true s2 counts
            // as different, and any other s2 counts as equal to s1.
            if (s2 == "")
                return false;

            if (TrueValues.IndexOf(s2) >= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Two nulls are equal, and one null is never equal to a value. Booleans compare through
        /// BooleanCompare. Every other type compares by its ToString text, so 1 and "1" are equal.
        /// </summary>
        public static bool CompareObjects(Object o1, Object o2, String dataType)
        {
            bool Result = false;
            if (o1 == null)
            {
                if (o2 == null)
                    Result = true;
            }
            else
            {
                if (o2 != null)
                {
                    if (dataType == "System.Boolean")
                    {
                        Result = BooleanCompare(o1.ToString(), o2.ToString());
                    }
                    else
                    {
                        Result = o1.ToString() == o2.ToString();
                    }
                }
            }
            return Result;
        }

        // copy the font properties from one Control to another

        public static void SetFontProps(WebControl target, WebControl source)
        {
            // copy all the font properties without exposing them individually
            target.Font.CopyFrom(source.Font);
        }

        // copy the web control properties from one Control to another

        public static void SetControlProps(WebControl target, WebControl source)
        {
            target.BorderStyle = source.BorderStyle;
            target.BackColor = source.BackColor;
            target.BorderColor = source.BorderColor;
            target.BorderWidth = source.BorderWidth;
            target.ForeColor = source.ForeColor;
            ClassUtils.SetFontProps(target, source);
        }

        // update the width of the panel by subtracting iExtraPanelPixels

        public static void TruncatePanelWidth(Panel APanel, double iExtraPanelPixels)
        {
            // A negative amount leaves the width unchanged. For example, 300px less 20 gives
            // "280px". Only the numeric Value is used, so the result is always written in px
            // whatever unit the width had.
            if (iExtraPanelPixels >= 0.0)
            {
                String sNewWidth = Convert.ToString(APanel.Width.Value - iExtraPanelPixels) + "px";
                APanel.Width = Unit.Parse(sNewWidth);
            }
        }

        // output any errors that have been registered, use the settings
        // for outputting or not outputting the properties from IDBWebDataLink
        // DBDataSource value to determine whether errors are output or not

        public static bool OutputErrors(Page page, HtmlTextWriter output, IDBWebDataLink IDataLink)
        {
            // Returns true when any error or warning was registered, even if its HTML was not
            // written.
            String sMsg = null;
            String s = null;
            bool HasErrorsOrWarnings = false;

            // output any errors or warnings that have been registered
            if (IDataLink.DBDataSource != null)
            {
                // DBDataSource is cast to IDBPageStateManager here and to DBWebDataSource below,
                // so it must implement both.
                ArrayList Errors = (IDataLink.DBDataSource as IDBPageStateManager).GetErrors(page);
                if (Errors.Count > 0)
                {
                    // With logWithErrorEvent the HTML is not written, but DoOnError below is still
                    // raised.
                    if ((IDataLink.DBDataSource as DBWebDataSource).ErrorOption != ErrorHtmlOption.logWithErrorEvent)
                    {
                        s = IDataLink.DBDataSource.GetErrorHtml(page, IDataLink.TableName);
                        output.Write(s);
                    }
                    HasErrorsOrWarnings = true;
                }
                ArrayList Warnings = (IDataLink.DBDataSource as IDBPageStateManager).GetWarnings(page);


                if (Warnings.Count > 0)
                {
                    if ((IDataLink.DBDataSource as DBWebDataSource).ErrorOption != ErrorHtmlOption.logWithErrorEvent)
                    {
                        sMsg = IDataLink.DBDataSource.GetWarningHtml(page, IDataLink.TableName);
                        output.Write(sMsg);
                    }
                    HasErrorsOrWarnings = true;
                }

                // DoOnError is raised once per call, after both errors and warnings have been
                // handled.
                if (HasErrorsOrWarnings)
                    (IDataLink.DBDataSource as IDBPageStateManager).DoOnError(page);
            }
            return HasErrorsOrWarnings;
        }

        // get the html for an internal error

        public static String GetInternalError(Page page, IDBWebDataLink IDataLink, Exception ex, String ModuleName)
        {
            (IDataLink.DBDataSource as IDBPostStateManager).SetCurrentRow(page, IDataLink.TableName, 0);
            // The current row of the table is reset to 0 just before this. The exception text goes
            // into the table cell HTML encoded.
            StringWriter ErrorHtmlString = new StringWriter();
            HtmlTextWriter ErrorHtmlOutput = new HtmlTextWriter(ErrorHtmlString);
            ErrorHtmlOutput.Write("<table width='100%' border=4><tr><td>");
            ErrorHtmlOutput.Write(BdwResources.GetString("InternalError") + " " + ModuleName);
            ErrorHtmlOutput.Write("</td></tr><tr><td>");
            ErrorHtmlOutput.Write(HttpUtility.HtmlEncode(ex.Message));
            ErrorHtmlOutput.Write("</td></tr></table><p>");
            return ErrorHtmlString.ToString();
        }

        // get the changed values for a particular table

        public static NameValueCollection ChangesForTable(Page page, String TableName)
        {
            NameValueCollection Changes = new NameValueCollection();

            // Every session entry whose key starts with "DbxDelta", the table name and ":_:" is
            // gathered.
            for (int i = 0; i < page.Session.Count; i++)
            {
                String key = page.Session.Keys[i];
                if (key.StartsWith("DbxDelta" + TableName + ":_:"))
                {
                    String value = Convert.ToString(page.Session[i]);
                    Changes.Add(key, value);
                }
            }

            return Changes;
        }

        // get OK button as a string

        public static String OKButtonString()
        {
            StringWriter OKButtonString = new StringWriter();
            HtmlTextWriter OKButtonHtml = new HtmlTextWriter(OKButtonString);
            ClassUtils.OutputOKButton(OKButtonHtml);
            return OKButtonString.ToString();
        }

        // output the OK button

        public static void OutputOKButton(HtmlTextWriter output)
        {
            // The button's ID is "OK", so on postback it arrives in the form under that name.
            Button b = new Button();
            b.Text = BdwResources.GetString("OK");
            b.BorderWidth = Unit.Parse("4px");
            b.Width = Unit.Parse("48px");
            b.Height = Unit.Parse("32px");
            b.ID = "OK";
            output.Write("<p><center>");
            b.RenderControl(output);
            output.Write("<p></center>");
        }

      
        /// <summary>
        /// Two nulls are equal, and one null is never equal to a string. Otherwise this is an
        /// ordinal string comparison.
        /// </summary>
        public static bool SameValue(String v1, String v2)
        {
            if (v1 == null && v2 == null)
                return true;

            if (v1 == null || v2 == null)
                return false;
            return v1 == v2;
        }

        // Set the appearance properties on a web control.
        // appearance properties are the background, border, font, color.
        // use source's property value for the control's property value.

        public static void SetAppearanceProperties(WebControl control, WebControl source)
        {
            // The order matters: border first, then colours and font, then size.
            SetOuterAppearanceProperties(control, source);
            SetInnerAppearanceProperties(control, source);
            SetSizeProperties(control, source);
        }

        // set the size properties on a web control.
        // size properties are on Width and Height

        public static void SetSizeProperties(WebControl control, WebControl source)
        {
            control.Width = source.Width;
            control.Height = source.Height;
        }

        // set the outer appearance properties on a web control.
        // outer appearance properties are the border visual properties
        // use source's property value for the control's property value.

        public static void SetOuterAppearanceProperties(WebControl control, WebControl source)
        {
            control.BorderColor = source.BorderColor;
            control.BorderStyle = source.BorderStyle;
            control.BorderWidth = source.BorderWidth;
        }

        // set the inner appearance properties on a web control.
        // inner appearance properties are the background, foreground, and font.
        // use source's property value for the control's property value.

        public static void SetInnerAppearanceProperties(WebControl control, WebControl source)
        {
            control.ForeColor = source.ForeColor;
            control.BackColor = source.BackColor;
            control.Font.CopyFrom(source.Font);
        }

        // set the ordinary behavior properties on a web control.
        // behavior properties are:
        // visible, enabled, access key, tab index, tooltip, view state

        public static void SetBehaviorProperties(WebControl control, WebControl source)
        {
            control.Visible = source.Visible;
            control.Enabled = source.Enabled;
            control.AccessKey = source.AccessKey;
            control.TabIndex = source.TabIndex;
            control.ToolTip = source.ToolTip;
            control.EnableViewState = source.EnableViewState;
        }

        // convert an int array to an ArrayList

        public static System.Collections.ArrayList ArrayListFromIntArray(int[] intArray)
        {
            System.Collections.ArrayList ar = new System.Collections.ArrayList();
            for (int i = 0; i < intArray.Length; i++)
                ar.Add(intArray[i]);
            return ar;
        }

        // Returns true if page is null or the page is in the process of 
        // being displayed in the designer

        public static bool IsDesignTime(Page page)
        {
            // A null page is treated as design time, so callers skip Request and Response access.
            if (page == null)
                return true;

            return page.Site != null && page.Site.DesignMode;
        }

        // get the start key name for particular key type, row, and column

        public static string GetStartKeyName(string sKeyType, string sTableName, string sKeyOrRowValue, int iCol)
        {
            // For example, ("DbxDelta", "Orders", "3", 2) gives "DbxDeltaOrders:_:3,2_pr_".
            // GetRowColFromKey depends on this exact layout, so ":_:" and "_pr_" must not appear
            // in the table name.
            return sKeyType + sTableName + ":_:" + sKeyOrRowValue + "," + iCol + "_pr_";
        }

        // generate a key to lookup the deltaed value for a table/row/column
        public static string GenKeyName(string sKeyType, string sTableName, int iRow, int iCol, string oldValue, ArrayList ParentRows)
        {
            // Row positions are written as decimal text, and parent entries are never marked as
            // keys.
            return GenKeyName(sKeyType, sTableName, Convert.ToString(iRow), iCol, oldValue, ParentRows, false);
        }

        // generate a key to lookup the deltaed value for a table/row/column

        public static string GenKeyName(string KeyType, string TableName, string KeyOrRowValue, int iCol, string oldValue, ArrayList ParentRows, bool UseParentKeys)
        {
            // Full layout: start, optional "K_", each parent followed by a comma, "_epr_", old
            // value. For example, parents [1,4] and old value "abc" give
            // "DbxDeltaOrders:_:3,2_pr_1,4,_epr_abc".
            String sKey = GetStartKeyName(KeyType, TableName, KeyOrRowValue, iCol);

            // append "keys" if the parent rows are specified as parent keys.
            if (UseParentKeys)
                sKey += "K_";

            // the parent row is the master table row in which this detail
            // resides, in which case the row position of that master is added.
            // if this is not a child, then the ParentRows table will be empty.

            for (int i = 0; i < ParentRows.Count; i++)
                sKey += Convert.ToString(ParentRows[i]) + ",";

            // this old value is included to disambiguate multi-field values
            // so that a text block can be handled in a multi-field control
            if (oldValue != null)
                return sKey + "_epr_" + oldValue;
            else
                return sKey + "_epr_";
        }

        /// <summary>
        /// This overload behaves the same as the ArrayList one, after converting the int array.
        /// </summary>
        public static String GenKeyName(String sKeyType, String sTableName, int iRow, int iCol, String oldValue, int[] ParentRows)
        {
            System.Collections.ArrayList prows = ArrayListFromIntArray(ParentRows);
            return GenKeyName(sKeyType, sTableName, iRow, iCol, oldValue, prows);
        }

        /// <summary>
        /// Each key is cut off one character before "_epr_", so the old value and that one
        /// character are left out of the comparison. A key without "_epr_" makes Substring throw.
        /// </summary>
        public static bool DoKeysMatch(String sKey1, String sKey2)
        {
            String sSubKey1 = sKey1.Substring(0, sKey1.IndexOf("_epr_") - 1);
            String sSubKey2 = sKey2.Substring(0, sKey2.IndexOf("_epr_") - 1);
            return sSubKey1 == sSubKey2;
        }

        // parse string for Fkeys or Rows.  The String is typically a key name
        // because the keyname has keys or rows listed in it.  This method
        // takes the list of value in the string and returns it as an ArrayList.
        // the key name is cut off as it processes.

        private static ArrayList BuildRParents(String AKey)
        {
            // Parent entries must be integers, or Convert.ToInt32 throws. A string that starts
            // with a comma (i == 0), or with "_epr_" when there are no parents, yields an empty
            // list.
            ArrayList FRows = new ArrayList();
            int i = AKey.StartsWith("_epr_") ? -1 : AKey.IndexOf(",");
            while (i > 0)
            {
                String s = AKey.Substring(0, i);
                FRows.Add(Convert.ToInt32(s));
                AKey = AKey.Substring(i + 1);
                i = AKey.IndexOf(",");
                // Scanning stops once the rest reaches "_epr_", so commas inside the old value are
                // never read as parents.
                if (AKey.StartsWith("_epr_"))
                    break;
            }
            return FRows;
        }

        // get row and column from a key
        // Row is an array that specifies rows for master tables.
        // This is used when multiple tables share the same datasource
        // (that's why the table name is encoded in the key).

        public static ArrayList GetRowColFromKey(String sKey, out String TableName, 
            out int iRow, out int iCol, out String sOldValue)
        {
            // get table name
            int iColStart = sKey.IndexOf(":_:");
            // This assumes the key type is "DbxDelta". Keys built with any other type give a wrong
            // table name.
            int BAPLength = "DbxDelta".Length;
            TableName = sKey.Substring(BAPLength, iColStart - BAPLength);

            iColStart += ":_:".Length;
            string sRest = sKey.Substring(iColStart);

            int iPrStart = sRest.IndexOf("_pr_");

            // The row is the text before the first comma after ":_:", and the column runs up to
            // "_pr_". For example, "3,2_pr_" gives row 3 and column 2. A non-numeric row or column
            // throws.
            int iRowEnd = sRest.IndexOf(",");

            iRow = Convert.ToInt32(sRest.Substring(0, iRowEnd));
            iCol = Convert.ToInt32(sRest.Substring(iRowEnd + 1, iPrStart - (iRowEnd + 1)));

            sRest = sRest.Substring(iPrStart + "_pr_".Length);

            // This needs at least three characters after "_pr_", which "_epr_" always provides. A
            // leading "_*_" has only its first two characters removed before the parents are
            // parsed.
            if (sRest.Substring(0, "_*_".Length) == "_*_")
                sRest = sRest.Substring(2);

            ArrayList pr = BuildRParents(sRest);

            int iOldValue = sKey.IndexOf("_epr_");
            // The old value is everything after "_epr_". When "_epr_" ends the key, this gives an
            // empty string rather than null.
            if (iOldValue + 1 < sKey.Length)
                sOldValue = sKey.Substring(iOldValue + "_epr_".Length);
            else
                sOldValue = null;

            return pr;
        }

        // bind the lookup control and return the current raw value

        public static String BindLookupControl(Page page, DBWebLookupColumnLink link, ListControl control)
        {
            // The result is null when the link is null, not data bound, has no column name, or the
            // column value is null.
            String CurrentValue = null;
            if (link == null)
                return null;

            IDBWebLookupColumnLink ilookup = (IDBWebLookupColumnLink)link;
            IDBDataSource dbds = ilookup.DBDataSource;

            if (link.IsDataBound)
            {
                Object o = dbds.GetTableOrView(page, ilookup.LookupTableName);
                Object otable = dbds.GetTableOrView(page, ilookup.TableName);

                control.DataSource = o;

                // With no value field set, the displayed text is also used as the value.
                if (ClassUtils.IsEmpty(control.DataValueField))
                    control.DataValueField = control.DataTextField;

                // get the current value associated with the list control.

                // if link's column name is specified, then the actual
                // value saved will be the lookup table key value, rather
                // than the display value.
                if (!ClassUtils.IsEmpty(ilookup.ColumnName))
                {
                    Object s = ((IDBWebDataLink)link).DBDataSource.GetColumnValue(page, ((IDBWebDataLink)link).TableName, ((IDBWebColumnLink)link).ColumnName);
                    if (s != null)
                        CurrentValue = Convert.ToString(s);
                }
            }
            return CurrentValue;
        }

        // get the index of a given value in a list control

        public static int CurrentLookupIndex(ListControl control, String CurrentValue)
        {
            // Lookup is by value, the lookup key stored in the column. When nothing matches,
            // FindByValue gives null and IndexOf returns -1.
            ListItem i = control.Items.FindByValue(CurrentValue);
            return control.Items.IndexOf(i);
        }

        public static bool PostCollectionHasValue(NameValueCollection postCollection, String TableName, String value)
        {
            // The ".x" name covers image buttons, which post their click coordinates as name.x and
            // name.y instead of the plain name.
            if (postCollection[TableName + ":" + value] != null ||
                postCollection[TableName + ":" + value + ".x"] != null)
                return true;
            return false;
        }

        public static String GetFullVirtualDirectory(String VirtualPathName)
        {
            // The address is built from the machine name over http, whatever host name the request
            // used.
            return "http://" + Environment.MachineName + "/" + VirtualPathName + "/";
        }

        // Add the Style object to Panel FPanel. Style is a CSS form.  We can
        // use the CssStyleCollection class to iterate thru each value in
        // the collection.  Within the foreach we can get to each value
        // and use the key and value in an Add method call on the Web 
        // control's Style property.
        // Use this method because the AddAttribute method is declared new in
        // the various web controls, which doesn't allow Style to be passed
        // as a variable of CssStyleCollection type.

        public static void AddStyleToPanel(Panel FPanel, CssStyleCollection Style)
        {
            // Each style entry is copied one by one through the Keys enumerator. Existing entries
            // of the same name in the panel style are replaced by Add.
            System.Collections.IEnumerator en = Style.Keys.GetEnumerator();
            while (en.MoveNext())
            {
                String Key = Convert.ToString(en.Current);
                String Value = Convert.ToString(Style[Key]);
                FPanel.Style.Add(Key, Value);
            }
        }
    }
}

namespace Elrevia.Data.Web
{
    using System;
    using System.Collections;
    public class DU {

        private DU() { } // prevent instantiation
        public static Boolean CollectionContains(IEnumerable collection, Object value) {
            // This compares references, not Equals, so an equal but distinct object is not found.
            foreach (object component in collection)
                if (component == value)
                    return true;
            return false;
        }
        public static System.ComponentModel.IComponent[] GetComponents(IEnumerable collection, Type componentType) {
            ArrayList Result = new ArrayList();
            // Every item must be an IComponent, or the foreach cast throws.
            foreach (System.ComponentModel.IComponent component in collection)
                if (componentType.IsInstanceOfType(component))
                    Result.Add(component);

            return (System.ComponentModel.IComponent[])Result.ToArray(typeof(System.ComponentModel.IComponent));
        }
        public static object[] GetComponentNames(IEnumerable collection, Type componentType, Boolean sorted) {
            ArrayList Result = new ArrayList();
            // Each matching component must be sited, or Site.Name throws.
            foreach (System.ComponentModel.IComponent component in collection)
                if (componentType.IsInstanceOfType(component))
                    Result.Add(component.Site.Name);

            if (sorted)
                Result.Sort();

            return Result.ToArray();
        }
        public static Object GetPropertyValue(Object instance, String propertyName) {
            System.ComponentModel.PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(instance);
            // An unknown property name gives a null descriptor, and this throws.
            return props[propertyName].GetValue(instance);
        }
        public static void SetPropertyValue(Object instance, String propertyName, Object value) {
            System.ComponentModel.PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(instance);
            props[propertyName].SetValue(instance, value);
        }
    }
}
namespace Elrevia.Data.Web {
    using System.Web;
    using System;
    using System.Collections;
    public class Debug {
        public static void LogString(Page page, String s) {
            String LogFile;
            // Outside design time the log goes in the application root. In the designer it goes to
            // a fixed path.
            if (!ClassUtils.IsDesignTime(page))
                LogFile = page.Request.PhysicalApplicationPath + "debug.log";
            else
                LogFile = "c:\\debug.log";
            Debug.LogString(s, LogFile, false);
        }
        // Inspect the class...specifically any children of System.Data.
        // This method is here for debugging purposes.
        public static Int32 Inspect(Object o) {
            if (o is System.Data.DataView) {
                Int32 i = (o as System.Data.DataView).Count;
                // When the view is filtered, the table's full row count is returned instead of the
                // view's count.
                if (i != (o as System.Data.DataView).Table.Rows.Count)
                    i = (o as System.Data.DataView).Table.Rows.Count;
                return i;
            }
            else if (o is System.Data.DataTable) {
                Int32 i = (o as System.Data.DataTable).Rows.Count;
                return i;
            }
            else if (o is System.Data.DataSet) {
                System.Data.DataSet ds = (o as System.Data.DataSet);
                Int32 i = -1;
                // For a DataSet, only the first table is counted. The result is -1 when there are
                // no tables or the type is unknown.
                if (ds.Tables.Count > 0)
                  i = (o as System.Data.DataSet).Tables[0].Rows.Count;
                return i;
            }
            else
                return -1;
        }
        public static void LogString(String s, String FileName) {
            LogString(s, FileName, false);
        }
        public static void LogString(String s, String FileName, Boolean CreateNew) {

            // When CreateNew is set, the file is cleared first. Otherwise each line is appended.
            if (CreateNew && System.IO.File.Exists(FileName))
                System.IO.File.Delete(FileName);

            System.IO.StreamWriter sw = System.IO.File.AppendText(FileName);

            try {
                sw.WriteLine(s);
            } finally {
                // The writer is closed even when the write fails, so the file is not left locked.
                sw.Close();
            }
        }
    }
}

#pragma warning disable 1591

namespace Elrevia.Data.Web
{
	#region DBWebMemo
//     ******************************************************************
//        DBWebMemo - DBWeb Memo control.  This control is used to
//        hold memo fields.  It does not work with blob fields.
//     ******************************************************************
    [
    ToolboxBitmap(typeof(DBWebMemo), "Elrevia.Data.Web.DBWebMemo.bmp"),
    ToolboxData("<{0}:DBWebMemo runat=server></{0}:DBWebMemo>"),  
    Designer("Elrevia.Data.Web.DBWebControlDesigner")
    ]
	public class DBWebMemo : TextBox, IDBWebColumnLink, System.Web.UI.IPostBackDataHandler
	{
		private DBWebColumnLink ColumnLink;
		private IDBWebColumnLink IColumnLink;
		private AcceptColumnType fValidType;

		public DBWebMemo() : base()
		{
			// Defaults: multi-line, 400x200 px, and text or blob columns only.
			TextMode = TextBoxMode.MultiLine;
			Height = Unit.Parse("200px");
			Width = Unit.Parse("400px");
			fValidType = AcceptColumnType.actTextBlobOnly;
			ColumnLink = new DBWebColumnLink(this); 
			IColumnLink = ColumnLink;
		}

		// if the control is inside a form, then make sure we register
		// a callback for updating the fields to data access.
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Registering makes ASP.NET call LoadPostData on every postback, even when no field
			// with this control's name was posted. An emptied memo is still written back this way.
			if (Page != null)
				Page.RegisterRequiresPostBack(this);
		}

		protected override void OnPreRender(EventArgs args) 
		{
			base.OnPreRender(args);
			// Make sure we don't databind an image (elreviaimageid will be in the querystring).
			// the data bind causes unnecessary processing of the image information.
			String key = Page.Request.QueryString["elreviaimageid"];
			// Requests for an image skip data binding and the hidden field altogether.
			if (key != null)
				return;

			this.DataBind();

			// The hidden field exists only when the control is editable, and maps "DBWid_"+ID to
			// "Table:Column".
			if (!ReadOnly)
			{
				// put in a hidden variable to assoicate the memo with the datasource
				// if we are in update mode...
				Page.RegisterHiddenField("DBWid_" + this.ID, IColumnLink.TableName + ":" + IColumnLink.ColumnName);
			}
		}

		bool System.Web.UI.IPostBackDataHandler.LoadPostData(String postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			// A hidden control posts nothing, so its column is left untouched.
			if (Visible)
				ColumnLink.LoadPostData(postDataKey, postCollection);

			// we're always returing false because our "RaisePostDataChanged"
			// method is empty...and therefore doesn't need to be called.
			return false;
		}

		void System.Web.UI.IPostBackDataHandler.RaisePostDataChangedEvent() {}

		[
		DefaultValue(null),
		LocalizableCategory("DBWebControl"),
		Editor(typeof(TableNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))
		]
		public String TableName {
			get { return IColumnLink.TableName; }
			set { IColumnLink.TableName = value; }
		}

		[
		DefaultValue(null),
		LocalizableCategory("DBWebControl"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public IDBDataSource DBDataSource {
			get { return IColumnLink.DBDataSource; }
			set { IColumnLink.DBDataSource = value; }
		}


		//  Which database's column name do we want get data from or save to?
		[
		Editor(typeof(MemoColumnPropEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DefaultValue(null),
		LocalizableCategory("DBWebControl")
		]
		public String ColumnName {
			get{ return IColumnLink.ColumnName; }
			set{ IColumnLink.ColumnName = value; }
		}

		[
		LocalizableCategory("DBWebControl"),
		DefaultValue(AcceptColumnType.actTextBlobOnly)
		]
		public AcceptColumnType ValidColumnType {
			get { return fValidType; }
			set { fValidType = value; }
		}

		protected override void Render(HtmlTextWriter output)
		{
			// always output errors first if we have them
			bool errorsOutput = ClassUtils.OutputErrors(Page, output, IColumnLink);
					
			// If no errors, or if errors and ErrorEvent is not logOnErrorPage
			// then render all the other stuff
			if (!errorsOutput || (IColumnLink.DBDataSource as DBWebDataSource).ErrorOption != ErrorHtmlOption.logOnErrorPage)
				base.Render(output);
			else
			{
				// output the OK button
				ClassUtils.OutputOKButton(output);
						
				// end the html object
				Page.Response.End();
			}
		}

		public override void DataBind() {
			try	{
				// if we are in design time and aren't databound (which provides data
				// when in design time) then set the text to the id so we can
				// identify this instance.
				if (ClassUtils.IsDesignTime(this.Page) && !ColumnLink.IsDataBound)
		            Text = this.ID;

				// The first DataBind runs child and expression bindings. The second runs again
				// after Text is taken from the data source, so bindings see the column value.
				base.DataBind();
				if (ColumnLink.IsDataBound) {
					Text = Convert.ToString(IColumnLink.DBDataSource.GetColumnValue(Page, IColumnLink.TableName, IColumnLink.ColumnName));
					base.DataBind();
				}
			} catch(Exception e) {
				// At run time the failure is written into the page and the current row is reset to
				// 0. In the designer it is rethrown with the message only, so the original stack
				// trace is lost.
				if (!ClassUtils.IsDesignTime(Page))
					Page.Response.Write(ClassUtils.GetInternalError(Page, IColumnLink, e, ID));
				else
					throw new Exception(e.Message);
			}
		}
	} // end of DBWebMemo
	#endregion
}
