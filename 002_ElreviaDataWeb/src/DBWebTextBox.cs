namespace Elrevia.Data.Web
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Drawing;

    ///<summary>
    /// This class aggregates a TextBox control, which will display a text value .
    /// The link to the database for this control is via its dataField
    ///</summary>

    [ToolboxData("<{0}:DBWebTextBox runat=server></{0}:DBWebTextBox>")]
        [Designer("Elrevia.Data.Web.DBWebControlDesigner")]
       [ToolboxBitmap(typeof(DBWebTextBox), "Elrevia.Data.Web.DBWebTextBox.bmp")]
    public class DBWebTextBox : TextBox, IDBWebColumnLink, IPostBackDataHandler
    {
        /// <summary>
        /// The concrete link is kept for IsDataBound and LoadPostData, which are called on it
        /// directly; the interface view forwards every TableName, ColumnName and DBDataSource
        /// access.
        /// </summary>
        DBWebColumnLink dbWebColumnLink;
        IDBWebColumnLink dbLink;

        public DBWebTextBox()
        {
            this.dbWebColumnLink = new DBWebColumnLink(this);
            this.dbLink = dbWebColumnLink;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null)
            {
                // Without this registration LoadPostData would only be called when the posted form
                // carried a key matching this control, so the value would not reach the link
                // reliably.
                this.Page.RegisterRequiresPostBack(this);
            }
        }

        // -- Start IDBWebDataLink --
        string IDBWebDataLink.TableName
        {
            get { return this.dbLink.TableName; }
            set { this.dbLink.TableName = value; }
        }

        IDBDataSource IDBWebDataLink.DBDataSource
        {
            get { return this.dbLink.DBDataSource; }
            set { this.dbLink.DBDataSource = value; }
        }

        string IDBWebColumnLink.ColumnName
        {
            get { return this.dbLink.ColumnName; }
            set { this.dbLink.ColumnName = value; }
        }
        // -- End IDBWebDataLink --

        /// <summary>
        /// This string is the name of a table in the dbDataSource
        /// </summary>
        [Editor(typeof(TableNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))]
            [DefaultValue(null)]
            [LocalizableCategory("DBWebControl")]
        public string TableName
        {
            get
            {
                return this.dbLink.TableName;
            }
            set
            {
                this.dbLink.TableName = value;
            }
        }

        ///<summary>
        /// This is an interface which allows the control to talk to a data base. It
        /// performs this work on a given table and column.
        ///</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [DefaultValue(null)]
            [LocalizableCategory("DBWebControl")]
        public IDBDataSource DBDataSource
        {
            get
            {
                return this.dbLink.DBDataSource;
            }
            set
            {
                this.dbLink.DBDataSource = value;
            }
        }

        ///<summary>
        /// This string is the name of the column, in the given table, for the data base
        /// that  the control will display.
        ///</summary>
        [Editor(typeof(ColumnNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))]
            [LocalizableCategory("DBWebControl")]
            [DefaultValue(null)]
        public string ColumnName
        {
            get
            {
                return this.dbLink.ColumnName;
            }
            set
            {
                this.dbLink.ColumnName = value;
            }
        }

        protected string ChildPrefix
        {
            get
            {
                return "TB_";
            }
        }

        /// <summary>
        /// Only a visible control hands the posted value to the link. Returning false means
        /// RaisePostDataChangedEvent is never called, so no TextChanged-style event follows a post.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey,
            NameValueCollection postCollection)
        {
            if (this.Visible)
            {
                this.dbWebColumnLink.LoadPostData(postDataKey, postCollection);
            }

            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            // none for now
        }

        ///<summary>
        /// We define our own OnPreRender which will read in the row and then bind
        /// the values into this control before the OnPreRender method is called.
        ///</summary>
        protected override void OnPreRender(EventArgs args)
        {
            base.OnPreRender(args);

            // "elreviaimageid" query string replaces any DB data
            // with DataImage images.

            String imgbind = this.Page.Request.QueryString["elreviaimageid"];
            // Any value of the query key, even an empty one, skips both binding and the hidden
            // field registration below.
            if (imgbind != null)
            {
                return;
            }

            this.DataBind();

            //
            // If this is a javascript client then
            // this control may be modified without a 
            // post back. We need to register a hidden field
            // which will store all the row - id information.
            // Then on submit we can update the appropriate records
            // in the database.

            if (!this.ReadOnly)
            {
                // The hidden field name is "DBWid_" plus the control ID and its value is
                // "table:column", for example "DBWid_Name" with "Customers:LastName". A read-only
                // box gets no field.
                this.Page.RegisterHiddenField("DBWid_" + this.ID,
                    dbLink.TableName + ":" + dbLink.ColumnName);
            }
        }

        ///<summary>
        /// We define our own custom rendering function. First we output any data
        /// errors, then we let the base class render the standard WebControl output.
        ///</summary>
        protected override void Render(HtmlTextWriter output)
        {
            bool anyError = ClassUtils.OutputErrors(this.Page, output, dbLink);
            // The cast assumes the data source is a DBWebDataSource; any other IDBDataSource
            // throws here during rendering.
            if (anyError &&
                ((DBWebDataSource)dbLink.DBDataSource).ErrorOption
                == ErrorHtmlOption.logOnErrorPage)
            {
                ClassUtils.OutputOKButton(output);

                // stop generating the rest of the page content
                this.Page.Response.End();
                return;
            }

            base.Render(output);
        }


        ///<summary>
        /// This method will bind the given data into this control. It first calls the
        /// DataBind method of the WebControl, which will process any binding expressions
        /// such as <%# %> tags. The the control will reset its .Text value based on the row
        /// we are currently on.
        ///</summary>
        public override void DataBind()
        {
            try
            {
                if (!this.dbWebColumnLink.IsDataBound)
                {
                    // An unbound box is cleared before the base binding, so only a binding
                    // expression can give it text.
                    this.Text = null;
                }

                // This first base call evaluates any binding expressions before the column value
                // is read.
                base.DataBind();

                if (this.dbWebColumnLink.IsDataBound)
                {
                    object objValue = dbLink.DBDataSource.
                        GetColumnValue(this.Page, dbLink.TableName, dbLink.ColumnName);

                    // A null column value shows as an empty string.
                    string stringValue = "";
                    if (objValue != null)
                    {
                        stringValue = objValue.ToString();
                    }

                    // The text is not HTML encoded here; TextBox encodes its value attribute when
                    // it renders.
                    this.Text = stringValue;

                    // The second base call lets binding expressions on this control and its
                    // children see the new Text.
                    base.DataBind();
                }
            }
            catch (Exception ex)
            {
                // At run time a binding failure is written into the response and the page carries
                // on; at design time it is rethrown so the designer shows it, with only the
                // message kept.
                if (!ClassUtils.IsDesignTime(this.Page))
                {
                    this.Page.Response.Write(
                        ClassUtils.GetInternalError(this.Page, dbLink, ex, this.ID));
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }




    }
}
